/*
 * Turns a firmware image into the ordered Packet list for a flash boot loader, with each packet
 * carrying any erase its address range needs first. DataPacker.DoPack cuts the image into chunks
 * of at most MaxPktSize bytes, placed at BinOffset plus their index. It calls EraseSelect whenever
 * a chunk starts on the next address that has not yet been erased. With MassErase the erase range
 * runs to the capacity limit, so erase-only packets follow the data, and the image's first
 * FileMarkSize bytes go out in the last packet.
 */
using System.Collections.Generic;

namespace ZenlaRel.Protocol
{
    public abstract class Packer
    {
        public int MaxPktSize { get; set; } = 1024;
        public abstract LinkedList<Packet> DoPack(byte[] Stream, FlashCapacity Capacity);

        protected Packer()
        {
        }
    }

    public class DataPacker : Packer
    {
        /// <summary>
        /// Indexed by the FlashCapacity value: at address 0, a remaining size up to this entry gets
        /// a Block64 erase and a larger one gets a Chip erase.
        /// </summary>
        private static readonly int[] ChipEraseLimitTable = { 40 * 1024, 96 * 1024, 128 * 1024, 256 * 1024, 512 * 1024, 1024 * 1024, 2048 * 1024 };
        /// <summary>
        /// Count of leading image bytes held back from the first packet and sent last.
        /// </summary>
        private const int FileMarkSize = 16;

        public bool MassErase { get; set; }
        public int BinOffset { get; set; }

        public DataPacker()
        {
        }

        public DataPacker(int maxPktSize, bool massErase)
        {
            MaxPktSize = maxPktSize;
            MassErase = massErase;
        }
        
        public override LinkedList<Packet> DoPack(byte[] totalStream, FlashCapacity Capacity)
        {
            bool isFile = totalStream != null;
            int totalSize = isFile ? totalStream.Length : 0;
            int dataIndex = 0;
            var packetList = new LinkedList<Packet>();
            
            // Bytes still to erase from BinOffset: with MassErase, everything up to the capacity
            // limit; otherwise just the image length.
            int eraseLeftSize = MassErase ? ProtocolBase.GetMaxSize(Capacity) - BinOffset : totalSize;
            BootErase firstErase;
            // A mass erase from address 0 needs only the chip erase. Any other start picks an
            // erase sized to the image, or to the whole erase range when there is no image.
            if (BinOffset == 0 && MassErase)
            {
                firstErase = BootErase.Chip;
            }
            else
            {
                int firstEraseSize = isFile ? totalSize : eraseLeftSize;
                firstErase = EraseSelect(BinOffset, firstEraseSize, Capacity);
            }
            if (!isFile)
            {
                packetList.AddLast(new Packet(null, 0, 0, firstErase, BinOffset));
                // 处理完全擦除
                return packetList;
            }

            int pktSize = totalSize > MaxPktSize ? MaxPktSize : totalSize;
            // The first packet skips the leading FileMarkSize bytes. For example, 3000 bytes with
            // MaxPktSize 1024 send bytes 16..1023 at BinOffset + 16.
            packetList.AddLast(new Packet(totalStream, dataIndex + FileMarkSize, pktSize - FileMarkSize, firstErase, BinOffset));
            dataIndex += pktSize;
            totalSize -= pktSize;

            int nextEraseStart;
            int eraseSize = ProtocolBase.GetEraseSize(firstErase);
            // If the first erase already covers the whole range, none is due later; -1 never
            // equals a packet address, so every later packet gets BootErase.None.
            if (eraseSize > eraseLeftSize)
            {
                eraseLeftSize = 0;
                nextEraseStart = -1;
            }
            else
            {
                // An offset off a 4 KB boundary gets no first erase; erasing starts at the first
                // boundary that the first packet has not reached.
                nextEraseStart = eraseSize != 0 ? BinOffset + eraseSize : (BinOffset + pktSize + 0xFFF) & ~0xFFF;
                // The span skipped is taken off the budget. For example, BinOffset 0x1800 with a
                // 1024-byte first packet gives (0x1C00 + 0xFFF) & ~0xFFF = 0x2000, so 0x800 bytes
                // are deducted.
                eraseLeftSize -= nextEraseStart - BinOffset;
            }

            while (totalSize > 0)
            {
                pktSize = totalSize > MaxPktSize ? MaxPktSize : totalSize;
                int curAddr = dataIndex + BinOffset;
                // A packet that would run past the next unerased boundary ends on it, so that the
                // following packet starts there.
                if (curAddr < nextEraseStart && curAddr + pktSize > nextEraseStart)
                {
                    // For example, a 1024-byte packet at 0x1E00 with nextEraseStart 0x2000 is cut
                    // to 0x200 bytes.
                    pktSize = nextEraseStart - curAddr;
                }
                BootErase erase;
                // Only a packet starting exactly at nextEraseStart carries an erase; the erase is
                // chosen from the bytes still to write and moves the boundary on by its size.
                if (curAddr != nextEraseStart)
                {
                    erase = BootErase.None;
                }
                else
                {
                    erase = EraseSelect(curAddr, totalSize, Capacity);
                    eraseSize = ProtocolBase.GetEraseSize(erase);
                    eraseLeftSize -= eraseSize;
                    nextEraseStart += eraseSize;
                }

                packetList.AddLast(new Packet(totalStream, dataIndex, pktSize, erase, BinOffset));
                dataIndex += pktSize;
                totalSize -= pktSize;
            }

            // Erase-only packets cover whatever erase budget the image did not reach; index
            // nextEraseStart with offset 0 makes each Addr the absolute erase address.
            while (eraseLeftSize > 0)
            {
                var erase = EraseSelect(nextEraseStart, eraseLeftSize, Capacity);
                packetList.AddLast(new Packet(null, nextEraseStart, 0, erase, 0));

                eraseSize = ProtocolBase.GetEraseSize(erase);
                nextEraseStart += eraseSize;
                eraseLeftSize -= eraseSize;
            }
            if (isFile)
            {
                // The held-back leading bytes go last, at BinOffset itself.
                packetList.AddLast(new Packet(totalStream, 0, FileMarkSize, BootErase.None, BinOffset));
            }
            return packetList;
        }

