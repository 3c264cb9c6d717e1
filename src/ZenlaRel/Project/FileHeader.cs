/*
 * Holds the metadata record that describes a programming image and turns it into a fixed-size byte
 * block. The class is marshalled sequentially with 4-byte packing, so field order sets the byte
 * layout: validity mark, header CRC, fixed-width strings, then file index, address, size and CRC,
 * then parameter bits, counts, baud rate, key and config bytes. ToBytes serializes the record and
 * then stamps a CRC over everything after the first eight bytes. CrcCheck recomputes that CRC from
 * a buffer, and Verify matches an image against the recorded index, size and CRC. Copy, Clone and
 * LoadFrom move all fields between instances.
 */
using System;
using System.Runtime.InteropServices;
using ZenlaRel.Protocol;
using Extensions;

namespace ZenlaRel.Project
{
    [Serializable]
    [StructLayout( LayoutKind.Sequential, Pack = 4 )]
    public class FileHeader
    {
        /// <summary>
        /// Header+DisplayName+BootTime(500ms)+BaudRate+ProgramAddress
        /// </summary>
        public const int Align = 448;

        #region Statics

        /// <summary>
        /// The CRC covers bytes 8 to the end. InvalidMark (bytes 0–3) and the CRC field (bytes 4–7)
        /// lie outside it, so the mark can change without invalidating the header CRC.
        /// </summary>
        const int CrcStartAddress = sizeof( uint ) + sizeof( uint );                      //InvalidMark + Crc
        const int CrcFieldOffset = CrcStartAddress - sizeof( uint );                      //CrcFieldOffset = CrcStartAddress - sizeof(uint)

        /// <summary>
        /// Typeof(FileHeader)
        /// </summary>
        public static readonly Type Type = typeof( FileHeader );

        /// <summary>
        /// Marshal.SizeOf( Type )
        /// </summary>
        public static readonly int StructureSize = Marshal.SizeOf( Type );

        /// <summary>
        /// Eight characters, matching the exact length the PartNumber setter demands.
        /// </summary>
        public static readonly char[] DefaultPartNumber = new char[] { 'D', 'e', 'f', 'a', 'u', 'l', 't', '!' };

        /// <summary>
        /// Equal to 999999 if failed to read.
        /// </summary>
        public const int CountDownMax = 999999;
        /// <summary>
        /// Text form of CountDownMax, for display.
        /// </summary>
        public const string info_CountDownMax = "999999";

        /// <summary>
        /// UInt.MaxValue
        /// </summary>
        public const UInt32 DefaultKey = UInt32.MaxValue;

        public const UInt32 DefaultCRC32 = 0U;
        public const string FileExtension = ".bin";

        /// <summary>
        /// 20000ms = 20second
        /// </summary>
        public const int DefaultShakehandTime = 20000;
        public const int ConfigData_Length = 32;

        #endregion

        #region Selfs

        protected const UInt32 FileValidMark = 0xFFFF_FFFFU;
        /// <summary>
        /// LoadFrom compares this mark to FileValidMark to decide whether LeftCount is forced to
        /// zero.
        /// </summary>
        UInt32 InvalidMark = FileValidMark;                                               //Must set in the serialized progress at first!
        public UInt32 HeaderCrc32 { get; private set; }                                   //= Crc32( GetBytes(this), sizeof(Crc32),Size-sizeof(Crc32)) )

        /// <summary>
        /// The MarshalAs sizes fix the serialized layout, one char of each string going to its
        /// terminating NUL; the setters below check those limits so a value is never cut short
        /// without notice.
        /// </summary>
        [MarshalAsAttribute( UnmanagedType.ByValTStr, SizeConst = 20 )]
        string _DateTimeString;
        [MarshalAsAttribute( UnmanagedType.ByValTStr, SizeConst = 260 )]
        string _SourceFilePath;
        [MarshalAsAttribute( UnmanagedType.ByValArray, SizeConst = 8 )]
        char[] _PartNumber;
        [MarshalAsAttribute( UnmanagedType.ByValTStr, SizeConst = 15 )]                   //15 chars for display, ModuleName is not suitable for file name display.
        string _DisplayName;
        /// <summary>
        /// These values stay at their defaults (Unknown, -1 and DefaultCRC32) until assigned.
        /// </summary>
        public virtual IspList IspIndex { get; protected set; } = IspList.Unknown;
        public virtual int FileStartAddress { get; set; } = -1;
        public virtual int FileSize { get; protected set; } = -1;
        public virtual UInt32 FileCrc32 { get; protected set; } = DefaultCRC32;
        public virtual int ShakehandTime { get; set; } = 500;                                       //In ms, bootrom wait for usb connection;

        #region the updating related fields, required write-back.

        /// <summary>
        /// 33 sets bits 0 and 5, so Beep and AutoReset start on, and every other parameter bit
        /// starts at zero.
        /// </summary>
        UInt64 _ParaVector = 33;
        public virtual int LeftCount { get; protected set; } = -1;                                  //If after reproduction, this will be set to zero.
        public virtual int MaxCount { get; set; } = -1;                                             //UsbLoader exe are forbidden to modify this field.
        protected int _Baudrate = 115200;
        public UInt32 Key { get; set; } = DefaultKey;

