/*
 * Runs one command-line command chosen by the first argument: a file CRC32, a list of boot images
 * embedded as resources, a merge of a boot image in front of an application image, encryption of a
 * firmware file, or a burn of a project over a serial port. CmdRun lowercases the keyword and
 * looks it up in the handler table. Each handler checks its argument count and prints its own
 * usage text through CmdHelp when the count is wrong. Both merge commands lay out boot at 0, 0xFF
 * padding, then the app, and patch the boot header through GetBytesTo and Array.Copy.
 */
using System;
using System.Collections.Generic;
using System.IO;
using ZenlaRel;
using ZenlaRel.Project;
using ZenlaRel.Protocol;
using TalteZa.Properties;

namespace TalteZa
{
    internal static class CmdLine
    {
        /// <summary>
        /// Bit flags that pick which usage hints CmdHelp prints. Default is 0x63, which is
        /// PreloadRun, CRC32, Encrypt and Burn, and leaves out the three boot commands. All, 0x7f,
        /// sets every flag.
        /// </summary>
        [Flags]
        private enum CmdHelpType
        {
            PreloadRun = 0x1,
            CRC32 = 0x2,
            BootList = 0x4,
            BootMerge = 0x8,
            BootMergeRaw = 0x10,
            Encrypt = 0x20,
            Burn = 0x40,

            Default = 0x63,
            All = 0x7f,
        }

        /// <summary>
        /// Keys are lowercase because CmdRun lowercases args[0] before the lookup, so keywords
        /// match in any case. A keyword not in the table makes the indexer throw
        /// KeyNotFoundException, which CmdRun turns into the default help.
        /// </summary>
        private static readonly Dictionary<string, Func<string[], bool>> keywordProcTable = new Dictionary<string, Func<string[], bool>>
        {
            {"crc32", CRC32},
            {"bootlist", BootList},
            {"bootmerge", BootMerge},
            {"bootmergeraw", BootMergeRaw},
            {"encrypt", Encrypt},
            {"burn", Burn},
        };

        /// <summary>
        /// Fixed position of the application in the image that BootMerge builds; the boot image and
        /// its padding fill everything before it.
        /// </summary>
        private const int GeneralAppOffset = UartIsp.AppOffset; //32KB

        private const string hint_PreloadRun = "@ PreloadRun : Start UI form with preload file path, only 1 file is accepted.\r\n" +
                                               "TalteZa.exe (Path of *.bin|*.ktdprj)\r\n";
        private const string hint_Crc32 = "@ CRC32 : Calculate CRC32 of a file.\r\n" +
                                          "TalteZa.exe \"CRC32\" (FilePath)\r\n";
        private const string hint_BootList = "@ BootList : List intenal boot files.\r\n" +
                                             "TalteZa.exe \"BootList\"\r\n";
        private const string hint_BootMerge = "@ BootMerge : Merge internal boot file to a given file. " +
                                              "Will change Size & PartNumber of header.\r\n" +
                                              "TalteZa.exe \"BootMerge\" (AppPath) (OutputPath)\r\n";
        private const string hint_BootMergeRaw = "@ BootMergeRaw : Merge boot file from external source. " +
                                                 "Will change Size & PartNumber of header.\r\n" +
                                                 "TalteZa.exe \"BootMergeRaw\" (BootPath) (AppPath) (AppOffset HexString) (OutputPath)\r\n";
        /// <summary>
        /// Format string whose {0} is replaced by the number of boot resources BootList found.
        /// </summary>
        private const string hint_BootListDone = "\r\nFound {0} boot files, search done !\r\n";
        private const string hint_BootMergeDone = "\r\nBoot merge done !\r\n";
        private const string hint_Encrypt = "@ Encrypt : Encrypt .bin file with unsigned 32-bit key\r\n" +
                                            "TalteZa.exe \"Encrypt\" (FilePath) (OutputPath) (EncKey HexString)\r\n";
        private const string hint_Burn = "@ Burn : External command line burn request\r\n" +
                                            "TalteZa.exe \"Burn\" (FilePath) (COMx string) (Baudrate DecimalString) (ShakehandTimeMs DecimalString)";
        /// <summary>
        /// args must hold at least one element, because args[0] is read before the try block. Any
        /// exception a handler throws, such as a missing file or a bad hex string, is caught here.
        /// Its message is printed and false is returned.
        /// </summary>
        public static bool CmdRun(string[] args)
        {
            string keyword = args[0].ToLower();

            try
            {
                Func<string[], bool> handler = keywordProcTable[keyword];
                // Every table entry is non-null, so the handler's own bool is what gets returned.
                return handler?.Invoke(args) ?? false;
            }
            catch (KeyNotFoundException)
            {
                CmdHelp(CmdHelpType.Default);
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }
            return false;
        }

