/*
 * Classifies a button target and derives its display name, plus small text helpers for shortcut
 * detection, key names and truncation. GetFileName splits off the last path segment and its
 * lowercase extension. It then picks a type code in a fixed order (URL, UNC path, existing folder,
 * then extension). It writes that code to both FileType and TabBtnUtility.FILETYPE, so callers
 * read the type from shared state after the call.
 */
using System;
using System.IO;

namespace weldaTor.Soft.Utility
{
    /// <summary>
    /// 字符串处理：按钮名称、文件类型、快捷键文字
    /// </summary>
    public class StringUtility
    {
        #region 文件类型
        /// <summary>
        /// 最近一次 GetFileName 得到的文件类型：
        /// "0" 文件，"1" 程序，"2" 文件夹，"3" 网络文件夹，"4" 网络程序，"5" 网页，"6" 网址
        /// </summary>
        public static string FileType;
        #endregion

        #region 文件名称
        /// <summary>
        /// 取得按钮显示的名称，并设置 FileType 与 TabBtnUtility.FILETYPE
        /// </summary>
        /// <param name="path">文件、文件夹路径或网址</param>
        /// <returns>文件夹为其名称，文件为不带扩展名的名称，网址为地址本身</returns>
        public static string GetFileName(string path)
        {
            string name = LastName(path);
            string ext = Extension(name);
            string type;
            // Order matters: a URL is recognized before any file-system check, and a path starting
            // with \\ is typed by extension alone without checking it exists, e.g. "\\srv\share"
            // gives "3" with name "share".
            if (IsUrl(path))
            {
                type = "6";
                name = path;
            }
            else if (path.StartsWith(@"\\"))
            {
                type = ext == ".exe" ? "4" : "3";
                if (type == "4")
                {
                    name = NameWithoutExtension(name);
                }
            }
            else if (Directory.Exists(path))
            {
                type = "2";
            }
            else
            {
                // Example: "C:\Tools\App.EXE" has extension ".exe", so type "1" and name "App"; an
                // unknown or missing extension gives "0".
                switch (ext)
                {
                    case ".exe":
                        type = "1";
                        break;
                    case ".htm":
                    case ".html":
                        type = "5";
                        break;
                    case ".url":
                        type = "6";
                        break;
                    default:
                        type = "0";
                        break;
                }
                name = NameWithoutExtension(name);
            }
            if (name.Length == 0)
            {
                // Only a path made of separators leaves an empty segment, e.g. "\\" is shown as
                // itself.
                name = path;
            }
            FileType = type;
            TabBtnUtility.FILETYPE = type;
            return name;
        }

        /// <summary>
        /// 是否网址（http://、https://、ftp://、www.）
        /// </summary>
        internal static bool IsUrl(string path)
        {
            string p = path.ToLowerInvariant();
            return p.StartsWith("http://") || p.StartsWith("https://") || p.StartsWith("ftp://") || p.StartsWith("www.");
        }

        /// <summary>
        /// 路径最后一段（'\' 与 '/' 都作分隔符，忽略末尾的分隔符）
        /// </summary>
        private static string LastName(string path)
        {
            string p = path.TrimEnd('\\', '/');
            // With no separator LastIndexOfAny returns -1, so the +1 keeps the whole string.
            return p.Substring(p.LastIndexOfAny(new char[] { '\\', '/' }) + 1);
        }

        /// <summary>
        /// 小写的扩展名（含 '.'），没有时为空串
        /// </summary>
        private static string Extension(string name)
        {
            int dot = name.LastIndexOf('.');
            // Only the last dot counts: "a.tar.gz" gives ".gz".
            return dot < 0 ? "" : name.Substring(dot).ToLowerInvariant();
        }

        /// <summary>
        /// 去掉扩展名的名称
        /// </summary>
        private static string NameWithoutExtension(string name)
        {
            int dot = name.LastIndexOf('.');
            // A dot at index 0 is kept, so ".config" keeps its name instead of becoming empty.
            return dot <= 0 ? name : name.Remove(dot);
        }
        #endregion

        #region 快捷方式
        /// <summary>
        /// 是否快捷方式（.lnk 文件）
        /// </summary>
        public static bool IsShortCut(string path)
        {
            return path != null && path.EndsWith(".lnk", StringComparison.OrdinalIgnoreCase);
        }
        #endregion

        #region 显示文字
        /// <summary>
        /// 按键名称按用户习惯显示："D0".."D9" 显示为 "0".."9"，其余不变
        /// </summary>
        /// <param name="keyName">Keys 的名称</param>
        public static string KeyString(string keyName)
        {
            // Only a two-character name of D plus a digit changes: "D5" becomes "5", while "F5"
            // and "Delete" pass through.
            if (keyName.Length == 2 && keyName[0] == 'D' && char.IsDigit(keyName[1]))
            {
                return keyName.Substring(1);
            }
            return keyName;
        }

        /// <summary>
        /// 截取字符串，超过长度时截断并加 "..."
        /// </summary>
        /// <param name="s">字符串</param>
        /// <param name="length">保留的字符数</param>
        public static string StringCut(string s, int length)
        {
            if (s == null || s.Length <= length)
            {
                return s;
            }
            // The result can be three characters longer than length, e.g. ("Launcher", 4) gives
            // "Laun..."; a negative length throws ArgumentOutOfRangeException from Substring.
            return s.Substring(0, length) + "...";
        }
        #endregion
    }
}
