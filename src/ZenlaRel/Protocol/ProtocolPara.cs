using Utilities;

namespace ZenlaRel.Protocol
{
    /// <summary>
    /// The chip's run parameters: a 64-bit vector, sent as 'p', 8 bytes little-endian, CRC32.
    /// Bits 8-31 hold the baud rate that the chip switches to after power-on.
    /// </summary>
    public class ProtocolPara
    {
        private ulong _Bits;

        public byte[] Stream
        {
            get
            {
                var pkt = new byte[13];
                pkt[0] = (byte)'p';
                for (int i = 0; i < 8; i++)
                {
                    pkt[1 + i] = (byte)(_Bits >> (8 * i));
                }
                ByteConvertor.GetBytesTo(Basic.CRC32(pkt, 0, 9), pkt, 9);
                return pkt;
            }
        }

        protected ulong ReadBits(int pos, int len)
        {
            return (_Bits >> pos) & ((1UL << len) - 1UL);
        }

        protected void SetBits(ulong value, int pos, int len)
        {
            ulong mask = ((1UL << len) - 1UL) << pos;
            _Bits = (_Bits & ~mask) | ((value << pos) & mask);
        }

        public virtual int Baudrate { get { return (int)ReadBits(8, 24); } set { SetBits((uint)value, 8, 24); } }
    }

    public class UartIspBootPara : ProtocolPara
    {
        /// <summary>
        /// Lets the ROM write below the application, over the boot loader.
        /// </summary>
        public virtual bool BootUnlock { get { return ReadBits(7, 1) != 0; } set { SetBits(value ? 1UL : 0UL, 7, 1); } }
    }
}