        /// <summary>
        /// Chooses an erase kind from address alignment and bytes left. An address off a 4 KB
        /// boundary, or nothing left, gives None. Above 40 KB left: Block64 if 64 KB aligned,
        /// Block32 if 32 KB aligned, else Sector. Above 8 KB: Block32 if 32 KB aligned, else
        /// Sector. For example, 0x18000 with 50 KB left is Block32.
        /// </summary>
        private static BootErase EraseSelect(int absoluteAddr, int streamLeftSize, FlashCapacity Cap)
        {
            if (streamLeftSize <= 0 || (absoluteAddr & (0x1000 - 1)) != 0)
            {
                return BootErase.None;
            }
            if (absoluteAddr == 0)
            {
                if (streamLeftSize <= ChipEraseLimitTable[(byte)Cap])
                {
                    return BootErase.Block64;
                }
                else
                {
                    return BootErase.Chip;
                }
            }
            if (streamLeftSize > (40 * 1024))
            {
                if ((absoluteAddr & (64 * 1024 - 1)) == 0)
                {
                    return BootErase.Block64;
                }
                if ((absoluteAddr & (32 * 1024 - 1)) != 0)
                {
                    return BootErase.Sector;
                }
                return BootErase.Block32;
            }
            if (streamLeftSize > (8 * 1024))
            {
                if ((absoluteAddr & (32 * 1024 - 1)) != 0)
                {
                    return BootErase.Sector;
                }
                return BootErase.Block32;
            }
            return BootErase.Sector;
        }
    }

    public class HexPacker : Packer
    {
        public HexPacker()
        {
        }

        public HexPacker(int dataSize)
        {
        }

        public override LinkedList<Packet> DoPack(byte[] Stream, FlashCapacity Capacity)
        {
            return null;
        }
    }

}
