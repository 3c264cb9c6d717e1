/*
 * Checks the project and file rules of UiProject, UiFile and FileRecord on generated KT021xS
 * images written to a per-instance temp directory. Insert, Remove, Swap and the start selections
 * are tested for their limits and for clamping. Save, Load and LoadFromStream are tested for a
 * round trip and for refusing a bad CRC or mark. UiFile and FileRecord are tested for their
 * baud-rate and handshake lists, the plug option and key encryption of FinalData. Projects get a
 * list view made on the UI thread, as the window gives them.
 */
using System;
using System.IO;
using System.Linq;
using Xunit;
using ZenlaRel;
using ZenlaRel.Project;

namespace TalteZa.Tests
{
    public class ProjectRuleTests
    {
        readonly string _Dir = TestImages.TempDir();

        /// <summary>
        /// Writes count images f0.bin, f1.bin and so on, each with its index as the random seed, so
        /// their contents differ.
        /// </summary>
        string[] Images(int count, int size = 3000)
        {
            return Enumerable.Range(0, count).Select(i => TestImages.Write(_Dir, $"f{i}.bin", TestImages.Image(TestImages.KT021xS_Mark, "0210S02 ", size, i))).ToArray();
        }

        /// <summary>
        /// As the window makes them: each project lists its files in a list view.
        /// </summary>
        static UiProject NewProject(bool editable)
        {
            System.Windows.Forms.ListView view = null;
            Ui.Run(() => view = new System.Windows.Forms.ListView());
            return new UiProject(editable) { TagListItems = view.Items };
        }

        [Fact]
        public void Insert_TakesEightFiles_IgnoresTheNinth_AndReplacesTheSamePath()
        {
            var project = NewProject(true);
            var paths = Images(9);
            // Of nine paths, the first eight fill the project and the ninth comes back as ignored
            // but not failed. UsedSize is then the header section plus 8 × 3000 bytes.
            var results = project.Insert(paths);
            Assert.Equal(8, project.FileCount);
            Assert.All(results, r => Assert.False(r.IsFailed));
            Assert.Equal(Basic.info_FileIgnored + paths[8], results[8].Message);
            Assert.Equal(0, project.Start_Select);
            Assert.Equal(ktdprj.PrjHeadSectionSize + 8 * 3000, project.UsedSize);

            project.SelectedIndex = -1;
            project.Remove(7);
            // With seven files left, inserting f2.bin again replaces the entry with the same path,
            // so the count stays 7 and the message names the file.
            var replaced = project.Insert(new[] { paths[2] });
            Assert.Equal(ktdprj.info_DuplicatedFile + "f2.bin", replaced.Single().Message);
            Assert.Equal(7, project.FileCount);

            // An image of 4 MB less 4096 bytes is refused as capacity full next to the seven files
            // already held.
            var big = TestImages.Write(_Dir, "big.bin", TestImages.Image(TestImages.KT021xS_Mark, "0210S02 ", 4 * 1024 * 1024 - 4096));
            Assert.Equal(Basic.info_CapacityFull, project.AddLast(big).Message);

            // A project without a list view takes files too.
            var bare = new UiProject(true);
            // Without TagListItems, the project still adds the file and selects it.
            Assert.False(bare.AddLast(paths[0]).IsFailed);
            Assert.Equal(0, bare.SelectedIndex);
        }

        [Fact]
        public void RemoveAndSwap_KeepTheStartListAndSelectionInRange()
        {
            var project = NewProject(true);
            project.Insert(Images(3));
            project.Start_Select = 2;
            project.Start_2_Select = 1;
            // Removing the third file clamps Start_Select from 2 to 1 and shrinks the start list
            // to "1","2"; Start_2_Select is already in range and stays 1.
            Assert.Null(project.Remove(2));
            Assert.Equal(new[] { "1", "2" }, project.Start_SelectList);
            Assert.Equal(1, project.Start_Select);
            Assert.Equal(1, project.Start_2_Select);

            // Swap returns null on success, after which the selected entry holds f0.bin. It
            // returns an error text when an index is past the two remaining files, and setting
            // Start_Select to 2 now throws.
            Assert.Null(project.Swap(0, 1));
            Assert.Equal("f0.bin", Path.GetFileName(project.SelectedFile.SourceFilePath));
            Assert.NotNull(project.Swap(1, 2));
            Assert.Throws<ArgumentOutOfRangeException>(() => project.Start_Select = 2);
        }

