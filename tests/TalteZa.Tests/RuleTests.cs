/*
 * Covers small fixed rules: the CRC-32 in Basic, how ChipIsp.FileIdentify maps a file's mark and
 * part number to a chip family, the byte layout and CRC of PrjHeader, and the Fill extension for
 * arrays. Each test builds its input in memory and needs no device or window.
 */
using System.Text;
using Extensions;
using Utilities;
using Xunit;
using ZenlaRel;
using ZenlaRel.Project;

namespace TalteZa.Tests
{
    public class RuleTests
    {
        [Fact]
        public void Crc32IsTheStandardOne()
        {
            // 0xCBF43926 is the standard CRC-32 check value of "123456789". The overload with
            // offset 2 and length 9 must skip the "xx" and give the same value.
            Assert.Equal(0xCBF43926U, Basic.CRC32(Encoding.ASCII.GetBytes("123456789")));
            Assert.Equal(0xCBF43926U, Basic.CRC32(Encoding.ASCII.GetBytes("xx123456789"), 2, 9));
        }

        [Fact]
        public void FileIdentify_MatchesTheFamilyByMarkAndWildcardPartNumber()
        {
            // The mark and the part number together decide the family; the part number comes back
            // as the eight characters stored at 0x10.
            Assert.Null(ChipIsp.FileIdentify(TestImages.Image(TestImages.KT021xS_Mark, "0210S02 ", 200), out var isp, out var pn, out var encrypted));
            Assert.Equal(IspList.KT021xS, isp);
            Assert.Equal("0210S02 ", new string(pn));
            Assert.False(encrypted);

            Assert.Null(ChipIsp.FileIdentify(TestImages.Image("KTM_TT_V3_flash_", "KT0711A ", 200), out isp, out _, out _));
            Assert.Equal(IspList.KT120xB, isp);

            // The right mark with another family's part number, and a part number of another length.
            Assert.NotNull(ChipIsp.FileIdentify(TestImages.Image(TestImages.KT021xB_Mark, "0210S02 ", 200), out isp, out _, out _));
            // A failed match leaves isp as Unknown.
            Assert.Equal(IspList.Unknown, isp);
            Assert.NotNull(ChipIsp.FileIdentify(TestImages.Image(TestImages.KT021xS_Mark, "0210S02X", 200), out _, out _, out _));
            // A zeroed 50-byte buffer carries no mark and is refused.
            Assert.NotNull(ChipIsp.FileIdentify(new byte[50], out _, out _, out _));
        }

        [Fact]
        public void FileIdentify_TakesABootLoaderMarkOfTheSameFamily()
        {
            // Boot-loader marks map to the family of their part number, KT021xS and KT021xLC here,
            // while the loader2 mark is refused.
            Assert.Null(ChipIsp.FileIdentify(TestImages.Image("KT_slv1b_boot_v2", "0210S02 ", 200), out var isp, out _, out _));
            Assert.Equal(IspList.KT021xS, isp);
            Assert.Null(ChipIsp.FileIdentify(TestImages.Image("KT_lnv1b_boot_v1", "0211LC02", 200), out isp, out _, out _));
            Assert.Equal(IspList.KT021xLC, isp);
            Assert.NotNull(ChipIsp.FileIdentify(TestImages.Image("KT_slv1b_loader2", "0210S02 ", 200), out _, out _, out _));
        }

        [Fact]
        public void ProjectHeaderRoundTripsThroughItsByteLayout()
        {
            var header = new PrjHeader { Start_Select = 2, Start_2_Select = 1, UsedSize = 5000, PrjFilePath = "/tmp/a.ktdprj" };
            header.RecordAddress[0] = 512;
            // ToBytes fills the fixed StructureSize layout: the mark, padded with zeros, in the
            // first 16 bytes, and a CRC that CrcCheck verifies.
            var bytes = header.ToBytes();

            Assert.Equal(PrjHeader.StructureSize, bytes.Length);
            Assert.Equal(PrjHeader.PrjFileMark, Encoding.ASCII.GetString(bytes, 0, 16).TrimEnd('\0'));
            Assert.True(PrjHeader.CrcCheck(bytes, 0));
            var back = bytes.ToStructure<PrjHeader>();
            Assert.Equal(2, back.Start_Select);
            Assert.Equal(5000, back.UsedSize);
            Assert.Equal(512, back.RecordAddress[0]);
            // Record addresses left unset read back as -1.
            Assert.Equal(-1, back.RecordAddress[1]);
            Assert.Equal("/tmp/a.ktdprj", back.PrjFilePath);

            // One flipped bit at byte 40 makes the CRC check fail.
            bytes[40] ^= 1;
            Assert.False(PrjHeader.CrcCheck(bytes, 0));

            // The same header written further into a buffer.
            var buf = new byte[PrjHeader.StructureSize + 100];
            // Writing the header at offset 100 of a larger buffer must give bytes that CrcCheck
            // accepts at that offset.
            header.ToBytes(buf, 100);
            Assert.True(PrjHeader.CrcCheck(buf, 100));
        }

        [Fact]
        public void ArrayFill_FillsCountItemsFromTheStartIndex()
        {
            var array = new int[8];
            // The arguments are value 7, start 3 and count 2, so only indices 3 and 4 change.
            array.Fill(7, 3, 2);
            Assert.Equal(new[] { 0, 0, 0, 7, 7, 0, 0, 0 }, array);
        }
    }
}
