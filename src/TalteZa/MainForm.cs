using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Management;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using TalteZa.Controls;
using TalteZa.Properties;
using ZenlaRel;
using ZenlaRel.Project;
using ZenlaRel.Protocol;
using Utilities;
#if DEBUG
using Debug = System.Diagnostics.Debug;
#endif

namespace TalteZa
{
    public partial class MainForm : Form, IReloadText
    {
        public const int SerialPortMonitorPeriod = 2000;        //ms

        #region 常量及静态域
        public static string info_ExportDone { get; private set; }
        public static string info_SaveDone { get; private set; }
        public static string info_OperationCanceled { get; private set; }
        public static string info_PortInvalid { get; private set; }
        public static string info_OnlyOneFileDrop { get; private set; }
        public static string info_ReloadStopInPrj { get; private set; }
        public static string info_SaveBoxCaption { get; private set; }
        public static string info_SaveBoxText { get; private set; }
        public static string info_ProjectSavedCanceled { get; private set; }
        public static string info_ProjectMustSaved { get; private set; }

        public static string info_PortInserted { get; private set; }
        public static string info_PortRemoved { get; private set; }

        public static string info_AppCrashed { get; private set; }
        public static string info_AppStopText { get; private set; }

        public static string str_SerialPort { get; private set; }
        public static string str_ProgrammerEdit { get; private set; }
        public static string str_ProjectEdit { get; private set; }

        public static string str_Program  { get; private set; }
        public static string str_Erase { get; private set; }
        public static string str_Programmer { get; private set; }

        public static string tip_PrjCollapseBtn_Expand { get; private set; }
        public static string tip_PrjCollapseBtn_Collapse { get; private set; }

        public static string tip_GenericPara_AutoReset { get; private set; }


        public static void ReloadStaticText(IGetText iRes)
        {
            info_ExportDone = iRes.GetText("MainForm.ExportDone");
            info_SaveDone = iRes.GetText("MainForm.SaveDone");
            info_OperationCanceled = iRes.GetText("MainForm.OperationCanceled");
            info_PortInvalid = iRes.GetText("MainForm.PortInvalid");
            info_OnlyOneFileDrop = iRes.GetText("MainForm.OnlyOneFileDrop");
            info_ReloadStopInPrj = iRes.GetText("MainForm.ReloadStopInPrj");
            info_SaveBoxCaption = iRes.GetText("MainForm.SaveBoxCaption");
            info_SaveBoxText = iRes.GetText("MainForm.SaveBoxText");
            info_ProjectSavedCanceled = iRes.GetText("MainForm.ProjectSaveCanceled");
            info_ProjectMustSaved = iRes.GetText("MainForm.ProjectMustSaved");


            info_PortInserted = iRes.GetText("MainForm.PortInserted");
            info_PortRemoved = iRes.GetText("MainForm.PortRemoved");

            info_AppCrashed = iRes.GetText("MainForm.AppCrashed");
            info_AppStopText = iRes.GetText("MainForm.AppStopText");

            str_SerialPort = iRes.GetText("MainForm.SerialPort");
            str_ProgrammerEdit = iRes.GetText("MainForm.ProgrammerEdit");
            str_ProjectEdit = iRes.GetText("MainForm.ProjectEdit");

            str_Program = iRes.GetText("MainForm.Program");
            str_Erase = iRes.GetText("MainForm.Erase");
            str_Programmer = iRes.GetText("MainForm.Programmer");

            tip_PrjCollapseBtn_Expand = iRes.GetText("MainForm.CollapseBtn.ExpandTip");
            tip_PrjCollapseBtn_Collapse = iRes.GetText("MainForm.CollapseBtn.CollapseTip");

            tip_GenericPara_AutoReset = iRes.GetText("Para.AutoReset.Tip");
        }
        #endregion

        #region 主窗口成员域
        public const int MaxCount = 10000000;           //成功，失败计数的最大值
        public const string CountStringFormat = "N0";

        public const char UnsaveMark = '*';

