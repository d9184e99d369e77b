/*
 * Draws a custom title bar and a one-pixel frame for a borderless form, and handles its mouse
 * input. BoxAt is the one hit test shared by painting, hover tracking, dragging and clicking, and
 * both button rectangles are recomputed from the current Width, so they follow resizes. hoverBox,
 * set by mouse moves, picks which button gets a highlight. restoreBounds, set by clicks on the
 * maximize button, picks the maximize or restore glyph and remembers where to return. Left presses
 * on empty title bar area are passed to WinDll.FormMove.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using weldaTor.Soft.Utility;

namespace weldaTor.Soft.SuperLaunch2
{
    /// <summary>
    /// 无边框窗体的标题栏面板：停靠填满窗体，顶部画标题栏（图标、标题、关闭按钮，可选最大化按钮）
    /// 和整个面板的细边框；拖动标题栏移动窗体。窗体内容从 y=37 往下放在本面板之上。
    /// </summary>
    public class weldaTorMomoPanel : UserControl
    {
        #region 成员变量声明
        /// <summary>
        /// 标题栏高度
        /// </summary>
        private const int TitleHeight = 34;
        /// <summary>
        /// 标题栏按钮大小
        /// </summary>
        private static readonly Size BoxSize = new Size(26, 22);
        /// <summary>
        /// Palette: frame and divider colour, title gradient top and bottom, hover fill for the
        /// maximize button and hover fill for the close button.
        /// </summary>
        private static readonly Color BorderColor = Color.FromArgb(101, 147, 207);
        private static readonly Color TitleColorTop = Color.FromArgb(227, 239, 255);
        private static readonly Color TitleColorBottom = Color.FromArgb(175, 210, 255);
        private static readonly Color BoxHoverColor = Color.FromArgb(255, 231, 162);
        private static readonly Color CloseHoverColor = Color.FromArgb(212, 64, 64);

        private string _title;
        private Image _titleImage;
        private bool _isMaxButton;
        /// <summary>
        /// 鼠标所在的标题栏按钮：0 无，1 关闭，2 最大化
        /// </summary>
        private int hoverBox = 0;
        /// <summary>
        /// 最大化前窗体的位置与大小；为空表示未最大化
        /// </summary>
        private Rectangle restoreBounds = Rectangle.Empty;
        private System.ComponentModel.IContainer components = null;
        #endregion

        #region 构造函数
        public weldaTorMomoPanel()
        {
            InitializeComponent();
            // UserPaint with double buffering lets this class draw everything without flicker, and
            // ResizeRedraw repaints on every resize, which the right-anchored buttons need.
            this.SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint
                | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw, true);
        }
        #endregion

        #region 成员属性
        /// <summary>
        /// 标题
        /// </summary>
        public string Title
        {
            get { return _title; }
            // Each setter invalidates, so the change shows on the next paint.
            set { _title = value; this.Invalidate(); }
        }
        /// <summary>
        /// 标题栏左侧图标，为 null 时不画
        /// </summary>
        public Image TitleImage
        {
            get { return _titleImage; }
            set { _titleImage = value; this.Invalidate(); }
        }
        /// <summary>
        /// 是否显示最大化/还原按钮
        /// </summary>
        public bool IsMaxButton
        {
            get { return _isMaxButton; }
            set { _isMaxButton = value; this.Invalidate(); }
        }
        #endregion

        #region 成员方法
        /// <summary>
        /// 关闭按钮位置（右上角）
        /// </summary>
        private Rectangle CloseBox
        {
            // Right-aligned with a 6-pixel margin and centred vertically: at the designer width of
            // 403 this gives x = 403 - 26 - 6 = 371 and y = (34 - 22) / 2 = 6.
            get { return new Rectangle(new Point(this.Width - BoxSize.Width - 6, (TitleHeight - BoxSize.Height) / 2), BoxSize); }
        }
        /// <summary>
        /// 最大化按钮位置（关闭按钮左侧）
        /// </summary>
        private Rectangle MaxBox
        {
            get
            {
                Rectangle rect = CloseBox;
                // Shifted left by one button width plus a 2-pixel gap, so at width 403 it starts
                // at x = 371 - 28 = 343 and ends at 369, clear of the close button.
                rect.Offset(-(BoxSize.Width + 2), 0);
                return rect;
            }
        }

        /// <summary>
        /// 鼠标位置上的标题栏按钮：0 无，1 关闭，2 最大化
        /// </summary>
        private int BoxAt(Point p)
        {
            // The two rectangles never overlap, so at most one button matches a point.
            if (CloseBox.Contains(p))
            {
                return 1;
            }
            // The maximize area counts only while that button is shown, so a hidden button never
            // reacts to hover or clicks.
            if (IsMaxButton && MaxBox.Contains(p))
            {
                return 2;
            }
            return 0;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Graphics g = e.Graphics;
            //标题栏
            Rectangle titleRect = new Rectangle(0, 0, this.Width, TitleHeight);
            using (LinearGradientBrush brush = new LinearGradientBrush(titleRect, TitleColorTop, TitleColorBottom, LinearGradientMode.Vertical))
            {
                g.FillRectangle(brush, titleRect);
            }
            using (Pen pen = new Pen(BorderColor))
            {
                // The divider sits at y = 34, just below the gradient; the frame uses Width - 1
                // and Height - 1 so its right and bottom edges stay inside the client area.
                g.DrawLine(pen, 0, TitleHeight, this.Width, TitleHeight);
                //整个面板的边框
                g.DrawRectangle(pen, 0, 0, this.Width - 1, this.Height - 1);
            }
            //图标与标题
            int textLeft = 8;
            if (TitleImage != null)
            {
                g.DrawImage(TitleImage, new Rectangle(8, (TitleHeight - 20) / 2, 20, 20));
                // With an icon, the text starts after the 20-pixel icon at x = 8 plus a 6-pixel
                // gap.
                textLeft = 34;
            }
            // Text ends 4 pixels before the leftmost visible button; Math.Max below keeps the
            // width at zero on a very narrow panel, and EndEllipsis shortens long titles.
            int textRight = (IsMaxButton ? MaxBox.Left : CloseBox.Left) - 4;
            using (Font titleFont = new Font(this.Font, FontStyle.Bold))
            {
                TextRenderer.DrawText(g, Title, titleFont, new Rectangle(textLeft, 0, Math.Max(0, textRight - textLeft), TitleHeight),
                    this.ForeColor, TextFormatFlags.Left | TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis | TextFormatFlags.SingleLine);
            }
            //关闭按钮
            DrawBox(g, CloseBox, hoverBox == 1, CloseHoverColor);
            // While hovered, the cross turns white so it stands out on the close button's hover
            // fill.
            using (Pen pen = new Pen(hoverBox == 1 ? Color.White : this.ForeColor, 2))
            {
                Rectangle r = CloseBox;
                // The cross is two 2-pixel-wide diagonals reaching 5 pixels each way from the
                // button centre.
                int cx = r.Left + r.Width / 2;
                int cy = r.Top + r.Height / 2;
                g.DrawLine(pen, cx - 5, cy - 5, cx + 5, cy + 5);
                g.DrawLine(pen, cx + 5, cy - 5, cx - 5, cy + 5);
            }
            //最大化/还原按钮
            if (IsMaxButton)
            {
                DrawBox(g, MaxBox, hoverBox == 2, BoxHoverColor);
                Rectangle r = MaxBox;
                int cx = r.Left + r.Width / 2;
                int cy = r.Top + r.Height / 2;
                using (Pen pen = new Pen(this.ForeColor))
                {
                    // A saved restore rectangle means the form is enlarged, so the restore glyph
                    // is drawn: two overlapping boxes, the front one filled white to hide the back
                    // box's lines. Otherwise a single box with a doubled top line is drawn.
                    if (!restoreBounds.IsEmpty)
                    {
                        g.DrawRectangle(pen, cx - 3, cy - 6, 9, 8);
                        g.FillRectangle(Brushes.White, cx - 6, cy - 3, 9, 8);
                        g.DrawRectangle(pen, cx - 6, cy - 3, 9, 8);
                    }
                    else
                    {
                        g.DrawRectangle(pen, cx - 6, cy - 5, 12, 10);
                        g.DrawLine(pen, cx - 6, cy - 4, cx + 6, cy - 4);
                    }
                }
            }
        }

        /// <summary>
        /// 鼠标经过时画按钮底色
        /// </summary>
        private void DrawBox(Graphics g, Rectangle rect, bool isHover, Color hoverColor)
        {
            // Without hover nothing is drawn, and the title gradient shows through.
            if (isHover)
            {
                using (SolidBrush brush = new SolidBrush(hoverColor))
                {
                    g.FillRectangle(brush, rect);
                }
                using (Pen pen = new Pen(BorderColor))
                {
                    g.DrawRectangle(pen, rect.X, rect.Y, rect.Width - 1, rect.Height - 1);
                }
            }
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            int box = BoxAt(e.Location);
            // Repaints only when the hovered button changes, and only the title strip, instead of
            // on every mouse move.
            if (box != hoverBox)
            {
                hoverBox = box;
                this.Invalidate(new Rectangle(0, 0, this.Width, TitleHeight));
            }
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
            // Clears the highlight when the pointer leaves the panel, which mouse moves alone
            // would never report.
            if (hoverBox != 0)
            {
                hoverBox = 0;
                this.Invalidate(new Rectangle(0, 0, this.Width, TitleHeight));
            }
        }

        /// <summary>
        /// 按住标题栏拖动窗体
        /// </summary>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            try
            {
                Form form = this.FindForm();
                // Only a left press in the title strip that is not on a button starts a drag;
                // presses on buttons are left to OnMouseClick.
                if (e.Button == MouseButtons.Left && e.Y < TitleHeight && BoxAt(e.Location) == 0 && form != null)
                {
                    WinDll.FormMove(form.Handle);
                }
            }
            catch (Exception ex)
            {
                ErrorManage.ShowMsg(ex.Message);
                ErrorManage.ExpLogWrite(ex.ToString(), System.Diagnostics.EventLogEntryType.Error);
            }
        }

        /// <summary>
        /// 关闭窗体；最大化与还原
        /// </summary>
        protected override void OnMouseClick(MouseEventArgs e)
        {
            base.OnMouseClick(e);
            try
            {
                Form form = this.FindForm();
                if (e.Button != MouseButtons.Left || form == null)
                {
                    return;
                }
                switch (BoxAt(e.Location))
                {
                    case 1:
                        // Goes through the form's normal closing, so its FormClosing handlers
                        // still run.
                        form.Close();
                        break;
                    case 2:
                        //无边框窗体：直接铺满工作区，还原时恢复原位置
                        if (restoreBounds.IsEmpty)
                        {
                            // The current bounds are saved before enlarging, so the next click can
                            // put the form back exactly.
                            restoreBounds = form.Bounds;
                            // Uses the working area of the screen holding the form, which leaves
                            // the taskbar visible; WindowState is not changed.
                            form.Bounds = Screen.GetWorkingArea(form);
                        }
                        else
                        {
                            form.Bounds = restoreBounds;
                            // Clearing the saved rectangle returns the panel to the not-enlarged
                            // state, which switches the glyph back.
                            restoreBounds = Rectangle.Empty;
                        }
                        // Full repaint, because the glyph changes and the panel size may have
                        // changed as well.
                        this.Invalidate();
                        break;
                    default:
                        break;
                }
                // Runs after every left click on the panel, whether or not a button was hit.
                WinDll.MinWorkingSet();
            }
            catch (Exception ex)
            {
                ErrorManage.ShowMsg(ex.Message);
                ErrorManage.ExpLogWrite(ex.ToString(), System.Diagnostics.EventLogEntryType.Error);
            }
        }

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // components stays null unless the designer adds components, so the check avoids a
            // null dereference.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        #region 组件设计器生成的代码
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // weldaTorMomoPanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "weldaTorMomoPanel";
            this.Size = new System.Drawing.Size(403, 223);
            this.ResumeLayout(false);
        }
        #endregion
    }
}
