/*
 * Keeps a group menu in step with the global event hub. Each OnTabItemCMS notification appends one
 * item built from the current TabBtnUtility.TABITEMNAME and TABINDEX values, so those static
 * values must be set before TabItemCMS is raised. Clicking an item raises TabItemSelectTabs with
 * the index that item stored.
 */
using System;
using System.Windows.Forms;
using weldaTor.Soft.Utility;

namespace weldaTor.Soft.SuperLaunch2
{
    /// <summary>
    /// 群组列表菜单：weldaTorTabControl 每添加一个群组触发一次 EventCollection.TabItemCMS，
    /// 这里按 TabBtnUtility.TABITEMNAME / TABINDEX 添加一项，点击后选中该群组
    /// </summary>
    public class TabContextMenu : ContextMenuStrip
    {
        #region 构造函数
        public TabContextMenu()
            : base()
        {
            InitializeComponent();
            //事件订阅，Dispose 时注销
            EventCollection.OnTabItemCMS += new EventHandler(EventCollection_OnTabItemCMS);
        }
        #endregion

        #region 成员方法
        /// <summary>
        /// 添加一个群组菜单项，群组序号保存在 Tag 中
        /// </summary>
        private void EventCollection_OnTabItemCMS(object sender, EventArgs e)
        {
            try
            {
                ToolStripMenuItem tsmTabItem = new ToolStripMenuItem();
                tsmTabItem.Text = TabBtnUtility.TABITEMNAME;
                // Stored as an int so the click handler's unboxing cast to int succeeds;
                // Convert.ToInt32 throws on text that is not a number, and the catch below reports
                // that.
                tsmTabItem.Tag = Convert.ToInt32(TabBtnUtility.TABINDEX);
                tsmTabItem.Click += new EventHandler(this.tsmTabItem_Click);
                this.Items.Add(tsmTabItem);
            }
            catch (Exception ex)
            {
                ErrorManage.ShowMsg(ex.Message);
                ErrorManage.ExpLogWrite(ex.ToString(), System.Diagnostics.EventLogEntryType.Error);
            }
        }

        /// <summary>
        /// 选中点击的群组
        /// </summary>
        private void tsmTabItem_Click(object sender, EventArgs e)
        {
            try
            {
                EventCollection.TabItemSelectTabs((int)((ToolStripItem)sender).Tag);
            }
            catch (Exception ex)
            {
                ErrorManage.ShowMsg(ex.Message);
                ErrorManage.ExpLogWrite(ex.ToString(), System.Diagnostics.EventLogEntryType.Error);
            }
        }
        #endregion

        /// <summary>
        /// 清理所有正在使用的资源，并注销事件（保存参数后会新建群组控件和菜单）。
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Removing with a new delegate works because delegate equality compares target and
                // method; without this the static event would keep this menu referenced and keep
                // adding items to it after disposal.
                EventCollection.OnTabItemCMS -= new EventHandler(EventCollection_OnTabItemCMS);
            }
            base.Dispose(disposing);
        }

        #region 组件设计器生成的代码
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // TabContextMenu
            // 
            this.Name = "TabContextMenu";
            this.ShowImageMargin = false;
            this.ResumeLayout(false);
        }
        #endregion
    }
}