        public const string str_zhCN = "zh-CN";
        public const string str_enUS = "en-US";
        public const string DefaultProjectTitle = "Project{0}/8";
        public const string DefaultProgPrjTitle = "Programmer{0}/8";

        public const string SplitMark =
            "\r\n--------------------------------------------------------------------------";
        public const string SplitMarkWithTime =
            "\r\n------------------------------[{0:HH:mm:ss.fff}]------------------------------";
        #region 模块成员
        int _SucceedCount = 0;
        int _FailedCount = 0;
        public int SucceedCount
        {
            get { return _SucceedCount; }
            protected set
            {
                _SucceedCount = value;
                SucceedCountBox.Text = value.ToString(CountStringFormat);
            }
        }
        public int FailedCount
        {
            get { return _FailedCount; }
            protected set
            {
                _FailedCount = value;
                FailedCountBox.Text = value.ToString(CountStringFormat);
            }
        }
        public bool ProgPortSelected // 当前选中的端口是否连接了programmer
        {
            get; protected set;
        }

        TextResource _StrRes;
        #endregion
        #endregion

        #region 模式切换窗口相关成员

        #region 模块成员
        public const string str_PortModeFileFilter = "*.bin|*.bin|*.ktdprj|*.ktdprj";
        public const string str_PrjModeFileFilter = "*.ktdprj|*.ktdprj|*.bin|*.bin";

        public const int HistoryFileList_MaxItemsCount = 8;
        public const int HistoryFileList_MaxWidthPixel = 400;

        ToolStripItem[] mDefaultHistoryListItem;
        Graphics mHistoryFileListGraphic;

        UiFile _IspFile;
        UiFile _CurFile;
        OperatingMode _OperatingMode;
        #endregion
        #endregion

        #region 信息窗口成员
        UpdateLogForm _UpdateLogForm;
        #endregion

        #region 芯片操作相关成员
        const string info_24MHz = "24 MHz";
        const string info_24p576MHz = "24.576 MHz";
        public const string DefaultFileInfo = "-";

        ChipIsp _ChipIsp;
        ProgrammerIsp _ProgIsp;
        UartIspType _IspType;

        TalteZa.Controls.ProgressForm _ProgressForm;

        private void IspInit()
        {
            _ProgressForm = new TalteZa.Controls.ProgressForm();
            _ProgressForm.Shown += ProgressForm_Shown;
            _ProgressForm.CancelHided += ProgressForm_CancelHided;

            // 统一初始化polling芯片编程工具
            _ChipIsp = new ChipIsp();
            _ChipIsp.Report += IspReport;

            _ChipIsp.Progress += _ProgressForm.Progress;
            _ChipIsp.ProgressSet += _ProgressForm.ProgressSet;
            _ChipIsp.BootRestoreHintBox += ChipIsp_BootRestoreHintBox;

            // 统一初始化自主通讯programmer编程工具
            _ProgIsp = new ProgrammerIsp();
            _ProgIsp.Report += ProgrammerReport;
            _ProgIsp.Progress += _ProgressForm.Progress;
            _ProgIsp.ProgressSet += _ProgressForm.ProgressSet;

            this.ProgramBtn.Tag = UartIspType.Program;
            this.ProgramBtn.Click += this.IspBtn_Click;
            this.EraseBtn.Tag = UartIspType.Erase;
            this.EraseBtn.Click += this.IspBtn_Click;

            this.IspFileClearBtn.Click += this.IspFileClearBtn_Click;
        }

        private void ChipIsp_BootRestoreHintBox() {
            MessageBoxEx.Show(this,
                              info_BootRestoreHintText,
                              info_BootRestoreHintCaption,
                              MessageBoxButtons.OK,
                              MessageBoxIcon.Warning,
                              MessageBoxDefaultButton.Button1);
        }

        private void IspFileClearBtn_Click(object sender, EventArgs e)
        {
            _IspFile.ClearFile();
            CurrentFile = _IspFile;
            Report(ReportType.Action, info_ClearIspFile);
        }

