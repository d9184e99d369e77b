/*
 * A static hub of notifications that lets forms and controls signal each other without holding
 * references. Each event has a matching static method that raises it through Raise. Most pass a
 * null sender, while FormTopMost, TabItemSelectTabs, ListViewDelItem and ListViewNewItem pass
 * their value as the sender, so handlers must cast sender back to bool or int. Because the events
 * are static, subscribers stay referenced until they unsubscribe, as TabContextMenu does in
 * Dispose. Handlers run synchronously on the raising thread, in subscription order, and an
 * exception from one stops the ones after it.
 */
using System;

namespace weldaTor.Soft.Utility
{
    /// <summary>
    /// 全局事件：控件与窗体之间的通知。事件所带的值（序号、是否顶端）由 sender 传递
    /// </summary>
    public class EventCollection
    {
        #region OnFormSetSize
        /// <summary>
        /// 设置窗体大小
        /// </summary>
        public static event EventHandler OnFormSetSize;

        /// <summary>
        /// 触发：设置窗体大小
        /// </summary>
        public static void ChangeFormSetSize()
        {
            // sender is null, so handlers cannot tell who raised this; EventArgs.Empty carries
            // nothing either.
            Raise(OnFormSetSize, null);
        }
        #endregion

        #region OnReadHotKey
        /// <summary>
        /// 读取并注册热键
        /// </summary>
        public static event EventHandler OnReadHotKey;

        /// <summary>
        /// 触发：读取并注册热键
        /// </summary>
        public static void ReadHotKey()
        {
            Raise(OnReadHotKey, null);
        }
        #endregion

        #region OnLoadTabItem
        /// <summary>
        /// 重新载入群组
        /// </summary>
        public static event EventHandler OnLoadTabItem;

        /// <summary>
        /// 触发：重新载入群组
        /// </summary>
        public static void LoadTabItem()
        {
            Raise(OnLoadTabItem, null);
        }
        #endregion

        #region OnFormTopMost
        /// <summary>
        /// 窗体是否顶端显示
        /// </summary>
        public static event EventHandler OnFormTopMost;

        /// <summary>
        /// 触发：窗体是否顶端显示
        /// </summary>
        public static void FormTopMost(bool isTopMost)
        {
            // The bool is boxed into sender, and a handler reads it with (bool)sender; for
            // example, FormTopMost(true) delivers true.
            Raise(OnFormTopMost, isTopMost);
        }
        #endregion

        #region OnDragDropMoreFiles
        /// <summary>
        /// 拖拽多个文件
        /// </summary>
        public static event EventHandler OnDragDropMoreFiles;

        /// <summary>
        /// 触发：拖拽多个文件
        /// </summary>
        public static void DragDropMoreFiles()
        {
            Raise(OnDragDropMoreFiles, null);
        }
        #endregion

        #region OnButtonCopy
        /// <summary>
        /// 复制按钮
        /// </summary>
        public static event EventHandler OnButtonCopy;

        /// <summary>
        /// 触发：复制按钮
        /// </summary>
        public static void ButtonCopy()
        {
            Raise(OnButtonCopy, null);
        }
        #endregion

        #region OnButtonChange
        /// <summary>
        /// 交换按钮：选中第一个
        /// </summary>
        public static event EventHandler OnButtonChange;

        /// <summary>
        /// 触发：交换按钮：选中第一个
        /// </summary>
        public static void ButtonChange()
        {
            Raise(OnButtonChange, null);
        }
        #endregion

        #region OnTabChangeButton
        /// <summary>
        /// 交换按钮：选中第二个
        /// </summary>
        public static event EventHandler OnTabChangeButton;

        /// <summary>
        /// 触发：交换按钮：选中第二个
        /// </summary>
        public static void TabChangeButton()
        {
            Raise(OnTabChangeButton, null);
        }
        #endregion

        #region OnButtonProperty
        /// <summary>
        /// 按钮属性
        /// </summary>
        public static event EventHandler OnButtonProperty;

        /// <summary>
        /// 触发：按钮属性
        /// </summary>
        public static void ButtonProperty()
        {
            Raise(OnButtonProperty, null);
        }
        #endregion

