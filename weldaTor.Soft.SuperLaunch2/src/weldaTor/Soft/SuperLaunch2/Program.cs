/*
 * Starts the application: turns on visual styles, shows the splash screen, then runs MainForm's
 * message loop on this thread until that form closes.
 */
using System;
using System.Windows.Forms;
using weldaTor.Soft.Utility;

namespace weldaTor.Soft.SuperLaunch2
{
    static class Program
    {
        /// <summary>
        /// 应用程序的主入口点。
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            //启动画面，主窗体显示后由 MainForm.OnShown 关闭
            SplashScreen.ShowSplashScreen();
            Application.Run(new MainForm());
        }
    }
}
