// Stand-in for DevComponents DotNetBar's Controls.CheckBoxX: a plain Windows Forms CheckBox with
// the check box position SuperLaunch2 sets.
using System.Drawing;
using System.Windows.Forms;

namespace DevComponents.DotNetBar.Controls
{
    /// <summary>
    /// A CheckBox whose CheckBoxPosition places the box.
    /// </summary>
    public class CheckBoxX : CheckBox
    {
        private eCheckBoxPosition _position = eCheckBoxPosition.Left;

        /// <summary>
        /// 复选框位置：Left 放在文字左边
        /// </summary>
        public eCheckBoxPosition CheckBoxPosition
        {
            get { return _position; }
            set
            {
                _position = value;
                this.CheckAlign = ContentAlignment.MiddleLeft;
            }
        }
    }
}
