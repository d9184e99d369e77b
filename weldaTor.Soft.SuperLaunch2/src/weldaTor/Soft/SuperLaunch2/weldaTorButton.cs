/*
 * A launcher slot button that holds one file's path, name, type and Base64 icon text and keeps its
 * stored ButtonMsg record in step. A plain left click acts by the shared
 * TabBtnUtility.ISCOPYCHANGE mode: launch, paste a copied configuration, or queue this button for
 * a tab change; Ctrl passes the path to FileProcess.ProcessStartFolder, while Alt and Shift copy
 * the path or name. A right click copies this button's fields into TabBtnUtility statics, which
 * the context menu, paste and delete handling read later. Dropping one file configures or replaces
 * the slot, several go to EventCollection.DragDropMoreFiles. Work queued to the thread pool comes
 * back through Invoke before changing the control.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Diagnostics;
using System.IO;
using System.Threading;
using weldaTor.Soft.Model;
using weldaTor.Soft.Utility;
using weldaTor.Soft.SQLServerDAL;


namespace weldaTor.Soft.SuperLaunch2
{
    public partial class weldaTorButton : DevComponents.DotNetBar.ButtonX
    {

        /// <summary>
        /// Shows the clipboard notices; separate from toolTip2, which carries the file details, and
        /// emptied by OnMouseLeave.
        /// </summary>
        private ToolTip tip = new ToolTip();
        string _filePath;
        string _buttonID;
        string _fileName;
        string _fileType;
        string _tabGuid;
        string _modifierKey;
        string _mainKey;
        /// <summary>
        /// Base64 text of the icon bitmap, replaced by every SetImage call and saved with the
        /// record.
        /// </summary>
        string _imageName;

        int fileDropNum;
        /// <summary>
        /// Set by FileDragEnter only when exactly one file is dragged, so after a multi-file drag
        /// it keeps the earlier path; FileDragDrop reads it only in the one-file case.
        /// </summary>
        string fileDropPath;

        /// <summary>
        /// Handler for the shared delete event, which every button subscribes to. Only the button
        /// whose ButtonID and TabGuid match the values stored by the last right-click clears
        /// itself; like ButtonMsgClear it keeps TabGuid and ButtonID, so the slot can be reassigned.
        /// </summary>
        private void EventCollection_OnButtonDel(object sender, EventArgs e)
        {
            try
            {
                if (ButtonID == TabBtnUtility.BUTTONID && TabGuid == TabBtnUtility.TABGUID)
                {
                    // No record is deleted here and the tooltip keeps its old text; just the
                    // in-memory path, name and image are emptied.
                    FilePath = null;
                    FileName = null;
                    this.Image = null;
                }
            }
            catch (Exception ex)
            {
                ErrorManage.ShowMsg(ex.Message);
                ErrorManage.ExpLogWrite(ex.ToString(), System.Diagnostics.EventLogEntryType.Error);
            }
        }

        public string FilePath { get { return _filePath; } set { _filePath = value; } }
        public string FileName { get { return _fileName; } set { _fileName = value; } }
        public string FileType { get { return _fileType; } set { _fileType = value; } }
        public string ButtonID { get { return _buttonID; } set { _buttonID = value; } }
        public string TabGuid { get { return _tabGuid; } set { _tabGuid = value; } }
        public string ModifierKey { get { return _modifierKey; } set { _modifierKey = value; } }
        public string MainKey { get { return _mainKey; } set { _mainKey = value; } }
        public string ImageName { get { return _imageName; } set { _imageName = value; } }

        public void SetToopTips()
        {
            try
            {
                // Null and empty names both count as unconfigured and get the default prompt.
                if (FileName == null || FileName.Length < 1)
                {

                    toolTip2.ToolTipTitle = "温馨提示：<未配置>右击配置";
                    toolTip2.SetToolTip(this, TabBtnUtility.DEFTOOTIP);
                    toolTip2.ToolTipIcon = ToolTipIcon.Info;
                }
                else
                {
                    toolTip2.ToolTipTitle = "文件名：" + FileName;
                    // The label prefix is part of the text passed to StringCut, so it counts
                    // toward the 50.
                    string aString = StringUtility.StringCut("文件路径：" + FilePath, 50);
                    toolTip2.SetToolTip(this, aString);
                    toolTip2.ToolTipIcon = ToolTipIcon.Info;
                }
            }
            catch (Exception ex)
            {
                ErrorManage.ShowMsg(ex.Message);
                ErrorManage.ExpLogWrite(ex.ToString(), System.Diagnostics.EventLogEntryType.Error);
            }

        }




        /// <summary>
        /// Deletes the stored record for this user, tab and button, then empties path, name and
        /// image and restores the unconfigured tooltip; FileType and ImageName keep their values.
        /// </summary>
        private void ButtonMsgClear()
        {
            // 删除数据库中这个按钮配置信息
            ButtonMsg msg = new ButtonMsg();
            msg.Del(TabBtnUtility.USERGUID, TabGuid, ButtonID);
            this.Image = null;
            FilePath = null;
            FileName = null;
            toolTip2.ToolTipTitle = "温馨提示：<未配置>右击配置";
            toolTip2.SetToolTip(this, TabBtnUtility.DEFTOOTIP);
            toolTip2.ToolTipIcon = ToolTipIcon.Info;
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            try
            {

                base.OnMouseDown(e);

                // Modifier checks use ==, so only a single held modifier matches: Ctrl+Shift, or
                // Ctrl on a button with no path, falls through to the plain left-click branch.
                if (e.Button == MouseButtons.Right)
                {
                    MouseButtonsRight();
                    WinDll.MinWorkingSet();
                }
                else if (e.Button == MouseButtons.Left && ModifierKeys == Keys.Control && FilePath != null)
                {
                    ThreadPool.QueueUserWorkItem(new WaitCallback(MouseButtonsLeftCtrl));
                    WinDll.MinWorkingSet();

                }
                else if (e.Button == MouseButtons.Left && ModifierKeys == Keys.Alt && FilePath != null)
                {
                    // Runs directly on the UI thread in this handler, which the clipboard call
                    // needs since it requires an STA thread.
                    Clipboard.SetDataObject(FilePath);
                    tip.ToolTipTitle = "温馨提示：";
                    tip.SetToolTip(this, TabBtnUtility.DEFTOOTIP);
                    tip.ToolTipIcon = ToolTipIcon.Info;
                    tip.Show("已经将“路径”复制到剪贴板!", this);
                    WinDll.MinWorkingSet();
                }
                else if (e.Button == MouseButtons.Left && ModifierKeys == Keys.Shift && FileName != null)
                {
                    Clipboard.SetDataObject(FileName);
                    tip.ToolTipTitle = "温馨提示：";
                    tip.SetToolTip(this, TabBtnUtility.DEFTOOTIP);
                    tip.ToolTipIcon = ToolTipIcon.Info;
                    tip.Show("已经将“文件名”复制到剪贴板!", this);
                    WinDll.MinWorkingSet();
                }
                else if (e.Button == MouseButtons.Left)
                {
                    // The pool thread only Invokes back, so MouseButtonsLeft runs on the UI thread
                    // after this handler has returned.
                    ThreadPool.QueueUserWorkItem(new WaitCallback(ThreadMouseButtonsLeft));
                    WinDll.MinWorkingSet();
                }
                WinDll.MinWorkingSet();
            }
            catch (Exception ex)
            {
                ErrorManage.ShowMsg(ex.Message);
                ErrorManage.ExpLogWrite(ex.ToString(), System.Diagnostics.EventLogEntryType.Error);
            }
        }

        private delegate void DelegateMouseButtonsLeft();
        /// <summary>
        /// Invoke blocks this pool thread until MouseButtonsLeft has finished on the UI thread.
        /// </summary>
        private void ThreadMouseButtonsLeft(object obj)
        {
            this.Invoke(new DelegateMouseButtonsLeft(MouseButtonsLeft));
        }
        private void MouseButtonsLeft()
        {
            // Any mode other than 0, 1 or 2 does nothing.
            switch (TabBtnUtility.ISCOPYCHANGE)
            {
                case 0:
                    // A true result from the launch empties the slot and deletes its stored
                    // record.
                    if (FileProcess.ProcessStart(FilePath))
                    {
                        ButtonMsgClear();
                    }
                    break;
                case 1:
                    // Paste mode: the fields come from the statics saved by the last right-click
                    // on the copied button; SetImage then resolves a shortcut path and replaces
                    // ImageName with the new icon's text.
                    FilePath = TabBtnUtility.FILEPATH;
                    FileName = TabBtnUtility.FILENAME;
                    FileType = TabBtnUtility.FILETYPE;
                    ImageName = TabBtnUtility.IMAGENAME;
                    EventCollection.ButtonCopy();
                    SetImage(FilePath);
                    SetToopTips();
                    // Reset to 0, so each copy is pasted once. The saved record takes its tab and
                    // image values from TabBtnUtility.TABGUID and IMAGENAME.
                    TabBtnUtility.ISCOPYCHANGE = 0;
                    ButtonMsg msg = new ButtonMsg();
                    msg.Add(TabBtnUtility.USERGUID, FileName, FilePath, ButtonID, TabBtnUtility.TABGUID, FileType, TabBtnUtility.IMAGENAME);
                    break;
                case 2:
                    // Tab-change mode: a snapshot of this button's fields is appended to the
                    // shared iButtonList and the button itself is left unchanged.
                    ButtonMsgInfo info = new ButtonMsgInfo();
                    info.ButtonID = ButtonID;
                    info.FileName = FileName;
                    info.FilePath = FilePath;
                    info.FileType = FileType;
                    info.TabGuid = TabGuid;
                    info.UserGuid = TabBtnUtility.USERGUID;
                    info.ImageName = ImageName;
                    TabBtnUtility.iButtonList.Add(info);
                    EventCollection.TabChangeButton();
                    break;
            }
        }
        /// <summary>
        /// Called from OnMouseDown on the UI thread, so the values and menu items are set before
        /// the context menu opens.
        /// </summary>
        private void MouseButtonsRight()
        {
            //配置ButtonContextMenu
            weldaTorBtnCMS1.FilePath = FilePath;
            weldaTorBtnCMS1.FileName = FileName;
            // These statics are shared by all buttons, so each right-click replaces them; paste
            // and the delete handler read whatever the last right-click stored.
            TabBtnUtility.FILENAME = FileName;
            TabBtnUtility.FILEPATH = FilePath;
            TabBtnUtility.TABGUID = TabGuid;
            TabBtnUtility.BUTTONID = ButtonID;
            TabBtnUtility.FILETYPE = FileType;
            TabBtnUtility.IMAGENAME = ImageName;

            // Only null counts as unconfigured here; an empty name takes the else branch, unlike
            // SetToopTips.
            if (FileName == null)
            {
                weldaTorBtnCMS1.tsmFileName.Text = "<没有配置>";
                weldaTorBtnCMS1.tsmFileName.ToolTipText = "点击配置按钮";
                weldaTorBtnCMS1.tsmChange.Visible = false;
                weldaTorBtnCMS1.tsmCopy.Visible = false;
                weldaTorBtnCMS1.tsmCopyLoad.Visible = false;
                weldaTorBtnCMS1.tsmDel.Visible = false;
                weldaTorBtnCMS1.tsmVisible.Visible = false;
                weldaTorBtnCMS1.tsmCancelVisible.Visible = false;
                weldaTorBtnCMS1.toolStripSeparator1.Visible = false;
                weldaTorBtnCMS1.toolStripSeparator2.Visible = false;
            }
            else
            {
                string aString = FileName;
                // A 25-character name shows as its first 20 characters plus three dots, 23 in all;
                // the menu tooltip gets StringCut with 50 instead.
                if (aString.Length > 20)
                {
                    aString = aString.Remove(20) + "...";
                }
                weldaTorBtnCMS1.tsmFileName.Text = aString;
                weldaTorBtnCMS1.tsmFileName.ToolTipText = StringUtility.StringCut(FileName, 50);
                weldaTorBtnCMS1.tsmChange.Visible = true;
                weldaTorBtnCMS1.tsmCopy.Visible = true;
                weldaTorBtnCMS1.tsmCopyLoad.Visible = true;
                weldaTorBtnCMS1.tsmDel.Visible = true;
                // The visible and cancel-visible items appear only for FileType "2", a value set
                // on drop or paste.
                if (FileType == "2")
                {
                    weldaTorBtnCMS1.tsmVisible.Visible = true;
                    weldaTorBtnCMS1.tsmCancelVisible.Visible = true;
                }
                else
                {
                    weldaTorBtnCMS1.tsmVisible.Visible = false;
                    weldaTorBtnCMS1.tsmCancelVisible.Visible = false;
                }
                weldaTorBtnCMS1.toolStripSeparator1.Visible = true;
                weldaTorBtnCMS1.toolStripSeparator2.Visible = true;
            }
        }
        private void MouseButtonsLeftCtrl(object obj)
        {
            // As with launching, a true result clears the stored configuration, on the UI thread.
            if (FileProcess.ProcessStartFolder(FilePath))
            {
                this.Invoke(new DelegateMouseButtonsLeft(ButtonMsgClear));
            }
        }

        protected override void OnMouseEnter(EventArgs e)
        {
            try
            {
                base.OnMouseEnter(e);
                WinDll.MinWorkingSet();
            }
            catch (Exception ex)
            {
                ErrorManage.ShowMsg(ex.Message);
                ErrorManage.ExpLogWrite(ex.ToString(), System.Diagnostics.EventLogEntryType.Error);
            }

        }

        protected override void OnMouseLeave(EventArgs e)
        {
            try
            {
                base.OnMouseLeave(e);
                if (tip != null)
                {
                    // Clears the clipboard notices from tip; toolTip2 keeps the file details.
                    tip.RemoveAll();
                }
                WinDll.MinWorkingSet();
            }
            catch (Exception ex)
            {
                ErrorManage.ShowMsg(ex.Message);
                ErrorManage.ExpLogWrite(ex.ToString(), System.Diagnostics.EventLogEntryType.Error);
            }
        }
        protected override void OnDragEnter(DragEventArgs drgevent)
        {
            try
            {
                base.OnDragEnter(drgevent);
                FileDragEnter(drgevent);
                WinDll.MinWorkingSet();
            }
            catch (Exception ex)
            {
                ErrorManage.ShowMsg(ex.Message);
                ErrorManage.ExpLogWrite(ex.ToString(), System.Diagnostics.EventLogEntryType.Error);
            }
        }

        /// <summary>
        /// Runs within OnDragEnter, so the Effect set here is the one the drag gets. Only files
        /// are taken; other data leaves the drop refused.
        /// </summary>
        private void FileDragEnter(DragEventArgs e)
        {
            if (!e.Data.GetDataPresent(DataFormats.FileDrop))
            {
                return;
            }
            e.Effect = DragDropEffects.Copy;
            // The dropped paths go to a static shared by all buttons, and fileDropNum records
            // their count.
            TabBtnUtility.FilePathDrop = (string[])e.Data.GetData(DataFormats.FileDrop, true);//获取拖到窗体的文件
            fileDropNum = TabBtnUtility.FilePathDrop.Length;
            if (TabBtnUtility.FilePathDrop.Length == 1)
            {
                fileDropPath = TabBtnUtility.FilePathDrop[0];
            }
        }

        protected override void OnDragDrop(DragEventArgs drgevent)
        {
            try
            {
                base.OnDragDrop(drgevent);
                // Queued and Invoked back, so FileDragDrop, with its possible confirmation prompt,
                // runs only after this drop handler has returned.
                ThreadPool.QueueUserWorkItem(new WaitCallback(ThreadFileDragDrop));
                WinDll.MinWorkingSet();
            }
            catch (Exception ex)
            {
                ErrorManage.ShowMsg(ex.Message);
                ErrorManage.ExpLogWrite(ex.ToString(), System.Diagnostics.EventLogEntryType.Error);
            }
        }

        protected delegate void DelegateFileDragDrop();
        private void ThreadFileDragDrop(object obj)
        {
            this.Invoke(new DelegateFileDragDrop(FileDragDrop));
            
        }
        private void FileDragDrop()
        {
            // Reads the static array from the latest drag enter to choose between a single-file
            // and a multi-file drop.
            if (TabBtnUtility.FilePathDrop.Length == 1)
            {
                // A null FilePath marks an empty slot, which gets a new record; a configured slot
                // asks before replacing and updates its record.
                if (FilePath == null)
                {
                    // SetImage must come first: it sets FilePath, resolving a shortcut to its
                    // target, and GetFileName then reads that path. Dropping a shortcut thus
                    // stores the target's path and name with the shortcut's icon.
                    SetImage(fileDropPath);
                    FileName = StringUtility.GetFileName(FilePath);
                    FileType = StringUtility.FileType;
                    SetToopTips();

                    ButtonMsg msg = new ButtonMsg();
                    msg.Add(TabBtnUtility.USERGUID, FileName, FilePath, ButtonID, TabGuid, FileType, ImageName);

                }
                else
                {
                    // Topmost is lifted while the prompt is open and restored on both answers.
                    EventCollection.FormTopMost(false);
                    if (!ErrorManage.ShowMsgRetun("请您确认是否替换该按钮！"))
                    {
                        EventCollection.FormTopMost(true);
                    }
                    else
                    {
                        SetImage(fileDropPath);
                        FileName = StringUtility.GetFileName(FilePath);
                        FileType = StringUtility.FileType;
                        SetToopTips();
                        EventCollection.FormTopMost(true);

                        ButtonMsg msg = new ButtonMsg();
                        msg.Modify(TabBtnUtility.USERGUID, TabGuid, FileName, FilePath, ButtonID,FileType,ImageName);
                    }
                }
            }
            else
            {
                // This button's tab and ID are left in the statics for the multi-file handler; the
                // paths are already in TabBtnUtility.FilePathDrop.
                TabBtnUtility.TABGUID = TabGuid;
                TabBtnUtility.BUTTONID = ButtonID;
                EventCollection.DragDropMoreFiles();
            }
        }

        private void SetImage(string path)
        {
            if (StringUtility.IsShortCut(path))
            {
                FilePath = new ShellShortcut(path).Path;
            }
            else
            {
                FilePath = path;
            }
            
            // The icon comes from the path given, not the resolved FilePath, and is disposed once
            // ToBitmap has made its own copy.
            Icon icon = FileIcon.GetLageIcon(path);
            Bitmap image = icon.ToBitmap();
            icon.Dispose();
            Image old = this.Image;
            this.Image = image;
            // The bitmap shown before is no longer used.
            if (old != null)
            {
                old.Dispose();
            }

            // Encodes the new bitmap, so ImageName matches the icon just shown.
            ImageName = BitMap2Base64.BitmapToBase64String(image);
        }

    }
}