        private static bool CRC32(string[] args)
        {
            if (args.Length != 2)
            {
                CmdHelp(CmdHelpType.CRC32);
                return false;
            }

            // The whole file is read into memory and the CRC covers every byte of it.
            byte[] buf = File.ReadAllBytes(args[1]);
            uint crc = Basic.CRC32(buf);
            Console.WriteLine(string.Format("Size={0}, CRC32=0x{1:X8}", Utilities.FileSizeString.GetDetailString(buf.Length), crc));
            return true;
        }

        private static bool BootList(string[] args)
        {
            if (args.Length != 1)
            {
                CmdHelp(CmdHelpType.BootList);
                return false;
            }

            Console.WriteLine(string.Empty);

            // Finds the embedded boot images by reflection over the non-public static properties
            // of Resources. Only byte[] properties whose names contain "Boot", matched
            // case-sensitively, are counted and printed.
            var properties = typeof(Resources).GetProperties(System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static);
            var byteArrayType = typeof(byte[]);
            int count = 0;
            foreach (var item in properties)
            {
                if (item.PropertyType != byteArrayType) continue;
                string name = item.Name;
                if (!name.Contains("Boot")) continue;
                ++count;
                Console.WriteLine(name);
            }

            Console.WriteLine(string.Format(hint_BootListDone, count));
            return true;
        }

        private static bool BootMergeRaw(string[] args)
        {
            if (args.Length != 5)
            {
                CmdHelp(CmdHelpType.BootMergeRaw);
                return false;
            }

            string path_boot = args[1];
            string path_app = args[2];
            string hex_start_app = args[3];
            string path_out = args[4];

            // The boot file is opened first because its length is needed to check the requested
            // app offset.
            var fs_boot = new FileStream(path_boot, FileMode.Open, FileAccess.Read);
            int boot_size = (int)fs_boot.Length;

            // The offset is parsed as hex, so "8000" gives 32768.
            int start_app = Convert.ToInt32(hex_start_app, 16);
            // The app must start at or after the end of the boot image. An equal offset is allowed
            // and leaves no padding. For example, a 0x5000-byte boot image with offset 0x8000
            // passes and gets 0x3000 bytes of padding.
            if (start_app < boot_size)
            {
                Console.WriteLine(string.Format("\r\nAddrOverflow, offset{0} < bootSize{1}\r\n", start_app, boot_size));
                return false;
            }

            var fs_app = new FileStream(path_app, FileMode.Open, FileAccess.Read);
            int app_size = (int)fs_app.Length;

            // The output ends exactly at the end of the app. For example, offset 0x8000 plus a
            // 0x10000-byte app gives 0x18000 bytes.
            int final_fw_size = start_app + app_size;
            byte[] buf = new byte[final_fw_size];

            fs_boot.Seek(0, SeekOrigin.Begin);
            fs_boot.Read(buf, 0, boot_size);
            fs_boot.Flush();
            fs_boot.Close();

            // Fills the gap between the end of the boot image and the app offset with 0xFF.
            for (int i = boot_size; i < start_app; ++i)
                buf[i] = 0xff;

            fs_app.Seek(0, SeekOrigin.Begin);
            fs_app.Read(buf, start_app, app_size);
            fs_app.Flush();
            fs_app.Close();

            //Get Size
            GetBytesTo(final_fw_size, buf, 0x1c);
            //Copy PartNumber
            Array.Copy(buf, start_app + 0x10, buf, 0x10, 0x8);

            // The boot header now carries the total image size as four little-endian bytes at
            // 0x1c, plus the 8 bytes copied from offset 0x10 of the app's header.
            File.WriteAllBytes(path_out, buf);

            Console.WriteLine(hint_BootMergeDone);

            return true;
        }

