using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using TabControl = DevComponents.DotNetBar.TabControl;
using weldaTor.Soft.SuperLaunch2;
using weldaTor.Soft.Utility;
using Xunit;

namespace weldaTor.Tests
{
    /// <summary>
    /// The groups (tabs) of the panel: rename and delete from the tab's right-click menu,
    /// the group list of the drop-down label, the pin label.
    /// </summary>
    public class GroupTests
    {
        private const string G1 = "a41c9a52-0f6e-4d8b-b1b3-2e7c5d90f101";
        private const string G2 = "a41c9a52-0f6e-4d8b-b1b3-2e7c5d90f102";

        public GroupTests()
        {
            TestDb.Fresh();
        }

        private static weldaTorTabControl Panel(MainForm form)
        {
            return form.Controls.OfType<weldaTorTabControl>().Single();
        }

        /// <summary>
        /// Presses and releases a mouse button on the header of tab i.
        /// </summary>
        private static void ClickHeader(MainForm form, int i, MouseButtons button)
        {
            TabControl tabs = StartTests.Tabs(form);
            Rectangle r = ((Rectangle[])TestUi.Call(tabs, "GetHeaderBounds"))[i];
            MouseEventArgs e = new MouseEventArgs(button, 1, r.X + r.Width / 2, r.Y + r.Height / 2, 0);
            TestUi.Call(tabs, "OnMouseDown", e);
            TestUi.Call(tabs, "OnMouseUp", e);
        }

        /// <summary>
        /// Right-click on a tab opens the rename/delete menu; rename shows the edit panel with the
        /// old name, Enter renames the tab and its Tab row (trimmed), Escape closes without change.
        /// </summary>
        [Fact]
        public void Rename_RightClickTab_EnterRenamesEscapeCancels()
        {
            using (MainForm form = new MainForm())
            {
                form.Show();
                weldaTorTabControl panel = Panel(form);
                ContextMenuStrip menu = TestUi.Field<ContextMenuStrip>(panel, "cmsTabRigth");
                Control edit = TestUi.Field<Control>(panel, "groupPanel1");
                Control txt = TestUi.Field<Control>(panel, "txtNewName");

                ToolStripMenuItem rename = TestUi.Field<ToolStripMenuItem>(panel, "TSM_TabReName");

                ClickHeader(form, 1, MouseButtons.Left);
                Assert.Equal("群组2", StartTests.Tabs(form).SelectedTab.Text);
                Assert.False(menu.Visible);
                ClickHeader(form, 1, MouseButtons.Right);
                Assert.True(menu.Visible);
                rename.PerformClick();
                menu.Close();
                Assert.True(edit.Visible);
                Assert.Equal("群组2", txt.Text);
                // While the edit panel is open a right-click does not reopen the menu.
                ClickHeader(form, 1, MouseButtons.Right);
                Assert.False(menu.Visible);

                txt.Text = "  工具 ";
                TestUi.Call(txt, "OnKeyUp", new KeyEventArgs(Keys.Enter));
                Assert.False(edit.Visible);
                Assert.Equal("工具", StartTests.Tabs(form).SelectedTab.Text);
                Assert.Equal("群组1|0|1\n工具|1|1\n群组3|2|1", TestDb.Query("SELECT TabName,[Index],IsVisable FROM Tab ORDER BY [Index]"));

                rename.PerformClick();
                Assert.Equal("工具", txt.Text);
                txt.Text = "别的";
                TestUi.Call(txt, "OnKeyUp", new KeyEventArgs(Keys.Escape));
                Assert.False(edit.Visible);
                Assert.Equal("工具", StartTests.Tabs(form).SelectedTab.Text);
                Assert.Equal("工具", TestDb.Query("SELECT TabName FROM Tab WHERE TabGuid='" + G2 + "'"));
                Assert.Empty(TestUi.Boxes.Texts);
            }
        }

