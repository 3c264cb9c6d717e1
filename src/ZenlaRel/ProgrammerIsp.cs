using System;
using Utilities;
using ZenlaRel.Protocol;

namespace ZenlaRel
{
    /// <summary>
    /// Talks to the stand-alone programmer, which stores a .ktdprj project image.
    /// </summary>
    public class ProgrammerIsp
    {
        public static void ReloadStaticText(IGetText iRes)
        {
        }

        public static bool IsProgrammer(string pnpDeviceId)
        {
            return false;
        }

        public event Action<ProtocolReport, string> Report;
        public event Action<int> Progress;
        public event Action<int> ProgressSet;

        public UartIspType IspType { get; private set; }

        public void ReloadText(IGetText iRes)
        {
        }

        public bool ReadProjectInfo(string comName, out byte[] projectData)
        {
            projectData = null;
            return false;
        }

        public bool LoadFile(byte[] projectData)
        {
            return false;
        }

        public string Burn(DeviceProperties port)
        {
            return Basic.info_NotImplemented;
        }

        public string Erase(DeviceProperties port)
        {
            return Basic.info_NotImplemented;
        }

        public void Abort()
        {
        }
    }
}
