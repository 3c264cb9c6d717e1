/*
 * Holds one loaded firmware file together with its chip settings. It raises ParameterChanged with
 * a flag for each property that actually changes. Setting IspIndex looks up a ChipProfile, which
 * in turn sets the capability flags and can force Xtal24576 without raising an event. LoadFile
 * identifies a file and copies its facts into the properties before it attaches the bytes and
 * marks the record valid. LoadEmpty and ClearFile reset the record through InternalClearFile.
 * FinalData passes Data through unchanged, or has the chip profile transform it when a write key
 * applies.
 */
using Extensions;
using System;
using System.IO;
using Utilities;

namespace ZenlaRel.Project
{
    /// <summary>
    /// 记录文件，相比文件头，该记录包含了许多其他信息
    /// </summary>
    public class FileRecord : FileHeader, IFileRecord
    {
        /// <summary>
        /// Each property has its own bit, so one event can report several changes at once;
        /// LoadEmpty passes PartNumber | FileCrc32, which is 4 | 64 = 68.
        /// </summary>
        [Flags]
        public enum ParameterFlags : uint
        {
            DateTimeString = 1 << 0,
            SourceFilePath = 1 << 1,
            PartNumber = 1 << 2,
            DisplayName = 1 << 3,
            IspIndex = 1 << 4,
            FileSize = 1 << 5,
            FileCrc32 = 1 << 6,
            Beep = 1 << 7,
            Vpp = 1 << 8,
            Xtal24576 = 1 << 9,
            AutoReset = 1 << 10,
            MassErase = 1 << 11,
            HalfDuplex = 1 << 12,
            KT021xPlug = 1 << 13,
            Encrypted = 1 << 14,
            OnlyProgramKey = 1 << 15,
            KeyAction = 1 << 16,
            ShakehandTime = 1 << 17,
            LeftCount = 1 << 18,
            MaxCount = 1 << 19,
            Baudrate = 1 << 20,
            ConfigData = 1 << 21,
        }

        /// <summary>
        /// LoadFile uses this format for DateTimeString, taken from the file's last write time:
        /// 24-hour clock, resolution of one second.
        /// </summary>
        public const string FileTimeFormat = "yyyy/MM/dd HH:mm:ss";

        public event Action<FileRecord, ParameterFlags> ParameterChanged
        {
            add
            {
                // The handler is removed before it is added, so subscribing the same handler twice
                // still leaves one subscription. Removing a handler that is not subscribed does
                // nothing.
                mParameterChanged -= value;
                mParameterChanged += value;
            }
            remove
            {
                mParameterChanged -= value;
            }
        }
        /// <summary>
        /// Backing delegate for ParameterChanged; ClearReferences sets it to null, which drops
        /// every subscriber at once.
        /// </summary>
        private Action<FileRecord, ParameterFlags> mParameterChanged;


        /// <summary>
        /// 记录无效，在文件被删除或未加载时置false，加载时置true
        /// </summary>
        public bool Valid { get; protected set; }

        /// <summary>
        /// 文件数据
        /// </summary>
        public byte[] Data { get; protected set; }

        /// <summary>
        /// 为使用者提供的资源
        /// </summary>
        public virtual object Tag { get; set; }


        /// <summary>
        /// 料号 字符串形式
        /// </summary>
        public string PartNumberString { get; private set; }
        /// <summary>
        /// 料号
        /// </summary>
        public override char[] PartNumber
        {
            get => base.PartNumber;
            set
            {
                // For char[] the == operator compares references, so assigning a new array with
                // the same characters still counts as a change and raises the event.
                if (base.PartNumber == value) return;
                base.PartNumber = value;
                // PartNumberString is rebuilt on each change; LoadFile then copies it into
                // DisplayName.
                PartNumberString = new string(value);
                OnParameterChanged(ParameterFlags.PartNumber);
            }
        }

        public override string DisplayName
        {
            get => base.DisplayName;
            set
            {
                // String == compares content, so assigning an equal string raises no event.
                if (base.DisplayName == value) return;
                base.DisplayName = value;
                OnParameterChanged(ParameterFlags.DisplayName);
            }
        }

