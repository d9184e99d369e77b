/*
 * Launches a button's target and reports whether the caller should clear the button. ProcessStart
 * and ProcessStartFolder both go through Start. Start returns false for an empty path and asks the
 * user about a target that is neither an existing file or folder nor a URL. Otherwise it calls
 * Process.Start, catching and logging its exceptions. SendEmail separately hands a mailto link to
 * Explorer.exe.
 */
using System;
using System.Diagnostics;
using System.IO;

namespace weldaTor.Soft.Utility
{
    /// <summary>
    /// 启动按钮的目标：程序直接运行，其余（文档、文件夹、网页、网址）交给 Explorer.exe
    /// </summary>
    public class FileProcess
    {
        #region 启动
        /// <summary>
        /// 启动文件、文件夹或网址
        /// </summary>
        /// <param name="path">目标路径</param>
        /// <returns>目标不存在且用户选择清除该按钮时为 true</returns>
        public static bool ProcessStart(string path)
        {
            // Only an existing file ending in .exe (any case) runs directly. A folder, document,
            // missing file or URL goes to Explorer.exe, so "C:\a b\x.txt" becomes the argument
            // "\"C:\a b\x.txt\"", quoted so the space does not split it into two arguments.
            if (File.Exists(path) && path.EndsWith(".exe", StringComparison.OrdinalIgnoreCase))
            {
                return Start(path, path, "");
            }
            return Start(path, "Explorer.exe", "\"" + path + "\"");
        }

        /// <summary>
        /// 打开目标所在的文件夹并选中目标
        /// </summary>
        /// <param name="path">目标路径</param>
        /// <returns>目标不存在且用户选择清除该按钮时为 true</returns>
        public static bool ProcessStartFolder(string path)
        {
            // The /select, switch makes Explorer open the containing folder with the target
            // highlighted.
            return Start(path, "Explorer.exe", "/select,\"" + path + "\"");
        }

        /// <summary>
        /// 目标存在时启动程序；不存在时询问是否清除该按钮
        /// </summary>
        private static bool Start(string path, string fileName, string arguments)
        {
            // 未配置的按钮没有目标
            if (string.IsNullOrEmpty(path))
            {
                return false;
            }
            if (!FileIsNull(path) && !StringUtility.IsUrl(path))
            {
                // Only this branch can return true: the answer from ErrorManage.ShowMsgRetun goes
                // straight back to the caller, and nothing is launched.
                return ErrorManage.ShowMsgRetun("文件不存在：\n" + path + "\n\n是否清除该按钮?");
            }
            try
            {
                Process.Start(fileName, arguments);
            }
            catch (Exception ex)
            {
                // A failed launch is shown and logged but still returns false, so the button is
                // kept.
                ErrorManage.ShowMsg(ex.Message);
                ErrorManage.ExpLogWrite(ex.ToString(), EventLogEntryType.Error);
            }
            return false;
        }
        #endregion

        #region 判断
        /// <summary>
        /// 目标（文件或文件夹）是否存在
        /// </summary>
        /// <param name="path">目标路径</param>
        /// <returns>存在时为 true</returns>
        public static bool FileIsNull(string path)
        {
            return File.Exists(path) || Directory.Exists(path);
        }
        #endregion

        #region 邮件
        /// <summary>
        /// 用默认邮件程序写信
        /// </summary>
        /// <param name="handle">窗体句柄</param>
        /// <param name="to">收件人</param>
        /// <param name="subject">主题</param>
        public static void SendEmail(int handle, string to, string subject)
        {
            // Only the subject is percent-encoded, e.g. "Hi & bye" becomes "Hi%20%26%20bye", so
            // its spaces and ampersands cannot end the query.
            Process.Start("Explorer.exe", "\"mailto:" + to + "?subject=" + Uri.EscapeDataString(subject) + "\"");
        }
        #endregion
    }
}