        #region OnTabItemReButton
        /// <summary>
        /// 刷新按钮
        /// </summary>
        public static event EventHandler OnTabItemReButton;

        /// <summary>
        /// 触发：刷新按钮
        /// </summary>
        public static void TabItemReButton()
        {
            Raise(OnTabItemReButton, null);
        }
        #endregion

        #region OnTabItemSelectTabs
        /// <summary>
        /// 选中群组
        /// </summary>
        public static event EventHandler OnTabItemSelectTabs;

        /// <summary>
        /// 触发：选中群组
        /// </summary>
        public static void TabItemSelectTabs(int index)
        {
            // The index arrives as a boxed int in sender. TabContextMenu raises this with the Tag
            // it stored, so clicking the item saved with index 2 delivers 2.
            Raise(OnTabItemSelectTabs, index);
        }
        #endregion

        #region OnButtonDel
        /// <summary>
        /// 删除按钮
        /// </summary>
        public static event EventHandler OnButtonDel;

        /// <summary>
        /// 触发：删除按钮
        /// </summary>
        public static void ButtonDel()
        {
            Raise(OnButtonDel, null);
        }
        #endregion

        #region OnTabItemCMS
        /// <summary>
        /// 群组菜单添加项
        /// </summary>
        public static event EventHandler OnTabItemCMS;

        /// <summary>
        /// 触发：群组菜单添加项
        /// </summary>
        public static void TabItemCMS()
        {
            // Handlers take the group name and index from TabBtnUtility's static fields, not from
            // this call, so those fields must be set first.
            Raise(OnTabItemCMS, null);
        }
        #endregion

        #region OnAddListViewItem
        /// <summary>
        /// 群组列表载入
        /// </summary>
        public static event EventHandler OnAddListViewItem;

        /// <summary>
        /// 触发：群组列表载入
        /// </summary>
        public static void AddListViewItem()
        {
            Raise(OnAddListViewItem, null);
        }
        #endregion

        #region OnListViewDelItem
        /// <summary>
        /// 群组列表删除项
        /// </summary>
        public static event EventHandler OnListViewDelItem;

        /// <summary>
        /// 触发：群组列表删除项
        /// </summary>
        public static void ListViewDelItem(int index)
        {
            // index is passed as sender; a handler that casts it to anything but int gets an
            // InvalidCastException.
            Raise(OnListViewDelItem, index);
        }
        #endregion

        #region OnListViewNewItem
        /// <summary>
        /// 群组列表新建项
        /// </summary>
        public static event EventHandler OnListViewNewItem;

        /// <summary>
        /// 触发：群组列表新建项
        /// </summary>
        public static void ListViewNewItem(int index)
        {
            // Same convention as ListViewDelItem: the index arrives boxed in sender.
            Raise(OnListViewNewItem, index);
        }
        #endregion

        #region OnSaveListViewItem
        /// <summary>
        /// 群组列表保存
        /// </summary>
        public static event EventHandler OnSaveListViewItem;

        /// <summary>
        /// 触发：群组列表保存
        /// </summary>
        public static void SaveListViewItem()
        {
            Raise(OnSaveListViewItem, null);
        }
        #endregion

        #region OnConfigIsChange
        /// <summary>
        /// 参数已改变
        /// </summary>
        public static event EventHandler OnConfigIsChange;

        /// <summary>
        /// 触发：参数已改变
        /// </summary>
        public static void ConfigIsChange()
        {
            Raise(OnConfigIsChange, null);
        }
        #endregion

        #region OnListViewIsChage
        /// <summary>
        /// 群组列表已改变
        /// </summary>
        public static event EventHandler OnListViewIsChage;

        /// <summary>
        /// 触发：群组列表已改变
        /// </summary>
        public static void ListViewIsChage()
        {
            Raise(OnListViewIsChage, null);
        }
        #endregion

        /// <summary>
        /// 通知所有订阅者；没有订阅者时什么也不做
        /// </summary>
        private static void Raise(EventHandler handler, object sender)
        {
            // The event's delegate is read once into the parameter, so a handler removed between
            // this check and the call cannot turn it null. When nothing is subscribed the field is
            // null and the call is skipped.
            if (handler != null)
            {
                handler(sender, EventArgs.Empty);
            }
        }
    }
}
