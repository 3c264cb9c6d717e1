/*
 * Starts the program either as a console command when the first argument has no file extension, or
 * as the single-instance editor window, which may be handed a file to preload.
 */
using System;
using System.IO;
using System.Windows.Forms;

using Win32APIs;

namespace TalteZa
{
    static class Program
    {
        /// <summary>
        /// 应用程序的主入口点。
        /// </summary>
        [STAThread]
        static int Main(string[] args)
        {
            // The exit code is 1 on success and 0 otherwise, since Convert.ToInt32(true) is 1.
            var succeeded = false;
            if (args.Length == 0)
            {
                succeeded = UiStart(null);
                return Convert.ToInt32(succeeded);
            }

            var firstArg = args[0];
            if (string.IsNullOrEmpty(Path.GetExtension(firstArg)))  //Cmd command
            {
                // -1 attaches to the parent process's console, so command output appears in the
                // launching shell.
                Kernel32.AttachConsole(-1);
                succeeded = CmdLine.CmdRun(args);
            }
            else //UI start with file
            {
                succeeded = UiStart(firstArg);
            }
            return Convert.ToInt32(succeeded);
        }

        private static bool UiStart(string preloadFilePath)
        {
            // When another instance is already running, its window is restored and brought
            // forward, the path is passed to it, and this process exits with false.
            var prevProc = Utilities.ProcessUtils.GetRunningProcess();
            if (prevProc != null)
            {
                var hWnd = prevProc.MainWindowHandle;
                Utilities.ProcessUtils.ShowWindowAsync(hWnd, Utilities.ProcessUtils.ShowWindowCmd.SW_SHOWNORMAL);
                Utilities.ProcessUtils.SetForegroundWindow(hWnd);

                MainForm.SendPreloadPath(hWnd, preloadFilePath);
                return false;
            }

            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            var mainForm = new MainForm(preloadFilePath);
            // Registered before Run so exceptions thrown on the UI thread reach the form's
            // handler.
            Application.ThreadException += mainForm.UiThreadException;
            Application.Run(mainForm);

            return true;
        }
    }
}
