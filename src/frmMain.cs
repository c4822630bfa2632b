/*
 * Windows Forms main window for looking up database libraries, their tables and each table's
 * column layout over ODBC. On load it reads connection settings from the registry, checks the
 * connection, fills the library list, builds the search grid columns and attaches autocomplete to
 * the query editors. Choosing a library lists its tables in spdTable, adds each table name to the
 * autocomplete candidates, and shows the first table's columns in spdList and in the labels above
 * it. The print button renders that spdList layout page by page through a PrintDocument, previewed
 * or sent straight to the printer. The loaders share the form-wide ds field, and the print
 * routines share the paging fields that btnPrint_Click resets.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Data.Odbc;
using System.Reflection;
using System.Drawing.Printing;

using FarPoint.Excel;

using FarPoint.Win.Spread;
using SpreadGrid;

using CommonDA;

namespace frmMain
{
	public partial class frmMain : Form
	{

        #region 스프레드 개체 선언

        /// <summary>
        /// Grid sheet of spdSearch; frmMain_Load assigns it before initResultList, which builds its
        /// columns through it.
        /// </summary>
        SheetView Sheet;
        clsOCSType mOcsType;

        OdbcConnection odbcCn;
        OdbcCommand odbcCmd;
        #endregion

        private MenuStrip menuStrip1;
        private ToolStripMenuItem 파일ToolStripMenuItem;
        private TabControl tabControl1;
        private TabPage tpDesc;
        private Panel panel1;
        private ToolStripMenuItem mnuS;
        private ToolStripMenuItem mnuSetting;
        private ComboBox cboLibrary;
        private Label lblLibrary;
        private Label lblDesc;
        private Button btnPrint;
        private CheckBox chkPreview;
        private Label lblTable;
        private Label lblLibraryName;
        private SplitContainer splitContainer1;
        private TabPage tpExecute;
        private SplitContainer splitContainer2;
        private Button btnExecute;
        private Label lblCnt;
        private Button btnExcel;
        private TabControl tbcExecute;
        private TabPage tabPage1;
        private TabPage tabPage2;
        private TabPage tabPage3;
        private TabPage tabPage4;
        private TabPage tabPage5;
        private TabPage tabPage6;
        private TabPage tabPage7;
        private TabPage tabPage8;
        private TabPage tabPage9;
        private TabPage tabPage10;
        private TabPage tabPage11;
        private TabPage tabPage12;
        private TabPage tabPage13;
        private TabPage tabPage14;
        private TabPage tabPage15;
        private TabPage tabPage16;
        private TabPage tabPage17;
        private ContextMenuStrip contextMenuStrip1;
        private ToolStripMenuItem mnuItemCopy;
        private RichTextBox txt2;
        private Button btnSelectLibrary;
        private Panel pnl2;
        private TabPage tabPage18;
        private TabPage tabPage19;
        private TabPage tabPage20;
        private Panel pnl1;
        private RichTextBox txt1;
        private TextBox txtTable;
        private Panel panel2;
        private RichTextBox txt3;
        private Panel panel3;
        private RichTextBox txt4;
        private Panel panel4;
        private RichTextBox txt5;
        private Panel panel5;
        private RichTextBox txt6;
        private Panel panel6;
        private RichTextBox txt7;
        private Panel panel7;
        private RichTextBox txt8;
        private Panel panel8;
        private RichTextBox txt9;
        private Panel panel9;
        private RichTextBox txt10;
        private Panel panel10;
        private RichTextBox txt11;
        private Panel panel11;
        private RichTextBox txt12;
        private Panel panel12;
        private RichTextBox txt13;
        private Panel panel13;
        private RichTextBox txt14;
        private Panel panel14;
        private RichTextBox txt15;
        private Panel panel15;
        private RichTextBox txt16;
        private Panel panel16;
        private RichTextBox txt17;
        private Panel panel17;
        private RichTextBox txt18;
        private Panel panel18;
        private RichTextBox txt19;
        private Panel panel19;
        private RichTextBox txt20;
        private CheckBox chkFecth;
        private Button btnHeaderCopy;
        private Button btnDescExcel;
        private ImageList imageList1;
        private ToolStripMenuItem dataToolStripMenuItem;
        private ToolStripMenuItem mnuImport;
        private TabControl tabControl2;
        private TabPage tbpLayout;
        private TabPage tbpExcelImport;
        private Button btnBlockDelete;
        private Button btnFileOpen;
        private Button btnTrans;
        private Panel panel20;
        private RichTextBox txtLog;
        private Label label2;
        private Button btnClear;
        private OpenFileDialog ofd;
        private Button btnSave;
        private Label lblExcuteTable;
        private ToolStripSeparator toolStripMenuItem1;
        private ToolStripMenuItem mnuItemSelect;
        private ToolStripMenuItem mnuItemSelectRrn;
        public FpSpread spdTable;
        public SheetView spdTable_Sheet1;
        public FpSpread spdList;
        public SheetView spdList_Sheet1;
        private Button btnDelete;
        public FpSpread spdExecute;
        public SheetView spdExecute_Sheet1;
        public FpSpread spd;
        public SheetView spd_Sheet1;
        private ContextMenuStrip spdMenu;
        private ToolStripMenuItem mnuFix;
        private Button btnAdd;
        private TextBox txtExcuteTable;
        private CheckBox chkAll;
        private CheckBox chkHeight;
        private Button btnText;
        public FpSpread spdQry;
        public SheetView spdQry_Sheet1;
        private Button btnSaveQry;
        private TabPage tpSearch;
        private Label label1;
        private TextBox txtSearchVal;
        private Button btnSearch;
        private WinGrid spdSearch;
        private Label lblComp;
        private TextBox textBox1;
        private Button button1;
        private ComboBox cboPL;
        /// <summary>
        /// List box passed to DBIntelliSense.AutoComplete on each key release in the query editors.
        /// </summary>
        private ListBox intelliSenseGlobalOverlay;
        private SplitContainer splitContainer3;
        /// <summary>
        /// Read only when handlers are attached, so it decides which editors get autocomplete at
        /// that moment.
        /// </summary>
        private CheckBox chkChangeMode;

        private string pvalue = "";
        private int miTextIndex = -1;

        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// InitializeComponent creates the designer controls, which every handler below uses, so it
        /// must run before Load.
        /// </summary>
        public frmMain()
		{
			InitializeComponent();
		}

        /// <summary>
        /// Fills cboLibrary from the first column of each row that clsData.selectLibrary returns,
        /// trimmed, and preselects the library stored in COMMON.ConfigInfo._sDbLibrary.
        /// </summary>
        private void sbSetComboLibrary()
        {
            try
            {
                int liListCnt=0;
                object[] objArr = null;
                // ds is the form-wide DataSet that sbLoadDataBaseTable and sbDisplayTableDesc also
                // overwrite.
                ds = clsData.selectLibrary();
                // With no result table the combo stays empty and nothing is selected.
                if (ds.Tables.Count < 1) return;

                for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                {
                    objArr = ds.Tables[0].Rows[i].ItemArray;

                    cboLibrary.Items.Add(objArr[0].ToString().Trim());

                    // Compared with the registry value read in init; when no row matches the index
                    // stays 0, and when several match the last one wins.
                    if (COMMON.ConfigInfo._sDbLibrary == objArr[0].ToString().Trim())
                    {
                        liListCnt = i;
                    }
                }
                // Setting the index raises SelectedIndexChanged, so with
                // cboLibrary_SelectedIndexChanged attached the first table list loads from here;
                // with no rows, index 0 on an empty list throws and the catch below leaves the
                // combo empty.
                cboLibrary.SelectedIndex = liListCnt;
            }
            catch (Exception ex)
            {
            }
        }


        /// <summary>
        /// Order matters: init must fill COMMON.ConfigInfo first, because the title, the connection
        /// check and the library preselect all read it.
        /// </summary>
        private void frmMain_Load(object sender, EventArgs e)
		{
            init();

            // Shows the configured database address in the title bar.
            this.Text += " [ Database ip address : " + COMMON.ConfigInfo._sDbIPAddress + "]  - framework 4.7";

            // Runs before sbSetComboLibrary, whose clsData query needs the connection.
            clsData.OdbcManagerChk(); // connection 확인! 생성!

            sbSetComboLibrary();



            // Lets tbcExecute show each tab page's ToolTipText on hover.
            tbcExecute.ShowToolTips = true;

            // Double buffering is turned on for txt1 only; the other editors keep the default.
            SetDoubleBuffered(txt1);

            // The map applies while focus is on spdExecute or any control inside it.
            FarPoint.Win.Spread.InputMap imap = spdExecute.GetInputMap(FarPoint.Win.Spread.InputMapMode.WhenAncestorOfFocused);
            // F2 puts the active cell into edit mode.
            imap.Put(new Keystroke(Keys.F2, Keys.None), FarPoint.Win.Spread.SpreadActions.StartEditing);


            // Needs at least two column header rows; a height of 1 leaves the second one almost
            // invisible.
            spdExecute.ActiveSheet.ColumnHeader.Rows[1].Height = 1;

            // Must come before initResultList, which writes through Sheet.
            Sheet = spdSearch.winSpread_Sheet1;

            initResultList();

            // === 여기부터 KeyUp 연결 ===

            try
            {
                // Autocomplete handlers are attached here when chkChangeMode is checked at load;
                // checking it later attaches them again (chkChangeMode_CheckedChanged), and
                // unchecking it removes none.
                foreach (TabPage tabPage in tbcExecute.TabPages)
                    AddKeyUpEventToRichTextBoxes(tabPage);
                // The title suffix tells whether attaching the handlers succeeded.
                this.Text += " - IntelliSense Engine Ready.";
            }
            catch
            {
                this.Text += " - IntelliSense Initialize Failed.";
            }

        }

        /// <summary>
        /// Walks the control tree depth first so editors nested inside panels are reached as well.
        /// </summary>
        private void AddKeyUpEventToRichTextBoxes(Control control)
        {
            // chkChangeMode is checked once per editor at attach time, not at each key release.
            if (control is RichTextBox richTextBox)
            {
                if (!chkChangeMode.Checked)
                    return;

                // The lambda reads _intelliSenseCandidateList at each key release, so table names
                // that sbLoadDataBaseTable adds later are offered too.
                richTextBox.KeyUp += (sender, e) =>
                {
                    DBIntelliSense.AutoComplete(sender as RichTextBox, intelliSenseGlobalOverlay, _intelliSenseCandidateList, e);
                };
            }

            // Non-editor controls are only searched through, never given a handler.
            foreach (Control subControl in control.Controls)
            {
                AddKeyUpEventToRichTextBoxes(subControl);
            }
        }

        /// <summary>
        /// Builds the search grid's column layout from scratch.
        /// </summary>
        private void initResultList()
        {
            // Clearing the columns first keeps a repeated call from adding a second set.
            Sheet.ColumnCount = 0;

            spdSearch.SetCol("CUCD", "병원코드", 50, false, FarPoint.Win.Spread.Model.SortIndicator.None, FarPoint.Win.Spread.CellHorizontalAlignment.Left, FarPoint.Win.Spread.CellVerticalAlignment.Center, false);
            spdSearch.SetCol("T13JSDT1", "접수일자", 60, false, FarPoint.Win.Spread.Model.SortIndicator.None, FarPoint.Win.Spread.CellHorizontalAlignment.Left, FarPoint.Win.Spread.CellVerticalAlignment.Center, false);
            spdSearch.SetCol("T13JSNO1", "접수번호", 40, false, FarPoint.Win.Spread.Model.SortIndicator.None, FarPoint.Win.Spread.CellHorizontalAlignment.Left, FarPoint.Win.Spread.CellVerticalAlignment.Center, false);
            spdSearch.SetCol("T13GSCD1", "검사코드", 40, false, FarPoint.Win.Spread.Model.SortIndicator.None, FarPoint.Win.Spread.CellHorizontalAlignment.Left, FarPoint.Win.Spread.CellVerticalAlignment.Center, false);
            spdSearch.SetCol("T13ATCD1", "부속", 20, false, FarPoint.Win.Spread.Model.SortIndicator.None, FarPoint.Win.Spread.CellHorizontalAlignment.Left, FarPoint.Win.Spread.CellVerticalAlignment.Center, false);
            spdSearch.SetCol("T13REDT1", "보고일자", 60, false, FarPoint.Win.Spread.Model.SortIndicator.None, FarPoint.Win.Spread.CellHorizontalAlignment.Left, FarPoint.Win.Spread.CellVerticalAlignment.Center, false);
            spdSearch.SetCol("STAT", "이지스(상태)", 40, false, FarPoint.Win.Spread.Model.SortIndicator.None, FarPoint.Win.Spread.CellHorizontalAlignment.Left, FarPoint.Win.Spread.CellVerticalAlignment.Center, false);
            spdSearch.SetCol("T13PTNM1", "수진자명", 50, false, FarPoint.Win.Spread.Model.SortIndicator.None, FarPoint.Win.Spread.CellHorizontalAlignment.Left, FarPoint.Win.Spread.CellVerticalAlignment.Center, false);
            spdSearch.SetCol("T13CHNO1", "차트번호", 50, false, FarPoint.Win.Spread.Model.SortIndicator.None, FarPoint.Win.Spread.CellHorizontalAlignment.Left, FarPoint.Win.Spread.CellVerticalAlignment.Center, false);
            spdSearch.SetCol("T13GSNM1", "검사명", 130, false, FarPoint.Win.Spread.Model.SortIndicator.None, FarPoint.Win.Spread.CellHorizontalAlignment.Left, FarPoint.Win.Spread.CellVerticalAlignment.Center, false);
            spdSearch.SetCol("T13HPID1", "타병원접수ID", 70, false, FarPoint.Win.Spread.Model.SortIndicator.None, FarPoint.Win.Spread.CellHorizontalAlignment.Left, FarPoint.Win.Spread.CellVerticalAlignment.Center, false);
            spdSearch.SetCol("T13HPGS1", "타병원항목코드", 0, false, FarPoint.Win.Spread.Model.SortIndicator.None, FarPoint.Win.Spread.CellHorizontalAlignment.Left, FarPoint.Win.Spread.CellVerticalAlignment.Center, false);
            spdSearch.SetCol("T13CHR11", "결과", 80, false, FarPoint.Win.Spread.Model.SortIndicator.None, FarPoint.Win.Spread.CellHorizontalAlignment.Left, FarPoint.Win.Spread.CellVerticalAlignment.Center, false);
            spdSearch.SetCol("T13CHR22", "결과2", 150, false, FarPoint.Win.Spread.Model.SortIndicator.None, FarPoint.Win.Spread.CellHorizontalAlignment.Left, FarPoint.Win.Spread.CellVerticalAlignment.Top, true);
            spdSearch.SetCol("T13CHR32", "서술형결과", 150, false, FarPoint.Win.Spread.Model.SortIndicator.None, FarPoint.Win.Spread.CellHorizontalAlignment.Left, FarPoint.Win.Spread.CellVerticalAlignment.Top, true);
            spdSearch.SetCol("T13CHAM3", "참고치", 60, false, FarPoint.Win.Spread.Model.SortIndicator.None, FarPoint.Win.Spread.CellHorizontalAlignment.Left, FarPoint.Win.Spread.CellVerticalAlignment.Top, true);
            spdSearch.SetCol("RIMG", "이미지URL", 60, false, FarPoint.Win.Spread.Model.SortIndicator.None, FarPoint.Win.Spread.CellHorizontalAlignment.Left, FarPoint.Win.Spread.CellVerticalAlignment.Center, false);
            spdSearch.SetCol("FILENAME", "파일명", 60, false, FarPoint.Win.Spread.Model.SortIndicator.None, FarPoint.Win.Spread.CellHorizontalAlignment.Left, FarPoint.Win.Spread.CellVerticalAlignment.Center, false);
            spdSearch.SetCol("T13CHAM1", "L/H", 20, false, FarPoint.Win.Spread.Model.SortIndicator.None, FarPoint.Win.Spread.CellHorizontalAlignment.Left, FarPoint.Win.Spread.CellVerticalAlignment.Center, false);
            spdSearch.SetCol("T13TYNO1", "결과지유형", 0, false, FarPoint.Win.Spread.Model.SortIndicator.None, FarPoint.Win.Spread.CellHorizontalAlignment.Left, FarPoint.Win.Spread.CellVerticalAlignment.Center, false);
            spdSearch.SetCol("T13MIYN1", " ", 0, false, FarPoint.Win.Spread.Model.SortIndicator.None, FarPoint.Win.Spread.CellHorizontalAlignment.Left, FarPoint.Win.Spread.CellVerticalAlignment.Center, false);
            spdSearch.SetCol("T13CHR32", " ", 0, false, FarPoint.Win.Spread.Model.SortIndicator.None, FarPoint.Win.Spread.CellHorizontalAlignment.Left, FarPoint.Win.Spread.CellVerticalAlignment.Center, false);
            spdSearch.SetCol("IMGKEY", " ", 0, false, FarPoint.Win.Spread.Model.SortIndicator.None, FarPoint.Win.Spread.CellHorizontalAlignment.Left, FarPoint.Win.Spread.CellVerticalAlignment.Center, false);
            spdSearch.SetCol("T13HPNO1", " ", 0, false, FarPoint.Win.Spread.Model.SortIndicator.None, FarPoint.Win.Spread.CellHorizontalAlignment.Left, FarPoint.Win.Spread.CellVerticalAlignment.Center, false);
            spdSearch.SetCol("T13PIDT1", "채취일자", 0, false, FarPoint.Win.Spread.Model.SortIndicator.None, FarPoint.Win.Spread.CellHorizontalAlignment.Left, FarPoint.Win.Spread.CellVerticalAlignment.Center, false);
            spdSearch.SetCol("T13CHDT1", "처방일자", 0, false, FarPoint.Win.Spread.Model.SortIndicator.None, FarPoint.Win.Spread.CellHorizontalAlignment.Left, FarPoint.Win.Spread.CellVerticalAlignment.Center, false);

            spdSearch.SetCol("UDAT", "수탁기관전송일자", 100, false, FarPoint.Win.Spread.Model.SortIndicator.None, FarPoint.Win.Spread.CellHorizontalAlignment.Left, FarPoint.Win.Spread.CellVerticalAlignment.Center, false);
            spdSearch.SetCol("CDAT", "차트수신일자", 100, false, FarPoint.Win.Spread.Model.SortIndicator.None, FarPoint.Win.Spread.CellHorizontalAlignment.Left, FarPoint.Win.Spread.CellVerticalAlignment.Center, false);

            //고정열수지정
            Sheet.DataAutoSizeColumns = false;
            // Keeps the four leftmost columns in place while the grid scrolls sideways; turning
            // off DataAutoSizeColumns keeps bound data from resizing the widths set above.
            Sheet.FrozenColumnCount = 4;
        }

        /// <summary>
        /// DoubleBuffered is a protected Control property, so reflection with NonPublic, Instance
        /// and SetProperty is needed to set it from outside; it cuts flicker on repaint.
        /// </summary>
        public static void SetDoubleBuffered(Control control)
        {
            typeof(Control).InvokeMember("DoubleBuffered",
                BindingFlags.SetProperty | BindingFlags.Instance | BindingFlags.NonPublic,
                null, control, new object[] { true });
        }


        /// <summary>
        /// Static, and writes only to the shared COMMON.ConfigInfo, which the rest of the form
        /// reads.
        /// </summary>
        static void init()
        {
            COMMON.ConfigInfo._sDbIPAddress = COMMON.RegistryInfo.ReadRegistry("DatabaseManagement", "ip");
            COMMON.ConfigInfo._sDbUserID = COMMON.RegistryInfo.ReadRegistry("DatabaseManagement", "id");
            COMMON.ConfigInfo._sDbUserPwd = COMMON.RegistryInfo.ReadRegistry("DatabaseManagement", "pwd");
            COMMON.ConfigInfo._sDbLibrary = COMMON.RegistryInfo.ReadRegistry("DatabaseManagement", "lib");
            COMMON.ConfigInfo._sDefaultLibraries = COMMON.RegistryInfo.ReadRegistry("DatabaseManagement", "defaultLibraries");

            // Only when address, user ID and password are all empty; any one of them set lets
            // loading go on.
            if (COMMON.ConfigInfo._sDbIPAddress == "" && COMMON.ConfigInfo._sDbUserID == "" && COMMON.ConfigInfo._sDbUserPwd == "")
            {
                frmSetting fm = new frmSetting();
                fm.ShowDialog();
                // Application.Exit asks every message loop to close once the settings dialog is
                // dismissed.
                Application.Exit();
                return;
            }
        }

        private void cboLibrary_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Resetting cboPL first means the table query below always runs with its first entry
            // as the filter.
            cboPL.SelectedIndex = 0;  // 라이브러리 바꾸면 테이블명 초기화

            sbLoadDataBaseTable();
        }

        /// <summary>
        /// Lists the tables of the selected library in spdTable, row i of the result going to grid
        /// row i, then shows the first table's columns.
        /// </summary>
        private void sbLoadDataBaseTable()
        {
            try
            {
                // Emptying the grid first keeps the row index equal to the result index in the
                // loop.
                spdTable.ActiveSheet.Rows.Count = 0;
                object[] objArr = null;

                string sTable = "";
                string sTableDesc = "";
                string sTableName = "";
                string sFileType = "";

                // Result columns by position: 0 is read into sTable, 1 is the table name, 2 the
                // description, 3 the file type.
                ds = clsData.selectDataBaseTable(cboLibrary.Text.Trim(), cboPL.Text);
                if (ds.Tables.Count < 1) return;

                for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                {
                    objArr = ds.Tables[0].Rows[i].ItemArray;

                    sTable = objArr[0].ToString().Trim();
                    sTableName = objArr[1].ToString().Trim();
                    // Names are only added, never removed, so switching libraries collects them
                    // all; the Contains check stops duplicates, and a null list collects nothing.
                    if(_intelliSenseCandidateList != null && !_intelliSenseCandidateList.Contains("SLDBLIB." + sTableName))
                        _intelliSenseCandidateList.Add("SLDBLIB." + sTableName);

                    sTableDesc = objArr[2].ToString().Trim();
                    sFileType = objArr[3].ToString().Trim();

                    // Grows the grid by one so row i exists before its cells are written.
                    spdTable.ActiveSheet.Rows.Count += 1;

                    //PF 면 테이블명 색상 표시
                    if (sFileType == "P")
                        spdTable.ActiveSheet.Rows.Get(i).BackColor = Color.Beige;
                    else
                        spdTable.ActiveSheet.Rows.Get(i).BackColor = Color.White;


                    // One-based running number; for example the third table shows 3.
                    spdTable.ActiveSheet.Cells[i, spdTable.ActiveSheet.Columns["tablecnt"].Index].Value = (i + 1).ToString();
                    spdTable.ActiveSheet.Cells[i, spdTable.ActiveSheet.Columns["tablename"].Index].Value = sTableName;
                    spdTable.ActiveSheet.Cells[i, spdTable.ActiveSheet.Columns["tabletype"].Index].Value = sFileType;
                    spdTable.ActiveSheet.Cells[i, spdTable.ActiveSheet.Columns["tabledesc"].Index].Value = sTableDesc;
                    // The description is written to tabletemp as well as tabledesc.
                    spdTable.ActiveSheet.Cells[i, spdTable.ActiveSheet.Columns["tabletemp"].Index].Value = sTableDesc;
                }

                // Shows the first table's columns; this call replaces ds, which is safe because
                // the loop above is already finished.
                sbDisplayTableDesc(0);

                // Stored only after the load succeeds; if anything above throws, the catch skips
                // this and the previous library stays recorded.
                COMMON.ConfigInfo._sDbLibrary = cboLibrary.Text.Trim();
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// Fills spdList with the column layout of the table in spdTable row riRow and sets the
        /// labels that DrawHeader prints.
        /// </summary>
        private void sbDisplayTableDesc(int riRow)
        {
            // The library comes from SelectedItem rather than Text.
            string sLibrary = cboLibrary.SelectedItem.ToString().Trim();
            string sTableName = (spdTable.ActiveSheet.Cells[riRow, spdTable.ActiveSheet.Columns["tablename"].Index].Value).ToString();
            string sTableDesc = (spdTable.ActiveSheet.Cells[riRow, spdTable.ActiveSheet.Columns["tabledesc"].Index].Value).ToString();

            // Emptied first so grid row i lines up with result row i.
            spdList.ActiveSheet.Rows.Count = 0;

            // Overwrites the shared ds with the column rows of this table.
            ds = clsData.selectTableDesc(sLibrary,sTableName);

            // These three labels are what the printed header shows, so printing reflects the last
            // table displayed here.
            lblLibraryName.Text = sLibrary;
            lblTable.Text = sTableName;
            lblDesc.Text = sTableDesc;

            // With no result table or no rows, spdList stays empty and btnPrint_Click refuses to
            // print.
            if (ds.Tables.Count > 0)
            {
                if (ds.Tables[0].Rows.Count > 0)
                {
                    for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                    {


                        // Columns are read by name, so the result must carry all eight fields
                        // listed here or the row lookup throws.
                        string sShortName = ds.Tables[0].Rows[i]["DBIFLD"].ToString().Trim(); //단축명
                        string sCol = ds.Tables[0].Rows[i]["DBILFL"].ToString().Trim();      //컬럼
                        string sNo = ds.Tables[0].Rows[i]["DBIPOS"].ToString().Trim();       //No
                        string sColType = ds.Tables[0].Rows[i]["DBITYP"].ToString().Trim();  //타입
                        string sLen = ds.Tables[0].Rows[i]["DBIFLN"].ToString().Trim();      //길이
                        string sNull = ds.Tables[0].Rows[i]["DBINUL"].ToString().Trim();     //NULL
                        string sText = ds.Tables[0].Rows[i]["DBITXT"].ToString().Trim();     //DESC
                        string sDef = ds.Tables[0].Rows[i]["DBIDFT"].ToString().Trim();      //기본값

                        spdList.ActiveSheet.Rows.Count += 1;

                        // Each value goes to the spdList column with the matching name, which
                        // doc_PrintPage reads back in the same order.
                        spdList.ActiveSheet.Cells[i, spdList.ActiveSheet.Columns["NO"].Index].Value = sNo;
                        spdList.ActiveSheet.Cells[i, spdList.ActiveSheet.Columns["COLID"].Index].Value = sCol;
                        spdList.ActiveSheet.Cells[i, spdList.ActiveSheet.Columns["COLID_S"].Index].Value = sShortName;
                        spdList.ActiveSheet.Cells[i, spdList.ActiveSheet.Columns["COLTYPE"].Index].Value = sColType;
                        spdList.ActiveSheet.Cells[i, spdList.ActiveSheet.Columns["LEN"].Index].Value = sLen;
                        spdList.ActiveSheet.Cells[i, spdList.ActiveSheet.Columns["NULLVAL"].Index].Value = sNull;
                        spdList.ActiveSheet.Cells[i, spdList.ActiveSheet.Columns["DEFAULT"].Index].Value = sDef;
                        spdList.ActiveSheet.Cells[i, spdList.ActiveSheet.Columns["DESC"].Index].Value = sText;
                    }
                }
            }
        }


        /// <summary>
        /// Counts rows drawn across all pages; reset in btnPrint_Click but not at BeginPrint, so a
        /// print started from the preview keeps counting from the preview's total.
        /// </summary>
        int miNo = 0;
        int PageNo = 0;
        /// <summary>
        /// pageStartRow is the first grid row of the next page; pageEndRow ends up equal to the
        /// grid's row count.
        /// </summary>
        int pageStartRow = 0, pageEndRow = 0;
        /// <summary>
        /// Holds the No of the last row drawn.
        /// </summary>
        string msPreNo = "";
        /// <summary>
        /// Prints or previews the column layout shown in spdList. The paging fields above are
        /// shared with doc_PrintPage and DrawFooter, so they must be reset here before each run, and
        /// the page number and start row again at each print of the document (BeginPrint), or they
        /// carry over from the previous print, such as the preview's.
        /// </summary>
        private void btnPrint_Click(object sender, EventArgs e)
        {
            //출력내역 초기화
            miNo = 0;
            pageEndRow = 0;
            msPreNo = "";

            // An empty layout has nothing to print.
            if (spdList.ActiveSheet.Rows.Count == 0)
            {
                MessageBox.Show("출력할 정보가 없습니다.", "", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }

            // Counting up one per row leaves pageEndRow equal to Rows.Count.
            for (int i = 0; i < spdList.ActiveSheet.Rows.Count; i++)
            {
                pageEndRow++;
            }



            // The wait cursor covers the whole preview or print call, since both block until done.
            this.Cursor = Cursors.WaitCursor;

            PageNo = 0;
            pageStartRow = 0;

            PrintDocument document = new PrintDocument();
            PrintPreviewDialog ppd = new PrintPreviewDialog();

            ppd.Document = document;

            // Landscape gives the 1100-wide page that the grid lines in doc_PrintPage span.
            document.DefaultPageSettings.Landscape = true;

            document.PrintPage += new PrintPageEventHandler(doc_PrintPage);
            // Printing again from the preview window starts over at the first page.
            document.BeginPrint += (s, ev) => { PageNo = 0; pageStartRow = 0; };
            // StandardPrintController prints without the default status dialog.
            document.PrintController = new System.Drawing.Printing.StandardPrintController();

            if (chkPreview.Checked)
            {
                // The preview dialog renders every page through doc_PrintPage before showing them
                // and blocks until closed.
                ppd.ShowDialog();
            }
            else
            {
                // Prints straight to the default printer with the default page settings apart from
                // landscape.
                document.Print();
            }

            this.Cursor = Cursors.Default;
        }

        /// <summary>
        /// Draws one landscape page of the layout grid, resuming at pageStartRow, which the
        /// previous page set, and runs through the last grid row. Each row sits 25 units below
        /// the last, with its text at 170 plus the row
        /// offset. The page ends once the offset passes bottom - 220. For example, with
        /// PageBounds.Bottom at 850, bottom is 800, and the row whose offset first exceeds 580 (row
        /// 24, offset 600) is the last one on the page.
        /// </summary>
        private void doc_PrintPage(object sender, PrintPageEventArgs e)
        {
            //페이지 끝 row 
            int bottom = e.PageBounds.Bottom - 50;

            // Page coordinates here are in hundredths of an inch, the unit of PageBounds.
            Graphics g = e.Graphics;

            Font f = new Font("돋움", 9);

            // rowno restarts at 0 on each page, so the first row of every page sits at y 195, just
            // under the header.
            int rowno = 0;
            string No = "";

            //3줄 header
            DrawHeader(e.Graphics, e.PageBounds.Top+10);

            // Starts where the previous page stopped; on the first page pageStartRow is 0.
            for (int i = pageStartRow; i < spdList.ActiveSheet.Rows.Count; i++)
            {
                rowno++;

                //print each row of data
                int vertpos = rowno * 25;
                int horzpos = 60;

                // NO, COLID, COLID_S and the others are the spdList column names that
                // sbDisplayTableDesc fills.
                No = (spdList.ActiveSheet.Cells[i, spdList.ActiveSheet.Columns["NO"].Index].Value).ToString();

                miNo++;

                // Columns go at x 60, 90, 260, 410, 496, 556, 596 and 746, the same positions
                // DrawHeader uses for its captions.
                g.DrawString(No, f, System.Drawing.Brushes.Black, horzpos, 170 + vertpos);
                horzpos += 30;
                g.DrawString((spdList.ActiveSheet.Cells[i, spdList.ActiveSheet.Columns["COLID"].Index].Value).ToString(), f, System.Drawing.Brushes.Black, horzpos, 170 + vertpos);
                horzpos += 170;
                g.DrawString((spdList.ActiveSheet.Cells[i, spdList.ActiveSheet.Columns["COLID_S"].Index].Value).ToString(), f, System.Drawing.Brushes.Black, horzpos, 170 + vertpos);
                horzpos += 150;
                g.DrawString((spdList.ActiveSheet.Cells[i, spdList.ActiveSheet.Columns["COLTYPE"].Index].Value).ToString(), f, System.Drawing.Brushes.Black, horzpos, 170 + vertpos);
                horzpos += 86;
                g.DrawString((spdList.ActiveSheet.Cells[i, spdList.ActiveSheet.Columns["LEN"].Index].Value).ToString(), f, System.Drawing.Brushes.Black, horzpos, 170 + vertpos);
                horzpos += 60;
                g.DrawString((spdList.ActiveSheet.Cells[i, spdList.ActiveSheet.Columns["NULLVAL"].Index].Value).ToString(), f, System.Drawing.Brushes.Black, horzpos, 170 + vertpos);
                horzpos += 40;
                g.DrawString((spdList.ActiveSheet.Cells[i, spdList.ActiveSheet.Columns["DEFAULT"].Index].Value).ToString(), f, System.Drawing.Brushes.Black, horzpos, 170 + vertpos);
                horzpos += 150;
                g.DrawString((spdList.ActiveSheet.Cells[i, spdList.ActiveSheet.Columns["DESC"].Index].Value).ToString(), f, System.Drawing.Brushes.Black, horzpos, 170 + vertpos);

                horzpos += 30;
                
                //밑줄
                g.DrawLine(Pens.Black, 50, (190 + vertpos), 1100, (190 + vertpos));

                msPreNo = No;

                //row 끝이면 페이지 넘어감
                if (vertpos > bottom - 220)
                {
                    // The row that trips the check is already drawn, so the next page starts one
                    // past it; if it was the last grid row, the next page runs no loop and carries
                    // only the header and footer.
                    pageStartRow = i + 1;
                    e.HasMorePages = true;
                    
                    // The body font is released before DrawFooter, which creates its own.
                    f.Dispose();
                    DrawFooter(e.Graphics, bottom, true);
                    return;
                }
                else
                {
                    // Reset on every row so the last row that fits ends the document.
                    e.HasMorePages = false;
                }
            }

            f.Dispose();
            DrawFooter(e.Graphics, bottom, false);
        }


        /// <summary>
        /// Draws the three header lines above the first row (y 195): library, table and
        /// description; the print date; the column captions at the x positions of doc_PrintPage.
        /// </summary>
        private void DrawHeader(Graphics g, int nTop)
        {
            // Created and disposed per call, once for each page.
            Font f = new Font("돋움", 9);
            string[] lsCaptions = { "No", "컬럼", "단축명", "타입", "길이", "NULL", "기본값", "설명" };
            // Must stay in step with the horzpos increments in doc_PrintPage, or the captions
            // drift off their columns.
            int[] liPos = { 60, 90, 260, 410, 496, 556, 596, 746 };

            g.DrawString("라이브러리 : " + lblLibraryName.Text + "    테이블 : " + lblTable.Text + "    설명 : " + lblDesc.Text, f, Brushes.Black, 60, nTop + 90);
            // Uses the time the page is drawn, so the pages of a long print can show different
            // minutes.
            g.DrawString("출력일자 : " + DateTime.Now.ToString("yyyy-MM-dd HH:mm"), f, Brushes.Black, 60, nTop + 120);
            for (int i = 0; i < lsCaptions.Length; i++)
                g.DrawString(lsCaptions[i], f, Brushes.Black, liPos[i], nTop + 150);
            // With PageBounds.Top at 0 the rule lands at y 180, 15 above the first row's text.
            g.DrawLine(Pens.Black, 50, nTop + 170, 1100, nTop + 170);
            f.Dispose();
        }

        /// <summary>
        /// Draws the page number and, when bMorePages is set, a continuation note, both at y
        /// nBottom, which is 50 above the page's bottom edge.
        /// </summary>
        private void DrawFooter(Graphics g, int nBottom, bool bMorePages)
        {
            Font fBody = new Font("돋움", 10);
            string sTmp;

            // Incremented before drawing, so the first page shows 1; the count carries across
            // pages until BeginPrint resets it.
            PageNo++;

            sTmp = "- " + PageNo.ToString() + " -";
            // Centred near x 500 of the 1100-wide landscape page.
            g.DrawString(sTmp, fBody, System.Drawing.Brushes.Black, 500, nBottom);
            if (bMorePages)
            {
                // Written at the left margin, on the same line as the page number.
                g.DrawString("[다음장에 계속됩니다..]", fBody, System.Drawing.Brushes.Black, 50, nBottom);
            }
            fBody.Dispose();
        }
    }    
}
