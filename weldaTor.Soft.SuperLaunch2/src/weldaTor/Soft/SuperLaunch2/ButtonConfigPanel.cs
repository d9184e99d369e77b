/*
 * Edits one launcher button's name, path and icon, reading from and writing to the shared
 * TabBtnUtility.BUTTONINFO record. Each panel subscribes to the static OnButtonCfg event, and
 * ButtonCfg raises it so every subscribed panel copies BUTTONINFO into its text boxes, labels and
 * picture box. ButtonCfg should therefore be called only after BUTTONINFO and TABITEMNAME are set.
 * The path button and the picture box let the user pick a file or folder. The panel then derives a
 * name and an icon and stores the icon as a Base64 string back into BUTTONINFO. Apply adds or
 * modifies the record through ButtonMsg, updates BUTTONINFO, calls EventCollection and closes the
 * parent form.
 */
using System.Windows.Forms;
using System;
using weldaTor.Soft.Utility;
using weldaTor.Soft.Model;
using weldaTor.Soft.SQLServerDAL;
using System.Drawing;
using System.Diagnostics;

namespace weldaTor.Soft.SuperLaunch2
{
    /// <summary>
    /// 按钮配置控件
    /// </summary>
    public class ButtonConfigPanel : UserControl
    {
        /// <summary>
        /// 释放资源
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            if (disposing)
            {
                // A closed dialog's panel leaves the static event.
                OnButtonCfg -= new EventHandler(ButtonConfigPanel_OnButtonCfg);
            }
            base.Dispose(disposing);
        }

