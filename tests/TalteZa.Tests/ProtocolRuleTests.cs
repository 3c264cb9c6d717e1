/*
 * Checks how DataPacker splits an image into flash packets with erase commands, and how ChipID
 * parses the chip's identification reply. The packer tests trace addresses and erase kinds for
 * offsets on and off 4 KB and 32 KB boundaries. They also replay every packet against a map of
 * erased bytes, so that no byte is written before its erase.
 */
using System;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using Xunit;
using ZenlaRel.Protocol;

namespace TalteZa.Tests
{
    public class ProtocolRuleTests
    {
        [Fact]
        public void DataPacker_ErasesWhatTheImageNeeds_AndSendsTheMarkLast()
        {
            var image = TestImages.Image(TestImages.KT021xS_Mark, "0210S02 ", 5000);
            // A 5000-byte image at 0x8000 ends at 0x9388. The first packet starts at 0x8010, after
            // the 16-byte mark, and erases the sector at 0x8000. Packets follow every 0x400 bytes,
            // and the one at 0x9000 erases the next sector. The mark is written last, to 0x8000.
            var packets = new DataPacker { BinOffset = 0x8000 }.DoPack(image, FlashCapacity.KB512).ToList();
            Assert.Equal(new[] { 0x8010, 0x8400, 0x8800, 0x8C00, 0x9000, 0x8000 }, packets.Select(p => p.Addr));
            Assert.Equal(new[] { BootErase.Sector, BootErase.None, BootErase.None, BootErase.None, BootErase.Sector, BootErase.None }, packets.Select(p => p.Erase).ToArray());
            Assert.Equal(16, packets.Last().DataSize);
            // The mark's bytes follow the first six bytes of the last packet's stream.
            Assert.Equal(Encoding.ASCII.GetBytes(TestImages.KT021xS_Mark), packets.Last().Stream.Skip(6).Take(16));

            // With MassErase, the first packet erases the whole chip; with no image, that erase
            // packet is the only one and carries no data.
            var mass = new DataPacker { MassErase = true }.DoPack(image, FlashCapacity.KB512).ToList();
            Assert.Equal(BootErase.Chip, mass[0].Erase);
            var erase = new DataPacker { MassErase = true }.DoPack(null, FlashCapacity.KB512).Single();
            Assert.Equal(BootErase.Chip, erase.Erase);
            Assert.Equal(0, erase.DataSize);

            // Off a 32 KB boundary erasing goes sector by sector, then by the block the rest needs.
            var big = TestImages.Image(TestImages.KT021xS_Mark, "0210S02 ", 0x10000);
            // At 0x9000, the 64 KB image is erased sector by sector up to 0x10000 and then by a 32
            // KB block.
            var sectors = new DataPacker { BinOffset = 0x9000 }.DoPack(big, FlashCapacity.KB512).Where(p => p.Erase != BootErase.None).ToList();
            Assert.Equal(BootErase.Sector, sectors[0].Erase);
            Assert.Equal(new[] { 0xA000, 0xB000, 0xC000, 0xD000, 0xE000, 0xF000, 0x10000 }, sectors.Skip(1).Take(7).Select(p => p.Addr));
            Assert.Equal(BootErase.Block32, sectors[7].Erase);
        }

        [Fact]
        public void DataPacker_ErasesBeforeWriting_ForAnyPacketSize_AndMassErasesFromAnyOffset()
        {
            // 240-byte packets never start on a 4 KB boundary by themselves.
            var big = TestImages.Image(TestImages.KT021xS_Mark, "0210S02 ", 0x10000);
            var erased = new bool[0x80000];
            foreach (var packet in new DataPacker(240, false) { BinOffset = 0x8000 }.DoPack(big, FlashCapacity.KB512))
            {
                // Each erase marks its span, clipped to the 512 KB map. Addr & -size rounds down
                // to the erase unit, e.g. 0x80F0 & -0x1000 = 0x8000, and an erase size of 0 marks
                // nothing.
                int size = Math.Min(ProtocolBase.GetEraseSize(packet.Erase), erased.Length);
                for (int i = size == 0 ? 0 : packet.Addr & -size, end = i + size; i < end; i++)
                {
                    erased[i] = true;
                }
                // Every byte a packet writes must already lie inside an earlier erase or its own.
                Assert.True(Enumerable.Range(packet.Addr, packet.DataSize).All(i => erased[i]), $"0x{packet.Addr:X} written before it was erased");
            }

            // Off a 4 KB boundary, erasing starts at the next one and still ends with the flash.
            var task = Task.Run(() => new DataPacker { MassErase = true, BinOffset = 0x8100 }.DoPack(big, FlashCapacity.KB512).Last(p => p.Erase != BootErase.None));
            Assert.True(task.Wait(10000));
            Assert.Equal(0x80000, task.Result.Addr + ProtocolBase.GetEraseSize(task.Result.Erase));
        }

        [Fact]
        public void ChipID_ReadsJedecCapacityPartNumberAndHardwareVersion()
        {
            // The reply is three JEDEC bytes followed by the 8-character part number and the
            // hardware version.
            var reply = new byte[] { 0x0B, 0x40, 0x14 }.Concat(Encoding.ASCII.GetBytes("0210S02 A1")).ToArray();
            var id = (ChipIDNew)ChipID.CreateNew(reply, true, true);
            Assert.Equal(0x0B4014, id.JedecID);
            // Capacity byte 0x14 gives 1 MB, which is 2^20 bytes. With 0x17 no ID is created, and
            // with the last flag false CreateNew returns another ChipID type.
            Assert.Equal(FlashCapacity.MB1, id.Capacity);
            Assert.Equal(1024 * 1024, id.CapacitySize);
            Assert.Equal("0210S02 ", id.PartNumber);
            Assert.Equal("A1", id.HardVer);
            Assert.IsNotType<ChipIDNew>(ChipID.CreateNew(reply, true, false));

            reply[2] = 0x17;
            Assert.Null(ChipID.CreateNew(reply, true, true));
        }
    }
}
