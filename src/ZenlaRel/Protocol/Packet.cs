/*
 * Builds one boot-loader frame: six header bytes, the data, then four bytes taking the CRC32 of
 * header and data, so TotalSize is DataSize + 10.
 */
using System;
using Utilities;

namespace ZenlaRel.Protocol
{
    public class Packet
    {
        private int mDataSize;
        public byte[] Stream { get; private set; }
        public int DataSize
        {
            get { return mDataSize; }
        }

        public int TotalSize
        {
            get { return mDataSize + 10; }
        }

        public int Addr { get; private set; }
        public BootErase Erase { get; private set; }

        /// <summary>
        /// Byte 0 is 'i'. Bytes 1-2 hold the 13-bit data size, with the erase code in the top three
        /// bits of byte 2. Bytes 3-5 hold the 24-bit Addr, low byte first. index is both the source
        /// offset and, plus offset, the address.
        /// </summary>
        public Packet(byte[] totalStream, int index, int size, BootErase erase, int offset = 0)
        {
            if (totalStream == null && size > 0)
            {
                throw new ArgumentNullException("文件流不能为空, 除非size为0.");
            }

            mDataSize = size;
            Addr = index + offset;
            Erase = erase;
            Stream = new byte[mDataSize + 10];
            Stream[0] = (byte)'i';
            Stream[1] = (byte)mDataSize;
            Stream[2] = (byte)((mDataSize >> 8) & 0x1F | ((byte)erase << 5));
            Stream[3] = (byte)Addr;
            Stream[4] = (byte)((Addr >> 8) & 0xFF);
            Stream[5] = (byte)((Addr >> 16) & 0xFF);
            if (size > 0)
            {
                System.Array.Copy(totalStream, index, Stream, 6, mDataSize);
            }
            ByteConvertor.GetBytesTo(Basic.CRC32(Stream, 0, mDataSize + 6), Stream, mDataSize + 6);
        }
    }
}
