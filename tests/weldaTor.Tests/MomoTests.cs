/*
 * Drives the memo board through its public methods and its private designer fields, and checks the
 * results in a newly opened board, in the MomoTree and MomeContent rows and in the message boxes
 * that TestUi records. AddWithMemo adds a node, renames it and fills the memo controls before
 * SaveMomo, so later checks depend on that order. Reopening a Momo after the first is disposed
 * shows that the tree and the memo are read back from the database.
 */
using System;
using System.Windows.Forms;
using weldaTor.Soft.SuperLaunch2;
using Xunit;

namespace weldaTor.Tests
{
    /// <summary>
    /// The memo board.
    /// </summary>
    public class MomoTests
    {
        /// <summary>
        /// xUnit creates a new instance for each test, so every test starts on a new database file
        /// and reset shared state.
        /// </summary>
        public MomoTests()
        {
            TestDb.Fresh();
        }

        private static T Get<T>(Momo momo, string name)
        {
            return TestUi.Field<T>(momo, name);
        }

        /// <summary>
        /// A null parent adds a top-level category. The rename and the save must both return true
        /// or the test stops here. The date and time pickers get the same value because each keeps
        /// a separate part of the reminder.
        /// </summary>
        private static TreeNode AddWithMemo(Momo momo, TreeNode parent, string name, string content, DateTime remind, bool isRemind)
        {
            TreeNode node = momo.AddType(parent);
            Assert.True(momo.RenameType(node, name));
            Get<TextBox>(momo, "txtContent").Text = content;
            Get<DateTimePicker>(momo, "dtpDate").Value = remind;
            Get<DateTimePicker>(momo, "dtpTime").Value = remind;
            Get<CheckBox>(momo, "cbRemind").Checked = isRemind;
            Assert.True(momo.SaveMomo());
            return node;
        }

        [Fact]
        public void SaveMemoUnderSubCategory_NewBoardShowsTreeAndMemo()
        {
            // Quotes, an apostrophe and an @ check that the content is stored and reloaded
            // unchanged.
            string text = "Bob's \"plan\" @noon";
            DateTime remind = new DateTime(2031, 5, 6, 9, 30, 0);
            using (Momo momo = new Momo())
            {
                momo.Show();
                TreeNode work = AddWithMemo(momo, null, "工作", "top", remind, false);
                AddWithMemo(momo, work, "会议", text, remind, true);
            }

            // The first board is disposed, so this one can get the tree and the memo only from the
            // database.
            using (Momo momo = new Momo())
            {
                momo.Show();
                TreeView tree = Get<TreeView>(momo, "treeView1");
                Assert.Equal("工作", tree.Nodes[0].Text);
                Assert.Equal("会议", tree.Nodes[0].Nodes[0].Text);
                // Selecting the node loads its memo into the controls.
                tree.SelectedNode = tree.Nodes[0].Nodes[0];
                Assert.Equal(text, Get<TextBox>(momo, "txtContent").Text);
                Assert.Equal(remind.Date, Get<DateTimePicker>(momo, "dtpDate").Value.Date);
                Assert.Equal("09:30", Get<DateTimePicker>(momo, "dtpTime").Value.ToString("HH:mm"));
                Assert.True(Get<CheckBox>(momo, "cbRemind").Checked);
            }
            Assert.Empty(TestUi.Boxes.Texts);
        }

        [Fact]
        public void RenameEmptyRefused_DeleteRemovesChildrenAndMemosAndClearsParentIsChild()
        {
            DateTime later = DateTime.Now.AddDays(1);
            using (Momo momo = new Momo())
            {
                momo.Show();
                TreeNode top = AddWithMemo(momo, null, "家", "keep", later, false);
                TreeNode mid = AddWithMemo(momo, top, "购物", "mid", later, false);
                AddWithMemo(momo, mid, "菜", "leaf", later, false);
                TreeNode other = AddWithMemo(momo, null, "别的", "other", later, false);

                // A name made only of spaces is refused and the node keeps its old text.
                Assert.False(momo.RenameType(other, "  "));
                Assert.Equal("别的", other.Text);

                momo.DelType(mid);
                Assert.Empty(top.Nodes);
            }

            // sqlite3 puts each row on its own line, so replacing the newlines gives one
            // comma-joined string. Deleting the middle category also removed its child, so only
            // the two top categories remain, and 家 is back to IsChild 0.
            Assert.Equal("家|0,别的|0", TestDb.Query("SELECT TypeName||'|'||IsChild FROM MomoTree ORDER BY ID;").Replace("\n", ","));
            Assert.Equal("keep,other", TestDb.Query("SELECT Content FROM MomeContent ORDER BY ID;").Replace("\n", ","));
            Assert.Empty(TestUi.Boxes.Texts);
        }

        [Fact]
        public void DueReminder_ShownOnceAndFlagCleared()
        {
            using (Momo momo = new Momo())
            {
                momo.Show();
                // One reminder is two hours ahead and one is five minutes past, so only the second
                // is due.
                AddWithMemo(momo, null, "后来", "not yet", DateTime.Now.AddHours(2), true);
                AddWithMemo(momo, null, "电话", "call Ann", DateTime.Now.AddMinutes(-5), true);

                momo.CheckRemind();
                Assert.Equal(new[] { "电话：\r\ncall Ann" }, TestUi.Boxes.Texts.ToArray());
                Assert.False(Get<CheckBox>(momo, "cbRemind").Checked);
                // Newest row first: the memo just shown drops to 0 and the future one stays 1.
                Assert.Equal("0,1", TestDb.Query("SELECT IsRemind FROM MomeContent ORDER BY ID DESC;").Replace("\n", ","));

                // Nothing is due any more, so the box count stays at one.
                momo.CheckRemind();
                Assert.Single(TestUi.Boxes.Texts);
            }
        }
    }
}
