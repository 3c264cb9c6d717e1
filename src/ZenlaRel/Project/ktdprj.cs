/*
 * Manages a project image that packs up to PrjHeader.FileMaxCount file records behind a fixed
 * header section. The image begins with a PrjHeader at offset 0, then file headers from offset
 * Align onward in FileHeader.Align steps, and file data from PrjHeadSectionSize onward, laid end
 * to end. Load validates the marker, the CRCs and the size total before it replaces PrjHead,
 * FileRecords and ProjectData together. The editing methods keep UsedSize equal to the header
 * section plus the file sizes, and they set NeedSave. Save calls ProjectDataUpdate, which rebuilds
 * the image only when NeedSave is set, and then writes it. VerifyThenCreateRecord is the hook that
 * turns each stored file into a record.
 */
using Extensions;
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using Utilities;

namespace ZenlaRel.Project
{
    /// <summary>
    /// kt打包项目
    /// </summary>
    public class ktdprj
    {
        /// <summary>
        /// 8 * 512 = 4096 bytes are reserved for headers; UsedSize starts at this value and file
        /// data begins here.
        /// </summary>
        public const int PrjHeadSectionSize = PrjHeader.FileMaxCount * PrjHeader.Align;
        /// <summary>
        /// Fills the header section's unused bytes when the image is rebuilt.
        /// </summary>
        public const byte DefaultFillByte = 0xFF;
        public const string PrjFileExtension = ".ktdprj";

        /// <summary>
        /// Localized messages set by ReloadStaticText; they stay null until it is called.
        /// </summary>
        public static string info_PrjMarkError { get; private set; }
        public static string info_CrcError { get; private set; }
        public static string info_FileListException { get; private set; }
        public static string info_FileMaxCountReached { get; private set; }
        public static string info_DuplicatedFile { get; private set; }
        public static string info_FileLoaded { get; private set; }
        public static void ReloadStaticText(IGetText iRes)
        {
            info_PrjMarkError = iRes.GetText("ktdprj.PrjMarkError");
            info_CrcError = iRes.GetText("ktdprj.CrcError");
            info_FileListException = iRes.GetText("ktdprj.FileListException");
            info_FileMaxCountReached = iRes.GetText("ktdprj.FileMaxCountReached");
            info_DuplicatedFile = iRes.GetText("ktdprj.DuplicatedFile");
            info_FileLoaded = iRes.GetText("ktdprj.FileLoaded");
        }



        /// <summary>
        /// Load replaces both objects as a pair, and only after the whole file has passed
        /// validation.
        /// </summary>
        protected PrjHeader PrjHead;
        protected List<FileRecord> FileRecords;

        /// <summary>
        /// 已用空间（Byte）
        /// </summary>
        public int UsedSize
        {
            // Stored inside the header, so it is serialized with it. Two files of 1000 and 2000
            // bytes give 4096 + 3000 = 7096.
            get => PrjHead.UsedSize;
            protected set => PrjHead.UsedSize = value;
        }

        /// <summary>
        /// 文件个数
        /// </summary>
        public int FileCount => FileRecords.Count;

        /// <summary>
        /// 使能ATE
        /// </summary>
        public bool InternalATE_Enabled
        {
            get => PrjHead.InternalATE_Enabled;
            protected set => PrjHead.InternalATE_Enabled = value;
        }

        /// <summary>
        /// 启动1待选下载文件
        /// </summary>
        public virtual int Start_Select
        {
            get => PrjHead.Start_Select;
            set
            {
                // Only the upper bound is checked, so with 3 files 3 throws and 2 is accepted;
                // with no files even 0 throws. Negative values pass, and the sbyte cast keeps only
                // the low 8 bits.
                int count = FileCount;
                if (value >= count)
                    throw new ArgumentOutOfRangeException($"{Basic.info_ValueOutOfRange}, Max is {count}.");
                PrjHead.Start_Select = (sbyte)value;
                NeedSave = true;
            }
        }

        /// <summary>
        /// 启动2待选下载文件
        /// </summary>
        public virtual int Start_2_Select
        {
            get => PrjHead.Start_2_Select;
            set
            {
                // Same rule as Start_Select: the value must be below FileCount, and it is stored
                // as an sbyte.
                int count = FileCount;
                if (value >= count)
                    throw new ArgumentOutOfRangeException($"{Basic.info_ValueOutOfRange}, Max is {count}.");
                PrjHead.Start_2_Select = (sbyte)value;
                NeedSave = true;
            }
        }
        /// <summary>
        /// 项目文件路径
        /// </summary>
        public string PrjFilePath
        {
            get => PrjHead.PrjFilePath;
            set
            {
                // The header setter throws for paths longer than 260 characters, in which case
                // NeedSave is not set.
                PrjHead.PrjFilePath = value;
                NeedSave = true;
            }
        }

