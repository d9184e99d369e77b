using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using weldaTor.Soft.Utility;
using weldaTor.Soft.SQLServerDAL;
using weldaTor.Soft.Model;
namespace weldaTor.Soft.SuperLaunch2
{
    /// <summary>
    /// 主窗体
    /// </summary>
    public class MainForm : Form
    {
        private System.ComponentModel.IContainer components = null;
        private ContextMenuStrip contextMenuStrip1;
        private ToolStripMenuItem tsm_Exit;
        private ToolStripMenuItem tsmParam;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripMenuItem tsmMemo;
        private ToolStripMenuItem tsmAbout;
        private ToolStripMenuItem tsmHelp;
        private ToolStripMenuItem tsmCopyRight;
        private ToolStripMenuItem tsmBug;
        private NotifyIcon notifyIcon1;

        /// <summary>
        /// True until the constructor has added the first tab control; ShowSoftForm sets TopMost
        /// only once it is cleared.
        /// </summary>
        private bool isFirst = true;
        /// <summary>
        /// 构造函数
        /// </summary>
        public MainForm()
        {
            try
            {
                SplashScreen.SetCommentaryString("加载中...");
                InitializeComponent();
                // Starts hidden; OnShown shows the form once the splash screen ends.
                Visible = false;
                //事件订阅
                EventCollection.OnFormSetSize += new EventHandler(this.EventCollection_OnFormSetSize);
                EventCollection.OnReadHotKey += new EventHandler(this.EventCollection_OnReadHotKey);
                EventCollection.OnLoadTabItem += new EventHandler(this.EventCollection_OnLoadTabItem);
                EventCollection.OnFormTopMost += new EventHandler(this.EventCollection_OnFormTopMost);
                AddTabButton();
                isFirst = false;
                WinDll.MinWorkingSet();
            }
            catch (Exception ex)
            {
                ErrorManage.ShowMsg(ex.Message);
                ErrorManage.ExpLogWrite(ex.ToString(), System.Diagnostics.EventLogEntryType.Error);
            }
        }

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
            this.components = new System.ComponentModel.Container();
            this.contextMenuStrip1 = new ContextMenuStrip(this.components);
            this.tsmMemo = new ToolStripMenuItem();
            this.tsmParam = new ToolStripMenuItem();
            this.toolStripSeparator1 = new ToolStripSeparator();
            this.tsmAbout = new ToolStripMenuItem();
            this.tsmHelp = new ToolStripMenuItem();
            this.tsmBug = new ToolStripMenuItem();
            this.tsmCopyRight = new ToolStripMenuItem();
            this.tsm_Exit = new ToolStripMenuItem();
            this.notifyIcon1 = new NotifyIcon(this.components);
            this.contextMenuStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Items.AddRange(new ToolStripItem[] {
                this.tsmMemo,
                this.tsmParam,
                this.toolStripSeparator1,
                this.tsmAbout,
                this.tsm_Exit});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.Size = new System.Drawing.Size(129, 98);
            // 
            // tsmMemo
            // 
            this.tsmMemo.Name = "tsmMemo";
            this.tsmMemo.Size = new System.Drawing.Size(128, 22);
            this.tsmMemo.Text = "便签板(&B)";
            this.tsmMemo.Click += new EventHandler(this.tsmMemo_Click);
            // 
            // tsmParam
            // 
            this.tsmParam.Name = "tsmParam";
            this.tsmParam.Size = new System.Drawing.Size(128, 22);
            this.tsmParam.Text = "参数(&P)";
            this.tsmParam.Click += new EventHandler(this.tsmParam_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(125, 6);
            // 
            // tsmAbout
            // 
            this.tsmAbout.DropDownItems.AddRange(new ToolStripItem[] {
                this.tsmHelp,
                this.tsmBug,
                this.tsmCopyRight});
            this.tsmAbout.Name = "tsmAbout";
            this.tsmAbout.Size = new System.Drawing.Size(128, 22);
            this.tsmAbout.Text = "关于(&A)";
            // 
            // tsmHelp
            // 
            this.tsmHelp.Name = "tsmHelp";
            this.tsmHelp.Size = new System.Drawing.Size(140, 22);
            this.tsmHelp.Text = "帮助(&H)";
            this.tsmHelp.Click += new EventHandler(this.tsmHelp_Click);
            // 
            // tsmBug
            // 
            this.tsmBug.Name = "tsmBug";
            this.tsmBug.Size = new System.Drawing.Size(140, 22);
            this.tsmBug.Text = "Bug反馈(&G)";
            this.tsmBug.Click += new EventHandler(this.tsmBug_Click);
            // 
            // tsmCopyRight
            // 
            this.tsmCopyRight.Name = "tsmCopyRight";
            this.tsmCopyRight.Size = new System.Drawing.Size(140, 22);
            this.tsmCopyRight.Text = "版权声明(&C)";
            this.tsmCopyRight.Click += new EventHandler(this.tsmCopyRight_Click);
            // 
            // tsm_Exit
            // 
            this.tsm_Exit.Name = "tsm_Exit";
            this.tsm_Exit.Size = new System.Drawing.Size(128, 22);
            this.tsm_Exit.Text = "退出(X)";
            this.tsm_Exit.Click += new EventHandler(this.tsm_Exit_Click);
            // 
            // notifyIcon1
            // 
            this.notifyIcon1.BalloonTipIcon = ToolTipIcon.Info;
            this.notifyIcon1.ContextMenuStrip = this.contextMenuStrip1;
            this.notifyIcon1.Icon = Properties.Resources.App;
            this.notifyIcon1.Text = "SuperLaunch2\r\nCtrl+鼠标左键点击激活便签板";
            this.notifyIcon1.Visible = true;
            this.notifyIcon1.MouseClick += new MouseEventHandler(this.notifyIcon1_MouseClick);
            // 
            // MainForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(415, 238);
            this.FormBorderStyle = FormBorderStyle.None;
            this.ImeMode = ImeMode.On;
            this.Name = "MainForm";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "SuperLaunch2.1.0.1";
            this.TopMost = true;
            this.contextMenuStrip1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.Icon = Properties.Resources.App;
        }

