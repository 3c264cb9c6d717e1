/*
 * Describes the 021xLC02 chip to the programmer. A static ChipProfile links its file-mark test,
 * baud-rate choices, encryption step and built-in boot image to one ISP instance stored in
 * Profile.UartIsp. That instance reuses the shared boot-capable UART flow and overrides two steps:
 * the chip-ID check, which applies part-number rules per operation type, and the handshake reply,
 * which decides whether to query the boot version.
 */
using System;
using System.Collections.Generic;

using ZenlaRel.Protocol;
using Utilities;
using Extensions;

namespace ZenlaRel.Chips
{
    public class KT021xLC : UartIspBoot
    {
        #region Profile

        public const string ChipMark = "KT_lnv1b_flash_1";
        public const string PN_Filter = "021xLC02";
        public static readonly ChipProfile Profile;


        public const string BootMark = "KT_lnv1b_boot_v";

        static KT021xLC()
        {
            // The profile must be assigned before the instance is created at the end of this
            // constructor, because the instance constructor reads Profile.BootFile; creating it
            // first would dereference a null Profile.
            Profile = new ChipProfile
            {
                DisplayPartNo = "0211LC02",
                PN_Filter = PN_Filter,
                DefaultXtal24576 = true,
                XtalChangeSupport = false,
                KT021xPlugSupported = true,
                BaudrateList = new List<ValueString<int>> { Basic.BaudrateText_3M, Basic.BaudrateText_2p25M, Basic.BaudrateText_1p5M, Basic.BaudrateText_921600, Basic.BaudrateText_576000, Basic.BaudrateText_256000, Basic.BaudrateText_115200, Basic.BaudrateText_57600 },
                GetFinalData = Default_FileEncrypt,
                FileIdentify = KT021xLC_FileIdentify,
                BootFile = TalteZa.Properties.Resources.KT0211LC02_Boot_FT_V1_20211015_CRC_FFE9A885
            };
            Profile.UartIsp = new KT021xLC(); //L2 Usb And Uart
        }

        static bool KT021xLC_FileIdentify( byte[] data, string fileMark, char[] pn, out bool encrypted )
        {
            bool result = ChipStringMatch( fileMark, pn, ChipMark, PN_Filter );
            if ( result )
            {
                // The four bytes at offset 96 are read as a UInt32, and any value other than this
                // constant marks the image as encrypted; data shorter than 100 bytes makes
                // BitConverter throw.
                encrypted = BitConverter.ToUInt32( data, 96 ) != 1498697285U;
                return result;
            }
            // A file whose marks don't match is never reported as encrypted.
            encrypted = false;
            return result;

        }

        #endregion

        #region Instance

        /// <summary>
        /// The defaults are 57600 baud, a 98304 kHz clock, a 150 ms power-on delay and boot unlock
        /// off, all packed into the KT021x_BootPara bit vector.
        /// </summary>
        public KT021xLC() : base( BootMark, Profile.BootFile ) { Para = new KT021x_BootPara() { clkpll_en = true, ahb_div_sel = KT021x_BootPara.AHB_DivSel.Div1, apb_div_sel = KT021x_BootPara.APB_DivSel.Div2, qspi_div_sel = KT021x_BootPara.QSPI_DivSel.Div2, Baudrate = 57600, PowerOnDelay = KT021x_BootPara.PowerOn_Delay._150ms, uart_div_sel = KT021x_BootPara.UartDivSel.Div1, clkfreq_KHz = 98304, BootUnlock = false }; }
        protected override string ChipID_Check( ChipID id )
        {
            // Capacity is tested before any part-number rule, so an image larger than the chip is
            // reported as capacity-full even on a wrong chip; with no FinalData the test is
            // skipped.
            if ( FinalData != null && id.CapacitySize < FinalData.Length ) return Basic.info_CapacityFull;

            var chipPartNumber = id.PartNumber;
            bool result;
            switch ( IspType )
            {
            case UartIspType.Program:
                if ( Basic.FilterMatch( chipPartNumber, PN_Filter ) )
                {
                    // In Program mode, passing the filter is not enough: the chip's part number
                    // must also equal the filter text exactly or the selected PartNumber.
                    if ( chipPartNumber == PN_Filter || chipPartNumber == PartNumber )
                        result = true;
                    else
                        result = false;
                }
                else
                    result = false;
                break;
            case UartIspType.Erase:
            case UartIspType.ReadInfo:
            case UartIspType.BootRestore:
                result = Basic.FilterMatch( chipPartNumber, PN_Filter );
                break;
            default:
                result = false;
                break;
            }
            if ( result == false ) return Protocol.Protocol.info_PartNumberError + PartNumber;

            // The check refuses a chip whose boot is newer than the boot inside the image, but
            // only when the image carries one.
            if ( BinHaveBoot && ChipBootVer > BinBootVer ) return string.Format( info_ChipBootNew, ChipBootVer.ToString(), BinBootVer.ToString() );

            // For BootRestore, the chip's own part number is written as 8 ASCII bytes at offset 16
            // of FinalData. That needs at least 8 characters and a non-null FinalData, or
            // Array.Copy throws.
            if ( IspType == UartIspType.BootRestore ) Array.Copy( System.Text.Encoding.ASCII.GetBytes( chipPartNumber ), 0, FinalData, 16, 8 );
            return null;
        }

        protected override void WaitShakeHandACK_Handler( byte data )
        {
            // Any other byte leaves the timer and the state unchanged.
            if ( data != 120 ) return;

            MainTimer.Stop();
            TxFlush();

            if ( BootMode == BootMode.ForceRom )
            {
                StartTime = DateTime.Now;
                CurrentState = WaitID;
            }
            else
            {
                CurrentState = WaitBootVer;                        //Will disable RxThread  Wait For BootVer
                SendBytesReq( ReadBootVerPkt );
            }
        }
        #endregion
    }
}