        /// <summary>
        /// 项目二进制数据
        /// </summary>
        public byte[] ProjectData { get; protected set; }

        /// <summary>
        /// 需要保存到文件
        /// </summary>
        public bool NeedSave { get; protected set; }

        /// <summary>
        /// 容量
        /// </summary>
        public int Capacity { get; protected set; } = 4 * 1024 * 1024;

        public ktdprj(int capacity)
        {
            // The capacity passed in replaces the 4 MiB initializer; every size check compares
            // UsedSize against it.
            this.Capacity = capacity;
            PrjHead = new PrjHeader();
            FileRecords = new List<FileRecord>();
        }

        /// <summary>
        /// 查找指定路径的文件
        /// </summary>
        /// <param name="findPath">查找路径</param>
        /// <returns>-1未找到</returns>
        public int FindFileByPath(string findPath)
        {
            // Exact, case-sensitive comparison; returns the first matching index, or -1.
            return FileRecords.FindIndex(record => record.SourceFilePath == findPath);
        }

        /// <summary>
        /// 替换文件
        /// </summary>
        /// <param name="index"></param>
        /// <param name="record"></param>
        /// <returns></returns>
        public virtual string Replace(int index, FileRecord record)
        {
            // There is no try block, so a bad index throws to the caller here, unlike Swap and
            // Remove.
            FileRecord oldRecord = FileRecords[index];

            // Only the size difference counts. With UsedSize 7096, an old size of 1000 and a new
            // size of 1500, the result is 7596, which is then checked against Capacity.
            int sizeOffset = record.FileSize - oldRecord.FileSize;
            int usedSize = UsedSize + sizeOffset;
            if (usedSize > Capacity)
                return Basic.info_CapacityFull;

            // The replacement inherits the old record's Tag; ClearReferences is not called on the
            // old record.
            record.Tag = oldRecord.Tag;
            FileRecords[index] = record;
            UsedSize = usedSize;
            NeedSave = true;

            return null;
        }
        /// <summary>
        /// 增加插入前的检查
        /// </summary>
        /// <param name="record"></param>
        /// <returns></returns>
        protected string AddInsert_PreCheck(FileRecord record)
        {
            // The file count is checked before capacity, so a full list reports
            // FileMaxCountReached even if the data would also exceed Capacity.
            if (FileRecords.Count >= PrjHeader.FileMaxCount)
            {
                return info_FileMaxCountReached;
            }

            if (UsedSize + record.FileSize > Capacity)
            {
                return Basic.info_CapacityFull;
            }

            return null;
        }

        /// <summary>
        /// 插入文件
        /// </summary>
        /// <param name="record"></param>
        /// <param name="index"></param>
        /// <returns></returns>
        protected string Insert(FileRecord record, int index)
        {
            string result = AddInsert_PreCheck(record);
            if (result != null)
                return result;

            try
            {
                // An index beyond Count throws here and is caught. UsedSize and NeedSave are
                // updated only after the insert succeeds.
                FileRecords.Insert(index, record);
                UsedSize += record.FileSize;
                NeedSave = true;
                return null;
            }
            catch (Exception ex)
            {
                return info_FileListException + ex.ToString();
            }
        }
        /// <summary>
        /// 交换文件次序
        /// </summary>
        /// <param name="index1"></param>
        /// <param name="index2"></param>
        /// <returns></returns>
        public virtual string Swap(int index1, int index2)
        {
            try
            {
                // Swapping leaves UsedSize and the start selections unchanged; the selections keep
                // pointing at positions, not at files.
                FileRecord record = FileRecords[index1];
                FileRecords[index1] = FileRecords[index2];
                FileRecords[index2] = record;
                NeedSave = true;
                return null;
            }
            catch (Exception ex)
            {
                return info_FileListException + ex.ToString();
            }
        }

        /// <summary>
        /// 移除文件
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        public virtual string Remove(int index)
        {
            try
            {
                FileRecord record = FileRecords[index];
                // The record's references are cleared before removal, but its FileSize survives,
                // so the subtraction below still works. Start selections are not adjusted.
                record.ClearReferences();
                UsedSize -= record.FileSize;
                FileRecords.RemoveAt(index);
                NeedSave = true;
                return null;
            }
            catch (Exception ex)
            {
                return info_FileListException + ex.ToString();
            }
        }

