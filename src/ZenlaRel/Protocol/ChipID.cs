using System.Text;

namespace ZenlaRel.Protocol
{
    /// <summary>
    /// The chip's 13-byte ID reply: JEDEC ID (manufacturer, type, capacity code), 8 ASCII part
    /// number, 2 ASCII hardware version.
    /// </summary>
    public class ChipID
    {
        public const byte CapacityCodeBase = 0x10;

        public int JedecID { get; private set; }
        public FlashCapacity Capacity { get; private set; }
        public int CapacitySize => ProtocolBase.GetMaxSize(Capacity);
        public string PartNumber { get; private set; }

        /// <summary>
        /// Null when the capacity code is unknown. withHardVer gives a ChipIDNew that also holds
        /// the hardware version.
        /// </summary>
        public static ChipID CreateNew(byte[] idBytes, bool withPartNumber, bool withHardVer)
        {
            int code = idBytes[2] - CapacityCodeBase;
            if (code < 0 || code > (int)FlashCapacity.MB4)
            {
                return null;
            }
            var id = withHardVer ? new ChipIDNew { HardVer = Encoding.ASCII.GetString(idBytes, 11, 2) } : new ChipID();
            id.JedecID = (idBytes[0] << 16) | (idBytes[1] << 8) | idBytes[2];
            id.Capacity = (FlashCapacity)code;
            id.PartNumber = withPartNumber ? Encoding.ASCII.GetString(idBytes, 3, 8) : string.Empty;
            return id;
        }
    }

    public class ChipIDNew : ChipID
    {
        /// <summary>
        /// Two NULs when the chip has none.
        /// </summary>
        public string HardVer { get; internal set; }
    }
}
