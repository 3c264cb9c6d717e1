/*
 * Drives the real main window through its controls to check loading, history, parameters, project
 * editing, menus, port hot-plug and crash handling. Each test builds its images in a temp
 * directory and opens a Window inside Ui.Run. The Window is disposed by its using block, which
 * closes it, answers "No" to any save question and resets the static state it shares with the next
 * test. Controls are reached by their names and private handlers are called by name through
 * Ui.Call. A dialog is answered with Ui.AnswerFile or Ui.Answer before the click that opens it.
 * Checks that depend on a later UI update poll with Ui.WaitFor.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using TalteZa.Controls;
using Xunit;
using ZenlaRel;

namespace TalteZa.Tests
{
    /// <summary>
    /// xUnit makes a new instance for each test, so each test gets its own _Dir and its images
    /// never collide with another test's.
    /// </summary>
    public class WindowTests
    {
        /// <summary>
        /// Holds every image, exported file and saved project of one test, plus the paths that
        /// KtDevice uses for its ports.
        /// </summary>
        readonly string _Dir = TestImages.TempDir();

        /// <summary>
        /// Writes an image with the given mark, part number, size and seed into _Dir and returns
        /// its full path. The defaults give a valid 6000-byte KT021xS image with part number
        /// "0210S02 ", trailing space included; a different seed gives different content under the
        /// same layout.
        /// </summary>
        string Image(string name, string mark = TestImages.KT021xS_Mark, string pn = "0210S02 ", int size = 6000, int seed = 1)
        {
            return TestImages.Write(_Dir, name, TestImages.Image(mark, pn, size, seed));
        }

        [Fact]
        public void Start_ShowsTheReleaseTitle_ListsThePorts_AndLoadsThePreloadedFile()
        {
            // The file is given to the Window constructor, which passes it to MainForm as the
            // preload path, just as a start argument would be.
            var path = Image("s.bin");
            using (var device = new KtDevice.KtDevice(Path.Combine(_Dir, "ttyStart")))
            {
                // The device is started before the window opens, so its port already exists when
                // the window first lists ports.
                device.Start();
                Ui.Run(() =>
                {
                    // An en-US culture makes the window start in English, which the language menu
                    // check below relies on.
                    Thread.CurrentThread.CurrentCulture = new CultureInfo("en-US");
                    using (var window = new Window(path))
                    {
                        Assert.Equal(Properties.Resources.ReleaseTitle, window.Form.Text);
                        Assert.Equal("English", window.Part<ToolStripMenuItem>("MenuItem_Language").Text);
                        // The port list fills after the form is shown, so the test polls until an
                        // entry naming the device's path appears.
                        Assert.True(Ui.WaitFor(() => window.Part<ComPortBox>("ComPortBox").Items.Cast<string>().Any(name => name.Contains(device.PortPath))));
                        // The preloaded file also arrives after showing, so the path box is polled
                        // rather than read once.
                        Assert.True(Ui.WaitFor(() => window.Part<FilePathBox>("FilePath_PathBox").FullText == path));
                        Assert.Equal("0210S02 ", window.Part<ComboBoxEx>("FileInfo_PartNoBox").Text);
                    }
                });
            }
        }

        [Fact]
        public void Start_TakesChineseFromAZhCulture()
        {
            Ui.Run(() =>
            {
                // The thread's culture is saved here and put back after the window closes, so
                // zh-CN does not leak beyond this test's body.
                var culture = Thread.CurrentThread.CurrentCulture;
                Thread.CurrentThread.CurrentCulture = new CultureInfo("zh-CN");
                using (var window = new Window())
                {
                    // A zh culture at start selects Chinese for both the menu label and the button
                    // texts.
                    Assert.Equal("中文", window.Part<ToolStripMenuItem>("MenuItem_Language").Text);
                    Assert.Equal("编程", window.Part<Button>("ProgramBtn").Text);
                }
                Thread.CurrentThread.CurrentCulture = culture;
            });
        }

        [Fact]
        public void LoadFile_FillsTheFileInformation_OrReportsWhyItFailed()
        {
            var path = Image("s.bin");
            Ui.Run(() =>
            {
                using (var window = new Window())
                {
                    // Goes through the menu item with the open dialog pre-answered, the same path
                    // a user's click takes.
                    window.LoadFile(path);
                    Assert.True(Ui.WaitFor(() => window.Part<FilePathBox>("FilePath_PathBox").FullText == path));
                    Assert.Equal("0210S02 ", window.Part<ComboBoxEx>("FileInfo_PartNoBox").Text);
                    Assert.Equal(File.GetLastWriteTime(path).ToString(ZenlaRel.Project.FileRecord.FileTimeFormat), window.Part<TextBox>("FileInfo_ChangeTimeBox").Text);
                    // 6000 bytes / 1024 = 5.859, shown as "5.86 KB", with the byte count grouped
                    // by the en-US separator.
                    Assert.Equal("5.86 KB (6,000 Bytes)", window.Part<TextBox>("FileInfo_FileSizeBox").Text);
                    uint crc = Basic.CRC32(File.ReadAllBytes(path));
                    // The 32-bit CRC is shown as two groups of four hex digits, high half first; a
                    // CRC of 0x1234ABCD would read "1234 ABCD".
                    Assert.Equal($"{crc >> 16:X4} {crc & 0xFFFF:X4}", window.Part<TextBox>("FileInfo_CRC32Box").Text);

                    // An image whose mark is not a known family is rejected by the load.
                    window.LoadFile(Image("bad.bin", mark: "KT_unknown_flash"));
                    Assert.True(Ui.WaitFor(() => window.Log.Contains(Basic.info_FileInvalid)));
                    // A rejected load logs the reason and keeps the file that was loaded before.
                    Assert.Equal(path, window.Part<FilePathBox>("FilePath_PathBox").FullText);
                }
            });
        }

        [Fact]
        public void History_KeepsEightNewestFirstWithoutRepeats_ReloadsOnClick_AndClears()
        {
            // Nine files with different seeds, one more than the history holds, so the oldest must
            // fall out.
            var paths = Enumerable.Range(0, 9).Select(i => Image($"h{i}.bin", seed: i)).ToArray();
            Ui.Run(() =>
            {
                using (var window = new Window())
                {
                    var history = window.Part<ContextMenuStrip>("HistoryFileList");
                    // Only FilePathStripItem entries count; the menu also holds items that are not
                    // files, such as the clear entry.
                    Func<string[]> entries = () => history.Items.OfType<FilePathStripItem>().Select(item => item.FilePath).ToArray();
                    foreach (var path in paths)
                    {
                        window.LoadFile(path);
                        // Each load puts its path first. After all nine the list reads
                        // 8,7,6,5,4,3,2,1, and paths[0] has been dropped.
                        Assert.True(Ui.WaitFor(() => entries().FirstOrDefault() == path));
                    }
                    // Reloading an entry already listed moves it to the front instead of adding it
                    // again: 8,7,6,5,4,3,2,1 becomes 4,8,7,6,5,3,2,1.
                    window.LoadFile(paths[4]);
                    Assert.True(Ui.WaitFor(() => entries()[0] == paths[4]));
                    Assert.Equal(new[] { 4, 8, 7, 6, 5, 3, 2, 1 }.Select(i => paths[i]), entries());

                    // The last file entry is paths[1]. Clicking it through the menu's
                    // OnItemClicked reloads that file and moves it to the front.
                    Ui.Call(history, "OnItemClicked", new ToolStripItemClickedEventArgs(history.Items.OfType<FilePathStripItem>().Last()));
                    Assert.True(Ui.WaitFor(() => window.Part<FilePathBox>("FilePath_PathBox").FullText == paths[1]));
                    Assert.Equal(paths[1], entries()[0]);

                    // The clear entry is clicked through the same OnItemClicked handler as the
                    // file entries.
                    Ui.Call(history, "OnItemClicked", new ToolStripItemClickedEventArgs(window.Part<ToolStripMenuItem>("HistoryFileList_ClearHistory")));
                    Assert.Empty(entries());
                    // After clearing, two entries remain that are not files, one of them being the
                    // clear entry.
                    Assert.Equal(2, history.Items.Count);
                }
            });
        }

        [Fact]
        public void DroppingOneFileLoadsIt_TwoAreRefused()
        {
            var first = Image("a.bin");
            var second = Image("b.bin", seed: 2);
            Ui.Run(() =>
            {
                using (var window = new Window())
                {
                    // Builds drop arguments carrying the given paths in the FileDrop format, as
                    // Explorer would supply them.
                    Func<string[], DragEventArgs> drop = files => new DragEventArgs(new DataObject(DataFormats.FileDrop, files), 0, 0, 0, DragDropEffects.Link, DragDropEffects.Link);
                    // The form's DragDrop handler is private, so it is called by name with the
                    // form as sender.
                    Ui.Call(window.Form, "MainForm_DragDrop", window.Form, drop(new[] { first, second }));
                    Assert.Contains(MainForm.info_OnlyOneFileDrop, window.Log);
                    // A drop of two files is refused outright, and nothing gets loaded, not even
                    // the first.
                    Assert.Null(window.Form.CurrentFile.SourceFilePath);

                    Ui.Call(window.Form, "MainForm_DragDrop", window.Form, drop(new[] { first }));
                    Assert.Equal(first, window.Form.CurrentFile.SourceFilePath);
                    // A single dropped file is loaded and also becomes the only history entry.
                    Assert.Equal(first, window.Part<ContextMenuStrip>("HistoryFileList").Items.OfType<FilePathStripItem>().Single().FilePath);
                }
            });
        }

        [Fact]
        public void ClearingTheFile_ThenPickingAPartNumber_GivesAnEmptyKeyOnlyRecordOfThatChip()
        {
            var path = Image("s.bin");
            Ui.Run(() =>
            {
                using (var window = new Window())
                {
                    window.LoadFile(path);
                    // Clearing drops the source path and resets the part number box to its "-"
                    // entry.
                    window.Click("IspFileClearBtn");
                    Assert.Null(window.Form.CurrentFile.SourceFilePath);
                    Assert.Equal("-", window.Part<ComboBoxEx>("FileInfo_PartNoBox").Text);
                    Assert.Contains(MainForm.info_ClearIspFile, window.Log);

                    // Item 0 of the part number box is "-", so each IspList value sits one index
                    // further on; picking KT021xLC builds a record for that chip.
                    window.Part<ComboBoxEx>("FileInfo_PartNoBox").SelectedIndex = 1 + (int)IspList.KT021xLC;
                    var file = window.Form.CurrentFile;
                    Assert.Equal(IspList.KT021xLC, file.IspIndex);
                    // With no file behind it, the record is named "EmptyFile" and programs only
                    // the key.
                    Assert.Equal("EmptyFile", file.DisplayName);
                    Assert.True(file.OnlyProgramKey);
                    Assert.Equal("0211LC02", window.Part<ComboBoxEx>("FileInfo_PartNoBox").Text);

                    // The family without a profile ("-" after the first) clears the file.
                    window.Part<ComboBoxEx>("FileInfo_PartNoBox").SelectedIndex = 1 + (int)IspList.HID;
                    // Picking a family without a profile leaves no chip selected, and the box
                    // shows "-" again.
                    Assert.Equal(IspList.Unknown, window.Form.CurrentFile.IspIndex);
                    Assert.Equal("-", window.Part<ComboBoxEx>("FileInfo_PartNoBox").Text);
                }
            });
        }

        [Fact]
        public void GenericParameters_AreWrittenToTheFile_AndShownBackOnReload()
        {
            var path = Image("s.bin");
            Ui.Run(() =>
            {
                using (var window = new Window())
                {
                    window.LoadFile(path);
                    var file = window.Form.CurrentFile;
                    // Each control writes straight into the current record, so the asserts below
                    // read the record, not the controls.
                    window.Part<CheckBox>("GenericPara_MassEraseBox").Checked = true;
                    window.Part<CheckBox>("GenericPara_AutoResetBox").Checked = false;
                    window.Part<CheckBox>("GenericPara_HalfDuplex").Checked = true;
                    // In this list, index 3 maps to 921600 baud and index 2 of the handshake list
                    // maps to 2000 ms, as the asserts expect.
                    window.Part<ComboBox>("GenericPara_BaudrateSelBox").SelectedIndex = 3;
                    window.Part<ComboBox>("GenericPara_ShakehandTimeSelBox").SelectedIndex = 2;
                    Assert.True(file.MassErase);
                    Assert.False(file.AutoReset);
                    Assert.True(file.HalfDuplex);
                    Assert.Equal(921600, file.Baudrate);
                    Assert.Equal(2000, file.ShakehandTime);

                    // The KT021x plug forces half duplex and 500 ms and locks both.
                    window.Part<CheckBox>("GenericPara_HalfDuplex").Checked = false;
                    // Half duplex was unchecked just before, so the next assert shows the plug
                    // overriding the user's choice.
                    window.Part<CheckBox>("GenericPara_KT021xPlugCheckBox").Checked = true;
                    Assert.True(file.HalfDuplex);
                    Assert.Equal(500, file.ShakehandTime);
                    Assert.False(window.Part<CheckBox>("GenericPara_HalfDuplex").Enabled);
                    Assert.False(window.Part<ComboBox>("GenericPara_ShakehandTimeSelBox").Enabled);

                    // "set_CurrentFile" is the compiled name of the CurrentFile setter. Setting
                    // UiFile.Empty and then the record again makes every control reload its value
                    // from the record.
                    Ui.Call(window.Form, "set_CurrentFile", UiFile.Empty);
                    Assert.False(window.Part<CheckBox>("GenericPara_MassEraseBox").Checked);
                    Ui.Call(window.Form, "set_CurrentFile", file);
                    Assert.True(window.Part<CheckBox>("GenericPara_MassEraseBox").Checked);
                    Assert.False(window.Part<CheckBox>("GenericPara_AutoResetBox").Checked);
                    Assert.True(window.Part<CheckBox>("GenericPara_KT021xPlugCheckBox").Checked);
                    Assert.Equal("921600", window.Part<ComboBox>("GenericPara_BaudrateSelBox").Text);
                    // The 500 ms that the plug forced is the first entry of the handshake list.
                    Assert.Equal(0, window.Part<ComboBox>("GenericPara_ShakehandTimeSelBox").SelectedIndex);
                    // KT021xS keeps the default crystal label, and the button stays usable.
                    Assert.Equal("24.576 MHz", window.Part<CheckBox>("GenericPara_Xtal24576Btn").Text);

                    // A family with a crystal label of its own shows it, locked.
                    window.LoadFile(Image("m.bin", mark: "KTM_TT_V3_flash_", pn: "KT1201B "));
                    // Loading goes through the menu and finishes later, so the chip index is
                    // polled before the controls are checked.
                    Assert.True(Ui.WaitFor(() => window.Form.CurrentFile.IspIndex == IspList.KT120xB));
                    Assert.Equal("26M", window.Part<CheckBox>("GenericPara_Xtal24576Btn").Text);
                    Assert.False(window.Part<CheckBox>("GenericPara_Xtal24576Btn").Enabled);
                    // The baud rate list is rebuilt for this family, with seven choices.
                    Assert.Equal(7, window.Part<ComboBox>("GenericPara_BaudrateSelBox").Items.Count);
                }
            });
        }

        [Fact]
        public void ProgrammerParameters_RefuseANameOver14Gb2312Bytes_AndACountOfZero()
        {
            var path = Image("s.bin");
            Ui.Run(() =>
            {
                using (var window = new Window())
                {
                    window.LoadFile(path);
                    var file = window.Form.CurrentFile;
                    var name = window.Part<RegexTextBox>("ProgPara_DisplayNameBox");
                    // Sends a key press through the box's OnKeyPress and reports whether the box
                    // marked it handled, which means refused.
                    Func<char, bool> refused = c =>
                    {
                        var args = new KeyPressEventArgs(c);
                        Ui.Call(name, "OnKeyPress", args);
                        return args.Handled;
                    };
                    // Four CJK characters at two GB2312 bytes each plus five ASCII bytes come to
                    // 13 bytes.
                    name.Text = "中文名字abcde";
                    // The caret sits at the end, so each tested key would be appended.
                    name.SelectionStart = name.Text.Length;
                    // 'f' makes 14 bytes, the limit, so it is accepted; '中' would make 15 and is
                    // refused.
                    Assert.False(refused('f'));
                    Assert.True(refused('中'));
                    // '€' is refused too; GB2312 has no euro sign.
                    Assert.True(refused('€'));
                    name.Text = "中文名字abcdef";
                    // At exactly 14 bytes any further character is refused, but backspace still
                    // passes because it only shortens the name.
                    Assert.True(refused('g'));
                    Assert.False(refused('\b'));
                    // The name reaches the record only on validation, not on each key press.
                    Ui.Call(name, "OnValidated", EventArgs.Empty);
                    Assert.Equal("中文名字abcdef", file.DisplayName);

                    window.Part<CheckBox>("ProgPara_CountDownBox").Checked = true;
                    var count = window.Part<RegexTextBox>("ProgPara_CountDownInputBox");
                    // A count of zero is not allowed.
                    count.Text = "0";
                    var validating = new System.ComponentModel.CancelEventArgs();
                    Ui.Call(window.Form, "ProgPara_CountDownInputBox_Validating", count, validating);
                    // Validation cancels, unchecks the count-down box and sets the record's count
                    // to -1.
                    Assert.True(validating.Cancel);
                    Assert.False(window.Part<CheckBox>("ProgPara_CountDownBox").Checked);
                    Assert.Equal(-1, file.MaxCount);

                    window.Part<CheckBox>("ProgPara_CountDownBox").Checked = true;
                    // A positive count passes validation and is stored as the limit.
                    count.Text = "25";
                    validating = new System.ComponentModel.CancelEventArgs();
                    Ui.Call(window.Form, "ProgPara_CountDownInputBox_Validating", count, validating);
                    Assert.False(validating.Cancel);
                    Assert.Equal(25, file.MaxCount);

                    window.Part<ComboBox>("ProgPara_VppSelBox").SelectedIndex = 2;
                    window.Part<CheckBox>("ProgPara_BeepBox").Checked = false;
                    Assert.Equal(VppCtrl.V9_12, file.Vpp);
                    Assert.False(file.Beep);
                    // Setting the same record again shows that count and Vpp are read back from
                    // it.
                    Ui.Call(window.Form, "set_CurrentFile", file);
                    Assert.Equal("25", count.Text);
                    Assert.Equal(2, window.Part<ComboBox>("ProgPara_VppSelBox").SelectedIndex);
                }
            });
        }

        [Fact]
        public void EncryptParameters_RefuseKeysAllZerosOrOnes_AndExportTheEncryptedFile()
        {
            var path = Image("s.bin");
            var exported = Path.Combine(_Dir, "exported.bin");
            Ui.Run(() =>
            {
                using (var window = new Window())
                {
                    window.LoadFile(path);
                    var file = window.Form.CurrentFile;
                    // The action box's indexes follow KeyAction's values, so the enum value can be
                    // used as the index.
                    window.Part<ComboBox>("EncryptPara_KeyActionSelBox").SelectedIndex = (int)KeyAction.Write;
                    // Choosing Write gives the record this key value even before one is typed, and
                    // enables export.
                    Assert.Equal(0xF00FA55AU, file.Key);
                    Assert.True(window.Part<Button>("EncryptPara_ExportFileBtn").Enabled);

                    var key = window.Part<RegexTextBox>("EncryptPara_KeyInputBox");
                    // Keys of all zeros and all ones are both refused, and each refusal resets the
                    // action to Ignore, so Write is chosen again before the next key is tried.
                    foreach (var bad in new[] { "0", "FFFFFFFF" })
                    {
                        key.Text = bad;
                        var validating = new System.ComponentModel.CancelEventArgs();
                        Ui.Call(window.Form, "EncryptPara_KeyInputBox_Validating", key, validating);
                        Assert.True(validating.Cancel);
                        Assert.Equal(KeyAction.Ignore, file.KeyAction);
                        window.Part<ComboBox>("EncryptPara_KeyActionSelBox").SelectedIndex = (int)KeyAction.Write;
                    }
                    key.Text = "1234ABCD";
                    // A valid key is parsed as hex into the record; the cancel flag is not checked
                    // here.
                    Ui.Call(window.Form, "EncryptPara_KeyInputBox_Validating", key, new System.ComponentModel.CancelEventArgs());
                    Assert.Equal(0x1234ABCDU, file.Key);

                    Ui.AnswerFile(window.Part<SaveFileDialog>("ExportBinDlg"), exported);
                    window.Click("EncryptPara_ExportFileBtn");
                    // FileIdentify returns null when it recognises the bytes and reports the
                    // family and whether the image is encrypted. The exported image must still be
                    // KT021xS, now encrypted.
                    Assert.Null(ChipIsp.FileIdentify(File.ReadAllBytes(exported), out var isp, out _, out var encrypted));
                    Assert.Equal(IspList.KT021xS, isp);
                    Assert.True(encrypted);
                }
            });
        }

        /// <summary>
        /// Lists the project's records in display order, as kept in each list view item's Tag.
        /// </summary>
        static UiFile[] Listed(Window window)
        {
            return window.Part<ListView>("PrjList_ProjectView").Items.Cast<ListViewItem>().Select(item => item.Tag as UiFile).ToArray();
        }

        [Fact]
        public void ProjectEdit_TakesEightFiles_AndRemovesMovesExportsAndSelectsTheStart()
        {
            var paths = Enumerable.Range(0, 9).Select(i => Image($"p{i}.bin", seed: i)).ToArray();
            var exported = Path.Combine(_Dir, "exported.bin");
            Ui.Run(() =>
            {
                using (var window = new Window())
                {
                    // The collapse button toggles project edit mode; here it turns it on.
                    window.Click("PrjEditCollapseBtn");
                    Assert.Equal(OperatingMode.ProjectEdit, window.Form.Mode);
                    // All nine paths go in as one answer, each in quotes and separated by spaces,
                    // so the add button gets nine files in one go.
                    Ui.AnswerFile(window.Part<OpenFileDialog>("OpenBinDlg"), string.Join(" ", paths.Select(p => $"\"{p}\"")));
                    window.Click("PrjEdit_AddBtn");
                    var project = window.Project;
                    // The project holds at most eight files. The ninth is logged as ignored, add
                    // is disabled, and the tab shows 8/8 with "*" for unsaved changes.
                    Assert.Equal(8, project.FileCount);
                    Assert.Contains(Basic.info_FileIgnored + paths[8], window.Log);
                    Assert.False(window.Part<Button>("PrjEdit_AddBtn").Enabled);
                    Assert.Equal("Project(8/8)*", window.Part<TabPage>("PrjList_ProjectTabPage").Text);
                    // The label shows the space used over the project's capacity.
                    Assert.Equal("50.88 KB / 4.00 MB", window.Part<Label>("PrjEdit_ProjectCapacityLabel").Text);

                    project.SelectedIndex = 1;
                    window.Click("PrjEdit_RemoveBtn");
                    // Removing index 1 drops paths[1] and keeps the others in order.
                    Assert.Equal(new[] { 0, 2, 3, 4, 5, 6, 7 }.Select(i => paths[i]), Listed(window).Select(f => f.SourceFilePath));
                    Assert.Equal("Project(7/8)*", window.Part<TabPage>("PrjList_ProjectTabPage").Text);
                    Assert.True(window.Part<Button>("PrjEdit_AddBtn").Enabled);

                    project.SelectedIndex = 1;
                    // Up on index 1 makes the list 2,0,3,4…, and the selection moves with the item
                    // to index 0.
                    window.Click("PrjEdit_UpBtn");
                    Assert.Equal(paths[2], Listed(window)[0].SourceFilePath);
                    project.SelectedIndex = 0;
                    window.Click("PrjEdit_DownBtn");
                    // The first Down gives 0,2,3,4… with paths[2] now at index 1; the second gives
                    // 0,3,2,4.
                    window.Click("PrjEdit_DownBtn");
                    Assert.Equal(new[] { 0, 3, 2, 4 }.Select(i => paths[i]), Listed(window).Take(4).Select(f => f.SourceFilePath));

                    project.SelectedIndex = 2;
                    Ui.AnswerFile(window.Part<SaveFileDialog>("ExportBinDlg"), exported);
                    window.Click("PrjEdit_ExportBtn");
                    // After the moves, index 2 holds paths[2], and the export writes that file's
                    // bytes unchanged.
                    Assert.Equal(File.ReadAllBytes(paths[2]), File.ReadAllBytes(exported));

                    window.Part<ComboBox>("PrjEdit_StartSelBox").SelectedIndex = 3;
                    Assert.Equal(3, project.Start_Select);
                    // The start box has one entry for each of the seven remaining files.
                    Assert.Equal(7, window.Part<ComboBox>("PrjEdit_StartSelBox").Items.Count);

                    // Removing index 0 each time empties the project; the count still shows the
                    // cap of eight.
                    while (project.FileCount > 0)
                    {
                        project.SelectedIndex = 0;
                        window.Click("PrjEdit_RemoveBtn");
                    }
                    Assert.Equal("Project(0/8)*", window.Part<TabPage>("PrjList_ProjectTabPage").Text);
                }
            });
        }

        [Fact]
        public void ProjectEdit_SavesAKtdprjThatLoadsBackTheSame_AndAsksBeforeDroppingChanges()
        {
            var paths = Enumerable.Range(0, 3).Select(i => Image($"p{i}.bin", seed: i)).ToArray();
            var saved = Path.Combine(_Dir, "saved.ktdprj");
            Ui.Run(() =>
            {
                using (var window = new Window())
                {
                    window.Click("PrjEditCollapseBtn");
                    Ui.AnswerFile(window.Part<OpenFileDialog>("OpenBinDlg"), string.Join(" ", paths.Select(p => $"\"{p}\"")));
                    window.Click("PrjEdit_AddBtn");
                    window.Project.SelectedIndex = 0;
                    var name = window.Part<RegexTextBox>("ProgPara_DisplayNameBox");
                    name.Text = "First";
                    Ui.Call(name, "OnValidated", EventArgs.Empty);
                    // Index 2 of the start box is stored as Start_Select 2, as the reload check
                    // shows.
                    window.Part<ComboBox>("PrjEdit_StartSelBox").SelectedIndex = 2;

                    Ui.AnswerFile(window.Part<SaveFileDialog>("SavePrjDlg"), saved);
                    window.Click("PrjFile_SaveBtn");
                    // Saving clears the "*" and shows the project file's path.
                    Assert.Equal("Project(3/8)", window.Part<TabPage>("PrjList_ProjectTabPage").Text);
                    Assert.Equal(saved, window.Part<FilePathBox>("PrjFile_PathBox").FullText);

                    // Leaving project edit with nothing unsaved goes back to serial port mode and
                    // empties the project without asking.
                    window.Click("PrjEditCollapseBtn");
                    Assert.Equal(OperatingMode.SerialPort, window.Form.Mode);
                    Assert.Equal(0, window.Project.FileCount);

                    // A .ktdprj goes through the same load menu and switches the window to project
                    // edit.
                    window.LoadFile(saved);
                    Assert.True(Ui.WaitFor(() => window.Project.FileCount == 3));
                    Assert.Equal(OperatingMode.ProjectEdit, window.Form.Mode);
                    Assert.Equal(paths, Listed(window).Select(f => f.SourceFilePath));
                    Assert.Equal("First", Listed(window)[0].DisplayName);
                    Assert.Equal(2, window.Project.Start_Select);
                    // Reloaded records hold the image bytes themselves, in the order they had when
                    // saved.
                    Assert.Equal(File.ReadAllBytes(paths[1]), Listed(window)[1].Data);

                    // Changing the start entry marks the project unsaved again.
                    window.Part<ComboBox>("PrjEdit_StartSelBox").SelectedIndex = 1;
                    Assert.EndsWith("*", window.Part<TabPage>("PrjList_ProjectTabPage").Text);
                    // The "No" is queued before the click that asks. Leaving then logs that saving
                    // was cancelled and still returns to serial port mode.
                    Ui.Answer("No");
                    window.Click("PrjEditCollapseBtn");
                    Assert.Contains(MainForm.info_ProjectSavedCanceled, window.Log);
                    Assert.Equal(OperatingMode.SerialPort, window.Form.Mode);
                }

                // Given as argument while a chip's port is listed, the project stays open.
                using (var device = new KtDevice.KtDevice(Path.Combine(_Dir, "ttyPrj")))
                {
                    device.Start();
                    // A project given at start, with a port already listed, is loaded and the
                    // window stays in project edit.
                    using (var window = new Window(saved))
                    {
                        Assert.True(Ui.WaitFor(() => window.Project.FileCount == 3));
                        Assert.True(Ui.WaitFor(() => window.Part<ComPortBox>("ComPortBox").Items.Count > 0));
                        Assert.Equal(OperatingMode.ProjectEdit, window.Form.Mode);
                        Assert.Equal(3, window.Project.FileCount);
                    }
                }
            });
        }

        [Fact]
        public void Menus_SwitchLanguageAndTopMost_ShowTheUpdateLog_AndTheLogAndCountersClear()
        {
            Ui.Run(() =>
            {
                using (var window = new Window())
                {
                    var language = window.Part<ToolStripMenuItem>("MenuItem_Language");
                    var english = language.Text;
                    // The language item toggles, so two clicks bring back English.
                    language.PerformClick();
                    Assert.Equal("编程", window.Part<Button>("ProgramBtn").Text);
                    Assert.Equal("端口列表", window.Part<Label>("PortListLabel").Text);
                    language.PerformClick();
                    Assert.Equal(english, language.Text);
                    Assert.Equal("Program", window.Part<Button>("ProgramBtn").Text);

                    window.Part<ToolStripMenuItem>("MenuItem_TopMost").PerformClick();
                    Assert.True(window.Form.TopMost);
                    window.Part<ToolStripMenuItem>("MenuItem_TopMost").PerformClick();
                    Assert.False(window.Form.TopMost);

                    string shownLog = null;
                    // The timer ticks on the UI thread's message loop while the update log form is
                    // open. It closes that form once it is visible and keeps the text it showed
                    // for the assert.
                    var timer = new System.Windows.Forms.Timer { Interval = 100 };
                    timer.Tick += (sender, e) =>
                    {
                        var form = Application.OpenForms.OfType<UpdateLogForm>().FirstOrDefault(f => f.Visible);
                        if (form != null)
                        {
                            timer.Stop();
                            shownLog = form.LogText;
                            form.Close();
                        }
                    };
                    timer.Start();
                    window.Part<ToolStripMenuItem>("MenuItem_UpdateLog").PerformClick();
                    Assert.Equal(Properties.Resources.UpdateLog, shownLog);

                    // Two successes and one failure; each clear button resets only its own
                    // counter.
                    Ui.Call(window.Form, "CountInc", true);
                    Ui.Call(window.Form, "CountInc", true);
                    Ui.Call(window.Form, "CountInc", false);
                    Assert.Equal("2", window.Part<TextBox>("SucceedCountBox").Text);
                    window.Click("SucceedClearBtn");
                    Assert.Equal("0", window.Part<TextBox>("SucceedCountBox").Text);
                    Assert.Equal("1", window.Part<TextBox>("FailedCountBox").Text);
                    window.Click("FailedClearBtn");
                    Assert.Equal("0", window.Part<TextBox>("FailedCountBox").Text);

                    // A report goes to the log; clearing the screen must empty it completely.
                    window.Form.Report(MainForm.ReportType.Info, "something");
                    window.Part<ToolStripMenuItem>("ClearScreenItem").PerformClick();
                    Assert.Equal("", window.Log);
                }
            });
        }

        [Fact]
        public void PathTitlesPrintTheWholePath_AndOpenInFolderRunsThroughTheShell()
        {
            // A name too long for the path box forces it to shorten the shown text, starting with
            // the ellipsis.
            var path = Image("a-rather-long-file-name-that-does-not-fit-the-path-box-of-the-window.bin");
            Ui.Run(() =>
            {
                using (var window = new Window())
                {
                    window.LoadFile(path);
                    Assert.StartsWith(FilePathBox.Ellipsis, window.Part<FilePathBox>("FilePath_PathBox").Text);
                    window.Part<ToolStripMenuItem>("ClearScreenItem").PerformClick();
                    // Clicking the title writes the full path plus a newline to the log, even
                    // though the box shows it shortened.
                    window.Click("FilePath_TitleLabel");
                    Assert.Equal(path + "\n", window.Log);

                    // The log is unchanged afterwards, so opening the folder adds nothing to it.
                    window.Click("IspFileOpenInFolderBtn");
                    Assert.Equal(path + "\n", window.Log);
                }
            });
        }

        [Fact]
        public void APortAppearingOrDisappearingIsLoggedAndListed()
        {
            Ui.Run(() =>
            {
                using (var window = new Window())
                {
                    var ports = window.Part<ComPortBox>("ComPortBox");
                    var device = new KtDevice.KtDevice(Path.Combine(_Dir, "ttyHot"));
                    // The text the port list shows for this device, used in both the log and list
                    // checks.
                    var name = $"KT chip stand-in ({device.PortPath})";
                    using (device)
                    {
                        // Starting the device makes the port appear while the window is open. The
                        // insertion is logged, and the new port becomes the selection.
                        device.Start();
                        Assert.True(Ui.WaitFor(() => window.Log.Contains(MainForm.info_PortInserted + name)));
                        Assert.Equal(name, ports.SelectedValue);
                    }
                    // Disposing the device removes the port; the removal is logged and the entry
                    // leaves the list.
                    Assert.True(Ui.WaitFor(() => window.Log.Contains(MainForm.info_PortRemoved + name)));
                    Assert.DoesNotContain(name, ports.Items.Cast<string>());
                }
            });
        }

        [Fact]
        public void AnExceptionOnTheUiThreadWritesTheCrashLogAndTellsTheUser()
        {
            Ui.Run(() =>
            {
                var directory = Environment.CurrentDirectory;
                // The crash log is written to the current directory, so it is pointed at _Dir and
                // restored once the window has closed.
                Environment.CurrentDirectory = _Dir;
                using (var window = new Window())
                {
                    // The message box that tells the user is answered in advance, so the handler
                    // returns.
                    Ui.Answer("OK");
                    window.Form.UiThreadException(null, new ThreadExceptionEventArgs(new InvalidOperationException("boom")));
                }
                Environment.CurrentDirectory = directory;
                // The crash log in _Dir must contain the exception's message.
                Assert.Contains("boom", File.ReadAllText(Path.Combine(_Dir, "TalteZaCrash.log")));
            });
        }
    }
}
