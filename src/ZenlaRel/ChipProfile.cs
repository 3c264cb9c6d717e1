using System;
using System.Collections.Generic;
using Utilities;
using ZenlaRel.Protocol;

namespace ZenlaRel
{
    public enum IspList : byte
    {
        /// <summary>
        /// A family that this program has no profile for.
        /// </summary>
        HID = 0,
        KT021xB = 1,
        KT021xS = 2,
        KT021xLC = 3,
        KT120xB = 4,
        Unknown = 0xFF,
    }

    public enum VppCtrl : byte
    {
        V3V3 = 0,
        V5 = 1,
        V9_12 = 2,
        Floating = 3,
    }

    public enum KeyAction : byte
    {
        Ignore = 0,
        Write = 1,
        Clear = 2,
    }

    /// <summary>
    /// Tells whether an image belongs to a chip family, from its file mark and part number.
    /// </summary>
    public delegate bool ChipFileIdentify(byte[] data, string fileMark, char[] pn, out bool encrypted);

    /// <summary>
    /// What the program knows of one chip family.
    /// </summary>
    public class ChipProfile
    {
        public string DisplayPartNo { get; set; }
        /// <summary>
        /// At most 8 characters, 'x' matches any character.
        /// </summary>
        public string PN_Filter { get; set; }
        public bool DefaultXtal24576 { get; set; }
        public bool XtalChangeSupport { get; set; }
        public bool KT021xPlugSupported { get; set; }
        public List<ValueString<int>> BaudrateList { get; set; }
        /// <summary>
        /// Encrypts an image with a key; null when the family has no encryption.
        /// </summary>
        public Func<byte[], uint, byte[]> GetFinalData { get; set; }
        public ChipFileIdentify FileIdentify { get; set; }
        /// <summary>
        /// The boot loader image; null when the family has none.
        /// </summary>
        public byte[] BootFile { get; set; }
        public string XtalLabelOverride { get; set; }
        /// <summary>
        /// Null for a family that is not programmed over the UART.
        /// </summary>
        public UartIsp UartIsp { get; set; }

        public bool EncryptSupport => GetFinalData != null;
        public bool BootSupport => BootFile != null;
        public bool BootSelectSupported { get; }
    }
}
