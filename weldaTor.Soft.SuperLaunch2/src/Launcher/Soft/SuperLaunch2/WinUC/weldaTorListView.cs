/*
 * Shows one user's tab groups as rows of a details list, and lets the user rename a group or
 * switch whether it is shown by laying a text box or check box over the double-clicked cell. The
 * list answers four shared EventCollection events: one reloads rows from the TabMsg store, one
 * appends a new group, one removes a row and remembers its keys, and one writes all rows back.
 * Every edit, add or delete sets the change flag and raises ListViewIsChage. Saving first drops
 * all stored groups for the user, then deletes the buttons of each removed group, then adds every
 * remaining row.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;

using weldaTor.Soft.SQLServerDAL;
using weldaTor.Soft.Model;
using weldaTor.Soft.Utility;
namespace Launcher.Soft.SuperLaunch2.WinUC
{
    /// <summary>
    /// Row layout: subitem 0 is the name, 1 the visibility text 显示 or 隐藏, 2 the display number, 3
    /// the ID, 4 the tab guid, 5 the stored index and 6 the user guid; the last four columns have
    /// zero width, so they hold keys without being seen.
    /// </summary>
    public class weldaTorListView : ListView
    {
        /// <summary>
        /// Row under the last mouse press, set by SMKMouseDown; the double-click and edit handlers
        /// all read and write this row.
        /// </summary>
        private ListViewItem li;
        private string subItemText;
        private ColumnHeader chTabName;
        private ColumnHeader chIsVisible;
        private ColumnHeader chID;
        private ColumnHeader chTabGuid;
        private ColumnHeader chIndex;
        private ColumnHeader chUserGuid;
        private ColumnHeader chNUM;
        /// <summary>
        /// Set by any edit, add or delete; nothing in this class clears it, only the IsChage setter
        /// can.
        /// </summary>
        private bool _IsChage;
        private System.ComponentModel.IContainer components = null;

        #region 字段
        /// <summary>
        /// Last mouse-press position in client coordinates; SMKDoubleClick uses X to find which
        /// column was hit.
        /// </summary>
        private int X = 0, Y = 0;
        /// <summary>
        /// Column of the cell being edited; the key and focus handlers write back to this subitem
        /// of li.
        /// </summary>
        private int subItemSelected = 0;
        private TextBox editBox = new TextBox();
        private ComboBox cmbBox = new ComboBox();
        private CheckBox ckBox = new CheckBox();
        /// <summary>
        /// Keys of rows removed so far; the save handler deletes the buttons of each of them.
        /// </summary>
        private IList<TabMsgInfo> ilistDel = new List<TabMsgInfo>();
        //提示信息初始化
        ToolTip toolTip1 = new ToolTip();
        #endregion

        #region 构造函数
        public weldaTorListView()
        {
            // Failures are shown and logged instead of thrown, so constructing the list never
            // throws to its host.
            try
            {
                InitializeComponent();
                //订阅事件
                EventCollection.OnAddListViewItem += new EventHandler(EventCollection_OnAddListViewItem);
                EventCollection.OnListViewDelItem += new EventHandler(EventCollection_OnListViewDelItem);
                EventCollection.OnListViewNewItem += new EventHandler(EventCollection_OnListViewNewItem);
                EventCollection.OnSaveListViewItem += new EventHandler(EventCollection_OnSaveListViewItem);
            }
            catch (Exception ex)
            {
                ErrorManage.ShowMsg(ex.Message);
                ErrorManage.ExpLogWrite(ex.ToString(), System.Diagnostics.EventLogEntryType.Error);
            }
        }
        #endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            if (disposing)
            {
                //取消订阅: a closed settings dialog's list must not act on a later one's events
                EventCollection.OnAddListViewItem -= new EventHandler(EventCollection_OnAddListViewItem);
                // A new delegate for the same method and instance compares equal, so each -=
                // removes the handler added in the constructor.
                EventCollection.OnListViewDelItem -= new EventHandler(EventCollection_OnListViewDelItem);
                EventCollection.OnListViewNewItem -= new EventHandler(EventCollection_OnListViewNewItem);
                EventCollection.OnSaveListViewItem -= new EventHandler(EventCollection_OnSaveListViewItem);
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The column order added here fixes the subitem indexes used by every other method; the
        /// edit boxes are child controls kept hidden until a double click places them over a cell.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.chTabName = new ColumnHeader();
            this.chIsVisible = new ColumnHeader();
            this.chID = new ColumnHeader();
            this.chTabGuid = new ColumnHeader();
            this.chIndex = new ColumnHeader();
            this.chUserGuid = new ColumnHeader();
            this.chNUM = new ColumnHeader();
            this.Columns.AddRange(new ColumnHeader[] {
                this.chTabName,
                this.chIsVisible,
                this.chNUM,
                this.chID,
                this.chTabGuid,
                this.chIndex,
                this.chUserGuid});
            this.FullRowSelect = true;
            this.View = System.Windows.Forms.View.Details;
            this.MouseDown += new MouseEventHandler(this.SMKMouseDown);
            this.DoubleClick += new EventHandler(this.SMKDoubleClick);
            this.GridLines = true;
            this.Size = new System.Drawing.Size(198, 128);
            // 
            // chTabName
            // 
            this.chTabName.Text = "名称";
            this.chTabName.Width = 77;
            this.chTabName.TextAlign = HorizontalAlignment.Center;
            // 
            // chIsVisible
            // 
            this.chIsVisible.Text = "是否显示";
            this.chIsVisible.Width = 60;
            this.chIsVisible.TextAlign = HorizontalAlignment.Center;
            // 
            // chNUM
            // 
            this.chNUM.Text = "序号";
            this.chNUM.Width = 40;
            this.chNUM.TextAlign = HorizontalAlignment.Center;
            // 
            // chID
            // 
            this.chID.Text = "chID";
            this.chID.Width = 0;
            // 
            // chTabGuid
            // 
            this.chTabGuid.Text = "chTabGuid";
            this.chTabGuid.Width = 0;
            // 
            // chIndex
            // 
            this.chIndex.Text = "chIndex";
            this.chIndex.Width = 0;
            // 
            // chUserGuid
            // 
            this.chUserGuid.Text = "chUserGuid";
            this.chUserGuid.Width = 0;
            // 
            // editBox
            // 
            this.editBox.Size = new System.Drawing.Size(0, 0);
            this.editBox.ImeMode = ImeMode.On;
            this.editBox.Location = new System.Drawing.Point(0, 0);
            this.Controls.AddRange(new Control[] { this.editBox });
            this.editBox.KeyPress += new KeyPressEventHandler(this.EditKeyPress);
            this.editBox.LostFocus += new EventHandler(this.EditFocusOver);
            this.editBox.BackColor = Color.LightYellow;
            this.editBox.BorderStyle = BorderStyle.Fixed3D;
            this.editBox.Hide();
            // 
            // ckBox
            // 
            this.ckBox.Size = new System.Drawing.Size(0, 0);
            this.ckBox.Location = new System.Drawing.Point(0, 0);
            this.Controls.AddRange(new Control[] { this.ckBox });
            this.ckBox.KeyPress += new KeyPressEventHandler(this.CkEditOver);
            this.ckBox.LostFocus += new EventHandler(this.CkFocusOver);
            this.ckBox.BackColor = Color.LightYellow;
            this.ckBox.Hide();
        }

        #region 列表是否改变
        public bool IsChage
        {
            get
            {
                return _IsChage;
            }
            set
            {
                _IsChage = value;
            }
        }
        #endregion
        #region 事件处理程序

        //新建一个列表项
        private void EventCollection_OnListViewNewItem(object sender, EventArgs e)
        {
            // sender carries the new group's number; it becomes the stored index, the name suffix
            // and the display number. For example a sender of 3 gives a visible group named 群组3
            // with number 3 and a fresh guid.
            TabMsgInfo info = new TabMsgInfo();
            info.Index = sender.ToString();
            info.IsVisable = "1";
            info.TabGuid = System.Guid.NewGuid().ToString();
            info.TabName = "群组" + sender.ToString();
            info.UserGuid = TabBtnUtility.USERGUID;
            AddItems(info, Convert.ToInt32(sender));
            _IsChage = true;
            EventCollection.ListViewIsChage();
            WinDll.MinWorkingSet();
        }

        //删除选定列表项
        private void EventCollection_OnListViewDelItem(object sender, EventArgs e)
        {
            // sender is the row index; the tab guid and user guid are read from hidden subitems 4
            // and 6 before RemoveAt, since the row's values are gone afterwards.
            int selected = Convert.ToInt32(sender);
            TabMsgInfo tinfo = new TabMsgInfo();
            tinfo.TabGuid = Items[selected].SubItems[4].Text;
            tinfo.UserGuid = Items[selected].SubItems[6].Text;
            ilistDel.Add(tinfo);
            Items.RemoveAt(selected);
            _IsChage = true;
            EventCollection.ListViewIsChage();
            WinDll.MinWorkingSet();
        }

        //保存列表项
        private void EventCollection_OnSaveListViewItem(object sender, EventArgs e)
        {
            ListViewItem item;
            TabMsg bllTm = new TabMsg();
            // All stored groups for the user are dropped and rewritten from the rows below, so the
            // row order alone decides what is saved.
            bllTm.DelAll(TabBtnUtility.USERGUID);
            // Buttons of each removed group are deleted by user guid and tab guid.
            for (int i = 0; i < ilistDel.Count; i++)
            {
                TabMsgInfo delInfo = ilistDel[i];
                ButtonMsg bllBm = new ButtonMsg();
                bllBm.Del(delInfo.UserGuid, delInfo.TabGuid);
            }
            for (int i = 0; i < Items.Count; i++)
            {
                item = Items[i];
                string vi = null;
                // Only the exact text 显示 saves as 1; any other text saves as 0.
                if (item.SubItems[1].Text == "显示")
                {
                    vi = "1";
                }
                else
                {
                    vi = "0";
                }
                // The row position, counted from 0, is saved as the index rather than subitem 5;
                // for example the third row saves index 2.
                bllTm.Add(TabBtnUtility.USERGUID, vi, Convert.ToString(i), item.SubItems[0].Text, item.SubItems[4].Text);
            }
            WinDll.MinWorkingSet();
        }

        //添加列表项
        private void EventCollection_OnAddListViewItem(object sender, EventArgs e)
        {
            TabMsg bllMm = new TabMsg();
            IList<TabMsgInfo> ilistTInfo = bllMm.GetList(TabBtnUtility.USERGUID);
            // A null result leaves the current rows in place; an empty list clears them.
            if (ilistTInfo == null)
            {
                return;
            }
            Items.Clear();
            // Display numbers start at 1 and follow the order the store returns.
            int index = 1;
            foreach (TabMsgInfo info in ilistTInfo)
            {
                AddItems(info, index);
                index = index + 1;
            }
            WinDll.MinWorkingSet();
        }

        //控件内的子程序
        private void AddItems(TabMsgInfo info, int lviNum)
        {
            // TabName, TabGuid and UserGuid must not be null, since ToString is called on each.
            ListViewItem item = Items.Add(info.TabName.ToString());
            string s = "显示";
            // Only 0 maps to 隐藏; any other value, null included, shows as 显示.
            if (info.IsVisable == "0")
            {
                s = "隐藏";
            }
            item.SubItems.Add(s);
            item.SubItems.Add(lviNum.ToString());
            item.SubItems.Add(info.ID);
            item.SubItems.Add(info.TabGuid.ToString());
            item.SubItems.Add(info.Index);
            item.SubItems.Add(info.UserGuid.ToString());
        }

        #endregion

        #region 控件内的编辑等程序

        private void EditKeyPress(object sender, KeyPressEventArgs e)
        {
            // Enter commits the text if it changed; Esc (27) puts the cell's text back into the box
            // before hiding it, so the LostFocus that hiding raises finds nothing to commit.
            if (e.KeyChar == '\r')
            {
                // The cell is written and the change raised only when the text differs, so Enter
                // on an unchanged name leaves the list unmarked.
                if (li.SubItems[subItemSelected].Text != editBox.Text)
                {
                    li.SubItems[subItemSelected].Text = editBox.Text;
                    _IsChage = true;
                    EventCollection.ListViewIsChage();
                }
                // Hiding the focused box makes it lose focus, so EditFocusOver runs next; the cell
                // already matches the box by then, so it only hides it again.
                editBox.Hide();
            }
            if (e.KeyChar == ((char)27))
            {
                editBox.Text = li.SubItems[subItemSelected].Text;
                editBox.Hide();
            }
            WinDll.MinWorkingSet();
        }

        /// <summary>
        /// Clicking elsewhere commits the text the same way Enter does.
        /// </summary>
        private void EditFocusOver(object sender, EventArgs e)
        {
            if (li.SubItems[subItemSelected].Text != editBox.Text)
            {
                li.SubItems[subItemSelected].Text = editBox.Text;
                _IsChage = true;
                EventCollection.ListViewIsChage();
            }
            editBox.Hide();
            WinDll.MinWorkingSet();
        }

        /// <summary>
        /// Enter maps the check state to "显示" or "隐藏"; Esc restores the check state from the cell
        /// and closes the box without changes.
        /// </summary>
        private void CkEditOver(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == '\r')
            {
                if (ckBox.Checked == true)
                {
                    if (li.SubItems[subItemSelected].Text != "显示")
                    {
                        li.SubItems[subItemSelected].Text = "显示";
                        _IsChage = true;
                        EventCollection.ListViewIsChage();
                    }
                }
                else
                {
                    if (li.SubItems[subItemSelected].Text != "隐藏")
                    {
                        li.SubItems[subItemSelected].Text = "隐藏";
                        _IsChage = true;
                        EventCollection.ListViewIsChage();
                    }
                }
                ckBox.Hide();
            }
            if (e.KeyChar == ((char)27))
            {
                ckBox.Checked = li.SubItems[subItemSelected].Text == "显示";
                ckBox.Hide();

            }
            WinDll.MinWorkingSet();
        }

        /// <summary>
        /// Losing focus commits the check state exactly as Enter does in CkEditOver, so a toggle
        /// followed by a click elsewhere is kept.
        /// </summary>
        private void CkFocusOver(object sender, EventArgs e)
        {
            if (ckBox.Checked == true)
            {
                if (li.SubItems[subItemSelected].Text != "显示")
                {
                    li.SubItems[subItemSelected].Text = "显示";
                    _IsChage = true;
                    EventCollection.ListViewIsChage();
                }
            }
            else
            {
                if (li.SubItems[subItemSelected].Text != "隐藏")
                {
                    li.SubItems[subItemSelected].Text = "隐藏";
                    _IsChage = true;
                    EventCollection.ListViewIsChage();
                }
            }
            ckBox.Hide();
            WinDll.MinWorkingSet();
        }

        public void SMKDoubleClick(object sender, EventArgs e)
        {
            // Adds up column widths until the press X lies strictly between a column's left edge
            // iw and right edge iwTg. For example with widths 77, 60, 40 and X = 100, column 0
            // spans 0 to 77 and fails, column 1 spans 77 to 137 and matches, so subItemSelected
            // becomes 1. An X exactly on a border matches no column, and subItemSelected keeps its
            // previous value.
            int Xtg = this.X; int iw = 0;
            int iwTg = Columns[0].Width;
            int i=0;
            for (; i < Columns.Count; i++)
                {
                    if (Xtg > iw && Xtg < iwTg)
                    {
                        subItemSelected = i;
                        break;
                    }
                    iw = iwTg;
                    if (i + 1 < Columns.Count)
                        iwTg += Columns[i + 1].Width;
                }
            // Uses the row found by the preceding SMKMouseDown.
            subItemText = li.SubItems[subItemSelected].Text;
            string colText = Columns[subItemSelected].Text;
            // The editor is chosen by header text, so only the name and visibility columns can be
            // edited; the number column and hidden key columns get none.
            if (colText == "是否显示")
            {
                // The box covers exactly the cell: the matched column's width, the row's height,
                // placed at the column's left edge and the row's top.
                ckBox.Size = new Size(iwTg - iw, li.Bounds.Bottom -
                      li.Bounds.Top);
                ckBox.Location = new Point(iw, li.Bounds.Y);
                ckBox.Show();
                ckBox.Text = subItemText;
                // The check state starts from the cell text, only 显示 counting as checked.
                if (ckBox.Text == "显示")
                {
                    ckBox.Checked = true;
                }
                else
                {
                    ckBox.Checked = false;
                }
                ckBox.Focus();
            }
            if (colText == "名称")
            {
                editBox.Size = new Size(iwTg - iw, li.Bounds.Bottom - li.Bounds.Top);
                editBox.Location = new Point(iw, li.Bounds.Y);
                editBox.Show();
                editBox.Text = subItemText;
                editBox.SelectAll();
                editBox.Focus();
            }
            WinDll.MinWorkingSet();
        }

        public void SMKMouseDown(object sender, MouseEventArgs e)
        {
            // GetItemAt gives null when the press hits no row.
            this.li = GetItemAt(e.X, e.Y);
            this.X = e.X;
            this.Y = e.Y;
            WinDll.MinWorkingSet();
        }

        /// <summary>
        /// Sets the hint title, text and icon each time the pointer enters the list.
        /// </summary>
        protected override void OnMouseEnter(EventArgs e)
        {
            toolTip1.ToolTipTitle = "修改群组提示";
            toolTip1.SetToolTip(this, "选中要修改的群组，鼠标双击！\n即可修改群组名！");
            toolTip1.ToolTipIcon = ToolTipIcon.Info;

            WinDll.MinWorkingSet();
        }
        #endregion
    }
}
