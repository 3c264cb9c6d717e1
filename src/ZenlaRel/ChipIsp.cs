using System;
using System.Collections.Generic;
using System.Text;
using Utilities;
using ZenlaRel.Chips;
using ZenlaRel.Project;
using ZenlaRel.Protocol;

namespace ZenlaRel
{
    /// <summary>
    /// Programs a chip over a serial port through the UartIsp of the loaded record's chip family.
    /// Operations return null once started, or an error text; the outcome arrives through Report,
    /// raised on a worker thread.
    /// </summary>
    public class ChipIsp
    {
        /// <summary>
        /// Bytes read by FileIdentify: mark, part number, size and the encryption marker at 96.
        /// </summary>
        public const int FileHeadSize = 100;

        /// <summary>
        /// Indexed by IspList.
        /// </summary>
        public static ChipProfile[] ChipProfiles { get; } = { null, KT021xB.Profile, KT021xS.Profile, KT021xLC.Profile, KT120xB.Profile };

        public static List<ValueString<int>> GenericBaudrateList { get; } = new List<ValueString<int>> { Basic.BaudrateText_3M, Basic.BaudrateText_2p25M, Basic.BaudrateText_1p5M, Basic.BaudrateText_921600, Basic.BaudrateText_576000, Basic.BaudrateText_256000, Basic.BaudrateText_115200, Basic.BaudrateText_57600 };

        /// <summary>
        /// Returns null when a chip family recognises the image (its index in ispIndex), otherwise
        /// the error text.
        /// </summary>
        public static string FileIdentify(byte[] data, out IspList ispIndex, out char[] partNumber, out bool encrypted)
        {
            ispIndex = IspList.Unknown;
            partNumber = null;
            encrypted = false;
            if (data == null || data.Length < FileHeadSize)
            {
                return Basic.info_FileInvalid;
            }
            string fileMark = Encoding.ASCII.GetString(data, 0, 16);
            partNumber = Encoding.ASCII.GetChars(data, 16, 8);
            for (int i = 0; i < ChipProfiles.Length; i++)
            {
                var profile = ChipProfiles[i];
                if (profile != null && profile.FileIdentify(data, fileMark, partNumber, out encrypted))
                {
                    ispIndex = (IspList)i;
                    return null;
                }
            }
            return Basic.info_FileInvalid;
        }

        public static ChipProfile GetChipProfile(IspList ispIndex)
        {
            int index = (byte)ispIndex;
            return index < ChipProfiles.Length ? ChipProfiles[index] : null;
        }

        public event Action<ProtocolReport, string> Report;
        public event Action<int> Progress;
        public event Action<int> ProgressSet;
        /// <summary>
        /// Raised before a boot restore starts: the chip must be powered up again to meet the ROM.
        /// </summary>
        public event Action BootRestoreHintBox;

        private FileRecord _Record;
        private UartIsp _Isp;
        /// <summary>
        /// Why the loaded record cannot be programmed; null when it can.
        /// </summary>
        private string _LoadError = Basic.info_FileInvalid;

        private void OnIspReport(ProtocolReport type, string info) => Report?.Invoke(type, info);
        private void OnIspProgress(int value) => Progress?.Invoke(value);
        private void OnIspProgressSet(int maxValue) => ProgressSet?.Invoke(maxValue);

        public void ReloadText(IGetText iRes)
        {
            foreach (var profile in ChipProfiles)
            {
                profile?.UartIsp?.ReloadText(iRes);
            }
        }

        /// <summary>
        /// Takes the chip, data and link settings of a record; returns null or the error text.
        /// </summary>
        public string LoadRecord(FileRecord record)
        {
            if (_Isp != null)
            {
                _Isp.Report -= OnIspReport;
                _Isp.Progress -= OnIspProgress;
                _Isp.ProgressSet -= OnIspProgressSet;
            }
            _Record = record;
            _Isp = record.ChipProfile?.UartIsp;
            _LoadError = record.ChipProfile == null ? Basic.info_FileInvalid : _Isp == null ? Basic.info_NotImplemented : null;
            if (_LoadError != null)
            {
                return _LoadError;
            }
            _Isp.Report += OnIspReport;
            _Isp.Progress += OnIspProgress;
            _Isp.ProgressSet += OnIspProgressSet;
            _Isp.PartNumber = record.PartNumberString;
            _Isp.Baudrate = record.Baudrate;
            _Isp.ShakehandTimeout = record.ShakehandTime;
            _Isp.HalfDuplex = record.HalfDuplex;
            _Isp.MassErase = record.MassErase;
            _Isp.RstOnFinish = record.AutoReset;
            return null;
        }

        private string Start(DeviceProperties port, UartIspType ispType, byte[] data, BootMode bootMode)
        {
            if (_LoadError != null)
            {
                return _LoadError;
            }
            if (port == null)
            {
                return Basic.info_ParaNull;
            }
            if (_Isp is UartIspBoot boot)
            {
                boot.BootMode = bootMode;
            }
            return _Isp.Start(port.PortName, ispType, data);
        }

        public string Burn(DeviceProperties port)
        {
            return _LoadError ?? Start(port, UartIspType.Program, _Record.FinalData, BootMode.Normal);
        }

        public string Erase(DeviceProperties port, bool autoReset, int shakehandTime)
        {
            if (_LoadError == null)
            {
                _Isp.RstOnFinish = autoReset;
                _Isp.ShakehandTimeout = shakehandTime;
            }
            return Start(port, UartIspType.Erase, null, BootMode.Normal);
        }

        public string ReadChipInfo(DeviceProperties port)
        {
            return Start(port, UartIspType.ReadInfo, null, BootMode.Normal);
        }

        /// <summary>
        /// Writes bootData, or the family's own boot loader when it is null, at address 0 through
        /// the ROM.
        /// </summary>
        public string BootRestore(DeviceProperties port, byte[] bootData)
        {
            var boot = _Isp as UartIspBoot;
            bootData = bootData ?? boot?.BootFile;
            if (bootData == null)
            {
                return Basic.info_NotImplemented;
            }
            BootRestoreHintBox?.Invoke();
            return Start(port, UartIspType.BootRestore, (byte[])bootData.Clone(), BootMode.ForceRom);
        }

        public void Abort()
        {
            _Isp?.Abort();
        }

        /// <summary>
        /// Blocks until the operation ends; true when it succeeded.
        /// </summary>
        public bool WaitForExit()
        {
            return _Isp != null && _Isp.WaitForExit();
        }
    }
}
