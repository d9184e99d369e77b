// Stand-in for DevComponents DotNetBar's Controls.TextBoxX: a plain Windows Forms TextBox with
// the Border settings SuperLaunch2 assigns.
using System.Windows.Forms;

namespace DevComponents.DotNetBar.Controls
{
    /// <summary>
    /// A TextBox whose Border (style class) is accepted and kept.
    /// </summary>
    public class TextBoxX : TextBox
    {
        private readonly ElementStyle _border = new ElementStyle();

        /// <summary>
        /// 边框设置
        /// </summary>
        public ElementStyle Border
        {
            get { return _border; }
        }
    }
}
