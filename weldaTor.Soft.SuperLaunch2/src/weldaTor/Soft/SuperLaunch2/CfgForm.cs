/*
 * Edits the panel's column and row counts, its group list and the global hotkey, saves them to
 * UserCfg and Tab, and reloads the panel. Load saves the current hotkey and change flag, fills the
 * controls from TabBtnUtility and the database, and subscribes to two static EventCollection
 * events that only enable the save button. Save writes the database, updates the static settings,
 * marks isSave and reloads the panel, then closes. FormClosed runs after every kind of close: it
 * unsubscribes the events, disposes the list and restores the saved hotkey unless isSave is set.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Launcher.Soft.SuperLaunch2.WinUC;
using weldaTor.Soft.SQLServerDAL;
using weldaTor.Soft.Utility;

namespace weldaTor.Soft.SuperLaunch2
{
    /// <summary>
    /// 参数设置：列数、行数、群组（列表）与全局热键。保存后写入 UserCfg 与 Tab，并重新载入面板。
    /// </summary>
    public class CfgForm : System.Windows.Forms.Form
    {
        #region 成员变量声明
        private weldaTorMomoPanel weldaTorMomoPanel1;
        private System.Windows.Forms.Label lblRow;
        private System.Windows.Forms.Label lblSort;
        private System.Windows.Forms.Label lblGroup;
        private System.Windows.Forms.Label lblHotKey;
        private GroupNumericUpDown nudRow;
        private GroupNumericUpDown nudSort;
        private GroupNumericUpDown nudGroup;
        private weldaTorListView weldaTorListView1;
        private weldaTorTextBoxHotKey weldaTorTextBoxHotKey1;
        private DevComponents.DotNetBar.ButtonX btnSave;
        private DevComponents.DotNetBar.ButtonX btnCancel;
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 打开时的热键主键：热键框按键即改写 TabBtnUtility，取消时还原
        /// </summary>
        private string oldMainKey;
        /// <summary>
        /// 打开时的热键辅助键
        /// </summary>
        private string oldModifierKey;
        /// <summary>
        /// 打开时的参数改变标志
        /// </summary>
        private bool oldCfgIsChange;
        /// <summary>
        /// 是否已保存
        /// </summary>
        private bool isSave = false;
        #endregion

        #region 构造函数
        public CfgForm()
        {
            //
            // Windows 窗体设计器支持所必需的
            //
            InitializeComponent();

            //设置半透明图片的颜色为TransparencyKey属性值，
            //那么颜色A所遮盖的地方全部变成透明
            this.TransparencyKey = ((Bitmap)this.BackgroundImage).GetPixel(0, 0);
        }
        #endregion

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.weldaTorMomoPanel1 = new weldaTor.Soft.SuperLaunch2.weldaTorMomoPanel();
            this.lblRow = new System.Windows.Forms.Label();
            this.lblSort = new System.Windows.Forms.Label();
            this.lblGroup = new System.Windows.Forms.Label();
            this.lblHotKey = new System.Windows.Forms.Label();
            this.nudRow = new Launcher.Soft.SuperLaunch2.WinUC.GroupNumericUpDown();
            this.nudSort = new Launcher.Soft.SuperLaunch2.WinUC.GroupNumericUpDown();
            this.nudGroup = new Launcher.Soft.SuperLaunch2.WinUC.GroupNumericUpDown();
            this.weldaTorListView1 = new Launcher.Soft.SuperLaunch2.WinUC.weldaTorListView();
            this.weldaTorTextBoxHotKey1 = new weldaTor.Soft.SuperLaunch2.weldaTorTextBoxHotKey();
            this.btnSave = new DevComponents.DotNetBar.ButtonX();
            this.btnCancel = new DevComponents.DotNetBar.ButtonX();
            ((System.ComponentModel.ISupportInitialize)(this.nudRow)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudSort)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudGroup)).BeginInit();
            this.SuspendLayout();
            // 
            // weldaTorMomoPanel1
            // 
            this.weldaTorMomoPanel1.BackColor = System.Drawing.SystemColors.Control;
            this.weldaTorMomoPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.weldaTorMomoPanel1.IsMaxButton = false;
            this.weldaTorMomoPanel1.Location = new System.Drawing.Point(0, 0);
            this.weldaTorMomoPanel1.Name = "weldaTorMomoPanel1";
            this.weldaTorMomoPanel1.Size = new System.Drawing.Size(260, 335);
            this.weldaTorMomoPanel1.TabIndex = 0;
            this.weldaTorMomoPanel1.Title = "参数";
            this.weldaTorMomoPanel1.TitleImage = null;
            // 
            // lblRow
            // 
            this.lblRow.BackColor = System.Drawing.SystemColors.Control;
            this.lblRow.Location = new System.Drawing.Point(20, 47);
            this.lblRow.Name = "lblRow";
            this.lblRow.Size = new System.Drawing.Size(60, 21);
            this.lblRow.TabIndex = 1;
            this.lblRow.Text = "列数：";
            this.lblRow.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // nudRow
            // 
            // 列数×行数不超过每个群组的 999 个按钮：30×30
            this.nudRow.BackColor = System.Drawing.SystemColors.Window;
            this.nudRow.IsGroup = false;
            this.nudRow.Location = new System.Drawing.Point(86, 47);
            this.nudRow.Maximum = new decimal(new int[] { 30, 0, 0, 0 });
            this.nudRow.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.nudRow.Name = "nudRow";
            // 只读：数值只经上下按钮改变，才会触发参数改变
            this.nudRow.ReadOnly = true;
            this.nudRow.Size = new System.Drawing.Size(60, 21);
            this.nudRow.TabIndex = 2;
            this.nudRow.Value = new decimal(new int[] { 1, 0, 0, 0 });
            // 
            // lblSort
            // 
            this.lblSort.BackColor = System.Drawing.SystemColors.Control;
            this.lblSort.Location = new System.Drawing.Point(20, 75);
            this.lblSort.Name = "lblSort";
            this.lblSort.Size = new System.Drawing.Size(60, 21);
            this.lblSort.TabIndex = 3;
            this.lblSort.Text = "行数：";
            this.lblSort.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // nudSort
            // 
            this.nudSort.BackColor = System.Drawing.SystemColors.Window;
            this.nudSort.IsGroup = false;
            this.nudSort.Location = new System.Drawing.Point(86, 75);
            this.nudSort.Maximum = new decimal(new int[] { 30, 0, 0, 0 });
            this.nudSort.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.nudSort.Name = "nudSort";
            this.nudSort.ReadOnly = true;
            this.nudSort.Size = new System.Drawing.Size(60, 21);
            this.nudSort.TabIndex = 4;
            this.nudSort.Value = new decimal(new int[] { 1, 0, 0, 0 });
            // 
            // lblGroup
            // 
            this.lblGroup.BackColor = System.Drawing.SystemColors.Control;
            this.lblGroup.Location = new System.Drawing.Point(20, 103);
            this.lblGroup.Name = "lblGroup";
            this.lblGroup.Size = new System.Drawing.Size(60, 21);
            this.lblGroup.TabIndex = 5;
            this.lblGroup.Text = "群组数：";
            this.lblGroup.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // nudGroup
            // 
            // 上下按钮增删群组列表的行；面板最多容纳 20 个群组
            this.nudGroup.BackColor = System.Drawing.SystemColors.Window;
            this.nudGroup.IsGroup = true;
            this.nudGroup.Location = new System.Drawing.Point(86, 103);
            this.nudGroup.Maximum = new decimal(new int[] { 20, 0, 0, 0 });
            this.nudGroup.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.nudGroup.Name = "nudGroup";
            this.nudGroup.ReadOnly = true;
            this.nudGroup.Size = new System.Drawing.Size(60, 21);
            this.nudGroup.TabIndex = 6;
            this.nudGroup.Value = new decimal(new int[] { 1, 0, 0, 0 });
            // 
            // weldaTorListView1
            // 
            this.weldaTorListView1.IsChage = false;
            this.weldaTorListView1.Location = new System.Drawing.Point(20, 131);
            this.weldaTorListView1.Name = "weldaTorListView1";
            this.weldaTorListView1.Size = new System.Drawing.Size(220, 128);
            this.weldaTorListView1.TabIndex = 7;
            this.weldaTorListView1.UseCompatibleStateImageBehavior = false;
            // 
            // lblHotKey
            // 
            this.lblHotKey.BackColor = System.Drawing.SystemColors.Control;
            this.lblHotKey.Location = new System.Drawing.Point(20, 267);
            this.lblHotKey.Name = "lblHotKey";
            this.lblHotKey.Size = new System.Drawing.Size(60, 21);
            this.lblHotKey.TabIndex = 8;
            this.lblHotKey.Text = "热键：";
            this.lblHotKey.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // weldaTorTextBoxHotKey1
            // 
            this.weldaTorTextBoxHotKey1.Location = new System.Drawing.Point(86, 267);
            this.weldaTorTextBoxHotKey1.Name = "weldaTorTextBoxHotKey1";
            this.weldaTorTextBoxHotKey1.Size = new System.Drawing.Size(154, 21);
            this.weldaTorTextBoxHotKey1.TabIndex = 9;
            // 
            // btnSave
            // 
            this.btnSave.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnSave.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.btnSave.Enabled = false;
            this.btnSave.Location = new System.Drawing.Point(114, 300);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(60, 23);
            this.btnSave.TabIndex = 10;
            this.btnSave.Text = "保存";
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnCancel.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.btnCancel.Location = new System.Drawing.Point(180, 300);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(60, 23);
            this.btnCancel.TabIndex = 11;
            this.btnCancel.Text = "取消";
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // CfgForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackgroundImage = global::weldaTor.Soft.SuperLaunch2.Properties.Resources.NoColor;
            this.ClientSize = new System.Drawing.Size(260, 335);
            this.Controls.Add(this.lblRow);
            this.Controls.Add(this.nudRow);
            this.Controls.Add(this.lblSort);
            this.Controls.Add(this.nudSort);
            this.Controls.Add(this.lblGroup);
            this.Controls.Add(this.nudGroup);
            this.Controls.Add(this.weldaTorListView1);
            this.Controls.Add(this.lblHotKey);
            this.Controls.Add(this.weldaTorTextBoxHotKey1);
            this.Controls.Add(this.btnSave);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.weldaTorMomoPanel1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Icon = global::weldaTor.Soft.SuperLaunch2.Properties.Resources.App;
            this.Name = "CfgForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "参数";
            this.Load += new System.EventHandler(this.CfgForm_Load);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.CfgForm_FormClosed);
            ((System.ComponentModel.ISupportInitialize)(this.nudRow)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudSort)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudGroup)).EndInit();
            this.ResumeLayout(false);

        }

        #region 事件
        /// <summary>
        /// 载入：记下原值，填入当前参数与群组列表，订阅改变事件
        /// </summary>
        private void CfgForm_Load(object sender, EventArgs e)
        {
            // Errors are shown and logged, not thrown, so the form stays open with whatever was
            // filled in so far.
            try
            {
                //事件订阅（静态事件，关闭时注销）
                EventCollection.OnConfigIsChange += new EventHandler(this.EventCollection_OnConfigIsChange);
                EventCollection.OnListViewIsChage += new EventHandler(this.EventCollection_OnListViewIsChage);
                // Taken before any control is filled, so a close without saving can restore these
                // values.
                oldMainKey = TabBtnUtility.MAINKEY;
                oldModifierKey = TabBtnUtility.MODIFIERKEY;
                oldCfgIsChange = TabBtnUtility.CfgIsChange;

                // nudRow holds BUTTONROW, which the label shows as the number of columns.
                nudRow.Value = TabBtnUtility.BUTTONROW;
                nudSort.Value = TabBtnUtility.BUTTONSORT;
                //群组列表：从数据库读入
                EventCollection.AddListViewItem();
                // 群组数即列表行数，上下按钮以此增删最后一行
                nudGroup.Value = weldaTorListView1.Items.Count;

                WinDll.MinWorkingSet();
            }
            catch (Exception ex)
            {
                ErrorManage.ShowMsg(ex.Message);
                ErrorManage.ExpLogWrite(ex.ToString(), System.Diagnostics.EventLogEntryType.Error);
            }
        }

        /// <summary>
        /// 参数已改变：可以保存
        /// </summary>
        private void EventCollection_OnConfigIsChange(object sender, EventArgs e)
        {
            btnSave.Enabled = true;
        }

        /// <summary>
        /// 群组列表已改变：可以保存
        /// </summary>
        private void EventCollection_OnListViewIsChage(object sender, EventArgs e)
        {
            btnSave.Enabled = true;
        }

        /// <summary>
        /// 保存：写入配置与群组，重新载入面板
        /// </summary>
        private void btnSave_Click(object sender, EventArgs e)
        {
            try
            {
                // 群组数以列表的行数为准
                string groupNum = weldaTorListView1.Items.Count.ToString();
                // The hotkey is taken from TabBtnUtility, not read from the text box. The group
                // count written is the list's row count.
                new UserCfg().Modify(TabBtnUtility.USERGUID, nudRow.Value.ToString(), nudSort.Value.ToString(),
                    groupNum, TabBtnUtility.MAINKEY, TabBtnUtility.MODIFIERKEY);
                //群组：重写 Tab，删除已删群组的按钮
                if (weldaTorListView1.IsChage)
                {
                    // The Tab rows are rewritten only when the list reports a change. An untouched
                    // list leaves them as they are.
                    EventCollection.SaveListViewItem();
                }
                //全局参数
                TabBtnUtility.BUTTONROW = Convert.ToInt32(nudRow.Value);
                TabBtnUtility.BUTTONSORT = Convert.ToInt32(nudSort.Value);
                // GROUPNUM uses the same list count as the groupNum written above, so the database
                // and memory agree.
                TabBtnUtility.GROUPNUM = weldaTorListView1.Items.Count;
                TabBtnUtility.CfgIsChange = false;
                // With isSave set, FormClosed leaves the new hotkey in place instead of restoring
                // the old one.
                isSave = true;
                //重新载入面板
                EventCollection.LoadTabItem();
                this.Close();
                WinDll.MinWorkingSet();
            }
            catch (Exception ex)
            {
                ErrorManage.ShowMsg(ex.Message);
                ErrorManage.ExpLogWrite(ex.ToString(), System.Diagnostics.EventLogEntryType.Error);
            }
        }

        /// <summary>
        /// 取消：放弃修改
        /// </summary>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            // isSave is still false here, so FormClosed restores the hotkey and the change flag.
            this.Close();
            WinDll.MinWorkingSet();
        }

        /// <summary>
        /// 关闭（保存、取消或标题栏关闭）：注销事件；未保存则还原热键，面板恢复顶端显示
        /// </summary>
        private void CfgForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            try
            {
                // -= removes a handler with the same target and method, so this new delegate
                // matches the one added in Load. If it stayed subscribed, the static events would
                // hold this closed form and keep calling it.
                EventCollection.OnConfigIsChange -= new EventHandler(this.EventCollection_OnConfigIsChange);
                EventCollection.OnListViewIsChage -= new EventHandler(this.EventCollection_OnListViewIsChage);
                // ShowDialog 关闭时不释放窗体：群组列表在此释放，不再处理下一次打开的列表事件
                weldaTorListView1.Dispose();
                // Only btnSave sets isSave, so cancel and every other close undo any hotkey
                // change.
                if (!isSave)
                {
                    TabBtnUtility.MAINKEY = oldMainKey;
                    TabBtnUtility.MODIFIERKEY = oldModifierKey;
                    TabBtnUtility.CfgIsChange = oldCfgIsChange;
                }
                EventCollection.FormTopMost(true);
                WinDll.MinWorkingSet();
            }
            catch (Exception ex)
            {
                ErrorManage.ShowMsg(ex.Message);
                ErrorManage.ExpLogWrite(ex.ToString(), System.Diagnostics.EventLogEntryType.Error);
            }
        }
        #endregion
    }
}
