/*
 * Registers the KT120xB/KT071xA family for image-file recognition only. The profile has no ISP
 * instance, no boot image and no final-data step.
 */
using System.Collections.Generic;

using ZenlaRel.Protocol;
using Utilities;

namespace ZenlaRel.Chips
{
    public class KT120xB
    {
        #region Profile

        public const string ChipMark = "KTM_TT_V3_flash_";
        public static readonly string[] PartNos;
        public static readonly ChipProfile Profile;

        static KT120xB()
        {
            PartNos = new string[] { "KT120xB", "KT071xA" };
            Profile = new ChipProfile
            {
                DisplayPartNo = "KT120xB/KT071xA",
                PN_Filter = "KT120xB",
                DefaultXtal24576 = false,
                XtalChangeSupport = false,
                KT021xPlugSupported = false,
                BaudrateList = new List<ValueString<int>> { Basic.BaudrateText_3p25M, Basic.BaudrateText_2M, Basic.BaudrateText_1p25M, Basic.BaudrateText_576000, Basic.BaudrateText_256000, Basic.BaudrateText_115200, Basic.BaudrateText_57600 },
                BootFile = null,
                FileIdentify = KT120xB_FileIdentify,
                GetFinalData = null,
                XtalLabelOverride = "26M"
            };
            // With no UartIsp, this profile can identify files but offers no programming instance.
            Profile.UartIsp = null;
        }

        static bool KT120xB_FileIdentify( byte[] data, string fileMark, char[] pn, out bool encrypted )
        {
            encrypted = false;
            // The file mark must equal ChipMark exactly before any part number is looked at.
            if ( fileMark != ChipMark ) return false;

            // Each entry is tried as a prefix of pn from offset 0, and the first match wins; for
            // example, a pn beginning "KT071xA" passes on the second entry. Files of this family
            // are never reported as encrypted.
            foreach ( var prefix in PartNos )
            {
                if ( Basic.FilterMatch( pn, 0, prefix ) ) return true;
            }
            return false;
        }
        #endregion

        #region Instance

        public KT120xB() { }
        #endregion

    }
}
