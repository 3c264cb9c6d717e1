/*
 * Provides the main window's basic behaviour: UI language, serial port tracking, file
 * drag-and-drop and loading, a coloured log, switching between operating modes, and receiving a
 * file path from another process through WM_COPYDATA. Internal_ctor runs the init steps in a fixed
 * order and then starts the port monitor; the path passed to the constructor is loaded once the
 * form is shown. Mode is the central shared state: its setter swaps CurrentFile, the project
 * controls and the Program/Erase buttons, while LoadFile and the COM port handler read it or
 * change it. Assigning CurrentFile pushes the file into every parameter panel, and Report marshals
 * onto the UI thread before appending coloured text.
 */
using TalteZa.Controls;
using ZenlaRel;
using ZenlaRel.Project;
using Utilities;
using System;
using System.Runtime.InteropServices;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using System.Drawing;
using System.Collections.Generic;
using System.Globalization;

namespace TalteZa
{
    public partial class MainForm : Form, IReloadText
    {
        /// <summary>
        /// Shows or hides the programmer tab by adding it to the tab collection or taking it out; a
        /// shown page is placed first, selected and focused.
        /// </summary>
        public bool ProgTabPageShown
        {
            get => _ProgTabPageShown;
            protected set
            {
                // Returning early on an unchanged value keeps the page from being inserted into
                // the collection a second time.
                if (value == _ProgTabPageShown) return;
                _ProgTabPageShown = value;
                TabControl.TabPageCollection pages = PrjListTabControl.TabPages;
                TabPage progPage = PrjList_ProgTabPage;
                if (value)
                {
                    pages.Insert(0, progPage);
                    PrjListTabControl.SelectedTab = progPage;
                    progPage.Focus();
                }
                else
                {
                    pages.Remove(progPage);//由于隐藏时，是简单判断选中的Index是否为0，所以插入位置不需考虑。
                }
            }
        }
        /// <summary>
        /// Because this starts as true, a first assignment of true does nothing and a first
        /// assignment of false removes the page.
        /// </summary>
        private bool _ProgTabPageShown = true;

        /// <summary>
        /// This is a reference comparison, so it is false whenever the page has been removed, since
        /// a removed page cannot be selected.
        /// </summary>
        public bool ProgTabPageSelected => (PrjListTabControl.SelectedTab == PrjList_ProgTabPage);

        /// <summary>
        /// Any language other than str_zhCN reads as not Chinese; the setter changes the resource
        /// language and the matching menu flag icon together.
        /// </summary>
        public bool IsChinese
        {
            get => _StrRes.Language == str_zhCN;

            protected set
            {
                _StrRes.Language = value ? str_zhCN : str_enUS;
                MenuItem_Language.Image = value ? Properties.Resources.zh_CN_Icon_16x16 : Properties.Resources.en_US_Icon_16x16;
            }
        }