        public override int FileSize
        {
            get => base.FileSize;
            protected set
            {
                if (base.FileSize == value) return;
                base.FileSize = value;
                OnParameterChanged(ParameterFlags.FileSize);
            }
        }
        /// <summary>
        /// 波特率
        /// </summary>
        public override int Baudrate
        {
            // Reads and writes the _Baudrate field directly rather than going through the base
            // property, then raises Baudrate on a change.
            get => _Baudrate;
            set
            {
                if (_Baudrate == value) return;
                _Baudrate = value;
                OnParameterChanged(ParameterFlags.Baudrate);
            }
        }
        public override int LeftCount
        {
            get => base.LeftCount;
            protected set
            {
                if (base.LeftCount == value) return;
                base.LeftCount = value;
                OnParameterChanged(ParameterFlags.LeftCount);
            }
        }

        public override int MaxCount
        {
            get => base.MaxCount;
            set
            {
                if (base.MaxCount == value) return;
                base.MaxCount = value;
                OnParameterChanged(ParameterFlags.MaxCount);
            }
        }

        public override uint FileCrc32
        {
            get => base.FileCrc32;
            protected set
            {
                if (base.FileCrc32 == value) return;
                base.FileCrc32 = value;
                OnParameterChanged(ParameterFlags.FileCrc32);
            }
        }
        /// <summary>
        /// Beep
        /// </summary>
        public override bool Beep
        {
            get => base.Beep;
            set
            {
                if (base.Beep == value) return;
                base.Beep = value;
                OnParameterChanged(ParameterFlags.Beep);
            }
        }

        /// <summary>
        /// Vpp电压
        /// </summary>
        public override VppCtrl Vpp
        {
            get => base.Vpp;
            set
            {
                if (base.Vpp == value) return;
                base.Vpp = value;
                OnParameterChanged(ParameterFlags.Vpp);
            }
        }
        /// <summary>
        /// 复位后PLLCLK=24.576M
        /// </summary>
        public override bool Xtal24576
        {
            get => base.Xtal24576;
            set
            {
                if (base.Xtal24576 == value) return;
                base.Xtal24576 = value;
                OnParameterChanged(ParameterFlags.Xtal24576);
            }
        }
        public override bool AutoReset
        {
            get => base.AutoReset;
            set
            {
                if (base.AutoReset == value) return;
                base.AutoReset = value;
                OnParameterChanged(ParameterFlags.AutoReset);
            }
        }
        public override bool MassErase
        {
            get => base.MassErase;
            set
            {
                if (base.MassErase == value) return;
                base.MassErase = value;
                OnParameterChanged(ParameterFlags.MassErase);
            }
        }
        /// <summary>
        /// 握手时间
        /// </summary>
        public override int ShakehandTime
        {
            get => base.ShakehandTime;
            set
            {
                if (base.ShakehandTime == value) return;
                base.ShakehandTime = value;
                OnParameterChanged(ParameterFlags.ShakehandTime);
            }
        }
        public override bool HalfDuplex
        {
            get => base.HalfDuplex;
            set
            {
                if (base.HalfDuplex == value) return;
                base.HalfDuplex = value;
                OnParameterChanged(ParameterFlags.HalfDuplex);
            }
        }
        public override bool KT021xPlug
        {
            get => base.KT021xPlug;
            set
            {
                // When the chip lacks support the value is forced to false before it is compared.
                if (!KT021xPlugSupported)
                    value = false;
                // The early return means HalfDuplex and ShakehandTime below are only touched when
                // the flag really flips. One change can therefore raise up to three events:
                // KT021xPlug, HalfDuplex and ShakehandTime.
                if (base.KT021xPlug == value) return;
                base.KT021xPlug = value;

                OnParameterChanged(ParameterFlags.KT021xPlug);

                // 设置了KT021xPlug, 则HalfDuplex也置位
                HalfDuplex = value;
                // Enabling sets the handshake time to 500. Disabling restores
                // DefaultShakehandTime, so any earlier custom value is overwritten either way.
                ShakehandTime = value ? 500 : DefaultShakehandTime;
            }
        }
        public override bool Encrypted
        {
            get => base.Encrypted;
            set
            {
                if (base.Encrypted == value) return;
                base.Encrypted = value;
                OnParameterChanged(ParameterFlags.Encrypted);
            }
        }
        public override bool OnlyProgramKey
        {
            get => base.OnlyProgramKey;
            set
            {
                if (base.OnlyProgramKey == value) return;
                base.OnlyProgramKey = value;
                OnParameterChanged(ParameterFlags.OnlyProgramKey);
            }
        }
        /// <summary>
        /// Key 的动作
        /// </summary>
        public override KeyAction KeyAction
        {
            get => base.KeyAction;
            set
            {
                if (base.KeyAction == value) return;
                base.KeyAction = value;
                OnParameterChanged(ParameterFlags.KeyAction);
            }
        }

