/*
 * Runs the search on the main form. The search text is split at '-' into two keys, and clsDaOCS
 * returns matching rows. Each row's C15SBNO value is split at '|' and used to fetch result rows
 * through clsHOSPC, which are appended to the Sheet grid; rows with an empty UDAT are shaded gray.
 * Before each search, btnSearch_Click sets mOcsType, has sbSetOcsServer copy that type's server
 * settings into the static fields of the matching class, and only then fills the grid. The file
 * also handles a few small UI events and disposal.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using FarPoint.Win.Spread.CellType;
using CommonDA;
using FarPoint.Win.Spread;
using System.Data;

namespace frmMain
{
    public partial class frmMain
    {
        /// <summary>
        /// Appends rows to Sheet and never clears it, so the caller must empty the grid first.
        /// rsVal must contain at least one '-', or the index 1 lookup throws
        /// IndexOutOfRangeException; anything after a second '-' is ignored. For example, "A-7-9"
        /// searches with "A" and "7".
        /// </summary>
        private void sbDisplaySearchException(string rsVal)
        {
            string lsSname = "";
            string lsGSCD = "";
            string lsATCD = "";
            string lsStat = "";
            string lsCUCD = "";
            string lsSBNO = "";
            string lsCHNO = "";
            string lsCHDT = "";
            DataTable dt1;
            // Each call to Split re-splits rsVal; the two parts become the query keys here and are
            // copied again into every added row below.
            DataTable dt = clsDaOCS.fnGetSearchGC15MPInfo(rsVal.Split('-')[0], rsVal.Split('-')[1]);
            for(int ii = 0; ii < dt.Rows.Count; ii++)
            {
                lsCUCD = dt.Rows[ii]["C15CUCD"].ToString().Trim();
                lsGSCD = dt.Rows[ii]["C15GSCD"].ToString().Trim();
                lsATCD = dt.Rows[ii]["C15ATCD"].ToString().Trim();
                lsStat = dt.Rows[ii]["C15FIL6"].ToString().Trim();
                lsSname = dt.Rows[ii]["A45COMP"].ToString().Trim();
                lsSBNO = dt.Rows[ii]["C15SBNO"].ToString().Trim();
                lsCHDT = dt.Rows[ii]["C15CHDT"].ToString().Trim();
                lsCHNO = dt.Rows[ii]["B01CHNO"].ToString().Trim();
                // Rows whose C15SBNO has no '|' are skipped without output. An empty value also
                // splits into a single part, so it is skipped too. "12|3" passes with "12" and
                // "3"; "123" is skipped.
                if(lsSBNO.Split('|').Length <= 1)
                {
                    continue;
                }
                // The result lookup goes through clsHOSPC, so its connection fields must already
                // be set by sbSetOcsServer. Each source row can add zero or more grid rows, one
                // per returned result row.
                dt1 = clsHOSPC.sbGetResultInfo(lsCUCD, lsCHDT, lsSBNO.Split('|')[0], lsSBNO.Split('|')[1]);
                for (int jj = 0; jj < dt1.Rows.Count; jj++)
                {
                    // Grows the sheet by one row, then fills that new last row (index Count - 1).
                    // The CUCD and search-key columns hold the same values for every row built
                    // from one source row.
                    Sheet.Rows.Count += 1;
                    Sheet.Cells[Sheet.Rows.Count - 1, Sheet.Columns["CUCD"].Index].Value = lsCUCD;
                    Sheet.Cells[Sheet.Rows.Count - 1, Sheet.Columns["T13JSDT1"].Index].Value = rsVal.Split('-')[0];
                    Sheet.Cells[Sheet.Rows.Count - 1, Sheet.Columns["T13JSNO1"].Index].Value = rsVal.Split('-')[1];

                    Sheet.Cells[Sheet.Rows.Count - 1, Sheet.Columns["T13GSCD1"].Index].Value = lsGSCD;
                    Sheet.Cells[Sheet.Rows.Count - 1, Sheet.Columns["T13ATCD1"].Index].Value = lsATCD;
                    Sheet.Cells[Sheet.Rows.Count - 1, Sheet.Columns["T13REDT1"].Index].Value = dt1.Rows[jj]["T13REDT1"].ToString().Trim();
                    Sheet.Cells[Sheet.Rows.Count - 1, Sheet.Columns["T13PTNM1"].Index].Value = dt1.Rows[jj]["T13PTNM1"].ToString().Trim();
                    Sheet.Cells[Sheet.Rows.Count - 1, Sheet.Columns["T13CHNO1"].Index].Value = dt1.Rows[jj]["T13CHNO1"].ToString().Trim();
                    Sheet.Cells[Sheet.Rows.Count - 1, Sheet.Columns["T13GSNM1"].Index].Value = dt1.Rows[jj]["T13GSNM1"].ToString().Trim();
                    Sheet.Cells[Sheet.Rows.Count - 1, Sheet.Columns["T13HPID1"].Index].Value = dt1.Rows[jj]["T13HPID1"].ToString().Trim();
                    Sheet.Cells[Sheet.Rows.Count - 1, Sheet.Columns["T13CHR11"].Index].Value = dt1.Rows[jj]["T13CHR11"].ToString().Trim();
                    Sheet.Cells[Sheet.Rows.Count - 1, Sheet.Columns["T13HPGS1"].Index].Value = dt1.Rows[jj]["T13HPGS1"].ToString().Trim();
                    Sheet.Cells[Sheet.Rows.Count - 1, Sheet.Columns["T13HPNO1"].Index].Value = dt1.Rows[jj]["T13HPNO1"].ToString().Trim();
                    Sheet.Cells[Sheet.Rows.Count - 1, Sheet.Columns["T13CHR22"].Index].Value = dt1.Rows[jj]["T13CHR22"].ToString().Trim();
                    Sheet.Cells[Sheet.Rows.Count - 1, Sheet.Columns["T13CHR32"].Index].Value = dt1.Rows[jj]["T13CHR32"].ToString().Trim();
                    Sheet.Cells[Sheet.Rows.Count - 1, Sheet.Columns["T13CHAM3"].Index].Value = dt1.Rows[jj]["T13CHAM3"].ToString().Trim();
                    Sheet.Cells[Sheet.Rows.Count - 1, Sheet.Columns["T13CHDT1"].Index].Value = dt1.Rows[jj]["T13CHDT1"].ToString().Trim();
                    Sheet.Cells[Sheet.Rows.Count - 1, Sheet.Columns["RIMG"].Index].Value = dt1.Rows[jj]["RIMG"].ToString().Trim();
                    Sheet.Cells[Sheet.Rows.Count - 1, Sheet.Columns["FILENAME"].Index].Value = dt1.Rows[jj]["FILENAME"].ToString().Trim();
                    Sheet.Cells[Sheet.Rows.Count - 1, Sheet.Columns["T13CHAM1"].Index].Value = dt1.Rows[jj]["T13CHAM1"].ToString().Trim();
                    Sheet.Cells[Sheet.Rows.Count - 1, Sheet.Columns["UDAT"].Index].Value = dt1.Rows[jj]["UDAT"].ToString().Trim();
                    Sheet.Cells[Sheet.Rows.Count - 1, Sheet.Columns["CDAT"].Index].Value = dt1.Rows[jj]["CDAT"].ToString().Trim();
                    // Cell values were stored as trimmed strings, so a UDAT of only spaces also
                    // counts as empty here and grays out the whole row.
                    if(Sheet.Cells[Sheet.Rows.Count - 1, Sheet.Columns["UDAT"].Index].Value.ToString() == "")
                    {
                        Sheet.Rows.Get(Sheet.Rows.Count - 1).BackColor = Color.LightGray;
                    }
                }
            }
            // Restores the cursor that btnSearch_Click set to WaitCursor before the search began.
            this.Cursor = Cursors.Default;
        }

        /// <summary>
        /// Reads server settings for the current mOcsType and copies them into the static fields of
        /// the matching class. Only row 0 is used. If the lookup returns no rows, or the type has
        /// no case below, the static fields keep their previous values.
        /// </summary>
        private void sbSetOcsServer()
        {
            DataTable dt = clsDaOCS.fnGetOcsServerInfo(mOcsType);
            if(dt.Rows.Count > 0)
            {
                // Every case maps columns the same way: AENAC4 to msServer, AENAC1 to msServerID,
                // AENAC2 to msServerPwd and AENAC3 to msCatalog. Only the target class changes.
                switch (mOcsType)
                {
                    case clsOCSType.CommonCare:
                        clsUBCare.msServer = dt.Rows[0]["AENAC4"].ToString().Trim();
                        clsUBCare.msServerID = dt.Rows[0]["AENAC1"].ToString().Trim();
                        clsUBCare.msServerPwd = dt.Rows[0]["AENAC2"].ToString().Trim();
                        clsUBCare.msCatalog = dt.Rows[0]["AENAC3"].ToString().Trim();
                        break;
                    case clsOCSType.Bithum:
                        clsDRBIT.msServer = dt.Rows[0]["AENAC4"].ToString().Trim();
                        clsDRBIT.msServerID = dt.Rows[0]["AENAC1"].ToString().Trim();
                        clsDRBIT.msServerPwd = dt.Rows[0]["AENAC2"].ToString().Trim();
                        clsDRBIT.msCatalog = dt.Rows[0]["AENAC3"].ToString().Trim();
                        break;
                    case clsOCSType.NGTEC:
                        clsNGTEC.msServer = dt.Rows[0]["AENAC4"].ToString().Trim();
                        clsNGTEC.msServerID = dt.Rows[0]["AENAC1"].ToString().Trim();
                        clsNGTEC.msServerPwd = dt.Rows[0]["AENAC2"].ToString().Trim();
                        clsNGTEC.msCatalog = dt.Rows[0]["AENAC3"].ToString().Trim();
                        break;
                    case clsOCSType.JungWon:
                        clsJW.msServer = dt.Rows[0]["AENAC4"].ToString().Trim();
                        clsJW.msServerID = dt.Rows[0]["AENAC1"].ToString().Trim();
                        clsJW.msServerPwd = dt.Rows[0]["AENAC2"].ToString().Trim();
                        clsJW.msCatalog = dt.Rows[0]["AENAC3"].ToString().Trim();
                        break;
                    case clsOCSType.Hospitalcare:
                        clsHOSPC.msServer = dt.Rows[0]["AENAC4"].ToString().Trim();
                        clsHOSPC.msServerID = dt.Rows[0]["AENAC1"].ToString().Trim();
                        clsHOSPC.msServerPwd = dt.Rows[0]["AENAC2"].ToString().Trim();
                        clsHOSPC.msCatalog = dt.Rows[0]["AENAC3"].ToString().Trim();
                        break;
                    case clsOCSType.JayNet:
                        clsJNIT.msServer = dt.Rows[0]["AENAC4"].ToString().Trim();
                        clsJNIT.msServerID = dt.Rows[0]["AENAC1"].ToString().Trim();
                        clsJNIT.msServerPwd = dt.Rows[0]["AENAC2"].ToString().Trim();
                        clsJNIT.msCatalog = dt.Rows[0]["AENAC3"].ToString().Trim();
                        break;
                    case clsOCSType.MCC:
                        clsMCC.msServer = dt.Rows[0]["AENAC4"].ToString().Trim();
                        clsMCC.msServerID = dt.Rows[0]["AENAC1"].ToString().Trim();
                        clsMCC.msServerPwd = dt.Rows[0]["AENAC2"].ToString().Trim();
                        clsMCC.msCatalog = dt.Rows[0]["AENAC3"].ToString().Trim();
                        // This is the only case that calls Connection() after setting the fields.
                        // The other classes just receive the values here.
                        clsMCC.Connection();
                        break;
                }
            }
        }

        private void txtSearchVal_KeyDown(object sender, KeyEventArgs e)
        {
            // Pressing Enter in the search box runs the same search as clicking the button.
            if (e.KeyCode == Keys.Enter)
            {
                btnSearch_Click(btnSearch, null);
            }
        }

        /// <summary>
        /// 결과는 clsHOSPC 로 읽으므로 병원 OCS 서버 설정을 읽어 조회한다. e 는 읽지 않는다.
        /// </summary>
        private void btnSearch_Click(object sender, EventArgs e)
        {
            // Clears the grid first because sbDisplaySearchException only appends rows.
            this.Cursor = Cursors.WaitCursor;
            Sheet.Rows.Count = 0;
            // mOcsType must be set before sbSetOcsServer runs, because that method chooses which
            // class to configure from mOcsType.
            mOcsType = clsOCSType.Hospitalcare;
            sbSetOcsServer();
            // The text is trimmed here, so surrounding spaces never reach the '-' split.
            sbDisplaySearchException(txtSearchVal.Text.Trim());
        }

        private void txtSearchVal_Click(object sender, EventArgs e)
        {
            // Selects the whole search text on click, so typing replaces the previous value.
            txtSearchVal.SelectAll();
        }

        private void button1_Click(object sender, EventArgs e)
        {
        }

        private void cboPL_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Any change of selection in cboPL calls sbLoadDataBaseTable.
            sbLoadDataBaseTable();
        }

        private void chkChangeMode_CheckedChanged(object sender, EventArgs e)
        {
            // Runs on both checking and unchecking. AddKeyUpEventToRichTextBoxes is applied to
            // each tab page of tbcExecute.
            foreach (TabPage tp in this.tbcExecute.TabPages)
                AddKeyUpEventToRichTextBoxes(tp);
        }

        protected override void Dispose(bool disposing)
        {
            // Managed components are released only on explicit disposal (disposing true) and when
            // components exists. base.Dispose runs in every case.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
