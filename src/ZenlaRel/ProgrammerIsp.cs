using System;
using System.Linq;
using Extensions;
using Utilities;
using ZenlaRel.Project;
using ZenlaRel.Protocol;

namespace ZenlaRel
{
    /// <summary>
    /// Talks to the stand-alone programmer, which stores a .ktdprj project image from address 0 and
    /// answers the same ISP protocol as a chip, with the read command 'g' besides.
    /// </summary>
    public class ProgrammerIsp
    {
        /// <summary>
        /// USB vendor and product id of the programmer, as they stand in its PnP device id.
        /// </summary>
        public const string UsbId = "VID_1A86&PID_55D4";
        public const string PartNumber = "KTPROG01";
        /// <summary>
        /// The programmer is powered by its USB port, so it answers the handshake at once.
        /// </summary>
        public const int ShakehandTime = 2000;

        public static string info_ReadFailed { get; private set; }
        public static string info_ReadCrcError { get; private set; }

        public static void ReloadStaticText(IGetText iRes)
        {
            info_ReadFailed = iRes.GetText("ProgrammerIsp.ReadFailed");
            info_ReadCrcError = iRes.GetText("ProgrammerIsp.ReadCrcError");
        }

        public static bool IsProgrammer(string pnpDeviceId)
        {
            return pnpDeviceId != null && pnpDeviceId.ToUpperInvariant().Contains(UsbId);
        }

        public event Action<ProtocolReport, string> Report;
        public event Action<int> Progress;
        public event Action<int> ProgressSet;

        private readonly ProgrammerUart _Uart = new ProgrammerUart();
        private byte[] _ProjectData;
        /// <summary>
        /// While the project header is read, the session's reports are kept back: the read is a
        /// query, its outcome the result of ReadProjectInfo.
        /// </summary>
        private volatile bool _Reading;
        private string _ReadError;

        public ProgrammerIsp()
        {
            _Uart.Report += OnUartReport;
            _Uart.Progress += value => { if (!_Reading) Progress?.Invoke(value); };
            _Uart.ProgressSet += value => { if (!_Reading) ProgressSet?.Invoke(value); };
        }

        private void OnUartReport(ProtocolReport type, string info)
        {
            if (!_Reading)
            {
                Report?.Invoke(type, info);
            }
            else if (type != ProtocolReport.Success && type != ProtocolReport.Stopped && type != ProtocolReport.ID && type != ProtocolReport.Info)
            {
                _ReadError = info;
            }
        }

        /// <summary>
        /// The kind of the last operation.
        /// </summary>
        public UartIspType IspType => _Uart.IspType;

        public void ReloadText(IGetText iRes)
        {
            _Uart.ReloadText(iRes);
        }

        /// <summary>
        /// Reads the project header section of the programmer on the port of that name (as the port
        /// list shows it); blocks until done.
        /// </summary>
        public bool ReadProjectInfo(string comName, out byte[] projectData)
        {
            projectData = null;
            var port = SerialPortMonitor.GetPortProperties(comName);
            if (port == null)
            {
                return false;
            }
            _Reading = true;
            _ReadError = null;
            string error = Start(port, UartIspType.ReadInfo, null);
            bool succeeded = error == null && _Uart.WaitForExit();
            _Reading = false;
            if (!succeeded)
            {
                Report?.Invoke(ProtocolReport.Info, info_ReadFailed + (error ?? _ReadError));
                return false;
            }
            projectData = _Uart.ReadData;
            return true;
        }

        /// <summary>
        /// Takes the saved project image that Burn downloads.
        /// </summary>
        public bool LoadFile(byte[] projectData)
        {
            _ProjectData = projectData;
            return projectData != null && projectData.Length >= ktdprj.PrjHeadSectionSize;
        }

        private string Start(DeviceProperties port, UartIspType ispType, byte[] data)
        {
            if (port == null)
            {
                return Basic.info_ParaNull;
            }
            _Uart.ShakehandTimeout = ShakehandTime;
            return _Uart.Start(port.PortName, ispType, data);
        }

        public string Burn(DeviceProperties port)
        {
            return _ProjectData == null ? Basic.info_DataNull : Start(port, UartIspType.Program, _ProjectData);
        }

        public string Erase(DeviceProperties port)
        {
            return Start(port, UartIspType.Erase, null);
        }

        public void Abort()
        {
            _Uart.Abort();
        }

        /// <summary>
        /// The session with the programmer: no run parameters, its storage written from 0; reading
        /// the project sends 'g' for the header section after the ID.
        /// </summary>
        private class ProgrammerUart : UartIsp
        {
            private readonly byte[] ReadBuffer = new byte[ktdprj.PrjHeadSectionSize + 4];
            private readonly ProtocolState WaitRead;

            public byte[] ReadData { get; private set; }

            public ProgrammerUart() : base(null)
            {
                PartNumber = ProgrammerIsp.PartNumber;
                WaitRead = new ProtocolState(WaitRead_Handler, 2000);
            }

            protected override void InternalResetText(IGetText iRes)
            {
                base.InternalResetText(iRes);
                if (iRes != null)
                {
                    WaitRead.TimeOutInfo = iRes.GetText("ProgrammerIsp.WaitRead");
                }
            }

            protected override ChipID ChipID_Resolve(byte[] ID13Bytes)
            {
                return ChipID.CreateNew(ID13Bytes, true, false);
            }

            protected override string ChipID_Check(ChipID chipID)
            {
                return Internal_ChipID_Check(chipID, ProgrammerIsp.PartNumber, null);
            }

            protected override void WaitID_Handler(byte data)
            {
                if (IspType != UartIspType.ReadInfo)
                {
                    base.WaitID_Handler(data);
                    return;
                }
                if (WaitID_Receive(data) && WaitID_Resolve() && WaitID_ReportCheck())
                {
                    CurrentState = WaitRead;
                    SendBytesReq(ProtocolBase.ReadPkt(0, ktdprj.PrjHeadSectionSize));
                }
            }

            /// <summary>
            /// The reply is the bytes asked for, then their CRC32.
            /// </summary>
            private void WaitRead_Handler(byte data)
            {
                ReadBuffer[RxCounter++] = data;
                if (RxCounter < ReadBuffer.Length)
                {
                    return;
                }
                MainTimer.Stop();
                int length = ReadBuffer.Length - 4;
                if (Basic.CRC32(ReadBuffer, 0, length) != BitConverter.ToUInt32(ReadBuffer, length))
                {
                    OnError(ProtocolReport.CheckError, info_ReadCrcError);
                    return;
                }
                ReadData = ReadBuffer.Take(length).ToArray();
                OnProtocolFinish();
            }
        }
    }
}
