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

        public static string Schema
        {
            get
            {
                string dir = AppDomain.CurrentDomain.BaseDirectory;
                while (!File.Exists(Path.Combine(dir, "003_weldaTorSoftSQLServerDAL/weldaTor.Soft.DataBase.sql")))
                {
                    dir = Path.GetDirectoryName(dir.TrimEnd('/'));
                }
                return Path.Combine(dir, "003_weldaTorSoftSQLServerDAL/weldaTor.Soft.DataBase.sql");
            }
        }

        public static void Fresh()
        {
            Directory.CreateDirectory(Folder);
            string file = Folder + "weldaTor.Soft.DataBase.dll";
            File.Delete(file);
            Assert.Equal("", Sqlite3(file, ".read '" + Schema + "'"));
            TabBtnUtility.ACCESSADDRESS = Folder;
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