        /// <summary>
        /// Declared without an initializer, so it is null until assigned; its marshalled size is
        /// fixed at ConfigData_Length bytes.
        /// </summary>
        [MarshalAsAttribute( UnmanagedType.ByValArray, SizeConst = ConfigData_Length )]
        protected byte[] ConfigData;

        #endregion

        #endregion

        #region Properties -------- Base Values

        public virtual int Baudrate
        {
            get
            {
                return _Baudrate;
            }
            set
            {
                _Baudrate = value;
            }
        }
        public virtual char[] PartNumber
        {
            get
            {
                return _PartNumber;
            }
            set
            {
                // Exactly 8 characters are required to match the 8-element marshalled array; a
                // shorter or longer array throws.
                if ( value.Length != 8 ) throw new ArgumentOutOfRangeException();
                _PartNumber = value;
            }
        }

        public virtual string DisplayName
        {
            get
            {
                return _DisplayName;
            }
            set
            {
                // The equality test runs before the length check, so reassigning the current value
                // never throws; null and empty count as length 0.
                if ( _DisplayName == value ) return;
                int length = string.IsNullOrEmpty( value ) ? 0 : value.Length;
                if ( length > 14 ) throw new ArgumentOutOfRangeException( string.Format( Basic.info_StringTooLong, length, 14 ) );
                _DisplayName = value;
            }
        }

        public virtual string DateTimeString
        {
            get
            {
                return _DateTimeString;
            }
            set
            {
                if ( _DateTimeString == value ) return;
                int length = string.IsNullOrEmpty( value ) ? 0 : value.Length;
                if ( length > 19 ) throw new ArgumentOutOfRangeException( string.Format( Basic.info_StringTooLong, length, 19 ) );
                _DateTimeString = value;
            }
        }

        public virtual string SourceFilePath
        {
            get
            {
                return _SourceFilePath;
            }
            set
            {
                if ( _SourceFilePath == value ) return;
                int length = string.IsNullOrEmpty( value ) ? 0 : value.Length;
                if ( length > 259 ) throw new ArgumentOutOfRangeException( string.Format( Basic.info_StringTooLong, length, 259 ) );
                _SourceFilePath = value;
            }
        }
        #endregion

        #region Properties -------- Program Parameters

        /// <summary>
        /// For Vpp (pos 1, len 3), the mask is 7 and the result is (_ParaVector &gt;&gt; 1) &amp;
        /// 7; with the default 33 that gives 0.
        /// </summary>
        ulong ReadParaBits( int pos, int len )
        {
            ulong mask = ( 1UL << len ) - 1UL;
            return ( _ParaVector >> pos ) & mask;
        }
        /// <summary>
        /// The target bits are cleared first, then the new value is masked and inserted, so bits of
        /// val beyond len are dropped. For example, storing 6 at pos 11 with len 2 keeps only 2.
        /// </summary>
        void SetParaBits( ulong val, int pos, int len )
        {
            ulong mask = ( ( 1UL << len ) - 1UL ) << pos;

            ulong vector = _ParaVector;
            vector &= ~mask;
            vector |= ( val << pos ) & mask;
            _ParaVector = vector;
        }

        public virtual bool Beep { get { return Convert.ToBoolean( ReadParaBits( 0, 1 ) ); } set { SetParaBits( Convert.ToUInt64( value ), 0, 1 ); } }

        public virtual VppCtrl Vpp { get { return (VppCtrl)(Byte)ReadParaBits( 1, 3 ); } set { SetParaBits( (Byte)value, 1, 3 ); } }
        public virtual bool Xtal24576 { get { return Convert.ToBoolean( ReadParaBits( 4, 1 ) ); } set { SetParaBits( Convert.ToUInt64( value ), 4, 1 ); } }
        public virtual bool AutoReset { get { return Convert.ToBoolean( ReadParaBits( 5, 1 ) ); } set { SetParaBits( Convert.ToUInt64( value ), 5, 1 ); } }
        public virtual bool MassErase { get { return Convert.ToBoolean( ReadParaBits( 6, 1 ) ); } set { SetParaBits( Convert.ToUInt64( value ), 6, 1 ); } }
        public virtual bool HalfDuplex { get { return Convert.ToBoolean( ReadParaBits( 7, 1 ) ); } set { SetParaBits( Convert.ToUInt64( value ), 7, 1 ); } }

        public virtual bool KT021xPlug { get { return Convert.ToBoolean( ReadParaBits( 8, 1 ) ); } set { SetParaBits( Convert.ToUInt64( value ), 8, 1 ); } }
        public virtual bool Encrypted { get { return Convert.ToBoolean( ReadParaBits( 9, 1 ) ); } set { SetParaBits( Convert.ToUInt64( value ), 9, 1 ); } }
        public virtual bool OnlyProgramKey { get { return Convert.ToBoolean( ReadParaBits( 10, 1 ) ); } set { SetParaBits( Convert.ToUInt64( value ), 10, 1 ); } }