        /// <summary>
        /// 基本初始化内容
        /// </summary>
        private void BasicInit()
        {
            // Both languages are registered before IsChinese is set, because its setter assigns
            // _StrRes.Language.
            _StrRes = new TextResource();
            _StrRes.AddLanguage(Properties.Resources.zh_CN);
            _StrRes.AddLanguage(Properties.Resources.en_US);

            this.Text = Properties.Resources.ReleaseTitle;

            // Any culture name starting with "zh", such as zh-CN or zh-TW, selects Chinese; every
            // other culture selects English.
            IsChinese = CultureInfo.CurrentCulture.Name.StartsWith("zh");

            // Both clear buttons share one handler, which tells them apart by sender.
            FailedClearBtn.Click += CountClearBtn_Click;
            SucceedClearBtn.Click += CountClearBtn_Click;

            // 串口监视
            SerialPortMonitor.PortInit += SerialPortMonitor_PortInit;
            SerialPortMonitor.PortChanged += SerialPortMonitor_PortChanged;
            ComPortBox.SelectedIndexChanged += ComPortBox_SelectedIndexChanged;

            // 支持文件拖动
            this.DragEnter += MainForm_DragEnter;
            this.DragDrop += MainForm_DragDrop;
        }
        /// <summary>
        /// Only a dropped file list is handled; other payloads are ignored silently, and a drop of
        /// several files is rejected with a message.
        /// </summary>
        private void MainForm_DragDrop(object sender, DragEventArgs e)
        {
            if (!(e.Data.GetData(DataFormats.FileDrop) is string[] fileList)) return;

            if (fileList.Length != 1)
            {
                Report(ReportType.Fail, info_OnlyOneFileDrop);
                return;
            }
            string filePath = fileList[0];
            // The path goes into the history list only when LoadFile reports success.
            if (LoadFile(filePath)) HistoryFileList_Add(filePath);
        }
        private void MainForm_DragEnter(object sender, DragEventArgs e)
        {
            try
            {
                // Link is offered for every drag; DragDrop does the filtering afterwards.
                e.Effect = DragDropEffects.Link;
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Chooses the operating mode from the selected port. A null selection, or a port without
        /// properties, only clears ProgPortSelected. A plain port selects SerialPort, or
        /// ProjectEdit when a saved project has unsaved changes. A programmer port reads the
        /// project from the device and switches to ProgrammerEdit.
        /// </summary>
        private void ComPortBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            string comName = (sender as ComboBox).SelectedValue as string;
            if (comName == null)
            {
                ProgPortSelected = false;
                return;
            }
            DeviceProperties properties = SerialPortMonitor.GetPortProperties(comName);
            if (properties == null)
            {
                ProgPortSelected = false;
                return;
            }
            // The PNP device ID is what identifies a programmer, not the port name.
            bool IsProgPort = ZenlaRel.ProgrammerIsp.IsProgrammer(properties.PNPDeviceID);

            ProgPortSelected = IsProgPort;
            if (IsProgPort == false)
            {
                // Keeping ProjectEdit avoids the SerialPort branch of Mode, which clears _Project.
                if (_Project.PrjFilePath != null && _Project.NeedSave) Mode = OperatingMode.ProjectEdit;
                else Mode = OperatingMode.SerialPort;
                return;
            }

            // 切到下载器模式：
            Report(ReportType.Info, SplitMark);

            // If the device read fails, ProgPortSelected is already true but the mode stays as it
            // was.
            if (!_ProgIsp.ReadProjectInfo(comName, out byte[] buff)) return;
            string loadError = _ProgPrj.LoadFromStream(buff);
            // A load error is reported, but the mode still changes to ProgrammerEdit.
            if (loadError != null) Report(ReportType.Fail, loadError);
            Mode = OperatingMode.ProgrammerEdit;
        }

        #region Count Update

        /// <summary>
        /// Callers on other threads are re-posted with BeginInvoke, so they don't wait; a count
        /// that would go past MaxCount wraps to 0. For example, SucceedCount equal to MaxCount
        /// becomes MaxCount + 1, which exceeds the limit, so it is stored as 0.
        /// </summary>
        private void CountInc(bool IsSucceed)
        {
            if (this.InvokeRequired)
            {
                this.BeginInvoke(new Action<bool>(CountInc), IsSucceed);
                return;
            }

            if (this.IsDisposed) return;

            int newCount;
            if (IsSucceed)
            {
                newCount = SucceedCount + 1;
                if (newCount > MaxCount) newCount = 0;
                SucceedCount = newCount;
            }
            else
            {
                newCount = FailedCount + 1;
                if (newCount > MaxCount) newCount = 0;
                FailedCount = newCount;
            }
        }

        private void CountClearBtn_Click(object sender, EventArgs e)
        {
            // Any sender other than SucceedClearBtn clears the failed count.
            if ((sender as Button) == SucceedClearBtn)
            {
                SucceedCount = 0;
            }
            else
            {
                FailedCount = 0;
            }
        }
        #endregion
        #region COM Port Monitor

        /// <summary>
        /// Removes the port name, or adds it to the list, then logs the event with the port name
        /// appended to the message.
        /// </summary>
        private void SerialPortMonitor_PortChanged(DeviceProperties property, bool IsRemove)
        {
            if (IsRemove)
            {
                ComPortBox.ListRemove(property.Name);
            }
            else
            {
                ComPortBox.ListAddTop(property.Name, true);
            }

            Report(ReportType.Event, (IsRemove ? info_PortRemoved : info_PortInserted) + property.Name);
        }

        /// <summary>
        /// Fills the list from the first port scan and selects index 0 when there is at least one
        /// port; with no ports the selection is left alone.
        /// </summary>
        private void SerialPortMonitor_PortInit(List<DeviceProperties> ports)
        {
            foreach (DeviceProperties p in ports)
            {
                ComPortBox.ListAddTop(p.Name, false);
            }
            if (ports.Count > 0)
            {
                ComPortBox.SelectedIndex = 0;
            }
        }
        #endregion

        /// <summary>
        /// The setter stores the file and refreshes the file info, generic, programmer, encryption
        /// and boot panels in that order. There is no equality check, so assigning the same object
        /// again refreshes the panels after that object has changed.
        /// </summary>
        public UiFile CurrentFile
        {
            get => _CurFile;

            protected set
            {
                _CurFile = value;
                SetFileInfo(value);
                SetGenericPara(value);
                SetProgPara(value);
                SetEncryptPara(value);
                SetBootPara(value);
            }
        }

        #region File Select

        /// <summary>
        /// Hooks the path label and the open-in-folder button, fills the part number list and
        /// creates the default ISP file. The list holds a placeholder at index 0, with profile i at
        /// index i + 1. For example, 3 profiles give 4 items. SetFileInfo uses 1 + (int)isp and the
        /// selection handler uses SelectedIndex - 1 to match this offset.
        /// </summary>
        private void FileInit()
        {
            FilePath_TitleLabel.Click += new EventHandler((object sender, EventArgs e) =>
            {
                Report(ReportType.Info, FilePath_PathBox.FullText);
            });
            IspFileOpenInFolderBtn.Click += new EventHandler((object sender, EventArgs e) =>
            {
                try
                {
                    CurrentFile.SourceFilePath.OpenInExplorer();
                }
                catch (Exception ex)
                {
                    Report(ReportType.Fail, ex.Message);
                }
            });

            // FileInfo
            ChipProfile[] ChipProfs = ChipIsp.ChipProfiles;
            int profCount = ChipProfs.Length;
            string[] partNoItems = new string[profCount + 1];
            partNoItems[0] = DefaultFileInfo;
            for (int i = 0; i < profCount; i++)
            {
                string partLabel = null;
                ChipProfile prof = ChipProfs[i];
                if (prof != null)
                {
                    partLabel = prof.DisplayPartNo;
                }
                // A null profile, or one with no display part number, still takes its slot, so the
                // indexes stay aligned with ChipProfiles.
                if (partLabel == null) partLabel = DefaultFileInfo;
                partNoItems[i + 1] = partLabel;
            }
            FileInfo_PartNoBox.Items.AddRange(partNoItems);
            FileInfo_PartNoBox.SelectedIndexChanged += new EventHandler(FileInfo_PartNoBox_SelectedIndexChanged);

            // KtFile
            _IspFile = new UiFile(ChipIsp.GenericBaudrateList, true, false);
            // Defaults for the serial port file are set before it becomes CurrentFile, so the
            // panels show them.
            _IspFile.Baudrate = 115200;
            _IspFile.ShakehandTime = FileHeader.DefaultShakehandTime;
            CurrentFile = _IspFile;
        }

        private void FileInfo_PartNoBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            // SetFileInfo sets InternalUpdating, so its own selection changes don't reload
            // anything here.
            if (InternalUpdating) return;

            // Entry 3 maps to profile index 2, while the placeholder at 0 becomes (byte)(-1),
            // which is 255 under the default unchecked conversion.
            IspList ispIndex = (IspList)(byte)((sender as ComboBox).SelectedIndex - 1);

            // In serial port mode every selection, the placeholder included, reloads _IspFile as
            // an empty image for that chip.
            if (Mode == OperatingMode.SerialPort)
            {
                _IspFile.KT021xPlug = false;
                _IspFile.LoadEmpty(ispIndex);
                CurrentFile = _IspFile;
            }
            else
            {
                UiFile reloadFile = CurrentFile;
                // FileInfo是通过界面操作的
                if (reloadFile.Valid)
                {
                    if (ispIndex != IspList.Unknown)
                    {
                        reloadFile.KT021xPlug = false;
                        reloadFile.LoadEmpty(ispIndex);
                        CurrentFile = reloadFile;
                    }
                }
                else
                {
                    // With no valid current file, picking a chip inserts an empty entry into the
                    // project instead.
                    if (ispIndex != IspList.Unknown)
                    {
                        var loadResult = _Project.InsertEmpty(ispIndex);
                        Report(loadResult);
                        PrjEdit_Add_UpdateCtrls();
                    }
                }
            }
        }

