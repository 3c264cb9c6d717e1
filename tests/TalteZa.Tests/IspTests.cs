using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Utilities;
using Xunit;
using ZenlaRel;
using ZenlaRel.Project;
using ZenlaRel.Protocol;

namespace TalteZa.Tests
{
    /// <summary>
    /// Programming against the chip stand-in on a pseudo-terminal, through System.IO.Ports.
    /// </summary>
    public class IspTests : IDisposable
    {
        readonly string _Dir = TestImages.TempDir();
        readonly List<KtDevice.KtDevice> _Devices = new List<KtDevice.KtDevice>();

        /// <summary>
        /// Runs once before the class's first test; the message texts asserted below, such as
        /// Protocol.info_PartNumberError, are read from these statics.
        /// </summary>
        static IspTests()
        {
            Protocol.ReloadStaticText(TestImages.English);
        }

        public void Dispose()
        {
            _Devices.ForEach(device => device.Dispose());
        }

        /// <summary>
        /// The default mark writes a boot loader string at flash address 0; null leaves the whole
        /// flash 0xFF.
        /// </summary>
        T Device<T>(T device, string bootMark = "KT_slv1b_boot_v2") where T : KtDevice.KtDevice
        {
            _Devices.Add(device);
            device.Start(bootMark);
            return device;
        }

        KtDevice.KtDevice Device(string partNumber = "0210S02 ", string bootMark = "KT_slv1b_boot_v2")
        {
            // Paths tty0, tty1 and so on follow the count of devices already started in this test,
            // so each device gets its own port. The default part number is padded to 8 characters.
            return Device(new KtDevice.KtDevice(Path.Combine(_Dir, "tty" + _Devices.Count)) { PartNumber = partNumber }, bootMark);
        }

        byte[] App => TestImages.Image(TestImages.KT021xS_Mark, "0210S02 ", 5000);

        /// <summary>
        /// Runs one operation of a ChipIsp on the record of data; returns its reports.
        /// </summary>
        List<string> Run(KtDevice.KtDevice device, byte[] data, Func<ChipIsp, DeviceProperties, string> operation, out bool succeeded)
        {
            var record = new FileRecord();
            Assert.Null(record.LoadFile(TestImages.Write(_Dir, "image.bin", data)));
            record.ShakehandTime = 2000;
            var isp = new ChipIsp();
            isp.ReloadText(TestImages.English);
            var reports = new List<string>();
            // Report can be raised off the test's thread, so adds are locked.
            isp.Report += (type, info) => { lock (reports) reports.Add($"{type}: {info}"); };
            Assert.Null(isp.LoadRecord(record));
            // The operation must return null on starting; WaitForExit then blocks until it ends
            // and returns whether it succeeded.
            Assert.Null(operation(isp, new DeviceProperties(device.PortPath, "stand-in", "")));
            succeeded = isp.WaitForExit();
            isp.LoadRecord(new FileRecord());
            return reports;
        }

        [Fact]
        public void BurnCommand_ProgramsTheImageAfterTheBootLoader()
        {
            var device = Device();
            var path = TestImages.Write(_Dir, "app.bin", App);
            Assert.True(CmdLineTests.Run(out var output, "Burn", path, device.PortPath, "921600", "2000"), output);
            Assert.Contains("Success", output);
            Assert.Equal(App, device.Flash.Skip(UartIsp.AppOffset).Take(5000));
            Assert.Equal("KT_slv1b_boot_v2", Encoding.ASCII.GetString(device.Flash, 0, 16));
            Assert.Equal(921600, device.Baudrate);
        }

        [Fact]
        public void BurnCommand_FailsForAMissingPort_AnotherPartNumber_AndNoAnswer()
        {
            var path = TestImages.Write(_Dir, "app.bin", App);
            var other = Device("0212S02 ");
            var silent = Device(new KtDevice.KtDevice(Path.Combine(_Dir, "ttySilent")) { Silent = true });
            Func<string[], string> run = args =>
            {
                Assert.False(CmdLineTests.Run(out var output, args));
                return output;
            };
            // A port is named whole: the start of another port's name is no port.
            var prefix = other.PortPath.Substring(0, other.PortPath.Length - 1);
            Assert.Contains(prefix + " not found !", run(new[] { "Burn", path, prefix, "115200", "2000" }));
            // The image's part number 0210S02 differs from this chip's 0212S02.
            Assert.Contains("CheckError", run(new[] { "Burn", path, other.PortPath, "115200", "2000" }));
            Assert.Contains("TimeOut", run(new[] { "Burn", path, silent.PortPath, "115200", "300" }));
            Assert.All(other.Flash.Skip(UartIsp.AppOffset), b => Assert.Equal(0xFF, b));
        }