        public virtual KeyAction KeyAction { get { return (KeyAction)(Byte)ReadParaBits( 11, 2 ); } set { SetParaBits( (Byte)value, 11, 2 ); } }
        #endregion

        /// <summary>
        /// The buffer must hold StructureSize bytes from start_index. The CRC is recomputed over
        /// StructureSize − 8 bytes starting at start_index + 8 and compared with the UInt32 at
        /// start_index + 4.
        /// </summary>
        public static bool CrcCheck( byte[] buf, int start_index )
        {
            UInt32 crc32 = Basic.CRC32( buf, start_index + CrcStartAddress, StructureSize - CrcStartAddress );
            return BitConverter.ToUInt32( buf, start_index + CrcFieldOffset ) == crc32;
        }

        /// <summary>
        /// 验证文件是否合法
        /// </summary>
        /// <param name="data">文件数据，未减去200B</param>
        /// <param name="partNumber"></param>
        /// <param name="encrypted"></param>
        /// <returns></returns>
        public string Verify( byte[] data, out char[] partNumber, out bool encrypted )
        {
            // A non-null result is an error message and is returned unchanged; the out values come
            // from FileIdentify either way.
            string result = ChipIsp.FileIdentify( data, out IspList index, out partNumber, out encrypted );
            if ( result != null ) return result;
            // All three must match the whole data array. For example, equal CRCs with a different
            // length still give VerifyFailed.
            if ( IspIndex != index ||
                 FileSize != data.Length ||
                 FileCrc32 != Basic.CRC32( data ) )
                return Basic.info_VerifyFailed;

            return null;
        }

        public int ToBytes( byte[] buf, int start_index )
        {
            FileHeader inst;
            // A derived instance is first reduced to a plain FileHeader, so the marshaller only
            // ever sees this class's layout.
            if ( GetType() == Type ) inst = this;
            else inst = Clone();

            //To BLOB
            int size = Utilities.StructureConvertor.ToBytes( inst, buf, start_index );

            // to Crc32
            UInt32 crc32 = Basic.CRC32( buf, start_index + CrcStartAddress, size - CrcStartAddress );
            HeaderCrc32 = crc32;                                                             //修改了已经写到缓冲区的数据
            Utilities.ByteConvertor.GetBytesTo( crc32, buf, start_index + CrcFieldOffset );
            return size;
        }
        public byte[] ToBytes()
        {
            FileHeader inst;
            if ( GetType() == Type ) inst = this;
            else inst = Clone();

            byte[] buf = Utilities.StructureConvertor.ToBytes( inst );

            // Same as the other overload, except the CRC spans buf.Length − 8 bytes of a freshly
            // allocated buffer.
            UInt32 crc32 = Basic.CRC32( buf, CrcStartAddress, buf.Length - CrcStartAddress );
            HeaderCrc32 = crc32;
            Utilities.ByteConvertor.GetBytesTo( crc32, buf, CrcFieldOffset );
            return buf;
        }

        public FileHeader Clone()
        {
            // Always returns a base FileHeader, even when called on a derived instance.
            FileHeader inst = new FileHeader();
            Copy( this, inst );
            return inst;
        }

        /// <summary>
        /// 用于更改flash中文件头的情况
        /// </summary>
        /// <param name="source"></param>
        protected virtual void LoadFrom( FileHeader source )
        {
            Copy( source, this );

            //因为UsbLoader总是设置LeftCount为零，故此处单独处理。
            //只能更改单包文件，多包更新需要重新复读。
            if ( InvalidMark != FileValidMark ) LeftCount = 0;
        }

        public static void Copy( FileHeader source, FileHeader destination )
        {
            // Some values are read through virtual getters (IspIndex, PartNumber, the file fields,
            // the counts, Key). Others come straight from backing fields (the strings,
            // _ParaVector, _Baudrate), so overrides of Baudrate or the parameter-bit properties
            // are not carried over.
            destination.InvalidMark = source.InvalidMark;
            destination._DateTimeString = source._DateTimeString;
            destination._SourceFilePath = source._SourceFilePath;
            destination._DisplayName = source._DisplayName;
            destination._ParaVector = source._ParaVector;
            destination._Baudrate = source._Baudrate;
            destination.IspIndex = source.IspIndex;
            // This goes through the setter, so the source must hold a non-null 8-character part
            // number or the copy throws partway through.
            destination.PartNumber = source.PartNumber;             //Need Clone

            destination.HeaderCrc32 = source.HeaderCrc32;
            destination.FileStartAddress = source.FileStartAddress;
            destination.FileSize = source.FileSize;
            destination.FileCrc32 = source.FileCrc32;
            destination.ShakehandTime = source.ShakehandTime;
            destination.LeftCount = source.LeftCount;              //Need Clone
            destination.MaxCount = source.MaxCount;
            destination.Key = source.Key;

            destination.ConfigData = source.ConfigData.NullableClone();  //Need Clone
        }
    }
}