        void ProgressForm_CancelHided()
        {
            if (IsSerialPort)
            {
                _ChipIsp.Abort();
            }
            else
            {
                _ProgIsp.Abort();
            }

            Report(ReportType.Fail, info_OperationCanceled);
        }

        private void ProgressForm_Shown(object sender, EventArgs e)
        {
            var port = SerialPortMonitor.GetPortProperties(ComPortBox.SelectedValue as string);
            string err;
            
            if (IsSerialPort)
            {
                switch (_IspType)
                {
                    case UartIspType.Program:
                        err = _ChipIsp.Burn(port);
                        break;
                    case UartIspType.Erase:
                        var file = CurrentFile;
                        err = _ChipIsp.Erase(port, file.AutoReset, file.ShakehandTime);
                        break;
                    case UartIspType.ReadInfo:
                        err = _ChipIsp.ReadChipInfo(port);
                        break;
                    case UartIspType.BootRestore:
                        var chipBootData = (BootPara_BootRestoreSelBox.Enabled) 
                            ? (BootPara_BootRestoreSelBox.SelectedIndex == 1)
                            ? Resources.KT16xxA_FT1123_BootV2_65F4268C 
                            : null : null;
                        err = _ChipIsp.BootRestore(port, chipBootData);
                        break;
                    default:
                        err = Basic.info_NotImplemented;
                        break;
                }
            }
            else
            {
                if(_IspType == UartIspType.Erase)
                {
                    err = _ProgIsp.Erase(port);
                }
                else if (_IspType == UartIspType.Program)
                {
                    err = _ProgIsp.Burn(port);
                }
                else
                {
                    err = Basic.info_NotImplemented;
                }
            }
            if (err != null)
            {
                Report(ReportType.Fail, err);
                _ProgressForm.InvokeHide();
            }
        }

        void IspBtn_Click(object sender, EventArgs e)
        {
            UartIspType ispType = (UartIspType)((Button)sender).Tag;

            if (ispType == UartIspType.BootRestore && MessageBoxEx.Show(this,
                             info_BootRestoreInfo,
                             info_BootRestoreAlert,
                             MessageBoxButtons.OKCancel,
                             MessageBoxIcon.Warning,
                             MessageBoxDefaultButton.Button1) != DialogResult.OK)
            {
                return;
            }

            Report(ReportType.Info, SplitMark);

            if (String.IsNullOrEmpty(ComPortBox.SelectedValue as string))
            {
                Report(ReportType.Fail, info_PortInvalid);
                _IspType = UartIspType.None;
                return;
            }

            _IspType = ispType;
            string msg = null;
            if (ispType == UartIspType.Program || ispType == UartIspType.Erase)
            {
                if (IsSerialPort)
                {
                    if (_IspType == UartIspType.Program)
                    {
                        var toLoad = CurrentFile;
                        string path = toLoad.SourceFilePath;
                        msg = toLoad.LoadFile(path);
                        if (msg == null)
                        {
                            Report(ReportType.Action, ktdprj.info_FileLoaded + Path.GetFileName(path));
                            CurrentFile = toLoad;
                            msg = _ChipIsp.LoadRecord(toLoad);
                        }
                    }
                    else
                    {
                        msg = _ChipIsp.LoadRecord(CurrentFile);
                    }
                }
                else
                {
                    if (_IspType == UartIspType.Program)
                    {
                        if (_Project.FileCount == 0)
                        {
                            msg = ZenlaRel.Basic.info_FileInvalid;
                        }
                        else if (!CheckProjectSave())
                        {
                            msg = info_ProjectMustSaved;
                        }
                        else if (!_ProgIsp.LoadFile(_Project.ProjectData))
                        {
                            msg = ZenlaRel.Basic.info_FileInvalid;
                        }
                        else
                        {
                            msg = null;
                        }
                    }
                }
            }
            else if (ispType == UartIspType.ReadInfo || ispType == UartIspType.BootRestore)
            {
                if (IsSerialPort)
                {
                    msg = _ChipIsp.LoadRecord(CurrentFile);
                }
                else
                {
                    msg = ZenlaRel.Basic.info_NotImplemented;
                }
            }
            if (msg != null)
            {
                Report(ReportType.Fail, msg);
                return;
            }

            _ProgressForm.ShowDialog(this);
        }

