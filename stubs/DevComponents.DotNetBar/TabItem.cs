// Stand-in for DevComponents DotNetBar's TabItem: one header of a TabControl and the panel shown
// below the strip while it is selected.
using System.ComponentModel;
using System.Windows.Forms;

namespace DevComponents.DotNetBar
{
    /// <summary>
    /// One tab of a TabControl. Text is shown in the header, AttachedControl holds the tab's
    /// content, MouseUp is raised (sender = this tab) when a mouse button is released over the
    /// header, with the position relative to the tab control.
    /// </summary>
    public class TabItem : Component
    {
        #region 私有字段
        private string _text = "";
        private bool _visible = true;
        /// <summary>
        /// The tab control showing this tab; set by CreateTab, cleared by Tabs.Remove.
        /// </summary>
        internal TabControl Owner;
        #endregion

        #region 属性
        /// <summary>
        /// 选项卡名称
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// 选项卡标题；修改后重绘标签栏
        /// </summary>
        public string Text
        {
            get
            {
                return _text;
            }
            set
            {
                _text = value ?? "";
                if (Owner != null)
                {
                    Owner.Invalidate();
                }
            }
        }

        /// <summary>
        /// 是否显示：隐藏的选项卡不画在标签栏上；修改后重绘标签栏
        /// </summary>
        public bool Visible
        {
            get
            {
                return _visible;
            }
            set
            {
                _visible = value;
                if (Owner != null)
                {
                    Owner.Invalidate();
                }
            }
        }

        /// <summary>
        /// 用户数据
        /// </summary>
        public object Tag { get; set; }

        /// <summary>
        /// 是否为当前选中的选项卡
        /// </summary>
        public bool IsSelected
        {
            get
            {
                return Owner != null && Owner.SelectedTab == this;
            }
        }

        /// <summary>
        /// 选项卡的内容面板
        /// </summary>
        public Control AttachedControl { get; set; }
        #endregion

        #region 事件
        /// <summary>
        /// 在标签上松开鼠标按键
        /// </summary>
        public event MouseEventHandler MouseUp;

        internal void RaiseMouseUp(MouseEventArgs e)
        {
            MouseEventHandler handler = MouseUp;
            if (handler != null)
            {
                handler(this, e);
            }
        }
        #endregion
    }
}