        /// <summary>
        /// Copies a file's details into the file info controls, with InternalUpdating set so the
        /// combo box doesn't trigger a reload.
        /// </summary>
        private void SetFileInfo(IFileInfo iInfo)
        {
            InternalUpdating = true;
            string filePath = iInfo.SourceFilePath;
            bool noFile = (filePath == null);

            FilePath_PathBox.Text = filePath;

            ComboBoxEx comboBox = FileInfo_PartNoBox;
            if (iInfo.OnlyProgramKey)
            {
                IspList isp = iInfo.IspIndex;
                if (isp == IspList.Unknown)
                {
                    // Item 0 is reset because the other branch may have replaced it with a part
                    // number.
                    comboBox.Items[0] = DefaultFileInfo;
                    comboBox.SelectedIndex = 0;
                }
                else
                {
                    comboBox.SelectedIndex = 1 + (int)isp;
                }
                comboBox.DropDownEnable = true;
            }
            else
            {
                // For a loaded file, item 0 shows its part number and the list is opened only when
                // there is no file in serial port mode, or when the programmer tab is not selected
                // in other modes.
                comboBox.Items[0] = (noFile ? DefaultFileInfo : iInfo.PartNumberString);
                comboBox.SelectedIndex = 0;
                if (Mode == OperatingMode.SerialPort)
                {
                    comboBox.DropDownEnable = noFile;
                }
                else
                {
                    comboBox.DropDownEnable = !ProgTabPageSelected;
                }
            }
            FileInfo_ChangeTimeBox.Text = (noFile ? DefaultFileInfo : iInfo.DateTimeString);
            int fileSize = iInfo.FileSize;
            // A negative size means no size is known, and the placeholder is shown.
            FileInfo_FileSizeBox.Text = (fileSize < 0) ? (DefaultFileInfo) : (FileSizeString.GetDetailString(fileSize));
            FileInfo_CRC32Box.Text = iInfo.FileCrc32_String ?? DefaultFileInfo;

            IspFileClearBtn.Enabled = !noFile;
            IspFileOpenInFolderBtn.Enabled = !noFile;
            InternalUpdating = false;
        }

