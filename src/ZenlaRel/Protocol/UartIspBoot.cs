using System;
using System.Text;
using Extensions;
using Utilities;

namespace ZenlaRel.Protocol
{
    /// <summary>
    /// A chip whose flash holds a boot loader below UartIsp.AppOffset. In Normal mode the boot
    /// loader is asked its version ('v', 16-byte mark reply, all 0xFF = none) before the ID.
    /// </summary>
    public abstract class UartIspBoot : UartIsp
    {
        /// <summary>
        /// Format string, {0} = the chip's boot loader version, {1} = the image's.
        /// </summary>
        public static string info_ChipBootNew { get; private set; }

        protected static readonly byte[] ReadBootVerPkt = ProtocolBase.Command('v');
        private const int BootVerBytes = 16;

        private readonly byte[] BootVerBuffer = new byte[BootVerBytes];
        protected ProtocolState WaitBootVer;

        /// <summary>
        /// The family's own boot loader image.
        /// </summary>
        public byte[] BootFile { get; }
        public BootMode BootMode { get; set; }
        /// <summary>
        /// 0 when the chip has no boot loader or was not asked.
        /// </summary>
        public int ChipBootVer { get; private set; }

        public bool BinHaveBoot => FinalData != null && FinalData.Length > _BootMark.Length
            && Encoding.ASCII.GetString(FinalData, 0, _BootMark.Length) == _BootMark;
        public int BinBootVer => BinHaveBoot ? FinalData[_BootMark.Length] - '0' : 0;

        protected UartIspBoot(string bootMark, byte[] bootFile) : base(bootMark)
        {
            BootFile = bootFile;
            WaitBootVer = new ProtocolState(WaitBootVer_Handler, DefaultTimeout);
        }

        protected override void InternalResetText(IGetText iRes)
        {
            base.InternalResetText(iRes);
            if (iRes == null)
            {
                return;
            }
            info_ChipBootNew = iRes.GetText("UartIspBoot.ChipBootNew");
            WaitBootVer.TimeOutInfo = iRes.GetText("Protocol.WaitBootVer");
        }

        /// <summary>
        /// The ROM only lets a boot restore write over the boot loader.
        /// </summary>
        protected override void OnStart()
        {
            ChipBootVer = 0;
            ((UartIspBootPara)Para).BootUnlock = BootMode == BootMode.ForceRom;
        }

        /// <summary>
        /// An image that starts with the boot loader goes to 0, any other after the boot loader.
        /// </summary>
        protected override int BinOffset => FinalData == null || BinHaveBoot ? 0 : AppOffset;

        protected override ChipID ChipID_Resolve(byte[] ID13Bytes)
        {
            return ChipID.CreateNew(ID13Bytes, true, true);
        }

        private void WaitBootVer_Handler(byte data)
        {
            BootVerBuffer[RxCounter++] = data;
            if (RxCounter < BootVerBytes)
            {
                return;
            }
            MainTimer.Stop();
            string mark = Encoding.ASCII.GetString(BootVerBuffer, 0, _BootMark.Length);
            ChipBootVer = mark == _BootMark ? BootVerBuffer[_BootMark.Length] - '0' : 0;
            StartTime = DateTime.Now;
            CurrentState = WaitID;
        }
    }
}