        [Fact]
        public void PartNumbers_ProgrammingNeedsTheFilesOrTheFilter_ReadingAnyThatMatches()
        {
            var device = Device("0212S02 ");
            var reports = Run(device, App, (isp, port) => isp.ReadChipInfo(port), out var succeeded);
            Assert.True(succeeded);
            Assert.Contains(reports, r => r.StartsWith("ID:") && r.Contains("0212S02") && r.Contains("KB512"));

            reports = Run(device, App, (isp, port) => isp.Burn(port), out succeeded);
            Assert.False(succeeded);
            // Programming is refused with the image's part number 0210S02 appended to the message.
            Assert.Contains($"CheckError: {Protocol.info_PartNumberError}0210S02 ", reports);

            var lc = Device("0211LC02", "KT_lnv1b_boot_v1");
            Run(lc, App, (isp, port) => isp.ReadChipInfo(port), out succeeded);
            Assert.False(succeeded);
        }

        [Fact]
        public void AMergedImageGoesToZero_UnlessTheChipsBootLoaderIsNewer()
        {
            var merged = new byte[UartIsp.AppOffset + 5000];
            ChipIsp.ChipProfiles[(int)IspList.KT021xS].BootFile.CopyTo(merged, 0);
            App.CopyTo(merged, UartIsp.AppOffset);
            var device = Device(bootMark: "KT_slv1b_boot_v1");
            Run(device, merged, (isp, port) => isp.Burn(port), out var succeeded);
            Assert.True(succeeded);
            // Against a chip whose boot mark ends in v1, the whole merged image must be written
            // from address 0.
            Assert.Equal(merged, device.Flash.Take(merged.Length));

            var newer = Device(bootMark: "KT_slv1b_boot_v3");
            var reports = Run(newer, merged, (isp, port) => isp.Burn(port), out succeeded);
            Assert.False(succeeded);
            // With a v3 chip the burn fails. The message takes 3, the chip's version, and 2, the
            // version expected of the merged boot file.
            Assert.Contains("CheckError: " + string.Format(UartIspBoot.info_ChipBootNew, 3, 2), reports);
        }

        class NackingDevice : KtDevice.KtDevice
        {
            /// <summary>
            /// Frames counts every data frame that reaches Program, refused ones included; Nacks is
            /// the number of refusals still to give.
            /// </summary>
            public int Frames, Nacks;
            readonly byte _Error;

            public NackingDevice(string portPath, byte error, int nacks) : base(portPath)
            {
                _Error = error;
                Nacks = nacks;
            }

            /// <summary>
            /// Frame 2 is written but its 0xA5 held back; frame 3 is refused Nacks times with the
            /// error (after a RAM-full refusal the held 0xA5 follows).
            /// </summary>
            protected override void Program(byte[] frame)
            {
                ++Frames;
                if (Frames == 2 && _Error == RamFull)
                {
                    Send(ACK);
                    Write(frame);
                    return;
                }
                // Every call from the third on is refused while Nacks lasts, so a resent frame is
                // refused again until the count runs out.
                if (Frames >= 3 && Nacks > 0)
                {
                    --Nacks;
                    Send(NACK, _Error);
                    if (_Error == RamFull)
                    {
                        Send(Programmed);
                    }
                    return;
                }
                base.Program(frame);
            }
        }

        [Fact]
        public void ACrcNackResendsTheFrame_UpToTheRetryThreshold()
        {
            // Calls 3 and 4 are refused with error 1, CrcError, and the burn must still complete
            // with the right flash.
            var device = Device(new NackingDevice(Path.Combine(_Dir, "ttyCrc"), 1, 2));
            Run(device, App, (isp, port) => isp.Burn(port), out var succeeded);
            Assert.True(succeeded);
            Assert.Equal(App, device.Flash.Skip(UartIsp.AppOffset).Take(5000));

            var failing = Device(new NackingDevice(Path.Combine(_Dir, "ttyCrc2"), 1, 100));
            var reports = Run(failing, App, (isp, port) => isp.Burn(port), out succeeded);
            Assert.False(succeeded);
            // The failing frame is expected at UartIsp.AppOffset + 2048, where the third frame
            // starts. Frames 1 and 2 plus TxRetryThreshold sends of frame 3 give 3 +
            // TxRetryThreshold - 1 calls.
            Assert.Contains($"CommError: {string.Format(Protocol.info_TxRetryError, UartIsp.AppOffset + 2048)}", reports);
            Assert.Equal(3 + Protocol.TxRetryThreshold - 1, failing.Frames);
        }