        /// <summary>
        ///  向工程文件中添加文件后进行验证并创建记录，
        ///  如果成功返回null 文件记录将被创建与header，data中
        ///  否则返回一个不为null的说明字符串
        ///  默认提供的功能中，返回的文件记录总是 为null
        /// </summary>
        /// <param name="header">输入的 文件头</param>
        /// <param name="data">输入的 文件数据</param>
        /// <param name="record">输出的文件记录</param>
        /// <returns></returns>
        protected virtual string VerifyThenCreateRecord(FileHeader header, byte[] data, out FileRecord record)
        {
            // The base hook always fails, so Load rejects any project with at least one file entry
            // and prefixes the message with info_VerifyFailed. A project without files still
            // loads.
            record = null;
            return Basic.info_NotImplemented;
        }

        /// <summary>
        /// 载入
        /// </summary>
        /// <param name="prjFilePath"></param>
        /// <returns></returns>
        public virtual string Load(string prjFilePath)
        {
            try
            {
                FileInfo fileInfo = new FileInfo(prjFilePath);
                string prjFileExtension = PrjFileExtension;
                // The file's extension is lower-cased before it is compared with ".ktdprj".
                if (fileInfo.Extension.ToLower() != prjFileExtension)
                {
                    return string.Format(Basic.info_FileExtError, prjFileExtension);
                }
                byte[] buf = File.ReadAllBytes(prjFilePath);

                // The first 16 bytes must be the ASCII mark, padded with NULs; a file shorter than
                // 16 bytes throws and is reported through the catch.
                if (Encoding.ASCII.GetString(buf, 0, 16).TrimEnd('\0') != PrjHeader.PrjFileMark)
                {
                    return info_PrjMarkError;
                }

                // The stored CRC covers the first StructureSize - 4 bytes of the header and sits
                // in its last 4 bytes.
                if (!PrjHeader.CrcCheck(buf, 0))
                {
                    return info_CrcError;
                }

                // The loaded header replaces PrjHead only with its records, so a failure keeps both
                // as they were.
                PrjHeader newPrjHead = StructureConvertor.ToStructure<PrjHeader>(buf, 0);
                List<FileRecord> newFileList = new List<FileRecord>();
                // The size total starts at the header section size so it can be compared directly
                // with UsedSize.
                int sum = PrjHeadSectionSize;
                foreach (int start_index in newPrjHead.RecordAddress)
                {
                    // Scanning stops at the first slot holding -1 or 0, and any later slots are
                    // ignored; ProjectDataUpdate writes -1 into every unused slot.
                    if (start_index == -1 || start_index == 0) break;

                    // Each file header has its own CRC, which is checked before the structure is
                    // read.
                    if (!FileHeader.CrcCheck(buf, start_index))
                    {
                        return info_CrcError;
                    }

                    FileHeader head = StructureConvertor.ToStructure<FileHeader>(buf, start_index);
                    int fileSize = head.FileSize;
                    byte[] data = new byte[fileSize];
                    // If FileStartAddress or FileSize points outside the buffer, Array.Copy throws
                    // and the catch reports it.
                    Array.Copy(buf, head.FileStartAddress, data, 0, fileSize);

                    // The data CRC must match the one stored in the file header, so damaged file
                    // data is rejected even when its header is intact.
                    if (Basic.CRC32(data) != head.FileCrc32)
                    {
                        return info_CrcError;
                    }

                    FileRecord record;
                    string msg = VerifyThenCreateRecord(head, data, out record);
                    if (msg != null) return Basic.info_VerifyFailed + msg;
                    newFileList.Add(record);
                    // The header's FileSize is added, so the total must match what the editing
                    // methods accumulate.
                    sum += fileSize;
                }

                // The stored UsedSize must equal 4096 plus the file sizes; for 1000 and 2000 bytes
                // that is 7096, and any other value rejects the project.
                if (newPrjHead.UsedSize != sum)
                {
                    return Basic.info_FileInvalid;
                }
                // This is the only point where state changes on success. Every earlier return
                // leaves the previous project untouched.
                PrjHead = newPrjHead;
                FileRecords = newFileList;
                ProjectData = buf;
                return null;
            }
            catch (Exception ex)
            {
                // An exception clears ProjectData but keeps the previous header and record list.
                ProjectData = null;
                return ex.ToString();
            }
            finally
            {
                // The finally block runs on every path, including failed loads, so NeedSave is
                // always false afterwards.
                NeedSave = false;
            }
        }

