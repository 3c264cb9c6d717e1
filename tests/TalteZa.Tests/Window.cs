using System;
using System.Windows.Forms;

namespace TalteZa.Tests
{
    /// <summary>
    /// The main window as the program starts it, shown, with access to its parts by name.
    /// </summary>
    sealed class Window : IDisposable
    {
        public readonly MainForm Form;

        public Window(string preloadFilePath = null)
        {
            Form = new MainForm(preloadFilePath);
            Form.Show();
            Ui.WaitFor(() => Form.Visible);
            Application.DoEvents();
        }

        public T Part<T>(string name) => Ui.Get<T>(Form, name);

        public string Log => Part<RichTextBox>("LogRichBox").Text;

        public UiProject Project => Part<UiProject>("_Project");

        public void Click(string name) => Ui.Click(Part<Control>(name));

        /// <summary>
        /// "Load file" in the menu, answered with the path.
        /// </summary>
        public void LoadFile(string path)
        {
            Ui.AnswerFile(Part<OpenFileDialog>("LoadFileDlg"), path);
            Part<ToolStripMenuItem>("MenuItem_LoadFile").PerformClick();
        }

        public void Dispose()
        {
            if (!Form.IsDisposed)
            {
                if (Project.NeedSave)
                {
                    Ui.Answer("No");
                }
                Form.Close();
                Form.Dispose();
            }
            // The program has one window for its life; the next test's window must not share the
            // port monitor's subscribers, nor the chip sessions' listeners, with this one.
            Part<ZenlaRel.ChipIsp>("_ChipIsp").LoadRecord(new ZenlaRel.Project.FileRecord());
            foreach (var name in new[] { "PortInit", "PortChanged" })
            {
                typeof(Utilities.SerialPortMonitor).GetField(name, System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.NonPublic).SetValue(null, null);
            }
        }
    }
}
