/*
 * Registers one system-wide hotkey for a window from the byte strings kept in the configuration,
 * through user32 RegisterHotKey with the fixed id HOTKEYID.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace weldaTor.Soft.Utility
{
    /// <summary>
    /// 系统全局热键
    /// </summary>
    public class WinHotKey
    {
        /// <summary>
        /// 辅助键，取值与 Windows 的一致
        /// </summary>
        [Flags]
        public enum ModifierKeys
        {
            /// <summary>
            /// These are flags that combine, so a stored "3" means Alt plus Control.
            /// </summary>
            None = 0,
            Alt = 1,
            Control = 2,
            Shift = 4,
            Windows = 8
        }

        /// <summary>
        /// 热键编号
        /// </summary>
        public const int HOTKEYID = 100;

        [DllImport("user32.dll", SetLastError = true)]
        public static extern bool RegisterHotKey(IntPtr hWnd, int id, ModifierKeys fsModifiers, Keys vk);

        [DllImport("user32.dll", SetLastError = true)]
        public static extern bool UnregisterHotKey(IntPtr hWnd, int id);

        /// <summary>
        /// 按配置中的字节字符串注册热键
        /// </summary>
        /// <param name="mainKey">主键，如 "50"</param>
        /// <param name="modifierKey">辅助键，如 "1"</param>
        /// <param name="handle">接收热键消息的窗体句柄</param>
        public void WinHotKeySet(string mainKey, string modifierKey, IntPtr handle)
        {
            // Convert.ToByte parses decimal text, so "50" becomes Keys.D2. Text outside 0 to 255,
            // or text that is not a number, throws before anything is registered.
            Keys kMain = (Keys)Convert.ToByte(mainKey);
            ModifierKeys kModifier = (ModifierKeys)Convert.ToByte(modifierKey);
            // Because the id is fixed, UnregisterHotKey(handle, HOTKEYID) is what removes this
            // registration.
            RegisterHotKey(handle, HOTKEYID, kModifier, kMain);
        }
    }
}
