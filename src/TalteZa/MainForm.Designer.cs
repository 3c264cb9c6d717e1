using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.IO.Ports;
using System.Management;
using System.Windows.Forms;
using Utilities;

namespace TalteZa
{
    public partial class MainForm : Form, IReloadText
    {
        /// <summary>
        /// Designer-generated layout; child layouts stay suspended until every control is placed,
        /// then resume together.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
            this.MainMenu = new System.Windows.Forms.MenuStrip();
            this.MenuItem_LoadFile = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuItem_HistoryFile = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuItem_Language = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuItem_TopMost = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuItem_UpdateLog = new System.Windows.Forms.ToolStripMenuItem();
            this.MainLayout = new System.Windows.Forms.TableLayoutPanel();
            this.OperateBar = new System.Windows.Forms.TableLayoutPanel();
            this.ProgramBtn = new System.Windows.Forms.Button();
            this.EraseBtn = new System.Windows.Forms.Button();
            this.FileInfoGroup = new TalteZa.Controls.GroupBoxEx();
            this.FileInfoLayout = new System.Windows.Forms.TableLayoutPanel();
            this.FileInfo_PartNoBox = new TalteZa.Controls.ComboBoxEx();
            this.FileInfo_PartNumberLabel = new System.Windows.Forms.Label();
            this.FileInfo_ChangeTimeLabel = new System.Windows.Forms.Label();
            this.FileInfo_ChangeTimeBox = new TalteZa.Controls.TextBoxEx();
            this.FileInfo_FileSizeLabel = new System.Windows.Forms.Label();
            this.FileInfo_FileSizeBox = new TalteZa.Controls.TextBoxEx();
            this.FileInfo_CRC32Label = new System.Windows.Forms.Label();
            this.FileInfo_CRC32Box = new TalteZa.Controls.TextBoxEx();
            this.ParameterGroup = new TalteZa.Controls.GroupBoxEx();
            this.ParameterTabControl = new System.Windows.Forms.TabControl();
            this.GenericParaTabPage = new System.Windows.Forms.TabPage();
            this.GenericParaLayout = new System.Windows.Forms.TableLayoutPanel();
            this.GenericPara_KT021xPlugCheckBox = new System.Windows.Forms.CheckBox();
            this.GenericPara_CrystalLabel = new System.Windows.Forms.Label();
            this.GenericPara_Xtal24576Btn = new System.Windows.Forms.CheckBox();
            this.GenericPara_BaudrateLabel = new System.Windows.Forms.Label();
            this.GenericPara_BaudrateSelBox = new System.Windows.Forms.ComboBox();
            this.GenericPara_MassEraseBox = new System.Windows.Forms.CheckBox();
            this.GenericPara_AutoResetBox = new System.Windows.Forms.CheckBox();
            this.GenericPara_ShakehandTimeLabel = new System.Windows.Forms.Label();
            this.GenericPara_ShakehandTimeSelBox = new System.Windows.Forms.ComboBox();
            this.GenericPara_HalfDuplex = new System.Windows.Forms.CheckBox();
            this.ProgParaTabPage = new System.Windows.Forms.TabPage();
            this.ProgParaLayout = new System.Windows.Forms.TableLayoutPanel();
            this.ProgPara_DisplayNameLabel = new System.Windows.Forms.Label();
            this.ProgPara_DisplayNameBox = new TalteZa.Controls.RegexTextBox();
            this.ProgPara_CountDownBox = new System.Windows.Forms.CheckBox();
            this.ProgPara_CountDownInputBox = new TalteZa.Controls.RegexTextBox();
            this.ProgPara_VppLabel = new System.Windows.Forms.Label();
            this.ProgPara_VppSelBox = new System.Windows.Forms.ComboBox();
            this.ProgPara_BeepBox = new System.Windows.Forms.CheckBox();
            this.EncryptParaTabPage = new System.Windows.Forms.TabPage();
            this.EncryptParaLayout = new System.Windows.Forms.TableLayoutPanel();
            this.EncryptPara_SourceFileStatusLabel = new System.Windows.Forms.Label();
            this.EncryptPara_EncryptedLabel = new System.Windows.Forms.Label();
            this.EncryptPara_KeyInputBox = new TalteZa.Controls.RegexTextBox();
            this.EncryptPara_KeyHex32Label = new System.Windows.Forms.Label();
            this.EncryptPara_KeyActionLabel = new System.Windows.Forms.Label();
            this.EncryptPara_KeyActionSelBox = new System.Windows.Forms.ComboBox();
            this.EncryptPara_ExportFileBtn = new System.Windows.Forms.Button();
            this.BootParaTabPage = new System.Windows.Forms.TabPage();
            this.BootParaLayout = new System.Windows.Forms.TableLayoutPanel();
            this.BootPara_ReadChipInfoBtn = new System.Windows.Forms.Button();
            this.BootPara_FactoryRestoreBtn = new System.Windows.Forms.Button();
            this.BootPara_BootRestoreSelBox = new System.Windows.Forms.ComboBox();
            this.BootPara_BootRestoreSelLabel = new System.Windows.Forms.Label();
            this.ComPortBar = new System.Windows.Forms.TableLayoutPanel();
            this.PortListLabel = new System.Windows.Forms.Label();
            this.ComPortBox = new TalteZa.Controls.ComPortBox();
            this.ModeIndicateLabel = new System.Windows.Forms.Label();
            this.LogAreaSplit = new System.Windows.Forms.SplitContainer();
            this.PrjEditGroup = new TalteZa.Controls.GroupBoxEx();
            this.PrjEditLayout = new System.Windows.Forms.TableLayoutPanel();
            this.PrjEditBar = new System.Windows.Forms.TableLayoutPanel();
            this.PrjEdit_StartSelSubBar = new System.Windows.Forms.TableLayoutPanel();
            this.PrjEdit_StartLabel = new System.Windows.Forms.Label();
            this.PrjEdit_StartSelBox = new System.Windows.Forms.ComboBox();
            this.PrjEdit_Start_2_Label = new System.Windows.Forms.Label();
            this.PrjEdit_Start_2_SelBox = new System.Windows.Forms.ComboBox();
            this.PrjEdit_ProjectCapacityLabel = new System.Windows.Forms.Label();
            this.PrjEdit_AddBtn = new System.Windows.Forms.Button();
            this.PrjEdit_RemoveBtn = new System.Windows.Forms.Button();
            this.PrjEdit_ExportBtn = new System.Windows.Forms.Button();
            this.PrjEdit_UpBtn = new System.Windows.Forms.Button();
            this.PrjEdit_DownBtn = new System.Windows.Forms.Button();
            this.PrjFilePathBar = new System.Windows.Forms.TableLayoutPanel();
            this.PrjFile_SaveBtn = new System.Windows.Forms.Button();
            this.PrjFile_OpenInFolderBtn = new System.Windows.Forms.Button();
            this.PrjFilePathSubBar = new System.Windows.Forms.TableLayoutPanel();
            this.PrjFile_TitleLabel = new System.Windows.Forms.Label();
            this.PrjFile_PathBox = new TalteZa.Controls.FilePathBox();
            this.PrjListTabControl = new System.Windows.Forms.TabControl();
            this.PrjList_ProgTabPage = new System.Windows.Forms.TabPage();
            this.PrjList_ProgView = new System.Windows.Forms.ListView();
            this.PrjList_Prog_Index = new System.Windows.Forms.ColumnHeader();
            this.PrjList_Prog_DisplayName = new System.Windows.Forms.ColumnHeader();
            this.PrjList_Prog_PartNumber = new System.Windows.Forms.ColumnHeader();
            this.PrjList_Prog_FileSize = new System.Windows.Forms.ColumnHeader();
            this.PrjList_Prog_CRC32 = new System.Windows.Forms.ColumnHeader();
            this.PrjList_Prog_LeftCount = new System.Windows.Forms.ColumnHeader();
            this.PrjList_ProjectTabPage = new System.Windows.Forms.TabPage();
            this.PrjList_ProjectView = new System.Windows.Forms.ListView();
            this.PrjList_Project_Index = new System.Windows.Forms.ColumnHeader();
            this.PrjList_Project_DisplayName = new System.Windows.Forms.ColumnHeader();
            this.PrjList_Project_PartNumber = new System.Windows.Forms.ColumnHeader();
            this.PrjList_Project_FileSize = new System.Windows.Forms.ColumnHeader();
            this.PrjList_Project_CRC32 = new System.Windows.Forms.ColumnHeader();
            this.PrjList_Project_LeftCount = new System.Windows.Forms.ColumnHeader();
            this.PrjEditCollapseBtn = new System.Windows.Forms.Button();
            this.LogRichBox = new System.Windows.Forms.RichTextBox();
            this.ClearScreenMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.ClearScreenItem = new System.Windows.Forms.ToolStripMenuItem();
            this.ProgramCountGroup = new TalteZa.Controls.GroupBoxEx();
            this.ProgramCountBar = new System.Windows.Forms.TableLayoutPanel();
            this.FailedClearBtn = new System.Windows.Forms.Button();
            this.SucceedClearBtn = new System.Windows.Forms.Button();
            this.ProgramCountSubLayout = new System.Windows.Forms.TableLayoutPanel();
            this.FailedCountBox = new TalteZa.Controls.TextBoxEx();
            this.SucceedLabel = new System.Windows.Forms.Label();
            this.SucceedCountBox = new TalteZa.Controls.TextBoxEx();
            this.FailedLabel = new System.Windows.Forms.Label();
            this.FilePathBar = new System.Windows.Forms.TableLayoutPanel();
            this.IspFileClearBtn = new System.Windows.Forms.Button();
            this.FilePathSubBar = new System.Windows.Forms.TableLayoutPanel();
            this.FilePath_PathBox = new TalteZa.Controls.FilePathBox();
            this.FilePath_TitleLabel = new System.Windows.Forms.Label();
            this.IspFileOpenInFolderBtn = new System.Windows.Forms.Button();
            this.HistoryFileList = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.HistoryFileList_Separator = new System.Windows.Forms.ToolStripSeparator();
            this.HistoryFileList_ClearHistory = new System.Windows.Forms.ToolStripMenuItem();
            this.OpenBinDlg = new System.Windows.Forms.OpenFileDialog();
            this.ExportBinDlg = new System.Windows.Forms.SaveFileDialog();
            this.SavePrjDlg = new System.Windows.Forms.SaveFileDialog();
            this.LoadFileDlg = new System.Windows.Forms.OpenFileDialog();
            this.MainTip = new System.Windows.Forms.ToolTip(this.components);
            this.MainMenu.SuspendLayout();
            this.MainLayout.SuspendLayout();
            this.OperateBar.SuspendLayout();
            this.FileInfoGroup.SuspendLayout();
            this.FileInfoLayout.SuspendLayout();
            this.ParameterGroup.SuspendLayout();
            this.ParameterTabControl.SuspendLayout();
            this.GenericParaTabPage.SuspendLayout();
            this.GenericParaLayout.SuspendLayout();
            this.ProgParaTabPage.SuspendLayout();
            this.ProgParaLayout.SuspendLayout();
            this.EncryptParaTabPage.SuspendLayout();
            this.EncryptParaLayout.SuspendLayout();
            this.BootParaTabPage.SuspendLayout();
            this.BootParaLayout.SuspendLayout();
            this.ComPortBar.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.LogAreaSplit)).BeginInit();
            this.LogAreaSplit.Panel1.SuspendLayout();
            this.LogAreaSplit.Panel2.SuspendLayout();
            this.LogAreaSplit.SuspendLayout();
            this.PrjEditGroup.SuspendLayout();
            this.PrjEditLayout.SuspendLayout();
            this.PrjEditBar.SuspendLayout();
            this.PrjEdit_StartSelSubBar.SuspendLayout();
            this.PrjFilePathBar.SuspendLayout();
            this.PrjFilePathSubBar.SuspendLayout();
            this.PrjListTabControl.SuspendLayout();
            this.PrjList_ProgTabPage.SuspendLayout();
            this.PrjList_ProjectTabPage.SuspendLayout();
            this.ClearScreenMenu.SuspendLayout();
            this.ProgramCountGroup.SuspendLayout();
            this.ProgramCountBar.SuspendLayout();
            this.ProgramCountSubLayout.SuspendLayout();
            this.FilePathBar.SuspendLayout();
            this.FilePathSubBar.SuspendLayout();
            this.HistoryFileList.SuspendLayout();
            this.SuspendLayout();
            // 
            // MainMenu
            // 
            this.MainMenu.Font = new System.Drawing.Font("Times New Roman", 12F);
            this.MainMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.MenuItem_LoadFile,
            this.MenuItem_HistoryFile,
            this.MenuItem_Language,
            this.MenuItem_TopMost,
            this.MenuItem_UpdateLog});
            this.MainMenu.Location = new System.Drawing.Point(0, 0);
            this.MainMenu.Name = "MainMenu";
            this.MainMenu.ShowItemToolTips = true;
            this.MainMenu.Size = new System.Drawing.Size(816, 27);
            this.MainMenu.TabIndex = 0;
            this.MainMenu.Text = "MainMenu";
            // 
            // MenuItem_LoadFile
            // 
            this.MenuItem_LoadFile.Name = "MenuItem_LoadFile";
            this.MenuItem_LoadFile.Size = new System.Drawing.Size(74, 23);
            this.MenuItem_LoadFile.Text = "Load file";
            // 
            // MenuItem_HistoryFile
            // 
            this.MenuItem_HistoryFile.Name = "MenuItem_HistoryFile";
            this.MenuItem_HistoryFile.Size = new System.Drawing.Size(37, 23);
            this.MenuItem_HistoryFile.Text = "▼";
            // 
            // MenuItem_Language
            // 
            this.MenuItem_Language.Image = global::TalteZa.Properties.Resources.en_US_Icon_16x16;
            this.MenuItem_Language.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.MenuItem_Language.Name = "MenuItem_Language";
            this.MenuItem_Language.Size = new System.Drawing.Size(79, 23);
            this.MenuItem_Language.Text = "English";
            // 
            // MenuItem_TopMost
            // 
            this.MenuItem_TopMost.Image = global::TalteZa.Properties.Resources.CheckBoxUnchecked_16x16;
            this.MenuItem_TopMost.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.MenuItem_TopMost.Name = "MenuItem_TopMost";
            this.MenuItem_TopMost.Size = new System.Drawing.Size(93, 23);
            this.MenuItem_TopMost.Text = "TopMost";
            // 
            // MenuItem_UpdateLog
            // 
            this.MenuItem_UpdateLog.Name = "MenuItem_UpdateLog";
            this.MenuItem_UpdateLog.Size = new System.Drawing.Size(90, 23);
            this.MenuItem_UpdateLog.Text = "UpdateLog";
            // 
            // MainLayout
            // 
            this.MainLayout.ColumnCount = 2;
            this.MainLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 69F));
            this.MainLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 31F));
            this.MainLayout.Controls.Add(this.OperateBar, 1, 4);
            this.MainLayout.Controls.Add(this.FileInfoGroup, 1, 2);
            this.MainLayout.Controls.Add(this.ParameterGroup, 1, 1);
            this.MainLayout.Controls.Add(this.ComPortBar, 0, 0);
            this.MainLayout.Controls.Add(this.LogAreaSplit, 0, 1);
            this.MainLayout.Controls.Add(this.ProgramCountGroup, 1, 3);
            this.MainLayout.Controls.Add(this.FilePathBar, 0, 5);
            this.MainLayout.Dock = System.Windows.Forms.DockStyle.Fill;
            this.MainLayout.Location = new System.Drawing.Point(0, 27);
            this.MainLayout.Name = "MainLayout";
            this.MainLayout.RowCount = 6;
            this.MainLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 32F));
            this.MainLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 47F));
            this.MainLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 33F));
            this.MainLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 20F));
            this.MainLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 32F));
            this.MainLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 32F));
            this.MainLayout.Size = new System.Drawing.Size(816, 511);
            this.MainLayout.TabIndex = 1;
            // 
            // OperateBar
            // 
            this.OperateBar.ColumnCount = 2;
            this.OperateBar.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.OperateBar.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.OperateBar.Controls.Add(this.ProgramBtn, 0, 0);
            this.OperateBar.Controls.Add(this.EraseBtn, 1, 0);
            this.OperateBar.Dock = System.Windows.Forms.DockStyle.Fill;
            this.OperateBar.Location = new System.Drawing.Point(563, 446);
            this.OperateBar.Margin = new System.Windows.Forms.Padding(0);
            this.OperateBar.Name = "OperateBar";
            this.OperateBar.RowCount = 1;
            this.MainLayout.SetRowSpan(this.OperateBar, 2);
            this.OperateBar.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.OperateBar.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.OperateBar.Size = new System.Drawing.Size(253, 65);
            this.OperateBar.TabIndex = 0;
            // 
            // ProgramBtn
            // 
            this.ProgramBtn.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ProgramBtn.Font = new System.Drawing.Font("Times New Roman", 10F);
            this.ProgramBtn.Location = new System.Drawing.Point(3, 3);
            this.ProgramBtn.Name = "ProgramBtn";
            this.ProgramBtn.Size = new System.Drawing.Size(120, 59);
            this.ProgramBtn.TabIndex = 0;
            this.ProgramBtn.Text = "Program";
            this.ProgramBtn.UseVisualStyleBackColor = true;
            // 
            // EraseBtn
            // 
            this.EraseBtn.Dock = System.Windows.Forms.DockStyle.Fill;
            this.EraseBtn.Font = new System.Drawing.Font("Times New Roman", 10F);
            this.EraseBtn.Location = new System.Drawing.Point(129, 3);
            this.EraseBtn.Name = "EraseBtn";
            this.EraseBtn.Size = new System.Drawing.Size(121, 59);
            this.EraseBtn.TabIndex = 1;
            this.EraseBtn.Text = "Erase";
            this.EraseBtn.UseVisualStyleBackColor = true;
            // 
            // FileInfoGroup
            // 
            this.FileInfoGroup.BorderColor = System.Drawing.SystemColors.ControlDark;
            this.FileInfoGroup.Controls.Add(this.FileInfoLayout);
            this.FileInfoGroup.Dock = System.Windows.Forms.DockStyle.Fill;
            this.FileInfoGroup.Location = new System.Drawing.Point(566, 230);
            this.FileInfoGroup.Name = "FileInfoGroup";
            this.FileInfoGroup.Size = new System.Drawing.Size(247, 130);
            this.FileInfoGroup.TabIndex = 1;
            this.FileInfoGroup.TabStop = false;
            this.FileInfoGroup.Text = "File information";
            // 
            // FileInfoLayout
            // 
            this.FileInfoLayout.ColumnCount = 2;
            this.FileInfoLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 37.5F));
            this.FileInfoLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 62.5F));
            this.FileInfoLayout.Controls.Add(this.FileInfo_PartNoBox, 1, 0);
            this.FileInfoLayout.Controls.Add(this.FileInfo_PartNumberLabel, 0, 0);
            this.FileInfoLayout.Controls.Add(this.FileInfo_ChangeTimeLabel, 0, 1);
            this.FileInfoLayout.Controls.Add(this.FileInfo_ChangeTimeBox, 1, 1);
            this.FileInfoLayout.Controls.Add(this.FileInfo_FileSizeLabel, 0, 2);
            this.FileInfoLayout.Controls.Add(this.FileInfo_FileSizeBox, 1, 2);
            this.FileInfoLayout.Controls.Add(this.FileInfo_CRC32Label, 0, 3);
            this.FileInfoLayout.Controls.Add(this.FileInfo_CRC32Box, 1, 3);
            this.FileInfoLayout.Dock = System.Windows.Forms.DockStyle.Fill;
            this.FileInfoLayout.Location = new System.Drawing.Point(3, 19);
            this.FileInfoLayout.Name = "FileInfoLayout";
            this.FileInfoLayout.RowCount = 4;
            this.FileInfoLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.FileInfoLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.FileInfoLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.FileInfoLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.FileInfoLayout.Size = new System.Drawing.Size(241, 108);
            this.FileInfoLayout.TabIndex = 0;
            // 
            // FileInfo_PartNoBox
            // 
            this.FileInfo_PartNoBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.FileInfo_PartNoBox.BackColor = System.Drawing.SystemColors.Control;
            this.FileInfo_PartNoBox.DropDownEnable = true;
            this.FileInfo_PartNoBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.FileInfo_PartNoBox.ForeColor = System.Drawing.Color.Blue;
            this.FileInfo_PartNoBox.FormattingEnabled = true;
            this.FileInfo_PartNoBox.ListColor = System.Drawing.Color.Blue;
            this.FileInfo_PartNoBox.Location = new System.Drawing.Point(90, 2);
            this.FileInfo_PartNoBox.Margin = new System.Windows.Forms.Padding(0);
            this.FileInfo_PartNoBox.Name = "FileInfo_PartNoBox";
            this.FileInfo_PartNoBox.Size = new System.Drawing.Size(151, 24);
            this.FileInfo_PartNoBox.TabIndex = 2;
            this.FileInfo_PartNoBox.TextAlign = HorizontalAlignment.Center;
            // 
            // FileInfo_PartNumberLabel
            // 
            this.FileInfo_PartNumberLabel.AutoSize = true;
            this.FileInfo_PartNumberLabel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.FileInfo_PartNumberLabel.Location = new System.Drawing.Point(3, 0);
            this.FileInfo_PartNumberLabel.Name = "FileInfo_PartNumberLabel";
            this.FileInfo_PartNumberLabel.Size = new System.Drawing.Size(84, 27);
            this.FileInfo_PartNumberLabel.TabIndex = 0;
            this.FileInfo_PartNumberLabel.Text = "Part number";
            this.FileInfo_PartNumberLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // FileInfo_ChangeTimeLabel
            // 
            this.FileInfo_ChangeTimeLabel.AutoSize = true;
            this.FileInfo_ChangeTimeLabel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.FileInfo_ChangeTimeLabel.Font = new System.Drawing.Font("Times New Roman", 10F);
            this.FileInfo_ChangeTimeLabel.Location = new System.Drawing.Point(3, 27);
            this.FileInfo_ChangeTimeLabel.Name = "FileInfo_ChangeTimeLabel";
            this.FileInfo_ChangeTimeLabel.Size = new System.Drawing.Size(84, 27);
            this.FileInfo_ChangeTimeLabel.TabIndex = 1;
            this.FileInfo_ChangeTimeLabel.Text = "Change time";
            this.FileInfo_ChangeTimeLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // FileInfo_ChangeTimeBox
            // 
            this.FileInfo_ChangeTimeBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.FileInfo_ChangeTimeBox.BackColor = System.Drawing.SystemColors.Control;
            this.FileInfo_ChangeTimeBox.Font = new System.Drawing.Font("Consolas", 10F);
            this.FileInfo_ChangeTimeBox.ForeColor = System.Drawing.Color.Blue;
            this.FileInfo_ChangeTimeBox.Location = new System.Drawing.Point(90, 29);
            this.FileInfo_ChangeTimeBox.Margin = new System.Windows.Forms.Padding(0);
            this.FileInfo_ChangeTimeBox.MaxLength = 128;
            this.FileInfo_ChangeTimeBox.Name = "FileInfo_ChangeTimeBox";
            this.FileInfo_ChangeTimeBox.ReadOnly = true;
            this.FileInfo_ChangeTimeBox.Size = new System.Drawing.Size(151, 23);
            this.FileInfo_ChangeTimeBox.TabIndex = 7;
            this.FileInfo_ChangeTimeBox.Text = "-";
            this.FileInfo_ChangeTimeBox.TextAlign = HorizontalAlignment.Center;
            // 
            // FileInfo_FileSizeLabel
            // 
            this.FileInfo_FileSizeLabel.AutoSize = true;
            this.FileInfo_FileSizeLabel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.FileInfo_FileSizeLabel.Location = new System.Drawing.Point(3, 54);
            this.FileInfo_FileSizeLabel.Name = "FileInfo_FileSizeLabel";
            this.FileInfo_FileSizeLabel.Size = new System.Drawing.Size(84, 27);
            this.FileInfo_FileSizeLabel.TabIndex = 2;
            this.FileInfo_FileSizeLabel.Text = "File size";
            this.FileInfo_FileSizeLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // FileInfo_FileSizeBox
            // 
            this.FileInfo_FileSizeBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.FileInfo_FileSizeBox.BackColor = System.Drawing.SystemColors.Control;
            this.FileInfo_FileSizeBox.Font = new System.Drawing.Font("Consolas", 10F);
            this.FileInfo_FileSizeBox.ForeColor = System.Drawing.Color.Blue;
            this.FileInfo_FileSizeBox.Location = new System.Drawing.Point(90, 56);
            this.FileInfo_FileSizeBox.Margin = new System.Windows.Forms.Padding(0);
            this.FileInfo_FileSizeBox.MaxLength = 128;
            this.FileInfo_FileSizeBox.Name = "FileInfo_FileSizeBox";
            this.FileInfo_FileSizeBox.ReadOnly = true;
            this.FileInfo_FileSizeBox.Size = new System.Drawing.Size(151, 23);
            this.FileInfo_FileSizeBox.TabIndex = 6;
            this.FileInfo_FileSizeBox.Text = "-";
            this.FileInfo_FileSizeBox.TextAlign = HorizontalAlignment.Center;
            // 
            // FileInfo_CRC32Label
            // 
            this.FileInfo_CRC32Label.AutoSize = true;
            this.FileInfo_CRC32Label.Dock = System.Windows.Forms.DockStyle.Fill;
            this.FileInfo_CRC32Label.Location = new System.Drawing.Point(3, 81);
            this.FileInfo_CRC32Label.Name = "FileInfo_CRC32Label";
            this.FileInfo_CRC32Label.Size = new System.Drawing.Size(84, 27);
            this.FileInfo_CRC32Label.TabIndex = 3;
            this.FileInfo_CRC32Label.Text = "CRC32";
            this.FileInfo_CRC32Label.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // FileInfo_CRC32Box
            // 
            this.FileInfo_CRC32Box.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.FileInfo_CRC32Box.BackColor = System.Drawing.SystemColors.Control;
            this.FileInfo_CRC32Box.Font = new System.Drawing.Font("Consolas", 10F);
            this.FileInfo_CRC32Box.ForeColor = System.Drawing.Color.Blue;
            this.FileInfo_CRC32Box.Location = new System.Drawing.Point(90, 83);
            this.FileInfo_CRC32Box.Margin = new System.Windows.Forms.Padding(0);
            this.FileInfo_CRC32Box.MaxLength = 128;
            this.FileInfo_CRC32Box.Name = "FileInfo_CRC32Box";
            this.FileInfo_CRC32Box.ReadOnly = true;
            this.FileInfo_CRC32Box.Size = new System.Drawing.Size(151, 23);
            this.FileInfo_CRC32Box.TabIndex = 5;
            this.FileInfo_CRC32Box.Text = "-";
            this.FileInfo_CRC32Box.TextAlign = HorizontalAlignment.Center;
            // 
            // ParameterGroup
            // 
            this.ParameterGroup.BorderColor = System.Drawing.SystemColors.ControlDark;
            this.ParameterGroup.Controls.Add(this.ParameterTabControl);
            this.ParameterGroup.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ParameterGroup.Location = new System.Drawing.Point(566, 35);
            this.ParameterGroup.Name = "ParameterGroup";
            this.ParameterGroup.Size = new System.Drawing.Size(247, 189);
            this.ParameterGroup.TabIndex = 2;
            this.ParameterGroup.TabStop = false;
            this.ParameterGroup.Text = "Program parameters";
            // 
            // ParameterTabControl
            // 
            this.ParameterTabControl.Controls.Add(this.GenericParaTabPage);
            this.ParameterTabControl.Controls.Add(this.ProgParaTabPage);
            this.ParameterTabControl.Controls.Add(this.EncryptParaTabPage);
            this.ParameterTabControl.Controls.Add(this.BootParaTabPage);
            this.ParameterTabControl.Location = new System.Drawing.Point(3, 19);
            this.ParameterTabControl.Name = "ParameterTabControl";
            this.ParameterTabControl.SelectedIndex = 0;
            this.ParameterTabControl.Size = new System.Drawing.Size(241, 169);
            this.ParameterTabControl.TabIndex = 0;
            // 
            // GenericParaTabPage
            // 
            this.GenericParaTabPage.BackColor = System.Drawing.SystemColors.Control;
            this.GenericParaTabPage.Controls.Add(this.GenericParaLayout);
            this.GenericParaTabPage.Location = new System.Drawing.Point(4, 24);
            this.GenericParaTabPage.Name = "GenericParaTabPage";
            this.GenericParaTabPage.Size = new System.Drawing.Size(233, 141);
            this.GenericParaTabPage.TabIndex = 0;
            this.GenericParaTabPage.Text = "Generic";
            // 
            // GenericParaLayout
            // 
            this.GenericParaLayout.ColumnCount = 2;
            this.GenericParaLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.GenericParaLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.GenericParaLayout.Controls.Add(this.GenericPara_KT021xPlugCheckBox, 1, 4);
            this.GenericParaLayout.Controls.Add(this.GenericPara_CrystalLabel, 0, 0);
            this.GenericParaLayout.Controls.Add(this.GenericPara_Xtal24576Btn, 1, 0);
            this.GenericParaLayout.Controls.Add(this.GenericPara_BaudrateLabel, 0, 1);
            this.GenericParaLayout.Controls.Add(this.GenericPara_BaudrateSelBox, 1, 1);
            this.GenericParaLayout.Controls.Add(this.GenericPara_MassEraseBox, 0, 2);
            this.GenericParaLayout.Controls.Add(this.GenericPara_AutoResetBox, 1, 2);
            this.GenericParaLayout.Controls.Add(this.GenericPara_ShakehandTimeLabel, 0, 3);
            this.GenericParaLayout.Controls.Add(this.GenericPara_ShakehandTimeSelBox, 1, 3);
            this.GenericParaLayout.Controls.Add(this.GenericPara_HalfDuplex, 0, 4);
            this.GenericParaLayout.Dock = System.Windows.Forms.DockStyle.Fill;
            this.GenericParaLayout.Location = new System.Drawing.Point(0, 0);
            this.GenericParaLayout.Margin = new System.Windows.Forms.Padding(0);
            this.GenericParaLayout.Name = "GenericParaLayout";
            this.GenericParaLayout.RowCount = 5;
            this.GenericParaLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 20F));
            this.GenericParaLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 20F));
            this.GenericParaLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 20F));
            this.GenericParaLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 20F));
            this.GenericParaLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 20F));
            this.GenericParaLayout.Size = new System.Drawing.Size(233, 141);
            this.GenericParaLayout.TabIndex = 0;
            // 
            // GenericPara_KT021xPlugCheckBox
            // 
            this.GenericPara_KT021xPlugCheckBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.GenericPara_KT021xPlugCheckBox.AutoSize = true;
            this.GenericPara_KT021xPlugCheckBox.Location = new System.Drawing.Point(119, 116);
            this.GenericPara_KT021xPlugCheckBox.Name = "GenericPara_KT021xPlugCheckBox";
            this.GenericPara_KT021xPlugCheckBox.Size = new System.Drawing.Size(111, 20);
            this.GenericPara_KT021xPlugCheckBox.TabIndex = 1001;
            this.GenericPara_KT021xPlugCheckBox.Text = "KT021x_Plug";
            this.GenericPara_KT021xPlugCheckBox.UseVisualStyleBackColor = true;
            // 
            // GenericPara_CrystalLabel
            // 
            this.GenericPara_CrystalLabel.AutoSize = true;
            this.GenericPara_CrystalLabel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.GenericPara_CrystalLabel.Location = new System.Drawing.Point(3, 0);
            this.GenericPara_CrystalLabel.Name = "GenericPara_CrystalLabel";
            this.GenericPara_CrystalLabel.Size = new System.Drawing.Size(110, 28);
            this.GenericPara_CrystalLabel.TabIndex = 999;
            this.GenericPara_CrystalLabel.Text = "Crystal";
            this.GenericPara_CrystalLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // GenericPara_Xtal24576Btn
            // 
            this.GenericPara_Xtal24576Btn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.GenericPara_Xtal24576Btn.Appearance = System.Windows.Forms.Appearance.Button;
            this.GenericPara_Xtal24576Btn.Font = new System.Drawing.Font("Consolas", 10F);
            this.GenericPara_Xtal24576Btn.Location = new System.Drawing.Point(119, 3);
            this.GenericPara_Xtal24576Btn.Name = "GenericPara_Xtal24576Btn";
            this.GenericPara_Xtal24576Btn.Size = new System.Drawing.Size(111, 21);
            this.GenericPara_Xtal24576Btn.TabIndex = 0;
            this.GenericPara_Xtal24576Btn.Text = info_24MHz;
            this.GenericPara_Xtal24576Btn.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.GenericPara_Xtal24576Btn.UseVisualStyleBackColor = true;
            // 
            // GenericPara_BaudrateLabel
            // 
            this.GenericPara_BaudrateLabel.AutoSize = true;
            this.GenericPara_BaudrateLabel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.GenericPara_BaudrateLabel.Location = new System.Drawing.Point(3, 28);
            this.GenericPara_BaudrateLabel.Name = "GenericPara_BaudrateLabel";
            this.GenericPara_BaudrateLabel.Size = new System.Drawing.Size(110, 28);
            this.GenericPara_BaudrateLabel.TabIndex = 999;
            this.GenericPara_BaudrateLabel.Text = "Baudrate";
            this.GenericPara_BaudrateLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // GenericPara_BaudrateSelBox
            // 
            this.GenericPara_BaudrateSelBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.GenericPara_BaudrateSelBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.GenericPara_BaudrateSelBox.Font = new System.Drawing.Font("Consolas", 10F);
            this.GenericPara_BaudrateSelBox.FormattingEnabled = true;
            this.GenericPara_BaudrateSelBox.Location = new System.Drawing.Point(119, 31);
            this.GenericPara_BaudrateSelBox.Name = "GenericPara_BaudrateSelBox";
            this.GenericPara_BaudrateSelBox.Size = new System.Drawing.Size(111, 23);
            this.GenericPara_BaudrateSelBox.TabIndex = 1;
            // 
            // GenericPara_MassEraseBox
            // 
            this.GenericPara_MassEraseBox.AutoSize = true;
            this.GenericPara_MassEraseBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.GenericPara_MassEraseBox.Location = new System.Drawing.Point(3, 59);
            this.GenericPara_MassEraseBox.Name = "GenericPara_MassEraseBox";
            this.GenericPara_MassEraseBox.Size = new System.Drawing.Size(110, 22);
            this.GenericPara_MassEraseBox.TabIndex = 2;
            this.GenericPara_MassEraseBox.Text = "Mass erase";
            this.GenericPara_MassEraseBox.UseVisualStyleBackColor = true;
            // 
            // GenericPara_AutoResetBox
            // 
            this.GenericPara_AutoResetBox.AutoSize = true;
            this.GenericPara_AutoResetBox.Checked = true;
            this.GenericPara_AutoResetBox.CheckState = System.Windows.Forms.CheckState.Checked;
            this.GenericPara_AutoResetBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.GenericPara_AutoResetBox.Location = new System.Drawing.Point(119, 59);
            this.GenericPara_AutoResetBox.Name = "GenericPara_AutoResetBox";
            this.GenericPara_AutoResetBox.Size = new System.Drawing.Size(111, 22);
            this.GenericPara_AutoResetBox.TabIndex = 3;
            this.GenericPara_AutoResetBox.Text = "Auto reset";
            this.GenericPara_AutoResetBox.UseVisualStyleBackColor = true;
            // 
            // GenericPara_ShakehandTimeLabel
            // 
            this.GenericPara_ShakehandTimeLabel.AutoSize = true;
            this.GenericPara_ShakehandTimeLabel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.GenericPara_ShakehandTimeLabel.Location = new System.Drawing.Point(3, 84);
            this.GenericPara_ShakehandTimeLabel.Name = "GenericPara_ShakehandTimeLabel";
            this.GenericPara_ShakehandTimeLabel.Size = new System.Drawing.Size(110, 28);
            this.GenericPara_ShakehandTimeLabel.TabIndex = 999;
            this.GenericPara_ShakehandTimeLabel.Text = "Shakehand time";
            this.GenericPara_ShakehandTimeLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // GenericPara_ShakehandTimeSelBox
            // 
            this.GenericPara_ShakehandTimeSelBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.GenericPara_ShakehandTimeSelBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.GenericPara_ShakehandTimeSelBox.Font = new System.Drawing.Font("Consolas", 10F);
            this.GenericPara_ShakehandTimeSelBox.FormattingEnabled = true;
            this.GenericPara_ShakehandTimeSelBox.Items.AddRange(new object[] {
            "500ms",
            "1s",
            "2s",
            "5s",
            "10s",
            "20s"});
            this.GenericPara_ShakehandTimeSelBox.Location = new System.Drawing.Point(119, 87);
            this.GenericPara_ShakehandTimeSelBox.Name = "GenericPara_ShakehandTimeSelBox";
            this.GenericPara_ShakehandTimeSelBox.Size = new System.Drawing.Size(111, 23);
            this.GenericPara_ShakehandTimeSelBox.TabIndex = 4;
            // 
            // GenericPara_HalfDuplex
            // 
            this.GenericPara_HalfDuplex.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.GenericPara_HalfDuplex.AutoSize = true;
            this.GenericPara_HalfDuplex.Location = new System.Drawing.Point(3, 116);
            this.GenericPara_HalfDuplex.Name = "GenericPara_HalfDuplex";
            this.GenericPara_HalfDuplex.Size = new System.Drawing.Size(110, 20);
            this.GenericPara_HalfDuplex.TabIndex = 1000;
            this.GenericPara_HalfDuplex.Text = "Half duplex";
            this.GenericPara_HalfDuplex.UseVisualStyleBackColor = true;
            // 
            // ProgParaTabPage
            // 
            this.ProgParaTabPage.BackColor = System.Drawing.SystemColors.Control;
            this.ProgParaTabPage.Controls.Add(this.ProgParaLayout);
            this.ProgParaTabPage.Location = new System.Drawing.Point(4, 24);
            this.ProgParaTabPage.Name = "ProgParaTabPage";
            this.ProgParaTabPage.Size = new System.Drawing.Size(233, 141);
            this.ProgParaTabPage.TabIndex = 2;
            this.ProgParaTabPage.Text = "Programmer";
            // 
            // ProgParaLayout
            // 
            this.ProgParaLayout.ColumnCount = 2;
            this.ProgParaLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 45F));
            this.ProgParaLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 55F));
            this.ProgParaLayout.Controls.Add(this.ProgPara_DisplayNameLabel, 0, 0);
            this.ProgParaLayout.Controls.Add(this.ProgPara_DisplayNameBox, 1, 0);
            this.ProgParaLayout.Controls.Add(this.ProgPara_CountDownBox, 0, 1);
            this.ProgParaLayout.Controls.Add(this.ProgPara_CountDownInputBox, 1, 1);
            this.ProgParaLayout.Controls.Add(this.ProgPara_VppLabel, 0, 2);
            this.ProgParaLayout.Controls.Add(this.ProgPara_VppSelBox, 1, 2);
            this.ProgParaLayout.Controls.Add(this.ProgPara_BeepBox, 0, 3);
            this.ProgParaLayout.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ProgParaLayout.Enabled = false;
            this.ProgParaLayout.Location = new System.Drawing.Point(0, 0);
            this.ProgParaLayout.Name = "ProgParaLayout";
            this.ProgParaLayout.RowCount = 4;
            this.ProgParaLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.ProgParaLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.ProgParaLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.ProgParaLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.ProgParaLayout.Size = new System.Drawing.Size(233, 141);
            this.ProgParaLayout.TabIndex = 0;
            // 
            // ProgPara_DisplayNameLabel
            // 
            this.ProgPara_DisplayNameLabel.AutoSize = true;
            this.ProgPara_DisplayNameLabel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ProgPara_DisplayNameLabel.Location = new System.Drawing.Point(3, 0);
            this.ProgPara_DisplayNameLabel.Name = "ProgPara_DisplayNameLabel";
            this.ProgPara_DisplayNameLabel.Size = new System.Drawing.Size(98, 35);
            this.ProgPara_DisplayNameLabel.TabIndex = 999;
            this.ProgPara_DisplayNameLabel.Text = "Display name";
            this.ProgPara_DisplayNameLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // ProgPara_DisplayNameBox
            // 
            this.ProgPara_DisplayNameBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.ProgPara_DisplayNameBox.Filter = null;
            this.ProgPara_DisplayNameBox.Font = new System.Drawing.Font("Times New Roman", 12F);
            this.ProgPara_DisplayNameBox.Location = new System.Drawing.Point(107, 4);
            this.ProgPara_DisplayNameBox.MaxLength = 14;
            this.ProgPara_DisplayNameBox.Name = "ProgPara_DisplayNameBox";
            this.ProgPara_DisplayNameBox.Size = new System.Drawing.Size(123, 26);
            this.ProgPara_DisplayNameBox.TabIndex = 0;
            this.ProgPara_DisplayNameBox.TextAlign = HorizontalAlignment.Right;
            // 
            // ProgPara_CountDownBox
            // 
            this.ProgPara_CountDownBox.AutoSize = true;
            this.ProgPara_CountDownBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ProgPara_CountDownBox.Font = new System.Drawing.Font("Times New Roman", 10F);
            this.ProgPara_CountDownBox.Location = new System.Drawing.Point(3, 38);
            this.ProgPara_CountDownBox.Name = "ProgPara_CountDownBox";
            this.ProgPara_CountDownBox.Size = new System.Drawing.Size(98, 29);
            this.ProgPara_CountDownBox.TabIndex = 1;
            this.ProgPara_CountDownBox.Text = "Countdown";
            this.ProgPara_CountDownBox.UseVisualStyleBackColor = true;
            // 
            // ProgPara_CountDownInputBox
            // 
            this.ProgPara_CountDownInputBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.ProgPara_CountDownInputBox.Enabled = false;
            this.ProgPara_CountDownInputBox.Filter = null;
            this.ProgPara_CountDownInputBox.Font = new System.Drawing.Font("Consolas", 12F);
            this.ProgPara_CountDownInputBox.Location = new System.Drawing.Point(107, 39);
            this.ProgPara_CountDownInputBox.MaxLength = 6;
            this.ProgPara_CountDownInputBox.Name = "ProgPara_CountDownInputBox";
            this.ProgPara_CountDownInputBox.Size = new System.Drawing.Size(123, 26);
            this.ProgPara_CountDownInputBox.TabIndex = 2;
            this.ProgPara_CountDownInputBox.Text = "999999";
            this.ProgPara_CountDownInputBox.TextAlign = HorizontalAlignment.Right;
            // 
            // ProgPara_VppLabel
            // 
            this.ProgPara_VppLabel.AutoSize = true;
            this.ProgPara_VppLabel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ProgPara_VppLabel.Location = new System.Drawing.Point(3, 70);
            this.ProgPara_VppLabel.Name = "ProgPara_VppLabel";
            this.ProgPara_VppLabel.Size = new System.Drawing.Size(98, 35);
            this.ProgPara_VppLabel.TabIndex = 999;
            this.ProgPara_VppLabel.Text = "Vpp";
            this.ProgPara_VppLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // ProgPara_VppSelBox
            // 
            this.ProgPara_VppSelBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.ProgPara_VppSelBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ProgPara_VppSelBox.FormattingEnabled = true;
            this.ProgPara_VppSelBox.Items.AddRange(new object[] {
            "3V3",
            "5V",
            "9_12V",
            "Floating"});
            this.ProgPara_VppSelBox.Location = new System.Drawing.Point(107, 77);
            this.ProgPara_VppSelBox.Name = "ProgPara_VppSelBox";
            this.ProgPara_VppSelBox.Size = new System.Drawing.Size(123, 23);
            this.ProgPara_VppSelBox.TabIndex = 3;
            // 
            // ProgPara_BeepBox
            // 
            this.ProgPara_BeepBox.AutoSize = true;
            this.ProgPara_BeepBox.Checked = true;
            this.ProgPara_BeepBox.CheckState = System.Windows.Forms.CheckState.Checked;
            this.ProgPara_BeepBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ProgPara_BeepBox.Location = new System.Drawing.Point(3, 108);
            this.ProgPara_BeepBox.Name = "ProgPara_BeepBox";
            this.ProgPara_BeepBox.Size = new System.Drawing.Size(98, 30);
            this.ProgPara_BeepBox.TabIndex = 4;
            this.ProgPara_BeepBox.Text = "Beep";
            this.ProgPara_BeepBox.UseVisualStyleBackColor = true;
            // 
            // EncryptParaTabPage
            // 
            this.EncryptParaTabPage.BackColor = System.Drawing.SystemColors.Control;
            this.EncryptParaTabPage.Controls.Add(this.EncryptParaLayout);
            this.EncryptParaTabPage.Location = new System.Drawing.Point(4, 24);
            this.EncryptParaTabPage.Name = "EncryptParaTabPage";
            this.EncryptParaTabPage.Padding = new System.Windows.Forms.Padding(3);
            this.EncryptParaTabPage.Size = new System.Drawing.Size(233, 141);
            this.EncryptParaTabPage.TabIndex = 3;
            this.EncryptParaTabPage.Text = "Encrypt";
            // 
            // EncryptParaLayout
            // 
            this.EncryptParaLayout.ColumnCount = 2;
            this.EncryptParaLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.EncryptParaLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.EncryptParaLayout.Controls.Add(this.EncryptPara_SourceFileStatusLabel, 0, 0);
            this.EncryptParaLayout.Controls.Add(this.EncryptPara_EncryptedLabel, 1, 0);
            this.EncryptParaLayout.Controls.Add(this.EncryptPara_KeyInputBox, 1, 2);
            this.EncryptParaLayout.Controls.Add(this.EncryptPara_KeyHex32Label, 0, 2);
            this.EncryptParaLayout.Controls.Add(this.EncryptPara_KeyActionLabel, 0, 1);
            this.EncryptParaLayout.Controls.Add(this.EncryptPara_KeyActionSelBox, 1, 1);
            this.EncryptParaLayout.Controls.Add(this.EncryptPara_ExportFileBtn, 0, 3);
            this.EncryptParaLayout.Dock = System.Windows.Forms.DockStyle.Fill;
            this.EncryptParaLayout.Enabled = false;
            this.EncryptParaLayout.Location = new System.Drawing.Point(3, 3);
            this.EncryptParaLayout.Name = "EncryptParaLayout";
            this.EncryptParaLayout.RowCount = 4;
            this.EncryptParaLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 20F));
            this.EncryptParaLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 20F));
            this.EncryptParaLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 20F));
            this.EncryptParaLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 20F));
            this.EncryptParaLayout.Size = new System.Drawing.Size(227, 135);
            this.EncryptParaLayout.TabIndex = 0;
            // 
            // EncryptPara_SourceFileStatusLabel
            // 
            this.EncryptPara_SourceFileStatusLabel.AutoSize = true;
            this.EncryptPara_SourceFileStatusLabel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.EncryptPara_SourceFileStatusLabel.Location = new System.Drawing.Point(3, 0);
            this.EncryptPara_SourceFileStatusLabel.Name = "EncryptPara_SourceFileStatusLabel";
            this.EncryptPara_SourceFileStatusLabel.Size = new System.Drawing.Size(107, 33);
            this.EncryptPara_SourceFileStatusLabel.TabIndex = 1001;
            this.EncryptPara_SourceFileStatusLabel.Text = "Source file :";
            this.EncryptPara_SourceFileStatusLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // EncryptPara_EncryptedLabel
            // 
            this.EncryptPara_EncryptedLabel.AutoSize = true;
            this.EncryptPara_EncryptedLabel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.EncryptPara_EncryptedLabel.Location = new System.Drawing.Point(116, 0);
            this.EncryptPara_EncryptedLabel.Name = "EncryptPara_EncryptedLabel";
            this.EncryptPara_EncryptedLabel.Size = new System.Drawing.Size(108, 33);
            this.EncryptPara_EncryptedLabel.TabIndex = 1002;
            this.EncryptPara_EncryptedLabel.Text = "Unencrypted";
            this.EncryptPara_EncryptedLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // EncryptPara_KeyInputBox
            // 
            this.EncryptPara_KeyInputBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.EncryptPara_KeyInputBox.Filter = null;
            this.EncryptPara_KeyInputBox.Font = new System.Drawing.Font("Consolas", 12F);
            this.EncryptPara_KeyInputBox.Location = new System.Drawing.Point(116, 69);
            this.EncryptPara_KeyInputBox.Margin = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.EncryptPara_KeyInputBox.MaxLength = 8;
            this.EncryptPara_KeyInputBox.Name = "EncryptPara_KeyInputBox";
            this.EncryptPara_KeyInputBox.Size = new System.Drawing.Size(108, 26);
            this.EncryptPara_KeyInputBox.TabIndex = 1000;
            this.EncryptPara_KeyInputBox.Text = info_DefaultKeyText;
            this.EncryptPara_KeyInputBox.TextAlign = HorizontalAlignment.Right;
            // 
            // EncryptPara_KeyHex32Label
            // 
            this.EncryptPara_KeyHex32Label.AutoSize = true;
            this.EncryptPara_KeyHex32Label.Dock = System.Windows.Forms.DockStyle.Fill;
            this.EncryptPara_KeyHex32Label.Location = new System.Drawing.Point(3, 66);
            this.EncryptPara_KeyHex32Label.Name = "EncryptPara_KeyHex32Label";
            this.EncryptPara_KeyHex32Label.Size = new System.Drawing.Size(107, 33);
            this.EncryptPara_KeyHex32Label.TabIndex = 999;
            this.EncryptPara_KeyHex32Label.Text = "Key hex 32-bit";
            this.EncryptPara_KeyHex32Label.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // EncryptPara_KeyActionLabel
            // 
            this.EncryptPara_KeyActionLabel.AutoSize = true;
            this.EncryptPara_KeyActionLabel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.EncryptPara_KeyActionLabel.Location = new System.Drawing.Point(3, 33);
            this.EncryptPara_KeyActionLabel.Name = "EncryptPara_KeyActionLabel";
            this.EncryptPara_KeyActionLabel.Size = new System.Drawing.Size(107, 33);
            this.EncryptPara_KeyActionLabel.TabIndex = 999;
            this.EncryptPara_KeyActionLabel.Text = "Key action";
            this.EncryptPara_KeyActionLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // EncryptPara_KeyActionSelBox
            // 
            this.EncryptPara_KeyActionSelBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.EncryptPara_KeyActionSelBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.EncryptPara_KeyActionSelBox.FormattingEnabled = true;
            this.EncryptPara_KeyActionSelBox.Items.AddRange(new object[] {
            "Ignore",
            "Write",
            "Clear"});
            this.EncryptPara_KeyActionSelBox.Location = new System.Drawing.Point(116, 39);
            this.EncryptPara_KeyActionSelBox.Margin = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.EncryptPara_KeyActionSelBox.Name = "EncryptPara_KeyActionSelBox";
            this.EncryptPara_KeyActionSelBox.Size = new System.Drawing.Size(108, 23);
            this.EncryptPara_KeyActionSelBox.TabIndex = 4;
            // 
            // EncryptPara_ExportFileBtn
            // 
            this.EncryptParaLayout.SetColumnSpan(this.EncryptPara_ExportFileBtn, 2);
            this.EncryptPara_ExportFileBtn.Dock = System.Windows.Forms.DockStyle.Fill;
            this.EncryptPara_ExportFileBtn.Enabled = false;
            this.EncryptPara_ExportFileBtn.Location = new System.Drawing.Point(3, 104);
            this.EncryptPara_ExportFileBtn.Margin = new System.Windows.Forms.Padding(3, 5, 3, 5);
            this.EncryptPara_ExportFileBtn.Name = "EncryptPara_ExportFileBtn";
            this.EncryptPara_ExportFileBtn.Size = new System.Drawing.Size(221, 26);
            this.EncryptPara_ExportFileBtn.TabIndex = 1;
            this.EncryptPara_ExportFileBtn.Text = "Export encrypted file";
            this.EncryptPara_ExportFileBtn.UseVisualStyleBackColor = true;
            // 
            // BootParaTabPage
            // 
            this.BootParaTabPage.BackColor = System.Drawing.SystemColors.Control;
            this.BootParaTabPage.Controls.Add(this.BootParaLayout);
            this.BootParaTabPage.Font = new System.Drawing.Font("Times New Roman", 10F);
            this.BootParaTabPage.Location = new System.Drawing.Point(4, 24);
            this.BootParaTabPage.Name = "BootParaTabPage";
            this.BootParaTabPage.Padding = new System.Windows.Forms.Padding(3);
            this.BootParaTabPage.Size = new System.Drawing.Size(233, 141);
            this.BootParaTabPage.TabIndex = 4;
            this.BootParaTabPage.Text = "Boot";
            // 
            // BootParaLayout
            // 
            this.BootParaLayout.ColumnCount = 2;
            this.BootParaLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.BootParaLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.BootParaLayout.Controls.Add(this.BootPara_ReadChipInfoBtn, 0, 0);
            this.BootParaLayout.Controls.Add(this.BootPara_FactoryRestoreBtn, 1, 0);
            this.BootParaLayout.Controls.Add(this.BootPara_BootRestoreSelBox, 1, 1);
            this.BootParaLayout.Controls.Add(this.BootPara_BootRestoreSelLabel, 0, 1);
            this.BootParaLayout.Dock = System.Windows.Forms.DockStyle.Fill;
            this.BootParaLayout.Location = new System.Drawing.Point(3, 3);
            this.BootParaLayout.Name = "BootParaLayout";
            this.BootParaLayout.RowCount = 3;
            this.BootParaLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 32F));
            this.BootParaLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 32F));
            this.BootParaLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.BootParaLayout.Size = new System.Drawing.Size(227, 135);
            this.BootParaLayout.TabIndex = 0;
            // 
            // BootPara_ReadChipInfoBtn
            // 
            this.BootPara_ReadChipInfoBtn.Dock = System.Windows.Forms.DockStyle.Fill;
            this.BootPara_ReadChipInfoBtn.Location = new System.Drawing.Point(3, 3);
            this.BootPara_ReadChipInfoBtn.Name = "BootPara_ReadChipInfoBtn";
            this.BootPara_ReadChipInfoBtn.Size = new System.Drawing.Size(107, 26);
            this.BootPara_ReadChipInfoBtn.TabIndex = 0;
            this.BootPara_ReadChipInfoBtn.Text = "Read chip info";
            this.BootPara_ReadChipInfoBtn.UseVisualStyleBackColor = true;
            // 
            // BootPara_FactoryRestoreBtn
            // 
            this.BootPara_FactoryRestoreBtn.Dock = System.Windows.Forms.DockStyle.Fill;
            this.BootPara_FactoryRestoreBtn.Location = new System.Drawing.Point(116, 3);
            this.BootPara_FactoryRestoreBtn.Name = "BootPara_FactoryRestoreBtn";
            this.BootPara_FactoryRestoreBtn.Size = new System.Drawing.Size(108, 26);
            this.BootPara_FactoryRestoreBtn.TabIndex = 1;
            this.BootPara_FactoryRestoreBtn.Text = "Factory restore";
            this.BootPara_FactoryRestoreBtn.UseVisualStyleBackColor = true;
            // 
            // BootPara_BootRestoreSelBox
            // 
            this.BootPara_BootRestoreSelBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.BootPara_BootRestoreSelBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.BootPara_BootRestoreSelBox.FormattingEnabled = true;
            this.BootPara_BootRestoreSelBox.Items.AddRange(new object[] {
            "16xxA02",
            "KT16xxA"});
            this.BootPara_BootRestoreSelBox.Location = new System.Drawing.Point(116, 38);
            this.BootPara_BootRestoreSelBox.Name = "BootPara_BootRestoreSelBox";
            this.BootPara_BootRestoreSelBox.Size = new System.Drawing.Size(108, 23);
            this.BootPara_BootRestoreSelBox.TabIndex = 2;
            // 
            // BootPara_BootRestoreSelLabel
            // 
            this.BootPara_BootRestoreSelLabel.AutoSize = true;
            this.BootPara_BootRestoreSelLabel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.BootPara_BootRestoreSelLabel.Location = new System.Drawing.Point(3, 32);
            this.BootPara_BootRestoreSelLabel.Name = "BootPara_BootRestoreSelLabel";
            this.BootPara_BootRestoreSelLabel.Size = new System.Drawing.Size(107, 32);
            this.BootPara_BootRestoreSelLabel.TabIndex = 3;
            this.BootPara_BootRestoreSelLabel.Text = "Part number :";
            this.BootPara_BootRestoreSelLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // ComPortBar
            // 
            this.ComPortBar.ColumnCount = 3;
            this.MainLayout.SetColumnSpan(this.ComPortBar, 2);
            this.ComPortBar.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 10F));
            this.ComPortBar.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 75F));
            this.ComPortBar.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 15F));
            this.ComPortBar.Controls.Add(this.PortListLabel, 0, 0);
            this.ComPortBar.Controls.Add(this.ComPortBox, 1, 0);
            this.ComPortBar.Controls.Add(this.ModeIndicateLabel, 2, 0);
            this.ComPortBar.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ComPortBar.Location = new System.Drawing.Point(0, 0);
            this.ComPortBar.Margin = new System.Windows.Forms.Padding(0);
            this.ComPortBar.Name = "ComPortBar";
            this.ComPortBar.RowCount = 1;
            this.ComPortBar.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.ComPortBar.Size = new System.Drawing.Size(816, 32);
            this.ComPortBar.TabIndex = 3;
            // 
            // PortListLabel
            // 
            this.PortListLabel.AutoSize = true;
            this.PortListLabel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.PortListLabel.Location = new System.Drawing.Point(3, 0);
            this.PortListLabel.Name = "PortListLabel";
            this.PortListLabel.Size = new System.Drawing.Size(75, 32);
            this.PortListLabel.TabIndex = 0;
            this.PortListLabel.Text = "Port list";
            this.PortListLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // ComPortBox
            // 
            this.ComPortBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.ComPortBox.Font = new System.Drawing.Font("Consolas", 10F);
            this.ComPortBox.FormattingEnabled = true;
            this.ComPortBox.Location = new System.Drawing.Point(84, 4);
            this.ComPortBox.Name = "ComPortBox";
            this.ComPortBox.Size = new System.Drawing.Size(606, 23);
            this.ComPortBox.TabIndex = 1;
            // 
            // ModeIndicateLabel
            // 
            this.ModeIndicateLabel.AutoSize = true;
            this.ModeIndicateLabel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ModeIndicateLabel.Location = new System.Drawing.Point(696, 0);
            this.ModeIndicateLabel.Name = "ModeIndicateLabel";
            this.ModeIndicateLabel.Size = new System.Drawing.Size(117, 32);
            this.ModeIndicateLabel.TabIndex = 2;
            this.ModeIndicateLabel.Text = "Serial port";
            this.ModeIndicateLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // LogAreaSplit
            // 
            this.LogAreaSplit.Dock = System.Windows.Forms.DockStyle.Fill;
            this.LogAreaSplit.Location = new System.Drawing.Point(3, 35);
            this.LogAreaSplit.Name = "LogAreaSplit";
            this.LogAreaSplit.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // LogAreaSplit.Panel1
            // 
            this.LogAreaSplit.Panel1.Controls.Add(this.PrjEditGroup);
            this.LogAreaSplit.Panel1MinSize = 200;
            // 
            // LogAreaSplit.Panel2
            // 
            this.LogAreaSplit.Panel2.Controls.Add(this.PrjEditCollapseBtn);
            this.LogAreaSplit.Panel2.Controls.Add(this.LogRichBox);
            this.LogAreaSplit.Panel2MinSize = 140;
            this.MainLayout.SetRowSpan(this.LogAreaSplit, 4);
            this.LogAreaSplit.Size = new System.Drawing.Size(557, 440);
            this.LogAreaSplit.SplitterDistance = 232;
            this.LogAreaSplit.TabIndex = 4;
            // 
            // PrjEditGroup
            // 
            this.PrjEditGroup.BorderColor = System.Drawing.SystemColors.ControlDark;
            this.PrjEditGroup.Controls.Add(this.PrjEditLayout);
            this.PrjEditGroup.Dock = System.Windows.Forms.DockStyle.Fill;
            this.PrjEditGroup.Location = new System.Drawing.Point(0, 0);
            this.PrjEditGroup.Name = "PrjEditGroup";
            this.PrjEditGroup.Size = new System.Drawing.Size(557, 232);
            this.PrjEditGroup.TabIndex = 0;
            this.PrjEditGroup.TabStop = false;
            this.PrjEditGroup.Text = "Project edit";
            // 
            // PrjEditLayout
            // 
            this.PrjEditLayout.ColumnCount = 1;
            this.PrjEditLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.PrjEditLayout.Controls.Add(this.PrjEditBar, 0, 0);
            this.PrjEditLayout.Controls.Add(this.PrjFilePathBar, 0, 2);
            this.PrjEditLayout.Controls.Add(this.PrjListTabControl, 0, 1);
            this.PrjEditLayout.Dock = System.Windows.Forms.DockStyle.Fill;
            this.PrjEditLayout.Location = new System.Drawing.Point(3, 19);
            this.PrjEditLayout.Margin = new System.Windows.Forms.Padding(0);
            this.PrjEditLayout.Name = "PrjEditLayout";
            this.PrjEditLayout.RowCount = 3;
            this.PrjEditLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 32F));
            this.PrjEditLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.PrjEditLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 32F));
            this.PrjEditLayout.Size = new System.Drawing.Size(551, 210);
            this.PrjEditLayout.TabIndex = 0;
            // 
            // PrjEditBar
            // 
            this.PrjEditBar.ColumnCount = 6;
            this.PrjEditBar.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.PrjEditBar.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 32F));
            this.PrjEditBar.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 32F));
            this.PrjEditBar.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 32F));
            this.PrjEditBar.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 32F));
            this.PrjEditBar.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 32F));
            this.PrjEditBar.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.PrjEditBar.Controls.Add(this.PrjEdit_StartSelSubBar, 0, 0);
            this.PrjEditBar.Controls.Add(this.PrjEdit_AddBtn, 1, 0);
            this.PrjEditBar.Controls.Add(this.PrjEdit_RemoveBtn, 2, 0);
            this.PrjEditBar.Controls.Add(this.PrjEdit_ExportBtn, 3, 0);
            this.PrjEditBar.Controls.Add(this.PrjEdit_UpBtn, 4, 0);
            this.PrjEditBar.Controls.Add(this.PrjEdit_DownBtn, 5, 0);
            this.PrjEditBar.Dock = System.Windows.Forms.DockStyle.Fill;
            this.PrjEditBar.Location = new System.Drawing.Point(0, 0);
            this.PrjEditBar.Margin = new System.Windows.Forms.Padding(0);
            this.PrjEditBar.Name = "PrjEditBar";
            this.PrjEditBar.RowCount = 1;
            this.PrjEditBar.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.PrjEditBar.Size = new System.Drawing.Size(551, 32);
            this.PrjEditBar.TabIndex = 0;
            // 
            // PrjEdit_StartSelSubBar
            // 
            this.PrjEdit_StartSelSubBar.ColumnCount = 5;
            this.PrjEdit_StartSelSubBar.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 17.5F));
            this.PrjEdit_StartSelSubBar.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 12.5F));
            this.PrjEdit_StartSelSubBar.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 22.5F));
            this.PrjEdit_StartSelSubBar.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 12.5F));
            this.PrjEdit_StartSelSubBar.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 35F));
            this.PrjEdit_StartSelSubBar.Controls.Add(this.PrjEdit_StartLabel, 0, 0);
            this.PrjEdit_StartSelSubBar.Controls.Add(this.PrjEdit_StartSelBox, 1, 0);
            this.PrjEdit_StartSelSubBar.Controls.Add(this.PrjEdit_Start_2_Label, 2, 0);
            this.PrjEdit_StartSelSubBar.Controls.Add(this.PrjEdit_Start_2_SelBox, 3, 0);
            this.PrjEdit_StartSelSubBar.Controls.Add(this.PrjEdit_ProjectCapacityLabel, 4, 0);
            this.PrjEdit_StartSelSubBar.Dock = System.Windows.Forms.DockStyle.Fill;
            this.PrjEdit_StartSelSubBar.Location = new System.Drawing.Point(0, 0);
            this.PrjEdit_StartSelSubBar.Margin = new System.Windows.Forms.Padding(0);
            this.PrjEdit_StartSelSubBar.Name = "PrjEdit_StartSelSubBar";
            this.PrjEdit_StartSelSubBar.RowCount = 1;
            this.PrjEdit_StartSelSubBar.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.PrjEdit_StartSelSubBar.Size = new System.Drawing.Size(391, 32);
            this.PrjEdit_StartSelSubBar.TabIndex = 0;
            // 
            // PrjEdit_StartLabel
            // 
            this.PrjEdit_StartLabel.AutoSize = true;
            this.PrjEdit_StartLabel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.PrjEdit_StartLabel.Location = new System.Drawing.Point(3, 0);
            this.PrjEdit_StartLabel.Name = "PrjEdit_StartLabel";
            this.PrjEdit_StartLabel.Size = new System.Drawing.Size(62, 32);
            this.PrjEdit_StartLabel.TabIndex = 0;
            this.PrjEdit_StartLabel.Text = "START";
            this.PrjEdit_StartLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // PrjEdit_StartSelBox
            // 
            this.PrjEdit_StartSelBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.PrjEdit_StartSelBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.PrjEdit_StartSelBox.FormattingEnabled = true;
            this.PrjEdit_StartSelBox.Location = new System.Drawing.Point(71, 4);
            this.PrjEdit_StartSelBox.Name = "PrjEdit_StartSelBox";
            this.PrjEdit_StartSelBox.Size = new System.Drawing.Size(42, 23);
            this.PrjEdit_StartSelBox.TabIndex = 1;
            // 
            // PrjEdit_Start_2_Label
            // 
            this.PrjEdit_Start_2_Label.AutoSize = true;
            this.PrjEdit_Start_2_Label.Dock = System.Windows.Forms.DockStyle.Fill;
            this.PrjEdit_Start_2_Label.Location = new System.Drawing.Point(119, 0);
            this.PrjEdit_Start_2_Label.Name = "PrjEdit_Start_2_Label";
            this.PrjEdit_Start_2_Label.Size = new System.Drawing.Size(81, 32);
            this.PrjEdit_Start_2_Label.TabIndex = 2;
            this.PrjEdit_Start_2_Label.Text = "START_2";
            this.PrjEdit_Start_2_Label.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // PrjEdit_Start_2_SelBox
            // 
            this.PrjEdit_Start_2_SelBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.PrjEdit_Start_2_SelBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.PrjEdit_Start_2_SelBox.FormattingEnabled = true;
            this.PrjEdit_Start_2_SelBox.Location = new System.Drawing.Point(206, 4);
            this.PrjEdit_Start_2_SelBox.Name = "PrjEdit_Start_2_SelBox";
            this.PrjEdit_Start_2_SelBox.Size = new System.Drawing.Size(42, 23);
            this.PrjEdit_Start_2_SelBox.TabIndex = 3;
            // 
            // PrjEdit_ProjectCapacityLabel
            // 
            this.PrjEdit_ProjectCapacityLabel.AutoSize = true;
            this.PrjEdit_ProjectCapacityLabel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.PrjEdit_ProjectCapacityLabel.Font = new System.Drawing.Font("Times New Roman", 9.75F, System.Drawing.FontStyle.Bold);
            this.PrjEdit_ProjectCapacityLabel.Location = new System.Drawing.Point(254, 0);
            this.PrjEdit_ProjectCapacityLabel.Name = "PrjEdit_ProjectCapacityLabel";
            this.PrjEdit_ProjectCapacityLabel.Size = new System.Drawing.Size(134, 32);
            this.PrjEdit_ProjectCapacityLabel.TabIndex = 4;
            this.PrjEdit_ProjectCapacityLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // PrjEdit_AddBtn
            // 
            this.PrjEdit_AddBtn.BackgroundImage = global::TalteZa.Properties.Resources.GreenAddCross_16x16;
            this.PrjEdit_AddBtn.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.PrjEdit_AddBtn.Dock = System.Windows.Forms.DockStyle.Fill;
            this.PrjEdit_AddBtn.Location = new System.Drawing.Point(391, 0);
            this.PrjEdit_AddBtn.Margin = new System.Windows.Forms.Padding(0);
            this.PrjEdit_AddBtn.Name = "PrjEdit_AddBtn";
            this.PrjEdit_AddBtn.Size = new System.Drawing.Size(32, 32);
            this.PrjEdit_AddBtn.TabIndex = 1;
            this.PrjEdit_AddBtn.Tag = "";
            this.PrjEdit_AddBtn.UseVisualStyleBackColor = true;
            // 
            // PrjEdit_RemoveBtn
            // 
            this.PrjEdit_RemoveBtn.BackgroundImage = global::TalteZa.Properties.Resources.RedCross_16x16;
            this.PrjEdit_RemoveBtn.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.PrjEdit_RemoveBtn.Dock = System.Windows.Forms.DockStyle.Fill;
            this.PrjEdit_RemoveBtn.Enabled = false;
            this.PrjEdit_RemoveBtn.Location = new System.Drawing.Point(423, 0);
            this.PrjEdit_RemoveBtn.Margin = new System.Windows.Forms.Padding(0);
            this.PrjEdit_RemoveBtn.Name = "PrjEdit_RemoveBtn";
            this.PrjEdit_RemoveBtn.Size = new System.Drawing.Size(32, 32);
            this.PrjEdit_RemoveBtn.TabIndex = 2;
            this.PrjEdit_RemoveBtn.Tag = "";
            this.PrjEdit_RemoveBtn.UseVisualStyleBackColor = true;
            // 
            // PrjEdit_ExportBtn
            // 
            this.PrjEdit_ExportBtn.BackgroundImage = global::TalteZa.Properties.Resources.Export_16x16;
            this.PrjEdit_ExportBtn.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.PrjEdit_ExportBtn.Dock = System.Windows.Forms.DockStyle.Fill;
            this.PrjEdit_ExportBtn.Enabled = false;
            this.PrjEdit_ExportBtn.Location = new System.Drawing.Point(455, 0);
            this.PrjEdit_ExportBtn.Margin = new System.Windows.Forms.Padding(0);
            this.PrjEdit_ExportBtn.Name = "PrjEdit_ExportBtn";
            this.PrjEdit_ExportBtn.Size = new System.Drawing.Size(32, 32);
            this.PrjEdit_ExportBtn.TabIndex = 3;
            this.PrjEdit_ExportBtn.Tag = "";
            this.PrjEdit_ExportBtn.UseVisualStyleBackColor = true;
            // 
            // PrjEdit_UpBtn
            // 
            this.PrjEdit_UpBtn.BackgroundImage = global::TalteZa.Properties.Resources.UpArrow_16x16;
            this.PrjEdit_UpBtn.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.PrjEdit_UpBtn.Dock = System.Windows.Forms.DockStyle.Fill;
            this.PrjEdit_UpBtn.Enabled = false;
            this.PrjEdit_UpBtn.Location = new System.Drawing.Point(487, 0);
            this.PrjEdit_UpBtn.Margin = new System.Windows.Forms.Padding(0);
            this.PrjEdit_UpBtn.Name = "PrjEdit_UpBtn";
            this.PrjEdit_UpBtn.Size = new System.Drawing.Size(32, 32);
            this.PrjEdit_UpBtn.TabIndex = 4;
            this.PrjEdit_UpBtn.Tag = "";
            this.PrjEdit_UpBtn.UseVisualStyleBackColor = true;
            // 
            // PrjEdit_DownBtn
            // 
            this.PrjEdit_DownBtn.BackgroundImage = global::TalteZa.Properties.Resources.DownArrow_16x16;
            this.PrjEdit_DownBtn.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.PrjEdit_DownBtn.Dock = System.Windows.Forms.DockStyle.Fill;
            this.PrjEdit_DownBtn.Enabled = false;
            this.PrjEdit_DownBtn.Location = new System.Drawing.Point(519, 0);
            this.PrjEdit_DownBtn.Margin = new System.Windows.Forms.Padding(0);
            this.PrjEdit_DownBtn.Name = "PrjEdit_DownBtn";
            this.PrjEdit_DownBtn.Size = new System.Drawing.Size(32, 32);
            this.PrjEdit_DownBtn.TabIndex = 5;
            this.PrjEdit_DownBtn.Tag = "";
            this.PrjEdit_DownBtn.UseVisualStyleBackColor = true;
            // 
            // PrjFilePathBar
            // 
            this.PrjFilePathBar.ColumnCount = 3;
            this.PrjFilePathBar.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.PrjFilePathBar.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 32F));
            this.PrjFilePathBar.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 32F));
            this.PrjFilePathBar.Controls.Add(this.PrjFile_SaveBtn, 2, 0);
            this.PrjFilePathBar.Controls.Add(this.PrjFile_OpenInFolderBtn, 1, 0);
            this.PrjFilePathBar.Controls.Add(this.PrjFilePathSubBar, 0, 0);
            this.PrjFilePathBar.Dock = System.Windows.Forms.DockStyle.Fill;
            this.PrjFilePathBar.Location = new System.Drawing.Point(0, 178);
            this.PrjFilePathBar.Margin = new System.Windows.Forms.Padding(0);
            this.PrjFilePathBar.Name = "PrjFilePathBar";
            this.PrjFilePathBar.RowCount = 1;
            this.PrjFilePathBar.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.PrjFilePathBar.Size = new System.Drawing.Size(551, 32);
            this.PrjFilePathBar.TabIndex = 1;
            // 
            // PrjFile_SaveBtn
            // 
            this.PrjFile_SaveBtn.BackgroundImage = global::TalteZa.Properties.Resources.SaveIcon_16x16;
            this.PrjFile_SaveBtn.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.PrjFile_SaveBtn.Dock = System.Windows.Forms.DockStyle.Fill;
            this.PrjFile_SaveBtn.Enabled = false;
            this.PrjFile_SaveBtn.Location = new System.Drawing.Point(519, 0);
            this.PrjFile_SaveBtn.Margin = new System.Windows.Forms.Padding(0);
            this.PrjFile_SaveBtn.Name = "PrjFile_SaveBtn";
            this.PrjFile_SaveBtn.Size = new System.Drawing.Size(32, 32);
            this.PrjFile_SaveBtn.TabIndex = 0;
            this.PrjFile_SaveBtn.UseVisualStyleBackColor = true;
            // 
            // PrjFile_OpenInFolderBtn
            // 
            this.PrjFile_OpenInFolderBtn.Dock = System.Windows.Forms.DockStyle.Fill;
            this.PrjFile_OpenInFolderBtn.Image = global::TalteZa.Properties.Resources.folder_16x16;
            this.PrjFile_OpenInFolderBtn.Location = new System.Drawing.Point(487, 0);
            this.PrjFile_OpenInFolderBtn.Margin = new System.Windows.Forms.Padding(0);
            this.PrjFile_OpenInFolderBtn.Name = "PrjFile_OpenInFolderBtn";
            this.PrjFile_OpenInFolderBtn.Size = new System.Drawing.Size(32, 32);
            this.PrjFile_OpenInFolderBtn.TabIndex = 2;
            this.PrjFile_OpenInFolderBtn.UseVisualStyleBackColor = true;
            // 
            // PrjFilePathSubBar
            // 
            this.PrjFilePathSubBar.ColumnCount = 2;
            this.PrjFilePathSubBar.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.PrjFilePathSubBar.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 75F));
            this.PrjFilePathSubBar.Controls.Add(this.PrjFile_TitleLabel, 0, 0);
            this.PrjFilePathSubBar.Controls.Add(this.PrjFile_PathBox, 1, 0);
            this.PrjFilePathSubBar.Dock = System.Windows.Forms.DockStyle.Fill;
            this.PrjFilePathSubBar.Location = new System.Drawing.Point(0, 0);
            this.PrjFilePathSubBar.Margin = new System.Windows.Forms.Padding(0);
            this.PrjFilePathSubBar.Name = "PrjFilePathSubBar";
            this.PrjFilePathSubBar.RowCount = 1;
            this.PrjFilePathSubBar.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.PrjFilePathSubBar.Size = new System.Drawing.Size(487, 32);
            this.PrjFilePathSubBar.TabIndex = 1;
            // 
            // PrjFile_TitleLabel
            // 
            this.PrjFile_TitleLabel.AutoSize = true;
            this.PrjFile_TitleLabel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.PrjFile_TitleLabel.Location = new System.Drawing.Point(3, 0);
            this.PrjFile_TitleLabel.Name = "PrjFile_TitleLabel";
            this.PrjFile_TitleLabel.Size = new System.Drawing.Size(115, 32);
            this.PrjFile_TitleLabel.TabIndex = 0;
            this.PrjFile_TitleLabel.Text = "Project file(.ktdprj)";
            this.PrjFile_TitleLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // PrjFile_PathBox
            // 
            this.PrjFile_PathBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.PrjFile_PathBox.BackColor = System.Drawing.SystemColors.Control;
            this.PrjFile_PathBox.ForeColor = System.Drawing.Color.Blue;
            this.PrjFile_PathBox.Location = new System.Drawing.Point(124, 4);
            this.PrjFile_PathBox.Name = "PrjFile_PathBox";
            this.PrjFile_PathBox.ReadOnly = true;
            this.PrjFile_PathBox.Size = new System.Drawing.Size(360, 23);
            this.PrjFile_PathBox.TabIndex = 1;
            // 
            // PrjListTabControl
            // 
            this.PrjListTabControl.Controls.Add(this.PrjList_ProgTabPage);
            this.PrjListTabControl.Controls.Add(this.PrjList_ProjectTabPage);
            this.PrjListTabControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.PrjListTabControl.Location = new System.Drawing.Point(0, 32);
            this.PrjListTabControl.Margin = new System.Windows.Forms.Padding(0);
            this.PrjListTabControl.Name = "PrjListTabControl";
            this.PrjListTabControl.SelectedIndex = 0;
            this.PrjListTabControl.Size = new System.Drawing.Size(551, 146);
            this.PrjListTabControl.TabIndex = 2;
            // 
            // PrjList_ProgTabPage
            // 
            this.PrjList_ProgTabPage.BackColor = System.Drawing.SystemColors.Control;
            this.PrjList_ProgTabPage.Controls.Add(this.PrjList_ProgView);
            this.PrjList_ProgTabPage.Location = new System.Drawing.Point(4, 24);
            this.PrjList_ProgTabPage.Name = "PrjList_ProgTabPage";
            this.PrjList_ProgTabPage.Padding = new System.Windows.Forms.Padding(3);
            this.PrjList_ProgTabPage.Size = new System.Drawing.Size(543, 118);
            this.PrjList_ProgTabPage.TabIndex = 0;
            this.PrjList_ProgTabPage.Text = "Programmer(0/8)";
            // 
            // PrjList_ProgView
            // 
            this.PrjList_ProgView.BackColor = System.Drawing.SystemColors.Control;
            this.PrjList_ProgView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.PrjList_Prog_Index,
            this.PrjList_Prog_DisplayName,
            this.PrjList_Prog_PartNumber,
            this.PrjList_Prog_FileSize,
            this.PrjList_Prog_CRC32,
            this.PrjList_Prog_LeftCount});
            this.PrjList_ProgView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.PrjList_ProgView.Font = new System.Drawing.Font("Times New Roman", 10F);
            this.PrjList_ProgView.FullRowSelect = true;
            this.PrjList_ProgView.GridLines = true;
            this.PrjList_ProgView.HideSelection = false;
            this.PrjList_ProgView.LabelWrap = false;
            this.PrjList_ProgView.Location = new System.Drawing.Point(3, 3);
            this.PrjList_ProgView.MultiSelect = false;
            this.PrjList_ProgView.Name = "PrjList_ProgView";
            this.PrjList_ProgView.Size = new System.Drawing.Size(537, 112);
            this.PrjList_ProgView.TabIndex = 0;
            this.PrjList_ProgView.UseCompatibleStateImageBehavior = false;
            this.PrjList_ProgView.View = System.Windows.Forms.View.Details;
            // 
            // PrjList_Prog_Index
            // 
            this.PrjList_Prog_Index.Text = "Index";
            this.PrjList_Prog_Index.Width = 45;
            // 
            // PrjList_Prog_DisplayName
            // 
            this.PrjList_Prog_DisplayName.Text = "Display name";
            this.PrjList_Prog_DisplayName.TextAlign = HorizontalAlignment.Center;
            this.PrjList_Prog_DisplayName.Width = 145;
            // 
            // PrjList_Prog_PartNumber
            // 
            this.PrjList_Prog_PartNumber.Text = "Part number";
            this.PrjList_Prog_PartNumber.TextAlign = HorizontalAlignment.Center;
            this.PrjList_Prog_PartNumber.Width = 80;
            // 
            // PrjList_Prog_FileSize
            // 
            this.PrjList_Prog_FileSize.Text = "File size";
            this.PrjList_Prog_FileSize.TextAlign = HorizontalAlignment.Center;
            this.PrjList_Prog_FileSize.Width = 80;
            // 
            // PrjList_Prog_CRC32
            // 
            this.PrjList_Prog_CRC32.Text = "CRC32";
            this.PrjList_Prog_CRC32.TextAlign = HorizontalAlignment.Center;
            this.PrjList_Prog_CRC32.Width = 80;
            // 
            // PrjList_Prog_LeftCount
            // 
            this.PrjList_Prog_LeftCount.Text = "Left count";
            this.PrjList_Prog_LeftCount.TextAlign = HorizontalAlignment.Center;
            this.PrjList_Prog_LeftCount.Width = 90;
            // 
            // PrjList_ProjectTabPage
            // 
            this.PrjList_ProjectTabPage.BackColor = System.Drawing.SystemColors.Control;
            this.PrjList_ProjectTabPage.Controls.Add(this.PrjList_ProjectView);
            this.PrjList_ProjectTabPage.Location = new System.Drawing.Point(4, 22);
            this.PrjList_ProjectTabPage.Name = "PrjList_ProjectTabPage";
            this.PrjList_ProjectTabPage.Padding = new System.Windows.Forms.Padding(3);
            this.PrjList_ProjectTabPage.Size = new System.Drawing.Size(543, 122);
            this.PrjList_ProjectTabPage.TabIndex = 1;
            this.PrjList_ProjectTabPage.Text = "Project(0/8)";
            // 
            // PrjList_ProjectView
            // 
            this.PrjList_ProjectView.BackColor = System.Drawing.SystemColors.Control;
            this.PrjList_ProjectView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.PrjList_Project_Index,
            this.PrjList_Project_DisplayName,
            this.PrjList_Project_PartNumber,
            this.PrjList_Project_FileSize,
            this.PrjList_Project_CRC32,
            this.PrjList_Project_LeftCount});
            this.PrjList_ProjectView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.PrjList_ProjectView.ForeColor = System.Drawing.SystemColors.WindowText;
            this.PrjList_ProjectView.FullRowSelect = true;
            this.PrjList_ProjectView.GridLines = true;
            this.PrjList_ProjectView.HideSelection = false;
            this.PrjList_ProjectView.Location = new System.Drawing.Point(3, 3);
            this.PrjList_ProjectView.MultiSelect = false;
            this.PrjList_ProjectView.Name = "PrjList_ProjectView";
            this.PrjList_ProjectView.Size = new System.Drawing.Size(537, 116);
            this.PrjList_ProjectView.TabIndex = 0;
            this.PrjList_ProjectView.UseCompatibleStateImageBehavior = false;
            this.PrjList_ProjectView.View = System.Windows.Forms.View.Details;
            // 
            // PrjList_Project_Index
            // 
            this.PrjList_Project_Index.Text = "Index";
            this.PrjList_Project_Index.Width = 45;
            // 
            // PrjList_Project_DisplayName
            // 
            this.PrjList_Project_DisplayName.Text = "Display name";
            this.PrjList_Project_DisplayName.TextAlign = HorizontalAlignment.Center;
            this.PrjList_Project_DisplayName.Width = 145;
            // 
            // PrjList_Project_PartNumber
            // 
            this.PrjList_Project_PartNumber.Text = "Part number";
            this.PrjList_Project_PartNumber.TextAlign = HorizontalAlignment.Center;
            this.PrjList_Project_PartNumber.Width = 80;
            // 
            // PrjList_Project_FileSize
            // 
            this.PrjList_Project_FileSize.Text = "File size";
            this.PrjList_Project_FileSize.TextAlign = HorizontalAlignment.Center;
            this.PrjList_Project_FileSize.Width = 80;
            // 
            // PrjList_Project_CRC32
            // 
            this.PrjList_Project_CRC32.Text = "CRC32";
            this.PrjList_Project_CRC32.TextAlign = HorizontalAlignment.Center;
            this.PrjList_Project_CRC32.Width = 80;
            // 
            // PrjList_Project_LeftCount
            // 
            this.PrjList_Project_LeftCount.Text = "Left count";
            this.PrjList_Project_LeftCount.TextAlign = HorizontalAlignment.Center;
            this.PrjList_Project_LeftCount.Width = 90;
            // 
            // PrjEditCollapseBtn
            // 
            this.PrjEditCollapseBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.PrjEditCollapseBtn.Location = new System.Drawing.Point(522, 0);
            this.PrjEditCollapseBtn.Name = "PrjEditCollapseBtn";
            this.PrjEditCollapseBtn.Size = new System.Drawing.Size(32, 32);
            this.PrjEditCollapseBtn.TabIndex = 1;
            this.PrjEditCollapseBtn.Text = "▼";
            this.PrjEditCollapseBtn.UseVisualStyleBackColor = true;
            // 
            // LogRichBox
            // 
            this.LogRichBox.ContextMenuStrip = this.ClearScreenMenu;
            this.LogRichBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.LogRichBox.Font = new System.Drawing.Font("Consolas", 10F);
            this.LogRichBox.Location = new System.Drawing.Point(0, 0);
            this.LogRichBox.MaxLength = 8192;
            this.LogRichBox.Name = "LogRichBox";
            this.LogRichBox.ReadOnly = true;
            this.LogRichBox.Size = new System.Drawing.Size(557, 204);
            this.LogRichBox.TabIndex = 0;
            this.LogRichBox.Text = "";
            // 
            // ClearScreenMenu
            // 
            this.ClearScreenMenu.Font = new System.Drawing.Font("Times New Roman", 10F);
            this.ClearScreenMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ClearScreenItem});
            this.ClearScreenMenu.Name = "ClearScreenMenu";
            this.ClearScreenMenu.Size = new System.Drawing.Size(147, 26);
            // 
            // ClearScreenItem
            // 
            this.ClearScreenItem.Image = global::TalteZa.Properties.Resources.ClearIcon_32x32;
            this.ClearScreenItem.Name = "ClearScreenItem";
            this.ClearScreenItem.Size = new System.Drawing.Size(146, 22);
            this.ClearScreenItem.Text = "Clear screen";
            // 
            // ProgramCountGroup
            // 
            this.ProgramCountGroup.BorderColor = System.Drawing.SystemColors.ControlDark;
            this.ProgramCountGroup.Controls.Add(this.ProgramCountBar);
            this.ProgramCountGroup.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ProgramCountGroup.Location = new System.Drawing.Point(566, 366);
            this.ProgramCountGroup.Name = "ProgramCountGroup";
            this.ProgramCountGroup.Size = new System.Drawing.Size(247, 77);
            this.ProgramCountGroup.TabIndex = 7;
            this.ProgramCountGroup.TabStop = false;
            this.ProgramCountGroup.Text = "Program count";
            // 
            // ProgramCountBar
            // 
            this.ProgramCountBar.ColumnCount = 2;
            this.ProgramCountBar.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.ProgramCountBar.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 32F));
            this.ProgramCountBar.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.ProgramCountBar.Controls.Add(this.FailedClearBtn, 1, 1);
            this.ProgramCountBar.Controls.Add(this.SucceedClearBtn, 1, 0);
            this.ProgramCountBar.Controls.Add(this.ProgramCountSubLayout, 0, 0);
            this.ProgramCountBar.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ProgramCountBar.Location = new System.Drawing.Point(3, 19);
            this.ProgramCountBar.Margin = new System.Windows.Forms.Padding(0);
            this.ProgramCountBar.Name = "ProgramCountBar";
            this.ProgramCountBar.RowCount = 2;
            this.ProgramCountBar.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.ProgramCountBar.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.ProgramCountBar.Size = new System.Drawing.Size(241, 55);
            this.ProgramCountBar.TabIndex = 5;
            // 
            // FailedClearBtn
            // 
            this.FailedClearBtn.BackgroundImage = global::TalteZa.Properties.Resources.RedCross_16x16;
            this.FailedClearBtn.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.FailedClearBtn.Dock = System.Windows.Forms.DockStyle.Fill;
            this.FailedClearBtn.Location = new System.Drawing.Point(209, 27);
            this.FailedClearBtn.Margin = new System.Windows.Forms.Padding(0);
            this.FailedClearBtn.Name = "FailedClearBtn";
            this.FailedClearBtn.Size = new System.Drawing.Size(32, 28);
            this.FailedClearBtn.TabIndex = 0;
            this.FailedClearBtn.UseVisualStyleBackColor = true;
            // 
            // SucceedClearBtn
            // 
            this.SucceedClearBtn.BackgroundImage = global::TalteZa.Properties.Resources.RedCross_16x16;
            this.SucceedClearBtn.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.SucceedClearBtn.Dock = System.Windows.Forms.DockStyle.Fill;
            this.SucceedClearBtn.Location = new System.Drawing.Point(209, 0);
            this.SucceedClearBtn.Margin = new System.Windows.Forms.Padding(0);
            this.SucceedClearBtn.Name = "SucceedClearBtn";
            this.SucceedClearBtn.Size = new System.Drawing.Size(32, 27);
            this.SucceedClearBtn.TabIndex = 0;
            this.SucceedClearBtn.UseVisualStyleBackColor = true;
            // 
            // ProgramCountSubLayout
            // 
            this.ProgramCountSubLayout.ColumnCount = 2;
            this.ProgramCountSubLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 45F));
            this.ProgramCountSubLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 55F));
            this.ProgramCountSubLayout.Controls.Add(this.FailedCountBox, 1, 1);
            this.ProgramCountSubLayout.Controls.Add(this.SucceedLabel, 0, 0);
            this.ProgramCountSubLayout.Controls.Add(this.SucceedCountBox, 1, 0);
            this.ProgramCountSubLayout.Controls.Add(this.FailedLabel, 0, 1);
            this.ProgramCountSubLayout.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ProgramCountSubLayout.Location = new System.Drawing.Point(0, 0);
            this.ProgramCountSubLayout.Margin = new System.Windows.Forms.Padding(0);
            this.ProgramCountSubLayout.Name = "ProgramCountSubLayout";
            this.ProgramCountSubLayout.RowCount = 2;
            this.ProgramCountBar.SetRowSpan(this.ProgramCountSubLayout, 2);
            this.ProgramCountSubLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.ProgramCountSubLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.ProgramCountSubLayout.Size = new System.Drawing.Size(209, 55);
            this.ProgramCountSubLayout.TabIndex = 2;
            // 
            // FailedCountBox
            // 
            this.FailedCountBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.FailedCountBox.BackColor = System.Drawing.SystemColors.Control;
            this.FailedCountBox.Font = new System.Drawing.Font("Consolas", 10F);
            this.FailedCountBox.ForeColor = System.Drawing.Color.Red;
            this.FailedCountBox.Location = new System.Drawing.Point(97, 29);
            this.FailedCountBox.Margin = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.FailedCountBox.MaxLength = 6;
            this.FailedCountBox.Name = "FailedCountBox";
            this.FailedCountBox.ReadOnly = true;
            this.FailedCountBox.Size = new System.Drawing.Size(109, 23);
            this.FailedCountBox.TabIndex = 4;
            this.FailedCountBox.Text = "0";
            this.FailedCountBox.TextAlign = HorizontalAlignment.Center;
            // 
            // SucceedLabel
            // 
            this.SucceedLabel.AutoSize = true;
            this.SucceedLabel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.SucceedLabel.Location = new System.Drawing.Point(3, 0);
            this.SucceedLabel.Name = "SucceedLabel";
            this.SucceedLabel.Size = new System.Drawing.Size(88, 27);
            this.SucceedLabel.TabIndex = 1;
            this.SucceedLabel.Text = "Succeed";
            this.SucceedLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // SucceedCountBox
            // 
            this.SucceedCountBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.SucceedCountBox.BackColor = System.Drawing.SystemColors.Control;
            this.SucceedCountBox.Font = new System.Drawing.Font("Consolas", 10F);
            this.SucceedCountBox.ForeColor = System.Drawing.Color.Green;
            this.SucceedCountBox.Location = new System.Drawing.Point(97, 2);
            this.SucceedCountBox.Margin = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.SucceedCountBox.MaxLength = 6;
            this.SucceedCountBox.Name = "SucceedCountBox";
            this.SucceedCountBox.ReadOnly = true;
            this.SucceedCountBox.Size = new System.Drawing.Size(109, 23);
            this.SucceedCountBox.TabIndex = 3;
            this.SucceedCountBox.Text = "0";
            this.SucceedCountBox.TextAlign = HorizontalAlignment.Center;
            // 
            // FailedLabel
            // 
            this.FailedLabel.AutoSize = true;
            this.FailedLabel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.FailedLabel.Location = new System.Drawing.Point(3, 27);
            this.FailedLabel.Name = "FailedLabel";
            this.FailedLabel.Size = new System.Drawing.Size(88, 28);
            this.FailedLabel.TabIndex = 2;
            this.FailedLabel.Text = "Failed";
            this.FailedLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // FilePathBar
            // 
            this.FilePathBar.ColumnCount = 3;
            this.FilePathBar.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.FilePathBar.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 32F));
            this.FilePathBar.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 32F));
            this.FilePathBar.Controls.Add(this.IspFileClearBtn, 2, 0);
            this.FilePathBar.Controls.Add(this.FilePathSubBar, 0, 0);
            this.FilePathBar.Controls.Add(this.IspFileOpenInFolderBtn, 1, 0);
            this.FilePathBar.Dock = System.Windows.Forms.DockStyle.Fill;
            this.FilePathBar.Location = new System.Drawing.Point(0, 478);
            this.FilePathBar.Margin = new System.Windows.Forms.Padding(0);
            this.FilePathBar.Name = "FilePathBar";
            this.FilePathBar.RowCount = 1;
            this.FilePathBar.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.FilePathBar.Size = new System.Drawing.Size(563, 33);
            this.FilePathBar.TabIndex = 8;
            // 
            // IspFileClearBtn
            // 
            this.IspFileClearBtn.Dock = System.Windows.Forms.DockStyle.Fill;
            this.IspFileClearBtn.Image = global::TalteZa.Properties.Resources.RedCross_16x16;
            this.IspFileClearBtn.Location = new System.Drawing.Point(531, 0);
            this.IspFileClearBtn.Margin = new System.Windows.Forms.Padding(0);
            this.IspFileClearBtn.Name = "IspFileClearBtn";
            this.IspFileClearBtn.Size = new System.Drawing.Size(32, 33);
            this.IspFileClearBtn.TabIndex = 0;
            this.IspFileClearBtn.UseVisualStyleBackColor = true;
            // 
            // FilePathSubBar
            // 
            this.FilePathSubBar.ColumnCount = 2;
            this.FilePathSubBar.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.FilePathSubBar.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 75F));
            this.FilePathSubBar.Controls.Add(this.FilePath_PathBox, 1, 0);
            this.FilePathSubBar.Controls.Add(this.FilePath_TitleLabel, 0, 0);
            this.FilePathSubBar.Dock = System.Windows.Forms.DockStyle.Fill;
            this.FilePathSubBar.Location = new System.Drawing.Point(0, 0);
            this.FilePathSubBar.Margin = new System.Windows.Forms.Padding(0);
            this.FilePathSubBar.Name = "FilePathSubBar";
            this.FilePathSubBar.RowCount = 1;
            this.FilePathSubBar.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.FilePathSubBar.Size = new System.Drawing.Size(499, 33);
            this.FilePathSubBar.TabIndex = 6;
            // 
            // FilePath_PathBox
            // 
            this.FilePath_PathBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.FilePath_PathBox.BackColor = System.Drawing.SystemColors.Control;
            this.FilePath_PathBox.ForeColor = System.Drawing.Color.Blue;
            this.FilePath_PathBox.Location = new System.Drawing.Point(127, 5);
            this.FilePath_PathBox.Margin = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.FilePath_PathBox.Name = "FilePath_PathBox";
            this.FilePath_PathBox.ReadOnly = true;
            this.FilePath_PathBox.Size = new System.Drawing.Size(369, 23);
            this.FilePath_PathBox.TabIndex = 2;
            // 
            // FilePath_TitleLabel
            // 
            this.FilePath_TitleLabel.AutoSize = true;
            this.FilePath_TitleLabel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.FilePath_TitleLabel.Font = new System.Drawing.Font("Times New Roman", 10F);
            this.FilePath_TitleLabel.Location = new System.Drawing.Point(3, 3);
            this.FilePath_TitleLabel.Margin = new System.Windows.Forms.Padding(3);
            this.FilePath_TitleLabel.Name = "FilePath_TitleLabel";
            this.FilePath_TitleLabel.Size = new System.Drawing.Size(118, 27);
            this.FilePath_TitleLabel.TabIndex = 0;
            this.FilePath_TitleLabel.Text = "Current file(.bin)";
            this.FilePath_TitleLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // IspFileOpenInFolderBtn
            // 
            this.IspFileOpenInFolderBtn.Dock = System.Windows.Forms.DockStyle.Fill;
            this.IspFileOpenInFolderBtn.Image = global::TalteZa.Properties.Resources.folder_16x16;
            this.IspFileOpenInFolderBtn.Location = new System.Drawing.Point(499, 0);
            this.IspFileOpenInFolderBtn.Margin = new System.Windows.Forms.Padding(0);
            this.IspFileOpenInFolderBtn.Name = "IspFileOpenInFolderBtn";
            this.IspFileOpenInFolderBtn.Size = new System.Drawing.Size(32, 33);
            this.IspFileOpenInFolderBtn.TabIndex = 7;
            this.IspFileOpenInFolderBtn.UseVisualStyleBackColor = true;
            // 
            // HistoryFileList
            // 
            this.HistoryFileList.Font = new System.Drawing.Font("Times New Roman", 10F);
            this.HistoryFileList.ImageScalingSize = new System.Drawing.Size(20, 20);
            this.HistoryFileList.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.HistoryFileList_Separator,
            this.HistoryFileList_ClearHistory});
            this.HistoryFileList.Name = "MenuItem_DropList";
            this.HistoryFileList.Size = new System.Drawing.Size(165, 32);
            // 
            // HistoryFileList_Separator
            // 
            this.HistoryFileList_Separator.Name = "HistoryFileList_Separator";
            this.HistoryFileList_Separator.Size = new System.Drawing.Size(161, 6);
            this.HistoryFileList_Separator.Tag = "-1";
            // 
            // HistoryFileList_ClearHistory
            // 
            this.HistoryFileList_ClearHistory.Image = global::TalteZa.Properties.Resources.RedCross_16x16;
            this.HistoryFileList_ClearHistory.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.HistoryFileList_ClearHistory.Name = "HistoryFileList_ClearHistory";
            this.HistoryFileList_ClearHistory.Size = new System.Drawing.Size(164, 22);
            this.HistoryFileList_ClearHistory.Tag = "-2";
            this.HistoryFileList_ClearHistory.Text = "Clear history ...";
            // 
            // OpenBinDlg
            // 
            this.OpenBinDlg.Filter = "*.bin|*.bin";
            this.OpenBinDlg.Multiselect = true;
            this.OpenBinDlg.Title = "Open file ...";
            // 
            // ExportBinDlg
            // 
            this.ExportBinDlg.DefaultExt = "*.bin";
            this.ExportBinDlg.FileName = "ExportBin";
            this.ExportBinDlg.Filter = "*.bin|*.bin";
            this.ExportBinDlg.Title = "Save file ...";
            // 
            // SavePrjDlg
            // 
            this.SavePrjDlg.DefaultExt = "*.ktdprj";
            this.SavePrjDlg.FileName = "DownloadProject";
            this.SavePrjDlg.Filter = "*.ktdprj|*.ktdprj";
            // 
            // LoadFileDlg
            // 
            this.LoadFileDlg.Filter = str_PortModeFileFilter;
            this.LoadFileDlg.Title = "Load file ...";
            // 
            // MainTip
            // 
            this.MainTip.AutomaticDelay = 200;
            this.MainTip.AutoPopDelay = 10000;
            this.MainTip.BackColor = System.Drawing.Color.Yellow;
            this.MainTip.InitialDelay = 200;
            this.MainTip.ReshowDelay = 100;
            this.MainTip.UseFading = false;
            // 
            // MainForm
            // 
            this.AllowDrop = true;
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(816, 538);
            this.Controls.Add(this.MainLayout);
            this.Controls.Add(this.MainMenu);
            this.Font = new System.Drawing.Font("Times New Roman", 10F);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MainMenuStrip = this.MainMenu;
            this.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.MaximizeBox = false;
            this.Name = "MainForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "TalteZa(Developing)";
            this.MainMenu.ResumeLayout(false);
            this.MainMenu.PerformLayout();
            this.MainLayout.ResumeLayout(false);
            this.OperateBar.ResumeLayout(false);
            this.FileInfoGroup.ResumeLayout(false);
            this.FileInfoLayout.ResumeLayout(false);
            this.FileInfoLayout.PerformLayout();
            this.ParameterGroup.ResumeLayout(false);
            this.ParameterTabControl.ResumeLayout(false);
            this.GenericParaTabPage.ResumeLayout(false);
            this.GenericParaLayout.ResumeLayout(false);
            this.GenericParaLayout.PerformLayout();
            this.ProgParaTabPage.ResumeLayout(false);
            this.ProgParaLayout.ResumeLayout(false);
            this.ProgParaLayout.PerformLayout();
            this.EncryptParaTabPage.ResumeLayout(false);
            this.EncryptParaLayout.ResumeLayout(false);
            this.EncryptParaLayout.PerformLayout();
            this.BootParaTabPage.ResumeLayout(false);
            this.BootParaLayout.ResumeLayout(false);
            this.BootParaLayout.PerformLayout();
            this.ComPortBar.ResumeLayout(false);
            this.ComPortBar.PerformLayout();
            this.LogAreaSplit.Panel1.ResumeLayout(false);
            this.LogAreaSplit.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.LogAreaSplit)).EndInit();
            this.LogAreaSplit.ResumeLayout(false);
            this.PrjEditGroup.ResumeLayout(false);
            this.PrjEditLayout.ResumeLayout(false);
            this.PrjEditBar.ResumeLayout(false);
            this.PrjEdit_StartSelSubBar.ResumeLayout(false);
            this.PrjEdit_StartSelSubBar.PerformLayout();
            this.PrjFilePathBar.ResumeLayout(false);
            this.PrjFilePathSubBar.ResumeLayout(false);
            this.PrjFilePathSubBar.PerformLayout();
            this.PrjListTabControl.ResumeLayout(false);
            this.PrjList_ProgTabPage.ResumeLayout(false);
            this.PrjList_ProjectTabPage.ResumeLayout(false);
            this.ClearScreenMenu.ResumeLayout(false);
            this.ProgramCountGroup.ResumeLayout(false);
            this.ProgramCountBar.ResumeLayout(false);
            this.ProgramCountSubLayout.ResumeLayout(false);
            this.ProgramCountSubLayout.PerformLayout();
            this.FilePathBar.ResumeLayout(false);
            this.FilePathSubBar.ResumeLayout(false);
            this.FilePathSubBar.PerformLayout();
            this.HistoryFileList.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
