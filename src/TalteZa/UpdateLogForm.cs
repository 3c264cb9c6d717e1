/*
 * Shows text in a read-only, vertically scrolling box that fills a resizable dialog centred on its
 * parent; LogText reads and replaces that text.
 */
using System.Drawing;
using System.Windows.Forms;

namespace TalteZa
{
    /// <summary>
    /// Shows the release notes.
    /// </summary>
    public class UpdateLogForm : Form
    {
        private readonly TextBox LogBox;

        public string LogText
        {
            get => LogBox.Text;
            set => LogBox.Text = value;
        }

        public UpdateLogForm()
        {
            LogBox = new TextBox
            {
                Multiline = true,
                ReadOnly = true,
                ScrollBars = ScrollBars.Vertical,
                Dock = DockStyle.Fill,
            };
            Controls.Add(LogBox);
            // The caption is fixed here and not taken from any text table.
            Text = "UpdateLog";
            ClientSize = new Size(560, 400);
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = false;
            ShowInTaskbar = false;
        }
    }
}
