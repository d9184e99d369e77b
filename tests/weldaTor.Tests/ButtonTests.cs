/*
 * Exercises the launcher buttons on the main form through their protected mouse and drag handlers,
 * which TestUi.Call invokes directly. Each test starts from a fresh database and seeds Button rows
 * with Store where it needs stored buttons. It then opens a MainForm, finds a button by ButtonID
 * in the first group, and checks three things: the button's properties and tooltip, the rows left
 * in the Button table, and the texts TestUi.Boxes records. Each test sets the message-box answer
 * through TestUi.Boxes.Result before the step that asks. Launching, clearing and filling finish
 * asynchronously, so tests poll with TestUi.WaitUntil and pump pending messages before they read
 * box texts.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using weldaTor.Soft.SuperLaunch2;
using weldaTor.Soft.Utility;
using Xunit;

namespace weldaTor.Tests
{
    /// <summary>
    /// Clicking stored buttons, and dropping files on buttons.
    /// </summary>
    public class ButtonTests
    {
        /// <summary>
        /// TabGuid written with every seeded button. The drop tests expect new rows on the first
        /// group to carry it too, so it has to be the first group's guid in the fresh database.
        /// </summary>
        private const string Tab1 = "a41c9a52-0f6e-4d8b-b1b3-2e7c5d90f101";

        /// <summary>A fresh folder for this test's targets.</summary>
        private readonly string dir = Path.Combine(TestDb.Folder, "b" + Guid.NewGuid().ToString("N").Substring(0, 8));

        /// <summary>
        /// Each test gets an empty database and its own target folder, so rows and files from other
        /// tests cannot be seen.
        /// </summary>
        public ButtonTests()
        {
            TestDb.Fresh();
            Directory.CreateDirectory(dir);
        }

        /// <summary>
        /// Inserts one Button row for the fixed user under Tab1 with an empty ImageName. The type
        /// is stored as text; the drop tests show "0" for a file and "2" for a folder.
        /// </summary>
        private static void Store(int buttonId, string name, string path, string type)
        {
            TestDb.Query("INSERT INTO Button (UserGuid,ButtonID,FileName,FilePath,FileType,TabGuid,ImageName) VALUES ('"
                + TabBtnUtility.USERGUID + "'," + buttonId + ",'" + name + "','" + path + "','" + type + "','" + Tab1 + "','');");
        }

        /// <summary>
        /// Single throws unless exactly one button in the first group has that ID, so the id must
        /// be one of that group's slots (0 to 19 with the default 20 slots).
        /// </summary>
        private static weldaTorButton Button(MainForm form, int id)
        {
            return StartTests.Buttons(StartTests.Groups(form)[0]).Single(b => b.ButtonID == id.ToString());
        }

        private static void Click(weldaTorButton b)
        {
            // One left press at (5,5) through OnMouseDown is all it takes to launch or to trigger
            // the missing-target prompt; no click or mouse-up is sent.
            TestUi.Call(b, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, 5, 5, 0));
        }

        /// <summary>
        /// Drags the files over the button, as the shell does, then drops them once the drag has
        /// been taken in.
        /// </summary>
        private static void Drop(weldaTorButton b, params string[] files)
        {
            // The panel takes up the shared events on a pool thread after it loads.
            FieldInfo ev = typeof(EventCollection).GetField("OnDragDropMoreFiles", BindingFlags.Static | BindingFlags.NonPublic);
            // Polls the static event field until a handler is attached; a multi-file drop sent
            // earlier would raise an event nobody listens to yet.
            TestUi.WaitUntil(() => ev.GetValue(null) != null);
            // The effect starts at None with Copy allowed, so the check below proves OnDragEnter
            // itself chose Copy.
            DragEventArgs e = new DragEventArgs(new DataObject(DataFormats.FileDrop, files), 0, 0, 0, DragDropEffects.Copy, DragDropEffects.None);
            TestUi.Call(b, "OnDragEnter", e);
            // The shell reads the effect as soon as OnDragEnter returns.
            Assert.Equal(DragDropEffects.Copy, e.Effect);
            // OnDragEnter keeps the dropped paths in the static TabBtnUtility.FilePathDrop, shared
            // by every button, in the order given.
            Assert.Equal(files, TabBtnUtility.FilePathDrop);
            // For a single path the button also keeps it in its own fileDropPath; for several
            // paths only the shared list is checked.
            Assert.True(files.Length > 1 || TestUi.Field<string>(b, "fileDropPath") == files[0]);
            // The drop gets new arguments whose effect is already Copy, as after an accepted drag.
            TestUi.Call(b, "OnDragDrop", new DragEventArgs(new DataObject(DataFormats.FileDrop, files), 0, 0, 0, DragDropEffects.Copy, DragDropEffects.Copy));
        }

        /// <summary>
        /// Creates or overwrites a one-character file in this test's folder and returns its full
        /// path.
        /// </summary>
        private string NewFile(string name)
        {
            string path = Path.Combine(dir, name);
            File.WriteAllText(path, "x");
            return path;
        }

        /// <summary>
        /// A stored button shows an image and a tooltip built from its row, and a click runs its
        /// target.
        /// </summary>
        [Fact]
        public void Click_StoredButton_ShowsIconAndTooltipAndStartsTarget()
        {
            string marker = Path.Combine(dir, "started");
            string target = NewFile("run");
            // The target is a shell script that writes "ok" to the marker file, so the test can
            // tell the launch happened without reading process output.
            File.WriteAllText(target, "#!/bin/sh\necho ok > '" + marker + "'\n");
            // The script must be executable before the launcher can start it; WaitForExit keeps
            // the stored row from pointing at a file that is not yet runnable.
            using (System.Diagnostics.Process chmod = System.Diagnostics.Process.Start("chmod", "+x \"" + target + "\""))
            {
                chmod.WaitForExit();
            }
            Store(2, "run", target, "0");
            string oldPath = Environment.GetEnvironmentVariable("PATH");
            // stubs/bin goes in front of PATH so any command the launcher starts by name is found
            // there first; the finally block puts the old PATH back even when an assertion fails.
            Environment.SetEnvironmentVariable("PATH", Path.Combine(TestDb.Root, "stubs/bin") + ":" + oldPath);
            try
            {
                using (MainForm form = new MainForm())
                {
                    form.Show();
                    weldaTorButton b = Button(form, 2);
                    Assert.NotNull(b.Image);
                    ToolTip tip = TestUi.Field<ToolTip>(b, "toolTip2");
                    Assert.Equal("文件名：run", tip.ToolTipTitle);
                    // The tooltip body is the path line cut by StringUtility.StringCut to 50, the
                    // same call the test expects the button to use.
                    Assert.Equal(StringUtility.StringCut("文件路径：" + target, 50), tip.GetToolTip(b));

                    Click(b);
                    // The script runs in its own process, so the marker can appear after the click
                    // returns.
                    TestUi.WaitUntil(() => File.Exists(marker));
                    Assert.Equal("ok", File.ReadAllText(marker).Trim());
                    Assert.Equal(target, b.FilePath);
                    // A target that exists raises no message box.
                    Assert.Empty(TestUi.Boxes.Texts);
                }
            }
            finally
            {
                Environment.SetEnvironmentVariable("PATH", oldPath);
            }
        }

        /// <summary>
        /// A button whose path does not exist asks whether to clear it; only Yes clears it.
        /// </summary>
        [Fact]
        public void Click_MissingTarget_ClearsButtonOnlyWhenConfirmed()
        {
            string gone = Path.Combine(dir, "gone.txt");
            // The path is stored but never created, so the click finds it missing.
            Store(0, "gone", gone, "0");
            using (MainForm form = new MainForm())
            {
                form.Show();
                weldaTorButton b = Button(form, 0);

                // With No the box still appears and names the missing path, but the button and its
                // row stay.
                TestUi.Boxes.Result = DialogResult.No;
                Click(b);
                TestUi.WaitUntil(() => TestUi.Boxes.Texts.Count > 0);
                // Lets queued UI messages run before the recorded text is read.
                TestUi.Pump();
                Assert.Contains(gone, TestUi.Boxes.Texts[0]);
                Assert.Equal(gone, b.FilePath);
                Assert.Equal("1", TestDb.Query("SELECT COUNT(*) FROM Button;"));

                // With Yes the button drops its name, path and image and its row is deleted.
                TestUi.Boxes.Result = DialogResult.Yes;
                Click(b);
                TestUi.WaitUntil(() => b.FilePath == null);
                Assert.Null(b.FileName);
                Assert.Null(b.Image);
                Assert.Equal("0", TestDb.Query("SELECT COUNT(*) FROM Button;"));
                // A cleared button goes back to the unconfigured tooltip title.
                Assert.Equal("温馨提示：<未配置>右击配置", TestUi.Field<ToolTip>(b, "toolTip2").ToolTipTitle);
            }
        }

        /// <summary>
        /// Several dropped paths go into consecutive slots starting at the one dropped on. The drop
        /// is refused outright when they run past the group's last slot.
        /// </summary>
        [Fact]
        public void DropSeveralFiles_FillSlotsFromDropSlot_RefusedWhenTheyDoNotFit()
        {
            string a = NewFile("a.txt");
            string folder = Path.Combine(dir, "docs");
            Directory.CreateDirectory(folder);
            string c = NewFile("c.txt");
            string d = NewFile("d.txt");
            using (MainForm form = new MainForm())
            {
                form.Show();

                // 20 slots: from slot 17 only 3 are left.
                Drop(Button(form, 17), a, folder, c, d);
                // Four paths from slot 17 would need slots 17 to 20, one past the end, so nothing
                // is stored and slots 17 to 19 stay empty.
                TestUi.WaitUntil(() => TestUi.Boxes.Texts.Count > 0);
                TestUi.Pump();
                Assert.Contains("已经超过当前群组所能容纳的按钮个数", TestUi.Boxes.Texts[0]);
                Assert.Equal("0", TestDb.Query("SELECT COUNT(*) FROM Button;"));
                Assert.All(new[] { 17, 18, 19 }, i => Assert.Null(Button(form, i).FilePath));

                // Three paths exactly fill slots 17, 18 and 19.
                Drop(Button(form, 17), a, folder, c);
                // Slot 19 is filled last, so once it has a path the other two are done.
                TestUi.WaitUntil(() => Button(form, 19).FilePath != null);
                Assert.Equal(new[] { "a", "docs", "c" }, new[] { 17, 18, 19 }.Select(i => Button(form, i).FileName).ToArray());
                // The folder is stored with type "2" and the files with "0", and names lose their
                // extension ("a.txt" becomes "a").
                Assert.Equal(new[] { "0", "2", "0" }, new[] { 17, 18, 19 }.Select(i => Button(form, i).FileType).ToArray());
                Assert.All(new[] { 17, 18, 19 }, i => Assert.NotNull(Button(form, i).Image));
                // TestDb.Query joins columns with "|" and rows with a newline; all three rows
                // carry the first group's guid.
                Assert.Equal("17|a|" + a + "|0|" + Tab1 + "\n18|docs|" + folder + "|2|" + Tab1 + "\n19|c|" + c + "|0|" + Tab1,
                    TestDb.Query("SELECT ButtonID,FileName,FilePath,FileType,TabGuid FROM Button ORDER BY ButtonID;"));
                // The successful drop adds no box; the only text is the earlier refusal.
                Assert.Single(TestUi.Boxes.Texts);
            }
        }

        /// <summary>
        /// Dragging plain text over a button is not accepted and leaves no shared path list.
        /// </summary>
        [Fact]
        public void DragText_OverButton_IsRefused()
        {
            using (MainForm form = new MainForm())
            {
                form.Show();
                weldaTorButton b = Button(form, 4);
                // Cleared first, so the null check below shows this drag did not set it.
                TabBtnUtility.FilePathDrop = null;
                DragEventArgs e = new DragEventArgs(new DataObject(DataFormats.Text, "plain"), 0, 0, 0, DragDropEffects.Copy, DragDropEffects.None);
                TestUi.Call(b, "OnDragEnter", e);
                TestUi.Pump();
                Assert.Equal(DragDropEffects.None, e.Effect);
                Assert.Null(TabBtnUtility.FilePathDrop);
                Assert.Empty(TestUi.Boxes.Texts);
            }
        }

        /// <summary>
        /// One dropped path fills an empty button at once; on a filled button it asks, and only Yes
        /// replaces the target.
        /// </summary>
        [Fact]
        public void DropOneFile_FillsEmptyButton_ReplacesOccupiedOnlyWhenConfirmed()
        {
            string folder = Path.Combine(dir, "docs");
            Directory.CreateDirectory(folder);
            string file = NewFile("note.txt");
            using (MainForm form = new MainForm())
            {
                form.Show();
                weldaTorButton b = Button(form, 4);

                // Slot 4 is empty, so the folder is taken without any message box.
                Drop(b, folder);
                TestUi.WaitUntil(() => b.FilePath != null);
                Assert.Equal("docs", b.FileName);
                Assert.NotNull(b.Image);
                Assert.Equal("4|docs|" + folder + "|2|" + Tab1, TestDb.Query("SELECT ButtonID,FileName,FilePath,FileType,TabGuid FROM Button;"));
                Assert.Empty(TestUi.Boxes.Texts);

                // With No, the replace prompt shows and the button and row keep the folder.
                TestUi.Boxes.Result = DialogResult.No;
                Drop(b, file);
                TestUi.WaitUntil(() => TestUi.Boxes.Texts.Count > 0);
                TestUi.Pump();
                Assert.Equal("请您确认是否替换该按钮！", TestUi.Boxes.Texts[0]);
                Assert.Equal(folder, b.FilePath);
                Assert.Equal("4|docs|" + folder + "|2", TestDb.Query("SELECT ButtonID,FileName,FilePath,FileType FROM Button;"));

                // With Yes the file replaces the folder: new name, tooltip, row and type "0".
                TestUi.Boxes.Result = DialogResult.Yes;
                Drop(b, file);
                TestUi.WaitUntil(() => b.FilePath == file);
                Assert.Equal("note", b.FileName);
                Assert.Equal("文件名：note", TestUi.Field<ToolTip>(b, "toolTip2").ToolTipTitle);
                Assert.Equal("4|note|" + file + "|0", TestDb.Query("SELECT ButtonID,FileName,FilePath,FileType FROM Button;"));
                Assert.Equal("0", b.FileType);
            }
        }
    }
}
