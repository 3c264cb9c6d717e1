/*
 * Defines the 021xS02 chip profile and its ISP instance, plus KT021x_BootPara, the parameter block
 * that both this class and KT021xLC fill in. The static constructor builds the profile with file
 * matching, encryption and a built-in boot image, then creates the single instance kept in
 * Profile.UartIsp. That instance checks the reported chip ID against the part-number filter for
 * each operation type and refuses a chip whose boot is newer than the image's. When the handshake
 * reply arrives, it either goes straight to reading the ID or first asks for the boot version.
 * KT021x_BootPara packs clock, divider, baud, delay and unlock settings into fixed bit ranges of
 * one vector.
 */
using System;
using System.Collections.Generic;

using ZenlaRel.Protocol;
using Utilities;
using Extensions;

namespace ZenlaRel.Chips
{
    public class KT021xS : UartIspBoot
    {
        #region Profile

        public const string ChipMark = "KT_slv1b_flash_1";
        /// <summary>
        /// The trailing space is part of the 8-character filter. Program mode compares the chip's
        /// part number to this exact string, so dropping the space would change which chips pass.
        /// </summary>
        public const string PN_Filter = "021xS02 ";
        public static readonly ChipProfile Profile;


        public const string BootMark = "KT_slv1b_boot_v";

        static KT021xS()
        {
            // This must come before the instance is created below, since the instance constructor
            // reads Profile.BootFile.
            Profile = new ChipProfile
            {
                DisplayPartNo = "0210S02",
                PN_Filter = PN_Filter,
                DefaultXtal24576 = true,
                XtalChangeSupport = false,
                KT021xPlugSupported = true,
                BaudrateList = new List<ValueString<int>> { Basic.BaudrateText_3M, Basic.BaudrateText_2p25M, Basic.BaudrateText_1p5M, Basic.BaudrateText_921600, Basic.BaudrateText_576000, Basic.BaudrateText_256000, Basic.BaudrateText_115200, Basic.BaudrateText_57600 },
                GetFinalData = Default_FileEncrypt,
                FileIdentify = KT021xS_FileIdentify,
                BootFile = TalteZa.Properties.Resources.KT0210S02_boot_ft_V2_0_CRC_E5F30CF3
            };
            Profile.UartIsp = new KT021xS(); //L2 Usb And Uart
        }

        static bool KT021xS_FileIdentify( byte[] data, string fileMark, char[] pn, out bool encrypted )
        {
            bool result = ChipStringMatch( fileMark, pn, ChipMark, PN_Filter );
            if ( result )
            {
                // Encryption is decided by the UInt32 at byte offset 96: any value other than the
                // constant means encrypted. Input under 100 bytes throws inside BitConverter.
                encrypted = BitConverter.ToUInt32( data, 96 ) != 1498697285U;
                return result;
            }
            else
            {
                encrypted = false;
                return result;
            }

        }

        #endregion

        #region Instance

        /// <summary>
        /// Every default is written through the KT021x_BootPara bit setters, so each value must fit
        /// its bit range; 57600 fits the 24 baud bits.
        /// </summary>
        public KT021xS() : base( BootMark, Profile.BootFile ) { Para = new KT021x_BootPara() { clkpll_en = true, ahb_div_sel = KT021x_BootPara.AHB_DivSel.Div1, apb_div_sel = KT021x_BootPara.APB_DivSel.Div2, qspi_div_sel = KT021x_BootPara.QSPI_DivSel.Div2, Baudrate = 57600, PowerOnDelay = KT021x_BootPara.PowerOn_Delay._150ms, uart_div_sel = KT021x_BootPara.UartDivSel.Div1, clkfreq_KHz = 98304, BootUnlock = false }; }
        protected override string ChipID_Check( ChipID id )
        {
            // An image longer than the chip's capacity is rejected first, whatever the part
            // number.
            if ( FinalData != null && id.CapacitySize < FinalData.Length ) return Basic.info_CapacityFull;

            var chipPartNumber = id.PartNumber;
            bool result;
            switch ( IspType )
            {
            case UartIspType.Program:
                if ( Basic.FilterMatch( chipPartNumber, PN_Filter ) )
                {
                    // Program needs an exact match: a chip reporting "021xS02 " or the
                    // user-selected PartNumber passes, while another name that only satisfies the
                    // filter fails.
                    if ( chipPartNumber == PN_Filter || chipPartNumber == PartNumber )
                        result = true;
                    else
                        result = false;
                }
                else
                    result = false;
                break;
            // Erase, ReadInfo and BootRestore accept any part number that passes the filter; any
            // other IspType is rejected.
            case UartIspType.Erase:
            case UartIspType.ReadInfo:
            case UartIspType.BootRestore:
                result = Basic.FilterMatch( chipPartNumber, PN_Filter );
                break;
            default:
                result = false;
                break;
            }
            // The error text appends the selected PartNumber, not the chip's reported one.
            if ( result == false ) return Protocol.Protocol.info_PartNumberError + PartNumber;

            // The bin's boot version is compared only when the bin carries a boot.
            if ( BinHaveBoot && ChipBootVer > BinBootVer ) return string.Format( info_ChipBootNew, ChipBootVer.ToString(), BinBootVer.ToString() );

            // BootRestore stamps the chip's part number into FinalData bytes 16–23, which requires
            // a non-null FinalData and a part number of at least 8 characters.
            if ( IspType == UartIspType.BootRestore ) Array.Copy( System.Text.Encoding.ASCII.GetBytes( chipPartNumber ), 0, FinalData, 16, 8 );
            return null;
        }