        protected string ProjectDataUpdate()
        {
            // When nothing has changed, the existing ProjectData (from Load or the last rebuild)
            // is reused as it is.
            if (!NeedSave) return null;
            foreach (var record in FileRecords)
            {
                // Any invalid or dataless record aborts the rebuild before a buffer is allocated,
                // naming that record.
                if (!record.Valid || record.Data == null)
                    return string.Format("{0} {1}.", Basic.info_FileInvalid, record.DisplayName);
            }

            try
            {
                // The buffer is sized from UsedSize, which is built from FileSize, while the copy
                // below uses Data.Length. The two must agree, or the copy throws and the catch
                // reports it.
                byte[] buf = new byte[UsedSize];
                // Only the header section is pre-filled; the copies below cover the data region
                // completely.
                buf.Fill(DefaultFillByte, 0, PrjHeadSectionSize);

                int startAddress = PrjHeadSectionSize;
                // Each record is copied into this plain FileHeader, so ToBytes runs on a
                // FileHeader instance rather than on the record.
                FileHeader virtualHeader = new FileHeader();
                FileRecord record;
                int fileSize;
                // Offset 0 holds the project header, so the first file header goes at Align (512).
                int headerIndex = PrjHeader.Align;

                int count;
                int i = 0;
                for (count = FileRecords.Count; i < count; i++)
                {
                    record = FileRecords[i];
                    // The data offset is written back into the record before its header is
                    // serialized. For files of 1000 and 1500 bytes, the offsets are 4096 and 5096.
                    record.FileStartAddress = startAddress;

                    FileHeader.Copy(record, virtualHeader);
                    virtualHeader.ToBytes(buf, headerIndex);

                    // Load later reads this slot to find the file header.
                    PrjHead.RecordAddress[i] = headerIndex;
                    headerIndex += FileHeader.Align;

                    fileSize = record.Data.Length;
                    Array.Copy(record.Data, 0, buf, startAddress, fileSize);
                    startAddress += fileSize;
                }
                // Unused slots are set to -1 so Load stops scanning at the first of them.
                for (; i < PrjHeader.FileMaxCount; i++)
                {
                    PrjHead.RecordAddress[i] = -1;
                }
                // The project header is serialized last because RecordAddress is filled in the
                // loop; ToBytes also stores the header CRC.
                PrjHead.ToBytes(buf, 0);

                ProjectData = buf;

                return null;
            }
            catch (Exception ex)
            {
                // On failure ProjectData becomes null while NeedSave stays true, so the next Save
                // attempts the rebuild again.
                ProjectData = null;
                return ex.ToString();
            }
        }

        /// <summary>
        /// 保存到指定文件中
        /// </summary>
        /// <returns></returns>
        public string Save()
        {
            // Uses the stored project path; a null or empty path yields info_ParaNull.
            return Save(PrjFilePath);
        }
        public virtual string Save(string prjPath)
        {
            if (string.IsNullOrEmpty(prjPath))
                return Basic.info_ParaNull;

            string prjFileExtension = PrjFileExtension;
            // Path.GetExtension keeps the leading dot, matching ".ktdprj".
            if (Path.GetExtension(prjPath).ToLower() != prjFileExtension)
            {
                return string.Format(Basic.info_FileExtError, prjFileExtension);
            }

            // The image is rebuilt only when NeedSave is set.
            string msg = ProjectDataUpdate();
            if (msg != null) return msg;

            try
            {
                File.WriteAllBytes(prjPath, ProjectData);
                // NeedSave is cleared only after the write succeeds; a failed write leaves it set.
                NeedSave = false;
                return null;
            }
            catch (Exception ex)
            {
                return ex.ToString();
            }
        }

        public virtual void Clear()
        {
            // The PrjFilePath setter sets NeedSave, which is reset at the end of this method.
            PrjFilePath = null;
            PrjHead.Start_Select = -1;
            PrjHead.Start_2_Select = -1;
            // The records are dropped without ClearReferences. RecordAddress is not reset here;
            // the next rebuild rewrites it.
            FileRecords.Clear();
            UsedSize = PrjHeadSectionSize;
            ProjectData = null;
            NeedSave = false;
        }
    }
}
