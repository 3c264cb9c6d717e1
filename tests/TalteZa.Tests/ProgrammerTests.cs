using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Utilities;
using Xunit;
using ZenlaRel;
using ZenlaRel.Project;
using ZenlaRel.Protocol;

namespace TalteZa.Tests
{
    /// <summary>
    /// The stand-alone programmer, against the device stand-in in its programmer role.
    /// </summary>
    public class ProgrammerTests : IDisposable
    {
        readonly string _Dir = TestImages.TempDir();
        readonly List<KtDevice.KtDevice> _Devices = new List<KtDevice.KtDevice>();

        public void Dispose()
        {
            _Devices.ForEach(device => device.Dispose());
        }

        KtDevice.KtDevice Device(string name, bool programmer, bool silent = false)
        {
            var device = new KtDevice.KtDevice(Path.Combine(_Dir, name)) { Programmer = programmer, Silent = silent };
            if (programmer)
            {
                device.PartNumber = KtDevice.KtDevice.ProgrammerPartNumber;
                device.CapacityCode = 0x16;
            }
            _Devices.Add(device);
            device.Start();
            return device;
        }

        /// <summary>
        /// Builds the port's display name, as in "KT Programmer (&lt;dir&gt;/ttyProg)"; the tests
        /// look ports up by this text.
        /// </summary>
        static string Name(KtDevice.KtDevice device) => (device.Programmer ? "KT Programmer" : "KT chip stand-in") + $" ({device.PortPath})";

        [Fact]
        public void IsProgrammer_KnowsTheProgrammersUsbId()
        {
            // The match ignores case and needs the programmer's PID: the same VID with PID 7523 is
            // refused, and null gives false.
            Assert.True(ProgrammerIsp.IsProgrammer(KtDevice.KtDevice.ProgrammerPnpId));
            Assert.True(ProgrammerIsp.IsProgrammer(@"usb\vid_1a86&pid_55d4\5&1A2B"));
            Assert.False(ProgrammerIsp.IsProgrammer(@"USB\VID_1A86&PID_7523\5&1A2B"));
            Assert.False(ProgrammerIsp.IsProgrammer(null));
        }

        [Fact]
        public void ReadProjectInfo_ReadsBackTheHeaderOfTheStoredProject_AndAbortStops()
        {
            ListView view = null;
            Ui.Run(() => view = new ListView());
            var project = new UiProject(true) { TagListItems = view.Items };
            project.AddLast(TestImages.Write(_Dir, "a.bin", TestImages.Image(TestImages.KT021xS_Mark, "0210S02 ", 3000)));
            // Saving fills ProjectData, which is then copied to offset 0 of the programmer's flash
            // as its stored project.
            Assert.Null(project.Save(Path.Combine(_Dir, "p.ktdprj")));
            var device = Device("ttyProg", true);
            project.ProjectData.CopyTo(device.Flash, 0);
            // The second, silent programmer gives the erase below a port on which it is still
            // running when Abort is called.
            var silent = Device("ttyMute", true, silent: true);

            SerialPortMonitor.Start(100);
            try
            {
                // Waits up to 50 × 100 ms for the monitor to list the silent port, because Erase
                // needs its properties.
                for (int i = 0; i < 50 && SerialPortMonitor.GetPortProperties(Name(silent)) == null; i++)
                {
                    Thread.Sleep(100);
                }
                var isp = new ProgrammerIsp();
                isp.ReloadText(TestImages.English);
                var reports = new List<string>();
                // Reports are gathered under a lock, since the erase below runs on after Erase
                // returns while the test thread reads the list.
                isp.Report += (type, info) => { lock (reports) reports.Add($"{type}: {info}"); };
                Assert.True(isp.ReadProjectInfo(Name(device), out var data), string.Join("|", reports));
                // Only the header section of PrjHeadSectionSize bytes comes back, yet
                // LoadFromStream can still count the one file from it.
                Assert.Equal(project.ProjectData.Take(ktdprj.PrjHeadSectionSize), data);
                var back = new UiProject(false);
                Assert.Null(back.LoadFromStream(data));
                Assert.Equal(1, back.FileCount);
                Assert.Empty(reports);

                // Erase returns null once started; Abort 300 ms later must report "Stopped: " and
                // no success.
                Assert.Null(isp.Erase(SerialPortMonitor.GetPortProperties(Name(silent))));
                Thread.Sleep(300);
                isp.Abort();
                Assert.Contains("Stopped: ", reports);
                Assert.DoesNotContain(reports, r => r.StartsWith("Success"));
            }
            finally
            {
                SerialPortMonitor.Dispose();
            }
        }

