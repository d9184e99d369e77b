using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using weldaTor.Soft.SuperLaunch2;
using weldaTor.Soft.Utility;
using Xunit;

namespace weldaTor.Tests
{
    /// <summary>
    /// The global hotkey from UserCfg, grabbed on the test's display by libuser32.so and
    /// pressed with xdotool; the tray icon and its menu.
    /// </summary>
    public class HotkeyTests
    {
        public HotkeyTests()
        {
            TestDb.Fresh();
        }

        private static void Xdotool(string args)
        {
            using (Process p = Process.Start("xdotool", args))
            {
                p.WaitForExit();
                Assert.Equal(0, p.ExitCode);
            }
        }

        /// <summary>
        /// The stored hotkey (Alt+2) shows the hidden panel centred on the pointer.
        /// </summary>
        [Fact]
        public void Hotkey_StoredAltTwo_ShowsHiddenPanelAtPointer()
        {
            using (MainForm form = new MainForm())
            {
                form.Show();
                form.Hide();
                Xdotool("mousemove 300 200 key alt+2");
                TestUi.WaitUntil(() => form.Visible);
                Assert.Equal(new Point(300 - form.Width / 2, 200 - form.Height / 2), form.Location);
                Assert.Empty(TestUi.Boxes.Texts);
            }
        }

        /// <summary>
        /// Settings saved with Ctrl+F7 (UserCfg row, then the panel reloads): Ctrl+F7 shows the
        /// panel, Alt+2 no longer does.
        /// </summary>
        [Fact]
        public void Hotkey_ChangedInSettings_NewKeyWorksOldDoesNot()
        {
            using (MainForm form = new MainForm())
            {
                form.Show();
                TestDb.Query("UPDATE UserCfg SET MainKey='118', ModifierKey='2'");
                EventCollection.LoadTabItem();
                TestUi.WaitUntil(() => TabBtnUtility.MAINKEY == "118" && form.Controls.OfType<weldaTorTabControl>().Any());

                form.Hide();
                Xdotool("key alt+2");
                TestUi.Pump(500);
                Assert.False(form.Visible);
                Xdotool("key ctrl+F7");
                TestUi.WaitUntil(() => form.Visible);
                Assert.Empty(TestUi.Boxes.Texts);
            }
        }

        /// <summary>
        /// A left click on the tray icon hides the panel and shows it again; the tray menu holds
        /// memo board, settings, about (help, bug report, copyright) and exit; help and bug report
        /// hand the help address and a mailto: to Explorer.exe.
        /// </summary>
        [Fact]
        public void Tray_LeftClickTogglesPanel_MenuHelpAndBugGoToExplorer()
        {
            string dir = Path.Combine(TestDb.Folder, "explorer");
            string log = Path.Combine(dir, "args");
            Directory.CreateDirectory(dir);
            File.Delete(log);
            File.WriteAllText(dir + "/Explorer.exe", "#!/bin/sh\nprintf '%s\\n' \"$@\" >> '" + log + "'\n");
            Process.Start("chmod", "+x " + dir + "/Explorer.exe").WaitForExit();
            string path = Environment.GetEnvironmentVariable("PATH");
            Environment.SetEnvironmentVariable("PATH", dir + ":" + path);
            try
            {
                using (MainForm form = new MainForm())
                {
                    form.Show();
                    MouseEventArgs left = new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0);
                    TestUi.Call(form, "notifyIcon1_MouseClick", null, left);
                    Assert.False(form.Visible);
                    TestUi.Call(form, "notifyIcon1_MouseClick", null, left);
                    Assert.True(form.Visible);

                    ContextMenuStrip menu = TestUi.Field<NotifyIcon>(form, "notifyIcon1").ContextMenuStrip;
                    Assert.Equal(new[] { "便签板(&B)", "参数(&P)", "", "关于(&A)", "退出(X)" }, menu.Items.Cast<ToolStripItem>().Select(i => i.Text));
                    ToolStripItemCollection about = ((ToolStripMenuItem)menu.Items[3]).DropDownItems;
                    Assert.Equal(new[] { "帮助(&H)", "Bug反馈(&G)", "版权声明(&C)" }, about.Cast<ToolStripItem>().Select(i => i.Text));
                    about[0].PerformClick();
                    TestUi.WaitUntil(() => File.Exists(log) && File.ReadAllLines(log).Length == 1);
                    about[1].PerformClick();
                    TestUi.WaitUntil(() => File.ReadAllLines(log).Length == 2);
                    Assert.Equal(new[] { TabBtnUtility.HELPURL, "mailto:feedback@homepage.example?subject=SuperLaunch%20Bug%20%E5%8F%8D%E9%A6%88" }, File.ReadAllLines(log));
                    Assert.Empty(TestUi.Boxes.Texts);
                }
            }
            finally
            {
                Environment.SetEnvironmentVariable("PATH", path);
            }
        }
    }
}
