// Stand-in for the commercial FarPoint Spread control, which no package registry serves: only the
// members that DatabaseManagement calls. The spread paints its column headers and cells (row back
// colours; hidden or width-0 columns left out), scrolls, and raises CellClick with the clicked row.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using FarPoint.Win.Spread.CellType;
using FarPoint.Win.Spread.Model;

namespace FarPoint.Win.Spread
{
    public enum InputMapMode { WhenFocused, WhenAncestorOfFocused }
    public enum SpreadActions { StartEditing }
    public enum CellHorizontalAlignment { General, Left, Center, Right }
    public enum CellVerticalAlignment { General, Top, Center, Bottom }

    public class Keystroke
    {
        public Keys KeyCode { get; }
        public Keys Modifiers { get; }
        public Keystroke(Keys keyCode, Keys modifiers) { KeyCode = keyCode; Modifiers = modifiers; }
    }

    public class InputMap
    {
        readonly Dictionary<Keys, object> mActions = new Dictionary<Keys, object>();
        /// <summary>
        /// Put only records the action under key code plus modifiers, and nothing reads it back, so
        /// mapped keystrokes do nothing in this stub. FarPoint Spread performs the mapped action
        /// when that keystroke arrives.
        /// </summary>
        public void Put(Keystroke keystroke, object action) { mActions[keystroke.KeyCode | keystroke.Modifiers] = action; }
    }

    public class CellClickEventArgs : EventArgs
    {
        public int Row { get; }
        public CellClickEventArgs(int row) { Row = row; }
    }

    public class FpSpread : ScrollableControl
    {
        SheetView mSheet;
        readonly Dictionary<InputMapMode, InputMap> mInputMaps = new Dictionary<InputMapMode, InputMap>();
        public event EventHandler<CellClickEventArgs> CellClick;

        public FpSpread()
        {
            AutoScroll = true;
            DoubleBuffered = true;
            BackColor = Color.White;
        }

        public SheetView ActiveSheet
        {
            get { return mSheet; }
            set { mSheet = value; mSheet.Owner = this; Invalidate(); }
        }

        public InputMap GetInputMap(InputMapMode mode)
        {
            if (!mInputMaps.ContainsKey(mode)) mInputMaps[mode] = new InputMap();
            return mInputMaps[mode];
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            if (mSheet == null) return;
            List<Column> lsCols = mSheet.Columns.Shown();
            int liWidth = 0, liHeight = mSheet.ColumnHeader.Rows.Height() + mSheet.Rows.Height();
            foreach (Column c in lsCols) liWidth += c.Width;
            if (AutoScrollMinSize != new Size(liWidth, liHeight)) AutoScrollMinSize = new Size(liWidth, liHeight);

            e.Graphics.TranslateTransform(AutoScrollPosition.X, AutoScrollPosition.Y);
            int y = 0;
            for (int r = 0; r < mSheet.ColumnHeader.RowCount; r++)
            {
                int liRow = r;
                sbPaintRow(e.Graphics, lsCols, y, mSheet.ColumnHeader.Rows[r].Height, SystemColors.Control, c => liRow == 0 ? c.Label : "", true);
                y += mSheet.ColumnHeader.Rows[r].Height;
            }
            for (int r = 0; r < mSheet.Rows.Count; r++)
            {
                Row row = mSheet.Rows[r];
                if (y + row.Height > -AutoScrollPosition.Y && y < Height - AutoScrollPosition.Y)
                    sbPaintRow(e.Graphics, lsCols, y, row.Height, row.BackColor, c => Convert.ToString(row.fnGet(c.Index)), false);
                y += row.Height;
            }
        }

        void sbPaintRow(Graphics g, List<Column> cols, int y, int height, Color back, Func<Column, string> text, bool header)
        {
            int x = 0;
            using (SolidBrush lsBack = new SolidBrush(back))
                foreach (Column c in cols)
                {
                    Rectangle rc = new Rectangle(x, y, c.Width, height);
                    g.FillRectangle(lsBack, rc);
                    g.DrawRectangle(Pens.LightGray, rc);
                    using (StringFormat sf = new StringFormat())
                    {
                        sf.Alignment = c.HorizontalAlignment == CellHorizontalAlignment.Right ? StringAlignment.Far
                            : c.HorizontalAlignment == CellHorizontalAlignment.Center ? StringAlignment.Center : StringAlignment.Near;
                        sf.LineAlignment = header ? StringAlignment.Center : c.VerticalAlignment == CellVerticalAlignment.Top ? StringAlignment.Near
                            : c.VerticalAlignment == CellVerticalAlignment.Bottom ? StringAlignment.Far : StringAlignment.Center;
                        if (c.CellType == null || !c.CellType.Multiline) sf.FormatFlags = StringFormatFlags.NoWrap;
                        sf.Trimming = StringTrimming.EllipsisCharacter;
                        g.DrawString(text(c), Font, Brushes.Black, rc, sf);
                    }
                    x += c.Width;
                }
        }

        protected override void OnMouseClick(MouseEventArgs e)
        {
            base.OnMouseClick(e);
            if (mSheet == null) return;
            int liRow = mSheet.Rows.IndexAt(e.Y - AutoScrollPosition.Y - mSheet.ColumnHeader.Rows.Height());
            if (liRow >= 0 && e.X - AutoScrollPosition.X < AutoScrollMinSize.Width)
                CellClick?.Invoke(this, new CellClickEventArgs(liRow));
        }
    }

