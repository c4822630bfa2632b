/*
 * Each test drives the main form through reflection and simulated input, then reads back its
 * sheets, labels and combo boxes. The constructor writes the database settings to the registry
 * before the form is built and shown, and Dispose releases that form after every test.
 * CloseDialogsDuring runs an action while a timer closes each modal window that opens, so message
 * boxes and previews cannot block a test. The print tests attach extra PrintPage handlers after
 * the form's own handler, which lets them record the paging fields it leaves behind on each page.
 * The failed-connection test writes a wrong password and restores it in its finally block, so
 * tests that run later still connect.
 */
using System;
using System.Collections.Generic;
using System.Data.Odbc;
using System.Drawing;
using System.Drawing.Printing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using CommonDA;
using FarPoint.Win.Spread;
using Xunit;

// Each test starts frmMain as Program does (the form shown, its Load run) against the stand-ins of
// stubs/setup, with their settings in the registry, under Xvfb.
public class frmMainTests : IDisposable
{
    /// <summary>
    /// These flags reach frmMain's private fields and handlers, and also the protected On* methods
    /// of Control.
    /// </summary>
    const BindingFlags Any = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance;
    frmMain.frmMain form;
    /// <summary>
    /// This counts the modal windows closed while the form started. Any value other than zero means
    /// the start showed a message.
    /// </summary>
    readonly int dialogsAtStart;

    public frmMainTests()
    {
        // The settings must be in the registry before the form is built, because the address in
        // the form's title comes from them.
        SaveSettings("sldb");
        // DoEvents lets the pending messages run, so the start finishes while the dialog-closing
        // timer is still active.
        dialogsAtStart = CloseDialogsDuring(() => { form = new frmMain.frmMain(); form.Show(); Application.DoEvents(); });
    }

    public void Dispose() => form.Dispose();

    /// <summary>
    /// Only the password changes between calls, so the failure test can write a wrong one and put
    /// "sldb" back afterwards.
    /// </summary>
    static void SaveSettings(string pwd)
    {
        var settings = new Dictionary<string, string> { ["ip"] = "127.0.0.1", ["id"] = "sldb", ["pwd"] = pwd, ["lib"] = "SLDBLIB", ["defaultLibraries"] = "SLDBLIB" };
        foreach (var setting in settings) COMMON.RegistryInfo.WriteRegistry("DatabaseManagement", setting.Key, setting.Value);
    }

    /// <summary>Runs act, closing every modal window that opens meanwhile; returns how many did.</summary>
    static int CloseDialogsDuring(Action act)
    {
        int closed = 0;
        // This is a Windows Forms timer, so Tick runs on the UI thread only while messages are
        // pumped, for example inside a dialog's modal loop or DoEvents. Closing the dialog ends
        // that loop and lets act continue. The using block stops the timer once act returns.
        using (var timer = new Timer { Interval = 300 })
        {
            timer.Tick += (s, e) =>
            {
                // ToList takes a snapshot first, because closing a form changes OpenForms while it
                // is being enumerated.
                foreach (Form dialog in Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToList()) { dialog.Close(); closed++; }
            };
            timer.Start();
            act();
        }
        return closed;
    }

    /// <summary>
    /// GetField returns null for an unknown name, so a misspelt field fails here with a
    /// NullReferenceException.
    /// </summary>
    T Field<T>(string name) => (T)typeof(frmMain.frmMain).GetField(name, Any).GetValue(form);
    void Call(string name, params object[] args) => typeof(frmMain.frmMain).GetMethod(name, Any).Invoke(form, args);
    /// <summary>
    /// The overload is chosen by the exact runtime type of e. For example, MouseEventArgs selects
    /// OnMouseClick(MouseEventArgs).
    /// </summary>
    static void Raise(Control control, string method, EventArgs e) =>
        typeof(Control).GetMethod(method, Any, null, new[] { e.GetType() }, null).Invoke(control, new object[] { e });
    /// <summary>
    /// The column is looked up by its tag. Convert.ToString turns an empty cell's null into "".
    /// </summary>
    static string Cell(SheetView sheet, int row, string tag) => Convert.ToString(sheet.Cells[row, sheet.Columns[tag].Index].Value);
    static List<string> Column(SheetView sheet, string tag) => Enumerable.Range(0, sheet.Rows.Count).Select(r => Cell(sheet, r, tag)).ToList();

    void ClickTable(string name)
    {
        int row = Column(form.spdTable_Sheet1, "tablename").IndexOf(name);
        // The y coordinate assumes a 20-pixel header and 20-pixel rows, with the click 5 pixels
        // inside the row. For GC15MP at row 4 that gives y = 105. A name that is not listed gives
        // IndexOf -1, which puts the click at y = 5, inside the header.
        Raise(form.spdTable, "OnMouseClick", new MouseEventArgs(MouseButtons.Left, 1, 5, 20 + row * 20 + 5, 0));
    }

