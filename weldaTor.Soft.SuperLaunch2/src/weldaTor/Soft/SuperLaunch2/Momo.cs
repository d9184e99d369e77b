/*
 * Keeps a per-user tree of memo categories, with one memo per category, in storage reached through
 * MomoTree and MomeContent. Each tree node's Tag holds its category guid, which links the node to
 * its stored category row and memo. The tree's context menu adds, renames and deletes categories;
 * a rename is stored only when the label edit ends. Selecting a node loads that category's memo
 * into the right-hand controls, and the save button writes them back. A 10-second timer, started
 * after the first load, shows every memo whose reminder time has come and clears its reminder
 * flag.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using weldaTor.Soft.Model;
using weldaTor.Soft.SQLServerDAL;
using weldaTor.Soft.Utility;

namespace weldaTor.Soft.SuperLaunch2
{
    /// <summary>
    /// 便签板：左边是分类树（MomoTree），右边是所选分类的便签（MomeContent，每个分类一条），
    /// 窗体打开期间按提醒日期和时间弹出设了提醒的便签，每条只弹一次。
    /// </summary>
    public class Momo : System.Windows.Forms.Form
    {
        /// <summary>
        /// The panel fills the whole form and is added to Controls last, which puts it at the back
        /// of the z-order so the other controls draw on top of it.
        /// </summary>
        private weldaTorMomoPanel weldaTorMomoPanel1;
        private System.Windows.Forms.TreeView treeView1;
        private System.Windows.Forms.ContextMenuStrip cmsTree;
        private System.Windows.Forms.ToolStripMenuItem tsmAddType;
        private System.Windows.Forms.ToolStripMenuItem tsmAddChild;
        private System.Windows.Forms.ToolStripMenuItem tsmRename;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripMenuItem tsmDel;
        private System.Windows.Forms.TextBox txtContent;
        private System.Windows.Forms.Label lblRemind;
        private System.Windows.Forms.DateTimePicker dtpDate;
        private System.Windows.Forms.DateTimePicker dtpTime;
        private System.Windows.Forms.CheckBox cbRemind;
        private System.Windows.Forms.Button btnSave;
        /// <summary>
        /// Ticks every 10000 ms, so a reminder appears at most about ten seconds after its minute
        /// begins.
        /// </summary>
        private System.Windows.Forms.Timer timerRemind;
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 提醒日期、时间的存储格式：固定格式的字符串可以直接按序比较
        /// </summary>
        private const string DATEFORMAT = "yyyy-MM-dd";
        /// <summary>
        /// Both formats are zero-padded and the hour is 24-hour, so the joined "date time" strings
        /// sort by text in time order: "09:05" sorts before "14:30", while "h:mm" would put "9:05"
        /// after "14:30".
        /// </summary>
        private const string TIMEFORMAT = "HH:mm";

        /// <summary>
        /// Only builds the controls; the data is read in Momo_Load.
        /// </summary>
        public Momo()
        {
            //
            // Windows 窗体设计器支持所必需的
            //
            InitializeComponent();
        }

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // components owns the context menu and the reminder timer, so disposing it also
            // disposes the timer.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows窗体设计器生成的代码
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.weldaTorMomoPanel1 = new weldaTor.Soft.SuperLaunch2.weldaTorMomoPanel();
            this.treeView1 = new System.Windows.Forms.TreeView();
            this.cmsTree = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.tsmAddType = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmAddChild = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmRename = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.tsmDel = new System.Windows.Forms.ToolStripMenuItem();
            this.txtContent = new System.Windows.Forms.TextBox();
            this.lblRemind = new System.Windows.Forms.Label();
            this.dtpDate = new System.Windows.Forms.DateTimePicker();
            this.dtpTime = new System.Windows.Forms.DateTimePicker();
            this.cbRemind = new System.Windows.Forms.CheckBox();
            this.btnSave = new System.Windows.Forms.Button();
            this.timerRemind = new System.Windows.Forms.Timer(this.components);
            this.cmsTree.SuspendLayout();
            this.SuspendLayout();
            // 
            // weldaTorMomoPanel1
            // 
            this.weldaTorMomoPanel1.BackColor = System.Drawing.SystemColors.Control;
            this.weldaTorMomoPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.weldaTorMomoPanel1.IsMaxButton = true;
            this.weldaTorMomoPanel1.Location = new System.Drawing.Point(0, 0);
            this.weldaTorMomoPanel1.Name = "weldaTorMomoPanel1";
            this.weldaTorMomoPanel1.Size = new System.Drawing.Size(560, 400);
            this.weldaTorMomoPanel1.TabIndex = 0;
            this.weldaTorMomoPanel1.Title = "便签板";
            this.weldaTorMomoPanel1.TitleImage = null;
            // 
            // treeView1
            // 
            this.treeView1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)));
            this.treeView1.ContextMenuStrip = this.cmsTree;
            this.treeView1.HideSelection = false;
            this.treeView1.LabelEdit = true;
            this.treeView1.Location = new System.Drawing.Point(3, 37);
            this.treeView1.Name = "treeView1";
            this.treeView1.Size = new System.Drawing.Size(170, 360);
            this.treeView1.TabIndex = 1;
            this.treeView1.AfterLabelEdit += new System.Windows.Forms.NodeLabelEditEventHandler(this.treeView1_AfterLabelEdit);
            this.treeView1.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.treeView1_AfterSelect);
            this.treeView1.NodeMouseClick += new System.Windows.Forms.TreeNodeMouseClickEventHandler(this.treeView1_NodeMouseClick);
            // 
            // cmsTree
            // 
            this.cmsTree.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmAddType,
            this.tsmAddChild,
            this.tsmRename,
            this.toolStripSeparator1,
            this.tsmDel});
            this.cmsTree.Name = "cmsTree";
            this.cmsTree.Size = new System.Drawing.Size(137, 98);
            // 
            // tsmAddType
            // 
            this.tsmAddType.Name = "tsmAddType";
            this.tsmAddType.Size = new System.Drawing.Size(136, 22);
            this.tsmAddType.Text = "新建分类";
            this.tsmAddType.Click += new System.EventHandler(this.tsmAddType_Click);
            // 
            // tsmAddChild
            // 
            this.tsmAddChild.Name = "tsmAddChild";
            this.tsmAddChild.Size = new System.Drawing.Size(136, 22);
            this.tsmAddChild.Text = "新建子分类";
            this.tsmAddChild.Click += new System.EventHandler(this.tsmAddChild_Click);
            // 
            // tsmRename
            // 
            this.tsmRename.Name = "tsmRename";
            this.tsmRename.Size = new System.Drawing.Size(136, 22);
            this.tsmRename.Text = "重命名";
            this.tsmRename.Click += new System.EventHandler(this.tsmRename_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(133, 6);
            // 
            // tsmDel
            // 
            this.tsmDel.Name = "tsmDel";
            this.tsmDel.Size = new System.Drawing.Size(136, 22);
            this.tsmDel.Text = "删除";
            this.tsmDel.Click += new System.EventHandler(this.tsmDel_Click);
            // 
            // txtContent
            // 
            this.txtContent.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtContent.Location = new System.Drawing.Point(176, 37);
            this.txtContent.Multiline = true;
            this.txtContent.Name = "txtContent";
            this.txtContent.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.txtContent.Size = new System.Drawing.Size(381, 322);
            this.txtContent.TabIndex = 2;
            // 
            // lblRemind
            // 
            this.lblRemind.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.lblRemind.AutoSize = true;
            this.lblRemind.BackColor = System.Drawing.Color.Transparent;
            this.lblRemind.Location = new System.Drawing.Point(176, 372);
            this.lblRemind.Name = "lblRemind";
            this.lblRemind.Size = new System.Drawing.Size(65, 12);
            this.lblRemind.TabIndex = 3;
            this.lblRemind.Text = "提醒时间：";
            // 
            // dtpDate
            // 
            this.dtpDate.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.dtpDate.CustomFormat = "yyyy-MM-dd";
            this.dtpDate.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dtpDate.Location = new System.Drawing.Point(244, 367);
            this.dtpDate.Name = "dtpDate";
            this.dtpDate.Size = new System.Drawing.Size(100, 21);
            this.dtpDate.TabIndex = 4;
            // 
            // dtpTime
            // 
            this.dtpTime.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.dtpTime.CustomFormat = "HH:mm";
            this.dtpTime.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dtpTime.Location = new System.Drawing.Point(348, 367);
            this.dtpTime.Name = "dtpTime";
            this.dtpTime.ShowUpDown = true;
            this.dtpTime.Size = new System.Drawing.Size(64, 21);
            this.dtpTime.TabIndex = 5;
            // 
            // cbRemind
            // 
            this.cbRemind.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.cbRemind.AutoSize = true;
            this.cbRemind.BackColor = System.Drawing.Color.Transparent;
            this.cbRemind.Location = new System.Drawing.Point(418, 370);
            this.cbRemind.Name = "cbRemind";
            this.cbRemind.Size = new System.Drawing.Size(48, 16);
            this.cbRemind.TabIndex = 6;
            this.cbRemind.Text = "提醒";
            this.cbRemind.UseVisualStyleBackColor = false;
            // 
            // btnSave
            // 
            this.btnSave.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnSave.Location = new System.Drawing.Point(482, 366);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(75, 23);
            this.btnSave.TabIndex = 7;
            this.btnSave.Text = "保存";
            this.btnSave.UseVisualStyleBackColor = true;
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // timerRemind
            // 
            this.timerRemind.Interval = 10000;
            this.timerRemind.Tick += new System.EventHandler(this.timerRemind_Tick);
            // 
            // Momo
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(560, 400);
            this.Controls.Add(this.treeView1);
            this.Controls.Add(this.txtContent);
            this.Controls.Add(this.lblRemind);
            this.Controls.Add(this.dtpDate);
            this.Controls.Add(this.dtpTime);
            this.Controls.Add(this.cbRemind);
            this.Controls.Add(this.btnSave);
            this.Controls.Add(this.weldaTorMomoPanel1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Icon = global::weldaTor.Soft.SuperLaunch2.Properties.Resources.App;
            this.Name = "Momo";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "便签板";
            this.Load += new System.EventHandler(this.Momo_Load);
            this.cmsTree.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        #region 事件
        /// <summary>
        /// 加载分类树，并开始检查提醒
        /// </summary>
        private void Momo_Load(object sender, EventArgs e)
        {
            try
            {
                // LoadMomo reads treeView1.SelectedNode, so the tree must be filled before it.
                LoadTree();
                LoadMomo();
                // The timer starts only if loading succeeded; if LoadTree or LoadMomo throws, no
                // reminders are checked while this form stays open.
                timerRemind.Start();
                WinDll.MinWorkingSet();
            }
            catch (Exception ex)
            {
                ErrorManage.ShowMsg(ex.Message);
                ErrorManage.ExpLogWrite(ex.ToString(), EventLogEntryType.Error);
            }
        }

        /// <summary>
        /// 右键点击的节点成为选中节点，菜单作用于它
        /// </summary>
        private void treeView1_NodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                // A right-click does not select a node by itself, so without this the menu items
                // would act on whichever node was selected before; setting it also fires
                // AfterSelect, which reloads the memo pane.
                treeView1.SelectedNode = e.Node;
            }
        }

        /// <summary>
        /// 选中分类：显示它的便签
        /// </summary>
        private void treeView1_AfterSelect(object sender, TreeViewEventArgs e)
        {
            try
            {
                // AfterSelect also fires when code sets SelectedNode, as AddType and the
                // right-click handler do, so the memo pane always follows the selection.
                LoadMomo();
                WinDll.MinWorkingSet();
            }
            catch (Exception ex)
            {
                ErrorManage.ShowMsg(ex.Message);
                ErrorManage.ExpLogWrite(ex.ToString(), EventLogEntryType.Error);
            }
        }

        /// <summary>
        /// 新建分类（顶层）
        /// </summary>
        private void tsmAddType_Click(object sender, EventArgs e)
        {
            try
            {
                // The category is stored at once under a default name; BeginEdit lets the user
                // type the real name, which AfterLabelEdit saves. Cancelling the edit keeps the
                // default name in storage.
                AddType(null).BeginEdit();
                WinDll.MinWorkingSet();
            }
            catch (Exception ex)
            {
                ErrorManage.ShowMsg(ex.Message);
                ErrorManage.ExpLogWrite(ex.ToString(), EventLogEntryType.Error);
            }
        }

        /// <summary>
        /// 新建所选分类的子分类
        /// </summary>
        private void tsmAddChild_Click(object sender, EventArgs e)
        {
            try
            {
                if (treeView1.SelectedNode == null)
                {
                    ErrorManage.ShowMsg("请先选择分类！");
                    return;
                }
                AddType(treeView1.SelectedNode).BeginEdit();
                WinDll.MinWorkingSet();
            }
            catch (Exception ex)
            {
                ErrorManage.ShowMsg(ex.Message);
                ErrorManage.ExpLogWrite(ex.ToString(), EventLogEntryType.Error);
            }
        }

        /// <summary>
        /// 重命名：进入节点的标签编辑，结束时由AfterLabelEdit保存
        /// </summary>
        private void tsmRename_Click(object sender, EventArgs e)
        {
            if (treeView1.SelectedNode != null)
            {
                // BeginEdit works only because LabelEdit is set to true on the tree.
                treeView1.SelectedNode.BeginEdit();
            }
        }

        /// <summary>
        /// 标签编辑结束：保存分类名称，空名称不接受
        /// </summary>
        private void treeView1_AfterLabelEdit(object sender, NodeLabelEditEventArgs e)
        {
            try
            {
                // Label is null when the edit was cancelled or the text left unchanged.
                if (e.Label == null)
                {
                    return;
                }
                // RenameType returns false only for a blank or whitespace-only name such as "   ";
                // CancelEdit then puts the node's old text back.
                if (!RenameType(e.Node, e.Label))
                {
                    e.CancelEdit = true;
                    ErrorManage.ShowMsg("分类名称不能为空！");
                }
                WinDll.MinWorkingSet();
            }
            catch (Exception ex)
            {
                // A failed write cancels the edit, so the node does not show a name that was never
                // stored.
                e.CancelEdit = true;
                ErrorManage.ShowMsg(ex.Message);
                ErrorManage.ExpLogWrite(ex.ToString(), EventLogEntryType.Error);
            }
        }

        /// <summary>
        /// 删除所选分类及其下所有分类和便签
        /// </summary>
        private void tsmDel_Click(object sender, EventArgs e)
        {
            try
            {
                TreeNode node = treeView1.SelectedNode;
                if (node == null)
                {
                    return;
                }
                if (ErrorManage.ShowMsgRetun("确定删除分类“" + node.Text + "”及其下所有分类和便签吗？"))
                {
                    // Runs only when the confirmation returns true; the working-set call below
                    // runs either way.
                    DelType(node);
                }
                WinDll.MinWorkingSet();
            }
            catch (Exception ex)
            {
                ErrorManage.ShowMsg(ex.Message);
                ErrorManage.ExpLogWrite(ex.ToString(), EventLogEntryType.Error);
            }
        }

        /// <summary>
        /// 保存所选分类的便签
        /// </summary>
        private void btnSave_Click(object sender, EventArgs e)
        {
            try
            {
                // SaveMomo returns false only when no category is selected.
                if (!SaveMomo())
                {
                    ErrorManage.ShowMsg("请先选择分类！");
                }
                WinDll.MinWorkingSet();
            }
            catch (Exception ex)
            {
                ErrorManage.ShowMsg(ex.Message);
                ErrorManage.ExpLogWrite(ex.ToString(), EventLogEntryType.Error);
            }
        }

        /// <summary>
        /// 定时检查提醒；检查期间停表，弹出的提示框不会让同一条便签再弹
        /// </summary>
        private void timerRemind_Tick(object sender, EventArgs e)
        {
            timerRemind.Stop();
            try
            {
                CheckRemind();
            }
            catch (Exception ex)
            {
                // Errors are logged but not shown, so a check that keeps failing does not pop up a
                // message every ten seconds.
                ErrorManage.ExpLogWrite(ex.ToString(), EventLogEntryType.Error);
            }
            finally
            {
                // Closing the form while a reminder message is open would otherwise restart the
                // timer on a disposed form.
                if (!IsDisposed)
                {
                    timerRemind.Start();
                }
            }
        }
        #endregion

        #region 分类
        /// <summary>
        /// 重新加载分类树：顶层分类，以及设了IsChild的分类下的子分类
        /// </summary>
        public void LoadTree()
        {
            // Clearing the nodes also clears the selection, so anything that reads SelectedNode
            // afterwards sees only what GetList selects.
            treeView1.Nodes.Clear();
            new MomoTree().GetList(TabBtnUtility.USERGUID, treeView1);
            treeView1.ExpandAll();
        }

        /// <summary>
        /// 新建分类：parent为null时建顶层分类，否则建parent的子分类并把parent标为有子分类。
        /// 新节点被选中并返回。
        /// </summary>
        public TreeNode AddType(TreeNode parent)
        {
            MomoTreeInfo info = new MomoTreeInfo(Guid.NewGuid().ToString());
            info.UserGuid = TabBtnUtility.USERGUID;
            info.TypeName = "新建分类";
            // "0" stands for no parent; a parent node's Tag holds its category guid.
            info.ParentGuid = parent == null ? "0" : parent.Tag.ToString();
            info.IsChild = false;

            MomoTree momoTree = new MomoTree();
            momoTree.Add(info);
            if (parent != null)
            {
                // The parent is flagged as having children only when one is added, and DelType
                // clears the flag when the last child is removed.
                momoTree.ModifyIsChild(true, info.ParentGuid);
            }

            TreeNode node = new TreeNode();
            // Name carries the parent guid and Tag the node's own guid; the rest of this form
            // reads only Tag.
            node.Name = info.ParentGuid;
            node.Text = info.TypeName;
            node.Tag = info.TypeGuid;
            if (parent == null)
            {
                treeView1.Nodes.Add(node);
            }
            else
            {
                parent.Nodes.Add(node);
                parent.Expand();
            }
            // Selecting the new node fires AfterSelect, so the memo pane switches to the new
            // category.
            treeView1.SelectedNode = node;
            return node;
        }

        /// <summary>
        /// 保存分类名称；名称为空时不保存并返回false
        /// </summary>
        public bool RenameType(TreeNode node, string typeName)
        {
            // A name is trimmed before it is stored, so "  Work " is saved as "Work".
            if (typeName == null || typeName.Trim() == "")
            {
                return false;
            }
            new MomoTree().ModifyTypeName(typeName.Trim(), node.Tag.ToString());
            node.Text = typeName.Trim();
            return true;
        }

        /// <summary>
        /// 删除分类、它下面的所有分类及这些分类的便签；父分类没有子分类了就清掉它的IsChild
        /// </summary>
        public void DelType(TreeNode node)
        {
            // All categories are read once and passed down, so the recursion needs no further
            // query for each level.
            IList<MomoTreeInfo> list = new MomoTree().GetList(TabBtnUtility.USERGUID);
            DelTypeData(node.Tag.ToString(), list);

            // The parent is captured before Remove, because a removed node no longer has a Parent.
            TreeNode parent = node.Parent;
            node.Remove();
            // The flag is cleared only when the removed node was the parent's last child.
            if (parent != null && parent.Nodes.Count == 0)
            {
                new MomoTree().ModifyIsChild(false, parent.Tag.ToString());
            }
            // Refreshes the memo pane for whatever node the tree selects after the removal, or
            // clears it if none is selected.
            LoadMomo();
        }

        /// <summary>
        /// 删除一个分类的数据：先删它的子分类（按ParentGuid在全部分类中查找），再删它的便签和它自己
        /// </summary>
        private void DelTypeData(string typeGuid, IList<MomoTreeInfo> list)
        {
            // Depth-first: for a chain A, B, C, the memo and row of C go first, then those of B,
            // then those of A, so no child is left pointing at a deleted parent.
            foreach (MomoTreeInfo info in list)
            {
                if (info.ParentGuid == typeGuid)
                {
                    DelTypeData(info.TypeGuid, list);
                }
            }
            new MomeContent().Del(typeGuid);
            new MomoTree().Del(typeGuid);
        }
        #endregion

        #region 便签
        /// <summary>
        /// 显示所选分类的便签；没有选中分类或分类还没有便签时清空
        /// </summary>
        public void LoadMomo()
        {
            // Stays null when nothing is selected, which leads to the reset branch below.
            MomeContentInfo info = null;
            if (treeView1.SelectedNode != null)
            {
                info = new MomeContent().GetInfo(treeView1.SelectedNode.Tag.ToString());
            }

            DateTime date;
            DateTime time;
            if (info == null)
            {
                txtContent.Text = "";
                dtpDate.Value = DateTime.Now;
                dtpTime.Value = DateTime.Now;
                cbRemind.Checked = false;
                return;
            }

            txtContent.Text = info.Content;
            // A stored date that does not match DATEFORMAT, such as an empty string, falls back to
            // the current date instead of throwing.
            dtpDate.Value = DateTime.TryParseExact(info.RemindDate, DATEFORMAT, CultureInfo.InvariantCulture,
                DateTimeStyles.None, out date) ? date : DateTime.Now;
            // A time-only parse yields today's date with that time; only the time part is shown by
            // this picker.
            dtpTime.Value = DateTime.TryParseExact(info.RemindTime, TIMEFORMAT, CultureInfo.InvariantCulture,
                DateTimeStyles.None, out time) ? time : DateTime.Now;
            cbRemind.Checked = info.IsRemind;
        }

        /// <summary>
        /// 保存所选分类的便签：已有便签则修改，否则新增；没有选中分类时返回false
        /// </summary>
        public bool SaveMomo()
        {
            if (treeView1.SelectedNode == null)
            {
                return false;
            }

            // The memo is rebuilt from the controls, so every field of an existing memo is
            // overwritten.
            MomeContentInfo info = new MomeContentInfo();
            info.TypeGuid = treeView1.SelectedNode.Tag.ToString();
            info.Content = txtContent.Text;
            // The invariant culture keeps the stored text in the sortable Gregorian layout
            // whatever the user's culture is.
            info.RemindDate = dtpDate.Value.ToString(DATEFORMAT, CultureInfo.InvariantCulture);
            info.RemindTime = dtpTime.Value.ToString(TIMEFORMAT, CultureInfo.InvariantCulture);
            info.IsRemind = cbRemind.Checked;

            MomeContent momeContent = new MomeContent();
            // Each category has at most one memo, found by category guid; a new memo guid is made
            // only when adding.
            if (momeContent.IsExist(info.TypeGuid))
            {
                momeContent.Modify(info);
            }
            else
            {
                info.MomeGuid = Guid.NewGuid().ToString();
                momeContent.Add(info);
            }
            return true;
        }

        /// <summary>
        /// 提醒：设了IsRemind且提醒日期时间已到的便签，先清掉提醒标记再显示内容，每条只提醒一次
        /// </summary>
        public void CheckRemind()
        {
            // Current time to the minute in the same layout as the stored date and time joined by
            // one space.
            string now = DateTime.Now.ToString(DATEFORMAT + " " + TIMEFORMAT, CultureInfo.InvariantCulture);
            MomeContent momeContent = new MomeContent();

            // Every category of the user is read on each tick, with one memo lookup per category.
            foreach (MomoTreeInfo type in new MomoTree().GetList(TabBtnUtility.USERGUID))
            {
                MomeContentInfo info = momeContent.GetInfo(type.TypeGuid);
                if (info == null || !info.IsRemind)
                {
                    continue;
                }
                // With the same date, a stored "14:30" against a current "14:29" compares greater
                // and is skipped; at "14:30" the strings are equal, and the memo is due. Reminders
                // already in the past, for example from before the program started, are shown too.
                if (string.CompareOrdinal(info.RemindDate + " " + info.RemindTime, now) > 0)
                {
                    continue;
                }

                // The flag is cleared and stored before the message is shown, so a later tick
                // cannot find this memo due again.
                info.IsRemind = false;
                momeContent.Modify(info);
                // The memo on screen shows the cleared flag, so a later save does not set it again.
                if (treeView1.SelectedNode != null && treeView1.SelectedNode.Tag.ToString() == info.TypeGuid)
                {
                    cbRemind.Checked = false;
                }
                // One message is shown for each due memo, one after another.
                ErrorManage.ShowMsg(type.TypeName + "：\r\n" + info.Content);
            }
        }
        #endregion
    }
}