        /// <summary>
        /// 芯片是否支持更改 内部时钟属性
        /// </summary>
        public bool XtalChangeSupport { get; private set; }
        /// <summary>
        /// 芯片是否支持KT021xPlug
        /// </summary>
        public bool KT021xPlugSupported { get; private set; }
        /// <summary>
        /// 芯片是否支持加密操作的
        /// </summary>
        public bool EncryptSupported { get; private set; }
        /// <summary>
        /// 芯片是否支持boot升级操作
        /// </summary>
        public bool BootSupported { get; private set; }

        /// <summary>
        /// 型号索引
        /// </summary>
        public override IspList IspIndex
        {
            get => base.IspIndex;
            protected set
            {
                // This setter has no equality check and raises no event. Every assignment looks
                // the chip profile up again, and the byte value of the enum indexes
                // ChipIsp.ChipProfiles.
                base.IspIndex = value;
                // Unknown maps to a null profile, which sets every capability flag to false.
                ChipProfile = (value == IspList.Unknown) ? null : ChipIsp.ChipProfiles[(byte)value];
            }
        }

        /// <summary>
        /// 芯片描述
        /// </summary>
        public ChipProfile ChipProfile
        {
            get { return _ChipProfile; }
            private set
            {
                _ChipProfile = value;
                // With a null profile, each capability below becomes false.
                bool isNull = value == null;
                XtalChangeSupport = (!isNull) ? value.XtalChangeSupport : false;
                // When the chip does not allow changing the clock, Xtal24576 is forced to the
                // profile default (false for a null profile). It goes through the base setter, so
                // no Xtal24576 event is raised.
                if (!XtalChangeSupport)
                    base.Xtal24576 = (!isNull) ? value.DefaultXtal24576 : false;
                // Only the support flag is updated here; the current KT021xPlug value is left as
                // it is, and only later assignments through its setter are forced to false.
                KT021xPlugSupported = (!isNull) ? value.KT021xPlugSupported : false;

                EncryptSupported = (!isNull) ? value.EncryptSupport : false;
                BootSupported = (!isNull) ? value.BootSupport : false;
            }
        }
        private ChipProfile _ChipProfile;

        /// <summary>
        /// 返回最终的待下载的数据，可能是加密过的
        /// </summary>
        public byte[] FinalData
        {
            get
            {
                uint key = Key;
                // Data goes out through NullableClone when any of these hold: KeyAction is not
                // Write, Key equals 0 or uint.MaxValue, or the file is already Encrypted. Only a
                // Write action with any other key on an unencrypted file reaches
                // ChipProfile.GetFinalData.
                if (KeyAction != KeyAction.Write || key == 0 || key == uint.MaxValue || Encrypted)
                    return Data.NullableClone();
                else
                    return ChipProfile.GetFinalData(Data, Key);
            }
        }

        /// <summary>
        /// Leaves Valid false and Data null until LoadFile or LoadEmpty is called.
        /// </summary>
        public FileRecord() { }
        /// <summary>
        /// 创建一个包含文件数据的记录
        /// </summary>
        /// <param name="header"></param>
        /// <param name="data"></param>
        public FileRecord(FileHeader header, byte[] data)
        {
            // The header values come from LoadFrom and Data is attached as given; this constructor
            // does not set Valid.
            LoadFrom(header);
            Data = data;
        }

        /// <summary>
        /// 载入文件
        /// </summary>
        /// <param name="filePath">文件路径</param>
        /// <returns></returns>
        public virtual string LoadFile(string filePath)
        {
            try
            {
                FileInfo fileInfo = new FileInfo(filePath);
                string fileExtension = FileExtension;
                // The file's extension is lower-cased before the comparison. Failures come back as
                // message strings and success as null; this check and FileIdentify run before any
                // property changes, so a rejected file leaves the record as it was.
                if (fileInfo.Extension.ToLower() != fileExtension)
                {
                    return string.Format(Basic.info_FileExtError, fileExtension);
                }
                byte[] buf = File.ReadAllBytes(filePath);
                // FileIdentify returns null on success and a message otherwise, filling the chip
                // index, part number and encryption flag through out parameters.
                string msg = ChipIsp.FileIdentify(buf, out IspList ispIndex, out char[] pn, out bool encrypt);
                if (msg != null)
                    return msg;

                // IspIndex is assigned first so ChipProfile and the capability flags are in place
                // before the other properties change. PartNumber must precede DisplayName, because
                // DisplayName is taken from PartNumberString.
                IspIndex = ispIndex;
                Encrypted = encrypt;
                PartNumber = pn;
                DisplayName = PartNumberString;
                DateTimeString = fileInfo.LastWriteTime.ToString(FileTimeFormat);
                // The file length is cast to int, matching the int FileSize that ktdprj adds into
                // UsedSize.
                FileSize = (int)(fileInfo.Length);
                FileCrc32 = Basic.CRC32(buf);
                SourceFilePath = fileInfo.FullName;

                // Valid becomes true only after every assignment above has succeeded. An exception
                // partway through leaves the earlier properties updated but Valid unchanged.
                Data = buf;
                Valid = true;
                return null;
            }
            catch (Exception ex)
            {
                // The full exception text is appended to the localized prefix and returned instead
                // of being thrown.
                return Basic.info_FileException + ex.ToString();
            }
        }

