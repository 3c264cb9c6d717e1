/*
 * Holds message texts that ReloadStaticText replaces from any text source, baud rates with their
 * display labels, a table-driven CRC-32, and part-number matching where 'x' in a filter matches
 * any character. The static constructor fills the texts from the English table before first use,
 * and a later ReloadStaticText call switches them to another language.
 */
using System.Collections.Generic;
using Utilities;

namespace ZenlaRel
{
    /// <summary>
    /// Texts, CRC and part-number rules shared by the chip, project and protocol code.
    /// </summary>
    public static class Basic
    {
        /// <summary>
        /// Each text is a snapshot: a string copied from here before a later ReloadStaticText keeps
        /// the old language.
        /// </summary>
        public static string info_NotImplemented { get; private set; }
        public static string info_FileInvalid { get; private set; }
        public static string info_VerifyFailed { get; private set; }
        public static string info_FileIgnored { get; private set; }
        public static string info_ParaUneditable { get; private set; }
        public static string info_ObjectTypeError { get; private set; }
        public static string info_ValueOutOfRange { get; private set; }
        public static string info_CapacityFull { get; private set; }
        /// <summary>
        /// Format string, {0} = the expected extension.
        /// </summary>
        public static string info_FileExtError { get; private set; }
        public static string info_ParaNull { get; private set; }
        /// <summary>
        /// Format string, {0} = length, {1} = maximum.
        /// </summary>
        public static string info_StringTooLong { get; private set; }
        public static string info_DataNull { get; private set; }
        public static string info_FileException { get; private set; }

        /// <summary>
        /// The typed commands load no texts, so the English table is loaded first.
        /// </summary>
        static Basic()
        {
            var english = new TextResource();
            english.AddLanguage(TalteZa.Properties.Resources.en_US);
            // If the English table names itself something other than "en-US", no table is selected
            // and each text below becomes its own key, such as "Basic.NotImplemented".
            english.Language = "en-US";
            ReloadStaticText(english);
        }

        public static void ReloadStaticText(IGetText iRes)
        {
            // With TextResource as the source, a key missing from the current table comes back
            // unchanged, so the property then holds the key itself.
            info_NotImplemented = iRes.GetText("Basic.NotImplemented");
            info_FileInvalid = iRes.GetText("Basic.FileInvalid");
            info_VerifyFailed = iRes.GetText("Basic.VerifyFailed");
            info_FileIgnored = iRes.GetText("Basic.FileIgnored");
            info_ParaUneditable = iRes.GetText("Basic.ParaUneditable");
            info_ObjectTypeError = iRes.GetText("Basic.ObjectTypeError");
            info_ValueOutOfRange = iRes.GetText("Basic.ValueOutOfRange");
            info_CapacityFull = iRes.GetText("Basic.CapacityFull");
            info_FileExtError = iRes.GetText("Basic.FileExtError");
            info_ParaNull = iRes.GetText("Basic.ParaNull");
            info_StringTooLong = iRes.GetText("Basic.StringTooLong");
            info_DataNull = iRes.GetText("Basic.DataNull");
            info_FileException = iRes.GetText("Basic.FileException");
        }

        #region Baudrate
        /// <summary>
        /// Value is the rate in bits per second and Display its label, where "M" marks millions:
        /// 3250000 shows as "3.25M".
        /// </summary>
        public static readonly ValueString<int> BaudrateText_3p25M = new ValueString<int>(3250000, "3.25M");
        public static readonly ValueString<int> BaudrateText_3M = new ValueString<int>(3000000, "3M");
        public static readonly ValueString<int> BaudrateText_2p25M = new ValueString<int>(2250000, "2.25M");
        public static readonly ValueString<int> BaudrateText_2M = new ValueString<int>(2000000, "2M");
        public static readonly ValueString<int> BaudrateText_1p5M = new ValueString<int>(1500000, "1.5M");
        public static readonly ValueString<int> BaudrateText_1p25M = new ValueString<int>(1250000, "1.25M");
        public static readonly ValueString<int> BaudrateText_921600 = new ValueString<int>(921600, "921600");
        public static readonly ValueString<int> BaudrateText_576000 = new ValueString<int>(576000, "576000");
        public static readonly ValueString<int> BaudrateText_256000 = new ValueString<int>(256000, "256000");
        public static readonly ValueString<int> BaudrateText_115200 = new ValueString<int>(115200, "115200");
        public static readonly ValueString<int> BaudrateText_57600 = new ValueString<int>(57600, "57600");
        #endregion

        #region CRC32
        private static readonly uint[] Crc32Table = CreateCrc32Table();

        private static uint[] CreateCrc32Table()
        {
            var table = new uint[256];
            for (uint i = 0; i < 256; i++)
            {
                // Each entry is its index byte run through eight shift-and-xor steps; entry 0
                // stays 0, since no low bit is ever set.
                uint crc = i;
                for (int bit = 0; bit < 8; bit++)
                {
                    crc = (crc & 1) != 0 ? (crc >> 1) ^ 0xEDB88320U : crc >> 1;
                }
                table[i] = crc;
            }
            return table;
        }

        /// <summary>
        /// The standard CRC-32 (reflected 0xEDB88320, initial value and final xor 0xFFFFFFFF).
        /// </summary>
        public static uint CRC32(byte[] data, int offset, int count)
        {
            uint crc = 0xFFFFFFFFU;
            // Indices are not checked beforehand; a range past the end of data throws
            // IndexOutOfRangeException from the array access.
            for (int i = offset; i < offset + count; i++)
            {
                // Processes one byte per step, with the table lookup standing in for eight
                // bit-by-bit rounds.
                crc = Crc32Table[(crc ^ data[i]) & 0xFF] ^ (crc >> 8);
            }
            // The final inversion makes an empty range return 0, and the ASCII bytes of
            // "123456789" give the standard check value 0xCBF43926.
            return ~crc;
        }

        public static uint CRC32(byte[] data)
        {
            return CRC32(data, 0, data.Length);
        }
        #endregion

        #region Part number
        /// <summary>
        /// Same length, and each character equal to the filter's or matched by its wildcard 'x':
        /// "0210S02 " matches "021xS02 ".
        /// </summary>
        public static bool FilterMatch(string partNumber, string filter)
        {
            // A null part number gives false. Unequal lengths are refused here because the array
            // overload only checks a prefix, so the filter "021xS02" does not match "0210S02 ".
            return partNumber != null && partNumber.Length == filter.Length
                && FilterMatch(partNumber.ToCharArray(), 0, filter);
        }

        /// <summary>
        /// The part number, from startIndex, begins with the filter, with the same wildcard.
        /// </summary>
        public static bool FilterMatch(char[] partNumber, int startIndex, string filter)
        {
            // Fails when fewer than filter.Length characters remain after startIndex, so the array
            // is never read past its end.
            if (partNumber == null || partNumber.Length - startIndex < filter.Length)
            {
                return false;
            }
            for (int i = 0; i < filter.Length; i++)
            {
                // Only a lowercase 'x' in the filter is a wildcard; 'X', or an 'x' in the part
                // number, must match exactly.
                if (filter[i] != 'x' && filter[i] != partNumber[startIndex + i])
                {
                    return false;
                }
            }
            // An empty filter matches any non-null array whose startIndex is not past its length.
            return true;
        }
        #endregion
    }
}