        /// <summary>
        /// Returns true on success, and false for a null path or any load error, which is reported.
        /// A .ktdprj project (matched case-insensitively) replaces _Project. Any other file loads
        /// into _IspFile in serial port mode, or is appended to _Project in the other modes.
        /// </summary>
        private bool LoadFile(string filePath)
        {
            if (filePath == null) return false;

            bool wasSerialPort = IsSerialPort;

            string errorText = null;
            if (Path.GetExtension(filePath).ToLower() == ".ktdprj")
            {
                // Leaving serial port mode first is needed because the SerialPort branch of Mode
                // clears both projects.
                if (wasSerialPort) Mode = OperatingMode.ProjectEdit;

                _Project.Clear();
                errorText = _Project.Load(filePath);
                if (errorText == null)
                {
                    Report(ReportType.Action, ktdprj.info_FileLoaded + Path.GetFileName(filePath));
                }
                // The project controls are refreshed and the project tab selected even when the
                // load failed.
                SetPrjCtrls(_Project, PrjEditElement.All);
                TabPage page = PrjList_ProjectTabPage;
                PrjListTabControl.SelectedTab = page;
                page.Focus();
            }
            else
            {
                if (wasSerialPort == false)
                {
                    var loadRlt = _Project.AddLast(filePath);
                    if (loadRlt.IsFailed)
                    {
                        errorText = loadRlt.Message;
                    }
                    else
                    {
                        Report(ReportType.Action, loadRlt.Message);
                        PrjEdit_Add_UpdateCtrls();
                    }
                }
                else
                {
                    errorText = _IspFile.LoadFile(filePath);
                    if (errorText == null)
                    {
                        Report(ReportType.Action, ktdprj.info_FileLoaded + Path.GetFileName(filePath));
                    }
                    // Assigning CurrentFile again refreshes the panels, whether or not the load
                    // succeeded.
                    CurrentFile = _IspFile;
                }
            }
            bool IsFailed = errorText != null;
            if (IsFailed)
            {
                Report(ReportType.Fail, errorText);
            }
            else
            {
                // CurrentFile is the newly loaded _IspFile only in serial port mode.
                if (CurrentFile.Encrypted)
                    Report(ReportType.Info, info_FileEncrypted);
            }
            return IsFailed == false;
        }

