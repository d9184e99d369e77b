/*
 * Shows a borderless, topmost startup window through static methods that all share the one
 * instance in splash. ShowSplashScreen creates it and the two setters update its labels.
 * EndDisplay closes it and clears the reference, after which setter calls do nothing.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace weldaTor.Soft.Utility
{
    /// <summary>
    /// 启动画面：标题与说明文字，主窗体显示后关闭
    /// </summary>
    public class SplashScreen : Form
    {
        private static SplashScreen splash;
        private Label lblTitle;
        private Label lblCommentary;

        private SplashScreen()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            this.lblTitle = new Label();
            this.lblCommentary = new Label();
            this.SuspendLayout();
            // 
            // lblTitle
            // 
            this.lblTitle.Font = new Font("宋体", 14F, FontStyle.Bold);
            this.lblTitle.Location = new Point(12, 20);
            this.lblTitle.Size = new Size(296, 30);
            this.lblTitle.Text = "SuperLaunch2";
            // 
            // lblCommentary
            // 
            this.lblCommentary.Location = new Point(12, 70);
            this.lblCommentary.Size = new Size(296, 20);
            // 
            // SplashScreen
            // 
            this.BackColor = Color.FromArgb(191, 219, 255);
            this.ClientSize = new Size(320, 110);
            this.Controls.Add(this.lblTitle);
            this.Controls.Add(this.lblCommentary);
            this.FormBorderStyle = FormBorderStyle.None;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "SuperLaunch2";
            this.TopMost = true;
            this.ResumeLayout(false);
        }

        /// <summary>
        /// 显示启动画面
        /// </summary>
        public static void ShowSplashScreen()
        {
            splash = new SplashScreen();
            splash.Show();
            splash.Refresh();
            // Refresh plus DoEvents paint the window right away, so it appears even while the
            // calling thread is still busy with other work.
            Application.DoEvents();
        }

        /// <summary>
        /// 设置标题
        /// </summary>
        public static void SetTitleString(string text)
        {
            if (splash != null)
            {
                splash.lblTitle.Text = text;
                splash.Refresh();
                Application.DoEvents();
            }
        }

        /// <summary>
        /// 设置说明文字
        /// </summary>
        public static void SetCommentaryString(string text)
        {
            if (splash != null)
            {
                splash.lblCommentary.Text = text;
                splash.Refresh();
                Application.DoEvents();
            }
        }

        /// <summary>
        /// 关闭启动画面
        /// </summary>
        public static void EndDisplay()
        {
            if (splash != null)
            {
                splash.Close();
                // Clearing the reference is what turns later SetTitleString and
                // SetCommentaryString calls into no-ops.
                splash = null;
            }
        }
    }
}
