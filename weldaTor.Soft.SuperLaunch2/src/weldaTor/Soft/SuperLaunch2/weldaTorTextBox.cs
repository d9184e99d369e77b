/*
 * Extends TextBox to draw its own one-pixel border over the standard frame, using BorderColor
 * normally and HotColor while the box is focused or under the mouse, provided HotTrack is on.
 * Mouse enter and leave update _IsMouseOver, and they and focus changes invalidate the control.
 * Each property setter also invalidates, so a change shows at once. After the base handles a
 * message, WndProc redraws the border through the window's device context for two specific message
 * codes. The border is drawn only when BorderStyle is FixedSingle, and the container constructor
 * sets that style.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using weldaTor.Soft.Utility;

namespace weldaTor.Soft.SuperLaunch2
{
    public class weldaTorTextBox : TextBox
    {
        #region 私有字段
        private bool _HotTrack = true;
        private Color _BorderColor = Color.FromArgb(167, 166, 170);
        private Color _HotColor = Color.FromArgb(51, 94, 168);
        /// <summary>
        /// This flag is set only by OnMouseEnter and OnMouseLeave and is read in WndProc to pick
        /// the border colour.
        /// </summary>
        private bool _IsMouseOver = false;
        #endregion

        #region 构造
        /// <summary>
        /// This constructor skips InitializeComponent, so BorderStyle keeps the TextBox default and
        /// the custom border is drawn only if FixedSingle is set some other way.
        /// </summary>
        public weldaTorTextBox()
            : base()
        {

        }

        /// <summary>
        /// The control is added to the container before the styles are applied, so the container
        /// disposes it along with its other components.
        /// </summary>
        public weldaTorTextBox(IContainer container)
            : base()
        {
            container.Add(this);
            InitializeComponent();
        }
        #endregion

        #region 属性

        /// <summary>
        /// 获得或设置一个值，指示当鼠标经过控件时控件边框是否发生变化。只在控件的BorderStyle为FixedSingle时有效
        /// </summary>
        [Description("获得或设置一个值，指示当鼠标经过控件时控件边框是否发生变化。只在控件的BorderStyle为FixedSingle时有效")]
        [DefaultValue(true)]
        [Category("行为")]
        public bool HotTrack
        {
            get
            {
                return _HotTrack;
            }
            set
            {
                _HotTrack = value;
                // Invalidating causes a repaint, and WndProc then redraws the border with the new
                // setting.
                Invalidate();
            }
        }

        /// <summary>
        /// 获得或设置控件边框的颜色
        /// </summary>
        [Description("获得或设置控件的边框颜色")]
        [DefaultValue(typeof(Color), "#A7A6AA")]
        [Category("外观")]
        public Color BorderColor
        {
            get
            {
                return _BorderColor;
            }
            set
            {
                _BorderColor = value;
                Invalidate();
            }
        }

        /// <summary>
        /// 获得或设置当鼠标经过控件时控件的边框颜色。只在控件的BorderStyle为FixedSingle时有效
        /// </summary>
        [Description("获得或设置当鼠标经过控件时控件的边框颜色。只在控件的BorderStyle为FixedSingle时有效")]
        [DefaultValue(typeof(Color), "#335EA8")]
        [Category("外观")]
        public Color HotColor
        {
            get
            {
                return _HotColor;
            }
            set
            {
                _HotColor = value;
                Invalidate();
            }
        }
        #endregion

        #region 事件
        [DllImport("user32.dll", EntryPoint = "GetWindowDC")]
        private static extern IntPtr GetWindowDC(IntPtr hWnd);
        [DllImport("user32.dll", EntryPoint = "ReleaseDC")]
        private static extern int ReleaseDC(IntPtr hWnd, IntPtr hDC);

        /// <summary>
        /// 引发OnMouseMove事件
        /// </summary>
        /// <param name="e"></param>
        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);

            // Every mouse move ends with this call, as every other handler in the class does.
            WinDll.MinWorkingSet();
        }

        /// <summary>
        /// 引发OnMouseEnter事件
        /// </summary>
        /// <param name="e"></param>
        protected override void OnMouseEnter(EventArgs e)
        {
            // The flag is set before invalidating so that the repaint in WndProc sees the new
            // hover state.
            _IsMouseOver = true;
            if (_HotTrack)
            {
                Invalidate();
            }
            base.OnMouseEnter(e);

            WinDll.MinWorkingSet();
        }

        /// <summary>
        /// 引发OnMouseLeave事件
        /// </summary>
        /// <param name="e"></param>
        protected override void OnMouseLeave(EventArgs e)
        {
            _IsMouseOver = false;
            if (_HotTrack)
            {
                Invalidate();
            }
            base.OnMouseLeave(e);

            WinDll.MinWorkingSet();
        }

        /// <summary>
        /// 引发OnGotFocus事件
        /// </summary>
        /// <param name="e"></param>
        protected override void OnGotFocus(EventArgs e)
        {
            // Focus changes store no field here, because WndProc reads the Focused property
            // directly when it picks the colour.
            if (_HotTrack)
            {
                Invalidate();
            }
            base.OnGotFocus(e);

            WinDll.MinWorkingSet();
        }

        /// <summary>
        /// 引发OnLostFocus事件
        /// </summary>
        /// <param name="e"></param>
        protected override void OnLostFocus(EventArgs e)
        {
            if (_HotTrack)
            {
                Invalidate();
            }
            base.OnLostFocus(e);

            WinDll.MinWorkingSet();
        }

        /// <summary>
        /// 引发WndProc事件
        /// </summary>
        /// <param name="m"></param>
        protected override void WndProc(ref Message m)
        {
            base.WndProc(ref m);
            // The border is drawn after base.WndProc so that it sits on top of whatever the base
            // painted.
            if (m.Msg == 15 || m.Msg == 307)
            {
                // The window device context includes the frame, so the rectangle lands on the
                // border. If it comes back zero, the method returns and nothing is drawn.
                IntPtr hdc = GetWindowDC(m.HWnd);
                if (hdc.ToInt32() == 0)
                {
                    return;
                }

                if (BorderStyle == BorderStyle.FixedSingle)
                {
                    // Trace: with HotTrack on, an unfocused box under the mouse gets HotColor.
                    // With HotTrack off, the colour stays BorderColor whatever the focus or mouse
                    // state.
                    Pen p = new Pen(_BorderColor, 1f);
                    if (_HotTrack)
                    {
                        if (Focused)
                        {
                            p.Color = _HotColor;
                        }
                        else
                        {
                            if (_IsMouseOver)
                            {
                                p.Color = _HotColor;
                            }
                            else
                            {
                                p.Color = _BorderColor;
                            }
                        }
                    }

                    Graphics g = Graphics.FromHdc(hdc);
                    g.SmoothingMode = SmoothingMode.AntiAlias;
                    // One is subtracted because a one-pixel pen covers width plus one pixels. For
                    // a width of 100, the rectangle spans x from 0 to 99.
                    g.DrawRectangle(p, 0, 0, (Width - 1), (Height - 1));
                    p.Dispose();
                    g.Dispose();
                }
                // The result is cleared for both message codes even when BorderStyle is not
                // FixedSingle, and the context is released on every path past the zero check.
                m.Result = IntPtr.Zero;
                ReleaseDC(m.HWnd, hdc);

                WinDll.MinWorkingSet();
            }
        }
        #endregion


        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            // components is only non-null when the container constructor ran InitializeComponent.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region 组件设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.SetStyle(ControlStyles.ResizeRedraw | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);
            this.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
        }

        #endregion
    }
}
