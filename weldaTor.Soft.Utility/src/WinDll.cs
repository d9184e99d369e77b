/*
 * Two window helpers: MinWorkingSet forces a garbage collection and swallows any exception, and
 * FormMove drags a window by polling the cursor while the left button stays down.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace weldaTor.Soft.Utility
{
    /// <summary>
    /// 内存回收与无边框窗体的移动
    /// </summary>
    public class WinDll
    {
        /// <summary>
        /// 回收内存，任何情况下都不抛出异常
        /// </summary>
        public static void MinWorkingSet()
        {
            try
            {
                GC.Collect();
            }
            catch
            {
            }
        }

        /// <summary>
        /// 按住鼠标左键拖动窗体，松开时结束
        /// </summary>
        /// <param name="handle">窗体句柄</param>
        public static void FormMove(IntPtr handle)
        {
            Control form = Control.FromHandle(handle);
            if (form == null)
            {
                return;
            }
            Point start = Cursor.Position;
            Point origin = form.Location;
            while ((Control.MouseButtons & MouseButtons.Left) == MouseButtons.Left)
            {
                Point now = Cursor.Position;
                // The form moves by the cursor's offset from where the drag started: origin
                // (50,40), start (100,100) and cursor (130,90) give (80,30). DoEvents keeps the
                // window painting, and the 10 ms sleep limits the polling rate.
                form.Location = new Point(origin.X + now.X - start.X, origin.Y + now.Y - start.Y);
                Application.DoEvents();
                System.Threading.Thread.Sleep(10);
            }
        }
    }
}