        protected override void WaitShakeHandACK_Handler( byte data )
        {
            // Only the byte 120 completes the handshake; any other byte is ignored and the timer
            // keeps running.
            if ( data != 120 ) return;

            MainTimer.Stop();
            TxFlush();

            // ForceRom skips the boot-version query and restarts StartTime before waiting for the
            // chip ID; other modes query the boot version first.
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

    /// <summary>
    /// Bit map of the vector: 0 PLL enable, 1–2 AHB divider, 3–4 APB divider, 5–6 QSPI divider, 7
    /// boot unlock, 8–31 baud rate, 32–35 power-on delay, 36–37 UART divider, 38–57 clock in kHz.
    /// Each property passes its position and length to the inherited ReadBits and SetBits.
    /// </summary>
    public class KT021x_BootPara : UartIspBootPara
    {

        public KT021x_BootPara() { }


        /// <summary> 
        /// true: enable 
        ///<para>false: disable </para>
        ///</summary>
        public bool clkpll_en { get { return Convert.ToBoolean( ReadBits( 0, 1 ) ); } set { SetBits( value ? 1ul : 0ul, 0, 1 ); } }
        public enum AHB_DivSel : int
        {
            /// <summary> "Div 1" </summary>
            Div1 = 0,
            /// <summary> "Div 2" </summary>
            Div2 = 1,
        }
        public AHB_DivSel ahb_div_sel { get { return (AHB_DivSel)(Int32)ReadBits( 1, 2 ); } set { SetBits( (uint)value, 1, 2 ); } }
        public enum APB_DivSel : int
        {
            /// <summary> "Div 1" </summary>
            Div1 = 0,
            /// <summary> "Div 2" </summary>
            Div2 = 1,
            /// <summary> "Div 4" </summary>
            Div4 = 2,
            /// <summary> "Div 8" </summary>
            Div8 = 3,
        }
        public APB_DivSel apb_div_sel { get { return (APB_DivSel)(Int32)ReadBits( 3, 2 ); } set { SetBits( (uint)value, 3, 2 ); } }
        public enum QSPI_DivSel : int
        {
            /// <summary> "Div 1" </summary>
            Div1 = 0,
            /// <summary> "Div 2" </summary>
            Div2 = 1,
            /// <summary> "Div 3" </summary>
            Div3 = 2,
            /// <summary> "Div 4" </summary>
            Div4 = 3,
        }
        public QSPI_DivSel qspi_div_sel { get { return (QSPI_DivSel)(Int32)ReadBits( 5, 2 ); } set { SetBits( (uint)value, 5, 2 ); } }
        /// <summary>
        /// BootUnlock fills bit 7, between the QSPI divider and the baud field, and overrides the
        /// inherited boot-para member.
        /// </summary>
        public override bool BootUnlock { get { return Convert.ToBoolean( ReadBits( 7, 1 ) ); } set { SetBits( value ? 1ul : 0ul, 7, 1 ); } }

        /// <summary> UART Baud Rate (bps) </summary>
        public override int Baudrate { get { return (Int32)ReadBits( 8, 24 ); } set { SetBits( (uint)value, 8, 24 ); } }
        public enum PowerOn_Delay : int
        {
            /// <summary> "0ms" </summary>
            _0ms = 0,
            /// <summary> "10ms" </summary>
            _10ms = 1,
            /// <summary> "20ms" </summary>
            _20ms = 2,
            /// <summary> "30ms" </summary>
            _30ms = 3,
            /// <summary> "40ms" </summary>
            _40ms = 4,
            /// <summary> "50ms" </summary>
            _50ms = 5,
            /// <summary> "60ms" </summary>
            _60ms = 6,
            /// <summary> "70ms" </summary>
            _70ms = 7,
            /// <summary> "80ms" </summary>
            _80ms = 8,
            /// <summary> "90ms" </summary>
            _90ms = 9,
            /// <summary> "100ms" </summary>
            _100ms = 10,
            /// <summary> "110ms" </summary>
            _110ms = 11,
            /// <summary> "120ms" </summary>
            _120ms = 12,
            /// <summary> "130ms" </summary>
            _130ms = 13,
            /// <summary> "140ms" </summary>
            _140ms = 14,
            /// <summary> "150ms" </summary>
            _150ms = 15,
        }
        /// <summary>
        /// Four bits hold all 16 delay values, so enum index n stands for n × 10 ms; the default,
        /// 15, is 150 ms.
        /// </summary>
        public PowerOn_Delay PowerOnDelay { get { return (PowerOn_Delay)(Int32)ReadBits( 32, 4 ); } set { SetBits( (uint)value, 32, 4 ); } }
        public enum UartDivSel : int
        {
            /// <summary> "Div 1" </summary>
            Div1 = 0,
            /// <summary> "Div 2" </summary>
            Div2 = 1,
            /// <summary> "Div 4" </summary>
            Div4 = 2,
            /// <summary> "Div 8" </summary>
            Div8 = 3,
        }
        /// <summary>
        /// The clock field that follows takes bits 38–57, and 20 bits hold up to 1048575, so the
        /// default of 98304 kHz fits.
        /// </summary>
        public UartDivSel uart_div_sel { get { return (UartDivSel)(Int32)ReadBits( 36, 2 ); } set { SetBits( (uint)value, 36, 2 ); } }
        /// <summary> Unit: KHz </summary>
        public int clkfreq_KHz { get { return (Int32)ReadBits( 38, 20 ); } set { SetBits( (uint)value, 38, 20 ); } }
    }
}
