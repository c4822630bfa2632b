using System.Windows.Forms;
using FarPoint.Win.Spread;
using FarPoint.Win.Spread.CellType;
using FarPoint.Win.Spread.Model;

namespace SpreadGrid
{
    /// <summary>
    /// 스프레드 하나를 담은 사용자 컨트롤. SetCol 로 열을 하나씩 붙인다.
    /// </summary>
    public class WinGrid : UserControl
    {
        public FpSpread winSpread;
        public SheetView winSpread_Sheet1;

        public WinGrid()
        {
            winSpread_Sheet1 = new SheetView();
            winSpread = new FpSpread { Dock = DockStyle.Fill, ActiveSheet = winSpread_Sheet1 };
            Controls.Add(winSpread);
        }

        /// <summary>
        /// 열을 끝에 붙인다: 태그, 머리글, 너비(0 이면 숨김), 잠금, 정렬 표시, 가로/세로 정렬, 여러 줄 글.
        /// </summary>
        public void SetCol(string rsTag, string rsLabel, int riWidth, bool rbLocked, SortIndicator roSort,
            CellHorizontalAlignment roHAlign, CellVerticalAlignment roVAlign, bool rbMultiLine)
        {
            winSpread_Sheet1.ColumnCount += 1;
            Column col = winSpread_Sheet1.Columns[winSpread_Sheet1.ColumnCount - 1];
            col.Tag = rsTag;
            col.Label = rsLabel;
            col.Width = riWidth;
            col.Locked = rbLocked;
            col.SortIndicator = roSort;
            col.HorizontalAlignment = roHAlign;
            col.VerticalAlignment = roVAlign;
            col.CellType = new TextCellType { Multiline = rbMultiLine };
        }
    }
}
