/*
 * A right-click menu for one launcher button. The owner sets FileName and FilePath, plus the
 * shared TabBtnUtility values, before the menu is shown, and each item's click handler acts on
 * that state. Copy only sets TabBtnUtility.ISCOPYCHANGE to 1. Swap sets it to 2, records the
 * current button and raises EventCollection.ButtonChange, and delete removes the stored button and
 * raises EventCollection.ButtonDel. The other items copy the path to the clipboard, hide or
 * restore a folder through FileEncrypt, open help, or open modal settings dialogs. Every handler
 * catches its own exceptions, so none reach the caller.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Diagnostics;
using System.Collections.Generic;
using weldaTor.Soft.Utility;
using weldaTor.Soft.Model;
using weldaTor.Soft.SQLServerDAL;
using System.Drawing;


namespace weldaTor.Soft.SuperLaunch2
{
    /// <summary>
    /// 实现一个按钮的右键菜单
    /// </summary>
    public class ButtonContextMenu : ContextMenuStrip
    {
        #region 成员变量声明
        /// <summary>
        /// 当前右键菜单显示第一级节点信息
        /// </summary>
        public ToolStripMenuItem tsmFileName;
        /// <summary>
        /// 横线
        /// </summary>
        public ToolStripSeparator toolStripSeparator1;
        /// <summary>
        /// 复制按钮到...
        /// </summary>
        public ToolStripMenuItem tsmCopy;
        /// <summary>
        /// 交换按钮位置
        /// </summary>
        public ToolStripMenuItem tsmChange;
        /// <summary>
        /// 删除按钮
        /// </summary>
        public ToolStripMenuItem tsmDel;
        /// <summary>
        /// 横线
        /// </summary>
        public ToolStripSeparator toolStripSeparator2;
        /// <summary>
        /// 复制文件路径粘贴到剪贴板
        /// </summary>
        public ToolStripMenuItem tsmCopyLoad;
        /// <summary>
        /// tsmPC here and tsmCtrlPanel through tsmWeb below are the seven entries of the tsmVisible
        /// submenu. They all share tsmVisible_Click, which tells them apart only by their caption
        /// text.
        /// </summary>
        private ToolStripMenuItem tsmPC;
        private ToolStripSeparator toolStripSeparator3;
        private ToolStripMenuItem tsmSL;
        /// <summary>
        /// 伪装文件夹
        /// </summary>
        public ToolStripMenuItem tsmVisible;
        /// <summary>
        /// tsmParameter and tsmHelp make up the tsmSL submenu; tsmSL and tsmVisible themselves have
        /// no click handler and only open their submenus.
        /// </summary>
        private ToolStripMenuItem tsmParameter;
        private ToolStripMenuItem tsmHelp;
        private ToolStripMenuItem tsmProperty;
        /// <summary>
        /// 取消伪装文件夹
        /// </summary>
        public ToolStripMenuItem tsmCancelVisible;
        private ToolStripMenuItem tsmCtrlPanel;
        private ToolStripMenuItem tsmTask;
        private ToolStripMenuItem tsmPrint;
        private ToolStripMenuItem tsmNet;
        private ToolStripMenuItem tsmRecycle;
        private ToolStripMenuItem tsmWeb;
        /// <summary>
        /// Created with components as its container, so Dispose(true) releases it along with the
        /// container.
        /// </summary>
        private ToolTip toolTip1;
        /// <summary>
        /// 此处右键是文件名
        /// </summary>
        private string _FileName;
        /// <summary>
        /// 右键位置的全名:连接地址、文件路径
        /// </summary>
        private string _FilePath;
        private System.ComponentModel.IContainer components=null;
        #endregion

        #region 构造函数
        /// <summary>
        /// All items are built here, but FileName and FilePath stay null until the owner assigns
        /// them, so the path-based handlers depend on that being done before the menu is shown.
        /// </summary>
        public ButtonContextMenu()
            : base()
        {
            InitializeComponent();
        }
        #endregion

        #region 成员属性
        /// <summary>
        /// 此处右键是文件名
        /// </summary>
        public string FileName
        {
            get
            {
                return _FileName;
            }
            set
            {
                _FileName = value;
            }
        }
        /// <summary>
        /// 右键位置的全名:连接地址、文件路径
        /// </summary>
        public string FilePath
        {
            get
            {
                return _FilePath;
            }
            set
            {
                _FilePath = value;
            }
        }
        #endregion

        #region 成员方法
        /// <summary>
        /// 释放资源
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            // Managed parts are released only on explicit disposal; when disposing is false, only
            // the base class runs.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// 初始化组件
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.tsmFileName = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.tsmCopy = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmChange = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmDel = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.tsmCopyLoad = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmVisible = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmPC = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmCtrlPanel = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmTask = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmPrint = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmNet = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmRecycle = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmWeb = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmCancelVisible = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.tsmSL = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmParameter = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmHelp = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmProperty = new System.Windows.Forms.ToolStripMenuItem();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.SuspendLayout();
            // 
            // tsmFileName
            // 
            this.tsmFileName.Name = "tsmFileName";
            this.tsmFileName.Size = new System.Drawing.Size(164, 22);
            this.tsmFileName.Text = "<没有配置>";
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(161, 6);
            // 
            // tsmCopy
            // 
            this.tsmCopy.Name = "tsmCopy";
            this.tsmCopy.Size = new System.Drawing.Size(164, 22);
            this.tsmCopy.Text = "复制(&D)";
            this.tsmCopy.Click += new System.EventHandler(this.tsmCopy_Click);
            // 
            // tsmChange
            // 
            this.tsmChange.Name = "tsmChange";
            this.tsmChange.Size = new System.Drawing.Size(164, 22);
            this.tsmChange.Text = "交换位置(&S)";
            this.tsmChange.Click += new System.EventHandler(this.tsmChange_Click);
            // 
            // tsmDel
            // 
            this.tsmDel.Name = "tsmDel";
            this.tsmDel.Size = new System.Drawing.Size(164, 22);
            this.tsmDel.Text = "删除(&C)";
            this.tsmDel.Click += new System.EventHandler(this.tsmDel_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(161, 6);
            // 
            // tsmCopyLoad
            // 
            this.tsmCopyLoad.Name = "tsmCopyLoad";
            this.tsmCopyLoad.Size = new System.Drawing.Size(164, 22);
            this.tsmCopyLoad.Text = "复制文件路径(&V)";
            this.tsmCopyLoad.Click += new System.EventHandler(this.tsmCopyLoad_Click);
            // 
            // tsmVisible
            // 
            this.tsmVisible.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmPC,
            this.tsmCtrlPanel,
            this.tsmTask,
            this.tsmPrint,
            this.tsmNet,
            this.tsmRecycle,
            this.tsmWeb});
            this.tsmVisible.Name = "tsmVisible";
            this.tsmVisible.Size = new System.Drawing.Size(164, 22);
            this.tsmVisible.Text = "伪装文件夹";
            // 
            // tsmPC
            // 
            this.tsmPC.Name = "tsmPC";
            this.tsmPC.Size = new System.Drawing.Size(139, 22);
            this.tsmPC.Text = "我的电脑";
            this.tsmPC.Click += new System.EventHandler(this.tsmVisible_Click);
            // 
            // tsmCtrlPanel
            // 
            this.tsmCtrlPanel.Name = "tsmCtrlPanel";
            this.tsmCtrlPanel.Size = new System.Drawing.Size(139, 22);
            this.tsmCtrlPanel.Text = "控制面板";
            this.tsmCtrlPanel.Click += new System.EventHandler(this.tsmVisible_Click);
            // 
            // tsmTask
            // 
            this.tsmTask.Name = "tsmTask";
            this.tsmTask.Size = new System.Drawing.Size(139, 22);
            this.tsmTask.Text = "计划任务";
            this.tsmTask.Click += new System.EventHandler(this.tsmVisible_Click);
            // 
            // tsmPrint
            // 
            this.tsmPrint.Name = "tsmPrint";
            this.tsmPrint.Size = new System.Drawing.Size(139, 22);
            this.tsmPrint.Text = "打印机";
            this.tsmPrint.Click += new System.EventHandler(this.tsmVisible_Click);
            // 
            // tsmNet
            // 
            this.tsmNet.Name = "tsmNet";
            this.tsmNet.Size = new System.Drawing.Size(139, 22);
            this.tsmNet.Text = "网络邻居";
            this.tsmNet.Click += new System.EventHandler(this.tsmVisible_Click);
            // 
            // tsmRecycle
            // 
            this.tsmRecycle.Name = "tsmRecycle";
            this.tsmRecycle.Size = new System.Drawing.Size(139, 22);
            this.tsmRecycle.Text = "回收站";
            this.tsmRecycle.Click += new System.EventHandler(this.tsmVisible_Click);
            // 
            // tsmWeb
            // 
            this.tsmWeb.Name = "tsmWeb";
            this.tsmWeb.Size = new System.Drawing.Size(139, 22);
            this.tsmWeb.Text = "Web文件夹";
            this.tsmWeb.Click += new System.EventHandler(this.tsmVisible_Click);
            // 
            // tsmCancelVisible
            // 
            this.tsmCancelVisible.Name = "tsmCancelVisible";
            this.tsmCancelVisible.Size = new System.Drawing.Size(164, 22);
            this.tsmCancelVisible.Text = "取消伪装";
            this.tsmCancelVisible.Click += new System.EventHandler(this.tsmCancelVisible_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(161, 6);
            // 
            // tsmSL
            // 
            this.tsmSL.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmParameter,
            this.tsmHelp});
            this.tsmSL.Name = "tsmSL";
            this.tsmSL.Size = new System.Drawing.Size(164, 22);
            this.tsmSL.Text = "SuperLaunch";
            // 
            // tsmParameter
            // 
            this.tsmParameter.Name = "tsmParameter";
            this.tsmParameter.Size = new System.Drawing.Size(117, 22);
            this.tsmParameter.Text = "参数(&P)";
            this.tsmParameter.Click += new System.EventHandler(this.tsmParameter_Click);
            // 
            // tsmHelp
            // 
            this.tsmHelp.Name = "tsmHelp";
            this.tsmHelp.Size = new System.Drawing.Size(117, 22);
            this.tsmHelp.Text = "帮助(&H)";
            this.tsmHelp.Click += new System.EventHandler(this.tsmHelp_Click);
            // 
            // tsmProperty
            // 
            this.tsmProperty.Name = "tsmProperty";
            this.tsmProperty.Size = new System.Drawing.Size(164, 22);
            this.tsmProperty.Text = "属性(&P)";
            this.tsmProperty.Click += new System.EventHandler(this.tsmProperty_Click);
            // 
            // ButtonContextMenu
            // 
            this.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmFileName,
            this.toolStripSeparator1,
            this.tsmCopy,
            this.tsmChange,
            this.tsmDel,
            this.toolStripSeparator2,
            this.tsmCopyLoad,
            this.tsmVisible,
            this.tsmCancelVisible,
            this.toolStripSeparator3,
            this.tsmSL,
            this.tsmProperty});
            this.Size = new System.Drawing.Size(165, 220);
            this.ResumeLayout(false);

        }


        /// <summary>
        /// 复制按钮到...
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void tsmCopy_Click(object sender, EventArgs e)
        {
            // Copy mode only records the value 1 in the shared flag; unlike swap, it neither fills
            // iButtonList nor raises an event.
            try
            {
                TabBtnUtility.ISCOPYCHANGE = 1;
            }
            catch (Exception ex)
            {
                // The pattern repeated in each handler: the user sees only the short Message,
                // while the full text with stack trace is written to the event log as an Error
                // entry.
                ErrorManage.ShowMsg(ex.Message);
                ErrorManage.ExpLogWrite(ex.ToString(), EventLogEntryType.Error);
            }
            finally
            {

            }
        }
        /// <summary>
        /// 交换按钮位置
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void tsmChange_Click(object sender, EventArgs e)
        {
            try
            {
                // The list is replaced rather than appended to, so when ButtonChange is raised it
                // holds exactly the one button recorded below.
                TabBtnUtility.ISCOPYCHANGE = 2;

                TabBtnUtility.iButtonList = new List<ButtonMsgInfo>();
                ButtonMsgInfo ibtnMsg = new ButtonMsgInfo();
                //当前操作信息
                ibtnMsg.ButtonID = TabBtnUtility.BUTTONID;
                // FileName and FilePath come from this menu's properties, while the IDs and type
                // come from TabBtnUtility, so both sources have to describe the same clicked
                // button.
                ibtnMsg.FileName = FileName;
                ibtnMsg.FilePath = FilePath;
                ibtnMsg.FileType = TabBtnUtility.FILETYPE;
                ibtnMsg.TabGuid = TabBtnUtility.TABGUID;
                ibtnMsg.UserGuid = TabBtnUtility.USERGUID;

                // The entry is added before ButtonChange is raised, so handlers of that event
                // already see the filled list.
                TabBtnUtility.iButtonList.Add(ibtnMsg);
                //切换按钮
                EventCollection.ButtonChange();
            }
            catch (Exception ex)
            {
                ErrorManage.ShowMsg(ex.Message);
                ErrorManage.ExpLogWrite(ex.ToString(), EventLogEntryType.Error);
            }
            finally
            {

            }
        }
        /// <summary>
        /// 删除按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void tsmDel_Click(object sender, EventArgs e)
        {
            try
            {
                // The record is removed only if the confirmation returns true, and it is keyed by
                // the user, tab and button IDs, not by FilePath. The working-set call below runs
                // whether or not the user confirmed.
                if (ErrorManage.ShowMsgRetun("确认删除该按钮么?"))
                {
                    ButtonMsg oButtonMsg = new ButtonMsg();
                    oButtonMsg.Del(TabBtnUtility.USERGUID, TabBtnUtility.TABGUID, TabBtnUtility.BUTTONID);

                    // Raised only after Del returns; if Del throws, the event is skipped and the
                    // error is shown instead.
                    EventCollection.ButtonDel();
                }
                //内存回收
                WinDll.MinWorkingSet();
            }
            catch (Exception ex)
            {
                ErrorManage.ShowMsg(ex.Message);
                ErrorManage.ExpLogWrite(ex.ToString(), EventLogEntryType.Error);
            }
            finally
            {

            }
        }

        /// <summary>
        /// 复制文件路径粘贴到剪贴板
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void tsmCopyLoad_Click(object sender, EventArgs e)
        {
            try
            {
                // SetDataObject throws ArgumentNullException for null, so if FilePath was never
                // set, the catch shows an error and the success message is not shown.
                Clipboard.SetDataObject(FilePath);
                ErrorManage.ShowMsg("已经将“路径”复制到剪贴板!");
            }
            catch (Exception ex)
            {
                ErrorManage.ShowMsg(ex.Message);
                ErrorManage.ExpLogWrite(ex.ToString(), EventLogEntryType.Error);
            }
            finally
            {

            }
        }
        /// <summary>
        /// 伪装文件夹
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void tsmVisible_Click(object sender, EventArgs e)
        {
            // ToolStripItem.ToString returns the item's Text, so the caption of the clicked
            // submenu entry (for example "回收站" for tsmRecycle) is what FolderEncrypt receives with
            // FilePath. Renaming an entry's Text changes that argument.
            try
            {
                //加密文件夹
                FileEncrypt.FolderEncrypt(sender.ToString(), FilePath);
                //内存回收
                WinDll.MinWorkingSet();
            }
            catch (Exception ex)
            {
                ErrorManage.ShowMsg(ex.Message);
                ErrorManage.ExpLogWrite(ex.ToString(), EventLogEntryType.Error);
            }
            finally
            {
            }

        }
        /// <summary>
        /// 取消伪装
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void tsmCancelVisible_Click(object sender, EventArgs e)
        {
            // Restoring needs only FilePath; unlike hiding, no caption is passed.
            try
            {
                //解密文件夹
                FileEncrypt.FolderDecrypt(FilePath);
                //内存回收
                WinDll.MinWorkingSet();
            }
            catch (Exception ex)
            {
                ErrorManage.ShowMsg(ex.Message);
                ErrorManage.ExpLogWrite(ex.ToString(), EventLogEntryType.Error);
            }
            finally
            {
            }

        }

        /// <summary>
        /// 按钮参数
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void tsmParameter_Click(object sender, EventArgs e)
        {
            try
            {
                // Top-most is switched off before the modal dialog opens; this handler does not
                // switch it back on.
                EventCollection.FormTopMost(false);
                //参数设置窗口
                CfgForm formCfg = new CfgForm();
                // ShowDialog blocks until the form closes. A form shown modally is not disposed on
                // close, hence the explicit Dispose after it.
                formCfg.ShowDialog();
                formCfg.Dispose();
                //内存回收
                WinDll.MinWorkingSet();
            }
            catch (Exception ex)
            {
                ErrorManage.ShowMsg(ex.Message);
                ErrorManage.ExpLogWrite(ex.ToString(), EventLogEntryType.Error);
            }
            finally
            {
            }

        }
        /// <summary>
        /// 帮助(&H)
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void tsmHelp_Click(object sender, EventArgs e)
        {
            try
            {
                // HELPURL is passed as the command-line argument to Explorer.exe, which decides
                // how to open it. A failure to start the process lands in the catch.
                System.Diagnostics.Process.Start("Explorer.exe", TabBtnUtility.HELPURL);
            }
            catch (Exception ex)
            {
                ErrorManage.ShowMsg(ex.Message);
                ErrorManage.ExpLogWrite(ex.ToString(), EventLogEntryType.Error);
            }
            finally
            {
            }


        }

        /// <summary>
        /// 按钮属性
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void tsmProperty_Click(object sender, EventArgs e)
        {
            try
            {
                // Both calls run in this order before the property dialog is built: top-most is
                // switched off, then ButtonProperty is raised.
                EventCollection.FormTopMost(false);
                EventCollection.ButtonProperty();
                ButtonCfg formBtnCfg = new ButtonCfg();
                // Modal, so Dispose runs only after the user closes the dialog.
                formBtnCfg.ShowDialog();
                formBtnCfg.Dispose();
                //内存回收
                WinDll.MinWorkingSet();
            }
            catch (Exception ex)
            {
                ErrorManage.ShowMsg(ex.Message);
                ErrorManage.ExpLogWrite(ex.ToString(), EventLogEntryType.Error);
            }
            finally
            {

            }
        }
        #endregion
    }
}
