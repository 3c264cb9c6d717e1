using Utilities;

namespace ZenlaRel.Protocol
{
    public enum ProtocolReport
    {
        Success,
        CommError,
        NACK,
        TimeOut,
        CheckError,
        ID,
        Info,
        Stopped,
    }

    public enum UartIspType
    {
        None = 0,
        Program,
        Erase,
        ReadInfo,
        BootRestore,
    }

    /// <summary>
    /// Flash size, from the capacity code 0x10 + value of the JEDEC ID.
    /// </summary>
    public enum FlashCapacity : byte
    {
        KB64 = 0,
        KB128 = 1,
        KB256 = 2,
        KB512 = 3,
        MB1 = 4,
        MB2 = 5,
        MB4 = 6,
    }

    /// <summary>
    /// Erase code of a data frame (bits 5-7 of its third byte).
    /// </summary>
    public enum BootErase : byte
    {
        None = 0,
        Sector = 1,
        Block32 = 2,
        Block64 = 3,
        Chip = 4,
    }

    /// <summary>
    /// Error code that follows a NACK (0x87).
    /// </summary>
    public enum BootError : byte
    {
        CRC = 1,
        RAMFull = 2,
        InvalidPara = 3,
        UnknownError = 0xFF,
    }

    public enum BootMode
    {
        /// <summary>
        /// Ask the boot loader its version before the ID.
        /// </summary>
        Normal,
        /// <summary>
        /// Talk to the ROM only.
        /// </summary>
        ForceRom,
    }

    /// <summary>
    /// Command packets and timing of the ISP protocol. A command is its letter followed by the
    /// CRC32 of that letter.
    /// </summary>
    public static class ProtocolBase
    {
        public const int ShakehandBaudrate = 57600;

        public static readonly byte[] ShakeHandPkt = Command('h');
        public static readonly byte[] AskIDPkt = Command('a');
        public static readonly byte[] PowerOnPkt = Command('o');
        public static readonly byte[] StartPkt = Command('s');
        public static readonly byte[] StopPkt = Command('t');
        public static readonly byte[] SystemResetPkt = Command('r');

        /// <summary>
        /// Milliseconds a frame may take to program, indexed by its BootErase.
        /// </summary>
        public static readonly int[] BurnTimeOutTable = { 500, 1000, 2000, 3000, 30000 };

        public static byte[] Command(char letter)
        {
            var pkt = new byte[5];
            pkt[0] = (byte)letter;
            ByteConvertor.GetBytesTo(Basic.CRC32(pkt, 0, 1), pkt, 1);
            return pkt;
        }

        /// <summary>
        /// Read: 'g', 24-bit address and 16-bit length (little-endian), CRC32.
        /// </summary>
        public static byte[] ReadPkt(int address, int length)
        {
            var pkt = new byte[10];
            pkt[0] = (byte)'g';
            pkt[1] = (byte)address;
            pkt[2] = (byte)(address >> 8);
            pkt[3] = (byte)(address >> 16);
            pkt[4] = (byte)length;
            pkt[5] = (byte)(length >> 8);
            ByteConvertor.GetBytesTo(Basic.CRC32(pkt, 0, 6), pkt, 6);
            return pkt;
        }

        public static int GetMaxSize(FlashCapacity capacity)
        {
            return 0x10000 << (byte)capacity;
        }

        public static int GetEraseSize(BootErase erase)
        {
            switch (erase)
            {
                case BootErase.Sector:
                    return 0x1000;
                case BootErase.Block32:
                    return 0x8000;
                case BootErase.Block64:
                    return 0x10000;
                case BootErase.Chip:
                    return int.MaxValue;
                default:
                    return 0;
            }
        }
    }
}
