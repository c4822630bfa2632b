/*
 * Completes names in a RichTextBox. On each key it takes the run of letters, digits, underscores
 * and dots just before the caret. It lists every candidate that starts with that run, ignoring
 * case, and places the ListBox just below the caret. The ListBox's Tag holds the editor it serves,
 * so the list's Enter and double-click handlers know which box to edit. Choosing a name replaces
 * the typed word with it.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace frmMain
{
    /// <summary>
    /// 쿼리 편집기 자동완성: 커서 앞 단어로 시작하는 이름을 오버레이 목록에 보이고, 고른 이름으로 그 단어를 바꾼다.
    /// 같은 키에 두 번 불려도 결과는 같다.
    /// </summary>
    public static class DBIntelliSense
    {
        static readonly Regex msWord = new Regex(@"[A-Za-z0-9_.]+$");

        public static void AutoComplete(RichTextBox box, ListBox overlay, List<string> candidates, KeyEventArgs e)
        {
            // Handlers are attached only while Tag is null, and the next line sets Tag, so
            // repeated calls do not stack duplicate handlers.
            if (overlay.Tag == null)
            {
                overlay.KeyDown += (s, a) => { if (a.KeyCode == Keys.Enter) sbChoose(overlay); else if (a.KeyCode == Keys.Escape) overlay.Visible = false; };
                overlay.DoubleClick += (s, a) => sbChoose(overlay);
            }
            overlay.Tag = box;

            // Enter: 목록에서 고른 뒤 편집기로 돌아온 키도 여기로 온다.
            if (e.KeyCode == Keys.Escape || e.KeyCode == Keys.Enter)
            {
                overlay.Visible = false;
                return;
            }
            if (e.KeyCode == Keys.Down && overlay.Visible)
            {
                // Down moves focus into the list and selects the first name if none is selected.
                // From there the overlay's own KeyDown handles Enter and Escape.
                if (overlay.SelectedIndex < 0) overlay.SelectedIndex = 0;
                overlay.Focus();
                return;
            }

            string lsWord = fnWord(box);
            overlay.Items.Clear();
            if (lsWord != "")
                foreach (string lsName in candidates)
                    if (lsName.StartsWith(lsWord, StringComparison.OrdinalIgnoreCase))
                        overlay.Items.Add(lsName);
            if (overlay.Items.Count == 0)
            {
                overlay.Visible = false;
                return;
            }

            Point pt = box.GetPositionFromCharIndex(box.SelectionStart);
            // The caret point is in box coordinates. It is shifted one font height down, converted
            // to screen coordinates, then into the coordinates of the overlay's parent.
            overlay.Location = overlay.Parent.PointToClient(box.PointToScreen(new Point(pt.X, pt.Y + box.Font.Height)));
            overlay.Visible = true;
            overlay.BringToFront();
        }

        /// <summary>
        /// 커서 앞의 단어 (영문, 숫자, '_', '.').
        /// </summary>
        static string fnWord(RichTextBox box)
        {
            // With "SELECT * FROM LIB.TA" before the caret, the match is "LIB.TA". A space or
            // other symbol just before the caret gives "".
            return msWord.Match(box.Text.Substring(0, box.SelectionStart)).Value;
        }

        static void sbChoose(ListBox overlay)
        {
            RichTextBox box = overlay.Tag as RichTextBox;
            if (box == null || overlay.SelectedItem == null) return;
            string lsWord = fnWord(box);
            box.Select(box.SelectionStart - lsWord.Length, lsWord.Length);
            box.SelectedText = overlay.SelectedItem.ToString();
            overlay.Visible = false;
            box.Focus();
        }
    }
}