        /// <summary>
        /// Delete asks first: No keeps everything; Yes removes the tab, its Tab row, its buttons'
        /// rows and lowers GroupNum; the last group cannot be deleted.
        /// </summary>
        [Fact]
        public void Delete_AskedThenRemovesGroupAndButtons_LastGroupKept()
        {
            TestDb.Query("INSERT INTO Button (UserGuid,ButtonID,FileName,FilePath,FileType,TabGuid,ImageName) VALUES"
                + " ('" + TabBtnUtility.USERGUID + "',0,'a','/tmp','2','" + G1 + "',''),"
                + " ('" + TabBtnUtility.USERGUID + "',3,'b','/tmp','2','" + G2 + "','');");
            using (MainForm form = new MainForm())
            {
                form.Show();
                weldaTorTabControl panel = Panel(form);
                ToolStripMenuItem del = TestUi.Field<ToolStripMenuItem>(panel, "tsmTabDel");
                TabControl tabs = StartTests.Tabs(form);

                ClickHeader(form, 1, MouseButtons.Right);
                TestUi.Field<ContextMenuStrip>(panel, "cmsTabRigth").Close();
                del.PerformClick();
                Assert.Equal(new[] { "请您确认是否删除该群组,\n您将删除在该群组中的所有信息!" }, TestUi.Boxes.Texts);
                Assert.Equal(3, tabs.Tabs.Count);
                Assert.Equal("1", TestDb.Query("SELECT COUNT(*) FROM Button WHERE TabGuid='" + G2 + "'"));

                TestUi.Boxes.Result = DialogResult.Yes;
                del.PerformClick();
                Assert.Equal("删除成功!", TestUi.Boxes.Texts.Last());
                Assert.Equal(new[] { "群组1", "群组3" }, StartTests.Groups(form).Where(t => t.AttachedControl.Parent == tabs).Select(t => t.Text));
                Assert.Equal("群组3", tabs.SelectedTab.Text);
                Assert.Equal("群组1\n群组3", TestDb.Query("SELECT TabName FROM Tab ORDER BY [Index]"));
                Assert.Equal("a", TestDb.Query("SELECT FileName FROM Button"));
                Assert.Equal("2", TestDb.Query("SELECT GroupNum FROM UserCfg"));

                del.PerformClick();
                TestUi.Boxes.Texts.Clear();
                del.PerformClick();
                Assert.Equal(new[] { "请至少保留一个分组!" }, TestUi.Boxes.Texts);
                Assert.Equal(1, tabs.Tabs.Count);
                Assert.Equal("1", TestDb.Query("SELECT COUNT(*) FROM Tab"));
            }
        }

        /// <summary>
        /// The drop-down label opens the list of groups; an item selects its group. The pin label
        /// toggles auto-hide, with which the panel hides when it loses the focus.
        /// </summary>
        [Fact]
        public void DropDownSelectsGroup_PinTogglesAutoHide()
        {
            using (MainForm form = new MainForm())
            {
                form.Show();
                weldaTorTabControl panel = Panel(form);
                ContextMenuStrip list = TestUi.Field<ContextMenuStrip>(panel, "weldaTorTabCMS1");
                TestUi.Call(TestUi.Field<Label>(panel, "weldaTorLblDrop"), "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, 5, 5, 0));
                Assert.True(list.Visible);
                Assert.Equal(new[] { "群组1", "群组2", "群组3" }, list.Items.Cast<ToolStripItem>().Select(i => i.Text));
                // The panel joins the group event from a pool thread: click until it has.
                TestUi.WaitUntil(() => { list.Items[2].PerformClick(); return StartTests.Tabs(form).SelectedTab.Text == "群组3"; });
                list.Close();

                Label pin = TestUi.Field<Label>(panel, "weldaTorLblPin");
                TestUi.Call(pin, "OnClick", EventArgs.Empty);
                Assert.True(TabBtnUtility.IsAutoHide);
                TestUi.Call(form, "OnDeactivate", EventArgs.Empty);
                Assert.False(form.Visible);
                form.Show();
                TestUi.Call(pin, "OnClick", EventArgs.Empty);
                Assert.False(TabBtnUtility.IsAutoHide);
                TestUi.Call(form, "OnDeactivate", EventArgs.Empty);
                Assert.True(form.Visible);
                Assert.Empty(TestUi.Boxes.Texts);
            }
        }
    }
}
