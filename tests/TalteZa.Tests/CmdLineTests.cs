/*
 * Runs the program's typed commands in this process through CmdLine.CmdRun with the console
 * captured, then checks what they print and the files they write. Inputs are images built by
 * TestImages and written into the test's temporary folder. Results are judged by the returned
 * flag, the printed text and the bytes of the output files. IspTests also uses Run for the Burn
 * command. The exit-code test instead starts the built assembly under mono as a child process.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Text;
using Xunit;
using ZenlaRel;

namespace TalteZa.Tests
{
    public class CmdLineTests
    {
        readonly string _Dir = TestImages.TempDir();

        /// <summary>
        /// Runs a typed command; output is what it printed.
        /// </summary>
        internal static bool Run(out string output, params string[] args)
        {
            var writer = new StringWriter();
            var old = Console.Out;
            // Console.Out is process-wide, so this swap would also capture other tests' output if
            // they ran in parallel. The finally block restores it and fills output even when
            // CmdRun throws.
            Console.SetOut(writer);
            try
            {
                return CmdLine.CmdRun(args);
            }
            finally
            {
                Console.SetOut(old);
                output = writer.ToString();
            }
        }

        byte[] BootFile => ChipIsp.ChipProfiles[(int)IspList.KT021xS].BootFile;

        [Fact]
        public void Crc32_PrintsSizeAndStandardCrc_OrTheMissingFileError()
        {
            var path = TestImages.Write(_Dir, "a.txt", Encoding.ASCII.GetBytes("hello"));
            // 0x3610A686 is the standard CRC-32 of the ASCII bytes of "hello", and Size=5 is their
            // count.
            Assert.True(Run(out var output, "CRC32", path));
            Assert.Contains("Size=5 B (5 Bytes), CRC32=0x3610A686", output);

            // The lower-case name must still reach the file check: the failure text has to name
            // the missing file.
            Assert.False(Run(out output, "crc32", Path.Combine(_Dir, "none.bin")));
            Assert.Contains("none.bin", output);
        }

        [Fact]
        public void BootList_ListsTheByteResourcesNamedBoot()
        {
            Assert.True(Run(out var output, "BootList"));
            Assert.Contains("KT0211LC02_Boot_FT_V1_20211015_CRC_FFE9A885", output);
            Assert.Contains("KT16xxA_FT1123_BootV2_65F4268C", output);
            Assert.Contains("Found 2 boot files", output);
        }

        [Fact]
        public void BootMerge_PutsBootAtZeroAndAppAt0x8000_WithNewSizeAndAppPartNumber()
        {
            var app = TestImages.Image(TestImages.KT021xS_Mark, "0210S02 ", 5000);
            var output = Path.Combine(_Dir, "merged.bin");
            Assert.True(Run(out _, "BootMerge", TestImages.Write(_Dir, "app.bin", app), output));

            var merged = File.ReadAllBytes(output);
            // With a 5000-byte app the merged file is 0x8000 + 5000 = 37768 bytes, and that length
            // must be stored as a little-endian Int32 at 0x1C.
            Assert.Equal(0x8000 + 5000, merged.Length);
            // Byte 0x40 lies past the part number (0x10 to 0x17) and size (0x1C to 0x1F) fields,
            // so it must still equal the boot file's byte.
            Assert.Equal(BootFile[0x40], merged[0x40]);
            // Assumes the boot file is shorter than 0x8000: the gap between its end and the app
            // must be 0xFF.
            Assert.Equal(0xFF, merged[BootFile.Length]);
            Assert.Equal(merged.Length, BitConverter.ToInt32(merged, 0x1C));
            Assert.Equal("0210S02 ", Encoding.ASCII.GetString(merged, 0x10, 8));
            Assert.Equal(app[100], merged[0x8000 + 100]);
        }

        [Fact]
        public void BootMerge_RefusesAChipWithoutBootAndAnUnknownFile()
        {
            var noBoot = TestImages.Write(_Dir, "b.bin", TestImages.Image(TestImages.KT021xB_Mark, "0210B02 ", 3000));
            // A KT021xB image is recognized as a chip but has no boot. Both calls name x.bin as
            // output, and the last assertion requires that neither left it behind.
            Assert.False(Run(out var output, "BootMerge", noBoot, Path.Combine(_Dir, "x.bin")));
            Assert.Contains("Boot not supported !", output);

            var unknown = TestImages.Write(_Dir, "u.bin", TestImages.Image("KT_unknown_flash", "0210S02 ", 3000));
            Assert.False(Run(out output, "BootMerge", unknown, Path.Combine(_Dir, "x.bin")));
            Assert.Contains(Basic.info_FileInvalid, output);
            Assert.False(File.Exists(Path.Combine(_Dir, "x.bin")));
        }

        [Fact]
        public void BootMergeRaw_MergesAtTheHexOffset_AndRefusesAnOffsetInsideTheBoot()
        {
            var boot = TestImages.Write(_Dir, "boot.bin", BootFile);
            var app = TestImages.Write(_Dir, "app.bin", TestImages.Image(TestImages.KT021xS_Mark, "0210S02 ", 3000));
            var output = Path.Combine(_Dir, "raw.bin");

            // The offset is hex. "800" is 0x800 = 2048, which the test expects inside the boot
            // file, so the merge must be refused. "2000" is 0x2000 = 8192, giving 8192 + 3000 =
            // 11192 bytes.
            Assert.False(Run(out var text, "BootMergeRaw", boot, app, "800", output));
            Assert.Contains("AddrOverflow", text);

            Assert.True(Run(out _, "BootMergeRaw", boot, app, "2000", output));
            var merged = File.ReadAllBytes(output);
            Assert.Equal(0x2000 + 3000, merged.Length);
            Assert.Equal(merged.Length, BitConverter.ToInt32(merged, 0x1C));
            // 0x1FFF is the last byte before the app, expected to be 0xFF padding after a boot
            // file shorter than 0x2000.
            Assert.Equal(0xFF, merged[0x1FFF]);
            Assert.Equal("0210S02 ", Encoding.ASCII.GetString(merged, 0x10, 8));
        }

        [Fact]
        public void Encrypt_WritesAnImageOfTheSameChipThatReadsAsEncrypted()
        {
            var plain = TestImages.Image(TestImages.KT021xS_Mark, "0210S02 ", 4000);
            var output = Path.Combine(_Dir, "enc.bin");
            Assert.True(Run(out _, "Encrypt", TestImages.Write(_Dir, "s.bin", plain), output, "1234ABCD"));

            var encrypted = File.ReadAllBytes(output);
            Assert.Null(ChipIsp.FileIdentify(encrypted, out var isp, out _, out var isEncrypted));
            Assert.Equal(IspList.KT021xS, isp);
            Assert.True(isEncrypted);
            Assert.NotEqual(plain[200], encrypted[200]);
        }

        [Fact]
        public void Encrypt_RefusesKeysAllZerosOrOnes_AndAChipWithoutEncryption()
        {
            var plain = TestImages.Write(_Dir, "s.bin", TestImages.Image(TestImages.KT021xS_Mark, "0210S02 ", 4000));
            Assert.False(Run(out var output, "Encrypt", plain, Path.Combine(_Dir, "x.bin"), "FFFFFFFF"));
            Assert.Contains("Invalid key 0xFFFFFFFF", output);

            var noEncrypt = TestImages.Write(_Dir, "b.bin", TestImages.Image(TestImages.KT021xB_Mark, "0210B02 ", 4000));
            Assert.False(Run(out output, "Encrypt", noEncrypt, Path.Combine(_Dir, "x.bin"), "12"));
            Assert.Contains("Encryption not supported !", output);
        }

        [Fact]
        public void UnknownCommandPrintsTheUsage_WrongArgumentCountPrintsItsOwn()
        {
            // An unknown command such as "Flash" prints the general usage, which lists PreloadRun
            // and Burn but not BootMerge. A known command with the wrong number of arguments
            // prints only its own usage.
            Assert.False(Run(out var output, "Flash"));
            Assert.Contains("@ PreloadRun", output);
            Assert.Contains("@ Burn", output);
            Assert.DoesNotContain("@ BootMerge", output);

            Assert.False(Run(out output, "Encrypt", "a.bin"));
            Assert.Contains("@ Encrypt", output);
            Assert.DoesNotContain("@ CRC32", output);
        }

        [Fact]
        public void TheProgramExitsWith1OnlyWhenTheCommandSucceeded()
        {
            var exe = typeof(CmdLine).Assembly.Location;
            var path = TestImages.Write(_Dir, "a.txt", Encoding.ASCII.GetBytes("hello"));
            Func<string, int> exitCode = arguments =>
            {
                var start = new ProcessStartInfo("mono", $"\"{exe}\" {arguments}") { UseShellExecute = false, RedirectStandardOutput = true };
                using (var process = Process.Start(start))
                {
                    // Standard output is redirected, so it is read to the end before WaitForExit;
                    // otherwise a full pipe could block the child.
                    var text = process.StandardOutput.ReadToEnd();
                    process.WaitForExit();
                    return process.ExitCode;
                }
            };
            // The exit code must be 1 after a successful CRC32 and 0 when CRC32 lacks its file
            // argument, the reverse of the usual convention.
            Assert.Equal(1, exitCode($"CRC32 \"{path}\""));
            Assert.Equal(0, exitCode("CRC32"));
        }
    }
}