        private static bool BootMerge(string[] args)
        {
            if (args.Length != 3)
            {
                CmdHelp(CmdHelpType.BootMerge);
                return false;
            }

            string path_app = args[1];
            string path_output = args[2];

            byte[] buf = File.ReadAllBytes(path_app);

            var ispIndex = IspList.HID;
            char[] partNumber = null;
            var encrypted = false;
            // A non-null result is treated as an error message. On success, the identified chip
            // index is used to pick the chip profile.
            var result = ChipIsp.FileIdentify(buf, out ispIndex, out partNumber, out encrypted);
            if (result != null)
            {
                Console.WriteLine(result);
                return false;
            }

            var profile = ChipIsp.GetChipProfile(ispIndex);
            // Merging needs a known profile that supports boot, because the boot image comes from
            // profile.BootFile.
            if (profile == null || profile.BootSupport == false)
            {
                Console.WriteLine("\r\nBoot not supported !\r\n");
                return false;
            }

            int app_size = buf.Length;
            int final_fw_size = GeneralAppOffset + app_size;
            byte[] final_fw = new byte[final_fw_size];

            // The app goes in first at the fixed offset, and the profile's boot image is then
            // copied to offset 0.
            Array.Copy(buf, 0, final_fw, GeneralAppOffset, app_size);

            byte[] boot_file = profile.BootFile;
            int boot_size = boot_file.Length;

            Array.Copy(boot_file, 0, final_fw, 0x0, boot_size);

            // This loop runs only when the boot image is shorter than GeneralAppOffset.
            for (int i = boot_size; i < GeneralAppOffset; ++i)
                final_fw[i] = 0xff;

            //Get Size
            GetBytesTo(final_fw_size, final_fw, 0x1c);
            //Copy PartNumber
            Array.Copy(final_fw, GeneralAppOffset + 0x10, final_fw, 0x10, 0x8);

            // The size and part-number patch matches BootMergeRaw, except that the app sits at
            // GeneralAppOffset.
            File.WriteAllBytes(path_output, final_fw);

            Console.WriteLine(hint_BootMergeDone);
            return true;
        }

        private static bool Encrypt(string[] args)
        {
            if (args.Length != 4)
            {
                CmdHelp(CmdHelpType.Encrypt);
                return false;
            }

            var path_app = args[1];
            var path_output = args[2];
            // The key is parsed as an unsigned 32-bit hex value. All-zero and all-ones keys are
            // rejected before the file is read.
            var key = Convert.ToUInt32(args[3], 16);

            if (key == 0 || key == uint.MaxValue)
            {
                Console.WriteLine(string.Format("Invalid key 0x{0:X8}", key));
                return false;
            }

            var buf = File.ReadAllBytes(path_app);
            char[] partNumber = null;
            var encrypted = false;
            var ispIndex = IspList.HID;

            var result = ChipIsp.FileIdentify(buf, out ispIndex, out partNumber, out encrypted);
            var profile = ChipIsp.GetChipProfile(ispIndex);

            // The identification result is checked only after the profile lookup. A failed
            // identification still returns here before the profile is used.
            if (result != null)
            {
                Console.WriteLine(result);
                return false;
            }

            if (profile == null || profile.EncryptSupport == false)
            {
                Console.WriteLine("\r\nEncryption not supported !\r\n");
                return false;
            }

            // The profile produces the encrypted output from the file and key. No done message is
            // printed on success.
            var final_fw = profile.GetFinalData(buf, key);

            File.WriteAllBytes(path_output, final_fw);

            return true;
        }