        #endregion

        #region Log Msg
        private void LogInit()
        {
            // Turning off AutoWordSelection lets Report select exact character ranges to colour
            // them.
            LogRichBox.AutoWordSelection = false;
            ClearScreenItem.Click += new EventHandler((object sender, EventArgs e) =>
            {
                LogRichBox.Text = "";
            });
        }

        /// <summary>
        /// Uses a blocking Invoke, so the caller waits until the text has been appended, unlike
        /// Report, which posts with BeginInvoke.
        /// </summary>
        public void InvokeReport(ReportType type, string info)
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new Action<ReportType, string>(InvokeReport), type, info);
                return;
            }
            Report(type, info);
        }
        /// <summary>
        /// Indexed by the numeric ReportType value; Report uses Black for any value outside the
        /// table.
        /// </summary>
        readonly Color[] ReportColorTable = new Color[]
            {
                Color.Black,    //空
                Color.Olive,    //Event
                Color.Red,      //Fail
                Color.Green,    //Succeed
                Color.Blue,     //Info
                Color.HotPink,  //Action
            };

        /// <summary>
        /// Appends one coloured line, ignoring null or empty text. Text ending in '\0' keeps that
        /// character and gets "\n" after it. Other text, unless it already ends in '\n', gets '\n'
        /// added, which falls outside the coloured range. For example, "OK" at text length 10
        /// becomes "OK\n" and Select(10, 2) colours "OK".
        /// </summary>
        public void Report(ReportType type, string info)
        {
            if (string.IsNullOrEmpty(info)) return;

            if (LogRichBox.InvokeRequired)
            {
                LogRichBox.BeginInvoke(new Action<ReportType, string>(Report), type, info);
                return;
            }
            if (LogRichBox.IsDisposed)
                return;

            int infoLen = info.Length;
            // lastChar and infoLen are taken before the newline is added, and both later steps
            // depend on that.
            char lastChar = info[infoLen - 1];
            switch (lastChar)
            {
                case '\0':
                case '\n': break;
                default: info += '\n'; break;
            }
            int richText_Length = LogRichBox.Text.Length;
            // When the new text would go past MaxLength, the whole log is cleared instead of being
            // trimmed.
            if (richText_Length + infoLen > LogRichBox.MaxLength)
            {
                LogRichBox.Text = null;
                richText_Length = 0;
            }

            LogRichBox.AppendText(info);

            if (lastChar == '\0')
            {
                LogRichBox.AppendText("\n");
                // For "ab\0" at length 10, the added "\n" raises infoLen to 4, so Select(10, 4)
                // colours all of it.
                infoLen++;
            }
            LogRichBox.Select(richText_Length, infoLen);

            int typeIndex = Convert.ToInt32(type);
            if (typeIndex < 0 || typeIndex >= ReportColorTable.Length)
            {
                typeIndex = 0;
            }
            LogRichBox.SelectionColor = ReportColorTable[typeIndex];

            //滚屏到最后
            try
            {
                // Moving the caret to the end and scrolling keeps the newest line visible;
                // failures here are ignored.
                LogRichBox.Select(LogRichBox.Text.Length, 0);
                LogRichBox.ScrollToCaret();
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Each result is logged as Fail when failed and as Info otherwise.
        /// </summary>
        public void Report(List<UiProject.LoadResult> rlt)
        {
            foreach (var v in rlt)
            {
                Report(v.IsFailed ? ReportType.Fail : ReportType.Info, v.Message);
            }
        }
        public void Report(UiProject.LoadResult loadRlt)
        {
            Report(loadRlt.IsFailed ? ReportType.Fail : ReportType.Info, loadRlt.Message);
        }
        #endregion

        #region MAIN程序
        public bool IsSerialPort => (_OperatingMode == OperatingMode.SerialPort);

        /// <summary>
        /// Set only by the constructor that takes a path; MainForm_Shown loads it.
        /// </summary>
        public string PreloadFilePath { get; private set; }
        #region Setting

        /// <summary>
        /// There is no equality check, so assigning the current mode again reruns its branch.
        /// Leaving SerialPort logs a notice. Program and Erase are disabled only in ProjectEdit,
        /// and mode-dependent text is reloaded at the end.
        /// </summary>
        public OperatingMode Mode
        {
            get => _OperatingMode;
            private set
            {
                if (_OperatingMode == OperatingMode.SerialPort && _OperatingMode != value)
                {
                    Report(ReportType.Info, info_ReloadStopInPrj);
                }

                _OperatingMode = value;

                switch (_OperatingMode)
                {
                    case OperatingMode.SerialPort:
                        CurrentFile = _IspFile;

                        // Clearing the port selection drops the programmer port; if this raises
                        // the selection handler, a null value only clears ProgPortSelected.
                        if (ProgPortSelected) ComPortBox.SelectedIndex = -1;
                        // CheckProjectSave runs before either project is cleared.
                        CheckProjectSave();
                        PrjEditCollapsed = true;

                        _Project.Clear();
                        SetPrjCtrls(_Project, PrjEditElement.ProjectTitle);
                        _ProgPrj.Clear();
                        SetPrjCtrls(_ProgPrj, PrjEditElement.ProjectTitle);

                        break;

                    case OperatingMode.ProgrammerEdit:
                        PrjEditCollapsed = false;
                        ProgTabPageShown = true;
                        TabPage page = PrjList_ProgTabPage;
                        PrjListTabControl.SelectedTab = page;
                        page.Focus();

                        SetPrjCtrls(_ProgPrj, PrjEditElement.All);
                        // CurrentFile is emptied in both edit modes, so the file panels stop
                        // showing the serial port file.
                        CurrentFile = UiFile.Empty;// Prog模式下，OpenTabPage不可选中。
                        break;

                    case OperatingMode.ProjectEdit:
                        ProgTabPageShown = false;
                        PrjEditCollapsed = false;

                        SetPrjCtrls(_Project, PrjEditElement.All);
                        CurrentFile = UiFile.Empty;
                        break;
                }

                // Programming and erasing stay available in SerialPort and ProgrammerEdit.
                bool ispAllowed = _OperatingMode != OperatingMode.ProjectEdit;
                ProgramBtn.Enabled = ispAllowed;
                EraseBtn.Enabled = ispAllowed;

                ReloadModeRelatedText();
            }
        }

        #endregion

        #region IPC
        /// <summary>
        /// SendMessage()辅助函数，主要用于发送比较大的字符串
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        private struct COPYDATASTRUCT_String
        {
            /// <summary>
            /// dwData is widened through long into the IntPtr that the message struct requires.
            /// </summary>
            public COPYDATASTRUCT_String(ulong dwdata, string data)
            {
                dwData = new System.IntPtr((long)dwdata);
                lpData = data;
                // Bytes of the ANSI string with its terminating NUL; a null path (no file given)
                // sends none.
                cbData = data == null ? 0 : System.Text.Encoding.Default.GetByteCount(data) + 1;
            }
            /// <summary>
            /// The fields follow the sequential dwData, cbData, lpData layout of the Win32
            /// COPYDATASTRUCT.
            /// </summary>
            public System.IntPtr dwData;
            public int cbData;
            /// <summary>
            /// lpData is marshalled as a pointer to an ANSI string, which matches the byte count
            /// above.
            /// </summary>
            [MarshalAs(UnmanagedType.LPStr)]
            public string lpData;
        }

        /// <summary>
        /// SendMessage is synchronous, so this returns only after the target window has handled the
        /// path; the result is discarded.
        /// </summary>
        public static void SendPreloadPath(IntPtr hWnd, string preloadPath)
        {
            COPYDATASTRUCT_String cds = new COPYDATASTRUCT_String(0, preloadPath);
            _ = SendMessage(hWnd, 0x004A /* WM_COPYDATA */, 0, ref cds);
        }

        /// <summary>
        /// WM_COPYDATA carries a path sent by SendPreloadPath, which is loaded here but not added
        /// to history, unlike a dropped file; all other messages go to the base handler.
        /// </summary>
        protected override void DefWndProc(ref System.Windows.Forms.Message m)
        {
            switch (m.Msg)
            {
                case 0x004A: // WM_COPYDATA
                    {
                        COPYDATASTRUCT_String copyData = (COPYDATASTRUCT_String)m.GetLParam(typeof(COPYDATASTRUCT_String));
                        // A null lpData makes LoadFile return false without loading anything.
                        LoadFile(copyData.lpData);
                        break;
                    }
                default:
                    base.DefWndProc(ref m);
                    break;
            }
        }
        #endregion

        #region Ctor
        public MainForm()
        {
            Internal_ctor();
        }
        /// <summary>
        /// Stores the path before initialising, and MainForm_Shown loads it later.
        /// </summary>
        public MainForm(string preLoadFilePath)
        {
            PreloadFilePath = preLoadFilePath;
            Internal_ctor();
        }
        private void Internal_ctor()
        {
            // BasicInit must come first because it creates _StrRes and the event hooks that the
            // later steps rely on.
            InitializeComponent();

            // 基础设置必须先执行
            BasicInit();

            //Menu
            MenuInit();

            //下载和擦除
            IspInit();

            //Log窗口
            LogInit();

            //Project编辑初始化
            PrjEditInit();

            // 各种属性初始化
            ParametersInit();

            FileInit();

            // ReloadText runs after every init step, so text reaches every control they created.
            ReloadText(_StrRes);

            //窗口
            FormClosing += new FormClosingEventHandler(MainForm_FormClosing);
            FormClosed += MainForm_FormClosed;
            Shown += MainForm_Shown;

            //开启监听
            SerialPortMonitor.Start(SerialPortMonitorPeriod);
        }

        /// <summary>
        /// Releases the port monitor, the encryption module and the progress form once the window
        /// has closed.
        /// </summary>
        private void MainForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            SerialPortMonitor.Dispose();
            ZenlaRel.KtEncryption.Dispose();
            _ProgressForm.Dispose();
            _ProgressForm = null;
        }

        #region Window


        private void MainForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Offers to save the project; the close is never cancelled here.
            CheckProjectSave();
        }

        private void MainForm_Shown(object sender, EventArgs e)
        {
            // Loading waits until the window is visible; a null path does nothing.
            LoadFile(PreloadFilePath);
        }

        /// <summary>
        /// Handles a UI-thread exception by releasing the monitor and encryption, overwriting
        /// TalteZaCrash.log in the current directory with the exception text, showing an error box
        /// and exiting.
        /// </summary>
        public void UiThreadException(object sender, ThreadExceptionEventArgs e)
        {
            SerialPortMonitor.Dispose();
            ZenlaRel.KtEncryption.Dispose();

            File.WriteAllText(Environment.CurrentDirectory + @"\TalteZaCrash.log", e.Exception.ToString());
            MessageBoxEx.Show(this, info_AppStopText, info_AppCrashed, MessageBoxButtons.OK, MessageBoxIcon.Error);
            Application.Exit();
        }

        protected override void Dispose(bool disposing)
        {
            // Standard designer disposal, guarded against a null components container.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        #endregion
        #endregion
    }
}
