// Stand-in for DevComponents DotNetBar's ElementStyle: the settings bag behind GroupPanel.Style,
// ItemPanel.BackgroundStyle and TextBoxX.Border.
using System.Drawing;

namespace DevComponents.DotNetBar
{
    /// <summary>
    /// Holds the background, border, corner and text settings the designer code assigns. The
    /// panels read the Border* sides to draw their frame; the rest is accepted and kept.
    /// </summary>
    public class ElementStyle
    {
        #region 背景
        public eColorSchemePart BackColorSchemePart { get; set; }
        public eColorSchemePart BackColor2SchemePart { get; set; }
        public int BackColorGradientAngle { get; set; }
        #endregion

        #region 边框
        /// <summary>
        /// Null means no line on that side.
        /// </summary>
        public eStyleBorderType? BorderTop { get; set; }
        public eStyleBorderType? BorderBottom { get; set; }
        public eStyleBorderType? BorderLeft { get; set; }
        public eStyleBorderType? BorderRight { get; set; }
        public int BorderTopWidth { get; set; }
        public int BorderBottomWidth { get; set; }
        public int BorderLeftWidth { get; set; }
        public int BorderRightWidth { get; set; }
        public eColorSchemePart BorderColorSchemePart { get; set; }
        public eCornerType CornerType { get; set; }
        public int CornerDiameter { get; set; }
        #endregion

        #region 文本
        public eStyleTextAlignment TextAlignment { get; set; }
        public eStyleTextAlignment TextLineAlignment { get; set; }
        public eColorSchemePart TextColorSchemePart { get; set; }
        /// <summary>
        /// Name of a predefined style (TextBoxX uses "TextBoxBorder").
        /// </summary>
        public string Class { get; set; }
        #endregion

        #region 绘制
        /// <summary>
        /// Draws the Solid sides of the border inside the given bounds, each in its own width.
        /// </summary>
        internal void DrawBorder(Graphics g, Rectangle bounds, Color color)
        {
            using (SolidBrush brush = new SolidBrush(color))
            {
                if (BorderTop == eStyleBorderType.Solid)
                {
                    g.FillRectangle(brush, bounds.Left, bounds.Top, bounds.Width, BorderTopWidth);
                }
                if (BorderBottom == eStyleBorderType.Solid)
                {
                    g.FillRectangle(brush, bounds.Left, bounds.Bottom - BorderBottomWidth, bounds.Width, BorderBottomWidth);
                }
                if (BorderLeft == eStyleBorderType.Solid)
                {
                    g.FillRectangle(brush, bounds.Left, bounds.Top, BorderLeftWidth, bounds.Height);
                }
                if (BorderRight == eStyleBorderType.Solid)
                {
                    g.FillRectangle(brush, bounds.Right - BorderRightWidth, bounds.Top, BorderRightWidth, bounds.Height);
                }
            }
        }
        #endregion
    }
}
