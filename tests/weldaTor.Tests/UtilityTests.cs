/*
 * Tests the utility classes directly: naming and typing paths, reading shell link files, renaming
 * a folder and undoing it, round-tripping a bitmap through Base64, and hotkey text. GetFileName
 * also sets StringUtility.FileType and TabBtnUtility.FILETYPE, so each case checks all three
 * values after the call. Lnk builds a small link file in memory, so ShellShortcut is checked
 * against bytes that this file writes itself.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using weldaTor.Soft.SuperLaunch2;
using weldaTor.Soft.Utility;
using Xunit;

namespace weldaTor.Tests
{
    /// <summary>
    /// The utility classes' rules.
    /// </summary>
    public class UtilityTests
    {
        /// <summary>
        /// The fresh database also creates TestDb.Folder, which the tests here write into.
        /// </summary>
        public UtilityTests()
        {
            TestDb.Fresh();
        }

        [Fact]
        public void GetFileName_EachTypeWithItsName()
        {
            // The dot in the folder name checks that a folder keeps its full name and isn't cut at
            // an extension.
            string folder = Path.Combine(TestDb.Folder, "my.docs");
            Directory.CreateDirectory(folder);
            string[,] cases =
            {
                { @"C:\Work\report.final.txt", "0", "report.final" },
                { @"C:\Tools\app.EXE", "1", "app" },
                { folder + "/", "2", "my.docs" },
                { @"\\server\share", "3", "share" },
                { @"\\server\share\tool.exe", "4", "tool" },
                { @"C:\site\index.html", "5", "index" },
                { "https://example.com/a.exe", "6", "https://example.com/a.exe" },
            };
            // Each row holds the input, the expected type code and the expected name. A file loses
            // only its last extension (report.final.txt gives report.final), a folder or share
            // keeps its last segment, and a web address comes back whole.
            for (int i = 0; i < cases.GetLength(0); i++)
            {
                Assert.Equal(cases[i, 2], StringUtility.GetFileName(cases[i, 0]));
                Assert.Equal(cases[i, 1], StringUtility.FileType);
                Assert.Equal(cases[i, 1], TabBtnUtility.FILETYPE);
            }
        }

        /// <summary>
        /// A shell link as Windows writes it, with the local path in ANSI (and UTF-16 when given).
        /// </summary>
        private static byte[] Lnk(string ansiPath, string unicodePath)
        {
            bool uni = unicodePath != null;
            // The offsets follow from head. Without a Unicode path and with the 22-character
            // notepad path, baseAt = 28+17 = 45, suffixAt = 45+22+1 = 68 and wideAt = 69.
            int head = uni ? 0x24 : 0x1C, baseAt = head + 17, suffixAt = baseAt + ansiPath.Length + 1, wideAt = suffixAt + 1;
            // The Unicode path gets two extra NUL characters. With no Unicode path nothing is
            // written here.
            byte[] wide = uni ? Encoding.Unicode.GetBytes(unicodePath + "\0\0") : new byte[0];
            BinaryWriter w = new BinaryWriter(new MemoryStream());
            // Header (HasLinkTargetIDList, HasLinkInfo, IsUnicode), a one-item ID list, LinkInfo.
            w.Write(0x4C);
            w.Write(new Guid("00021401-0000-0000-C000-000000000046").ToByteArray());
            w.Write(uni ? 0x83 : 3);
            w.Write(new byte[0x34]);
            w.Write(new byte[] { 6, 0, 4, 0, 0x1F, 0x50, 0, 0 });
            // The first value is the block's end offset (69 in the ANSI example). The last two
            // offsets apply only to a Unicode path, so Take keeps 9 values or 7.
            foreach (int v in new[] { wideAt + wide.Length, head, 1, head, baseAt, 0, suffixAt, wideAt, wideAt + wide.Length - 2 }.Take(uni ? 9 : 7))
            {
                w.Write(v);
            }
            w.Write(new byte[] { 0x11, 0, 0, 0, 3, 0, 0, 0, 0x78, 0x56, 0x34, 0x12, 0x10, 0, 0, 0, 0 });
            // Two NULs: the first ends the base path and the second, at suffixAt, is an empty
            // suffix.
            w.Write(Encoding.ASCII.GetBytes(ansiPath + "\0\0"));
            w.Write(wide);
            w.Write(0);
            return ((MemoryStream)w.BaseStream).ToArray();
        }

        [Fact]
        public void ShellShortcut_LocalTarget_AnsiAndUnicode()
        {
            string lnk = Path.Combine(TestDb.Folder, "a.lnk");
            File.WriteAllBytes(lnk, Lnk(@"C:\Windows\notepad.exe", null));
            Assert.Equal(@"C:\Windows\notepad.exe", new ShellShortcut(lnk).Path);

            // The ANSI copy holds only question marks, so the expected path can come only from the
            // Unicode data.
            File.WriteAllBytes(lnk, Lnk(@"C:\??\??.exe", @"C:\工具\记事本.exe"));
            Assert.Equal(@"C:\工具\记事本.exe", new ShellShortcut(lnk).Path);
        }

        [Fact]
        public void FolderDisguise_AndUndo()
        {
            string folder = Path.Combine(TestDb.Folder, "secret");
            Directory.CreateDirectory(folder);
            File.WriteAllText(Path.Combine(folder, "a.txt"), "a");

            // The folder is renamed with the suffix the next assertion checks, and its files move
            // with it.
            FileEncrypt.FolderEncrypt("回收站", folder + "/");
            Assert.False(Directory.Exists(folder));
            Assert.True(File.Exists(folder + ".{645FF040-5081-101B-9F08-00AA002F954E}/a.txt"));

            // The undo is given the plain path, not the renamed one, and it restores the folder
            // with its content.
            FileEncrypt.FolderDecrypt(folder);
            Assert.Equal("a", File.ReadAllText(Path.Combine(folder, "a.txt")));
        }

        [Fact]
        public void BitmapBase64_RoundTripKeepsPixels()
        {
            // Under libgdiplus the copy moves a half-transparent pixel's colour by 1: not tested.
            Color[] colors = { Color.Red, Color.FromArgb(10, 200, 30), Color.Blue, Color.White, Color.FromArgb(1, 2, 3), Color.FromArgb(0, 0, 0, 0) };
            using (Bitmap bmp = new Bitmap(3, 2))
            {
                for (int i = 0; i < 6; i++)
                {
                    // Pixels are filled row by row: i % 3 is the column and i / 3 the row, so i =
                    // 4 goes to (1, 1).
                    bmp.SetPixel(i % 3, i / 3, colors[i]);
                }
                using (Bitmap back = BitMap2Base64.Base64StringToBitmap(BitMap2Base64.BitmapToBase64String(bmp)))
                {
                    Assert.Equal(bmp.Size, back.Size);
                    for (int i = 0; i < 6; i++)
                    {
                        // ToArgb includes alpha, so the fully transparent pixel must stay
                        // transparent, not only keep its colour.
                        Assert.Equal(colors[i].ToArgb(), back.GetPixel(i % 3, i / 3).ToArgb());
                    }
                }
            }
        }

        [Fact]
        public void HotKeyText_StoredAltAnd2()
        {
            // The Keys name D2 is shown as just the digit.
            Assert.Equal("2", StringUtility.KeyString("D2"));
            using (Form form = new Form())
            using (weldaTorTextBoxHotKey box = new weldaTorTextBoxHotKey())
            {
                form.Controls.Add(box);
                form.Show();
                // The box needs a handle before it shows the hotkey, which here is the default
                // that TestDb.Fresh sets.
                box.CreateControl();
                Assert.Equal("Alt + 2", box.Text);
            }
        }
    }
}