        [Fact]
        public void Window_SwitchesToTheProgrammer_DownloadsTheSavedProject_AndErasesIt()
        {
            var chip = Device("ttyChip", false);
            var programmer = Device("ttyProg", true);
            var paths = Enumerable.Range(0, 2).Select(i => TestImages.Write(_Dir, $"f{i}.bin", TestImages.Image(TestImages.KT021xS_Mark, "0210S02 ", 3000, i))).ToArray();
            var saved = Path.Combine(_Dir, "download.ktdprj");
            // The window test runs entirely on the UI thread, and CloseDialogsAfter aborts any
            // modal dialog after 15 s, so a failure cannot hang.
            Ui.Run(() =>
            {
                using (var window = new Window())
                using (Ui.CloseDialogsAfter(15000))
                {
                    var ports = window.Part<Controls.ComPortBox>("ComPortBox");
                    Assert.True(Ui.WaitFor(() => ports.Items.Contains(Name(chip)) && ports.Items.Contains(Name(programmer))));
                    ports.SelectedIndex = ports.Items.IndexOf(Name(programmer));
                    Assert.Equal(OperatingMode.ProgrammerEdit, window.Form.Mode);
                    Assert.Contains(ktdprj.info_PrjMarkError, window.Log);
                    Assert.StartsWith("Program", window.Part<Button>("ProgramBtn").Text);
                    Assert.EndsWith(MainForm.str_Programmer, window.Part<Button>("ProgramBtn").Text);

                    window.Click("ProgramBtn");
                    // With no project files loaded, Program only logs that the file is invalid.
                    Assert.Contains(Basic.info_FileInvalid, window.Log);

                    window.Part<TabControl>("PrjListTabControl").SelectedTab = window.Part<TabPage>("PrjList_ProjectTabPage");
                    // Dialog answers are queued on timers before the clicks that open the dialogs,
                    // because a modal dialog blocks the click until it is answered. The add dialog
                    // gets two quoted paths, and Program gets Yes and then the save path.
                    Ui.AnswerFile(window.Part<OpenFileDialog>("OpenBinDlg"), string.Join(" ", paths.Select(p => $"\"{p}\"")));
                    window.Click("PrjEdit_AddBtn");
                    Ui.Answer("Yes");
                    Ui.AnswerFile(window.Part<SaveFileDialog>("SavePrjDlg"), saved);
                    window.Click("ProgramBtn");
                    var progPrj = window.Part<UiProject>("_ProgPrj");
                    Assert.True(Ui.WaitFor(() => progPrj.FileCount == 2), window.Log);
                    // The saved .ktdprj must lie byte for byte at the start of the programmer's
                    // flash, and the tab shows 2 of 8 files.
                    Assert.Equal(File.ReadAllBytes(saved), programmer.Flash.Take((int)new FileInfo(saved).Length));
                    Assert.Equal("Programmer(2/8)", window.Part<TabPage>("PrjList_ProgTabPage").Text);

                    window.Click("EraseBtn");
                    Assert.True(Ui.WaitFor(() => progPrj.FileCount == 0), window.Log);
                    // Erase empties the programmer project and leaves every flash byte at 0xFF.
                    Assert.All(programmer.Flash, b => Assert.Equal(0xFF, b));

                    // Going back to the chip port restores serial-port mode and the plain Program
                    // label.
                    ports.SelectedIndex = ports.Items.IndexOf(Name(chip));
                    Assert.Equal(OperatingMode.SerialPort, window.Form.Mode);
                    Assert.Equal("Program", window.Part<Button>("ProgramBtn").Text);
                }
            });
        }
    }
}