        private static bool Burn(string[] args)
        {
            if (args.Length != 5)
            {
                CmdHelp(CmdHelpType.Burn);
                return false;
            }

            var prjPath = args[1];
            var comX = args[2];
            var baudrate = args[3];
            var shakehand = args[4];

            // The argument must match a port name reported by the WMI serial-port query exactly,
            // or the burn stops before the project is loaded.
            var propList = Utilities.SerialPortMonitor.WMI_QuerySerialPortProperties();
            // The port is the WMI entry whose port name (DeviceID, e.g. "COM3") equals the argument.
            var comDevice = propList.Find(item => item.PortName == comX);

            if (comDevice == null)
            {
                Console.WriteLine(string.Format("{0} not found !", comX));
                return false;
            }

            var rec = new FileRecord();
            // A non-null result from LoadFile is an error message and ends the command.
            var result = rec.LoadFile(prjPath);

            if (result != null)
            {
                Console.WriteLine(result);
                return false;
            }

            // The baud rate and handshake time given on the command line replace the loaded
            // values. They must be set before LoadRecord hands the record to the ISP object.
            rec.Baudrate = Convert.ToInt32(baudrate, 10);
            rec.ShakehandTime = Convert.ToInt32(shakehand, 10);

            var isp = new ChipIsp();
            var txt = new Utilities.TextResource();
            // Loads the zh-CN text resource and gives it to both Protocol and the ISP object
            // before burning, so their messages come from it.
            txt.AddLanguage(Resources.zh_CN);
            txt.Language = "zh-CN";

            Protocol.ReloadStaticText(txt);
            isp.ReloadText(txt);

            Console.WriteLine("\r\n");
            // Each progress report is written to the console as "type : info".
            isp.Report += delegate (ProtocolReport type, string info)
            {
                Console.WriteLine(string.Format("{0} : {1}", type, info));
            };

            isp.LoadRecord(rec);
            // A non-null result means the burn failed. Otherwise the command's outcome is whatever
            // WaitForExit returns.
            result = isp.Burn(comDevice);

            if (result != null)
            {
                Console.WriteLine(result);
                return false;
            }

            return isp.WaitForExit();
        }

        /// <summary>
        /// Prints the hint of each flag set in type. BootMerge's hint comes before BootList's,
        /// unlike the enum order.
        /// </summary>
        private static void CmdHelp(CmdHelpType type)
        {
            Console.Write("\r\n\r\n");
            if (type.HasFlag(CmdHelpType.PreloadRun))
                Console.WriteLine(hint_PreloadRun);
            if (type.HasFlag(CmdHelpType.CRC32))
                Console.WriteLine(hint_Crc32);
            if (type.HasFlag(CmdHelpType.BootMerge))
                Console.WriteLine(hint_BootMerge);
            if (type.HasFlag(CmdHelpType.BootList))
                Console.WriteLine(hint_BootList);
            if (type.HasFlag(CmdHelpType.BootMergeRaw))
                Console.WriteLine(hint_BootMergeRaw);
            if (type.HasFlag(CmdHelpType.Encrypt))
                Console.WriteLine(hint_Encrypt);
            if (type.HasFlag(CmdHelpType.Burn))
                Console.WriteLine(hint_Burn);
        }

        /// <summary>
        /// Writes val as four little-endian bytes starting at start_index. For example, 0x18000
        /// becomes 00 80 01 00 in bytes 0x1c to 0x1f. buf must have at least start_index + 4 bytes.
        /// </summary>
        private static void GetBytesTo(int val, byte[] buf, int start_index)
        {
            buf[start_index++] = (byte)val;
            buf[start_index++] = (byte)(val >> 8);
            buf[start_index++] = (byte)(val >> 16);
            buf[start_index] = (byte)(val >> 24);
        }
    }
}
