// Stand-in for a KT021x chip, or for the stand-alone programmer, on a serial port. It makes a
// pseudo-terminal pair with socat (the program opens PortPath, the stand-in the other end),
// announces the port to the WMI stand-in while it runs, keeps a flash image and answers the ISP
// protocol: commands are a letter and its CRC32 ('h' handshake, 'a' ID, 'v' boot loader version,
// 'p' parameters, 'o' power on, 's' start, 't' stop, 'r' reset, 'g' read), data frames are
// 'i', size, erase code, 24-bit address, data, CRC32. ACK 0x78, NACK 0x87 + error code, 0xA5 when
// a frame is programmed. Like a chip that is powered up again, it takes a new handshake after a
// reset or after IdleMs without a command.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Threading;

namespace KtDevice
{
    public class KtDevice : IDisposable
    {
        public const string ProgrammerPnpId = @"USB\VID_1A86&PID_55D4\KTPROG";
        public const string ProgrammerPartNumber = "KTPROG01";
        protected const byte ACK = 0x78, NACK = 0x87, Programmed = 0xA5, CrcError = 1, RamFull = 2, InvalidPara = 3;
        const int IdleMs = 300;

        public string PortPath { get; }
        public string PartNumber { get; set; } = "0210S02 ";
        /// <summary>
        /// 0x10 + FlashCapacity: 0x13 = 512 KB.
        /// </summary>
        public int CapacityCode { get; set; } = 0x13;
        public bool Programmer { get; set; }
        /// <summary>
        /// Announced but never answering, like an unpowered chip.
        /// </summary>
        public bool Silent { get; set; }
        public string DumpPath { get; set; }
        public byte[] Flash { get; private set; }
        public int Baudrate { get; private set; }
        public bool BootUnlock { get; private set; }

        Process _Socat;
        FileStream _Stream;
        string _Announce;
        readonly List<byte> _Rx = new List<byte>();
        bool _Handshaken;
        DateTime _LastCommand;

        public KtDevice(string portPath)
        {
            PortPath = portPath;
        }

        public static uint Crc32(byte[] data, int offset, int count)
        {
            uint crc = 0xFFFFFFFF;
            for (int i = offset; i < offset + count; i++)
            {
                crc ^= data[i];
                for (int bit = 0; bit < 8; bit++)
                {
                    crc = (crc & 1) != 0 ? (crc >> 1) ^ 0xEDB88320 : crc >> 1;
                }
            }
            return ~crc;
        }

        /// <summary>
        /// Fills the flash with 0xFF and, for bootMark (e.g. "KT_slv1b_boot_v2"), a boot loader at 0.
        /// </summary>
        public void Start(string bootMark = null)
        {
            Flash = new byte[0x10000 << (CapacityCode - 0x10)];
            for (int i = 0; i < Flash.Length; i++)
            {
                Flash[i] = 0xFF;
            }
            if (bootMark != null)
            {
                Encoding.ASCII.GetBytes(bootMark).CopyTo(Flash, 0);
            }
            var devicePath = PortPath + ".dev";
            File.Delete(PortPath);
            File.Delete(devicePath);
            _Socat = Process.Start(new ProcessStartInfo("socat", $"pty,raw,echo=0,link={PortPath} pty,raw,echo=0,link={devicePath}") { UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardError = true });
            for (int i = 0; i < 100 && !(File.Exists(PortPath) && File.Exists(devicePath)); i++)
            {
                Thread.Sleep(50);
            }
            _Stream = new FileStream(devicePath, FileMode.Open, FileAccess.ReadWrite, FileShare.ReadWrite, 1);
            new Thread(ReadLoop) { IsBackground = true }.Start();

            var folder = Path.Combine(Path.GetTempPath(), "talteza-wmi");
            Directory.CreateDirectory(folder);
            _Announce = Path.Combine(folder, Path.GetFileName(PortPath) + ".dev");
            var name = (Programmer ? "KT Programmer" : "KT chip stand-in") + $" ({PortPath})";
            var pnpId = Programmer ? ProgrammerPnpId : @"USB\VID_1A86&PID_7523\" + Path.GetFileName(PortPath);
            File.WriteAllText(_Announce, $"Class=Win32_SerialPort\nProcessId={Process.GetCurrentProcess().Id}\nDeviceID={PortPath}\nName={name}\nPNPDeviceID={pnpId}\n");
        }

        public void Dispose()
        {
            if (_Announce != null)
            {
                File.Delete(_Announce);
            }
            try
            {
                _Socat?.Kill();
                _Socat?.WaitForExit();
            }
            catch (Exception)
            {
            }
            _Stream?.Dispose();
        }