        /// <summary>
        /// Waits one second on the UI thread so the splash's last message stays readable, then
        /// closes the splash and brings the panel to the front, top-most.
        /// </summary>
        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            SplashScreen.SetTitleString("加载完毕...");
            SplashScreen.SetCommentaryString("正在启用...");
            System.Threading.Thread.Sleep(1000);
            SplashScreen.EndDisplay();
            TopMost = true;
            base.Show();
            Activate();
            WinDll.MinWorkingSet();
        }

        protected override void OnLoad(EventArgs e)
        {

            // TopMost stays off while loading and is set again in OnShown.
            TopMost = false;
            base.OnLoad(e);
            SplashScreen.SetCommentaryString("加载中...");
        }

        //界面可用顶端设置
        private void EventCollection_OnFormTopMost(object sender, EventArgs e)
        {
            try
            {
                // sender carries the flag; a null sender converts to false, and text other than
                // True or False throws, which is shown and logged below.
                if (Convert.ToBoolean(sender) == false)
                {
                    TopMost = false;
                }
                else
                {
                    TopMost = true;
                }
            }
            catch (Exception ex)
            {
                ErrorManage.ShowMsg(ex.Message);
                ErrorManage.ExpLogWrite(ex.ToString(), System.Diagnostics.EventLogEntryType.Error);
            }
        }

        //载入TAB标签
        private void EventCollection_OnLoadTabItem(object sender, EventArgs e)
        {
            try
            {
                // The old tab control is disposed first, so the panel never holds two tab controls
                // and the old one no longer answers the shared events.
                foreach (Control old in new System.Collections.ArrayList(this.Controls))
                {
                    // The loop walks a copy because disposing a child removes it from Controls,
                    // which would break enumerating the live collection.
                    old.Dispose();
                }
                this.Controls.Clear();
                //线程通知加载TAB标签
                System.Threading.ThreadPool.QueueUserWorkItem(ThreadAddTabButton);
                //加载完毕显示窗体
                MethodInvoker mi = new MethodInvoker(ShowSoftForm);
                // ShowSoftForm runs directly on this thread, so the panel is shown before the
                // queued work adds the new tab control, which waits for this handler to return.
                mi.Invoke();
                WinDll.MinWorkingSet();
            }
            catch (Exception ex)
            {
                ErrorManage.ShowMsg(ex.Message);
                ErrorManage.ExpLogWrite(ex.ToString(), System.Diagnostics.EventLogEntryType.Error);
            }
        }

        //线程加载标签子程序
        void ThreadAddTabButton(object obj)
        {
            // Runs on a pool thread; Invoke marshals AddTabButton onto the UI thread and blocks
            // until it finishes, as controls must be created and added on the thread that owns the
            // form.
            MethodInvoker newInvoker = new MethodInvoker(AddTabButton);
            Invoke(newInvoker);
        }

