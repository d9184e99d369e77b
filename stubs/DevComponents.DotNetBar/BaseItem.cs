// Stand-in for DevComponents DotNetBar's BaseItem, LabelItem and TextBoxItem: the items an
// ItemPanel stacks, each shown by a plain Windows Forms control.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace DevComponents.DotNetBar
{
    /// <summary>
    /// An item of an ItemPanel, shown by ItemControl.
    /// </summary>
    public abstract class BaseItem
    {
        /// <summary>
        /// 项名称
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// 项文本
        /// </summary>
        public abstract string Text { get; set; }

        /// <summary>
        /// The control the ItemPanel places for this item.
        /// </summary>
        internal abstract Control ItemControl { get; }

        /// <summary>
        /// Height of the item's row in the ItemPanel.
        /// </summary>
        internal abstract int ItemHeight { get; }
    }

    /// <summary>
    /// A line of text.
    /// </summary>
    public class LabelItem : BaseItem
    {
        private readonly Label _label = new Label();

        public LabelItem()
        {
            _label.AutoSize = false;
            _label.BackColor = Color.Transparent;
            _label.TextAlign = ContentAlignment.MiddleLeft;
        }

        /// <summary>
        /// 标签文本；修改后立即显示
        /// </summary>
        public override string Text
        {
            get { return _label.Text; }
            set { _label.Text = value; }
        }

        internal override Control ItemControl
        {
            get { return _label; }
        }

        internal override int ItemHeight
        {
            get { return 16; }
        }
    }

    /// <summary>
    /// An editable text box; TextBox is the real control and Text reads and writes its text.
    /// </summary>
    public class TextBoxItem : BaseItem
    {
        private readonly TextBox _textBox = new TextBox();

        /// <summary>
        /// 文本框控件
        /// </summary>
        public TextBox TextBox
        {
            get { return _textBox; }
        }

        /// <summary>
        /// 文本框内容
        /// </summary>
        public override string Text
        {
            get { return _textBox.Text; }
            set { _textBox.Text = value; }
        }

        /// <summary>
        /// 是否可用
        /// </summary>
        public bool Enabled
        {
            get { return _textBox.Enabled; }
            set { _textBox.Enabled = value; }
        }

        /// <summary>
        /// 水印文字颜色（接受并保存）
        /// </summary>
        public Color WatermarkColor { get; set; }

        internal override Control ItemControl
        {
            get { return _textBox; }
        }

        internal override int ItemHeight
        {
            get { return _textBox.Height; }
        }
    }
}