        void ReadLoop()
        {
            var buf = new byte[4096];
            try
            {
                int count;
                while ((count = _Stream.Read(buf, 0, buf.Length)) > 0)
                {
                    lock (_Rx)
                    {
                        for (int i = 0; i < count; i++)
                        {
                            _Rx.Add(buf[i]);
                        }
                        while (!Silent && Parse())
                        {
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        protected void Send(params byte[] data)
        {
            _Stream.Write(data, 0, data.Length);
            _Stream.Flush();
        }

        /// <summary>
        /// Handles one whole frame at the head of the received bytes; false when more are needed.
        /// </summary>
        bool Parse()
        {
            if (_Rx.Count == 0)
            {
                return false;
            }
            char cmd = (char)_Rx[0];
            int length;
            switch (cmd)
            {
                case 'p':
                    length = 13;
                    break;
                case 'g':
                    length = 10;
                    break;
                case 'i':
                    if (_Rx.Count < 3)
                    {
                        return false;
                    }
                    length = (_Rx[1] | ((_Rx[2] & 0x1F) << 8)) + 10;
                    break;
                case 'h': case 'a': case 'v': case 'o': case 's': case 't': case 'r':
                    length = 5;
                    break;
                default:
                    _Rx.RemoveAt(0);
                    return true;
            }
            if (_Rx.Count < length)
            {
                return false;
            }
            var frame = _Rx.GetRange(0, length).ToArray();
            _Rx.RemoveRange(0, length);
            if (!_Handshaken && cmd != 'h')
            {
                return true;
            }
            if (Crc32(frame, 0, length - 4) != BitConverter.ToUInt32(frame, length - 4))
            {
                Send(NACK, CrcError);
                return true;
            }
            if (cmd == 'h' && _Handshaken && (DateTime.Now - _LastCommand).TotalMilliseconds > IdleMs)
            {
                _Handshaken = false;
            }
            Handle(cmd, frame);
            if (cmd != 'h')
            {
                _LastCommand = DateTime.Now;
            }
            return true;
        }

        void Handle(char cmd, byte[] frame)
        {
            switch (cmd)
            {
                case 'h':
                    if (!_Handshaken)
                    {
                        _Handshaken = true;
                        _LastCommand = DateTime.Now;
                        Send(ACK);
                    }
                    break;
                case 'a':
                    var id = new byte[13];
                    id[0] = 0x0B;
                    id[1] = 0x40;
                    id[2] = (byte)CapacityCode;
                    Encoding.ASCII.GetBytes(PartNumber.PadRight(8).Substring(0, 8)).CopyTo(id, 3);
                    Send(id);
                    break;
                case 'v':
                    var mark = new byte[16];
                    Array.Copy(Flash, mark, 16);
                    Send(mark);
                    break;
                case 'p':
                    ulong bits = BitConverter.ToUInt64(frame, 1);
                    BootUnlock = (bits >> 7 & 1) != 0;
                    Baudrate = (int)(bits >> 8 & 0xFFFFFF);
                    Send(ACK);
                    break;
                case 'o':
                    Send(ACK);
                    Send(ACK);
                    break;
                case 's':
                    Send(ACK);
                    break;
                case 't':
                    Send(ACK);
                    if (DumpPath != null)
                    {
                        File.WriteAllBytes(DumpPath, Flash);
                    }
                    break;
                case 'r':
                    _Handshaken = false;
                    Send(ACK);
                    break;
                case 'i':
                    Program(frame);
                    break;
                case 'g':
                    int address = frame[1] | frame[2] << 8 | frame[3] << 16;
                    int length = frame[4] | frame[5] << 8;
                    if (address + length > Flash.Length)
                    {
                        Send(NACK, InvalidPara);
                        break;
                    }
                    var data = new byte[length + 4];
                    Array.Copy(Flash, address, data, 0, length);
                    BitConverter.GetBytes(Crc32(data, 0, length)).CopyTo(data, length);
                    Send(data);
                    break;
            }
        }

        /// <summary>
        /// A data frame: ACK, erase and write, then 0xA5.
        /// </summary>
        protected virtual void Program(byte[] frame)
        {
            if (!Fits(frame))
            {
                Send(NACK, InvalidPara);
                return;
            }
            Send(ACK);
            Write(frame);
            Send(Programmed);
        }

        protected bool Fits(byte[] frame)
        {
            return (frame[3] | frame[4] << 8 | frame[5] << 16) + (frame[1] | (frame[2] & 0x1F) << 8) <= Flash.Length;
        }

        /// <summary>
        /// Erases the block that the frame's erase code names around its address, then writes.
        /// </summary>
        protected void Write(byte[] frame)
        {
            int size = frame[1] | (frame[2] & 0x1F) << 8;
            int erase = frame[2] >> 5;
            int address = frame[3] | frame[4] << 8 | frame[5] << 16;
            int eraseSize = erase == 1 ? 0x1000 : erase == 2 ? 0x8000 : erase == 3 ? 0x10000 : erase == 4 ? Flash.Length : 0;
            int eraseStart = eraseSize == 0 ? 0 : address & ~(eraseSize - 1);
            for (int i = eraseStart; i < eraseStart + eraseSize && i < Flash.Length; i++)
            {
                Flash[i] = 0xFF;
            }
            Array.Copy(frame, 6, Flash, address, size);
        }

        /// <summary>
        /// KtDevice.exe port-path [--pn 0210S02] [--boot KT_slv1b_boot_v2] [--capacity 0x13]
        /// [--dump flash.bin] [--silent] [--programmer]; Enter, Ctrl+C or the end of its input ends it.
        /// </summary>
        static void Main(string[] args)
        {
            var device = new KtDevice(args[0]);
            string boot = null;
            for (int i = 1; i < args.Length; i++)
            {
                switch (args[i])
                {
                    case "--pn": device.PartNumber = args[++i].PadRight(8); break;
                    case "--boot": boot = args[++i]; break;
                    case "--capacity": device.CapacityCode = Convert.ToInt32(args[++i], 16); break;
                    case "--dump": device.DumpPath = args[++i]; break;
                    case "--silent": device.Silent = true; break;
                    case "--programmer": device.Programmer = true; device.PartNumber = ProgrammerPartNumber; device.CapacityCode = 0x16; break;
                }
            }
            device.Start(boot);
            Console.WriteLine($"{(device.Programmer ? "Programmer" : "Chip " + device.PartNumber)} on {device.PortPath}, Enter or Ctrl+C ends.");
            var done = new ManualResetEvent(false);
            Console.CancelKeyPress += (sender, e) =>
            {
                e.Cancel = true;
                done.Set();
            };
            new Thread(() =>
            {
                Console.ReadLine();
                done.Set();
            }) { IsBackground = true }.Start();
            done.WaitOne();
            device.Dispose();
        }
    }
}