        #region Windows窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.itemPanel1 = new DevComponents.DotNetBar.ItemPanel();
            this.labelItem1 = new DevComponents.DotNetBar.LabelItem();
            this.txtPath = new DevComponents.DotNetBar.TextBoxItem();
            this.labelItem2 = new DevComponents.DotNetBar.LabelItem();
            this.txtName = new DevComponents.DotNetBar.TextBoxItem();
            this.labelItem9 = new DevComponents.DotNetBar.LabelItem();
            this.labelItem8 = new DevComponents.DotNetBar.LabelItem();
            this.weldaTorTextBox1 = new weldaTor.Soft.SuperLaunch2.weldaTorTextBoxHotKey();
            this.itemPanel2 = new DevComponents.DotNetBar.ItemPanel();
            this.lblGroupName = new DevComponents.DotNetBar.LabelItem();
            this.lblButtonIndex = new DevComponents.DotNetBar.LabelItem();
            this.btnApply = new DevComponents.DotNetBar.ButtonX();
            this.btnClose = new DevComponents.DotNetBar.ButtonX();
            this.btnPath = new DevComponents.DotNetBar.ButtonX();
            this.cbFolder = new DevComponents.DotNetBar.Controls.CheckBoxX();
            this.foldeOpen = new System.Windows.Forms.FolderBrowserDialog();
            this.fileOpen = new System.Windows.Forms.OpenFileDialog();
            this.itemPanel3 = new DevComponents.DotNetBar.ItemPanel();
            this.pbImage = new System.Windows.Forms.PictureBox();
            this.labelItem3 = new DevComponents.DotNetBar.LabelItem();
            this.itemPanel1.SuspendLayout();
            this.itemPanel3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbImage)).BeginInit();
            this.SuspendLayout();
            // 
            // itemPanel1
            // 
            // 
            // 
            // 
            this.itemPanel1.BackgroundStyle.BackColor2SchemePart = DevComponents.DotNetBar.eColorSchemePart.ItemBackground2;
            this.itemPanel1.BackgroundStyle.BackColorGradientAngle = 90;
            this.itemPanel1.BackgroundStyle.BackColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.ItemBackground;
            this.itemPanel1.BackgroundStyle.BorderBottom = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.itemPanel1.BackgroundStyle.BorderBottomWidth = 1;
            this.itemPanel1.BackgroundStyle.BorderColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.ItemPressedBorder;
            this.itemPanel1.BackgroundStyle.BorderLeft = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.itemPanel1.BackgroundStyle.BorderLeftWidth = 1;
            this.itemPanel1.BackgroundStyle.BorderRight = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.itemPanel1.BackgroundStyle.BorderRightWidth = 1;
            this.itemPanel1.BackgroundStyle.BorderTop = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.itemPanel1.BackgroundStyle.BorderTopWidth = 1;
            this.itemPanel1.Controls.Add(this.weldaTorTextBox1);
            this.itemPanel1.Items.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.labelItem1,
            this.txtPath,
            this.labelItem2,
            this.txtName,
            this.labelItem9,
            this.labelItem8});
            this.itemPanel1.LayoutOrientation = DevComponents.DotNetBar.eOrientation.Vertical;
            this.itemPanel1.Location = new System.Drawing.Point(3, 3);
            this.itemPanel1.Name = "itemPanel1";
            this.itemPanel1.Size = new System.Drawing.Size(269, 143);
            this.itemPanel1.TabIndex = 0;
            this.itemPanel1.Text = "itemPanel1";
            // 
            // labelItem1
            // 
            this.labelItem1.Name = "labelItem1";
            this.labelItem1.Text = "按钮路径：";
            // 
            // txtPath
            // 
            this.txtPath.Enabled = false;
            this.txtPath.Name = "txtPath";
            this.txtPath.WatermarkColor = System.Drawing.SystemColors.GrayText;
            // 
            // labelItem2
            // 
            this.labelItem2.Name = "labelItem2";
            this.labelItem2.Text = "按钮名称：";
            // 
            // txtName
            // 
            this.txtName.Name = "txtName";
            this.txtName.WatermarkColor = System.Drawing.SystemColors.GrayText;
            // 
            // labelItem9
            // 
            this.labelItem9.Name = "labelItem9";
            // 
            // labelItem8
            // 
            this.labelItem8.Name = "labelItem8";
            this.labelItem8.Text = "快捷方式：(暂不支持)";
            // 
            // weldaTorTextBox1
            // 
            // 
            // 
            // 
            this.weldaTorTextBox1.Border.Class = "TextBoxBorder";
            this.weldaTorTextBox1.Enabled = false;
            this.weldaTorTextBox1.Location = new System.Drawing.Point(6, 116);
            this.weldaTorTextBox1.Name = "weldaTorTextBox1";
            this.weldaTorTextBox1.ReadOnly = true;
            this.weldaTorTextBox1.Size = new System.Drawing.Size(258, 21);
            this.weldaTorTextBox1.TabIndex = 2;
            this.weldaTorTextBox1.Text = "Alt + 2";
            // 
            // itemPanel2
            // 
            // 
            // 
            // 
            this.itemPanel2.BackgroundStyle.BackColor2SchemePart = DevComponents.DotNetBar.eColorSchemePart.ItemBackground2;
            this.itemPanel2.BackgroundStyle.BackColorGradientAngle = 90;
            this.itemPanel2.BackgroundStyle.BackColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.ItemBackground;
            this.itemPanel2.BackgroundStyle.BorderBottom = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.itemPanel2.BackgroundStyle.BorderBottomWidth = 1;
            this.itemPanel2.BackgroundStyle.BorderColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.ItemPressedBorder;
            this.itemPanel2.BackgroundStyle.BorderLeft = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.itemPanel2.BackgroundStyle.BorderLeftWidth = 1;
            this.itemPanel2.BackgroundStyle.BorderRight = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.itemPanel2.BackgroundStyle.BorderRightWidth = 1;
            this.itemPanel2.BackgroundStyle.BorderTop = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.itemPanel2.BackgroundStyle.BorderTopWidth = 1;
            this.itemPanel2.Items.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.lblGroupName,
            this.lblButtonIndex});
            this.itemPanel2.LayoutOrientation = DevComponents.DotNetBar.eOrientation.Vertical;
            this.itemPanel2.Location = new System.Drawing.Point(278, 3);
            this.itemPanel2.Name = "itemPanel2";
            this.itemPanel2.Size = new System.Drawing.Size(117, 36);
            this.itemPanel2.TabIndex = 1;
            this.itemPanel2.Text = "itemPanel2";
            // 
            // lblGroupName
            // 
            this.lblGroupName.Name = "lblGroupName";
            this.lblGroupName.Text = "群组名称：";
            // 
            // lblButtonIndex
            // 
            this.lblButtonIndex.Name = "lblButtonIndex";
            this.lblButtonIndex.Text = "按钮位置：";
            // 
            // btnApply
            // 
            this.btnApply.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnApply.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.btnApply.Location = new System.Drawing.Point(269, 152);
            this.btnApply.Name = "btnApply";
            this.btnApply.Size = new System.Drawing.Size(60, 23);
            this.btnApply.TabIndex = 2;
            this.btnApply.Text = "应用";
            this.btnApply.Click += new System.EventHandler(this.btnApply_Click);
            // 
            // btnClose
            // 
            this.btnClose.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnClose.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.btnClose.Location = new System.Drawing.Point(335, 152);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(60, 23);
            this.btnClose.TabIndex = 2;
            this.btnClose.Text = "取消";
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // btnPath
            // 
            this.btnPath.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnPath.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.btnPath.Location = new System.Drawing.Point(241, 25);
            this.btnPath.Name = "btnPath";
            this.btnPath.Size = new System.Drawing.Size(24, 14);
            this.btnPath.TabIndex = 3;
            this.btnPath.Text = "...";
            this.btnPath.Tooltip = "点击选择文件路径\n下拉列表选择文件夹路径";
            this.btnPath.Click += new System.EventHandler(this.btnPath_Click);
            // 
            // cbFolder
            // 
            this.cbFolder.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(237)))), ((int)(((byte)(255)))));
            this.cbFolder.CheckBoxPosition = DevComponents.DotNetBar.eCheckBoxPosition.Left;
            this.cbFolder.Location = new System.Drawing.Point(151, 6);
            this.cbFolder.Name = "cbFolder";
            this.cbFolder.Size = new System.Drawing.Size(115, 17);
            this.cbFolder.TabIndex = 4;
            this.cbFolder.Text = "获取文件夹路径";
            // 
            // fileOpen
            // 
            this.fileOpen.FileName = "openFileDialog1";
            // 
            // itemPanel3
            // 
            // 
            // 
            // 
            this.itemPanel3.BackgroundStyle.BackColor2SchemePart = DevComponents.DotNetBar.eColorSchemePart.ItemBackground2;
            this.itemPanel3.BackgroundStyle.BackColorGradientAngle = 90;
            this.itemPanel3.BackgroundStyle.BackColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.ItemBackground;
            this.itemPanel3.BackgroundStyle.BorderBottom = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.itemPanel3.BackgroundStyle.BorderBottomWidth = 1;
            this.itemPanel3.BackgroundStyle.BorderColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.ItemPressedBorder;
            this.itemPanel3.BackgroundStyle.BorderLeft = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.itemPanel3.BackgroundStyle.BorderLeftWidth = 1;
            this.itemPanel3.BackgroundStyle.BorderRight = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.itemPanel3.BackgroundStyle.BorderRightWidth = 1;
            this.itemPanel3.BackgroundStyle.BorderTop = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.itemPanel3.BackgroundStyle.BorderTopWidth = 1;
            this.itemPanel3.Controls.Add(this.pbImage);
            this.itemPanel3.Items.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.labelItem3});
            this.itemPanel3.LayoutOrientation = DevComponents.DotNetBar.eOrientation.Vertical;
            this.itemPanel3.Location = new System.Drawing.Point(278, 45);
            this.itemPanel3.Name = "itemPanel3";
            this.itemPanel3.Size = new System.Drawing.Size(117, 72);
            this.itemPanel3.TabIndex = 6;
            this.itemPanel3.Text = "itemPanel3";
            this.itemPanel3.ItemClick += new System.EventHandler(this.pbImage_Click);
            // 
            // pbImage
            // 
            this.pbImage.BackColor = System.Drawing.Color.Transparent;
            this.pbImage.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pbImage.ErrorImage = global::weldaTor.Soft.SuperLaunch2.Properties.Resources.ErrorImg;
            this.pbImage.Location = new System.Drawing.Point(38, 23);
            this.pbImage.Name = "pbImage";
            this.pbImage.Size = new System.Drawing.Size(36, 36);
            this.pbImage.TabIndex = 6;
            this.pbImage.TabStop = false;
            this.pbImage.Click += new System.EventHandler(this.pbImage_Click);
            // 
            // labelItem3
            // 
            this.labelItem3.Name = "labelItem3";
            this.labelItem3.Text = "点击选择图标：";
            // 
            // ButtonConfigPanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this.Controls.Add(this.itemPanel3);
            this.Controls.Add(this.cbFolder);
            this.Controls.Add(this.btnPath);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.btnApply);
            this.Controls.Add(this.itemPanel2);
            this.Controls.Add(this.itemPanel1);
            this.ImeMode = System.Windows.Forms.ImeMode.On;
            this.Name = "ButtonConfigPanel";
            this.Size = new System.Drawing.Size(398, 182);
            this.itemPanel1.ResumeLayout(false);
            this.itemPanel3.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pbImage)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion

        private DevComponents.DotNetBar.ItemPanel itemPanel1;
        private DevComponents.DotNetBar.LabelItem labelItem1;
        /// <summary>
        /// The designer disables this box, so the path changes only through the dialogs in
        /// btnPath_Click or through the OnButtonCfg refresh.
        /// </summary>
        private DevComponents.DotNetBar.TextBoxItem txtPath;
        private DevComponents.DotNetBar.LabelItem labelItem2;
        private DevComponents.DotNetBar.TextBoxItem txtName;
        private DevComponents.DotNetBar.ItemPanel itemPanel2;
        private DevComponents.DotNetBar.LabelItem lblGroupName;
        private DevComponents.DotNetBar.LabelItem lblButtonIndex;
        private weldaTorTextBoxHotKey weldaTorTextBox1;
        private DevComponents.DotNetBar.LabelItem labelItem8;
        private DevComponents.DotNetBar.ButtonX btnApply;
        private DevComponents.DotNetBar.ButtonX btnClose;
        private DevComponents.DotNetBar.LabelItem labelItem9;
        private DevComponents.DotNetBar.ButtonX btnPath;
        /// <summary>
        /// This box is read only in btnPath_Click, where it chooses between the folder dialog and
        /// the file dialog.
        /// </summary>
        private DevComponents.DotNetBar.Controls.CheckBoxX cbFolder;
        private System.Windows.Forms.FolderBrowserDialog foldeOpen;
        /// <summary>
        /// btnPath_Click and pbImage_Click share this dialog, and each clears FileName before
        /// showing it.
        /// </summary>
        private System.Windows.Forms.OpenFileDialog fileOpen;
        private DevComponents.DotNetBar.ItemPanel itemPanel3;
        private System.Windows.Forms.PictureBox pbImage;
        private DevComponents.DotNetBar.LabelItem labelItem3;

        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;        
        
        /// <summary>
        /// 按钮设置操作类
        /// </summary>
        public ButtonConfigPanel()
        {
            // The controls have to exist before the handler below is subscribed, because a later
            // ButtonCfg call writes into them.
            InitializeComponent();

            // The event is static, so every constructed panel adds its own handler until Dispose
            // removes it; ButtonCfg refreshes every panel still subscribed.
            OnButtonCfg += new EventHandler(ButtonConfigPanel_OnButtonCfg);
        }

        /// <summary>
        /// 按钮设置操作类
        /// </summary>
        void ButtonConfigPanel_OnButtonCfg(object sender, EventArgs e)
        {
            try
            {
                // If BUTTONINFO is null, the exception thrown here goes to the catch below and
                // nothing on the panel changes.
                txtName.TextBox.Text = TabBtnUtility.BUTTONINFO.FileName;
                txtPath.TextBox.Text = TabBtnUtility.BUTTONINFO.FilePath;
                lblGroupName.Text = "群组名称：" + TabBtnUtility.TABITEMNAME;
                lblButtonIndex.Text = "按钮位置：" + TabBtnUtility.BUTTONINFO.ButtonID;

                // With an empty ImageName, pbImage keeps whatever image it already shows rather
                // than being cleared.
                if (!string.IsNullOrEmpty(TabBtnUtility.BUTTONINFO.ImageName))
                {
                    pbImage.Image = BitMap2Base64.Base64StringToBitmap(TabBtnUtility.BUTTONINFO.ImageName);
                }

                WinDll.MinWorkingSet();
            }
            catch (Exception ex)
            {
                // Every handler in this class both shows the message and logs the full exception
                // text as an error entry.
                ErrorManage.ShowMsg(ex.Message);
                ErrorManage.ExpLogWrite(ex.ToString(), EventLogEntryType.Error);
            }
        }

        #region 事件
        /// <summary>
        /// 关闭窗体
        /// </summary>
        private void btnClose_Click(object sender, EventArgs e)
        {
            // These are the same closing steps that btnApply_Click ends with, but nothing is saved
            // to ButtonMsg or BUTTONINFO.
            EventCollection.FormTopMost(true);
            this.ParentForm.Close();

            WinDll.MinWorkingSet();
        }

        /// <summary>
        /// 打开路径
        /// </summary>
        private void btnPath_Click(object sender, EventArgs e)
        {
            try
            {
                // isChosen records whether either dialog returned OK, so a cancelled dialog leaves
                // the path, the name and the icon untouched.
                bool isChosen = false;
                if (!cbFolder.Checked)//打开文件
                {
                    fileOpen.FileName = "";
                    if (fileOpen.ShowDialog() == DialogResult.OK)
                    {
                        isChosen = true;
                        txtPath.TextBox.Text = fileOpen.FileName;
                        // The button name is derived from the chosen path, so choosing a path
                        // overwrites any name the user typed.
                        txtName.TextBox.Text = StringUtility.GetFileName(fileOpen.FileName);
                    }

                    fileOpen.Dispose();
                }
                else//打开文件夹
                {
                    if (foldeOpen.ShowDialog() == DialogResult.OK)
                    {
                        isChosen = true;
                        txtPath.TextBox.Text = foldeOpen.SelectedPath;
                        txtName.TextBox.Text = StringUtility.GetFileName(foldeOpen.SelectedPath);
                    }

                    foldeOpen.Dispose();
                }

                // Only a chosen path brings its icon; a cancelled dialog keeps the icon shown.
                if (isChosen && !string.IsNullOrEmpty(txtPath.Text.Trim()))
                {
                    // The icon is copied into a bitmap and then disposed, and pbImage takes
                    // ownership of the bitmap.
                    Icon icon = FileIcon.GetLageIcon(txtPath.TextBox.Text);
                    Bitmap img = icon.ToBitmap();
                    icon.Dispose();
                    Image old = pbImage.Image;
                    pbImage.Image = img;
                    // The image shown before is no longer used.
                    if (old != null)
                    {
                        old.Dispose();
                    }
                    // ImageName is written into the shared record at once, before Apply, so it
                    // stays set there even if the user then clicks Cancel.
                    TabBtnUtility.BUTTONINFO.ImageName = BitMap2Base64.BitmapToBase64String(img);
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
        /// 点击应用按钮
        /// </summary>
        private void btnApply_Click(object sender, EventArgs e)
        {
            try
            {
                // If the path is empty or only whitespace, the method returns without saving and
                // the form stays open.
                if (string.IsNullOrEmpty(txtPath.TextBox.Text.Trim()))
                {
                    return;
                }

                // The branch below adds a record when BUTTONINFO.FilePath is null and modifies it
                // otherwise. An empty FilePath therefore counts as an existing button.
                ButtonMsg buttonMsg = new ButtonMsg();
                //API：添加或修改
                if (TabBtnUtility.BUTTONINFO.FilePath == null)
                {
                    //按钮区域:添加
                    buttonMsg.Add(TabBtnUtility.USERGUID,txtName.TextBox.Text.Trim(), txtPath.TextBox.Text.Trim(),
                        TabBtnUtility.BUTTONINFO.ButtonID, TabBtnUtility.BUTTONINFO.TabGuid, TabBtnUtility.FILETYPE,
                        TabBtnUtility.BUTTONINFO.ImageName);
                }
                else
                {
                    //按钮区域：修改
                    buttonMsg.Modify(TabBtnUtility.USERGUID, TabBtnUtility.BUTTONINFO.TabGuid, txtName.TextBox.Text.Trim(),
                        txtPath.TextBox.Text.Trim(),
                        TabBtnUtility.BUTTONINFO.ButtonID, TabBtnUtility.BUTTONINFO.FileType, TabBtnUtility.BUTTONINFO.ImageName);
                }
                //全局：按钮信息
                TabBtnUtility.BUTTONINFO.FileName = txtName.TextBox.Text.Trim();
                // BUTTONINFO is updated only after the ButtonMsg call returns, so a failure there
                // leaves the shared record unchanged and the form open. Once FilePath is set, the
                // next Apply on the same button takes the Modify branch.
                TabBtnUtility.BUTTONINFO.FilePath = txtPath.TextBox.Text.Trim();
                // FileType is taken from the global FILETYPE, which is the value the Add branch
                // also stores.
                TabBtnUtility.BUTTONINFO.FileType = TabBtnUtility.FILETYPE;

                // This runs after BUTTONINFO holds the new values, so whatever it triggers sees
                // them.
                EventCollection.TabItemReButton();
                EventCollection.FormTopMost(true);
                WinDll.MinWorkingSet();
                // The form closes only after every earlier step has succeeded, because an
                // exception jumps to the catch and leaves it open.
                this.ParentForm.Close();
            }
            catch (Exception ex)
            {
                ErrorManage.ShowMsg(ex.Message);
                ErrorManage.ExpLogWrite(ex.ToString(), EventLogEntryType.Error);
            }
        }

        /// <summary>
        /// This handler is also wired to itemPanel3.ItemClick. It only offers the file dialog and
        /// changes only the icon, never the path or the name.
        /// </summary>
        private void pbImage_Click(object sender, EventArgs e)
        {
            try
            {
                fileOpen.FileName = "";
                if (fileOpen.ShowDialog() == DialogResult.OK)
                {
                    if (fileOpen.FileName != null)
                    {
                        Icon icon = FileIcon.GetLageIcon(fileOpen.FileName);
                        Bitmap bit = icon.ToBitmap();
                        icon.Dispose();
                        Image old = pbImage.Image;
                        pbImage.Image = bit;
                        // The image shown before is no longer used.
                        if (old != null)
                        {
                            old.Dispose();
                        }
                        TabBtnUtility.BUTTONINFO.ImageName = BitMap2Base64.BitmapToBase64String(bit);
                    }
                }

                fileOpen.Dispose();
                WinDll.MinWorkingSet();
            }
            catch (Exception ex)
            {
                ErrorManage.ShowMsg(ex.Message);
                ErrorManage.ExpLogWrite(ex.ToString(), EventLogEntryType.Error);
            }
            
        }

        #endregion

        #region 监听事件 OnButtonCfg
        /// <summary>
        /// This is the backing delegate for OnButtonCfg, and it is null while no panel is
        /// subscribed.
        /// </summary>
        private static EventHandler buttonCfgHandler;

        /// <summary>
        /// 外部调用监听事件触发
        /// </summary>
        public static event EventHandler OnButtonCfg
        {
            // Synchronized on static accessors locks on the type, so adds and removes from
            // different threads are serialised.
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add
            {
                buttonCfgHandler += value;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove
            {
                buttonCfgHandler -= value;
            }
        }

        /// <summary>
        /// 按钮配置触发
        /// </summary>
        public static void ButtonCfg()
        {
            try
            {
                // Handlers are raised with a null sender and null arguments, and none of them
                // reads either one. When no handler is subscribed, the resulting
                // NullReferenceException is rethrown as an ArgumentNullException carrying its
                // message.
                buttonCfgHandler(null, null);
            }
            catch (NullReferenceException e)
            {
                throw new ArgumentNullException(e.Message);
            }
        }
        #endregion
    }
}
