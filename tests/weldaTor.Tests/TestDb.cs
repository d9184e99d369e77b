using System;
using System.Diagnostics;
using System.IO;
using weldaTor.Soft.Utility;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace weldaTor.Tests
{
    /// <summary>
    /// One database file for the whole run, made fresh from the shipped schema before each test.
    /// AccessBase reads TabBtnUtility.ACCESSADDRESS once, so the folder never changes.
    /// </summary>
    public static class TestDb
    {
        public static readonly string Folder = Path.Combine(Path.GetTempPath(), "weldaTor.Tests." + Process.GetCurrentProcess().Id) + "/";

        public static readonly string Root = FindRoot();

        public static readonly string Schema = Path.Combine(Root, "weldaTor.Soft.SQLServerDAL/weldaTor.Soft.DataBase.sql");

        private static string FindRoot()
        {
            string dir = AppDomain.CurrentDomain.BaseDirectory;
            while (!File.Exists(Path.Combine(dir, "weldaTor.Soft.SQLServerDAL/weldaTor.Soft.DataBase.sql")))
            {
                dir = Path.GetDirectoryName(dir.TrimEnd('/'));
            }
            return dir;
        }

        static TestDb()
        {
            // The forms are laid out as the start command runs them: with the program's font
            // configuration, set before the first font is made.
            Environment.SetEnvironmentVariable("FONTCONFIG_FILE", Path.Combine(Root, "weldaTor.Soft.SuperLaunch2/fonts.conf"));
        }

        public static void Fresh()
        {
            Directory.CreateDirectory(Folder);
            string file = Folder + "weldaTor.Soft.DataBase.dll";
            File.Delete(file);
            Assert.Equal("", Sqlite3(file, ".read '" + Schema + "'"));
            TabBtnUtility.ACCESSADDRESS = Folder;

            // The program's shared state as at a start, with no form left listening.
            foreach (System.Reflection.FieldInfo fi in typeof(EventCollection).GetFields(System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.NonPublic))
            {
                if (fi.FieldType == typeof(EventHandler))
                {
                    fi.SetValue(null, null);
                }
            }
            TabBtnUtility.BUTTONROW = 5;
            TabBtnUtility.BUTTONSORT = 4;
            TabBtnUtility.GROUPNUM = 3;
            TabBtnUtility.MAINKEY = "50";
            TabBtnUtility.MODIFIERKEY = "1";
            TabBtnUtility.ISCOPYCHANGE = 0;
            TabBtnUtility.IsAutoHide = false;
            TabBtnUtility.CfgIsChange = false;
            if (TestUi.Boxes != null)
            {
                TestUi.Boxes.Dispose();
            }
            TestUi.Boxes = new TestUi.BoxAnswerer();
        }

        /// <summary>
        /// Runs a query with the sqlite3 command and returns its output, to look at rows directly.
        /// </summary>
        public static string Query(string sql)
        {
            return Sqlite3(Folder + "weldaTor.Soft.DataBase.dll", sql);
        }

        private static string Sqlite3(string file, string command)
        {
            ProcessStartInfo psi = new ProcessStartInfo("sqlite3", "\"" + file + "\" \"" + command + "\"");
            psi.UseShellExecute = false;
            psi.RedirectStandardOutput = true;
            psi.StandardOutputEncoding = System.Text.Encoding.UTF8;
            using (Process p = Process.Start(psi))
            {
                string output = p.StandardOutput.ReadToEnd();
                p.WaitForExit();
                return output.Trim();
            }
        }
    }
}
