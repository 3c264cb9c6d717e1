/*
 * Connects the ktdprj project model and its FileRecord entries to the project editor's controls.
 * MainForm.SetPrjCtrls pushes a UiProject's state into the edit bar, tab title, path box and
 * buttons, refreshing only the parts picked by a PrjEditElement mask. UiProject keeps three things
 * in step with its records: the ListView rows in TagListItems, the 1-based labels in
 * Start_SelectList that feed the start combo boxes, and the selected index. Each UiFile owns one
 * row, linked both ways through Tag, and rewrites its columns when parameters change; UiProject
 * subscribes, sets NeedSave and raises FileParameterChanged. TagListItems must be assigned before
 * loading for rows to be added.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;

using Win32APIs;
using Win32APIs.SetupApi;

using Utilities;
using Extensions;

using ZenlaRel;
using ZenlaRel.Project;

namespace TalteZa
{
    public partial class MainForm : Form
    {
        /// <summary>
        /// Values are grouped in blocks by their high nibble (0x00, 0x10, 0x20, 0x30), each block
        /// covering a separate set of parameter controls.
        /// </summary>
        internal enum ParaCtrlIndex
        {
            Xtal24576Btn = 0,
            BaudrateSelBox = 1,
            MassEraseCheckBox = 2,
            AutoResetCheckBox = 3,
            ShakehandTimeSelBox = 4,
            HalfDuplexCheckBox = 5,
            KT021xPlugCheckBox = 6,
            DisplayNameTextBox = 0x10,
            CountDownCheckBox = 0x11,
            MaxCountTextBox = 0x12,
            VppSelBox = 0x13,
            BeepCheckBox = 0x14,
            KeyActionSelBox = 0x20,
            KeyInputBox = 0x21,
            ExportBinBtn = 0x22,
            ReadChipInfoBtn = 0x30,
            FactoryRestoreBtn = 0x31,
        }

        /// <summary>
        /// Bits select which parts of the project panel SetPrjCtrls refreshes; All is 0x3F, every
        /// bit at once.
        /// </summary>
        [Flags]
        public enum PrjEditElement
        {
            EditBar = 1,
            ProjectTitle = 2,
            FileListView = 4,
            ProjectPath = 8,
            SaveButton = 0x10,
            PartNoSelectBox = 0x20,

            All = EditBar | ProjectTitle | FileListView | ProjectPath | SaveButton | PartNoSelectBox,
        }

        public enum ReportType
        {
            Normal = 0,
            Event = 1,
            Fail = 2,
            Success = 3,
            Info = 4,
            Action = 5,
        }

        /// <summary>
        /// Message texts are static properties with private setters, so only MainForm code can
        /// reassign them.
        /// </summary>
        public static string info_ClearIspFile { get; private set; } = "[清除文件] ...";

        public static string info_FileEncrypted { get; private set; } = "[文件识别] 已加密...";

        public static string info_BootRestoreAlert { get; private set; } = "确认恢复出厂吗 ?";

        public static string info_BootRestoreInfo { get; private set; } = "恢复出厂需要检查芯片, 可能需要二次上电, 请按提示配合操作 !\n\n操作可能会失败, 请知悉 !\n\n(USB Audio芯片请使用KT021xPlug小板)";

        public static string info_BootRestoreHintCaption { get; private set; } = "需要再次上电";

        public static string info_BootRestoreHintText { get; private set; } = "请在点击 \"确定\" 后，重新给芯片上电！";

        public static string str_Encrypted { get; private set; } = "已加密";

        public static string str_Unencrypted { get; private set; } = "未加密";

        /// <summary>
        /// Row striping colors; UiProject declares the same pair for its own rows.
        /// </summary>
        public static readonly Color OddLine_BackColor = Color.Gainsboro;
        public static readonly Color EvenLine_BackColor = SystemColors.Control;

        /// <summary>
        /// Refreshes only the areas whose bits are set in element; for example ProjectTitle |
        /// SaveButton rewrites the tab text and the two file buttons and leaves the rest alone.
        /// InternalUpdating is raised for the whole refresh and lowered at the end.
        /// </summary>
        private void SetPrjCtrls(UiProject uiPrj, PrjEditElement element)
        {
            var editable = uiPrj.Editable;

            InternalUpdating = true;

            if (element.HasFlag(PrjEditElement.EditBar))
            {
                PrjEditBar.Enabled = editable;

                // The second start selector and its label are shown only when the project has
                // InternalATE_Enabled.
                var internal_ate = uiPrj.InternalATE_Enabled;
                PrjEdit_Start_2_Label.Visible = internal_ate;
                PrjEdit_Start_2_SelBox.Visible = internal_ate;

                var prjEdit_StartSelBox = PrjEdit_StartSelBox;
                var selectList = uiPrj.Start_SelectList;
                var itemCount = selectList.Count;
                // The index is cleared and the data source detached before rebinding, so the combo
                // box rebuilds its items from the new list instead of keeping a stale selection.
                // The list may have shrunk since it was bound (removed files), so the binding is
                // reset first; its position then never points past the end.
                mStartSource.ResetBindings(false);
                prjEdit_StartSelBox.SelectedIndex = -1;
                prjEdit_StartSelBox.DataSource = null;
                mStartSource.DataSource = selectList;
                prjEdit_StartSelBox.DataSource = mStartSource;
                var select_index = uiPrj.Start_Select;
                // The stored selection is clamped to the list: with 3 labels and Start_Select 5,
                // index 2 is selected; with an empty list it becomes -1, which clears the combo
                // box.
                if (select_index >= itemCount)
                {
                    select_index = itemCount - 1;
                }
                prjEdit_StartSelBox.SelectedIndex = select_index;

                // The second combo box binds the same label list through its own binding source,
                // so the two boxes keep separate current positions instead of following each
                // other.
                if (internal_ate)
                {
                    var start_2_selBox = PrjEdit_Start_2_SelBox;
                    start_2_selBox.SelectedIndex = -1;
                    start_2_selBox.DataSource = null;
                    mStart_2_Source.DataSource = selectList;
                    start_2_selBox.DataSource = mStart_2_Source;
                    select_index = uiPrj.Start_2_Select;
                    if (select_index >= itemCount)
                    {
                        select_index = itemCount - 1;
                    }
                    start_2_selBox.SelectedIndex = select_index;
                }

                // Shown as "used / capacity", each size formatted by the GetString extension.
                PrjEdit_ProjectCapacityLabel.Text = string.Format("{0} / {1}",
                    uiPrj.UsedSize.GetString(), uiPrj.Capacity.GetString());
            }

            if (element.HasFlag(PrjEditElement.ProjectTitle))
            {
                var tabP = uiPrj.Tag as TabPage;
                // The tab page's Tag holds a format string whose {0} receives the file count, so a
                // tag of "P{0}" with 3 files gives "P3", followed by UnsaveMark when unsaved.
                var title = string.Format(tabP.Tag as string, uiPrj.FileCount);
                if (uiPrj.NeedSave)
                {
                    title += UnsaveMark;
                }
                tabP.Text = title;
            }

            if (element.HasFlag(PrjEditElement.ProjectPath))
            {
                PrjFile_PathBox.Text = uiPrj.PrjFilePath;
            }

            if (element.HasFlag(PrjEditElement.SaveButton))
            {
                // Saving and opening the folder are both allowed only for an editable project.
                PrjFile_SaveBtn.Enabled = editable;
                PrjFile_OpenInFolderBtn.Enabled = editable;
            }

            if (element.HasFlag(PrjEditElement.PartNoSelectBox))
            {
                FileInfo_PartNoBox.DropDownEnable = editable;
            }

            InternalUpdating = false;
        }
    }

    /// <summary>
    /// Project model bound to a ListView: every add, insert, replace, swap and remove is applied to
    /// the records through the base class and then mirrored in the rows and start labels.
    /// </summary>
    public class UiProject : ktdprj
    {
        /// <summary>
        /// Row collection mirrored by this project; when null, every operation skips the row work
        /// and changes only the records.
        /// </summary>
        public ListView.ListViewItemCollection TagListItems;
        /// <summary>
        /// SetPrjCtrls reads this as the TabPage that shows the project.
        /// </summary>
        public object Tag;

        public bool Editable { get; protected set; }

        protected static string info_Uneditable = "Project uneditable !";

        private Action _FileParameterChanged;

        /// <summary>
        /// The add accessor removes the handler before adding it, so subscribing the same handler
        /// twice still leaves a single subscription.
        /// </summary>
        public event Action FileParameterChanged
        {
            add
            {
                _FileParameterChanged -= value;
                _FileParameterChanged += value;
            }
            remove
            {
                _FileParameterChanged -= value;
            }
        }

        protected virtual void OnFileParameterChanged()
        {
            _FileParameterChanged?.Invoke();
        }

        /// <summary>
        /// -1 means no file is selected; SelectedFile then returns UiFile.Empty.
        /// </summary>
        protected int _SelectedIndex = -1;
        public int SelectedIndex
        {
            get { return _SelectedIndex; }
            // Any value is stored, but only an index inside the rows selects a row; setting -1 or
            // an out-of-range value never deselects a row that is already selected.
            set
            {
                _SelectedIndex = value;
                if (TagListItems != null && _SelectedIndex >= 0 && _SelectedIndex < TagListItems.Count)
                {
                    var item = TagListItems[value];
                    if (!item.Selected)
                    {
                        item.Selected = true;
                    }
                }
            }
        }

        public UiFile SelectedFile
        {
            get
            {
                // With no selection the shared UiFile.Empty, which is not editable, is returned
                // instead of null, so callers can read parameters without a null check.
                return (_SelectedIndex == -1) ? UiFile.Empty : (FileRecords[_SelectedIndex] as UiFile);
            }
        }

        /// <summary>
        /// One label per file, "1", "2", ... in order; it is the data source of both start combo
        /// boxes.
        /// </summary>
        public List<string> Start_SelectList { get; protected set; }

        /// <summary>
        /// The getter reads PrjHead directly; the setter stores through the base and then raises
        /// FileParameterChanged so the view can refresh.
        /// </summary>
        public override int Start_Select
        {
            get => PrjHead.Start_Select;
            set
            {
                base.Start_Select = value;
                OnFileParameterChanged();
            }
        }

        public override int Start_2_Select
        {
            get => PrjHead.Start_2_Select;
            set
            {
                base.Start_2_Select = value;
                OnFileParameterChanged();
            }
        }

        public UiProject(bool editable) : base(4194304)
        {
            // Every UiFile this project creates inherits this flag for both editing and
            // programming.
            Editable = editable;

            Start_SelectList = new List<string>();
        }

        /// <summary>
        /// Checks run in order: length of at least PrjHeadSectionSize, marker, header CRC, then
        /// each file header's CRC; the first failure returns its message and null means success.
        /// PrjHead, FileRecords and ProjectData are assigned only after every record passed, so a
        /// failure leaves them as they were, though existing rows have already been cleared.
        /// </summary>
        public string LoadFromStream(byte[] stream_4K)
        {
            if (stream_4K.Length < PrjHeadSectionSize)
            {
                return Basic.info_VerifyFailed;
            }
            // The first 16 bytes must spell the marker; the NULs that pad it to 16 are dropped
            // before the comparison.
            if (Encoding.ASCII.GetString(stream_4K, 0, 16).TrimEnd('\0') != PrjHeader.PrjFileMark)
            {
                return info_PrjMarkError;
            }

            if (!PrjHeader.CrcCheck(stream_4K, 0))
            {
                return info_CrcError;
            }
            var head = stream_4K.ToStructure<PrjHeader>();

            var fileRecords = new List<FileRecord>();

            var hasListItems = TagListItems != null;
            if (hasListItems)
            {
                TagListItems.Clear();
            }

            var recordAddrList = head.RecordAddress;
            // The address table ends at the first 0 or -1 entry: addresses {A, B, 0, ...} give two
            // records.
            for (int i = 0; i < PrjHeader.FileMaxCount; ++i)
            {
                int address = recordAddrList[i];
                if (address == 0 || address == -1)
                {
                    break;
                }

                if (!FileHeader.CrcCheck(stream_4K, address))
                {
                    return info_CrcError;
                }
                var header = stream_4K.ToStructure<FileHeader>(address);
                // Records are built from the stored headers alone, with data null.
                var record = new UiFile(header, null, Editable, Editable);
                fileRecords.Add(record);

                // The row is created and tagged to the record even when there is no row collection
                // to add it to.
                var item = record.CreateListViewItem(i, true);
                if (hasListItems)
                {
                    TagListItems.Add(item);
                }
            }
            // The old selection is dropped before the new records replace the old ones, since its
            // index may not exist in the new list.
            SelectedIndex = -1;

            PrjHead = head;
            FileRecords = fileRecords;
            ProjectData = stream_4K;
            Start_SelectList.Clear();
            // The labels are rebuilt from scratch to match the number of loaded records.
            Start_SelectList_AddItems(fileRecords.Count);
            if (hasListItems)
            {
                SetListViewLines(TagListItems, 0);
            }

            // A project just read from a stream starts unmodified.
            NeedSave = false;
            return null;
        }

        /// <summary>
        /// A record is accepted only if its header verifies against the data and the header's part
        /// number equals the verified input part number byte for byte; on success the new file is
        /// subscribed for changes and, when rows exist, appended as the last row.
        /// </summary>
        protected override string VerifyThenCreateRecord(FileHeader header, byte[] data, out FileRecord record)
        {
            var error = header.Verify(data, out var inPn, out var outPn);
            if (error != null)
            {
                record = null;
                return error;
            }
            if (!header.PartNumber.SequenceEqual(inPn))
            {
                record = null;
                return Basic.info_FileInvalid;
            }

            var uiFile = new UiFile(header, data, Editable, Editable);
            record = uiFile;
            uiFile.ParameterChanged += OnFileParameterChanged;

            if (TagListItems != null)
            {
                var item = uiFile.CreateListViewItem(TagListItems.Count, true);
                TagListItems.Add(item);
                // Striping uses item.Index, which is only meaningful once the row has been added.
                SetListViewItemBackColor(item);
            }
            return null;
        }

        /// <summary>
        /// IsFailed separates real errors from informational results; ignored and duplicated files
        /// are reported with IsFailed false.
        /// </summary>
        public class LoadResult
        {
            public string Message;
            public bool IsFailed;

            public LoadResult(string message, bool isFailed)
            {
                Message = message;
                IsFailed = isFailed;
            }
        }

        /// <summary>
        /// Adds each path in turn and reports one result per path. A path already in the project is
        /// replaced in place; a new file goes right after the current selection, and each following
        /// one after the previous, so with file 1 selected three new files land at 2, 3 and 4. With
        /// no selection the first goes to the end. Once FileMaxCount is reached the remaining paths
        /// are reported as ignored.
        /// </summary>
        public List<LoadResult> Insert(string[] filePaths)
        {
            var results = new List<LoadResult>();
            string error;
            int curIndex = SelectedIndex;
            UiFile uiFile;
            ListViewItem item = null;
            foreach (var filePath in filePaths)
            {
                if (FileCount >= PrjHeader.FileMaxCount)
                {
                    results.Add(new LoadResult(Basic.info_FileIgnored + filePath, false));
                    continue;
                }

                uiFile = new UiFile();
                error = uiFile.LoadFile(filePath);
                if (error != null)
                {
                    results.Add(new LoadResult(error, true));
                    continue;
                }
                uiFile.BaudrateList_SelectedIndex = 0;   //需在UiFile.Parameter委托注册前执行
                uiFile.ParameterChanged += OnFileParameterChanged;   //这样设置Baudrate_SelItem不会引发项目数据变更

                var existsIndex = FindFileByPath(filePath);
                if (existsIndex != -1) //1. 原位置替换
                {
                    error = Replace(existsIndex, uiFile);
                    if (error != null)
                    {
                        results.Add(new LoadResult(error, true));
                    }
                    else
                    {
                        results.Add(new LoadResult(info_DuplicatedFile + Path.GetFileName(filePath), false));
                    }
                    continue;
                }
                if (curIndex == -1)  //2. 当前无有效项
                {
                    curIndex = FileCount;
                }
                else //当前有效项 + 1
                {
                    curIndex += 1;
                }

                // The index was advanced before this call, so a failed insert still moves the
                // position for the next file by one.
                error = Insert(uiFile, curIndex);
                if (error != null)
                {
                    results.Add(new LoadResult(error, true));
                    continue;
                }
                item = uiFile.CreateListViewItem(curIndex, true);
                if (TagListItems != null)
                {
                    TagListItems.Insert(curIndex, item);
                }
                results.Add(new LoadResult(info_FileLoaded + Path.GetFileName(filePath), false));
            }

            // Adds only the missing labels: with 2 labels and 5 files, "3", "4" and "5" are
            // appended; replacements change no count and add nothing.
            Start_SelectList_AddItems(FileCount - Start_SelectList.Count);
            if (TagListItems != null)
            {
                // Inserting in the middle shifts later rows, so every row is renumbered and
                // restriped from the first.
                SetListViewLines(TagListItems, 0);
            }

            // item is the last row actually inserted; when every path was a replacement or failed,
            // the selection stays where it was.
            if (item != null)
            {
                item.Selected = true;
                SelectedIndex = curIndex;
            }
            // Once the project has files, a start selection of -1 becomes the first file.
            if (FileCount > 0)
            {
                if (Start_Select == -1)
                {
                    Start_Select = 0;
                }
                if (Start_2_Select == -1)
                {
                    Start_2_Select = 0;
                }
            }
            return results;
        }

        /// <summary>
        /// Appends a placeholder file for the given ISP type; its result message names the part
        /// number and display name because there is no file path.
        /// </summary>
        public LoadResult InsertEmpty(IspList ispIndex)
        {
            var emptyFile = new UiFile();
            emptyFile.LoadEmpty(ispIndex);
            emptyFile.BaudrateList_SelectedIndex = 0;   //需在UiFile.Parameter委托注册前执行
            emptyFile.ParameterChanged += OnFileParameterChanged;   //这样设置Baudrate_SelItem不会引发项目数据变更

            var insertIndex = FileCount;
            var error = Insert(emptyFile, insertIndex);
            if (error != null)
            {
                emptyFile = null;
                return new LoadResult(error, true);
            }

            var item = emptyFile.CreateListViewItem(insertIndex, true);
            // The row is marked selected before it is added: SelectedIndex is set while the row
            // collection is still one short, so the setter's range check skips it.
            item.Selected = true;
            SelectedIndex = insertIndex;
            if (TagListItems != null)
            {
                TagListItems.Add(item);
                // Starting at insertIndex restripes and numbers only the new last row.
                SetListViewLines(TagListItems, insertIndex);
            }

            Start_SelectList_AddItems(1);
            if (Start_Select == -1)
            {
                Start_Select = 0;
            }
            if (Start_2_Select == -1)
            {
                Start_2_Select = 0;
            }
            return new LoadResult(info_FileLoaded + $"{emptyFile.PartNumberString} {emptyFile.DisplayName}", false);
        }

        /// <summary>
        /// Appends one file, or replaces the file with the same path and selects it; a failed
        /// replace is reported as a failure.
        /// </summary>
        public LoadResult AddLast(string filePath)
        {
            var newFile = new UiFile();
            var error = newFile.LoadFile(filePath);
            if (error != null)
            {
                newFile = null;
                return new LoadResult(error, true);
            }

            // As in Insert, the index is set before subscribing so the initial baudrate does not
            // mark the project changed.
            newFile.BaudrateList_SelectedIndex = 0;
            newFile.ParameterChanged += OnFileParameterChanged;   //这样设置Baudrate_SelItem不会引发项目数据变更

            var existsIndex = FindFileByPath(filePath);
            // A duplicate keeps its position; the replaced row is selected and the result is
            // informational, not a failure.
            if (existsIndex != -1)
            {
                error = Replace(existsIndex, newFile);
                if (error != null)
                {
                    return new LoadResult(error, true);
                }
                if (TagListItems != null)
                {
                    TagListItems[existsIndex].Selected = true;
                }
                SelectedIndex = existsIndex;
                return new LoadResult(info_DuplicatedFile + Path.GetFileName(filePath), false);
            }

            // New paths always go to the end, regardless of the current selection.
            var insertIndex = FileCount;
            error = Insert(newFile, insertIndex);
            if (error != null)
            {
                newFile = null;
                return new LoadResult(error, true);
            }

            var item = newFile.CreateListViewItem(insertIndex, true);
            item.Selected = true;
            SelectedIndex = insertIndex;
            if (TagListItems != null)
            {
                TagListItems.Add(item);
            }

            Start_SelectList_AddItems(1);
            if (Start_Select == -1)
            {
                Start_Select = 0;
            }
            if (Start_2_Select == -1)
            {
                Start_2_Select = 0;
            }
            return new LoadResult(info_FileLoaded + Path.GetFileName(filePath), false);
        }

        /// <summary>
        /// Any parameter change in a file marks the project unsaved and is relayed as the
        /// parameterless FileParameterChanged event.
        /// </summary>
        private void OnFileParameterChanged(FileRecord file, FileRecord.ParameterFlags flag)
        {
            NeedSave = true;
            OnFileParameterChanged();
        }

        /// <summary>
        /// Labels continue from the current count: with 2 labels and count 3, "3", "4" and "5" are
        /// added and 5 is returned. A count of 0 adds nothing and returns the current label count.
        /// </summary>
        private int Start_SelectList_AddItems(int count)
        {
            var start = Start_SelectList.Count + 1;
            for (int i = 0; i < count; ++i)
            {
                Start_SelectList.Add(start.ToString());
                ++start;
            }
            return start - 1;
        }

        /// <summary>
        /// Labels are positional, so removing a file always drops the last label. Both start
        /// selections are clamped through the base setters, which raises no FileParameterChanged;
        /// with no labels left both become -1.
        /// </summary>
        private int Start_SelectList_Dec()
        {
            Start_SelectList.RemoveLast<string>();
            var count = Start_SelectList.Count;
            if (base.Start_Select >= count)
            {
                base.Start_Select = count - 1;
            }
            if (base.Start_2_Select >= count)
            {
                base.Start_2_Select = count - 1;
            }
            return count;
        }

        /// <summary>
        /// The base swaps the records first; if it fails the rows are left untouched.
        /// </summary>
        public override string Swap(int index1, int index2)
        {
            var error = base.Swap(index1, index2);
            if (error != null)
            {
                return error;
            }

            //交换ListView明细
            if (TagListItems != null)
            {
                var item1 = TagListItems[index1];
                var item2 = TagListItems[index2];

                // For adjacent indexes, removing item1 and reinserting it at index2 exchanges the
                // two rows.
                TagListItems.RemoveAt(index1);
                TagListItems.Insert(index2, item1);

                // The two items trade number text and back color, so numbering and striping stay
                // with the positions rather than travelling with the files.
                var bakColor = item1.BackColor;
                var bakText = item1.Text;
                item1.BackColor = item2.BackColor;
                item1.Text = item2.Text;
                item2.BackColor = bakColor;
                item2.Text = bakText;

                // The selection follows the moved file to its new position.
                SelectedIndex = index2;
            }

            return null;
        }

        /// <summary>
        /// After the base removes the record, one label is dropped and the rows after the removed
        /// one are renumbered. Any exception during this bookkeeping is returned as text, like
        /// other errors.
        /// </summary>
        public override string Remove(int index)
        {
            var error = base.Remove(index);
            if (error != null)
            {
                return error;
            }

            try
            {
                var itemCount = Start_SelectList_Dec();
                // A selection that now lies past the end is cleared: with 3 files and file 2
                // selected, any removal clears it, while a selection of 1 stays 1 even if that
                // position now holds a different file.
                if (_SelectedIndex >= itemCount)
                {
                    _SelectedIndex = -1;
                }

                if (TagListItems != null)
                {
                    TagListItems.RemoveAt(index);
                    // Removing the last row leaves nothing after it to renumber.
                    if (index < itemCount)
                    {
                        SetListViewLines(TagListItems, index);
                    }
                }
                return null;
            }
            catch (Exception e)
            {
                return e.ToString();
            }
        }

        /// <summary>
        /// Only an editable project can load; on success the labels are rebuilt for the loaded
        /// files, and on failure both start selections are reset to -1 through the notifying
        /// setters.
        /// </summary>
        public override string Load(string prjFilePath)
        {
            if (Editable)
            {
                if (TagListItems != null)
                {
                    TagListItems.Clear();
                }
                var error = base.Load(prjFilePath);
                if (error == null)
                {
                    Start_SelectList.Clear();
                    Start_SelectList_AddItems(FileCount);
                }
                else
                {
                    Start_Select = -1;
                    Start_2_Select = -1;
                }
                return error;
            }
            else
            {
                return info_Uneditable;
            }
        }

        /// <summary>
        /// A non-editable project never writes and returns info_Uneditable.
        /// </summary>
        public override string Save(string prjPath)
        {
            return Editable ? base.Save(prjPath) : info_Uneditable;
        }

        /// <summary>
        /// Clears the records in the base, then drops the selection and every row.
        /// </summary>
        public override void Clear()
        {
            base.Clear();

            SelectedIndex = -1;
            if (TagListItems != null)
            {
                TagListItems.Clear();
            }
        }

        public static readonly Color OddLine_BackColor = Color.Gainsboro;
        public static readonly Color EvenLine_BackColor = SystemColors.Control;

        /// <summary>
        /// Index 0 and other even rows get EvenLine_BackColor, odd rows OddLine_BackColor; the
        /// index is returned so callers can number the row without reading it again.
        /// </summary>
        protected static int SetListViewItemBackColor(ListViewItem item)
        {
            var index = item.Index;
            item.BackColor = index.IsEven() ? EvenLine_BackColor : OddLine_BackColor;
            return index;
        }

        /// <summary>
        /// Rows before start_index are untouched; from there on each row is numbered index + 1 and
        /// restriped.
        /// </summary>
        protected static void SetListViewLines(ListView.ListViewItemCollection items, int start_index)
        {
            var itemCount = items.Count;
            int index;
            for (int i = start_index; i < itemCount; ++i)
            {
                var item = items[i];
                index = SetListViewItemBackColor(item);

                item.Text = (index + 1).ToString();
            }
        }
    }

    /// <summary>
    /// File record with editor bindings: it maps baudrate and shakehand time to list indexes for
    /// combo boxes and keeps the columns of its tagged ListView row current.
    /// </summary>
    public class UiFile : FileRecord, IFileInfo, IGenericPara, IProgPara, IEncryptPara, IBootPara
    {
        /// <summary>
        /// A selection index of -1 switches a parameter to free-value mode, where any value is
        /// accepted instead of only list entries.
        /// </summary>
        private int _BaudrateList_SelectedIndex = 0;
        private int _ShakehandTime_SelectedIndex = 0;

        public bool Editable { get; private set; } = true;

        public bool ProgEnabled { get; private set; } = true;

        public List<ValueString<int>> BaudrateList { get; protected set; }

        /// <summary>
        /// An index picks the baudrate from BaudrateList through the base setter: with list [A, B,
        /// C], index 1 sets B. An index out of range, or no list at all, sets Baudrate to -1.
        /// </summary>
        public int BaudrateList_SelectedIndex
        {
            get { return _BaudrateList_SelectedIndex; }
            set
            {
                _BaudrateList_SelectedIndex = value;
                if (BaudrateList == null)    //对外数据
                {
                    base.Baudrate = -1;
                }
                else
                {
                    var baudrateCount = BaudrateList.Count;
                    if (value < 0 || value >= baudrateCount)
                    {
                        base.Baudrate = -1;
                    }
                    else
                    {
                        base.Baudrate = BaudrateList[value].Value;
                    }
                }
            }
        }

        public override int Baudrate
        {
            get { return _Baudrate; }
            set
            {
                // A value found in the list moves the index to it. Any other value is accepted
                // only in free-value mode, so an arbitrary rate needs BaudrateList_SelectedIndex =
                // -1 first, which also sets Baudrate to -1.
                var selIndex = BaudrateList == null ? -1 : BaudrateList.FindIndex((val) => { return val.Value == value; });
                if (selIndex != -1)  // 在对象列表中找到
                {
                    _BaudrateList_SelectedIndex = selIndex;
                    base.Baudrate = value;
                }
                else
                {
                    if (_BaudrateList_SelectedIndex == -1)//对象列表无效时
                    {
                        base.Baudrate = value;
                    }
                    else
                    {
                        throw new ArgumentException(Basic.info_ParaUneditable + ", Only valid when BaudrateList_SelectedIndex == -1");
                    }
                }
            }
        }

        /// <summary>
        /// Allowed shakehand values; ShakehandTime_SelectedIndex indexes into this table, so index
        /// 2 gives 2000.
        /// </summary>
        public static readonly int[] ShakehandTimeTable = new int[] { 500, 1000, 2000, 5000, 10000, 20000 };

        public int ShakehandTime_SelectedIndex
        {
            get => _ShakehandTime_SelectedIndex;
            set
            {
                _ShakehandTime_SelectedIndex = value;
                var itemCount = ShakehandTimeTable.Length;
                if (value < 0 || value >= itemCount)
                {
                    base.ShakehandTime = -1;
                }
                else
                {
                    base.ShakehandTime = ShakehandTimeTable[value];
                }
            }
        }

        public override int ShakehandTime
        {
            get => base.ShakehandTime;
            set
            {
                // Same rule as Baudrate: 2000 sets the index to 2, while 3000, absent from the
                // table, is accepted only when the index is -1 and otherwise throws.
                var index = Array.IndexOf(ShakehandTimeTable, value);
                if (index != -1)
                {
                    _ShakehandTime_SelectedIndex = index;
                    base.ShakehandTime = value;
                }
                else
                {
                    if (_ShakehandTime_SelectedIndex == -1)
                    {
                        base.ShakehandTime = value;
                    }
                    else
                    {
                        throw new ArgumentException(Basic.info_ParaUneditable + ", Only valid when ShakehandTime_SelectedIndex == -1");
                    }
                }
            }
        }

        /// <summary>
        /// A known ISP type loads that chip's baudrate list; Unknown keeps the current list. The
        /// stored baudrate is then matched against the list: if present, the index follows it,
        /// otherwise the first entry becomes both baudrate and index. The fields are written
        /// directly, not through the setters.
        /// </summary>
        public override IspList IspIndex
        {
            get => base.IspIndex;
            protected set
            {
                base.IspIndex = value;

                try
                {
                    List<ValueString<int>> list_baudrate;

                    if (value != IspList.Unknown)
                    {
                        list_baudrate = ChipProfile.BaudrateList;
                        BaudrateList = list_baudrate;
                    }
                    else
                    {
                        list_baudrate = BaudrateList;
                    }

                    //更新波特率选项
                    var baudrateIndex = list_baudrate.FindIndex((val) => { return val.Value == _Baudrate; });
                    if (baudrateIndex == -1)
                    {
                        _Baudrate = list_baudrate[0].Value;
                        _BaudrateList_SelectedIndex = 0;
                    }
                    else
                    {
                        _BaudrateList_SelectedIndex = baudrateIndex;
                    }
                }
                catch (Exception)
                {}
            }
        }

        /// <summary>
        /// SubItems[0] is the row's own text (its number), so six entries cover the number plus the
        /// five columns indexed by TagColumeIndex.
        /// </summary>
        public const int ListViewSubItemCount = 6;

        /// <summary>
        /// Count is 0x30 and contains the CRC32 bit 0x10, so asking for Count also rewrites the CRC
        /// column; All is 0x3F, every column.
        /// </summary>
        [Flags]
        public enum TagColumeFlag
        {
            Index = 1,
            DisplayName = 2,
            PartNumber = 4,
            FileSize = 8,
            CRC32 = 0x10,
            Count = 0x30,

            All = 0x3F,
        };
        public enum TagColumeIndex
        {
            Index = 0,
            DisplayName = 1,
            PartNumber = 2,
            FileSize = 3,
            CRC32 = 4,
            Count = 5,
        }

        /// <summary>
        /// Only null or a ListViewItem is accepted, any other type throws. A new row is linked both
        /// ways, the previous row's back-link is cleared, and every column is filled.
        /// </summary>
        public override object Tag
        {
            get => base.Tag;
            set
            {
                if (value == null)
                {
                    base.Tag = null;
                    return;
                }
                if (value is ListViewItem)
                {
                    var oldItem = base.Tag as ListViewItem;
                    if (oldItem != null)
                    {
                        oldItem.Tag = null;
                    }

                    base.Tag = value;

                    var item = value as ListViewItem;
                    UpdateListViewItem(item, TagColumeFlag.All);
                    item.Tag = this;
                    return;
                }
                throw new ArgumentException(Basic.info_ObjectTypeError);
            }
        }

        /// <summary>
        /// Shows "N/A" until a count has been set.
        /// </summary>
        private string CountString = DefaultCountString;
        public const string DefaultCountString = "N/A";

        private string FileSizeString;

        /// <summary>
        /// Prints the CRC as two 4-digit hex halves: 0x0012ABCD becomes "0012 ABCD".
        /// </summary>
        public const string Crc32StringFormat = "{0:X4} {1:X4}";

        public string FileCrc32_String { get; private set; }

        /// <summary>
        /// Translates file parameter flags into column flags, refreshes the cached strings for
        /// them, and rewrites only those columns of the tagged row before passing the flags on to
        /// the base: FileSize | FileCrc32, for example, refreshes just the size and CRC columns.
        /// </summary>
        protected override void OnParameterChanged(ParameterFlags flags)
        {
            var colume = (TagColumeFlag)0;

            if (flags.HasFlag(ParameterFlags.PartNumber))
            {
                colume |= TagColumeFlag.PartNumber;
            }
            if (flags.HasFlag(ParameterFlags.DisplayName))
            {
                colume |= TagColumeFlag.DisplayName;
            }
            if (flags.HasFlag(ParameterFlags.FileSize))
            {
                FileSizeString = Utilities.FileSizeString.GetString(FileSize);
                colume |= TagColumeFlag.FileSize;
            }

            if (flags.HasFlag(ParameterFlags.FileCrc32))
            {
                var crc32 = FileCrc32;
                FileCrc32_String = string.Format(Crc32StringFormat, (ushort)(crc32 >> 16), (ushort)crc32);
                colume |= TagColumeFlag.CRC32;
            }

            if (flags.HasFlag(ParameterFlags.LeftCount) || flags.HasFlag(ParameterFlags.MaxCount))
            {
                CountString = GetCountString(MaxCount, LeftCount);
                colume |= TagColumeFlag.Count;
            }

            var item = Tag as ListViewItem;
            UpdateListViewItem(item, colume);

            base.OnParameterChanged(flags);
        }

        /// <summary>
        /// A null row is ignored. A row without exactly six entries is first reset to six empty
        /// ones, so the column indexes below are always in range.
        /// </summary>
        protected void UpdateListViewItem(ListViewItem item, TagColumeFlag colume)
        {
            if (item == null)
            {
                return;
            }

            var subItems = item.SubItems;
            if (subItems.Count != ListViewSubItemCount)
            {
                subItems.Clear();
                item.SubItems.AddRange(new string[ListViewSubItemCount]);
            }

            int listViewSubItemsIndex;
            if (colume.HasFlag(TagColumeFlag.Index))
            {
                // Numbering uses the row's position in its list; CreateListViewItem overwrites
                // this text with the number it was given.
                listViewSubItemsIndex = item.Index + 1;
                item.Text = listViewSubItemsIndex.ToString();
            }
            if (colume.HasFlag(TagColumeFlag.DisplayName))
            {
                listViewSubItemsIndex = (int)TagColumeIndex.DisplayName;
                subItems[listViewSubItemsIndex].Text = DisplayName;
            }
            if (colume.HasFlag(TagColumeFlag.PartNumber))
            {
                listViewSubItemsIndex = (int)TagColumeIndex.PartNumber;
                subItems[listViewSubItemsIndex].Text = PartNumberString;
            }
            if (colume.HasFlag(TagColumeFlag.FileSize))
            {
                listViewSubItemsIndex = (int)TagColumeIndex.FileSize;
                subItems[listViewSubItemsIndex].Text = FileSizeString;
            }
            if (colume.HasFlag(TagColumeFlag.CRC32))
            {
                listViewSubItemsIndex = (int)TagColumeIndex.CRC32;
                subItems[listViewSubItemsIndex].Text = FileCrc32_String;
            }
            if (colume.HasFlag(TagColumeFlag.Count))
            {
                listViewSubItemsIndex = (int)TagColumeIndex.Count;
                subItems[listViewSubItemsIndex].Text = CountString;
            }
        }

        /// <summary>
        /// The number is written after the column update, because the new item is not in a list yet
        /// and its own position cannot supply it.
        /// </summary>
        public ListViewItem CreateListViewItem(int index)
        {
            var item = new ListViewItem(new string[ListViewSubItemCount]);
            UpdateListViewItem(item, TagColumeFlag.All);
            item.Text = (index + 1).ToString();
            return item;
        }

        public ListViewItem CreateListViewItem(int index, bool tagToNewItem)
        {
            var item = CreateListViewItem(index);
            if (tagToNewItem)
            {
                // base.Tag is written directly, bypassing the Tag override, so no earlier row is
                // unlinked and the already filled columns are not rewritten.
                base.Tag = item;
                item.Tag = this;
            }
            return item;
        }

        /// <summary>
        /// maxCount -1 gives "N/A"; leftCount -1 with maxCount 100 gives "100"; leftCount 37 with
        /// maxCount 100 gives "37/100".
        /// </summary>
        protected static string GetCountString(int maxCount, int leftCount)
        {
            string str;
            if (maxCount == -1)
            {
                str = DefaultCountString;
            }
            else if (leftCount == -1)
            {
                str = maxCount.ToString();
            }
            else
            {
                str = $"{leftCount}/{maxCount}";
            }
            return str;
        }

        /// <summary>
        /// Shared placeholder returned while no file is selected: not editable or programmable, no
        /// baudrate list so Baudrate is -1, and shakehand index 4, which sets the time to 10000
        /// from the table.
        /// </summary>
        public static readonly UiFile Empty = new UiFile()
        {
            Editable = false,
            ProgEnabled = false,
            AutoReset = true,
            BaudrateList_SelectedIndex = -1,
            BaudrateList = null,
            ShakehandTime_SelectedIndex = 4,
        };

        public UiFile() : base()
        {}

        /// <summary>
        /// Files built from a header are marked valid; &amp; on bools is a plain logical AND, so
        /// programming is enabled only when both flags are true.
        /// </summary>
        public UiFile(FileHeader header, byte[] data, bool editable, bool progEnable) : base(header, data)
        {
            Valid = true;

            Editable = editable;
            ProgEnabled = editable & progEnable;
        }

        /// <summary>
        /// Programming again requires editing to be allowed as well.
        /// </summary>
        public UiFile(List<ValueString<int>> baudrateList, bool editable, bool progEnabled)
        {
            if (baudrateList != null)
            {
                BaudrateList = baudrateList;
            }

            Editable = editable;
            ProgEnabled = editable & progEnabled;
        }
    }
}