    [Fact]
    public void StartShowsTheAddressAndSelectsTheConfiguredLibrary()
    {
        Assert.Equal(0, dialogsAtStart);
        Assert.EndsWith("[ Database ip address : 127.0.0.1]  - framework 4.7 - IntelliSense Engine Ready.", form.Text);
        ComboBox libraries = Field<ComboBox>("cboLibrary");
        Assert.Contains("QSYS", libraries.Items.Cast<string>());
        Assert.Equal("SLDBLIB", libraries.SelectedItem);
    }

    [Fact]
    public void TablesOfTheLibraryAndTheFileTypeFilter()
    {
        SheetView tables = form.spdTable_Sheet1;
        Assert.Equal(new[] { "GA45MP", "GAENMP", "GB01MP", "GC15L1", "GC15MP", "GZ50WK" }, Column(tables, "tablename"));
        Assert.Equal("검사의뢰 항목", Cell(tables, 4, "tabledesc"));
        // Only rows 4 and 3 are checked: the first is beige, the second is white.
        Assert.Equal(Color.Beige, tables.Rows.Get(4).BackColor);
        Assert.Equal(Color.White, tables.Rows.Get(3).BackColor);

        ComboBox fileType = Field<ComboBox>("cboPL");
        // Index 2 keeps only the table whose type is "L". Index 1 keeps the other five of the six
        // tables.
        fileType.SelectedIndex = 2;
        Assert.Equal(new[] { "GC15L1" }, Column(tables, "tablename"));
        Assert.Equal("L", Cell(tables, 0, "tabletype"));
        fileType.SelectedIndex = 1;
        Assert.Equal(5, tables.Rows.Count);
        Assert.DoesNotContain("L", Column(tables, "tabletype"));
    }

    [Fact]
    public void TheFirstTableThenTheClickedTableShowsItsLayout()
    {
        // Before any click, the first table's layout has already been loaded.
        Assert.Equal("GA45MP", Field<Label>("lblTable").Text);
        Assert.Equal(new[] { "A45CUCD", "A45COMP" }, Column(form.spdList_Sheet1, "COLID"));

        ClickTable("GC15MP");
        SheetView layout = form.spdList_Sheet1;
        Assert.Equal("GC15MP", Field<Label>("lblTable").Text);
        Assert.Equal("검사의뢰 항목", Field<Label>("lblDesc").Text);
        Assert.Equal(8, layout.Rows.Count);
        Assert.Equal(new[] { "1", "C15JSDT", "CHARACTER", "8", "N", "접수일자" },
            new[] { "NO", "COLID", "COLTYPE", "LEN", "NULLVAL", "DESC" }.Select(tag => Cell(layout, 0, tag)));
        Assert.Equal("Y", Cell(layout, 7, "NULLVAL"));
    }

    [Fact]
    public void EveryRowOfALongLayoutPrintsOnceOnNumberedPages()
    {
        ClickTable("GZ50WK");
        // PreviewPrintController renders the pages without a printer.
        var document = new PrintDocument { PrintController = new PreviewPrintController() };
        document.DefaultPageSettings.Landscape = true;
        var pages = new List<int[]>();
        document.PrintPage += (PrintPageEventHandler)Delegate.CreateDelegate(typeof(PrintPageEventHandler), form, "doc_PrintPage");
        // This handler is added after doc_PrintPage, so it records the fields exactly as that
        // handler left them for the page.
        document.PrintPage += (s, e) => pages.Add(new[] { Field<int>("PageNo"), Field<int>("miNo"), Field<int>("pageStartRow") });
        document.Print();

        Assert.True(pages.Count >= 2, "pages: " + pages.Count);
        for (int page = 0; page < pages.Count; page++)
        {
            Assert.Equal(page + 1, pages[page][0]);
            // On every page but the last, miNo must equal pageStartRow, so each page begins where
            // the previous one stopped and no row repeats or is skipped.
            if (page < pages.Count - 1) Assert.Equal(pages[page][1], pages[page][2]);
        }
        Assert.Equal(50, pages.Last()[1]);
    }

    [Fact]
    public void PrintingFromThePreviewStartsAgainAtPageOne()
    {
        ClickTable("GZ50WK");
        // With preview checked, btnPrint_Click blocks inside the preview dialog until the timer
        // closes it.
        Field<CheckBox>("chkPreview").Checked = true;
        int previewPages = 0;
        var printed = new List<int[]>();
        using (var timer = new Timer { Interval = 300 })
        {
            // The preview window's print button prints its document once more (Mono's button only logs).
            timer.Tick += (s, e) =>
            {
                // The timer is stopped first so this body runs only once, even if Print pumps
                // messages.
                timer.Stop();
                PrintPreviewDialog preview = Application.OpenForms.OfType<PrintPreviewDialog>().Single();
                // After the preview has rendered, PageNo holds the number of preview pages.
                previewPages = Field<int>("PageNo");
                preview.Document.PrintController = new PreviewPrintController();
                preview.Document.PrintPage += (d, p) => printed.Add(new[] { Field<int>("PageNo"), Field<int>("pageStartRow") });
                // The second pass must produce as many pages as the preview did, and it must
                // restart at page 1.
                preview.Document.Print();
                preview.Close();
            };
            timer.Start();
            Call("btnPrint_Click", null, EventArgs.Empty);
        }
        Assert.True(previewPages >= 2, "preview pages: " + previewPages);
        Assert.Equal(previewPages, printed.Count);
        Assert.Equal(1, printed[0][0]);
    }