        [Fact]
        public void ARamFullNackPausesSendingUntilTheNextFrameIsProgrammed()
        {
            // Error 2 is RamFull with one refusal: frame 2 is written without its 0xA5, and frame
            // 3 is refused once with the held 0xA5 following.
            var device = Device(new NackingDevice(Path.Combine(_Dir, "ttyRam"), 2, 1));
            var reports = Run(device, App, (isp, port) => isp.Burn(port), out var succeeded);
            Assert.True(succeeded, string.Join("\n", reports));
            Assert.Equal(App, device.Flash.Skip(UartIsp.AppOffset).Take(5000));
            // 7 is the expected number of Program calls for the 5000-byte app, the refusal and the
            // resend included.
            Assert.Equal(7, device.Frames);
        }

        [Fact]
        public void Window_ProgramsErasesAndReadsTheChip()
        {
            var device = Device();
            var path = TestImages.Write(_Dir, "app.bin", App);
            Ui.Run(() =>
            {
                using (var window = new Window(path))
                using (Ui.CloseDialogsAfter(10000))
                {
                    Assert.True(Ui.WaitFor(() => window.Form.CurrentFile.SourceFilePath == path && window.Part<Controls.ComPortBox>("ComPortBox").SelectedValue as string == $"KT chip stand-in ({device.PortPath})"));
                    window.Click("ProgramBtn");
                    // SucceedCountBox must read 1, 2 and 3 after program, erase and read; the log
                    // is shown as the failure message.
                    Assert.True(Ui.WaitFor(() => window.Part<TextBox>("SucceedCountBox").Text == "1"), window.Log);
                    Assert.Contains("Part number: 0210S02", window.Log);
                    Assert.False(window.Part<Controls.ProgressForm>("_ProgressForm").Visible);
                    Assert.Equal(App, device.Flash.Skip(UartIsp.AppOffset).Take(5000));

                    window.Click("EraseBtn");
                    Assert.True(Ui.WaitFor(() => window.Part<TextBox>("SucceedCountBox").Text == "2"), window.Log);
                    Assert.All(device.Flash, b => Assert.Equal(0xFF, b));

                    window.Part<ToolStripMenuItem>("ClearScreenItem").PerformClick();
                    window.Click("BootPara_ReadChipInfoBtn");
                    Assert.True(Ui.WaitFor(() => window.Part<TextBox>("SucceedCountBox").Text == "3"), window.Log);
                    Assert.Contains("Capacity: KB512", window.Log);
                    Assert.Equal("0", window.Part<TextBox>("FailedCountBox").Text);
                }
            });
        }

        [Fact]
        public void Window_FactoryRestoreWritesTheBootLoaderWithTheChipsPartNumber()
        {
            // Started with no boot mark, so the flash is all 0xFF before the restore.
            var device = Device("0212S02 ", null);
            var path = TestImages.Write(_Dir, "app.bin", App);
            Ui.Run(() =>
            {
                using (var window = new Window(path))
                using (Ui.CloseDialogsAfter(10000))
                {
                    Assert.True(Ui.WaitFor(() => window.Form.CurrentFile.SourceFilePath == path && window.Part<Controls.ComPortBox>("ComPortBox").SelectedValue != null));
                    Ui.Answer("OK", "OK");
                    window.Click("BootPara_FactoryRestoreBtn");
                    Assert.True(Ui.WaitFor(() => window.Part<TextBox>("SucceedCountBox").Text == "1"), window.Log);
                }
            });
            var boot = ChipIsp.ChipProfiles[(int)IspList.KT021xS].BootFile;
            // The 16-character mark is followed at 0x10 by the chip's part number 0212S02 rather
            // than the boot file's, so only bytes from 24 on must equal the file.
            Assert.Equal("KT_slv1b_boot_v20212S02 ", Encoding.ASCII.GetString(device.Flash, 0, 24));
            Assert.Equal(boot.Skip(24), device.Flash.Skip(24).Take(boot.Length - 24));
            // BootUnlock is bit 7 of the 64-bit value after the command letter of the parameter
            // frame, which the restore must have set.
            Assert.True(device.BootUnlock);
        }

        [Fact]
        public void Window_CancelDuringTheHandshakeStopsTheOperation()
        {
            var device = Device(new KtDevice.KtDevice(Path.Combine(_Dir, "ttySilent")) { Silent = true });
            var path = TestImages.Write(_Dir, "app.bin", App);
            Ui.Run(() =>
            {
                using (var window = new Window(path))
                using (Ui.CloseDialogsAfter(10000))
                {
                    Assert.True(Ui.WaitFor(() => window.Form.CurrentFile.SourceFilePath == path && window.Part<Controls.ComPortBox>("ComPortBox").SelectedValue != null));
                    Ui.Answer("Cancel");
                    window.Click("ProgramBtn");
                    Assert.True(Ui.WaitFor(() => window.Log.Contains(MainForm.info_OperationCanceled)), window.Log);
                    Assert.False(window.Part<Controls.ProgressForm>("_ProgressForm").Visible);
                    Assert.Equal("0", window.Part<TextBox>("SucceedCountBox").Text);
                }
            });
        }
    }
}