        private void IspReport(ProtocolReport type, string info)
        {
            switch (type)
            {
                case ProtocolReport.Success:
                    CountInc(true);
                    _ProgressForm.InvokeHide();
                    Report(ReportType.Success, info);
                    break;

                case ProtocolReport.CommError:
                case ProtocolReport.NACK:
                case ProtocolReport.TimeOut:
                case ProtocolReport.CheckError:
                    CountInc(false);
                    _ProgressForm.InvokeHide();
                    Report(ReportType.Fail, info);
                    break;

                case ProtocolReport.ID:
                case ProtocolReport.Info:
                    Report(ReportType.Info, info);
                    break;

                case ProtocolReport.Stopped:
                    Report(ReportType.Info, String.Format(SplitMarkWithTime, DateTime.Now));
                    break;
            }
        }

        private void ProgrammerReport(ProtocolReport type, string info)
        {
            IspReport(type, info);
            if (type == ProtocolReport.Success)
            {
                if (this.InvokeRequired)
                {
                    this.BeginInvoke(new Action(UiUpdateAfterSucceed));
                }
                else
                {
                    UiUpdateAfterSucceed();
                }
            }
        }

        private void UiUpdateAfterSucceed()
        {
            var type = _ProgIsp.IspType;
            if(type == UartIspType.Program)
            {
                _ProgPrj.LoadFromStream(_Project.ProjectData);
            }
            else if(type == UartIspType.Erase)
            {
                _ProgPrj.Clear();
            }
            else
            {
                return;
            }

            SetPrjCtrls(_ProgPrj, PrjEditElement.ProjectTitle);
        }
        #endregion

