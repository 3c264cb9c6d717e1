/*
 * Wires the main window's menus, the download-parameter panels and the project editor to the
 * loaded file and the two project lists. Control events write user edits into `_CurFile` or the
 * selected `UiProject`. The `Set*Para` methods push a file's values back into the controls while
 * `InternalUpdating` is raised, so the shared change handlers ignore those programmatic updates.
 * The recent-files drop-down keeps file entries above two fixed trailing items and renumbers them
 * after every insert or move. The init methods must run before any of these handlers can fire.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using ZenlaRel;
using ZenlaRel.Project;
using ZenlaRel.Protocol;
using TalteZa.Controls;
using TalteZa.Properties;
using Utilities;

namespace TalteZa
{
    public partial class MainForm : Form, IReloadText
    {
        #region 菜单

        /// <summary>
        /// Builds the update-log dialog once for reuse, hooks the menu clicks and sets up the
        /// recent-files drop-down.
        /// </summary>
        private void MenuInit()
        {
            _UpdateLogForm = new UpdateLogForm
            {
                LogText = Resources.UpdateLog
            };
            MenuItem_UpdateLog.Click += MenuItem_UpdateLog_Click;
            MenuItem_LoadFile.Click += MenuItem_LoadFile_Click;
            MenuItem_HistoryFile.Click += MenuItem_HistoryFile_Click;
            MenuItem_Language.Click += MenuItem_Language_Click;
            MenuItem_TopMost.Click += MenuItem_TopMost_Click;
            {
                // Shows the current top-most state as a check image; the TopMost click handler
                // keeps it in step afterwards.
                MenuItem_TopMost.Image = TopMost
                    ? Resources.CheckBoxChecked_16x16
                    : Resources.CheckBoxUnchecked_16x16;
                // The separator and the clear-history item sit last in the drop-down; all history
                // code subtracts this array's length to count only the file entries before them.
                mDefaultHistoryListItem = new ToolStripItem[] { HistoryFileList_Separator, HistoryFileList_ClearHistory };
                // One graphics object is created here and handed to every `FilePathStripItem`
                // built later, together with the font and the width limit.
                mHistoryFileListGraphic = HistoryFileList.CreateGraphics();
                HistoryFileList.Closing += HistoryFileList_Closing;
                HistoryFileList.ItemClicked += HistoryFileList_ItemClicked;
            }
        }

        private void MenuItem_UpdateLog_Click(object sender, EventArgs e)
        {
            // Copies the main window's top-most state so the dialog is not hidden behind a
            // top-most main window.
            _UpdateLogForm.TopMost = TopMost;
            _UpdateLogForm.ShowDialog();
        }

        private void MenuItem_Language_Click(object sender, EventArgs e)
        {
            // Flips the language flag, then reloads every text through `ReloadText` so the menus
            // and panels redraw in the new language.
            IsChinese = !IsChinese;
            ReloadText(_StrRes);
        }

        private void MenuItem_LoadFile_Click(object sender, EventArgs e)
        {
            // The file filter depends on the operating mode, so serial-port mode and project mode
            // offer different file types.
            LoadFileDlg.Filter = Mode == OperatingMode.SerialPort ? str_PortModeFileFilter : str_PrjModeFileFilter;
            LoadFileDlg.FilterIndex = 0;
            if (LoadFileDlg.ShowDialog() != DialogResult.OK)
                return;
            var filePath = LoadFileDlg.FileName;
            // A file enters the history only when `LoadFile` reports success, so failed loads are
            // never remembered.
            if (LoadFile(filePath))
                HistoryFileList_Add(filePath);
        }

        /// <summary>
        /// Puts a path at the top of the history: an existing entry is moved up, otherwise a new
        /// entry is inserted and the oldest is dropped when the list is full.
        /// </summary>
        private void HistoryFileList_Add(string filePath)
        {
            var listItems = HistoryFileList.Items;
            #region Find if file in history list

            // File entries occupy indexes 0 to `listCount` - 1; the fixed trailing items are
            // excluded. Example: 5 items in total with 2 fixed ones gives 3 file entries.
            int listCount = listItems.Count - mDefaultHistoryListItem.Length;
            FilePathStripItem item = null;
            int i;
            for (i = 0; i < listCount; ++i)
            {
                item = listItems[i] as FilePathStripItem;
                if (item.FilePath == filePath)
                    break;
            }

            // Leaving the loop early with `i` below `listCount` means a match was found, so the
            // entry is moved instead of duplicated.
            if (i < listCount)
            {
                HistoryFileList_SetTop(item);
                return;
            }
            #endregion

            // When the list is full, index `HistoryFileList_MaxItemsCount` - 1 is the last and
            // oldest file entry; removing it makes room for the new one at the top.
            if (listCount == HistoryFileList_MaxItemsCount)
            {
                listItems.RemoveAt(HistoryFileList_MaxItemsCount - 1);
            }
            item = new FilePathStripItem
                (filePath, mHistoryFileListGraphic, Font, HistoryFileList_MaxWidthPixel);
            listItems.Insert(0, item);
            // Inserting at 0 shifts every other entry down by one, so the stored indexes must be
            // renumbered.
            HistoryFileList_UpdateIndex();
        }

        /// <summary>
        /// Writes each file entry's position into its `Index` so that `HistoryFileList_SetTop` can
        /// remove it by index.
        /// </summary>
        private void HistoryFileList_UpdateIndex()
        {
            var listItems = HistoryFileList.Items;
            int listCount = listItems.Count - mDefaultHistoryListItem.Length;
            for (int index = 0; index < listCount; ++index)
                (listItems[index] as FilePathStripItem).Index = index;
        }

        /// <summary>
        /// Moves an entry to the top: it is removed from its old slot, reinserted at 0, and all
        /// indexes are renumbered.
        /// </summary>
        private void HistoryFileList_SetTop(FilePathStripItem item)
        {
            var ctlHistoryFileList = HistoryFileList;
            // This relies on item.Index matching the item's real position, which
            // HistoryFileList_UpdateIndex keeps up to date.
            ctlHistoryFileList.Items.RemoveAt(item.Index);
            ctlHistoryFileList.Items.Insert(0, item);
            HistoryFileList_UpdateIndex();
        }

        /// <summary>
        /// Dispatches on the exact runtime type of the clicked item, so subclasses of either type
        /// are not matched here.
        /// </summary>
        private void HistoryFileList_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            var type = e.ClickedItem.GetType();
            if (type == typeof(FilePathStripItem))
            {
                var sItem = e.ClickedItem as FilePathStripItem;
                string filePath = sItem.FilePath;
                // A history entry moves to the top only when its file loads again; on failure the
                // entry stays where it is.
                if (LoadFile(filePath))
                {
                    HistoryFileList_SetTop(sItem);
                }
                return;
            }

            // A plain menu item clears the history by removing everything and adding back only the
            // two fixed items. The separator is neither type and is ignored.
            if (type == typeof(ToolStripMenuItem))
            {
                HistoryFileList.Items.Clear();
                HistoryFileList.Items.AddRange(mDefaultHistoryListItem);
            }
        }

        /// <summary>
        /// Keeps the drop-down open when the click that would close it lands on the History menu
        /// item, leaving that click to `MenuItem_HistoryFile_Click`, which closes it. Otherwise the
        /// drop-down would close first and that handler would find it hidden and open it again.
        /// </summary>
        private void HistoryFileList_Closing(object sender, ToolStripDropDownClosingEventArgs e)
        {
            // Converts the screen mouse position into menu-strip coordinates, which are the
            // coordinates `Bounds` uses for comparison.
            var point = MainMenu.PointToClient(Control.MousePosition);
            if (e.CloseReason == ToolStripDropDownCloseReason.AppClicked)
            {
                if (MenuItem_HistoryFile.Bounds.Contains(point))
                {
                    e.Cancel = true;
                }
            }
        }

        /// <summary>
        /// Toggles the history drop-down, showing it just under the menu strip (1 pixel in from the
        /// left, 1 pixel above the strip's bottom edge).
        /// </summary>
        private void MenuItem_HistoryFile_Click(object sender, System.EventArgs e)
        {
            var ctlHistoryFileList = HistoryFileList;
            if (!ctlHistoryFileList.Visible)
            {
                ctlHistoryFileList.Show(MainMenu, 1, MainMenu.Height - 1);
                return;
            }
            ctlHistoryFileList.Close();
        }

        /// <summary>
        /// Toggles the window's top-most state and swaps the check image to match.
        /// </summary>
        private void MenuItem_TopMost_Click(object sender, System.EventArgs e)
        {
            var topMost = !TopMost;
            TopMost = topMost;
            MenuItem_TopMost.Image = topMost
                ? Resources.CheckBoxChecked_16x16
                : Resources.CheckBoxUnchecked_16x16;
        }
        #endregion

        #region 通用参数面板

        /// <summary>
        /// Tags each parameter control with its `ParaCtrlIndex` so that the single
        /// `ParaCtrlChanged` handler can tell them apart. The count-down and key input boxes use
        /// their own validating handlers, and the boot buttons go to `IspBtn_Click` with an ISP
        /// type as their tag.
        /// </summary>
        private void ParametersInit()
        {
            //波特率处理    
            mBaudrateSource = new BindingSource();

            //通用下载参数面板
            GenericPara_Xtal24576Btn.Tag = ParaCtrlIndex.Xtal24576Btn;
            // The crystal, combo, check-box and export-button controls all report to
            // `ParaCtrlChanged`, which reads the tag set on the line before each hook-up.
            GenericPara_Xtal24576Btn.CheckedChanged += ParaCtrlChanged;
            GenericPara_BaudrateSelBox.Tag = ParaCtrlIndex.BaudrateSelBox;
            GenericPara_BaudrateSelBox.SelectedIndexChanged += ParaCtrlChanged;
            GenericPara_MassEraseBox.Tag = ParaCtrlIndex.MassEraseCheckBox;
            GenericPara_MassEraseBox.CheckedChanged += ParaCtrlChanged;
            GenericPara_AutoResetBox.Tag = ParaCtrlIndex.AutoResetCheckBox;
            GenericPara_AutoResetBox.CheckedChanged += ParaCtrlChanged;
            GenericPara_ShakehandTimeSelBox.Tag = ParaCtrlIndex.ShakehandTimeSelBox;
            GenericPara_ShakehandTimeSelBox.SelectedIndexChanged += ParaCtrlChanged;
            GenericPara_HalfDuplex.Tag = ParaCtrlIndex.HalfDuplexCheckBox;
            GenericPara_HalfDuplex.CheckedChanged += ParaCtrlChanged;
            GenericPara_KT021xPlugCheckBox.Tag = ParaCtrlIndex.KT021xPlugCheckBox;
            GenericPara_KT021xPlugCheckBox.CheckedChanged += ParaCtrlChanged;

            //程序参数面板
            ProgPara_DisplayNameBox.Filter = new Regex(info_FilterChineseAscii);
            // The display name is committed on `Validated`, that is only after focus leaves and
            // validation has passed, not on every key press.
            ProgPara_DisplayNameBox.Tag = ParaCtrlIndex.DisplayNameTextBox;
            ProgPara_DisplayNameBox.KeyPress += ProgPara_DisplayNameBox_KeyPress;
            ProgPara_DisplayNameBox.Validated += ParaCtrlChanged;
            ProgPara_CountDownBox.Tag = ParaCtrlIndex.CountDownCheckBox;
            ProgPara_CountDownBox.CheckedChanged += ParaCtrlChanged;
            ProgPara_CountDownInputBox.Filter = new Regex(info_FilterNumberBackspace);
            ProgPara_CountDownInputBox.Tag = ParaCtrlIndex.MaxCountTextBox;
            ProgPara_CountDownInputBox.Validating += ProgPara_CountDownInputBox_Validating;
            // The count-down input box starts out enabled only when the count-down check box is
            // ticked; the check box's change handler keeps the two in step later.
            ProgPara_CountDownInputBox.Enabled = ProgPara_CountDownBox.Checked;
            ProgPara_VppSelBox.Tag = ParaCtrlIndex.VppSelBox;
            ProgPara_VppSelBox.SelectedIndexChanged += ParaCtrlChanged;
            ProgPara_BeepBox.Tag = ParaCtrlIndex.BeepCheckBox;
            ProgPara_BeepBox.CheckedChanged += ParaCtrlChanged;

            //加密参数面板
            EncryptPara_KeyActionSelBox.Tag = ParaCtrlIndex.KeyActionSelBox;
            EncryptPara_KeyActionSelBox.SelectedIndexChanged += ParaCtrlChanged;
            // The key box starts with the default key text; the action selector's handler and
            // `SetEncryptPara` restore this text whenever no key is needed.
            EncryptPara_KeyInputBox.Text = info_DefaultKeyText;
            EncryptPara_KeyInputBox.Tag = ParaCtrlIndex.KeyInputBox;
            EncryptPara_KeyInputBox.Filter = new Regex(info_FilterHexBackspace);
            EncryptPara_KeyInputBox.Validating += EncryptPara_KeyInputBox_Validating;
            EncryptPara_ExportFileBtn.Tag = ParaCtrlIndex.ExportBinBtn;
            EncryptPara_ExportFileBtn.Click += ParaCtrlChanged;

            //Boot参数面板
            BootPara_ReadChipInfoBtn.Tag = UartIspType.ReadInfo;
            BootPara_ReadChipInfoBtn.Click += IspBtn_Click;
            BootPara_FactoryRestoreBtn.Tag = UartIspType.BootRestore;
            BootPara_FactoryRestoreBtn.Click += IspBtn_Click;
        }

        #endregion

        #region 程序参数面板

        /// <summary>
        /// Limits the display name by its GB2312 length rather than by its character count;
        /// backspace is always let through so that text can still be shortened.
        /// </summary>
        private void ProgPara_DisplayNameBox_KeyPress(object sender, KeyPressEventArgs e)
        {
            // A key already marked handled by an earlier handler is left rejected without
            // measuring it.
            if (e.Handled)
                return;

            var keyChar = e.KeyChar;
            if (keyChar == '\b') return;
            var textBox = sender as RegexTextBox;
            // Rejects the key when the measure of the current text, taking the selection into
            // account, plus the new character's length would reach 15. Example: text measuring 13
            // plus a character of length 2 gives 15, so the key is rejected; a character of length
            // 1 gives 14 and is accepted.
            if (GB2312.StringLength(textBox.Text, textBox.SelectionStart, textBox.SelectionLength) + GB2312.CharLength(keyChar) >= 15)
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// Commits a count-down limit as `MaxCount` when the box loses focus. Empty text, zero, or
        /// text that fails to convert cancels the validation, which keeps focus in the box, and
        /// turns the count-down option off.
        /// </summary>
        private void ProgPara_CountDownInputBox_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            var textBox = sender as RegexTextBox;
            try
            {
                var text = textBox.Text;
                if (string.IsNullOrEmpty(text) == false)
                {
                    // `Convert.ToInt32` throws on text outside the `int` range; the catch below
                    // handles that like any other bad input, but also reports it.
                    var val = Convert.ToInt32(text);
                    if (val != 0)   //不能设为0
                    {
                        _CurFile.MaxCount = val;
                        return;
                    }
                    //else invalid
                }
                //else input null
                e.Cancel = true;
                // Unticking the check box raises its change handler, which sets `MaxCount` to -1,
                // restores the default text and disables this box.
                ProgPara_CountDownBox.Checked = false;
            }
            catch (Exception ex)
            {
                e.Cancel = true;
                ProgPara_CountDownBox.Checked = false;
                Report(ReportType.Fail, ex.ToString());
            }
        }

        /// <summary>
        /// Parses the key box as hexadecimal and stores it in `_CurFile.Key`. Zero and
        /// `FileHeader.DefaultKey` are refused as user keys; a refused or unparsable key cancels
        /// validation and moves the key action back to the first entry.
        /// </summary>
        private void EncryptPara_KeyInputBox_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            var textBox = sender as RegexTextBox;
            try
            {
                var text = textBox.Text;
                if (string.IsNullOrEmpty(text) == false)
                {
                    var val = Convert.ToUInt32(text, 16);
                    if (val != 0 && val != FileHeader.DefaultKey)
                    {
                        _CurFile.Key = val;
                        return;
                    }
                    //else invalid
                }
                //else input null
                e.Cancel = true;
                // Changing the selector raises its change handler, which updates the key box, the
                // export button and `_CurFile.Key` for the newly selected action.
                EncryptPara_KeyActionSelBox.SelectedIndex = 0;
            }
            catch (Exception ex)
            {
                e.Cancel = true;
                EncryptPara_KeyActionSelBox.SelectedIndex = 0;
                Report(ReportType.Fail, ex.ToString());
            }
        }

        #endregion

        #region 控件选项改变

        /// <summary>
        /// Shared handler for the parameter controls: it turns the sender's tag back into a
        /// `ParaCtrlIndex` and copies the control's new value into `_CurFile`. It returns at once
        /// while the `Set*Para` methods are filling the controls, so loading a file does not write
        /// its own values back.
        /// </summary>
        private void ParaCtrlChanged(object sender, EventArgs e)
        {
            if (InternalUpdating)
                return;

            var control = sender as Control;
            var index = (ParaCtrlIndex)(control.Tag);
            try
            {
                switch (index)
                {
                    //通用下载参数面板/
                    #region 通用下载参数面板

                    case ParaCtrlIndex.Xtal24576Btn:
                        {
                            var check = sender as CheckBox;
                            var isChecked = check.Checked;
                            _CurFile.Xtal24576 = isChecked;
                            // The button's caption shows the crystal frequency that is currently
                            // selected.
                            check.Text = isChecked ? info_24p576MHz : info_24MHz;
                        }
                        break;
                    case ParaCtrlIndex.BaudrateSelBox:
                        _CurFile.BaudrateList_SelectedIndex = (sender as ComboBox).SelectedIndex;
                        break;
                    case ParaCtrlIndex.MassEraseCheckBox:
                        _CurFile.MassErase = (sender as CheckBox).Checked;
                        break;
                    case ParaCtrlIndex.AutoResetCheckBox:
                        _CurFile.AutoReset = (sender as CheckBox).Checked;
                        break;
                    case ParaCtrlIndex.ShakehandTimeSelBox:
                        _CurFile.ShakehandTime_SelectedIndex = (sender as ComboBox).SelectedIndex;
                        break;
                    case ParaCtrlIndex.HalfDuplexCheckBox:
                        _CurFile.HalfDuplex = (sender as CheckBox).Checked;
                        break;
                    // Sets the plug flag first, then reads the half-duplex and handshake values
                    // back from `_CurFile` so the controls show what the file holds now. Both
                    // controls are locked while the plug is on.
                    case ParaCtrlIndex.KT021xPlugCheckBox:
                        {
                            bool checkedVal = (sender as CheckBox).Checked;
                            _CurFile.KT021xPlug = checkedVal;
                            GenericPara_HalfDuplex.Checked = _CurFile.HalfDuplex;
                            GenericPara_HalfDuplex.Enabled = !checkedVal;
                            GenericPara_ShakehandTimeSelBox.SelectedIndex = _CurFile.ShakehandTime_SelectedIndex;
                            GenericPara_ShakehandTimeSelBox.Enabled = !checkedVal;
                        }
                        break;
                    #endregion

                    //Program_Parameter面板/
                    #region Program_Parameter
                    case ParaCtrlIndex.DisplayNameTextBox:
                        _CurFile.DisplayName = (sender as RegexTextBox).Text;
                        break;
                    case ParaCtrlIndex.CountDownCheckBox:
                        {
                            var isChecked = (sender as CheckBox).Checked;
                            var ctlCountDown = ProgPara_CountDownInputBox;
                            ctlCountDown.Enabled = isChecked;
                            if (!isChecked)
                            {
                                // -1 marks the count-down as off; `SetProgPara` treats any value
                                // of 0 or less the same way.
                                _CurFile.MaxCount = -1;
                                ctlCountDown.Text = FileHeader.info_CountDownMax;
                            }
                            else
                            {
                                // Selects the text and focuses the box so the user can type a
                                // limit at once; the value is committed by the count-down
                                // validating handler.
                                ctlCountDown.SelectAll();
                                ctlCountDown.Focus();
                            }
                        }
                        break;
                    case ParaCtrlIndex.VppSelBox:
                        // The combo box order must match the byte values of `VppCtrl`;
                        // `SetProgPara` maps back with the same cast.
                        _CurFile.Vpp = (VppCtrl)(byte)((sender as ComboBox).SelectedIndex);
                        break;
                    case ParaCtrlIndex.BeepCheckBox:
                        _CurFile.Beep = (sender as CheckBox).Checked;
                        break;
                    #endregion

                    //Encrypt_Parameter面板/
                    #region Encrypt_Parameter
                    case ParaCtrlIndex.KeyActionSelBox:
                        // The selector index is cast straight to `KeyAction`, so the combo entries
                        // must follow the enum's byte values, as `SetEncryptPara` also assumes.
                        var action = (KeyAction)(byte)((sender as ComboBox).SelectedIndex);
                        _CurFile.KeyAction = action;
                        if (action == KeyAction.Write)
                        {
                            EncryptPara_KeyInputBox.Enabled = true;
                            // Export is offered only for a file that is not already encrypted. The
                            // key is reset to the default key text until the user validates a new
                            // one.
                            EncryptPara_ExportFileBtn.Enabled = !_CurFile.Encrypted;
                            _CurFile.Key = Convert.ToUInt32(info_DefaultKeyText, 16);
                        }
                        else
                        {
                            EncryptPara_KeyInputBox.Enabled = false;
                            EncryptPara_KeyInputBox.Text = info_DefaultKeyText;
                            EncryptPara_ExportFileBtn.Enabled = false;
                            // With any action other than Write, the input is locked and
                            // `FileHeader.DefaultKey` is stored in place of a user key.
                            _CurFile.Key = FileHeader.DefaultKey;
                        }
                        break;
                    case ParaCtrlIndex.ExportBinBtn:
                        // Cancelling the save dialog leaves the handler without writing anything.
                        if (ExportBinDlg.ShowDialog() != DialogResult.OK)
                            return;
                        try
                        {
                            // Writes the file's `FinalData` bytes; a write error is reported here
                            // instead of reaching the outer catch.
                            File.WriteAllBytes(ExportBinDlg.FileName, _CurFile.FinalData);
                        }
                        catch (Exception ex)
                        {
                            Report(ReportType.Fail, ex.ToString());
                        }
                        break;
                    #endregion
                }
            }
            catch (Exception ex)
            {
                Report(ReportType.Fail, ex.ToString());
            }
        }

        #endregion

        #region 各参数面板设置

        /// <summary>
        /// Fills the generic panel from a parameter source. The whole update runs with
        /// `InternalUpdating` raised, so the control events it fires do not write back into
        /// `_CurFile`.
        /// </summary>
        private void SetGenericPara(IGenericPara iPara)
        {
            InternalUpdating = true;
            {
                GenericParaLayout.Enabled = iPara.Editable;
                GenericPara_MassEraseBox.Checked = iPara.MassErase;
                GenericPara_AutoResetBox.Checked = iPara.AutoReset;

                var kt021xSupported = iPara.KT021xPlugSupported;
                GenericPara_KT021xPlugCheckBox.Enabled = kt021xSupported;
                // After this line the flag is true only when the plug is both supported and on; it
                // alone decides whether the handshake and half-duplex controls are locked.
                kt021xSupported &= iPara.KT021xPlug;
                GenericPara_KT021xPlugCheckBox.Checked = kt021xSupported;

                GenericPara_ShakehandTimeSelBox.SelectedIndex = iPara.ShakehandTime_SelectedIndex;
                GenericPara_ShakehandTimeSelBox.Enabled = !kt021xSupported;
                GenericPara_HalfDuplex.Checked = iPara.HalfDuplex;
                GenericPara_HalfDuplex.Enabled = !kt021xSupported;

                var ctlXtal = GenericPara_Xtal24576Btn;
                {
                    var xtalLabelOverride = iPara.ChipProfile?.XtalLabelOverride;
                    // A chip profile's label override replaces the frequency caption and locks the
                    // button unticked; otherwise the caption follows `Xtal24576` and the button is
                    // enabled only when the crystal can be changed.
                    if (xtalLabelOverride != null)
                    {
                        ctlXtal.Checked = false;
                        ctlXtal.Text = xtalLabelOverride;
                        ctlXtal.Enabled = false;
                    }
                    else
                    {
                        var xtal24576 = iPara.Xtal24576;
                        ctlXtal.Checked = xtal24576;
                        ctlXtal.Text = xtal24576 ? info_24p576MHz : info_24MHz;
                        ctlXtal.Enabled = iPara.XtalChangeSupport;
                    }
                }

                var ctlBaudrate = GenericPara_BaudrateSelBox;
                // The old binding is detached first, so a null baud-rate list leaves the combo
                // empty instead of showing the previous file's list.
                ctlBaudrate.DataSource = null;
                var baudrateList = iPara.BaudrateList;
                if (baudrateList != null)
                {
                    // The single `mBaudrateSource` is re-pointed at each file's list, and the
                    // combo shows `Display` while its value is taken from `Value`.
                    mBaudrateSource.DataSource = baudrateList;
                    ctlBaudrate.DataSource = mBaudrateSource;
                    ctlBaudrate.DisplayMember = nameof(ValueString<int>.Display);
                    ctlBaudrate.ValueMember = nameof(ValueString<int>.Value);
                    ctlBaudrate.SelectedIndex = iPara.BaudrateList_SelectedIndex;
                }
                else
                    ctlBaudrate.SelectedIndex = -1;
            }
            InternalUpdating = false;
        }

        /// <summary>
        /// Fills the program panel. A `MaxCount` above zero turns the count-down on and shows that
        /// limit; otherwise the option is off and `FileHeader.CountDownMax` is shown. Example: -1
        /// gives an unticked box, a disabled input and the `CountDownMax` text.
        /// </summary>
        private void SetProgPara(IProgPara iPara)
        {
            InternalUpdating = true;
            {
                var maxCount = iPara.MaxCount;
                int countdown;
                if (maxCount > 0)
                    countdown = maxCount;
                else
                    countdown = FileHeader.CountDownMax;
                var useMaxCount = maxCount > 0;

                ProgParaLayout.Enabled = iPara.ProgEnabled;
                ProgPara_DisplayNameBox.Text = iPara.DisplayName;
                ProgPara_CountDownBox.Checked = useMaxCount;
                ProgPara_CountDownInputBox.Enabled = useMaxCount;
                ProgPara_CountDownInputBox.Text = countdown.ToString();
                ProgPara_VppSelBox.SelectedIndex = (int)(byte)iPara.Vpp;
                ProgPara_BeepBox.Checked = iPara.Beep;
            }
            InternalUpdating = false;
        }

        /// <summary>
        /// Fills the encrypt panel. A source without encryption support shows the Ignore action and
        /// a locked panel, whatever its stored action is.
        /// </summary>
        private void SetEncryptPara(IEncryptPara iPara)
        {
            InternalUpdating = true;
            {
                var encryptSupported = iPara.EncryptSupported;
                EncryptParaLayout.Enabled = encryptSupported;
                var action = encryptSupported ? iPara.KeyAction : KeyAction.Ignore;
                EncryptPara_KeyActionSelBox.SelectedIndex = (int)(byte)action;
                var needKey = action == KeyAction.Write;
                // A Write action shows the key as eight upper-case hex digits, so 0x1A2B appears
                // as "00001A2B"; other actions show the default key text.
                EncryptPara_KeyInputBox.Text = needKey ? iPara.Key.ToString("X8") : info_DefaultKeyText;
                EncryptPara_KeyInputBox.Enabled = needKey;
                var encrypted = iPara.Encrypted;
                // Matches the rule in `ParaCtrlChanged`: export is possible only when a key is
                // being written and the file is not yet encrypted.
                EncryptPara_ExportFileBtn.Enabled = needKey && !encrypted;
                EncryptPara_EncryptedLabel.Text = encrypted ? str_Encrypted : str_Unencrypted;
            }
            InternalUpdating = false;
        }

        /// <summary>
        /// Shows the boot/restore selector only when the chip profile supports it, and resets it to
        /// its first entry each time. Unlike the other setters, this one does not raise
        /// `InternalUpdating`.
        /// </summary>
        private void SetBootPara(IBootPara iPara)
        {
            // Determine selection support
            var profileBoot = iPara.ChipProfile;
            bool selSupported = false;
            if (profileBoot != null)
                selSupported = profileBoot.BootSelectSupported;

            // Toggle UI for Boot/Restore selector
            BootPara_BootRestoreSelLabel.Visible = selSupported;
            BootPara_BootRestoreSelBox.Enabled = selSupported;
            BootPara_BootRestoreSelBox.Visible = selSupported;
            BootPara_BootRestoreSelBox.SelectedIndex = 0; // default Boot

            // Enable/disable Boot group only when supported and in serial port mode
            BootParaLayout.Enabled = iPara.BootSupported && IsSerialPort;
        }

        #endregion

        #region Project

        /// <summary>
        /// Reads and sets the collapse state of the log-area split's first panel; the private
        /// setter also flips the button arrow to match.
        /// </summary>
        public bool PrjEditCollapsed
        {
            get
            {
                return LogAreaSplit.Panel1Collapsed;
            }
            private set
            {
                LogAreaSplit.Panel1Collapsed = value;
                PrjEditCollapseBtn.Text = (value ? '▼' : '▲').ToString();
            }
        }

        //其他类
        private void PrjEditInit()
        {
            // `_ProgPrj` and `_Project` are separate `UiProject` objects, each bound to its own
            // list view and tab page.
            _ProgPrj = new UiProject(false);
            _Project = new UiProject(true);
            mStartSource = new BindingSource();
            mStart_2_Source = new BindingSource();

            _Project.TagListItems = PrjList_ProjectView.Items;
            // Whenever a file parameter in the editable project changes, its title controls are
            // refreshed.
            _Project.FileParameterChanged += () => SetPrjCtrls(_Project, PrjEditElement.ProjectTitle);

            _ProgPrj.TagListItems = PrjList_ProgView.Items;

            #region PrjListTabPage
            {
                var page = PrjList_ProjectTabPage;
                _Project.Tag = page;
                // Each tab page carries its default title, and each project carries its tab page
                // as `Tag`.
                page.Tag = DefaultProjectTitle;

                page = PrjList_ProgTabPage;
                _ProgPrj.Tag = page;
                page.Tag = DefaultProgPrjTitle;
            }
            // Assigning the property to itself runs the setter once, which brings the arrow text
            // in line with the panel's current state.
            PrjEditCollapsed = PrjEditCollapsed;
            PrjEditCollapseBtn.Click += PrjEditCollapseBtn_Click;
            #endregion

            #region PrjListEditButton

            PrjEdit_AddBtn.Click += PrjEdit_AddBtn_Click;
            PrjEdit_RemoveBtn.Click += PrjEdit_RemoveBtn_Click;
            PrjEdit_ExportBtn.Click += PrjEdit_ExportBtn_Click;
            PrjEdit_UpBtn.Click += PrjEdit_UpDownBtn_Click;
            PrjEdit_DownBtn.Click += PrjEdit_UpDownBtn_Click;

            #endregion

            #region PrjEditFileSave

            PrjFile_SaveBtn.Click += (sender, e) => SaveProjectProcess();
            PrjFile_OpenInFolderBtn.Click += (sender, e) => { try { _Project.PrjFilePath.OpenInExplorer(); } catch (Exception ex) { Report(ReportType.Fail, ex.ToString()); } };
            #endregion

            #region PrjListTabControl
            PrjListTabControl.SelectedIndexChanged += PrjListTabControl_SelectedIndexChanged;
            // Invoking the handler once fills the project controls for whichever tab is selected
            // at start-up.
            PrjListTabControl_SelectedIndexChanged(PrjListTabControl, EventArgs.Empty);
            #endregion

            PrjList_ProjectView.DisableColumeWidthChange();
            PrjList_ProjectView.SelectedIndexChanged += PrjList_ProjectView_SelectedIndexChanged;
            PrjList_ProgView.DisableColumeWidthChange();
            PrjList_ProgView.SelectedIndexChanged += PrjList_ProgView_SelectedIndexChanged;
            // Both start selectors store the combo index as `sbyte`, so -1 (no selection)
            // survives; programmatic updates are ignored.
            PrjEdit_StartSelBox.SelectedIndexChanged += (object sender, EventArgs e) => { if (!InternalUpdating)_Project.Start_Select = (sbyte)((sender as ComboBox).SelectedIndex); };
            PrjEdit_Start_2_SelBox.SelectedIndexChanged += (object sender, EventArgs e) => { if (!InternalUpdating)_Project.Start_2_Select = (sbyte)((sender as ComboBox).SelectedIndex); };

            PrjFile_TitleLabel.Click += (sender, e) => Report(ReportType.Info, PrjFile_PathBox.FullText);
            // The editor starts collapsed after all handlers are hooked.
            PrjEditCollapsed = true;
        }

        /// <summary>
        /// Asks for a path and saves `_Project` there; it returns true only when the dialog is
        /// accepted and `Save` returns no error text.
        /// </summary>
        private bool SaveProjectProcess()
        {
            #region Show Save File Dialog

            // Suggests a name stamped with the current time as yy-MM-dd_HH-mm-ss, so repeated
            // saves get different names.
            SavePrjDlg.FileName = "Download_" + DateTime.Now.ToString("yy-MM-dd_HH-mm-ss");
            if (SavePrjDlg.ShowDialog() != DialogResult.OK)
            {
                Report(ReportType.Fail, info_ProjectSavedCanceled);
                return false;
            }
            var dlgFilePath = SavePrjDlg.FileName;

            #endregion

            //Save File
            _Project.PrjFilePath = dlgFilePath;
            // `Save` returns null on success and an error message otherwise; that message is
            // reported as it is.
            var saveError = _Project.Save();
            //Update UI
            if (saveError == null)
            {
                Report(ReportType.Success, info_SaveDone + Path.GetFileName(dlgFilePath));
                SetPrjCtrls(_Project, PrjEditElement.ProjectTitle | PrjEditElement.ProjectPath);
            }
            else
                Report(ReportType.Fail, saveError);
            return saveError == null;
        }

        /// <summary>
        /// Up moves the selected file to index - 1 and Down to index + 1; `Swap` returns error text
        /// for a move it refuses, and that text is reported instead of refreshing the list.
        /// </summary>
        private void PrjEdit_UpDownBtn_Click(object sender, EventArgs e)
        {
            var oldIndex = _Project.SelectedIndex;
            var newIndex = (sender as Button) == PrjEdit_UpBtn ? oldIndex - 1 : oldIndex + 1;
            var swapResult = _Project.Swap(oldIndex, newIndex);
            if (swapResult != null)
            {
                Report(ReportType.Fail, swapResult);
                return;
            }
            SetPrjCtrls(_Project, PrjEditElement.ProjectTitle);
        }

        /// <summary>
        /// Exports the file at the project's selected index; the Export button is enabled only
        /// while exactly one file is selected.
        /// </summary>
        private void PrjEdit_ExportBtn_Click(object sender, EventArgs e)
        {
            var uiFile = PrjList_ProjectView.Items[_Project.SelectedIndex].Tag as UiFile;
            var oldPath = uiFile.SourceFilePath;
            ExportBinDlg.FileName = Path.GetFileName(oldPath);
            if (ExportBinDlg.ShowDialog() != DialogResult.OK)
                return;
            var newPath = ExportBinDlg.FileName;
            var exportError = uiFile.ExportFile(newPath);
            if (exportError != null)
            {
                Report(ReportType.Fail, exportError);
                return;
            }
            Report(ReportType.Success, info_ExportDone + Path.GetFileName(newPath));
        }
        /// <summary>
        /// Removes the selected file and picks the next selection. An empty project clears the file
        /// selection and both start selections to -1. If the old index is still in range, the file
        /// that moved into that slot becomes selected. Example: with 3 files, removing index 1
        /// leaves 2 files and selects index 1; removing index 2 makes no assignment.
        /// </summary>
        private void PrjEdit_RemoveBtn_Click(object sender, EventArgs e)
        {
            var oldIndex = _Project.SelectedIndex;
            var result = _Project.Remove(oldIndex);
            if (result != null)
            {
                Report(ReportType.Fail, result);
                return;
            }

            var fileCount = _Project.FileCount;
            if (fileCount <= 0)
            {
                _Project.SelectedIndex = -1;
                _Project.Start_Select = -1;
                _Project.Start_2_Select = -1;
            }
            else if (oldIndex < fileCount)
                _Project.SelectedIndex = oldIndex;
            SetPrjCtrls(_Project, PrjEditElement.EditBar | PrjEditElement.ProjectTitle);
            // A removal always frees a slot, so Add is enabled again.
            PrjEdit_AddBtn.Enabled = true;
        }

        private void PrjEdit_Add_UpdateCtrls()
        {
            SetPrjCtrls(_Project, PrjEditElement.EditBar | PrjEditElement.ProjectTitle);
            CurrentFile = _Project.SelectedFile;
            // Add stays enabled only while the project holds fewer files than
            // `PrjHeader.FileMaxCount`.
            PrjEdit_AddBtn.Enabled = _Project.FileCount < PrjHeader.FileMaxCount;
        }

        private void PrjEdit_AddBtn_Click(object sender, EventArgs e)
        {
            if (OpenBinDlg.ShowDialog() != DialogResult.OK)
                return;

            // Several files can be inserted at once; a non-null result is reported, and the
            // controls are refreshed in either case so that files already inserted still appear.
            var loadResults = _Project.Insert(OpenBinDlg.FileNames);
            if (loadResults != null)
                Report(loadResults);

            PrjEdit_Add_UpdateCtrls();
        }

        /// <summary>
        /// Keeps the project's selection in step with the list: only a single selected row counts.
        /// None or several rows give index -1 and `UiFile.Empty`.
        /// </summary>
        private void PrjList_ProjectView_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (InternalUpdating)
                return;
            var ctlListView = sender as ListView;
            var selectedItems = ctlListView.SelectedItems;
            var singleFileSelected = selectedItems.Count == 1;
            int newIndex;
            UiFile selectedFile;
            if (singleFileSelected)
            {
                var selectedItem = selectedItems[0];
                newIndex = selectedItem.Index;
                selectedFile = selectedItem.Tag as UiFile;
            }
            else
            {
                newIndex = -1;
                selectedFile = UiFile.Empty;
            }
            //设置Project选中文件
            _Project.SelectedIndex = newIndex;

            //编辑控件更新
            PrjEdit_RemoveBtn.Enabled = singleFileSelected;
            PrjEdit_ExportBtn.Enabled = singleFileSelected;
            // Up needs a row above and Down a row below. Example: with 3 rows and index 2
            // selected, Up is enabled and Down is not, because 3 < 3 is false.
            PrjEdit_UpBtn.Enabled = singleFileSelected && newIndex > 0;
            PrjEdit_DownBtn.Enabled = singleFileSelected && (newIndex + 1) < ctlListView.Items.Count;

            //右方文件信息
            CurrentFile = selectedFile;
        }
        /// <summary>
        /// The same selection rule for the program list, without edit buttons to update.
        /// </summary>
        private void PrjList_ProgView_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (InternalUpdating)
                return;

            var selectedItems = (sender as ListView).SelectedItems;
            int newIndex;
            UiFile selectedFile;
            if (selectedItems.Count == 1)
            {
                var selectedItem = selectedItems[0];
                newIndex = selectedItem.Index;
                selectedFile = selectedItem.Tag as UiFile;
            }
            else
            {
                newIndex = -1;
                selectedFile = UiFile.Empty;
            }
            _ProgPrj.SelectedIndex = newIndex;

            //右方文件信息
            CurrentFile = selectedFile;
        }
        private void PrjListTabControl_SelectedIndexChanged(object sender, EventArgs e)
        {
            var tabIndex = (sender as TabControl).SelectedIndex;
            // Tab 0 shows the program list and any other tab shows the editable project; all
            // project controls are refreshed for it.
            SetPrjCtrls(tabIndex == 0 ? _ProgPrj : _Project, PrjEditElement.All);
        }

        /// <summary>
        /// Reads the current collapse state only to choose the operating mode: an expanded editor
        /// switches to serial-port mode, a collapsed one to project-edit mode.
        /// </summary>
        private void PrjEditCollapseBtn_Click(object sender, EventArgs e)
        {
            if (!PrjEditCollapsed)
            {
                Mode = OperatingMode.SerialPort;
                return;
            }
            Mode = OperatingMode.ProjectEdit;
        }

        /// <summary>
        /// Returns true only when there is nothing unsaved or the user chose to save and the save
        /// succeeded. Declining the save is reported and returns false.
        /// </summary>
        private bool CheckProjectSave()
        {
            if (!_Project.NeedSave)
                return true;
            if (MessageBoxEx.Show(this, info_SaveBoxText, info_SaveBoxCaption,
                MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.Yes)
            {
                return SaveProjectProcess();
            }
            Report(ReportType.Fail, info_ProjectSavedCanceled);
            return false;
        }

        #endregion
    }
}