    public class SheetView
    {
        internal FpSpread Owner;
        public Rows Rows { get; }
        public Columns Columns { get; }
        public ColumnHeader ColumnHeader { get; }
        public Cells Cells { get; }
        /// <summary>
        /// Stored but never read, so columns are not sized to their data here. Spread sizes bound
        /// columns to their data when this is true.
        /// </summary>
        public bool DataAutoSizeColumns { get; set; } = true;
        /// <summary>
        /// Stored but ignored, so every column scrolls here. Spread keeps this many leading columns
        /// in place during horizontal scrolling.
        /// </summary>
        public int FrozenColumnCount { get; set; }

        public SheetView()
        {
            Rows = new Rows(this, 0);
            Columns = new Columns(this);
            ColumnHeader = new ColumnHeader(this);
            Cells = new Cells(this);
        }

        public int ColumnCount
        {
            get { return Columns.Count; }
            set { Columns.Count = value; }
        }

        internal void sbChanged() { Owner?.Invalidate(); }
    }

    public class ColumnHeader
    {
        public Rows Rows { get; }
        public ColumnHeader(SheetView sheet) { Rows = new Rows(sheet, 1); }
        public int RowCount
        {
            get { return Rows.Count; }
            set { Rows.Count = value; }
        }
    }

    public class Rows
    {
        readonly SheetView mSheet;
        readonly List<Row> mRows = new List<Row>();
        public Rows(SheetView sheet, int count) { mSheet = sheet; Count = count; }

        public Row this[int index] => mRows[index];
        public Row Get(int index) => mRows[index];

        public int Count
        {
            get { return mRows.Count; }
            set
            {
                if (value < mRows.Count) mRows.RemoveRange(value, mRows.Count - value);
                while (mRows.Count < value) mRows.Add(new Row(mSheet));
                mSheet.sbChanged();
            }
        }

        internal int Height()
        {
            int liHeight = 0;
            foreach (Row r in mRows) liHeight += r.Height;
            return liHeight;
        }

        /// <summary>The row at offset y below the first row, or -1.</summary>
        internal int IndexAt(int y)
        {
            for (int i = 0; i < mRows.Count && y >= 0; i++)
            {
                if (y < mRows[i].Height) return i;
                y -= mRows[i].Height;
            }
            return -1;
        }
    }

    public class Row
    {
        readonly SheetView mSheet;
        readonly Dictionary<int, object> mValues = new Dictionary<int, object>();
        Color mBackColor = Color.White;
        int mHeight = 20;
        public Row(SheetView sheet) { mSheet = sheet; }

        public Color BackColor
        {
            get { return mBackColor; }
            set { mBackColor = value; mSheet.sbChanged(); }
        }

        public int Height
        {
            get { return mHeight; }
            set { mHeight = value; mSheet.sbChanged(); }
        }

        internal object fnGet(int column) { object v; return mValues.TryGetValue(column, out v) ? v : null; }
        internal void sbSet(int column, object value) { mValues[column] = value; mSheet.sbChanged(); }
    }

    public class Columns
    {
        readonly SheetView mSheet;
        readonly List<Column> mCols = new List<Column>();
        public Columns(SheetView sheet) { mSheet = sheet; }

        public Column this[int index] => mCols[index];
        /// <summary>The first column whose Tag is tag, or null.</summary>
        public Column this[string tag] => mCols.Find(c => Equals(c.Tag, tag));

        public int Count
        {
            get { return mCols.Count; }
            set
            {
                if (value < mCols.Count) mCols.RemoveRange(value, mCols.Count - value);
                while (mCols.Count < value) mCols.Add(new Column(mCols.Count));
                mSheet.sbChanged();
            }
        }

        internal List<Column> Shown() => mCols.FindAll(c => c.Visible && c.Width > 0);
    }

    public class Column
    {
        public Column(int index) { Index = index; }
        public int Index { get; }
        public object Tag { get; set; }
        public string Label { get; set; } = "";
        public int Width { get; set; } = 60;
        public bool Visible { get; set; } = true;
        public bool Locked { get; set; }
        /// <summary>
        /// Stored but never drawn in this stub. Spread shows it as an arrow in the column header.
        /// </summary>
        public SortIndicator SortIndicator { get; set; }
        public CellHorizontalAlignment HorizontalAlignment { get; set; }
        public CellVerticalAlignment VerticalAlignment { get; set; }
        public TextCellType CellType { get; set; }
    }

    public class Cells
    {
        readonly SheetView mSheet;
        public Cells(SheetView sheet) { mSheet = sheet; }
        public Cell this[int row, int column] => new Cell(mSheet.Rows[row], column);
    }

    public class Cell
    {
        readonly Row mRow;
        readonly int mColumn;
        public Cell(Row row, int column) { mRow = row; mColumn = column; }
        public object Value
        {
            get { return mRow.fnGet(mColumn); }
            set { mRow.sbSet(mColumn, value); }
        }
    }
}

namespace FarPoint.Win.Spread.Model
{
    public enum SortIndicator { None, Ascending, Descending }
}

namespace FarPoint.Win.Spread.CellType
{
    public class TextCellType
    {
        public bool Multiline { get; set; }
    }
}

namespace FarPoint.Excel
{
    // frmMain names this namespace in a using and calls nothing in it; a namespace exists only by a type.
    internal static class NamespaceAnchor { }
}
