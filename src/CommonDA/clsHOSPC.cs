/*
 * Queries result tables on a separate SQL Server over ODBC, using the static server, catalog, user
 * and password fields of each class. clsHOSPC opens a new connection for each query and disposes
 * it afterwards. clsMCC keeps one shared connection, and each Connection call replaces it. Both
 * build the connection string with clsDaOCS.fnOcsConnectionString, so the fields must be filled
 * first.
 */
using System.Data;
using System.Data.Odbc;

namespace CommonDA
{
    /// <summary>
    /// 병원 OCS 서버의 검사결과 조회. 접속 정보는 sbSetOcsServer 가 채운다.
    /// </summary>
    public static class clsHOSPC
    {
        public static string msServer = "", msServerID = "", msServerPwd = "", msCatalog = "";

        /// <summary>
        /// 병원코드, 처방일자, 타병원접수ID, 타병원항목코드의 결과 행.
        /// </summary>
        public static DataTable sbGetResultInfo(string rsCucd, string rsChdt, string rsKey1, string rsKey2)
        {
            DataTable dt = new DataTable();
            using (OdbcConnection cn = new OdbcConnection(clsDaOCS.fnOcsConnectionString(msServer, msCatalog, msServerID, msServerPwd)))
            using (OdbcCommand cmd = new OdbcCommand("SELECT T13REDT1, T13PTNM1, T13CHNO1, T13GSNM1, T13HPID1, T13CHR11, T13HPGS1, T13HPNO1, T13CHR22, T13CHR32,"
                + " T13CHAM3, T13CHDT1, RIMG, FILENAME, T13CHAM1, UDAT, CDAT FROM T13RESULT"
                + " WHERE CUCD = ? AND T13CHDT1 = ? AND T13HPID1 = ? AND T13HPGS1 = ? ORDER BY T13HPNO1", cn))
            {
                foreach (string lsValue in new[] { rsCucd, rsChdt, rsKey1, rsKey2 })
                    cmd.Parameters.AddWithValue("?", lsValue);
                // Fill opens the closed connection for the query and closes it again afterwards,
                // so no explicit Open is needed.
                new OdbcDataAdapter(cmd).Fill(dt);
            }
            return dt;
        }
    }

    /// <summary>
    /// MCC OCS 서버: sbSetOcsServer 가 접속 정보를 채우고 연결을 연다.
    /// </summary>
    public static class clsMCC
    {
        public static string msServer = "", msServerID = "", msServerPwd = "", msCatalog = "";
        public static OdbcConnection mOdbcCn;

        public static void Connection()
        {
            // The previous connection is disposed before the new one is made. If Open throws, the
            // exception goes to the caller and mOdbcCn holds the unopened connection.
            mOdbcCn?.Dispose();
            mOdbcCn = new OdbcConnection(clsDaOCS.fnOcsConnectionString(msServer, msCatalog, msServerID, msServerPwd));
            mOdbcCn.Open();
        }
    }
}
