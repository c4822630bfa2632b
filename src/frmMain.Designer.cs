using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using FarPoint.Win.Spread;
using SpreadGrid;

namespace frmMain
{
    partial class frmMain
    {
        private DataSet ds;
        private List<string> _intelliSenseCandidateList = new List<string>();

        /// <summary>
        /// 코드가 쓰는 컨트롤과 그 컨테이너만 만든다.
        /// </summary>
        private void InitializeComponent()
        {
            this.tabControl1 = new TabControl();
            this.tpDesc = new TabPage();
            this.panel1 = new Panel();
            this.cboLibrary = new ComboBox();
            this.cboPL = new ComboBox();
            this.lblLibraryName = new Label();
            this.lblTable = new Label();
            this.lblDesc = new Label();
            this.chkPreview = new CheckBox();
            this.btnPrint = new Button();
            this.splitContainer1 = new SplitContainer();
            this.spdTable = new FpSpread();
            this.spdTable_Sheet1 = new SheetView();
            this.spdList = new FpSpread();
            this.spdList_Sheet1 = new SheetView();
            this.tpExecute = new TabPage();
            this.chkChangeMode = new CheckBox();
            this.splitContainer2 = new SplitContainer();
            this.tbcExecute = new TabControl();
            this.tabPage1 = new TabPage();
            this.txt1 = new RichTextBox();
            this.spdExecute = new FpSpread();
            this.spdExecute_Sheet1 = new SheetView();
            this.tpSearch = new TabPage();
            this.txtSearchVal = new TextBox();
            this.btnSearch = new Button();
            this.spdSearch = new WinGrid();
            this.intelliSenseGlobalOverlay = new ListBox();
            this.tpDesc.SuspendLayout();
            this.tpExecute.SuspendLayout();
            this.SuspendLayout();
            //
            // tabControl1
            //
            this.tabControl1.Dock = DockStyle.Fill;
            this.tabControl1.Controls.Add(this.tpDesc);
            this.tabControl1.Controls.Add(this.tpExecute);
            this.tabControl1.Controls.Add(this.tpSearch);
            //
            // tpDesc
            //
            this.tpDesc.Text = "테이블 정의서";
            this.tpDesc.Controls.Add(this.splitContainer1);
            this.tpDesc.Controls.Add(this.panel1);
            //
            // panel1
            //
            this.panel1.Dock = DockStyle.Top;
            this.panel1.Height = 36;
            this.panel1.Controls.Add(this.cboLibrary);
            this.panel1.Controls.Add(this.cboPL);
            this.panel1.Controls.Add(this.lblLibraryName);
            this.panel1.Controls.Add(this.lblTable);
            this.panel1.Controls.Add(this.lblDesc);
            this.panel1.Controls.Add(this.chkPreview);
            this.panel1.Controls.Add(this.btnPrint);
            this.cboLibrary.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cboLibrary.Location = new Point(6, 7);
            this.cboLibrary.Width = 120;
            this.cboLibrary.SelectedIndexChanged += new System.EventHandler(this.cboLibrary_SelectedIndexChanged);
            this.cboPL.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cboPL.Items.AddRange(new object[] { "전체", "PF", "LF" });
            this.cboPL.Location = new Point(132, 7);
            this.cboPL.Width = 70;
            this.cboPL.SelectedIndexChanged += new System.EventHandler(this.cboPL_SelectedIndexChanged);
            this.lblLibraryName.AutoSize = true;
            this.lblLibraryName.Location = new Point(420, 11);
            this.lblTable.AutoSize = true;
            this.lblTable.Location = new Point(520, 11);
            this.lblDesc.AutoSize = true;
            this.lblDesc.Location = new Point(640, 11);
            this.chkPreview.Text = "미리보기";
            this.chkPreview.Checked = true;
            this.chkPreview.Location = new Point(220, 7);
            this.chkPreview.Width = 90;
            this.btnPrint.Text = "출력";
            this.btnPrint.Location = new Point(315, 6);
            this.btnPrint.Click += new System.EventHandler(this.btnPrint_Click);
            //
            // splitContainer1
            //
            this.splitContainer1.Dock = DockStyle.Fill;
            this.splitContainer1.Size = new Size(1176, 650);
            this.splitContainer1.FixedPanel = FixedPanel.Panel1;
            this.splitContainer1.SplitterDistance = 420;
            this.splitContainer1.Panel1.Controls.Add(this.spdTable);
            this.splitContainer1.Panel2.Controls.Add(this.spdList);
            //
            // spdTable
            //
            this.spdTable.Dock = DockStyle.Fill;
            this.spdTable.ActiveSheet = this.spdTable_Sheet1;
            this.spdTable.CellClick += new System.EventHandler<CellClickEventArgs>(this.spdTable_CellClick);
            this.spdTable_Sheet1.ColumnCount = 5;
            this.spdTable_Sheet1.Columns[0].Tag = "tablecnt";
            this.spdTable_Sheet1.Columns[0].Label = "No";
            this.spdTable_Sheet1.Columns[0].Width = 40;
            this.spdTable_Sheet1.Columns[1].Tag = "tablename";
            this.spdTable_Sheet1.Columns[1].Label = "테이블명";
            this.spdTable_Sheet1.Columns[1].Width = 100;
            this.spdTable_Sheet1.Columns[2].Tag = "tabletype";
            this.spdTable_Sheet1.Columns[2].Label = "구분";
            this.spdTable_Sheet1.Columns[2].Width = 40;
            this.spdTable_Sheet1.Columns[3].Tag = "tabledesc";
            this.spdTable_Sheet1.Columns[3].Label = "설명";
            this.spdTable_Sheet1.Columns[3].Width = 220;
            this.spdTable_Sheet1.Columns[4].Tag = "tabletemp";
            this.spdTable_Sheet1.Columns[4].Visible = false;
            //
            // spdList
            //
            this.spdList.Dock = DockStyle.Fill;
            this.spdList.ActiveSheet = this.spdList_Sheet1;
            this.spdList_Sheet1.ColumnCount = 8;
            this.spdList_Sheet1.Columns[0].Tag = "NO";
            this.spdList_Sheet1.Columns[0].Label = "No";
            this.spdList_Sheet1.Columns[0].Width = 40;
            this.spdList_Sheet1.Columns[1].Tag = "COLID";
            this.spdList_Sheet1.Columns[1].Label = "컬럼";
            this.spdList_Sheet1.Columns[1].Width = 140;
            this.spdList_Sheet1.Columns[2].Tag = "COLID_S";
            this.spdList_Sheet1.Columns[2].Label = "단축명";
            this.spdList_Sheet1.Columns[2].Width = 100;
            this.spdList_Sheet1.Columns[3].Tag = "COLTYPE";
            this.spdList_Sheet1.Columns[3].Label = "타입";
            this.spdList_Sheet1.Columns[3].Width = 150;
            this.spdList_Sheet1.Columns[4].Tag = "LEN";
            this.spdList_Sheet1.Columns[4].Label = "길이";
            this.spdList_Sheet1.Columns[4].Width = 50;
            this.spdList_Sheet1.Columns[5].Tag = "NULLVAL";
            this.spdList_Sheet1.Columns[5].Label = "NULL";
            this.spdList_Sheet1.Columns[5].Width = 45;
            this.spdList_Sheet1.Columns[6].Tag = "DEFAULT";
            this.spdList_Sheet1.Columns[6].Label = "기본값";
            this.spdList_Sheet1.Columns[6].Width = 100;
            this.spdList_Sheet1.Columns[7].Tag = "DESC";
            this.spdList_Sheet1.Columns[7].Label = "설명";
            this.spdList_Sheet1.Columns[7].Width = 200;
            //
            // tpExecute
            //
            this.tpExecute.Text = "쿼리 실행";
            this.tpExecute.Controls.Add(this.splitContainer2);
            this.tpExecute.Controls.Add(this.chkChangeMode);
            this.chkChangeMode.Text = "자동완성";
            this.chkChangeMode.Dock = DockStyle.Top;
            this.chkChangeMode.CheckedChanged += new System.EventHandler(this.chkChangeMode_CheckedChanged);
            //
            // splitContainer2
            //
            this.splitContainer2.Dock = DockStyle.Fill;
            this.splitContainer2.Size = new Size(1176, 650);
            this.splitContainer2.FixedPanel = FixedPanel.Panel1;
            this.splitContainer2.Orientation = Orientation.Horizontal;
            this.splitContainer2.SplitterDistance = 250;
            this.splitContainer2.Panel1.Controls.Add(this.tbcExecute);
            this.splitContainer2.Panel2.Controls.Add(this.spdExecute);
            this.tbcExecute.Dock = DockStyle.Fill;
            this.tbcExecute.Controls.Add(this.tabPage1);
            this.tabPage1.Text = "Query1";
            this.tabPage1.Controls.Add(this.txt1);
            this.txt1.Dock = DockStyle.Fill;
            this.spdExecute.Dock = DockStyle.Fill;
            this.spdExecute.ActiveSheet = this.spdExecute_Sheet1;
            this.spdExecute_Sheet1.ColumnHeader.RowCount = 2;
            //
            // tpSearch
            //
            this.tpSearch.Text = "결과 조회";
            this.tpSearch.Padding = new Padding(0, 36, 0, 0);
            this.tpSearch.Controls.Add(this.txtSearchVal);
            this.tpSearch.Controls.Add(this.btnSearch);
            this.tpSearch.Controls.Add(this.spdSearch);
            this.txtSearchVal.Location = new Point(6, 7);
            this.txtSearchVal.Width = 160;
            this.txtSearchVal.KeyDown += new KeyEventHandler(this.txtSearchVal_KeyDown);
            this.txtSearchVal.Click += new System.EventHandler(this.txtSearchVal_Click);
            this.btnSearch.Text = "조회";
            this.btnSearch.Location = new Point(172, 6);
            this.btnSearch.Click += new System.EventHandler(this.btnSearch_Click);
            this.spdSearch.Dock = DockStyle.Fill;
            //
            // intelliSenseGlobalOverlay
            //
            this.intelliSenseGlobalOverlay.Visible = false;
            this.intelliSenseGlobalOverlay.Size = new Size(260, 120);
            //
            // frmMain
            //
            this.ClientSize = new Size(1184, 720);
            this.Controls.Add(this.intelliSenseGlobalOverlay);
            this.Controls.Add(this.tabControl1);
            this.Text = "Database Management";
            this.Load += new System.EventHandler(this.frmMain_Load);
            this.tpDesc.ResumeLayout(false);
            this.tpExecute.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        private void spdTable_CellClick(object sender, CellClickEventArgs e) => sbDisplayTableDesc(e.Row);
    }
}