        [Fact]
        public void SaveAndLoad_RoundTripTheFilesAndSettings_AndCheckMarkAndCrc()
        {
            var project = NewProject(true);
            project.Insert(Images(2));
            project.SelectedIndex = 1;
            // MaxCount is set on the second file and must survive the save and load.
            project.SelectedFile.MaxCount = 77;
            project.Start_Select = 1;
            var path = Path.Combine(_Dir, "p.ktdprj");
            // Save returns null on success and clears NeedSave; a path not ending in .ktdprj is
            // refused, and the message names the expected extension.
            Assert.Null(project.Save(path));
            Assert.False(project.NeedSave);
            Assert.Equal(string.Format(Basic.info_FileExtError, ".ktdprj"), project.Save(Path.Combine(_Dir, "p.bin")));

            var back = NewProject(true);
            Assert.Null(back.Load(path));
            Assert.Equal(2, back.FileCount);
            Assert.Equal(1, back.Start_Select);
            back.SelectedIndex = 1;
            Assert.Equal(77, back.SelectedFile.MaxCount);
            Assert.Equal(File.ReadAllBytes(Path.Combine(_Dir, "f1.bin")), back.SelectedFile.Data);

            var programmer = NewProject(false);
            // A non-editable project, as the programmer uses, reads the same saved bytes from
            // memory.
            Assert.Null(programmer.LoadFromStream(File.ReadAllBytes(path)));
            Assert.Equal(2, programmer.FileCount);

            var bytes = File.ReadAllBytes(path);
            // Flipping one bit at byte 100 breaks the CRC. Overwriting byte 0 as well then reports
            // the mark error instead, so the mark is checked before the CRC.
            bytes[100] ^= 1;
            File.WriteAllBytes(path, bytes);
            Assert.Equal(ktdprj.info_CrcError, NewProject(true).Load(path));
            bytes[0] = (byte)'X';
            File.WriteAllBytes(path, bytes);
            Assert.Equal(ktdprj.info_PrjMarkError, NewProject(true).Load(path));
            Assert.Equal(ktdprj.info_PrjMarkError, programmer.LoadFromStream(bytes));
        }

        [Fact]
        public void UiFile_TakesOnlyListedBaudratesAndHandshakeTimes_UnlessFreeEntry()
        {
            // With free entry allowed, 921600 is the fourth listed rate. An unlisted rate throws
            // until the selection is cleared to -1, after which any value is taken.
            var file = new UiFile(ChipIsp.GenericBaudrateList, true, true);
            file.Baudrate = 921600;
            Assert.Equal(3, file.BaudrateList_SelectedIndex);
            Assert.Throws<ArgumentException>(() => file.Baudrate = 12345);
            file.BaudrateList_SelectedIndex = -1;
            Assert.Equal(-1, file.Baudrate);
            file.Baudrate = 12345;
            Assert.Equal(12345, file.Baudrate);

            // The handshake time follows the same rule: 5000 is the fourth entry and 1234 is
            // refused.
            file.ShakehandTime = 5000;
            Assert.Equal(3, file.ShakehandTime_SelectedIndex);
            Assert.Throws<ArgumentException>(() => file.ShakehandTime = 1234);

            // A chip whose list lacks the rate takes, and selects, its first one.
            Assert.Null(file.LoadFile(Images(1)[0]));
            // 921600 is set while the KT021xS image is loaded. Loading the KT1201B image then
            // resets both the index and the rate to the first entry of that file's list.
            file.Baudrate = 921600;
            Assert.Null(file.LoadFile(TestImages.Write(_Dir, "k.bin", TestImages.Image("KTM_TT_V3_flash_", "KT1201B ", 300))));
            Assert.Equal(0, file.BaudrateList_SelectedIndex);
            Assert.Equal(file.BaudrateList[0].Value, file.Baudrate);
        }

        [Fact]
        public void FileRecord_PlugOnlyOnChipsWithIt_AndFinalDataEncryptsWithAWrittenKey()
        {
            var record = new FileRecord();
            Assert.Null(record.LoadFile(Images(1)[0]));
            // On a KT021xS file the plug option forces half duplex and a handshake time of 500;
            // clearing it restores the default handshake time.
            record.KT021xPlug = true;
            Assert.True(record.HalfDuplex);
            Assert.Equal(500, record.ShakehandTime);
            record.KT021xPlug = false;
            Assert.Equal(FileHeader.DefaultShakehandTime, record.ShakehandTime);

            Assert.Equal(record.Data, record.FinalData);
            // Without a key, FinalData equals Data. With KeyAction.Write and a key the bytes
            // change, and FileIdentify reads them back as encrypted.
            record.KeyAction = KeyAction.Write;
            record.Key = 0x1234ABCD;
            var final = record.FinalData;
            Assert.NotEqual(record.Data, final);
            Assert.Null(ChipIsp.FileIdentify(final, out _, out _, out var encrypted));
            Assert.True(encrypted);

            var other = new FileRecord();
            Assert.Null(other.LoadFile(TestImages.Write(_Dir, "m.bin", TestImages.Image("KTM_TT_V3_flash_", "KT1201B ", 300))));
            // The plug cannot be set on the KT1201B image, so it reads back false; a .hex path is
            // refused with .bin named as the extension.
            other.KT021xPlug = true;
            Assert.False(other.KT021xPlug);
            Assert.Equal(string.Format(Basic.info_FileExtError, ".bin"), other.LoadFile(Path.Combine(_Dir, "p.hex")));
        }
    }
}
