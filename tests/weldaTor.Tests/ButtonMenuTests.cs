/*
 * Tests the right-click menu of a button on the shown MainForm. Each test rebuilds the database
 * with TestDb.Fresh, seeds Button rows with SQL, opens the form and waits until it listens to the
 * shared EventCollection events. It then presses the right button through the button's OnMouseDown
 * to get its menu. Copy and change leave an action pending in TabBtnUtility, which a later left
 * click on another button completes, and ISCOPYCHANGE reads 0 once it is done. Results are checked
 * on the button's fields, on the rows returned by TestDb.Query (rows split by "\n", columns by
 * "|") and on the message texts recorded in TestUi.Boxes.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DevComponents.DotNetBar;
using weldaTor.Soft.SuperLaunch2;
using weldaTor.Soft.Utility;
using Xunit;

namespace weldaTor.Tests
{
    /// <summary>
    /// The button's right-click menu on the shown panel.
    /// </summary>
    public class ButtonMenuTests : IDisposable
    {
        /// <summary>
        /// The two tab guids differ only in their last digit, so ORDER BY TabGuid lists Tab1 rows
        /// before Tab2 rows, which the expected query strings rely on.
        /// </summary>
        private const string Tab1 = "a41c9a52-0f6e-4d8b-b1b3-2e7c5d90f101";
        private const string Tab2 = "a41c9a52-0f6e-4d8b-b1b3-2e7c5d90f102";
        /// <summary>
        /// xUnit builds a new instance for each test, so each test gets its own temp folder, which
        /// Dispose removes.
        /// </summary>
        private readonly string dir = Path.Combine(Path.GetTempPath(), "tmenu." + Guid.NewGuid().ToString("N"));
        private readonly string fileA;
        private readonly string fileB;

        public ButtonMenuTests()
        {
            // The database is rebuilt before seeding, so rows from earlier tests never show up in
            // the queried strings.
            TestDb.Fresh();
            Directory.CreateDirectory(dir);
            fileA = Path.Combine(dir, "a.txt");
            fileB = Path.Combine(dir, "b.txt");
            File.WriteAllText(fileA, "a");
            File.WriteAllText(fileB, "b");
        }

        public void Dispose()
        {
            // The delete is recursive, so it also removes a folder the disguise test renamed.
            Directory.Delete(dir, true);
        }

        private static void Seed(string tab, int id, string name, string path, string type)
        {
            // The values are joined straight into the SQL, so they must be test constants without
            // quotes. The id is the slot's ButtonID and type is the FileType code as stored.
            TestDb.Query("INSERT INTO Button (UserGuid,ButtonID,FileName,FilePath,FileType,TabGuid,ImageName) VALUES ('"
                + TabBtnUtility.USERGUID + "'," + id + ",'" + name + "','" + path + "','" + type + "','" + tab + "','');");
        }

        /// <summary>
        /// Shows the panel and waits until it listens to the shared events (subscribed from the pool).
        /// </summary>
        private static MainForm Open()
        {
            MainForm form = new MainForm();
            form.Show();
            // The private static event field stays null until a handler subscribes. Waiting for it
            // means the later SelectTab calls reach this form.
            FieldInfo last = typeof(EventCollection).GetField("OnTabItemSelectTabs", BindingFlags.Static | BindingFlags.NonPublic);
            TestUi.WaitUntil(() => last.GetValue(null) != null);
            return form;
        }

        private static weldaTorButton Btn(MainForm form, int tab, int id)
        {
            // ButtonID is a string, so the id is compared as text. Single fails the test if the
            // slot is missing or appears twice.
            return StartTests.Buttons(StartTests.Groups(form)[tab]).Single(b => b.ButtonID == id.ToString());
        }

        /// <summary>
        /// Right click: the button's fields reach TabBtnUtility and its menu, which is returned.
        /// </summary>
        private static ButtonContextMenu Right(weldaTorButton b)
        {
            // Both fields are reset to values a press would not leave, so the asserts below prove
            // this press set them.
            TabBtnUtility.BUTTONID = null;
            TabBtnUtility.IMAGENAME = "?";
            TestUi.Call(b, "OnMouseDown", new MouseEventArgs(MouseButtons.Right, 1, 5, 5, 0));
            // Set before the menu opens, which follows the press at once.
            Assert.Equal(b.ButtonID, TabBtnUtility.BUTTONID);
            Assert.NotEqual("?", TabBtnUtility.IMAGENAME);
            // The menu is read from the button's private field, not found among the open forms.
            return TestUi.Field<ButtonContextMenu>(b, "weldaTorBtnCMS1");
        }

        private static void Left(weldaTorButton b)
        {
            TestUi.Call(b, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, 5, 5, 0));
        }

        private static void SelectTab(MainForm form, int i)
        {
            // The tab is switched the way the group menu does it, and the assert confirms the form
            // followed.
            EventCollection.TabItemSelectTabs(i);
            Assert.Equal(i, StartTests.Tabs(form).SelectedTabIndex);
        }

        [Fact]
        public void Copy_ThenLeftClickOnEmptyButtonOfOtherTab_PastesAndStoresWithThatTab()
        {
            Seed(Tab1, 0, "a", fileA, "0");
            using (MainForm form = Open())
            {
                weldaTorButton src = Btn(form, 0, 0), dst = Btn(form, 1, 3);
                // Copy only marks the source. The paste happens on the next left click on an empty
                // button.
                Right(src).tsmCopy.PerformClick();
                SelectTab(form, 1);
                Left(dst);
                // The test waits until the name changes before checking the target.
                TestUi.WaitUntil(() => dst.FileName == "a");
                Assert.Equal(fileA, dst.FilePath);
                Assert.NotNull(dst.Image);
                Assert.Equal(0, TabBtnUtility.ISCOPYCHANGE);
                // The source row stays and a second row is added for slot 3 with Tab2, so copying
                // adds a row instead of moving one.
                Assert.Equal("0|a|" + Tab1 + "\n3|a|" + Tab2,
                    TestDb.Query("SELECT ButtonID,FileName,TabGuid FROM Button ORDER BY TabGuid;"));
                Assert.Empty(TestUi.Boxes.Texts);
            }
        }

        [Fact]
        public void Change_WithEmptySlotThenAcrossTabs_ExchangesButtonsAndRows()
        {
            Seed(Tab1, 0, "a", fileA, "0");
            Seed(Tab2, 2, "b", fileB, "0");
            using (MainForm form = Open())
            {
                weldaTorButton a = Btn(form, 0, 0), empty = Btn(form, 0, 4), b = Btn(form, 1, 2);

                // Same tab, with an empty slot: the content moves, the old slot is emptied.
                Right(a).tsmChange.PerformClick();
                Left(empty);
                TestUi.WaitUntil(() => empty.FileName == "a");
                // Moving into an empty slot clears every field of the old button.
                Assert.Null(a.FileName);
                Assert.Null(a.FilePath);
                Assert.Null(a.Image);
                Assert.Equal(0, TabBtnUtility.ISCOPYCHANGE);
                // There are still two rows, and a's row now carries ButtonID 4. The existing row
                // moves to the new slot; no second row is added.
                Assert.Equal("4|a|" + fileA + "|" + Tab1 + "\n2|b|" + fileB + "|" + Tab2,
                    TestDb.Query("SELECT ButtonID,FileName,FilePath,TabGuid FROM Button ORDER BY TabGuid;"));

                // Across tabs, as the group menu selects the other tab.
                Right(empty).tsmChange.PerformClick();
                SelectTab(form, 1);
                Left(b);
                TestUi.WaitUntil(() => b.FileName == "a");
                Assert.Equal("b", empty.FileName);
                Assert.Equal(fileB, empty.FilePath);
                Assert.Equal(fileA, b.FilePath);
                // After the swap each slot keeps its ButtonID and tab and takes the other button's
                // name and path.
                Assert.Equal("4|b|" + fileB + "|" + Tab1 + "\n2|a|" + fileA + "|" + Tab2,
                    TestDb.Query("SELECT ButtonID,FileName,FilePath,TabGuid FROM Button ORDER BY TabGuid;"));
                Assert.Empty(TestUi.Boxes.Texts);
            }
        }

        [Fact]
        public void Delete_AfterConfirmation_EmptiesSlotThatKeepsItsGroupForADrop()
        {
            Seed(Tab2, 5, "a", fileA, "0");
            using (MainForm form = Open())
            {
                SelectTab(form, 1);
                weldaTorButton btn = Btn(form, 1, 5);
                ButtonContextMenu menu = Right(btn);

                // Boxes does not answer Yes by default, so this prompt is declined. Both clicks
                // show the prompt, which is why two texts are expected below.
                menu.tsmDel.PerformClick(); // declined: nothing changes
                Assert.Equal("a", btn.FileName);
                Assert.Equal("5|a", TestDb.Query("SELECT ButtonID,FileName FROM Button;"));

                TestUi.Boxes.Result = DialogResult.Yes;
                menu.tsmDel.PerformClick();
                Assert.Equal(new[] { "确认删除该按钮么?", "确认删除该按钮么?" }, TestUi.Boxes.Texts);
                Assert.Equal("", TestDb.Query("SELECT * FROM Button;"));
                Assert.Null(btn.FileName);
                Assert.Null(btn.FilePath);
                Assert.Null(btn.Image);

                // A file dropped into the emptied slot is stored with the slot's group.
                DataObject data = new DataObject(DataFormats.FileDrop, new[] { fileB });
                // Cleared first, so the wait on fileDropPath shows that OnDragEnter read this
                // drop.
                TabBtnUtility.FilePathDrop = null;
                // The arguments are key state 0, point (5,5), Copy allowed and no effect yet. The
                // drop itself passes Copy as the effect.
                TestUi.Call(btn, "OnDragEnter", new DragEventArgs(data, 0, 5, 5, DragDropEffects.Copy, DragDropEffects.None));
                TestUi.WaitUntil(() => TestUi.Field<string>(btn, "fileDropPath") == fileB);
                TestUi.Call(btn, "OnDragDrop", new DragEventArgs(data, 0, 5, 5, DragDropEffects.Copy, DragDropEffects.Copy));
                TestUi.WaitUntil(() => btn.FileName == "b");
                // The new row reuses slot 5 and Tab2 even though the old row was deleted, so the
                // emptied button keeps its place and group.
                Assert.Equal("5|b|" + fileB + "|" + Tab2,
                    TestDb.Query("SELECT ButtonID,FileName,FilePath,TabGuid FROM Button;"));
                // Only the two delete prompts were recorded; the drop showed no message.
                Assert.Equal(2, TestUi.Boxes.Texts.Count);
            }
        }

        [Fact]
        public void Disguise_FolderAsRecycleBin_RenamesItAndCancelRenamesItBack()
        {
            string folder = Path.Combine(dir, "box");
            Directory.CreateDirectory(folder);
            // The folder is seeded with FileType 2.
            Seed(Tab1, 1, "box", folder, "2");
            using (MainForm form = Open())
            {
                ButtonContextMenu menu = Right(Btn(form, 0, 1));
                // The submenu item is picked by its caption.
                menu.tsmVisible.DropDownItems.Cast<ToolStripItem>().Single(i => i.Text == "回收站").PerformClick();
                Assert.False(Directory.Exists(folder));
                // Disguising appends this suffix to the folder's name.
                Assert.True(Directory.Exists(folder + ".{645FF040-5081-101B-9F08-00AA002F954E}"));

                menu.tsmCancelVisible.PerformClick();
                Assert.True(Directory.Exists(folder));
                // A single directory shows that cancel renamed the folder back instead of creating
                // a new one.
                Assert.Single(Directory.GetDirectories(dir));
                Assert.Empty(TestUi.Boxes.Texts);
            }
        }

        /// <summary>
        /// Opens the button's properties dialog, lets edit fill its panel and presses Apply;
        /// returns whether that closed the dialog (one still open is closed).
        /// </summary>
        private static bool Properties(weldaTorButton btn, Action<ButtonConfigPanel> edit)
        {
            ButtonContextMenu menu = Right(btn);
            bool closed = false;
            // PerformClick on tsmProperty blocks while the modal dialog runs. The WinForms timer
            // still ticks inside the dialog's message loop, so the dialog can be filled in from
            // here.
            using (Timer timer = new Timer { Interval = 50 })
            {
                timer.Tick += (s, e) =>
                {
                    // Each tick looks for a visible ButtonCfg and returns until one appears.
                    Form cfg = Application.OpenForms.OfType<ButtonCfg>().FirstOrDefault(f => f.Visible);
                    if (cfg == null)
                    {
                        return;
                    }
                    // The timer stops before editing, so edit and Apply run only once.
                    timer.Stop();
                    ButtonConfigPanel panel = TestUi.Field<ButtonConfigPanel>(cfg, "weldaTorButtonCfg1");
                    edit(panel);
                    TestUi.Field<ButtonX>(panel, "btnApply").PerformClick();
                    // Read before the forced close below, so the result reflects what Apply did.
                    closed = !cfg.Visible;
                    if (cfg.Visible)
                    {
                        cfg.Close(); // never leave the modal dialog open
                    }
                };
                timer.Start();
                TestUi.Field<ToolStripMenuItem>(menu, "tsmProperty").PerformClick();
            }
            return closed;
        }

        private static TextBox Text(ButtonConfigPanel panel, string name)
        {
            // Each name is a TextBoxItem, and its inner TextBox holds the text.
            return TestUi.Field<TextBoxItem>(panel, name).TextBox;
        }

        [Fact]
        public void Property_NewNameApplied_ButtonAndRowShowIt()
        {
            Seed(Tab1, 2, "a", fileA, "0");
            using (MainForm form = Open())
            {
                weldaTorButton btn = Btn(form, 0, 2);
                string shown = null;
                Assert.True(Properties(btn, panel =>
                {
                    // This captures the name the dialog filled in from the button before it is
                    // changed.
                    shown = Text(panel, "txtName").Text;
                    Text(panel, "txtName").Text = "新名";
                }));
                Assert.Equal("a", shown);
                Assert.Equal("新名", btn.FileName);
                Assert.Equal("2|新名|" + fileA + "|" + Tab1,
                    TestDb.Query("SELECT ButtonID,FileName,FilePath,TabGuid FROM Button;"));
                Assert.Empty(TestUi.Boxes.Texts);
            }
        }

        /// <summary>
        /// An empty button given a file and its icon by the dialog keeps that icon when the
        /// dialog is opened and applied again.
        /// </summary>
        [Fact]
        public void Property_AppliedTwiceOnEmptyButton_KeepsTheChosenIcon()
        {
            using (MainForm form = Open())
            {
                weldaTorButton btn = Btn(form, 0, 1);
                // The expected ImageName is the base64 text of the file's large icon as a bitmap.
                string icon = BitMap2Base64.BitmapToBase64String(FileIcon.GetLageIcon(fileA).ToBitmap());
                Assert.True(Properties(btn, panel =>
                {
                    // What "..." leaves once its file dialog returns fileA.
                    Text(panel, "txtPath").Text = fileA;
                    Text(panel, "txtName").Text = "a";
                    // The icon is stored on the shared BUTTONINFO, as the file dialog would do.
                    TabBtnUtility.BUTTONINFO.ImageName = icon;
                }));
                Image shown = null;
                Assert.True(Properties(btn, panel =>
                {
                    // A non-null picture on the second opening shows that the stored icon was
                    // loaded back.
                    shown = TestUi.Field<PictureBox>(panel, "pbImage").Image;
                    Text(panel, "txtName").Text = "新名";
                }));
                Assert.NotNull(shown);
                Assert.Equal("1|新名|" + icon, TestDb.Query("SELECT ButtonID,FileName,ImageName FROM Button;"));
                Assert.Empty(TestUi.Boxes.Texts);
                // The closed dialogs' panels no longer listen.
                Assert.Null(typeof(ButtonConfigPanel).GetField("buttonCfgHandler", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null));
            }
        }
    }
}
