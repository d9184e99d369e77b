/*
 * Hides a folder by renaming it to its name plus a dot and a CLSID chosen by a menu caption. It
 * undoes this by finding a sibling whose name starts with the original name followed by ".{" and
 * ends with "}". Both methods take the same original path, so callers only need to keep that path.
 */
using System;
using System.IO;

namespace weldaTor.Soft.Utility
{
    /// <summary>
    /// 文件夹伪装：改名为“名称.{CLSID}”，在资源管理器中显示为系统文件夹
    /// </summary>
    public class FileEncrypt
    {
        #region 伪装
        /// <summary>
        /// 伪装文件夹
        /// </summary>
        /// <param name="menuText">伪装成的系统文件夹（菜单文字）</param>
        /// <param name="path">文件夹路径</param>
        public static void FolderEncrypt(string menuText, string path)
        {
            string clsid;
            // Captions must match exactly; any other text throws ArgumentException before anything
            // on disk changes.
            switch (menuText)
            {
                case "我的电脑":
                    clsid = "{20D04FE0-3AEA-1069-A2D8-08002B30309D}";
                    break;
                case "控制面板":
                    clsid = "{21EC2020-3AEA-1069-A2DD-08002B30309D}";
                    break;
                case "计划任务":
                    clsid = "{D6277990-4C6A-11CF-8D87-00AA0060F5BF}";
                    break;
                case "打印机":
                    clsid = "{2227A280-3AEA-1069-A2DE-08002B30309D}";
                    break;
                case "网络邻居":
                    clsid = "{208D2C60-3AEA-1069-A2D7-08002B30309D}";
                    break;
                case "回收站":
                    clsid = "{645FF040-5081-101B-9F08-00AA002F954E}";
                    break;
                case "Web文件夹":
                    clsid = "{BDEADF00-C265-11D0-BCED-00A0C90AB50F}";
                    break;
                default:
                    throw new ArgumentException("未知的系统文件夹：" + menuText);
            }
            // Trailing separators are trimmed so the suffix joins the folder name, e.g. C:\Data\
            // is renamed to C:\Data. followed by the CLSID.
            string folder = path.TrimEnd('\\', '/');
            Directory.Move(folder, folder + "." + clsid);
        }

        /// <summary>
        /// 取消伪装：把同一位置的“名称.{CLSID}”文件夹改回原名
        /// </summary>
        /// <param name="path">文件夹原来的路径</param>
        public static void FolderDecrypt(string path)
        {
            string folder = path.TrimEnd('\\', '/');
            string prefix = Path.GetFileName(folder) + ".{";
            // Only the first match in enumeration order is renamed; if several disguised folders
            // share the name, which one comes back is not fixed.
            foreach (string dir in Directory.GetDirectories(Path.GetDirectoryName(folder)))
            {
                string name = Path.GetFileName(dir);
                if (name.StartsWith(prefix, StringComparison.Ordinal) && name.EndsWith("}", StringComparison.Ordinal))
                {
                    Directory.Move(dir, folder);
                    return;
                }
            }
            // Reached only when no sibling matches, and nothing has been renamed.
            throw new DirectoryNotFoundException("没有找到已伪装的文件夹：" + path);
        }
        #endregion
    }
}
