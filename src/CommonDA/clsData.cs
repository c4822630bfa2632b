using System;
using System.Data;
using System.Data.Odbc;
using System.Windows.Forms;

namespace CommonDA
{
    /// <summary>
    /// DB2 for i 서버(ODBC) 조회: 라이브러리, 테이블, 컬럼 정보.
    /// </summary>
    public static class clsData
    {
        static OdbcConnection odbcCn;

        /// <summary>
        /// ConfigInfo 의 접속 정보로 공용 연결을 연다. 실패하면 메시지만 보이고 화면은 계속 열린다.
        /// </summary>
        public static void OdbcManagerChk()
        {
            try
            {
                if (odbcCn != null && odbcCn.State == ConnectionState.Open) return;
                // 첫 실행(설정 전, 프로그램이 끝나는 중)에는 연결하지 않는다.
                if (COMMON.ConfigInfo._sDbIPAddress == "") return;

                // System 은 iSeries 드라이버, Server 는 같은 주소를 Server 로 읽는 드라이버가 쓴다.
                odbcCn = new OdbcConnection(string.Format("Driver={{iSeries Access ODBC Driver}};System={0};Server={0};Uid={1};Pwd={2};DBQ={3}",
                    COMMON.ConfigInfo._sDbIPAddress, COMMON.ConfigInfo._sDbUserID, COMMON.ConfigInfo._sDbUserPwd, COMMON.ConfigInfo._sDefaultLibraries));
                odbcCn.Open();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "DB 연결 오류", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// 공용 연결로 조회한다. 값은 순서대로 ? 파라미터로 넘긴다.
        /// </summary>
        public static DataSet fnSelect(string rsSql, params string[] rsValues)
        {
            DataSet ds = new DataSet();
            using (OdbcCommand cmd = new OdbcCommand(rsSql, odbcCn))
            {
                foreach (string lsValue in rsValues)
                    cmd.Parameters.AddWithValue("?", lsValue);
                new OdbcDataAdapter(cmd).Fill(ds);
            }
            return ds;
        }

        public static DataSet selectLibrary()
        {
            return fnSelect("SELECT DISTINCT DBXLIB FROM QSYS.QADBXREF ORDER BY DBXLIB");
        }

        /// <summary>
        /// 라이브러리의 파일 목록 (라이브러리, 파일, 설명, 'P'/'L'). rsFileType 이 PF 나 LF 가 아니면 전체.
        /// </summary>
        public static DataSet selectDataBaseTable(string rsLibrary, string rsFileType)
        {
            string lsSql = "SELECT DBXLIB, DBXFIL, DBXTXT, SUBSTR(DBXATR, 1, 1) FROM QSYS.QADBXREF WHERE DBXLIB = ?";
            if (rsFileType == "PF" || rsFileType == "LF")
                return fnSelect(lsSql + " AND DBXATR = ? ORDER BY DBXFIL", rsLibrary, rsFileType);
            return fnSelect(lsSql + " ORDER BY DBXFIL", rsLibrary);
        }

        /// <summary>
        /// 테이블의 컬럼 정보를 위치 순서로.
        /// </summary>
        public static DataSet selectTableDesc(string rsLibrary, string rsTable)
        {
            return fnSelect("SELECT DBIFLD, DBILFL, DBIPOS, DBITYP, DBIFLN, DBINUL, DBITXT, DBIDFT FROM QSYS.QADBIFLD WHERE DBILIB = ? AND DBIFIL = ? ORDER BY DBIPOS",
                rsLibrary, rsTable);
        }
    }
}
