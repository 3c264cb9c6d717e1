/*
 * Shows a message box owned by the given window. When that window is a control whose handle
 * belongs to another thread, the call is marshalled there with Invoke and waits for the user's
 * answer.
 */
using System.Windows.Forms;

namespace TalteZa.Controls
{
    /// <summary>
    /// MessageBox.Show on the owner's UI thread, whichever thread asks.
    /// </summary>
    public static class MessageBoxEx
    {
        public static DialogResult Show(IWin32Window owner, string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon)
        {
            return Show(owner, text, caption, buttons, icon, MessageBoxDefaultButton.Button1);
        }

        public static DialogResult Show(IWin32Window owner, string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon, MessageBoxDefaultButton defaultButton)
        {
            // An owner that is not a Control, or null, is shown directly on the calling thread.
            if (owner is Control control && control.InvokeRequired)
            {
                return (DialogResult)control.Invoke(new System.Func<DialogResult>(() => MessageBox.Show(owner, text, caption, buttons, icon, defaultButton)));
            }
            return MessageBox.Show(owner, text, caption, buttons, icon, defaultButton);
        }
    }
}