        //添加TAB标签
        private void AddTabButton()
        {
            try
            {
                // Size and location match the client size set in InitializeComponent, and Dock
                // Fill keeps the control covering the form when it is resized.
                weldaTorTabControl cTabCtrl = new weldaTorTabControl();
                cTabCtrl.Dock = System.Windows.Forms.DockStyle.Fill;
                cTabCtrl.Location = new System.Drawing.Point(0, 0);
                cTabCtrl.Name = "weldaTorTabCtrl1";
                cTabCtrl.Size = new System.Drawing.Size(415, 238);
                cTabCtrl.TabIndex = 1;
                Controls.Add(cTabCtrl);
                WinDll.MinWorkingSet();
            }
            catch (Exception ex)
            {
                ErrorManage.ShowMsg(ex.Message);
                ErrorManage.ExpLogWrite(ex.ToString(), System.Diagnostics.EventLogEntryType.Error);
            }
        }

        //设置快捷键
        private void EventCollection_OnReadHotKey(object sender, EventArgs e)
        {
            // The old registration is released before the new one so the same id can be reused;
            // presses of the new combination arrive in WndProc.
            try
            {
                //注销原有热键
                WinHotKey.UnregisterHotKey(Handle, WinHotKey.HOTKEYID);
                //注册新热键
                new WinHotKey().WinHotKeySet(TabBtnUtility.MAINKEY, TabBtnUtility.MODIFIERKEY, Handle);
                WinDll.MinWorkingSet();
            }
            catch (Exception ex)
            {
                ErrorManage.ShowMsg(ex.Message);
                ErrorManage.ExpLogWrite(ex.ToString(), System.Diagnostics.EventLogEntryType.Error);
            }
        }

        //设置窗体大小
        private void EventCollection_OnFormSetSize(object sender, EventArgs e)
        {
            try
            {
                // The stored width and height each lose one pixel; for example 416 by 239 gives a
                // 415 by 238 form.
                Size = new System.Drawing.Size(TabBtnUtility.FORMWIDTH - 1, TabBtnUtility.FORMHEIGHT - 1);
                WinDll.MinWorkingSet();
            }
            catch (Exception ex)
            {
                ErrorManage.ShowMsg(ex.Message);
                ErrorManage.ExpLogWrite(ex.ToString(), System.Diagnostics.EventLogEntryType.Error);
            }
        }

        private void tsm_Exit_Click(object sender, EventArgs e)
        {
            try
            {
                // Disposing the form also disposes the tray icon through components, so the icon
                // leaves the tray before the application exits.
                Dispose();
                WinDll.MinWorkingSet();
                Application.Exit();
            }
            catch (Exception ex)
            {
                ErrorManage.ShowMsg(ex.Message);
                ErrorManage.ExpLogWrite(ex.ToString(), System.Diagnostics.EventLogEntryType.Error);
            }


        }

        //显示窗体
        private void ShowSoftForm()
        {
            //计算界面位置

            Rectangle myRectScreen = Screen.GetWorkingArea(this);

            // Starts at the working area's bottom-right corner and moves left or up to centre the
            // panel on the cursor when that lies further in. For example with a 1920 by 1040
            // working area, a 415 by 238 form and the cursor at 300, 900: X starts at 1505 and
            // becomes 300 - 207 = 93; Y starts at 802, and 900 - 119 = 781 is smaller, so Y
            // becomes 781.
            int X = myRectScreen.Right - this.Width;
            int Y = myRectScreen.Bottom - this.Height;
            if ((Cursor.Position.X - this.Width / 2) < X)
                X = Cursor.Position.X - this.Width / 2;
            if ((Cursor.Position.Y - this.Height / 2) < Y)
                Y = Cursor.Position.Y - this.Height / 2;
            // Near the top or left edge the centred position leaves the working area, so it is
            // pinned to the area's edge.
            if (X < myRectScreen.Left) X = myRectScreen.Left;
            if (Y < myRectScreen.Top) Y = myRectScreen.Top;
            Location = new Point(X, Y);
            //显示窗体
            base.Show();
            Activate();
            //可顶端显示
            if (isFirst == false)
            {
                TopMost = true;
            }
            WinDll.MinWorkingSet();
        }