    [Fact]
    public void AnEmptyLayoutPrintsNothing()
    {
        // With no rows, printing must show exactly one message and leave PageNo at 0.
        form.spdList_Sheet1.Rows.Count = 0;
        Field<CheckBox>("chkPreview").Checked = false;
        Assert.Equal(1, CloseDialogsDuring(() => Call("btnPrint_Click", null, EventArgs.Empty)));
        Assert.Equal(0, Field<int>("PageNo"));
    }

    [Fact]
    public void SearchShowsTheRequestsResultsAndGreysTheNeverUploaded()
    {
        Field<TabControl>("tabControl1").SelectedTab = Field<TabPage>("tpSearch");
        TextBox request = Field<TextBox>("txtSearchVal");
        SheetView results = Field<SheetView>("Sheet");

        request.Text = "20260801-1001";
        // Pressing Enter in the request box searches, just as the button click does for the second
        // request.
        Raise(request, "OnKeyDown", new KeyEventArgs(Keys.Enter));
        Assert.Equal(new[] { "L001", "L002" }, Column(results, "T13GSCD1"));
        Assert.Equal(new[] { "H001", "20260801", "1001", "일반혈액검사", "13.5", "C0001", "20260801" },
            new[] { "CUCD", "T13JSDT1", "T13JSNO1", "T13GSNM1", "T13CHR11", "T13CHNO1", "UDAT" }.Select(tag => Cell(results, 0, tag)));
        Assert.Equal(Color.White, results.Rows.Get(0).BackColor);
        // The second result line is grey, while the first, which has a UDAT value, stays white.
        Assert.Equal(Color.LightGray, results.Rows.Get(1).BackColor);

        // 1002 has a line with results and one whose C15SBNO has no '|', which adds nothing.
        request.Text = "20260801-1002";
        Field<Button>("btnSearch").PerformClick();
        Assert.Equal(new[] { "L003" }, Column(results, "T13GSCD1"));
    }

    [Fact]
    public void TypingShowsMatchingTableNamesAndChoosingOneReplacesTheWord()
    {
        Field<TabControl>("tabControl1").SelectedTab = Field<TabPage>("tpExecute");
        CheckBox mode = Field<CheckBox>("chkChangeMode");
        mode.Checked = true;
        mode.Checked = false;
        // The later asserts require a single replacement and a hidden overlay even with the
        // duplicate handler.
        mode.Checked = true;   // the handler is now attached twice
        RichTextBox editor = Field<RichTextBox>("txt1");
        ListBox overlay = Field<ListBox>("intelliSenseGlobalOverlay");

        // The typed word "sldblib.gc" matches the start of qualified table names, and the
        // suggestions are shown in upper case.
        editor.Text = "select * from sldblib.gc";
        editor.SelectionStart = editor.TextLength;
        Raise(editor, "OnKeyUp", new KeyEventArgs(Keys.C));
        Assert.True(overlay.Visible);
        Assert.Equal(new[] { "SLDBLIB.GC15L1", "SLDBLIB.GC15MP" }, overlay.Items.Cast<string>());

        overlay.SelectedItem = "SLDBLIB.GC15MP";
        // Enter in the overlay replaces the typed word with the chosen name and hides the list.
        Raise(overlay, "OnKeyDown", new KeyEventArgs(Keys.Enter));
        Assert.Equal("select * from SLDBLIB.GC15MP", editor.Text);
        Assert.False(overlay.Visible);

        editor.AppendText(" where x");
        editor.SelectionStart = editor.TextLength;
        // "x" matches no table name, so the overlay stays hidden.
        Raise(editor, "OnKeyUp", new KeyEventArgs(Keys.X));
        Assert.False(overlay.Visible);
    }

    [Fact]
    public void AnUnsetRegistryValueReadsEmpty()
    {
        // A missing value and a missing application key both read as "" rather than null.
        Assert.Equal("", COMMON.RegistryInfo.ReadRegistry("DatabaseManagement", "noSuchValue"));
        Assert.Equal("", COMMON.RegistryInfo.ReadRegistry("NoSuchApplication", "ip"));
    }

    [Fact]
    public void AFailedConnectionIsShownAndTheFormStillOpens()
    {
        ((OdbcConnection)typeof(clsData).GetField("odbcCn", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null)).Close();
        SaveSettings("wrong");
        frmMain.frmMain failed = null;
        try
        {
            // The connection error is the one dialog closed. The form still opens, but with no
            // libraries listed.
            Assert.Equal(1, CloseDialogsDuring(() => { failed = new frmMain.frmMain(); failed.Show(); Application.DoEvents(); }));
            Assert.True(failed.Visible);
            Assert.Empty(((ComboBox)typeof(frmMain.frmMain).GetField("cboLibrary", Any).GetValue(failed)).Items);
        }
        finally
        {
            // The finally block restores the right password so that later tests' constructors
            // connect again.
            failed?.Dispose();
            SaveSettings("sldb");
        }
    }
}
