// Stand-in for DevComponents DotNetBar's ItemPanel: a Panel stacking its items (labels, text
// boxes) one under the other, on plain Windows Forms.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace DevComponents.DotNetBar
{
    /// <summary>
    /// Panel showing Items stacked in LayoutOrientation from the top left, full width; child
    /// controls added through Controls stay where they were placed, above the items. ItemClick
    /// is raised when an item or the panel itself is clicked.
    /// </summary>
    public class ItemPanel : Panel
    {
        #region 常量
        /// <summary>
        /// Space between the border and the items.
        /// </summary>
        private const int ItemMargin = 2;
        private static readonly Color ItemBackColor = Color.FromArgb(224, 237, 255);
        private static readonly Color ItemBorderColor = Color.FromArgb(101, 147, 207);
        #endregion

        #region 私有字段
        private readonly SubItemsCollection _items;
        private readonly ElementStyle _backgroundStyle = new ElementStyle();
        #endregion

        #region 构造
        public ItemPanel()
        {
            _items = new SubItemsCollection(this);
            this.BackColor = ItemBackColor;
            SetStyle(ControlStyles.ResizeRedraw | ControlStyles.OptimizedDoubleBuffer, true);
        }
        #endregion

        #region 属性
        /// <summary>
        /// 面板中的项
        /// </summary>
        public SubItemsCollection Items
        {
            get { return _items; }
        }

        /// <summary>
        /// 排列方向
        /// </summary>
        public eOrientation LayoutOrientation { get; set; }

        /// <summary>
        /// 背景与边框设置（画出 Solid 边框）
        /// </summary>
        public ElementStyle BackgroundStyle
        {
            get { return _backgroundStyle; }
        }
        #endregion

        #region 事件
        /// <summary>
        /// 点击某项或面板
        /// </summary>
        public event EventHandler ItemClick;

        private void Item_Click(object sender, EventArgs e)
        {
            OnItemClick(e);
        }

        private void OnItemClick(EventArgs e)
        {
            EventHandler handler = ItemClick;
            if (handler != null)
            {
                handler(this, e);
            }
        }
        #endregion

        #region 方法
        /// <summary>
        /// Places the item's control behind the panel's own child controls.
        /// </summary>
        internal void AddItem(BaseItem item)
        {
            Control c = item.ItemControl;
            c.Click += new EventHandler(Item_Click);
            this.Controls.Add(c);
            c.SendToBack();
            PerformLayout();
        }
        #endregion

        #region 重写
        /// <summary>
        /// Stacks the items from the top, one under the other, as wide as the panel.
        /// </summary>
        protected override void OnLayout(LayoutEventArgs levent)
        {
            int y = ItemMargin;
            foreach (BaseItem item in _items.Items)
            {
                int h = item.ItemHeight;
                item.ItemControl.SetBounds(ItemMargin + 1, y, Math.Max(Width - 2 * (ItemMargin + 1), 0), h);
                y += h;
            }
            base.OnLayout(levent);
        }

        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);
            OnItemClick(e);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            _backgroundStyle.DrawBorder(e.Graphics, ClientRectangle, ItemBorderColor);
        }
        #endregion
    }

    /// <summary>
    /// The items of an ItemPanel, in layout order.
    /// </summary>
    public class SubItemsCollection
    {
        private readonly ItemPanel _owner;
        internal readonly List<BaseItem> Items = new List<BaseItem>();

        internal SubItemsCollection(ItemPanel owner)
        {
            _owner = owner;
        }

        /// <summary>
        /// 依次添加多个项
        /// </summary>
        public void AddRange(BaseItem[] items)
        {
            foreach (BaseItem item in items)
            {
                Items.Add(item);
                _owner.AddItem(item);
            }
        }
    }
}
