/*
 * Shows message boxes and appends timestamped lines to a log file next to the executable; callers
 * throughout the program pair ShowMsg with ExpLogWrite in their catch blocks.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;

namespace weldaTor.Soft.Utility
{
    /// <summary>
    /// 提示信息与错误日志
    /// </summary>
    public class ErrorManage
    {
        /// <summary>
        /// 日志文件，位于程序所在文件夹
        /// </summary>
        private static readonly string LOGFILE = Path.Combine(Application.StartupPath, "weldaTor.Soft.Error.log");

        /// <summary>
        /// 显示提示信息
        /// </summary>
        /// <param name="msg">信息</param>
        public static void ShowMsg(string msg)
        {
            MessageBox.Show(msg, "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        /// <summary>
        /// 显示确认信息
        /// </summary>
        /// <param name="msg">信息</param>
        /// <returns>选择“是”时为 true</returns>
        public static bool ShowMsgRetun(string msg)
        {
            return MessageBox.Show(msg, "提示", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes;
        }

        /// <summary>
        /// 写入日志：时间、类型、内容
        /// </summary>
        /// <param name="msg">内容</param>
        /// <param name="type">类型</param>
        public static void ExpLogWrite(string msg, EventLogEntryType type)
        {
            // Only IOException is swallowed; other failures, such as UnauthorizedAccessException,
            // still reach the caller.
            try
            {
                // Each line is the time to the second, the EventLogEntryType name, then the
                // message; AppendAllText creates the file when it is missing.
                File.AppendAllText(LOGFILE, DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + " " + type + " " + msg + Environment.NewLine);
            }
            catch (IOException)
            {
                // 日志写不进去时不再提示
            }
        }
    }
}
