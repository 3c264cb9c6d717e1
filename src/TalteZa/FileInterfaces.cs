using System.Collections.Generic;
using Utilities;
using ZenlaRel;

namespace TalteZa
{
    public enum OperatingMode
    {
        SerialPort = 0,
        ProgrammerEdit,
        ProjectEdit,
    }

    /// <summary>
    /// What the file information panel shows.
    /// </summary>
    public interface IFileInfo
    {
        string SourceFilePath { get; }
        bool OnlyProgramKey { get; }
        IspList IspIndex { get; }
        string PartNumberString { get; }
        string DateTimeString { get; }
        int FileSize { get; }
        string FileCrc32_String { get; }
    }

    /// <summary>
    /// What the generic parameter page shows.
    /// </summary>
    public interface IGenericPara
    {
        bool Editable { get; }
        bool MassErase { get; }
        bool AutoReset { get; }
        bool KT021xPlugSupported { get; }
        bool KT021xPlug { get; }
        int ShakehandTime_SelectedIndex { get; }
        bool HalfDuplex { get; }
        ChipProfile ChipProfile { get; }
        bool Xtal24576 { get; }
        bool XtalChangeSupport { get; }
        List<ValueString<int>> BaudrateList { get; }
        int BaudrateList_SelectedIndex { get; }
    }

    /// <summary>
    /// What the programmer parameter page shows.
    /// </summary>
    public interface IProgPara
    {
        int MaxCount { get; }
        bool ProgEnabled { get; }
        string DisplayName { get; }
        VppCtrl Vpp { get; }
        bool Beep { get; }
    }

    /// <summary>
    /// What the encryption page shows.
    /// </summary>
    public interface IEncryptPara
    {
        bool EncryptSupported { get; }
        KeyAction KeyAction { get; }
        uint Key { get; }
        bool Encrypted { get; }
    }

    /// <summary>
    /// What the boot page shows.
    /// </summary>
    public interface IBootPara
    {
        ChipProfile ChipProfile { get; }
        bool BootSupported { get; }
    }
}
