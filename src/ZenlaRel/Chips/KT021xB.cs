using System;
using System.Collections.Generic;

using ZenlaRel.Protocol;
using Utilities;
using Extensions;

namespace ZenlaRel.Chips
{
    public class KT021xB : UartIsp
    {
        #region Profile
        public const string ChipMark = "KT_slv1b_flash__";
        /// <summary>
        /// The filter carries a trailing space so it fills the 8-char part-number field.
        /// </summary>
        public const string PN_Filter = "021xB02 ";
        public static readonly ChipProfile Profile;

        static KT021xB()
        {
            Profile = new ChipProfile
            {
                DisplayPartNo = "021xB02",
                PN_Filter = PN_Filter,
                DefaultXtal24576 = true,
                XtalChangeSupport = false,
                KT021xPlugSupported = true,
                BaudrateList = new List<ValueString<int>> { Basic.BaudrateText_3M, Basic.BaudrateText_2p25M, Basic.BaudrateText_1p5M, Basic.BaudrateText_921600, Basic.BaudrateText_576000, Basic.BaudrateText_256000, Basic.BaudrateText_115200, Basic.BaudrateText_57600 },
                GetFinalData = null,
                FileIdentify = KT021xB_FileIdentify,
                BootFile = null,
            };
            // The profile holds a single KT021xB instance, built once when the type is first used.
            Profile.UartIsp = new KT021xB(); //L2 Usb And Uart
        }

        static bool KT021xB_FileIdentify( byte[] data, string fileMark, char[] pn, out bool encrypted )
        {
            encrypted = false;
            // Never marks this family's files as encrypted.
            return ChipStringMatch( fileMark, pn, ChipMark, PN_Filter );
        }

        #endregion

        #region Instance

        /// <summary>
        /// Default clock and link settings: PLL on, AHB/1, APB/2, QSPI/2, 57600 bps, 150 ms
        /// power-on delay, UART/1, 98304 kHz.
        /// </summary>
        public KT021xB() : base( null ) { Para = new KT021xB_Para() { clkpll_en = true, ahb_div_sel = KT021xB_Para.AHB_DivSel.Div1, apb_div_sel = KT021xB_Para.APB_DivSel.Div2, qspi_div_sel = KT021xB_Para.QSPI_DivSel.Div2, Baudrate = 57600, PowerOnDelay = KT021xB_Para.PowerOn_Delay._150ms, uart_div_sel = KT021xB_Para.UartDivSel.Div1, clkfreq_KHz = 98304 }; }
        protected override ChipID ChipID_Resolve( byte[] data ) { return ChipID.CreateNew( data, true, false ); }

        protected override string ChipID_Check( ChipID chipID ) { return Internal_ChipID_Check( chipID, PN_Filter, null ); }
        #endregion
    }

    /// <summary>
    /// Parameter bits: 0 PLL enable, 1-2 AHB, 3-4 APB, 5-6 QSPI, 8-31 baud rate, 32-35 power-on
    /// delay, 36-37 UART divider, 38-57 clock frequency in kHz.
    /// </summary>
    class KT021xB_Para : ProtocolPara
    {
        public KT021xB_Para() { }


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
        /// <summary>
        /// The field is 2 bits wide, but only values 0 and 1 are named.
        /// </summary>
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
        public UartDivSel uart_div_sel { get { return (UartDivSel)(Int32)ReadBits( 36, 2 ); } set { SetBits( (uint)value, 36, 2 ); } }
        /// <summary> Unit: KHz </summary>
        public int clkfreq_KHz { get { return (Int32)ReadBits( 38, 20 ); } set { SetBits( (uint)value, 38, 20 ); } }
    }
}
