using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Windows.Forms;

namespace TalteZa.Tests
{
    /// <summary>
    /// Drives the window in-process: the test bodies run one after the other on one UI thread, as
    /// the program has; dialogs are answered by a timer on that thread.
    /// </summary>
    static class Ui
    {
        const BindingFlags Members = BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic;

        static readonly BlockingCollection<Action> Bodies = StartUiThread();

        static BlockingCollection<Action> StartUiThread()
        {
            var bodies = new BlockingCollection<Action>();
            var thread = new Thread(() =>
            {
                foreach (var body in bodies.GetConsumingEnumerable())
                {
                    body();
                }
            }) { IsBackground = true };
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            return bodies;
        }

        /// <summary>
        /// Every control of the test process must be made here: Mono binds the synchronization
        /// context of all forms to the thread that made the first control.
        /// </summary>
        public static void Run(Action body)
        {
            Exception error = null;
            var done = new ManualResetEvent(false);
            Bodies.Add(() =>
            {
                try
                {
                    body();
                }
                catch (Exception e)
                {
                    error = e;
                }
                done.Set();
            });
            done.WaitOne();
            if (error != null)
            {
                ExceptionDispatchInfo.Capture(error).Throw();
            }
        }

        public static bool WaitFor(Func<bool> condition, int ms = 5000)
        {
            var watch = Stopwatch.StartNew();
            while (!condition())
            {
                if (watch.ElapsedMilliseconds > ms)
                {
                    return false;
                }
                Application.DoEvents();
                Thread.Sleep(10);
            }
            return true;
        }

        public static T Get<T>(object target, string name)
        {
            for (var type = target.GetType(); type != null; type = type.BaseType)
            {
                var field = type.GetField(name, Members);
                if (field != null)
                {
                    return (T)field.GetValue(target);
                }
                var property = type.GetProperty(name, Members);
                if (property != null)
                {
                    return (T)property.GetValue(target);
                }
            }
            throw new MissingMemberException(target.GetType().Name, name);
        }

        public static object Call(object target, string name, params object[] args)
        {
            var method = target.GetType().GetMethods(Members).First(m => m.Name == name && m.GetParameters().Length == args.Length);
            return method.Invoke(target, args);
        }

        public static void Click(Control control)
        {
            Call(control, "OnClick", EventArgs.Empty);
        }

        /// <summary>
        /// Clicks, in the next dialogs that show them one after the other, the buttons with these
        /// texts.
        /// </summary>
        public static void Answer(params string[] buttonTexts)
        {
            int next = 0;
            Form answered = null;
            OnTick(() =>
            {
                if (answered != null && answered.Visible)
                {
                    return false;
                }
                foreach (Form form in Application.OpenForms)
                {
                    var button = form.Controls.OfType<Button>().FirstOrDefault(b => b.Visible && b.Text.Replace("&", "") == buttonTexts[next]);
                    if (button != null && form.Visible)
                    {
                        answered = form;
                        button.PerformClick();
                        return ++next == buttonTexts.Length;
                    }
                }
                return false;
            });
        }

        /// <summary>
        /// Ends every dialog still open after ms, so that a test that goes wrong cannot hang.
        /// </summary>
        public static IDisposable CloseDialogsAfter(int ms)
        {
            var timer = new System.Windows.Forms.Timer { Interval = ms };
            timer.Tick += (sender, e) =>
            {
                timer.Stop();
                foreach (var form in Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToArray())
                {
                    form.DialogResult = DialogResult.Abort;
                }
            };
            timer.Start();
            return timer;
        }

        /// <summary>
        /// Answers the file dialog with a file name, several as "a" "b".
        /// </summary>
        public static void AnswerFile(FileDialog dialog, string fileName)
        {
            OnTick(() =>
            {
                var box = Get<ComboBox>(dialog, "fileNameComboBox");
                if (box == null || !box.Visible)
                {
                    return false;
                }
                box.Text = fileName;
                Get<Button>(dialog, "openSaveButton").PerformClick();
                return true;
            });
        }

        static void OnTick(Func<bool> done)
        {
            var timer = new System.Windows.Forms.Timer { Interval = 100 };
            timer.Tick += (sender, e) =>
            {
                if (done())
                {
                    timer.Dispose();
                }
            };
            timer.Start();
        }
    }
}