        public void ReloadText(IGetText iRes)
        {
            InternalUpdating = true;

            Basic.ReloadStaticText(iRes);
            ktdprj.ReloadStaticText(iRes);
            Protocol.ReloadStaticText(iRes);
            ProgrammerIsp.ReloadStaticText(iRes);

            _ProgIsp.ReloadText(iRes);
            _ChipIsp.ReloadText(iRes);

            ReloadStaticText(iRes);
            ReloadModeRelatedText();

            PortListLabel.Text = iRes.GetText("MainForm.PortList");
            FilePath_TitleLabel.Text = iRes.GetText("MainForm.CurFile");
            _ProgressForm.CancelLabel = iRes.GetText("Progress.Cancel");

            ToolStripMenuItem mi;
            mi = MenuItem_LoadFile;
            mi.Text = iRes.GetText("MenuItem.LoadFile");
            mi.ToolTipText = iRes.GetText("MenuItem.LoadFile.Tip");
            MenuItem_TopMost.Text = iRes.GetText("MenuItem.TopMost");
            HistoryFileList_ClearHistory.Text = iRes.GetText("MenuItem.ClearHistory");
            MenuItem_HistoryFile.ToolTipText = iRes.GetText("MenuItem.HistoryFile.Tip");
            mi = MenuItem_Language;
            mi.Text = iRes.GetText("DisplayName");
            mi.ToolTipText = iRes.GetText("MenuItem.Language.Tip");
            MenuItem_UpdateLog.Text = iRes.GetText("MenuItem.UpdateLog");

            MainTip.SetToolTip(ComPortBox, iRes.GetText("MainForm.ComPortBox.Tip"));

            ParameterGroup.Text = iRes.GetText("Para.Title");

            GenericParaTabPage.Text = iRes.GetText("Para.Generic");
            GenericPara_CrystalLabel.Text = iRes.GetText("Para.Crystal");
            GenericPara_BaudrateLabel.Text = iRes.GetText("Para.Baudrate");
            Control con = GenericPara_MassEraseBox;
            con.Text = iRes.GetText("Para.MassErase");
            MainTip.SetToolTip(con, iRes.GetText("Para.MassErase.Tip"));
            con = GenericPara_AutoResetBox;
            con.Text = iRes.GetText("Para.AutoReset");
            GenericPara_ShakehandTimeLabel.Text = iRes.GetText("Para.ShakehandTime");
            GenericPara_HalfDuplex.Text = iRes.GetText("Para.HalfDuplex");

            ProgParaTabPage.Text = iRes.GetText("Para.Programmer");
            FileInfo_ChangeTimeLabel.Text = iRes.GetText("FileInfo.ChangeTime");
            ProgPara_CountDownBox.Text = iRes.GetText("Para.Countdown");
            ProgPara_BeepBox.Text = iRes.GetText("Para.Beep");
            ProgPara_VppSelBox.Items[(int)VppCtrl.Floating] = iRes.GetText("Para.Floating");

            String str;

            str = iRes.GetText("Para.DisplayName");
            PrjList_Prog_DisplayName.Text = str;
            PrjList_Project_DisplayName.Text = str;
            con = ProgPara_DisplayNameLabel;
            con.Text = str;
            MainTip.SetToolTip(con, iRes.GetText("Para.DisplayName.Tip"));
            MainTip.SetToolTip(ProgPara_CountDownBox, iRes.GetText("Para.Countdown.Tip"));

            EncryptParaTabPage.Text = iRes.GetText("Para.Encrypt");

            FileInfoGroup.Text = iRes.GetText("FileInfo.Title");

            str = iRes.GetText("FileInfo.PartNumber");
            FileInfo_PartNumberLabel.Text = str;
            PrjList_Prog_PartNumber.Text = str;
            PrjList_Project_PartNumber.Text = str;
            str = iRes.GetText("FileInfo.FileSize");
            FileInfo_FileSizeLabel.Text = str;
            PrjList_Prog_FileSize.Text = str;
            PrjList_Project_FileSize.Text = str;
            str = iRes.GetText("FileInfo.Index");
            PrjList_Prog_Index.Text = str;
            PrjList_Project_Index.Text = str;
            str = iRes.GetText("FileInfo.LeftCount");
            PrjList_Prog_LeftCount.Text = str;
            PrjList_Project_LeftCount.Text = str;

            ProgramCountGroup.Text = iRes.GetText("ProgCount.Title");
            SucceedLabel.Text = iRes.GetText("ProgCount.Succeed");
            FailedLabel.Text = iRes.GetText("ProgCount.Failed");

            MainTip.SetToolTip(PrjEdit_AddBtn, iRes.GetText("PrjEdit.AddBtn.Tip"));
            MainTip.SetToolTip(PrjEdit_ExportBtn, iRes.GetText("PrjEdit.ExportBtn.Tip"));

            PrjEditGroup.Text = iRes.GetText("PrjEdit.Title");

            PrjList_ProjectTabPage.Tag = iRes.GetText("PrjEdit.Project");
            SetPrjCtrls(_Project, PrjEditElement.ProjectTitle);
            PrjList_ProgTabPage.Tag = iRes.GetText("PrjEdit.ProgPrj");
            SetPrjCtrls(_ProgPrj, PrjEditElement.ProjectTitle);

            PrjFile_TitleLabel.Text = iRes.GetText("PrjEdit.PrjFile");

            LogRichBox.Text = null;
            LogRichBox.DeselectAll();

            InternalUpdating = false;
        }

        #region 状态栏&菜单
        #region 模块函数
        void ReloadModeRelatedText()
        {
            bool isSerialPort = IsSerialPort;
            MainTip.SetToolTip(PrjEditCollapseBtn,
                               isSerialPort ? tip_PrjCollapseBtn_Expand : tip_PrjCollapseBtn_Collapse);
            MainTip.SetToolTip(GenericPara_AutoResetBox, isSerialPort ? null : tip_GenericPara_AutoReset);

            switch (_OperatingMode)
            {
                case OperatingMode.SerialPort:
                    ModeIndicateLabel.Text = str_SerialPort;
                    break;
                case OperatingMode.ProgrammerEdit:
                    ModeIndicateLabel.Text = str_ProgrammerEdit;
                    break;
                case OperatingMode.ProjectEdit:
                    ModeIndicateLabel.Text = str_ProjectEdit;
                    break;
            }

            var progText = str_Program;
            var eraseText = str_Erase;
            var brPrgText = "\r\n" + str_Programmer;

            if(_OperatingMode == OperatingMode.ProgrammerEdit)
            {
                progText += brPrgText;
                eraseText += brPrgText;
            }
            ProgramBtn.Text = progText;
            EraseBtn.Text = eraseText;
        }
        #endregion

