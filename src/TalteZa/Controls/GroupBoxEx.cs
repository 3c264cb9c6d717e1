/*
 * Paints the group box itself: it clears to BackColor, draws the frame in BorderColor from halfway
 * down the caption, then draws the caption over it.
 */
using System.Drawing;
using System.Windows.Forms;

namespace TalteZa.Controls
{
    /// <summary>
    /// A group box whose frame is drawn in BorderColor.
    /// </summary>
    public class GroupBoxEx : GroupBox
    {
        public Color BorderColor { get; set; } = SystemColors.ControlDark;

        protected override void OnPaint(PaintEventArgs e)
        {
            var textSize = TextRenderer.MeasureText(Text, Font);
            int top = textSize.Height / 2;
            e.Graphics.Clear(BackColor);
            using (var pen = new Pen(BorderColor))
            {
                // The minus one keeps the right and bottom edges inside the control.
                e.Graphics.DrawRectangle(pen, 0, top, Width - 1, Height - top - 1);
            }
            TextRenderer.DrawText(e.Graphics, Text, Font, new Point(6, 0), ForeColor, BackColor);
        }
    }
}
