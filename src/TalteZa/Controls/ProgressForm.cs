/*
 * Builds a fixed modal dialog with a progress bar and a Cancel button. Updates go through
 * OnUiThread: worker threads queue changes to the form's thread without waiting, while calls from
 * that thread run at once. Setting DialogResult ends the modal loop, whether from Cancel or from
 * InvokeHide.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace TalteZa.Controls
{
    /// <summary>
    /// Modal progress of an ISP operation. Progress, ProgressSet and InvokeHide may be called from
    /// any thread; Cancel hides the form and raises CancelHided.
    /// </summary>
    public class ProgressForm : Form
    {
        private readonly ProgressBar Bar;
        private readonly Button CancelBtn;

        public event Action CancelHided;

        public string CancelLabel
        {
            set => CancelBtn.Text = value;
        }

        public ProgressForm()
        {
            Bar = new ProgressBar { Location = new Point(12, 14), Size = new Size(360, 23) };
            CancelBtn = new Button { Location = new Point(150, 48), Size = new Size(84, 28), Text = "Cancel" };
            CancelBtn.Click += (sender, e) =>
            {
                // Ends ShowDialog with Cancel before CancelHided is raised, so handlers run after
                // the result is set.
                DialogResult = DialogResult.Cancel;
                CancelHided?.Invoke();
            };
            Controls.Add(Bar);
            Controls.Add(CancelBtn);
            ClientSize = new Size(384, 88);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            // No close box, so the dialog ends only through Cancel or InvokeHide.
            ControlBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
        }

        private void OnUiThread(Action action)
        {
            if (InvokeRequired)
            {
                BeginInvoke(action);
            }
            else
            {
                action();
            }
        }

        public void ProgressSet(int maxValue)
        {
            OnUiThread(() =>
            {
                // A maximum of 0 or below becomes 1, and the bar restarts at 0.
                Bar.Maximum = Math.Max(maxValue, 1);
                Bar.Value = 0;
            });
        }

        public void Progress(int value)
        {
            // Clamped against the maximum as read on the UI thread: with maximum 100, 150 shows
            // 100 and -5 shows 0.
            OnUiThread(() => Bar.Value = Math.Max(0, Math.Min(value, Bar.Maximum)));
        }

        /// <summary>
        /// Ends the dialog.
        /// </summary>
        public void InvokeHide()
        {
            OnUiThread(() => DialogResult = DialogResult.OK);
        }
    }
}