        #region 模块成员
        const string info_FilterChineseAscii = @"[^\u4E00-\u9FA5\x00-\x7F]";
        const string info_FilterNumberBackspace = @"[^0-9\x08]";
        const string info_FilterHexBackspace = @"[^0-9A-Fa-f\x08\x0d]";
        const string info_DefaultKeyText = "F00FA55A";

        private volatile bool InternalUpdating = false;

        BindingSource mBaudrateSource;
        BindingSource mStartSource, mStart_2_Source;

        UiProject _Project, _ProgPrj;
        #endregion
        #endregion

        #region 界面控件
        private IContainer components;
        private MenuStrip MainMenu;
        private ToolStripMenuItem MenuItem_LoadFile;
        private ToolStripMenuItem MenuItem_HistoryFile;
        private ToolStripMenuItem MenuItem_Language;
        private ToolStripMenuItem MenuItem_TopMost;
        private TableLayoutPanel MainLayout;
        private TableLayoutPanel OperateBar;
        private Button ProgramBtn;
        private Button EraseBtn;
        private GroupBoxEx FileInfoGroup;
        private GroupBoxEx ParameterGroup;
        private TableLayoutPanel ComPortBar;
        private Label PortListLabel;
        private TalteZa.Controls.ComPortBox ComPortBox;
        private SplitContainer LogAreaSplit;
        private TableLayoutPanel ProgramCountBar;
        private Label SucceedLabel;
        private TextBoxEx SucceedCountBox;
        private Button SucceedClearBtn;
        private Label FailedLabel;
        private TextBoxEx FailedCountBox;
        private Button FailedClearBtn;
        private TableLayoutPanel FilePathSubBar;
        private Label FilePath_TitleLabel;
        private FilePathBox FilePath_PathBox;
        private RichTextBox LogRichBox;
        private Button PrjEditCollapseBtn;
        private ContextMenuStrip ClearScreenMenu;
        private ToolStripMenuItem ClearScreenItem;
        private TableLayoutPanel FileInfoLayout;
        private Label FileInfo_PartNumberLabel;
        private Label FileInfo_ChangeTimeLabel;
        private Label FileInfo_FileSizeLabel;
        private Label FileInfo_CRC32Label;
        private TextBoxEx FileInfo_ChangeTimeBox;
        private TextBoxEx FileInfo_FileSizeBox;
        private TextBoxEx FileInfo_CRC32Box;
        private TabControl ParameterTabControl;
        private TabPage GenericParaTabPage;
        private TableLayoutPanel GenericParaLayout;
        private Label GenericPara_CrystalLabel;
        private Label GenericPara_BaudrateLabel;
        private CheckBox GenericPara_MassEraseBox;
        private CheckBox GenericPara_AutoResetBox;
        private Label GenericPara_ShakehandTimeLabel;
        private TabPage ProgParaTabPage;
        private GroupBoxEx ProgramCountGroup;
        private TableLayoutPanel ProgParaLayout;
        private CheckBox ProgPara_CountDownBox;
        private CheckBox ProgPara_BeepBox;
        private Label ProgPara_VppLabel;
        private ComboBox ProgPara_VppSelBox;
        private TableLayoutPanel EncryptParaLayout;
        private Button EncryptPara_ExportFileBtn;
        private Label EncryptPara_KeyActionLabel;
        private ComboBox EncryptPara_KeyActionSelBox;
        private Label EncryptPara_KeyHex32Label;
        private ComboBox GenericPara_BaudrateSelBox;
        private ComboBox GenericPara_ShakehandTimeSelBox;
        private GroupBoxEx PrjEditGroup;
        private TableLayoutPanel PrjEditLayout;
        private TableLayoutPanel PrjEditBar;
        private TableLayoutPanel PrjEdit_StartSelSubBar;
        private Label PrjEdit_StartLabel;
        private ComboBox PrjEdit_StartSelBox;
        private Label PrjEdit_Start_2_Label;
        private ComboBox PrjEdit_Start_2_SelBox;
        private Button PrjEdit_AddBtn;
        private Button PrjEdit_RemoveBtn;
        private Button PrjEdit_ExportBtn;
        private Button PrjEdit_UpBtn;
        private Button PrjEdit_DownBtn;
        private TableLayoutPanel PrjFilePathBar;
        private Button PrjFile_SaveBtn;
        private TableLayoutPanel PrjFilePathSubBar;
        private Label PrjFile_TitleLabel;
        private FilePathBox PrjFile_PathBox;
        private TabControl PrjListTabControl;
        private TabPage PrjList_ProgTabPage;
        private TabPage PrjList_ProjectTabPage;
        private ListView PrjList_ProgView;
        private ColumnHeader PrjList_Prog_Index;
        private ColumnHeader PrjList_Prog_DisplayName;
        private ColumnHeader PrjList_Prog_CRC32;
        private ColumnHeader PrjList_Prog_LeftCount;
        private ListView PrjList_ProjectView;
        private ColumnHeader PrjList_Project_Index;
        private ColumnHeader PrjList_Project_DisplayName;
        private ColumnHeader PrjList_Project_CRC32;
        private ColumnHeader PrjList_Project_LeftCount;
        private ContextMenuStrip HistoryFileList;
        private ToolStripSeparator HistoryFileList_Separator;
        private ToolStripMenuItem HistoryFileList_ClearHistory;
        private OpenFileDialog OpenBinDlg;
        private SaveFileDialog ExportBinDlg;
        private SaveFileDialog SavePrjDlg;
        private CheckBox GenericPara_Xtal24576Btn;
        private Label PrjEdit_ProjectCapacityLabel;
        private ColumnHeader PrjList_Prog_FileSize;
        private ColumnHeader PrjList_Prog_PartNumber;
        private ColumnHeader PrjList_Project_PartNumber;
        private ColumnHeader PrjList_Project_FileSize;
        private Label ProgPara_DisplayNameLabel;
        private TableLayoutPanel ProgramCountSubLayout;
        private OpenFileDialog LoadFileDlg;
        private Label ModeIndicateLabel;
        private RegexTextBox ProgPara_DisplayNameBox;
        private RegexTextBox ProgPara_CountDownInputBox;
        private ToolTip MainTip;
        private CheckBox GenericPara_HalfDuplex;
        private TabPage EncryptParaTabPage;
        private TabPage BootParaTabPage;
        private TableLayoutPanel BootParaLayout;
        private Button BootPara_ReadChipInfoBtn;
        private Button BootPara_FactoryRestoreBtn;
        private TableLayoutPanel FilePathBar;
        private Button IspFileClearBtn;
        private RegexTextBox EncryptPara_KeyInputBox;
        private CheckBox GenericPara_KT021xPlugCheckBox;
        private Label EncryptPara_SourceFileStatusLabel;
        private Label EncryptPara_EncryptedLabel;
        private Button IspFileOpenInFolderBtn;
        private Button PrjFile_OpenInFolderBtn;
        private ComboBoxEx FileInfo_PartNoBox;
        private ToolStripMenuItem MenuItem_UpdateLog;
        private ComboBox BootPara_BootRestoreSelBox;
        private Label BootPara_BootRestoreSelLabel;
        #endregion

        #region 消息处理
        [DllImport("User32.dll", EntryPoint = "SendMessage")]
        private static extern int SendMessage(IntPtr hWnd, int Msg, uint wParam, ref COPYDATASTRUCT_String lParam);
        #endregion
    }
}
