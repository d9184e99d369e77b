/*
 * Builds a tabbed launcher panel in which each tab is a group of square buttons laid out in a
 * grid, and each button holds a file path, name, type code and an icon kept as a Base64 string. On
 * load, the stored user settings set the grid and form size. The stored groups then become tabs,
 * each with a full grid of empty buttons, and the stored button rows are matched to tabs by group
 * GUID and filled in. After that the control reacts to static EventCollection events for dropped
 * files, property edits and button swaps, and to its own menus for renaming and deleting groups.
 * It writes each change back through TabMsg, ButtonMsg and UserCfg. Shared state lives in static
 * TabBtnUtility fields, which are set before the events these handlers read them in.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using DevComponents.DotNetBar;

using weldaTor.Soft.Utility;
using weldaTor.Soft.SQLServerDAL;
using weldaTor.Soft.SuperLaunch2.Properties;
using weldaTor.Soft.Model;

namespace weldaTor.Soft.SuperLaunch2
{
    /// <summary>
    /// Each tab's Name is its load-time position as a string, and its Tag is its group GUID.
    /// Handlers turn SelectedTab.Name back into the first index of newTabItem and newButton, and
    /// use the Tag as the key for stored rows.
    /// </summary>
    public class weldaTorTabControl : UserControl
    {
        private DevComponents.DotNetBar.TabControl tabControl1;
        /// <summary>
        /// Rename panel, opened by the tab menu's Rename item and hidden again on confirm or
        /// cancel.
        /// </summary>
        private DevComponents.DotNetBar.Controls.GroupPanel groupPanel1;
        private ButtonX btnGPVisible;
        private ButtonX btnGPRename;
        private DevComponents.DotNetBar.Controls.TextBoxX txtNewName;
        /// <summary>
        /// Clicking it toggles TabBtnUtility.IsAutoHide.
        /// </summary>
        private DropDownLabel weldaTorLblPin;
        private DropDownLabel weldaTorLblDrop;
        /// <summary>
        /// Right-click menu of the selected tab, holding Rename and Delete.
        /// </summary>
        private ContextMenuStrip cmsTabRigth;
        private ToolStripMenuItem TSM_TabReName;
        private ToolStripMenuItem tsmTabDel;
        private System.Windows.Forms.Label lblMove;
        /// <summary>
        /// Drop-down group menu, emptied and refilled by AddTabItem.
        /// </summary>
        private TabContextMenu weldaTorTabCMS1;

        private IContainer components = null;
        /// <summary>
        /// Holds up to 20 tabs, indexed by their position in the stored group list.
        /// </summary>
        private TabItem[] newTabItem = new TabItem[20];
        /// <summary>
        /// Buttons per tab, indexed [tab, slot], where slot m counts row by row through the grid. A
        /// slot stays null until AddButton or a file drop creates its button, and 999 caps the
        /// slots per tab.
        /// </summary>
        private weldaTorButton[,] newButton = new weldaTorButton[20, 999];
        /// <summary>
        /// Slots per tab: buttons across times lines down. The initializer reads the static values
        /// as they are at construction; BindUserCfg recomputes it from stored settings before
        /// AddButton uses it.
        /// </summary>
        private int count = TabBtnUtility.BUTTONROW * TabBtnUtility.BUTTONSORT;

        /// <summary>
        /// Lets AddTabItem run AddButton through Control.Invoke, with the tab index as its single
        /// argument.
        /// </summary>
        protected delegate void AddButtonDelegate(int i);

        public weldaTorTabControl()
        {
            InitializeComponent();
        }

        private void BindUserCfg()
        { 
            // Reads the stored settings for the current user. When there are none, the static
            // defaults in TabBtnUtility stay and count keeps its initial value.
            UserCfgInfo uc = new UserCfg().GetInfo(TabBtnUtility.USERGUID);
            if (uc != null)
            {
                TabBtnUtility.BUTTONSIZE = Convert.ToInt32(uc.ButtonSize);
                TabBtnUtility.BUTTONROW = Convert.ToInt32(uc.ButtonRow);
                TabBtnUtility.BUTTONSORT = Convert.ToInt32(uc.ButtonSort);
                TabBtnUtility.GROUPNUM = Convert.ToInt32(uc.GroupNum);
                TabBtnUtility.MAINKEY = uc.MainKey;
                TabBtnUtility.MODIFIERKEY = uc.ModifierKey;
                count = TabBtnUtility.BUTTONROW * TabBtnUtility.BUTTONSORT;
            }
            // Each button takes BUTTONSIZE pixels plus a one-pixel gap, matching AddButton's step.
            // For example, 5 across at 40 px gives 5*40+5 = 205, and 4 down gives 4*40+4+25 = 189,
            // with a fixed 25 added to the height.
            TabBtnUtility.FORMWIDTH = (TabBtnUtility.BUTTONROW * TabBtnUtility.BUTTONSIZE )+ TabBtnUtility.BUTTONROW;
            TabBtnUtility.FORMHEIGHT = (TabBtnUtility.BUTTONSORT * TabBtnUtility.BUTTONSIZE) + TabBtnUtility.BUTTONSORT + 25;
            EventCollection.ChangeFormSetSize();
            EventCollection.ReadHotKey();
        }

        /// <summary>
        /// 添加选项卡
        /// </summary>
        private void AddTabItem()
        {
            // tm is reused to register any default groups made in the loop; the group list itself
            // is fetched through a separate TabMsg instance.
            TabMsg tm = new TabMsg();
            //选项的卡片
            #region
            this.weldaTorTabCMS1.Items.Clear();
            // A null list creates no tabs. Otherwise each entry becomes one tab in list order, so
            // position n is both the tab's Name and its index in newTabItem and newButton.
            IList<TabMsgInfo> list = new TabMsg().GetList(TabBtnUtility.USERGUID);
            if (list == null)
            { }
            else
            {
                for (int n = 0; n < list.Count; n++)
                {
                    TabMsgInfo tminfo = list[n];
                    string tabname;
                    string tabguid;
                    // A missing entry registers a default group at this position.
                    if (tminfo == null)
                    {
                        // For example, n = 0 gives the name "群组1". The fresh GUID becomes both the
                        // tab's Tag and the stored key, so later button rows can point at this
                        // group.
                        tabname = "群组" + Convert.ToString(n + 1);
                        //初始化人工添加按键  
                        newTabItem[n] = tabControl1.CreateTab(tabname);
                        newTabItem[n].Name = n.ToString();
                        tabguid = Guid.NewGuid().ToString();
                        newTabItem[n].Tag = tabguid;
                        
                        //在数据库内登记
                        tm.Add(TabBtnUtility.USERGUID, "1", n.ToString(), tabname, tabguid);
                        TabBtnUtility.TABITEMNAME = tabname;
                    }
                    else
                    { 
                        newTabItem[n] = tabControl1.CreateTab(tminfo.TabName);
                        newTabItem[n].Name = n.ToString();
                        newTabItem[n].Tag = tminfo.TabGuid;
                        // Only the exact value "0" hides a tab; any other value, null included,
                        // leaves it visible.
                        newTabItem[n].Visible = tminfo.IsVisable != "0";
                        TabBtnUtility.TABITEMNAME = tminfo.TabName;
                    }
                    // Every tab gets the same handler, which takes the clicked TabItem from
                    // sender.
                    newTabItem[n].MouseUp += new MouseEventHandler(weldaTorTabCtrl_MouseUp);
                    //把当前选项赋值
                    TabBtnUtility.TABINDEX = n.ToString();                   
                    //单个按钮菜单
                    EventCollection.TabItemCMS();                    
                    // 调用画按键方法
                    AddButtonDelegate ad = new AddButtonDelegate(AddButton);
                    // TABINDEX and TABITEMNAME are set before EventCollection.TabItemCMS runs, so
                    // it sees this tab's values. Invoke waits for AddButton to finish, so each
                    // tab's grid exists before the next tab is made.
                    object[] obj = new object[] { n };
                    //执行
                    this.Invoke(ad, obj);
                }
            }
            #endregion
        }
        /// <summary>
        /// 调用事件，刷新选项卡
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void EventCollection_OnTabItemSelectTabs(object sender, EventArgs e)
        {
            try
            {
                // sender carries the tab index, not a control. Convert.ToInt32 turns a boxed
                // number or numeric string into it and a null into 0; anything else throws and is
                // reported by the catch below.
                int iIndex = Convert.ToInt32(sender);
                this.tabControl1.SelectedTabIndex = iIndex;
            }
            catch (Exception ex)
            {
                ErrorManage.ShowMsg(ex.Message);
                ErrorManage.ExpLogWrite(ex.ToString(), System.Diagnostics.EventLogEntryType.Error);
            }
        }
        /// <summary>
        /// 为某个群组添加右键菜单
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void weldaTorTabCtrl_MouseUp(object sender, MouseEventArgs e)
        {
            try
            {
                //显示群组二级菜单
                TabItem tbP = (TabItem)sender;
                // While the rename panel is open, a mouse-up on any tab only raises the panel
                // above the other controls and opens no menu.
                if (!this.groupPanel1.Visible)
                {
                    // The menu opens only for a right click on the tab that is already selected,
                    // so SelectedTab in the menu handlers is the clicked tab.
                    if (e.Button == MouseButtons.Right && tbP.IsSelected)
                    {
                        this.tabControl1.Select();
                        this.cmsTabRigth.Show(this.tabControl1, e.X, e.Y);
                        // The rename panel is placed now, though it shows only if Rename is
                        // picked. Past x = 240 it aligns to the control's right edge with a 10 px
                        // margin: width 413 and panel width 162 give x = 241. Otherwise it starts
                        // at the click's x.
                        if (e.X > 240)
                        {
                            this.groupPanel1.Location = new Point((this.Width - this.groupPanel1.Width - 10), 27);
                        }
                        else
                        {
                            this.groupPanel1.Location = new Point(e.X, 27);
                        }
                    }

                }
                else
                {
                    this.groupPanel1.BringToFront();
                }
            }
            catch (Exception ex)
            {
                ErrorManage.ShowMsg(ex.Message);
                ErrorManage.ExpLogWrite(ex.ToString(), System.Diagnostics.EventLogEntryType.Error);
            }
        }
        /// <summary>
        /// 给Tab选项标签页添加按键 
        /// </summary>
        private void AddButton(int i)
        {
            //画按键
            for (int m = 0; m < count; m++)
            {
                //按行填入数据绑定Button
                newButton[i, m] = new weldaTorButton();
                // Row-by-row placement with a one-pixel gap. With BUTTONSIZE 40 and BUTTONROW 5,
                // slot 7 lands at x = 41*(7%5) = 82 and y = 41*(7/5) = 41, the second button of
                // the second line.
                newButton[i, m].Location = new Point((TabBtnUtility.BUTTONSIZE+1) * (m % TabBtnUtility.BUTTONROW),
                     (TabBtnUtility.BUTTONSIZE + 1) * (m / TabBtnUtility.BUTTONROW));
                // Tab 2, slot 7 gives the name "Button[2,7]". ButtonID is the slot number that
                // stored rows use to find this button again.
                newButton[i, m].Name = "Button[" + i + "," + m.ToString()+"]";
                newButton[i, m].Size = new Size(TabBtnUtility.BUTTONSIZE, TabBtnUtility.BUTTONSIZE);
                newButton[i, m].ButtonID = m.ToString();
                // Needs the tab's Tag to be set first, which AddTabItem does before invoking this.
                // The button keeps the group GUID used whenever its row is written.
                newButton[i, m].TabGuid = this.newTabItem[i].Tag.ToString();
                //添加Button ToopTips
                newButton[i, m].SetToopTips();
                //将Button放入Tab标签页中
                newTabItem[i].AttachedControl.Controls.Add(newButton[i, m]);
            }
        }
        /// <summary>
        /// 显示绑定数据库中的按钮信息的数据
        /// </summary>
        private void BindButtonMsg()
        {
            try
            {
                //执行绑定
                IList<ButtonMsgInfo> list = new ButtonMsg().GetList(TabBtnUtility.USERGUID);
                // Loops over GROUPNUM tabs from the stored settings, so it expects that many
                // entries in newTabItem.
                for (int i = 0; i < TabBtnUtility.GROUPNUM; i++)
                {
                    for (int j = 0; j < list.Count; j++)
                    {
                        if (newTabItem[i].Tag.ToString() == list[j].TabGuid)
                        {
                            // The stored ButtonID is the grid slot: "7" fills newButton[i, 7].
                            int iB = Convert.ToInt32(list[j].ButtonID);
                            newButton[i, iB].FilePath = list[j].FilePath;
                            newButton[i, iB].FileName = list[j].FileName;
                            newButton[i, iB].FileType = list[j].FileType;
                            // A stored Base64 image is decoded. If decoding throws, the icon is
                            // rebuilt from the file type instead, and that rebuilt image is not
                            // written back.
                            if (!string.IsNullOrEmpty(list[j].ImageName))
                            {
                                try
                                {
                                    newButton[i, iB].ImageName = list[j].ImageName;
                                    newButton[i, iB].Image = BitMap2Base64.Base64StringToBitmap(list[j].ImageName);
                                    
                                }
                                catch
                                {
                                    SetButtonImage(newButton[i, iB]);
                                    WinDll.MinWorkingSet();
                                }
                            }
                            else
                            {
                                SetButtonImage(newButton[i, iB]);
                                // With no stored image, one is derived from the file type and
                                // saved through Modify, so the next load finds it and skips this
                                // step.
                                new ButtonMsg().Modify(TabBtnUtility.USERGUID, list[j].TabGuid, list[j].FileName, list[j].FilePath, list[j].ButtonID, list[j].FileType, newButton[i, iB].ImageName);
                            }
                            newButton[i, iB].SetToopTips();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                ErrorManage.ShowMsg(ex.Message);
                ErrorManage.ExpLogWrite(ex.ToString(), System.Diagnostics.EventLogEntryType.Error);
            }
        }
        /// <summary>
        /// 设置按钮的状态
        /// </summary>
        private void SetButtonImage(weldaTorButton btn)
        {
            // Picks a bitmap for the button's FileType code and keeps ImageName in step with it,
            // so the Base64 stored later decodes to the same picture.
            Bitmap bm = null;
            switch (btn.FileType)
            {
                case "0":
                case "1":
                case "2":
                    // Codes "0" to "2" use the large icon of the file itself when
                    // FileProcess.FileIsNull returns true for the path, and the error image
                    // otherwise. The icon is disposed once it has been copied to a bitmap.
                    if (FileProcess.FileIsNull(btn.FilePath))
                    {
                        Icon icon = FileIcon.GetLageIcon(btn.FilePath);
                        bm = icon.ToBitmap();
                        icon.Dispose();
                    }
                    else
                    {
                        bm = Resources.ErrorImg;
                    }
                    break;
                case "3":
                    bm = Resources.NetFolder;
                    break;
                case "4":
                    bm = Resources.NetEXE;
                    break;
                case "5":
                    bm = Resources.HTML;
                    break;
                case "6":
                    bm = Resources.URL;
                    break;
                // An unknown code, or a null one, gives a blank bitmap the size of one button.
                default:
                    bm = new Bitmap(TabBtnUtility.BUTTONSIZE, TabBtnUtility.BUTTONSIZE);
                    break;
            }
            btn.Image = bm;
            btn.ImageName = BitMap2Base64.BitmapToBase64String(bm);
        }

        #region DragDrop 启动文件 对按钮内容添加同步
        /// <summary>
        /// 拖拽文件到按钮  为可视化按请求钮绑定相应字段并与后台执行可视化同步
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void EventCollection_OnDragDropMoreFiles(object sender, EventArgs e)
        { 
            // The handler returns at once. The work item then goes back to the UI thread through
            // Invoke, because DragDropMoreFiles reads and changes controls.
            System.Threading.ThreadPool.QueueUserWorkItem(new System.Threading.WaitCallback(ThreadDragDropMoreFiles));
        }
        /// <summary>
        /// 开启线程，自动添加多个文件
        /// </summary>
        /// <param name="obj"></param>
        private void ThreadDragDropMoreFiles(object obj)
        {
            MethodInvoker mi = new MethodInvoker(DragDropMoreFiles);
            this.Invoke(mi);       
        }
        /// <summary>
        /// 自动添加多个文件
        /// </summary>
        private void DragDropMoreFiles()
        {
            // The selected tab's Name is its array index, and BUTTONID is the slot where the drop
            // began; the files fill consecutive slots from there.
            string indexKey = this.tabControl1.SelectedTab.Name;
            int indexTab = Convert.ToInt32(indexKey);
            int indexBtn = Convert.ToInt32(TabBtnUtility.BUTTONID);
            // Rejects the whole drop when the files do not fit between the start slot and the last
            // slot. With 20 slots and a start at 17, three files fill slots 17 to 19, while four
            // are refused and nothing is added.
            if (TabBtnUtility.FilePathDrop.Length > ((TabBtnUtility.BUTTONROW * TabBtnUtility.BUTTONSORT - indexBtn)))
            {
                // FormTopMost(false) and FormTopMost(true) bracket each message box, here and in
                // the other handlers.
                EventCollection.FormTopMost(false);
                ErrorManage.ShowMsg("您选择的文件数目,\n已经超过当前群组所能容纳的按钮个数!\n您可以在参数中设置参数,\n确保您选中的文件能全部添加!");
                EventCollection.FormTopMost(true);
            }
            else
            {
                for (int index = 0; index < TabBtnUtility.FilePathDrop.Length; index++)
                {
                    int _indexBtn = indexBtn + index;
                    // Each slot takes one of three paths. A button with a path asks before
                    // replacing and then updates its row. A button without a path is filled and
                    // gets a new row. A null slot gets a new button first.
                    if (newButton[indexTab, _indexBtn] != null )
                    {
                        if( newButton[indexTab, _indexBtn].FilePath != null)
                        { 
                         EventCollection.FormTopMost(false);
                         // If the user declines, the button and its row stay as they were and the
                         // loop moves on to the next file.
                         if (ErrorManage.ShowMsgRetun("群组：“" + this.tabControl1.SelectedTab.Text + "” 已存在" + newButton[indexTab, _indexBtn].ButtonID + "按钮信息，\n请确认是否替换"))
                         {
                             SetButtonMsg(TabBtnUtility.FilePathDrop[index], newButton[indexTab, _indexBtn]);
                             new ButtonMsg().Modify(TabBtnUtility.USERGUID, this.tabControl1.SelectedTab.Tag.ToString(),
                                             newButton[indexTab, _indexBtn].FileName, newButton[indexTab, indexBtn + index].FilePath, newButton[indexTab, _indexBtn].ButtonID, StringUtility.FileType,newButton[indexTab, _indexBtn].ImageName);
                         }
                       EventCollection.FormTopMost(true);
                      }
                        else
                        {
                            SetButtonMsg(TabBtnUtility.FilePathDrop[index], newButton[indexTab, _indexBtn]);
                            new ButtonMsg().Add(TabBtnUtility.USERGUID, newButton[indexTab, _indexBtn].FileName, newButton[indexTab, _indexBtn].FilePath, newButton[indexTab, _indexBtn].ButtonID, this.tabControl1.SelectedTab.Tag.ToString(), StringUtility.FileType,newButton[indexTab, _indexBtn].ImageName);
                       }
                    }
                    else
                    {
                        // A slot without a button gets one, so the file can be set and stored.
                        newButton[indexTab, _indexBtn] = new weldaTorButton();
                        newButton[indexTab, _indexBtn].ButtonID = _indexBtn.ToString();
                        SetButtonMsg(TabBtnUtility.FilePathDrop[index], newButton[indexTab, _indexBtn]);
                        new ButtonMsg().Add(TabBtnUtility.USERGUID, newButton[indexTab, _indexBtn].FileName, newButton[indexTab, _indexBtn].FilePath, newButton[indexTab, _indexBtn].ButtonID, this.tabControl1.SelectedTab.Tag.ToString(), StringUtility.FileType,newButton[indexTab, _indexBtn].ImageName);
                   }
                    // Tool tips are refreshed for every slot handled, whether it changed or not.
                    newButton[indexTab, _indexBtn].SetToopTips();
                }
            }     
        }
        /// <summary>
        /// 赋予某个按钮初始状态
        /// </summary>
        /// <param name="fileDropPath"></param>
        /// <param name="gb"></param>
        private void SetButtonMsg(string fileDropPath, weldaTorButton gb)
        {
            // A shortcut is resolved to its target path, so the button stores and shows the target
            // rather than the shortcut file.
            if (StringUtility.IsShortCut(fileDropPath))
            {
                ShellShortcut ssc = new ShellShortcut(fileDropPath);
                gb.FilePath = ssc.Path;
            }
            else
            {
                gb.FilePath = fileDropPath;
            }
            // The icon comes from the resolved path, and the same bitmap is kept as Base64, so a
            // reload shows the same picture.
            Bitmap bm = FileIcon.GetLageIcon(gb.FilePath).ToBitmap();
            gb.Image = bm;
            gb.FileName = StringUtility.GetFileName(gb.FilePath);
            // GetFileName sets the shared FILETYPE field and StringUtility.FileType alike.
            gb.FileType = TabBtnUtility.FILETYPE;
            gb.ImageName = BitMap2Base64.BitmapToBase64String(bm);
            
        }

        #endregion

        #region 个性化按钮功能

        /// <summary>
        /// 按键复制按键选项
        /// </summary>
        private void EventCollection_OnButtonCopy(object sender, EventArgs e)
        {
             // Only records the selected tab's GUID in TABGUID, which OnButtonProperty later
             // copies into BUTTONINFO.
             TabBtnUtility.TABGUID = tabControl1.SelectedTab.Tag.ToString();
          }

        /// <summary>
        /// 按钮交换触发的事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void EventCollection_OnButtonChange(object sender, EventArgs e)
        {
            // First step of a swap. It records the source tab index in TABINDEX and marks the
            // source button with the Office2003 style; OnTabChangeButton reads that index later
            // and restores the style.
            TabBtnUtility.TABINDEX = tabControl1.SelectedTab.Name;

            //快障获取被交换的控件的信息
            int indexTabBegin = Convert.ToInt32(TabBtnUtility.TABINDEX);
            int indexButtonBegin = Convert.ToInt32(TabBtnUtility.BUTTONID);
            newButton[indexTabBegin, indexButtonBegin].Style = DevComponents.DotNetBar.eDotNetBarStyle.Office2003;

        }

        /// <summary>
        /// 对不同选项卡的按键 进行交换
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void EventCollection_OnTabChangeButton(object sender, EventArgs e)
        {
            try
            {
                //此时已经改变为第二个控件的值

                //既该控件为交换参考控件
                int indexTabBegin = Convert.ToInt32(TabBtnUtility.TABINDEX);
                // iButtonList[0] holds the data of the first button picked and [1] that of the
                // second. The begin tab comes from TABINDEX, stored at the first step, and the end
                // tab from the tab selected now, so the two buttons can lie in different groups.
                int indexButtonBegin = Convert.ToInt32(TabBtnUtility.iButtonList[0].ButtonID);

                //既该控件为本次交换的目标目标值
                int indexTabEnd = Convert.ToInt32(this.tabControl1.SelectedTab.Name);
                int indexButtonEnd = Convert.ToInt32(TabBtnUtility.iButtonList[1].ButtonID);

                //第二次执行交换时 indexTabBegin =1 , indexButtonBegin 代表 Button[1,x] 
                //   indexTabEnd  代表 第一次执行交换时产生控件Tab的索引  indexButtonEnd = Button[1,x] 其实为 Button[0,x]

                //先进行信息替换
                //开始度号的控件
                newButton[indexTabBegin, indexButtonBegin].FilePath = TabBtnUtility.iButtonList[1].FilePath;
                newButton[indexTabBegin, indexButtonBegin].FileName = TabBtnUtility.iButtonList[1].FileName;
                newButton[indexTabBegin, indexButtonBegin].FileType = TabBtnUtility.iButtonList[1].FileType;
                if(newButton[indexTabBegin, indexButtonBegin].FilePath != null)
                { 
                  SetButtonImage(newButton[indexTabBegin, indexButtonBegin]);
                }
                else
                { 
                  newButton[indexTabBegin, indexButtonBegin].Image = null;
                }
                //结束度标的控件
                newButton[indexTabEnd, indexButtonEnd].FilePath = TabBtnUtility.iButtonList[0].FilePath;
                newButton[indexTabEnd, indexButtonEnd].FileName = TabBtnUtility.iButtonList[0].FileName;
                newButton[indexTabEnd, indexButtonEnd].FileType = TabBtnUtility.iButtonList[0].FileType;
                if(newButton[indexTabEnd, indexButtonEnd].FilePath != null)
                { 
                 SetButtonImage(newButton[indexTabEnd, indexButtonEnd]);
                }
                else
                { 
                  newButton[indexTabEnd, indexButtonEnd].Image = null;
                }

                //同步修改数据库
                new ButtonMsg().Del(TabBtnUtility.USERGUID, newButton[indexTabBegin, indexButtonBegin].TabGuid,indexButtonBegin.ToString());
                new ButtonMsg().Del(TabBtnUtility.USERGUID, newButton[indexTabEnd, indexButtonEnd].TabGuid, indexButtonEnd.ToString());
                if(newButton[indexTabBegin, indexButtonBegin].FilePath != null)
                { 
                    new ButtonMsg().Add(TabBtnUtility.USERGUID, newButton[indexTabBegin, indexButtonBegin].FileName, newButton[indexTabBegin, indexButtonBegin].FilePath, indexButtonBegin.ToString(), newButton[indexTabBegin, indexButtonBegin].TabGuid, newButton[indexTabBegin, indexButtonBegin].FileType,newButton[indexTabBegin, indexButtonBegin].ImageName);
                }
                if(newButton[indexTabEnd, indexButtonEnd].FilePath != null)
                { 
                    new ButtonMsg().Add(TabBtnUtility.USERGUID, newButton[indexTabEnd, indexButtonEnd].FileName, newButton[indexTabEnd, indexButtonEnd].FilePath, indexButtonEnd.ToString(), newButton[indexTabEnd, indexButtonEnd].TabGuid, newButton[indexTabEnd, indexButtonEnd].FileType,newButton[indexTabEnd, indexButtonEnd].ImageName);
                }

                //将开始的控件还原旧色
                newButton[indexTabBegin, indexButtonBegin].Style = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
                newButton[indexTabBegin, indexButtonBegin].SetToopTips();

                //从零时变量获取结束的控件索引并根据索引值进行渲染
                newButton[indexTabEnd, indexButtonEnd].Style = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
                newButton[indexTabEnd, indexButtonEnd].SetToopTips();

                //把交换标识上的状态改为 解就交换状态
                TabBtnUtility.ISCOPYCHANGE = 0;
                WinDll.MinWorkingSet();
            }
            catch (Exception ex)
            {
                ErrorManage.ShowMsg(ex.Message);
                ErrorManage.ExpLogWrite(ex.ToString(), System.Diagnostics.EventLogEntryType.Error);
            }
        }

        /// <summary>
        /// 根据变量值，设置当前的按键属性
        /// </summary>
        private void EventCollection_OnButtonProperty(object sender, EventArgs e)
        {
            try
            {
                // Gathers the separate static fields for the current button into the one
                // BUTTONINFO object and records the selected tab's text and index, so
                // OnTabItemReButton can find the button again.
                TabBtnUtility.BUTTONINFO.ButtonID = TabBtnUtility.BUTTONID;
                TabBtnUtility.BUTTONINFO.FileName = TabBtnUtility.FILENAME;
                TabBtnUtility.BUTTONINFO.FilePath = TabBtnUtility.FILEPATH;
                TabBtnUtility.BUTTONINFO.FileType = TabBtnUtility.FILETYPE;
                TabBtnUtility.BUTTONINFO.TabGuid = TabBtnUtility.TABGUID;
                TabBtnUtility.BUTTONINFO.ImageName = TabBtnUtility.IMAGENAME;
                TabBtnUtility.TABITEMNAME = this.tabControl1.SelectedTab.Text;
                TabBtnUtility.TABINDEX = this.tabControl1.SelectedTab.Name;
            }
            catch (Exception ex)
            {
                ErrorManage.ShowMsg(ex.Message);
                ErrorManage.ExpLogWrite(ex.ToString(), System.Diagnostics.EventLogEntryType.Error);
            }
        }


        private void EventCollection_OnTabItemReButton(object sender, EventArgs e)
        {
            // Writes BUTTONINFO back to the button at slot ButtonID on tab TABINDEX. The image is
            // decoded from ImageName, so ImageName has to hold a Base64 bitmap.
            ButtonMsgInfo bmi = TabBtnUtility.BUTTONINFO;
            weldaTorButton gb = newButton[Convert.ToInt32(TabBtnUtility.TABINDEX), Convert.ToInt32(bmi.ButtonID)];
            gb.FileName = bmi.FileName;
            gb.FilePath = bmi.FilePath;
            gb.FileType = bmi.FileType;
            gb.ImageName = bmi.ImageName;
            gb.Image = BitMap2Base64.Base64StringToBitmap(bmi.ImageName);
            gb.SetToopTips();
        }
        #endregion

        /// <summary>
        /// 删除当前选项卡
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void tsmTabDel_Click(object sender, EventArgs e)
        {
            try
            {
                // At least one group is kept: with a single tab, only a notice is shown.
                if (this.tabControl1.Tabs.Count > 1)
                {
                    EventCollection.FormTopMost(false);
                    if (ErrorManage.ShowMsgRetun("请您确认是否删除该群组,\n您将删除在该群组中的所有信息!"))
                    {
                        // The group row and all its button rows are deleted by GUID before the tab
                        // is removed, because the GUID is read from SelectedTab.
                        new TabMsg().Del(TabBtnUtility.USERGUID, this.tabControl1.SelectedTab.Tag.ToString());
                        new ButtonMsg().Del(TabBtnUtility.USERGUID, this.tabControl1.SelectedTab.Tag.ToString());
                        this.tabControl1.Tabs.Remove(this.tabControl1.SelectedTab);
                        // The group count saved is the number of tabs left, so the next load's
                        // BindButtonMsg loops over that many tabs.
                        new UserCfg().Modify(TabBtnUtility.USERGUID, TabBtnUtility.BUTTONROW.ToString(), TabBtnUtility.BUTTONSORT.ToString(), this.tabControl1.Tabs.Count.ToString(), TabBtnUtility.MAINKEY, TabBtnUtility.MODIFIERKEY);
                        ErrorManage.ShowMsg("删除成功!");

                    }
                    EventCollection.FormTopMost(true);
                }
                else
                {
                    ErrorManage.ShowMsg("请至少保留一个分组!");
                }
                WinDll.MinWorkingSet();
            }
            catch (Exception ex)
            {
                ErrorManage.ShowMsg(ex.Message);
                ErrorManage.ExpLogWrite(ex.ToString(), System.Diagnostics.EventLogEntryType.Error);
            }
        }
        /// <summary>
        /// 触发事件
        /// </summary>
        private void weldaTorLblPin_Click(object sender, EventArgs e)
        {
            try
            {
                //触发自动隐藏
                if (TabBtnUtility.IsAutoHide)
                {
                    TabBtnUtility.IsAutoHide = false;
                }
                else
                {
                    TabBtnUtility.IsAutoHide = true;
                }
                WinDll.MinWorkingSet();
            }
            catch (Exception ex)
            {
                ErrorManage.ShowMsg(ex.Message);
                ErrorManage.ExpLogWrite(ex.ToString(), System.Diagnostics.EventLogEntryType.Error);
            }
        }

        private void weldaTorLblDrop_MouseDown(object sender, MouseEventArgs e)
        {
            try
            {
                //启动菜单
                if (e.Button == MouseButtons.Left)
                {
                    // Opens the group menu just below the move handle: y = lblMove.Height puts it
                    // under the handle, and x takes the click's offset.
                    this.weldaTorTabCMS1.Show(this.lblMove, e.X, this.lblMove.Height);
                }
            }
            catch (Exception ex)
            {
                ErrorManage.ShowMsg(ex.Message);
                ErrorManage.ExpLogWrite(ex.ToString(), System.Diagnostics.EventLogEntryType.Error);
            }
        }
        /// <summary>
        /// 显示自定义编辑框
        /// </summary>
        private void TSM_TabReName_Click(object sender, EventArgs e)
        {
            try
            {
                this.groupPanel1.Visible = true;
                this.groupPanel1.BringToFront();
                // Fills the box with the current name; the panel's position was already set by the
                // tab's mouse-up handler.
                this.groupPanel1.Text = "请输“" + this.tabControl1.SelectedTab.Text + "”名称";
                this.txtNewName.Text = this.tabControl1.SelectedTab.Text;
                WinDll.MinWorkingSet();
            }
            catch (Exception ex)
            {
                ErrorManage.ShowMsg(ex.Message);
                ErrorManage.ExpLogWrite(ex.ToString(), System.Diagnostics.EventLogEntryType.Error);
            }
        }

        /// <summary>
        /// 隐藏编辑框
        /// </summary>
        private void btnGPVisible_Click(object sender, EventArgs e)
        {
            try
            {
                this.groupPanel1.Visible = false;
            }
            catch (Exception ex)
            {
                ErrorManage.ShowMsg(ex.Message);
                ErrorManage.ExpLogWrite(ex.ToString(), System.Diagnostics.EventLogEntryType.Error);
            }
        }
        /// <summary>
        /// 编辑框 修改群
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnGPRename_Click(object sender, EventArgs e)
        {
            try
            {
                this.groupPanel1.Visible = false;
                // Renames the tab and saves it under the same GUID and index. An all-blank entry
                // becomes an empty name.
                this.tabControl1.SelectedTab.Text = this.txtNewName.Text.Trim();
                new TabMsg().Modify(TabBtnUtility.USERGUID, "1", this.tabControl1.SelectedTab.Name, this.txtNewName.Text.Trim(), this.tabControl1.SelectedTab.Tag.ToString());
            }
            catch (Exception ex)
            {
                ErrorManage.ShowMsg(ex.Message);
                ErrorManage.ExpLogWrite(ex.ToString(), System.Diagnostics.EventLogEntryType.Error);
            }
        }

        /// <summary>
        /// 移动窗口
        /// </summary>
        private void lblMove_MouseDown(object sender, MouseEventArgs e)
        {
            try
            {
                // Passes the parent form's handle, so the call acts on the hosting form rather
                // than on this control.
                WinDll.FormMove(this.ParentForm.Handle);
                WinDll.MinWorkingSet();
            }
            catch (Exception ex)
            {
                ErrorManage.ShowMsg(ex.Message);
                ErrorManage.ExpLogWrite(ex.ToString(), System.Diagnostics.EventLogEntryType.Error);
            }
        }

        private void txtNewName_KeyUp(object sender, KeyEventArgs e)
        {
            // Enter confirms and Escape cancels, by calling the same handlers as the panel's two
            // buttons.
            if (e.KeyCode == Keys.Enter)
            {
                this.btnGPRename_Click(sender, e);
            }
            if (e.KeyCode == Keys.Escape)
            {
                this.btnGPVisible_Click(sender, e);
            }
        }

        private void weldaTorTabControl_Load(object sender, EventArgs e)
        {
            try
            {
                //UI加载: the stored configuration is read first, so the grid and the form size
                // both come from it.
                BindUserCfg();
                // AddTabItem has to run before BindButtonMsg, which fills the buttons that
                // AddButton made. Subscribing comes last, on a pool thread, so events raised
                // before then reach no handler here.
                AddTabItem();
                BindButtonMsg();
                //添加
                System.Threading.ThreadPool.QueueUserWorkItem(new System.Threading.WaitCallback(ThreadEventCollection));
            }
            catch (Exception ex)
            {
                ErrorManage.ShowMsg(ex.Message);
                ErrorManage.ExpLogWrite(ex.ToString(), System.Diagnostics.EventLogEntryType.Error);
            }
        }

        /// <summary>
        /// Runs BindUserCfg on the UI thread from a pool thread and waits until it finishes.
        /// </summary>
        private void ThreadBindUserCfg(object obj)
        {
            try
            {
                System.Windows.Forms.MethodInvoker myBindUserCfg = new System.Windows.Forms.MethodInvoker(BindUserCfg);
                this.Invoke(myBindUserCfg);
            }
            catch (Exception ex)
            {
                ErrorManage.ShowMsg(ex.Message);
                ErrorManage.ExpLogWrite(ex.ToString(), System.Diagnostics.EventLogEntryType.Error);
            }
        }

        /// <summary>
        /// Builds the tabs and then binds the buttons, each on the UI thread. If the exception
        /// message equals the given GDI+ error text, only the button binding runs again.
        /// </summary>
        private void ThreadAddTabItem(object obj)
        {
            try
            {
                MethodInvoker myAddTabItem = new MethodInvoker(AddTabItem);
                this.Invoke(myAddTabItem);
                MethodInvoker myBindButtonMsg = new MethodInvoker(BindButtonMsg);
                this.Invoke(myBindButtonMsg);
            }
            catch (Exception ex)
            {
                if (ex.Message == "GDI+ 中发生一般性错误。")
                {
                    MethodInvoker myBindButtonMsg = new MethodInvoker(BindButtonMsg);
                    this.Invoke(myBindButtonMsg);
                }
                else
                {
                    ErrorManage.ShowMsg(ex.Message);
                    ErrorManage.ExpLogWrite(ex.ToString(), System.Diagnostics.EventLogEntryType.Error);
                }
            }
        }

        /// <summary>
        /// Subscribes to the seven shared events, and Dispose removes the same seven. That removal
        /// works because delegates to the same method on the same instance compare equal.
        /// </summary>
        private void ThreadEventCollection(object obj)
        {
            try
            {
                EventCollection.OnDragDropMoreFiles += new EventHandler(EventCollection_OnDragDropMoreFiles);
                EventCollection.OnButtonCopy += new EventHandler(EventCollection_OnButtonCopy);
                EventCollection.OnButtonChange += new EventHandler(EventCollection_OnButtonChange);
                EventCollection.OnTabChangeButton += new EventHandler(EventCollection_OnTabChangeButton);
                EventCollection.OnButtonProperty += new EventHandler(EventCollection_OnButtonProperty);
                EventCollection.OnTabItemReButton += new EventHandler(EventCollection_OnTabItemReButton);
                EventCollection.OnTabItemSelectTabs  += new EventHandler(EventCollection_OnTabItemSelectTabs);
            }
            catch (Exception ex)
            {
                ErrorManage.ShowMsg(ex.Message);
                ErrorManage.ExpLogWrite(ex.ToString(), System.Diagnostics.EventLogEntryType.Error);
            }
        }

        /// <summary>
        /// Disposes the designer components and leaves the shared events.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            if (disposing)
            {
                // A rebuilt panel replaces this one; the shared events must reach only the new one.
                EventCollection.OnDragDropMoreFiles -= new EventHandler(EventCollection_OnDragDropMoreFiles);
                EventCollection.OnButtonCopy -= new EventHandler(EventCollection_OnButtonCopy);
                EventCollection.OnButtonChange -= new EventHandler(EventCollection_OnButtonChange);
                EventCollection.OnTabChangeButton -= new EventHandler(EventCollection_OnTabChangeButton);
                EventCollection.OnButtonProperty -= new EventHandler(EventCollection_OnButtonProperty);
                EventCollection.OnTabItemReButton -= new EventHandler(EventCollection_OnTabItemReButton);
                EventCollection.OnTabItemSelectTabs -= new EventHandler(EventCollection_OnTabItemSelectTabs);
                // The group menu was created without the components container, so it is disposed
                // here directly, unlike cmsTabRigth.
                weldaTorTabCMS1.Dispose();
            }
            base.Dispose(disposing);
        }

        #region 组件设计器生成的代码

        /// <summary>
        /// Designer layout: the tab control fills the area, the pin, drop and move labels sit
        /// anchored at its top right, and the rename panel starts hidden. Only cmsTabRigth is
        /// registered with components.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.tabControl1 = new DevComponents.DotNetBar.TabControl();
            this.weldaTorLblPin = new DropDownLabel();
            this.weldaTorLblDrop = new DropDownLabel();
            this.lblMove = new System.Windows.Forms.Label();
            this.groupPanel1 = new DevComponents.DotNetBar.Controls.GroupPanel();
            this.btnGPVisible = new DevComponents.DotNetBar.ButtonX();
            this.btnGPRename = new DevComponents.DotNetBar.ButtonX();
            this.txtNewName = new DevComponents.DotNetBar.Controls.TextBoxX();
            this.cmsTabRigth = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.TSM_TabReName = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmTabDel = new System.Windows.Forms.ToolStripMenuItem();
            this.weldaTorTabCMS1 = new TabContextMenu();
            ((System.ComponentModel.ISupportInitialize)(this.tabControl1)).BeginInit();
            this.tabControl1.SuspendLayout();
            this.groupPanel1.SuspendLayout();
            this.cmsTabRigth.SuspendLayout();
            this.SuspendLayout();
            // 
            // tabControl1
            // 
            this.tabControl1.AutoHideSystemBox = false;
            this.tabControl1.BackColor = System.Drawing.SystemColors.ButtonFace;
            this.tabControl1.CanReorderTabs = true;
            this.tabControl1.Controls.Add(this.weldaTorLblPin);
            this.tabControl1.Controls.Add(this.weldaTorLblDrop);
            this.tabControl1.Controls.Add(this.lblMove);
            this.tabControl1.Controls.Add(this.groupPanel1);
            this.tabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControl1.Location = new System.Drawing.Point(0, 0);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedTabFont = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Bold);
            this.tabControl1.SelectedTabIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(413, 219);
            this.tabControl1.Style = DevComponents.DotNetBar.eTabStripStyle.Office2007Dock;
            this.tabControl1.TabIndex = 0;
            this.tabControl1.TabLayoutType = DevComponents.DotNetBar.eTabLayoutType.FixedWithNavigationBox;
            // 
            // weldaTorLblPin
            // 
            this.weldaTorLblPin.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.weldaTorLblPin.DropDown = false;
            this.weldaTorLblPin.Location = new System.Drawing.Point(396, 5);
            this.weldaTorLblPin.Name = "weldaTorLblPin";
            this.weldaTorLblPin.Size = new System.Drawing.Size(12, 12);
            this.weldaTorLblPin.TabIndex = 6;
            this.weldaTorLblPin.Click += new System.EventHandler(this.weldaTorLblPin_Click);
            // 
            // weldaTorLblDrop
            // 
            this.weldaTorLblDrop.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.weldaTorLblDrop.DropDown = true;
            this.weldaTorLblDrop.Location = new System.Drawing.Point(382, 5);
            this.weldaTorLblDrop.Name = "weldaTorLblDrop";
            this.weldaTorLblDrop.Size = new System.Drawing.Size(12, 12);
            this.weldaTorLblDrop.TabIndex = 5;
            this.weldaTorLblDrop.MouseDown += new System.Windows.Forms.MouseEventHandler(this.weldaTorLblDrop_MouseDown);
            // 
            // lblMove
            // 
            this.lblMove.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.lblMove.Cursor = System.Windows.Forms.Cursors.SizeAll;
            this.lblMove.Image = Resources.movebg;
            this.lblMove.Location = new System.Drawing.Point(379, 0);
            this.lblMove.Name = "lblMove";
            this.lblMove.Size = new System.Drawing.Size(33, 24);
            this.lblMove.TabIndex = 7;
            this.lblMove.MouseDown += new System.Windows.Forms.MouseEventHandler(this.lblMove_MouseDown);
            // 
            // groupPanel1
            // 
            this.groupPanel1.CanvasColor = System.Drawing.SystemColors.Control;
            this.groupPanel1.ColorSchemeStyle = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
            this.groupPanel1.Controls.Add(this.btnGPVisible);
            this.groupPanel1.Controls.Add(this.btnGPRename);
            this.groupPanel1.Controls.Add(this.txtNewName);
            this.groupPanel1.Location = new System.Drawing.Point(120, 27);
            this.groupPanel1.Name = "groupPanel1";
            this.groupPanel1.Size = new System.Drawing.Size(162, 79);
            this.groupPanel1.Style.BackColor2SchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground2;
            this.groupPanel1.Style.BackColorGradientAngle = 90;
            this.groupPanel1.Style.BackColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
            this.groupPanel1.Style.BorderBottom = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.groupPanel1.Style.BorderBottomWidth = 1;
            this.groupPanel1.Style.BorderColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
            this.groupPanel1.Style.BorderLeft = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.groupPanel1.Style.BorderLeftWidth = 1;
            this.groupPanel1.Style.BorderRight = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.groupPanel1.Style.BorderRightWidth = 1;
            this.groupPanel1.Style.BorderTop = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.groupPanel1.Style.BorderTopWidth = 1;
            this.groupPanel1.Style.CornerDiameter = 4;
            this.groupPanel1.Style.CornerType = DevComponents.DotNetBar.eCornerType.Rounded;
            this.groupPanel1.Style.TextAlignment = DevComponents.DotNetBar.eStyleTextAlignment.Center;
            this.groupPanel1.Style.TextColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelText;
            this.groupPanel1.Style.TextLineAlignment = DevComponents.DotNetBar.eStyleTextAlignment.Near;
            this.groupPanel1.TabIndex = 1;
            this.groupPanel1.TabStop = true;
            this.groupPanel1.Text = "输入新群组名";
            this.groupPanel1.Visible = false;
            // 
            // btnGPVisible
            // 
            this.btnGPVisible.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnGPVisible.Location = new System.Drawing.Point(102, 29);
            this.btnGPVisible.Name = "btnGPVisible";
            this.btnGPVisible.Size = new System.Drawing.Size(51, 23);
            this.btnGPVisible.TabIndex = 2;
            this.btnGPVisible.Text = "取消";
            this.btnGPVisible.Click += new System.EventHandler(this.btnGPVisible_Click);
            // 
            // btnGPRename
            // 
            this.btnGPRename.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnGPRename.Location = new System.Drawing.Point(47, 29);
            this.btnGPRename.Name = "btnGPRename";
            this.btnGPRename.Size = new System.Drawing.Size(51, 23);
            this.btnGPRename.TabIndex = 1;
            this.btnGPRename.Text = "确定";
            this.btnGPRename.Click += new System.EventHandler(this.btnGPRename_Click);
            // 
            // txtNewName
            // 
            this.txtNewName.Border.Class = "TextBoxBorder";
            this.txtNewName.ImeMode = System.Windows.Forms.ImeMode.On;
            this.txtNewName.Location = new System.Drawing.Point(3, 3);
            this.txtNewName.Name = "txtNewName";
            this.txtNewName.Size = new System.Drawing.Size(150, 21);
            this.txtNewName.TabIndex = 0;
            this.txtNewName.KeyUp += new System.Windows.Forms.KeyEventHandler(this.txtNewName_KeyUp);
            // 
            // cmsTabRigth
            // 
            this.cmsTabRigth.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.TSM_TabReName,
            this.tsmTabDel});
            this.cmsTabRigth.Name = "contextMenuStrip3";
            this.cmsTabRigth.Size = new System.Drawing.Size(128, 48);
            // 
            // TSM_TabReName
            // 
            this.TSM_TabReName.Name = "TSM_TabReName";
            this.TSM_TabReName.Size = new System.Drawing.Size(127, 22);
            this.TSM_TabReName.Text = "重命名(&E)";
            this.TSM_TabReName.Click += new System.EventHandler(this.TSM_TabReName_Click);
            // 
            // tsmTabDel
            // 
            this.tsmTabDel.Name = "tsmTabDel";
            this.tsmTabDel.Size = new System.Drawing.Size(127, 22);
            this.tsmTabDel.Text = "删除(&D)";
            this.tsmTabDel.Click += new System.EventHandler(this.tsmTabDel_Click);
            // 
            // weldaTorTabCMS1
            // 
            this.weldaTorTabCMS1.Name = "weldaTorTabCMS1";
            this.weldaTorTabCMS1.Size = new System.Drawing.Size(61, 4);
            // 
            // weldaTorTabControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tabControl1);
            this.Name = "weldaTorTabControl";
            this.Size = new System.Drawing.Size(413, 219);
            this.Load += new System.EventHandler(this.weldaTorTabControl_Load);
            ((System.ComponentModel.ISupportInitialize)(this.tabControl1)).EndInit();
            this.tabControl1.ResumeLayout(false);
            this.groupPanel1.ResumeLayout(false);
            this.cmsTabRigth.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion
    }
    
}
