using System;
using System.Collections.Generic;
using System.Text;
using Utilities;

namespace ZenlaRel.Protocol
{
    /// <summary>
    /// A download session over a serial port: the handshake runs at 57600 and is sent every 100 ms
    /// until the chip answers, then Protocol's state machine takes over.
    /// </summary>
    public abstract class UartIsp : Protocol
    {
        /// <summary>
        /// Where a chip with a boot loader keeps the application.
        /// </summary>
        public const int AppOffset = 0x8000;
        /// <summary>
        /// Bytes of an image that stay readable when it is encrypted: mark, part number, size.
        /// </summary>
        public const int PlainHeadSize = 32;

        /// <summary>
        /// The family's boot loader mark without its version digit; null when it has none.
        /// </summary>
        protected readonly string _BootMark;

        protected UartIsp(string bootMark)
        {
            _BootMark = bootMark;
        }

        public UartIspType IspType { get; private set; }
        /// <summary>
        /// Part number of the record to program.
        /// </summary>
        public string PartNumber { get; internal set; }
        /// <summary>
        /// What is written; null for an erase or a read.
        /// </summary>
        public byte[] FinalData { get; private set; }
        public bool MassErase { get; set; }
        public int Baudrate { get { return Para.Baudrate; } set { Para.Baudrate = value; } }

        /// <summary>
        /// The mark matches, or the image is a boot loader of the same family: the first 9 chars
        /// of the chip mark followed by "boot_v", as a merged image starts.
        /// </summary>
        protected static bool ChipStringMatch(string fileMark, char[] pn, string chipMark, string pnFilter)
        {
            if (!Basic.FilterMatch(new string(pn), pnFilter))
            {
                return false;
            }
            return fileMark == chipMark || fileMark.StartsWith(chipMark.Substring(0, 9) + "boot_v");
        }

        /// <summary>
        /// An encrypted copy; the readable head keeps the image identifiable.
        /// </summary>
        protected static byte[] Default_FileEncrypt(byte[] data, uint key)
        {
            var result = (byte[])data.Clone();
            KtEncryption.Apply(result, PlainHeadSize, key);
            return result;
        }

        /// <summary>
        /// Capacity and part number: programming needs the filter itself or the record's part
        /// number, the other operations any part number that the filter matches.
        /// </summary>
        protected string Internal_ChipID_Check(ChipID chipID, string pnFilter, Func<ChipID, string> extraCheck)
        {
            if (FinalData != null && chipID.CapacitySize < FinalData.Length)
            {
                return Basic.info_CapacityFull;
            }
            var pn = chipID.PartNumber;
            bool match = Basic.FilterMatch(pn, pnFilter);
            if (IspType == UartIspType.Program)
            {
                match &= pn == pnFilter || pn == PartNumber;
            }
            if (!match)
            {
                return info_PartNumberError + PartNumber;
            }
            return extraCheck?.Invoke(chipID);
        }

        /// <summary>
        /// Opens the port and starts the handshake; null, or why it could not start.
        /// </summary>
        internal string Start(string portName, UartIspType ispType, byte[] finalData)
        {
            IspType = ispType;
            FinalData = finalData;
            OnStart();
            string error = Open(portName, ProtocolBase.ShakehandBaudrate);
            if (error != null)
            {
                return info_DeviceOpenFailed + error;
            }
            StartShakeHand();
            return null;
        }

        protected virtual void OnStart()
        {
        }

        /// <summary>
        /// Address of the first byte of FinalData in the flash.
        /// </summary>
        protected virtual int BinOffset => 0;

        protected override LinkedList<Packet> DoPack(FlashCapacity cap)
        {
            var packer = new DataPacker
            {
                MassErase = MassErase || IspType == UartIspType.Erase,
                BinOffset = BinOffset,
            };
            return packer.DoPack(FinalData, cap);
        }

        protected override void ChangeBaudrate()
        {
            SetBaudrate(Para.Baudrate);
        }

        protected override void OnExit()
        {
            FinalData = null;
        }

        protected override void OnMainTimeOut()
        {
            if (CurrentState == WaitShakeHandACK)
            {
                SendBytesReq(ProtocolBase.ShakeHandPkt);
            }
            base.OnMainTimeOut();
        }

        /// <summary>
        /// Reading the chip's information ends once its ID has been reported and checked.
        /// </summary>
        protected override void WaitID_Handler(byte data)
        {
            if (IspType != UartIspType.ReadInfo)
            {
                base.WaitID_Handler(data);
                return;
            }
            if (WaitID_Receive(data) && WaitID_Resolve() && WaitID_ReportCheck())
            {
                OnProtocolFinish();
            }
        }
    }
}
