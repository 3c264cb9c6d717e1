/*
 * Draws each item itself. When DropDownEnable is false, it closes the list as soon as it opens and
 * swallows keys and wheel turns, so the user cannot change the selection while the control keeps
 * its normal enabled look. Unselected items take ListColor and the selected one takes the system
 * highlight text colour, both aligned by TextAlign.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace TalteZa.Controls
{
    /// <summary>
    /// A combo box that draws its items in ListColor with TextAlign, and whose list can be locked
    /// while it keeps its look.
    /// </summary>
    public class ComboBoxEx : ComboBox
    {
        public bool DropDownEnable { get; set; } = true;
        public Color ListColor { get; set; } = SystemColors.WindowText;
        public HorizontalAlignment TextAlign { get; set; } = HorizontalAlignment.Left;

        public ComboBoxEx()
        {
            // Without owner drawing, OnDrawItem is never called, and ListColor and TextAlign have
            // no effect.
            DrawMode = DrawMode.OwnerDrawFixed;
        }

        protected override void OnDrawItem(DrawItemEventArgs e)
        {
            e.DrawBackground();
            // Index is negative when there is no item to draw, so only the background is painted.
            if (e.Index >= 0)
            {
                var color = (e.State & DrawItemState.Selected) != 0 ? SystemColors.HighlightText : ListColor;
                var flags = TextFormatFlags.VerticalCenter
                    | (TextAlign == HorizontalAlignment.Center ? TextFormatFlags.HorizontalCenter
                    : TextAlign == HorizontalAlignment.Right ? TextFormatFlags.Right : TextFormatFlags.Left);
                TextRenderer.DrawText(e.Graphics, GetItemText(Items[e.Index]), Font, e.Bounds, color, flags);
            }
            base.OnDrawItem(e);
        }

        protected override void OnDropDown(EventArgs e)
        {
            base.OnDropDown(e);
            if (!DropDownEnable)
            {
                // Deferred through the message queue so the list is shut after it has finished
                // opening.
                BeginInvoke(new Action(() => DroppedDown = false));
            }
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            if (!DropDownEnable)
            {
                e.Handled = true;
                return;
            }
            base.OnKeyDown(e);
        }

        protected override void OnMouseWheel(MouseEventArgs e)
        {
            if (!DropDownEnable && e is HandledMouseEventArgs handled)
            {
                handled.Handled = true;
                return;
            }
            base.OnMouseWheel(e);
        }
    }
}
