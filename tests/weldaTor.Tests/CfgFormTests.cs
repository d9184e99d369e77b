/*
 * Drives the settings dialog CfgForm against a fresh database. Tests reach its controls by field
 * name, step the numeric boxes with UpButton and DownButton, then save or cancel. They read back
 * the UserCfg row with Cfg and the Tab rows with TabRows. Where a MainForm is open, a successful
 * save shows up as the form's weldaTorTabControl being replaced by a new one. Tests wait for that
 * replacement before they check tabs or buttons. The expected strings start from the fresh
 * defaults: 5 rows, 4 columns, 3 groups, main key 50 and modifier 1.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Launcher.Soft.SuperLaunch2.WinUC;
using weldaTor.Soft.SuperLaunch2;
using weldaTor.Soft.Utility;
using Xunit;

namespace weldaTor.Tests
{
    /// <summary>
    /// The settings dialog.
    /// </summary>
    public class CfgFormTests
    {
        /// <summary>
        /// Guids of the second and third default groups, used to seed buttons that group removal
        /// should keep or delete.
        /// </summary>
        private const string TAB2 = "a41c9a52-0f6e-4d8b-b1b3-2e7c5d90f102";
        private const string TAB3 = "a41c9a52-0f6e-4d8b-b1b3-2e7c5d90f103";

        public CfgFormTests()
        {
            TestDb.Fresh();
        }

        /// <summary>
        /// One UserCfg row as "ButtonRow|ButtonSort|GroupNum|MainKey|ModifierKey", for example
        /// "5|4|3|50|1" on a fresh database.
        /// </summary>
        private static string Cfg()
        {
            return TestDb.Query("SELECT ButtonRow,ButtonSort,GroupNum,MainKey,ModifierKey FROM UserCfg;");
        }

        /// <summary>
        /// Each group as "name/index" in index order, with rows joined by commas instead of
        /// newlines, for example "群组1/0,群组2/1,群组3/2".
        /// </summary>
        private static string TabRows()
        {
            return TestDb.Query("SELECT TabName||'/'||[Index] FROM Tab ORDER BY [Index];").Replace("\n", ",");
        }

        private static T Get<T>(CfgForm cfg, string name)
        {
            return TestUi.Field<T>(cfg, name);
        }

        /// <summary>
        /// One more row and one more group, saved, are written to UserCfg and Tab, and the panel is
        /// rebuilt with four groups.
        /// </summary>
        [Fact]
        public void Save_MoreColumnsAndOneMoreGroup_StoredAndPanelRebuilt()
        {
            using (MainForm main = new MainForm())
            {
                main.Show();
                weldaTorTabControl oldPanel = main.Controls.OfType<weldaTorTabControl>().Single();
                using (CfgForm cfg = new CfgForm())
                {
                    cfg.Show();
                    // Save is disabled until a setting changes.
                    Assert.False(Get<Button>(cfg, "btnSave").Enabled);
                    Get<GroupNumericUpDown>(cfg, "nudRow").UpButton();
                    Get<GroupNumericUpDown>(cfg, "nudGroup").UpButton();
                    // Raising the group count adds the list row 群组4 right away, before saving.
                    Assert.Equal("群组4", Get<ListView>(cfg, "weldaTorListView1").Items[3].Text);
                    Get<Button>(cfg, "btnSave").PerformClick();
                }

                // nudRow raised ButtonRow from 5 to 6 and nudGroup raised GroupNum from 3 to 4.
                Assert.Equal("6|4|4|50|1", Cfg());
                Assert.Equal("群组1/0,群组2/1,群组3/2,群组4/3", TabRows());
                // The rebuild replaces the panel control, so the test waits for a panel other than
                // the one captured before the dialog opened.
                TestUi.WaitUntil(() => main.Controls.OfType<weldaTorTabControl>().Any(p => p != oldPanel));
                Assert.Equal(4, StartTests.Tabs(main).Tabs.Count);
                // Each group holds rows times columns buttons: 6 × 4 = 24.
                Assert.All(StartTests.Groups(main), t => Assert.Equal(6 * 4, StartTests.Buttons(t).Length));
                Assert.Empty(TestUi.Boxes.Texts);
            }
        }

        /// <summary>
        /// Stepped up to its maximum, the group count has a list row for each group, and a step
        /// down from there removes the last one.
        /// </summary>
        [Fact]
        public void GroupCount_SteppedToMaximum_ListKeepsOneRowPerGroup()
        {
            // Steps one notch at a time, as a user would, so the list gets a row for each step up
            // to Maximum.
            using (CfgForm cfg = new CfgForm())
            {
                cfg.Show();
                GroupNumericUpDown groups = Get<GroupNumericUpDown>(cfg, "nudGroup");
                ListView list = Get<ListView>(cfg, "weldaTorListView1");
                while (groups.Value < groups.Maximum)
                {
                    groups.UpButton();
                }
                Assert.Equal(groups.Maximum, list.Items.Count);
                // One step down from Maximum leaves one row fewer.
                groups.DownButton();
                Assert.Equal(groups.Maximum - 1, list.Items.Count);
                Assert.Empty(TestUi.Boxes.Texts);
            }
        }

        /// <summary>
        /// Flips the 是否显示 cell of row i as a double-click on it, space and Enter do.
        /// </summary>
        private static void ToggleShown(CfgForm cfg, int i)
        {
            // The press lands inside the bounds of subitem 1 with a click count of 2, and the
            // double-click follows it. The check box then flipped is committed by an Enter key
            // press ('\r').
            weldaTorListView list = Get<weldaTorListView>(cfg, "weldaTorListView1");
            Rectangle cell = list.Items[i].SubItems[1].Bounds;
            list.SMKMouseDown(list, new MouseEventArgs(MouseButtons.Left, 2, cell.X + cell.Width / 2, cell.Y + 2, 0));
            list.SMKDoubleClick(list, EventArgs.Empty);
            CheckBox box = TestUi.Field<CheckBox>(list, "ckBox");
            box.Checked = !box.Checked;
            TestUi.Call(box, "OnKeyPress", new KeyPressEventArgs('\r'));
        }

        /// <summary>
        /// A group set to 隐藏 and saved keeps its place and buttons but has no tab on the panel;
        /// 显示 and 保存 bring it back.
        /// </summary>
        [Fact]
        public void HideGroup_SavedTabLeftOffPanel_ShowBringsItBack()
        {
            // The loop runs twice on the same form, first hiding group 1 and then showing it, each
            // time in a new dialog.
            using (MainForm main = new MainForm())
            {
                main.Show();
                foreach (string shown in new[] { "隐藏", "显示" })
                {
                    weldaTorTabControl oldPanel = main.Controls.OfType<weldaTorTabControl>().Single();
                    using (CfgForm cfg = new CfgForm())
                    {
                        cfg.Show();
                        ToggleShown(cfg, 0);
                        Assert.Equal(shown, Get<ListView>(cfg, "weldaTorListView1").Items[0].SubItems[1].Text);
                        Get<Button>(cfg, "btnSave").PerformClick();
                    }
                    // IsVisable in the Tab row is "0" after hiding and "1" after showing.
                    Assert.Equal(shown == "显示" ? "1" : "0", TestDb.Query("SELECT IsVisable FROM Tab WHERE [Index]=0;"));
                    // Every save rebuilds the panel, so the old panel is captured at the top of
                    // each pass.
                    TestUi.WaitUntil(() => main.Controls.OfType<weldaTorTabControl>().Any(p => p != oldPanel));
                    Assert.Equal(shown == "显示", StartTests.Groups(main)[0].Visible);
                    // With group 1 hidden, the selected tab falls to 群组2; once shown again, 群组1 is
                    // selected.
                    Assert.Equal(shown == "显示" ? "群组1" : "群组2", StartTests.Tabs(main).SelectedTab.Text);
                }
                // After hiding and showing, the panel is back to three tabs.
                Assert.Equal(3, StartTests.Tabs(main).Tabs.Count);
                Assert.Empty(TestUi.Boxes.Texts);
            }
        }

        /// <summary>
        /// Removing a group and saving deletes its Tab row and its buttons; a cancelled dialog
        /// changes nothing; a later dialog works on its own list.
        /// </summary>
        [Fact]
        public void RemoveGroup_SaveDeletesItsRows_CancelDiscards_ClosedListIgnoresLaterDialog()
        {
            // One button in each of the second and third groups, so the test can tell which
            // group's rows were deleted.
            TestDb.Query("INSERT INTO Button (UserGuid,ButtonID,FileName,FilePath,FileType,TabGuid,ImageName) VALUES"
                + " ('" + TabBtnUtility.USERGUID + "',1,'two','/tmp','2','" + TAB2 + "',''),"
                + " ('" + TabBtnUtility.USERGUID + "',1,'three','/tmp','2','" + TAB3 + "','');");

            // Removing the last group and saving deletes its Tab row and its buttons.
            using (CfgForm cfg = new CfgForm())
            {
                cfg.Show();
                Get<GroupNumericUpDown>(cfg, "nudGroup").DownButton();
                Get<Button>(cfg, "btnSave").PerformClick();
            }
            // GroupNum drops from 3 to 2; the other settings keep their defaults.
            Assert.Equal("5|4|2|50|1", Cfg());
            Assert.Equal("群组1/0,群组2/1", TabRows());
            // Only the second group's button remains.
            Assert.Equal(TAB2, TestDb.Query("SELECT TabGuid FROM Button;"));

            // Cancel: a removed group, more columns and a new hotkey are all discarded.
            using (CfgForm cfg = new CfgForm())
            {
                cfg.Show();
                Get<GroupNumericUpDown>(cfg, "nudGroup").DownButton();
                Get<GroupNumericUpDown>(cfg, "nudRow").UpButton();
                // Ctrl+3 changes the static TabBtnUtility.MAINKEY at once to "51", the Keys value
                // of D3, before any save.
                TestUi.Call(Get<weldaTorTextBoxHotKey>(cfg, "weldaTorTextBoxHotKey1"), "OnKeyDown", new KeyEventArgs(Keys.Control | Keys.D3));
                Assert.Equal("51", TabBtnUtility.MAINKEY);
                Get<Button>(cfg, "btnCancel").PerformClick();
            }
            // Cancel puts MAINKEY back to "50" and clears CfgIsChange, and the database keeps the
            // saved two-group state.
            Assert.Equal("50", TabBtnUtility.MAINKEY);
            Assert.False(TabBtnUtility.CfgIsChange);
            Assert.Equal("5|4|2|50|1", Cfg());
            Assert.Equal("群组1/0,群组2/1", TabRows());

            // The cancelled dialog's list no longer acts: adding a group and saving deletes nothing.
            using (CfgForm cfg = new CfgForm())
            {
                cfg.Show();
                Get<GroupNumericUpDown>(cfg, "nudGroup").UpButton();
                Get<Button>(cfg, "btnSave").PerformClick();
            }
            // Adding a group from two gives GroupNum 3 and a new Tab row 群组3 at index 2.
            Assert.Equal("5|4|3|50|1", Cfg());
            Assert.Equal("群组1/0,群组2/1,群组3/2", TabRows());
            // Adding the group left the second group's button in place.
            Assert.Equal(TAB2, TestDb.Query("SELECT TabGuid FROM Button;"));
            Assert.Empty(TestUi.Boxes.Texts);
        }
    }
}