        private void notifyIcon1_MouseClick(object sender, MouseEventArgs e)
        {
            try
            {
                //单击隐显窗体
                if (e.Button == MouseButtons.Left && Control.ModifierKeys != Keys.Control)
                {
                    // A plain left click toggles the panel between shown and hidden.
                    if (this.Visible == false)
                    {
                        this.Visible = true;
                        base.Show();
                        Activate();
                        WinDll.MinWorkingSet();
                    }
                    else
                    {
                        this.Visible = false;
                        this.Hide();
                        WinDll.MinWorkingSet();
                    }
                }
                //Ctrl+左键打开便签板
                if (e.Button == MouseButtons.Left && Control.ModifierKeys == Keys.Control)
                {
                    // Ctrl with a left click opens a memo window instead of toggling; right clicks
                    // are left to the tray icon's context menu.
                    tsmMemo_Click(sender, e);
                }

            }
            catch (Exception ex)
            {
                ErrorManage.ShowMsg(ex.Message);
                ErrorManage.ExpLogWrite(ex.ToString(), System.Diagnostics.EventLogEntryType.Error);
            }
        }

        //消息过滤器
        protected override void WndProc(ref Message msg)
        {
            try
            {
                // 0x0312 is WM_HOTKEY, posted when the registered hot key is pressed; it is
                // consumed here and not passed on, while every other message gets default
                // handling.
                if (msg.Msg == 0x0312)
                {
                    MethodInvoker mi = new MethodInvoker(ShowSoftForm);
                    mi.Invoke();
                    WinDll.MinWorkingSet();
                }
                else
                {
                    base.WndProc(ref msg);
                }

            }
            catch (Exception ex)
            {
                ErrorManage.ShowMsg(ex.Message);
                ErrorManage.ExpLogWrite(ex.ToString(), System.Diagnostics.EventLogEntryType.Error);
            }
        }

        protected override void OnDeactivate(EventArgs e)
        {
            try
            {
                base.OnDeactivate(e);
            // With auto-hide on, the panel hides as soon as another window is activated.
            if (TabBtnUtility.IsAutoHide == true)
            {
                this.Hide();
            }
            WinDll.MinWorkingSet();
            }
            catch (Exception ex)
            {
                ErrorManage.ShowMsg(ex.Message);
                ErrorManage.ExpLogWrite(ex.ToString(), System.Diagnostics.EventLogEntryType.Error);
            }
        }

        private void tsmParam_Click(object sender, EventArgs e)
        {
            try
            {
                // Top-most is switched off first so the panel stays behind the modal settings
                // dialog.
                EventCollection.FormTopMost(false);
                CfgForm formCfg = new CfgForm();
                formCfg.ShowDialog();
                // ShowDialog does not dispose the form it shows, so the dialog is disposed once it
                // closes.
                formCfg.Dispose();
                WinDll.MinWorkingSet();
            }
            catch (Exception ex)
            {
                ErrorManage.ShowMsg(ex.Message);
                ErrorManage.ExpLogWrite(ex.ToString(), System.Diagnostics.EventLogEntryType.Error);
            }
        }

        private void tsmMemo_Click(object sender, EventArgs e)
        {
            try
            {
                // Each call opens a new memo window; an open one is not reused.
                new Momo().Show();
                WinDll.MinWorkingSet();
            }
            catch (Exception ex)
            {
                ErrorManage.ShowMsg(ex.Message);
                ErrorManage.ExpLogWrite(ex.ToString(), System.Diagnostics.EventLogEntryType.Error);
            }
        }

        private void tsmHelp_Click(object sender, EventArgs e)
        {
            try
            {
                // The help address from TabBtnUtility is passed as Explorer's argument.
                System.Diagnostics.Process.Start("Explorer.exe", TabBtnUtility.HELPURL);
            }
            catch (Exception ex)
            {
                ErrorManage.ShowMsg(ex.Message);
                ErrorManage.ExpLogWrite(ex.ToString(), System.Diagnostics.EventLogEntryType.Error);
            }
        }

        private void tsmBug_Click(object sender, EventArgs e)
        {
            try
            {
                // Passes the form's window handle as a 32-bit integer together with the recipient
                // and subject.
                FileProcess.SendEmail(Handle.ToInt32(), "feedback@homepage.example", "SuperLaunch Bug 反馈");
            }
            catch (Exception ex)
            {
                ErrorManage.ShowMsg(ex.Message);
                ErrorManage.ExpLogWrite(ex.ToString(), System.Diagnostics.EventLogEntryType.Error);
            }
        }

        private void tsmCopyRight_Click(object sender, EventArgs e)
        {
            MessageBox.Show(this, "本软件属于个人作品,本作品仅作技术研究使用,\r\n禁止任何商业用途,本人不承担任何法律责任!\r\n欢迎访问我的主页\r\nhttp://www.homepage.example", "版权声明",
            MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
        }
    }
}
