using System.Data;

namespace CommonDA
{
    /// <summary>
    /// 병원 OCS 종류. 순서는 sbSetOcsServer 의 switch 순서.
    /// </summary>
    public enum clsOCSType { CommonCare, Bithum, NGTEC, JungWon, Hospitalcare, JayNet, MCC }

    /// <summary>
    /// SLDBLIB 의 OCS 서버 정보와 검사의뢰(GC15MP) 조회.
    /// </summary>
    public static class clsDaOCS
    {
        /// <summary>
        /// OCS 종류의 서버 정보: AENAC1 사용자, AENAC2 비밀번호, AENAC3 카탈로그, AENAC4 서버.
        /// </summary>
        public static DataTable fnGetOcsServerInfo(clsOCSType roType)
        {
            return clsData.fnSelect("SELECT AENAC1, AENAC2, AENAC3, AENAC4 FROM SLDBLIB.GAENMP WHERE AENTYP = ?", roType.ToString()).Tables[0];
        }

        /// <summary>
        /// 접수일자, 접수번호의 의뢰 항목과 거래처명, 차트번호.
        /// </summary>
        public static DataTable fnGetSearchGC15MPInfo(string rsReceiptDate, string rsReceiptNo)
        {
            return clsData.fnSelect("SELECT C15CUCD, C15GSCD, C15ATCD, C15FIL6, A45COMP, C15SBNO, C15CHDT, B01CHNO FROM SLDBLIB.GC15MP"
                + " LEFT JOIN SLDBLIB.GA45MP ON A45CUCD = C15CUCD"
                + " LEFT JOIN SLDBLIB.GB01MP ON B01JSDT = C15JSDT AND B01JSNO = C15JSNO"
                + " WHERE C15JSDT = ? AND C15JSNO = ? ORDER BY C15GSCD, C15ATCD", rsReceiptDate, rsReceiptNo).Tables[0];
        }

        /// <summary>
        /// OCS 서버(드라이버 이름 SQL Server)의 ODBC 접속 문자열.
        /// </summary>
        public static string fnOcsConnectionString(string rsServer, string rsCatalog, string rsID, string rsPwd)
        {
            return string.Format("Driver={{SQL Server}};Server={0};Database={1};Uid={2};Pwd={3}", rsServer, rsCatalog, rsID, rsPwd);
        }
    }

    public static class clsUBCare { public static string msServer = "", msServerID = "", msServerPwd = "", msCatalog = ""; }
    public static class clsDRBIT { public static string msServer = "", msServerID = "", msServerPwd = "", msCatalog = ""; }
    public static class clsNGTEC { public static string msServer = "", msServerID = "", msServerPwd = "", msCatalog = ""; }
    public static class clsJW { public static string msServer = "", msServerID = "", msServerPwd = "", msCatalog = ""; }
    public static class clsJNIT { public static string msServer = "", msServerID = "", msServerPwd = "", msCatalog = ""; }
}
