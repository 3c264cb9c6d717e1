using System;
using System.IO;
using System.Text;

namespace TalteZa.Tests
{
    /// <summary>
    /// Firmware images as the chips' files lay them out: mark, part number, size at 0x1C and the
    /// "ENTY" marker at 0x60 of an unencrypted image.
    /// </summary>
    static class TestImages
    {
        public const string KT021xS_Mark = "KT_slv1b_flash_1";
        public const string KT021xB_Mark = "KT_slv1b_flash__";

        public static byte[] Image(string mark, string partNumber, int size, int seed = 1)
        {
            var data = new byte[size];
            new Random(seed).NextBytes(data);
            Encoding.ASCII.GetBytes(mark).CopyTo(data, 0);
            Encoding.ASCII.GetBytes(partNumber).CopyTo(data, 0x10);
            BitConverter.GetBytes(size).CopyTo(data, 0x1C);
            Encoding.ASCII.GetBytes("ENTY").CopyTo(data, 0x60);
            return data;
        }

        /// <summary>
        /// The program's English texts.
        /// </summary>
        public static Utilities.TextResource English
        {
            get
            {
                var english = new Utilities.TextResource();
                english.AddLanguage(Properties.Resources.en_US);
                english.Language = "en-US";
                return english;
            }
        }

        public static string TempDir()
        {
            var dir = Path.Combine(Path.GetTempPath(), "talteza-test-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            return dir;
        }

        public static string Write(string dir, string name, byte[] data)
        {
            var path = Path.Combine(dir, name);
            File.WriteAllBytes(path, data);
            return path;
        }
    }
}
