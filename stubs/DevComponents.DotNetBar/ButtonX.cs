// Stand-in for DevComponents DotNetBar's ButtonX: a plain Windows Forms Button with the style,
// colour table and tooltip members SuperLaunch2 sets.
using System.Drawing;
using System.Windows.Forms;

namespace DevComponents.DotNetBar
{
    /// <summary>
    /// A Button showing its Image centred. Style Office2003 draws it marked with a highlight
    /// colour (swap mode); Office2007 draws it normally.
    /// </summary>
    public class ButtonX : Button
    {
        #region 私有字段
        /// <summary>
        /// Back colour of a button in Office2003 style, the mark of the first pick in swap mode.
        /// </summary>
        private static readonly Color MarkColor = Color.FromArgb(255, 200, 110);
        private eDotNetBarStyle _style = eDotNetBarStyle.Office2007;
        private string _tooltip;
        /// <summary>
        /// Created on the first Tooltip set; shown also while the form is not the active one.
        /// </summary>
        private ToolTip _toolTip;
        #endregion

        #region 构造
        public ButtonX()
        {
            this.ImageAlign = ContentAlignment.MiddleCenter;
        }
        #endregion

        #region 属性
        /// <summary>
        /// 按钮样式：Office2003 标记（高亮背景），Office2007 正常
        /// </summary>
        public eDotNetBarStyle Style
        {
            get
            {
                return _style;
            }
            set
            {
                _style = value;
                if (value == eDotNetBarStyle.Office2003)
                {
                    this.BackColor = MarkColor;
                }
                else
                {
                    this.ResetBackColor();
                    this.UseVisualStyleBackColor = true;
                }
                Invalidate();
            }
        }

        /// <summary>
        /// 颜色方案（接受并保存）
        /// </summary>
        public eButtonColor ColorTable { get; set; }

        /// <summary>
        /// 提示文本：鼠标停留时显示
        /// </summary>
        public string Tooltip
        {
            get
            {
                return _tooltip;
            }
            set
            {
                _tooltip = value;
                if (_toolTip == null)
                {
                    _toolTip = new ToolTip();
                    _toolTip.ShowAlways = true;
                }
                _toolTip.SetToolTip(this, value);
            }
        }
        #endregion

        /// <summary>
        /// Releases the tooltip with the button.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && _toolTip != null)
            {
                _toolTip.Dispose();
                _toolTip = null;
            }
            base.Dispose(disposing);
        }
    }
}
