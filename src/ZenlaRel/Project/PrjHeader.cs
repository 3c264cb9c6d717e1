using System;
using System.Runtime.InteropServices;
using Extensions;
using Utilities;

namespace ZenlaRel.Project
{
    /// <summary>
    /// 项目文件头
    /// FileMark标记 : TalteZaPrjMrk
    /// PrjHead  4096（8*512）位置 存储为绝对位置
    /// FileData 从4096开始
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Sequential, Pack = 4)]
    public class PrjHeader
    {
        /// <summary>
        /// 项目文件标识
        /// </summary>
        public const string PrjFileMark = "TalteZaPrjMrk";
        /// <summary>
        /// 默认大型版本索引
        /// </summary>
        public const int DefaultMajorVersion = 1;
        /// <summary>
        /// 默认小版本索引
        /// </summary>
        public const int DefaultMinorVersion = 1;
        /// <summary>
        /// 返回紧凑结构体的时候 " 文件头"  " 文件数据" 对齐方式 8*512 = 4096 ，其中有部分没使用
        /// </summary>
        public const int Align = 512;
        /// <summary>
        ///  最大支持的文件数
        /// </summary>
        public const int FileMaxCount = 8;

        /// <summary>
        /// Crc校验使用的尾随字节数 
        /// </summary>
        protected const int CrcTailSize = sizeof(UInt32);

        /// <summary>
        /// 回复版本时使用的文件标识
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
        private char[] FileMark = DefaultFileMark;
        /// <summary>
        /// 大型版本索引
        /// </summary>
        public int MajorVersion = DefaultMajorVersion;
        /// <summary>
        /// 小版本索引（功能添加后变化，如Bug修复）
        /// </summary>
        public int MinorVersion = DefaultMinorVersion;
        /// <summary>
        /// Fixed marker in the binary layout; its position shifts everything after it, so it must
        /// stay where it is.
        /// </summary>
        private uint SizeMark = 0x657A6953;//"SizE"
        /// <summary>
        /// 工程文件头的CRC校验码
        /// </summary>
        public UInt32 HeadCrc32 { get; protected set; } = 0;


        /// <summary>
        /// 已使用大小，用于校验
        /// </summary>
        public int UsedSize = ktdprj.PrjHeadSectionSize;
        /// <summary>
        /// bit0-2为当前工程启动选用的文件 0xff 未使用
        /// </summary>
        public sbyte Start_Select = -1;
        /// <summary>
        /// bit3-5为二级启动下载的文件 0xff 未使用
        /// </summary>
        public sbyte Start_2_Select = -1;

        /// <summary>
        /// 保存下载文件记录的开始偏移
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = FileMaxCount)]
        public int[] RecordAddress;

        /// <summary>
        /// 使能ATE
        /// </summary>
        [MarshalAs(UnmanagedType.I1)]
        public bool InternalATE_Enabled;

        /// <summary>
        /// 预留
        /// </summary>
        private byte Reserved0 = 0;


        /// <summary>
        /// 保存于对应芯片的存储空间
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)]
        private string mPrjFilePath;
        /// <summary>
        /// 工程文件路径
        /// </summary>
        public string PrjFilePath
        {
            get => mPrjFilePath;
            set
            {
                int len = string.IsNullOrEmpty(value) ? 0 : value.Length;
                if (len > 260)
                    throw new ArgumentOutOfRangeException(string.Format(Basic.info_StringTooLong, len, 260));
                mPrjFilePath = value;
            }
        }


        public PrjHeader()
        {
            RecordAddress = new int[FileMaxCount];
            // -1 marks an unused slot; Load stops at the first such entry.
            RecordAddress.Fill(-1);
        }

        public int ToBytes(byte[] buf, int start_index)
        {
            int bytesLen = StructureConvertor.ToBytes(this, buf, start_index);
            // The last four bytes of the structure hold the CRC, which covers every byte before
            // them.
            int crcIndex = bytesLen - CrcTailSize;
            uint crc32 = Basic.CRC32(buf, start_index, crcIndex);
            HeadCrc32 = crc32;
            ByteConvertor.GetBytesTo(crc32, buf, start_index + crcIndex);
            return bytesLen;
        }
        public byte[] ToBytes()
        {
            byte[] buf = StructureConvertor.ToBytes(this);
            int crcIndex = buf.Length - CrcTailSize;
            uint crc32 = Basic.CRC32(buf, 0, crcIndex);
            HeadCrc32 = crc32;
            ByteConvertor.GetBytesTo(crc32, buf, crcIndex);
            return buf;
        }

        /// <summary>
        /// 工程文件头CRC校验验证
        /// </summary>
        /// <param name="buf"></param>
        /// <param name="start_index"></param>
        /// <returns></returns>
        public static bool CrcCheck(byte[] buf, int start_index)
        {
            int crcIndex = StructureSize - CrcTailSize;
            uint crc32 = Basic.CRC32(buf, start_index, crcIndex);
            return System.BitConverter.ToUInt32(buf, start_index + crcIndex) == crc32;
        }

        /// <summary>
        /// 保存于对应芯片的存储空间 的结构体大小
        /// </summary>
        public static readonly int StructureSize = Marshal.SizeOf(typeof(PrjHeader));
        /// <summary>
        /// 默认的文件头标识
        /// </summary>
        protected static readonly char[] DefaultFileMark = "TalteZaPrjMrk\0\0\0".ToCharArray();// 16字节
    }
}