        /// <summary>
        /// 加载一个空的文件
        /// </summary>
        /// <param name="ispIndex"></param>
        public virtual void LoadEmpty(IspList ispIndex)
        {
            // An unknown index, or one without a chip profile, falls back to ClearFile, which
            // leaves the record invalid.
            if (ispIndex == IspList.Unknown || ChipIsp.GetChipProfile(ispIndex) == null)
            {
                ClearFile();
                return;
            }

            IspIndex = ispIndex;
            ChipProfile chipProfile = ChipProfile;
            // The part number is always 8 characters. PN_Filter fills the start and the rest stays
            // '\0'; a 5-character filter, for example, leaves positions 5 to 7 as NUL. A filter
            // longer than 8 characters makes Array.Copy throw.
            char[] pn = new char[8];
            char[] filter = chipProfile.PN_Filter.ToCharArray();
            Array.Copy(filter, pn, filter.Length);
            PartNumber = pn;
            // With a known index, InternalClearFile marks the record valid, sets OnlyProgramKey,
            // names it "EmptyFile" and leaves Data null.
            InternalClearFile(ispIndex);
            // Raised explicitly because the setters stay silent when a value is unchanged. For
            // example, FileCrc32 may already be 0 before it is cleared.
            OnParameterChanged(ParameterFlags.PartNumber | ParameterFlags.FileCrc32);
        }

        public virtual void ClearFile()
        {
            // Sets ChipProfile to null and clears every capability flag before the generic reset,
            // which then leaves Valid false and DisplayName null.
            IspIndex = IspList.Unknown;
            PartNumber = DefaultPartNumber;
            InternalClearFile(IspList.Unknown);
        }

        /// <summary>
        /// 文件清除办法
        /// </summary>
        /// <param name="ispIndex"></param>
        private void InternalClearFile(IspList ispIndex)
        {
            // isEmpty is true for any known chip index. That is the empty-file case from
            // LoadEmpty, as opposed to the full clear from ClearFile.
            bool isEmpty = ispIndex != IspList.Unknown;
            OnlyProgramKey = isEmpty;
            DisplayName = isEmpty ? "EmptyFile" : null;
            // Assigning IspIndex again repeats the chip profile lookup, which has no effect when
            // the value is unchanged.
            IspIndex = ispIndex;
            DateTimeString = null;
            Encrypted = false;
            FileSize = 0;
            FileCrc32 = 0;
            SourceFilePath = null;
            Data = null;
            Valid = isEmpty;
        }

        /// <summary>
        ///  导出文件
        /// </summary>
        /// <param name="filePath"></param>
        /// <returns>null成功 其余代表错误原因</returns>
        public virtual string ExportFile(string filePath)
        {
            // Data is checked before Valid, so a record that lacks data reports info_DataNull even
            // if it is also invalid. The raw Data is written, not FinalData.
            if (Data == null)
                return Basic.info_DataNull;
            if (!Valid)
                return Basic.info_FileInvalid;

            try
            {
                File.WriteAllBytes(filePath, Data);
                return null;
            }
            catch (Exception ex)
            {
                return Basic.info_FileException + ex.ToString();
            }
        }

        /// <summary>
        /// 清除外部引用
        /// </summary>
        public void ClearReferences()
        {
            // ktdprj.Remove calls this before dropping a record. FileSize is left intact, so the
            // caller can still subtract it from UsedSize afterwards.
            mParameterChanged = null;
            Data = null;
            Tag = null;
        }
        protected virtual void OnParameterChanged(ParameterFlags flags)
        {
            // Handlers run synchronously inside the setter that triggered them, after the new
            // value has been stored.
            if (mParameterChanged == null) return;
            mParameterChanged(this, flags);
        }
    }
}
