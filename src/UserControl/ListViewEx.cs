/*
 * Draws one chosen column of an owner-drawn ListView as a progress bar with a centred percent
 * label, and leaves headers and every other cell to default drawing.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace cylaTia.UserControl
{
    /// <summary>
    /// 在进度列中画进度条的 ListView（OwnerDraw 时使用）
    /// </summary>
    public class ListViewEx : ListView
    {
        public Color ProgressColor { get; set; } = Color.Green;
        public Color ProgressTextColor { get; set; } = Color.Black;
        /// <summary>
        /// -1 matches no column, so every cell is drawn by default until a caller sets a real
        /// index.
        /// </summary>
        public int ProgressColumIndex { get; set; } = -1;

        protected override void OnDrawColumnHeader(DrawListViewColumnHeaderEventArgs e)
        {
            e.DrawDefault = true;
            base.OnDrawColumnHeader(e);
        }

        protected override void OnDrawSubItem(DrawListViewSubItemEventArgs e)
        {
            int percent;
            // A cell in the progress column whose text is not a plain integer, such as "" or
            // "50%", also falls back to default drawing.
            if (e.ColumnIndex != ProgressColumIndex || !int.TryParse(e.SubItem.Text, out percent))
            {
                e.DrawDefault = true;
                base.OnDrawSubItem(e);
                return;
            }
            // Clamps the value so the bar stays inside the cell: "150" is drawn full and labelled
            // 100%, and "-5" is drawn empty and labelled 0%.
            percent = Math.Max(0, Math.Min(100, percent));
            e.DrawBackground();
            Rectangle bar = Rectangle.Inflate(e.Bounds, -2, -2);
            using (Brush brush = new SolidBrush(ProgressColor))
            {
                // Multiplying before dividing keeps small percents from truncating to zero: a
                // 96-pixel bar at 66 fills 96 * 66 / 100 = 63 pixels, inside a 2-pixel margin.
                e.Graphics.FillRectangle(brush, bar.X, bar.Y, bar.Width * percent / 100, bar.Height);
            }
            TextRenderer.DrawText(e.Graphics, percent + "%", Font, e.Bounds, ProgressTextColor,
                TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter);
            base.OnDrawSubItem(e);
        }
    }
}
