/*
 * Opens MainForm on the stored configuration and checks the panel it builds. The helpers use
 * reflection to reach the weldaTorTabControl's private tab control and its group table, and they
 * count the buttons on a tab's page. The default database gives three groups on a 5 by 4 grid.
 * Changing UserCfg and adding Tab and Button rows before the form opens changes the grid, the
 * number of groups and which tab holds which button.
 */
using System.Linq;
using System.Windows.Forms;
using weldaTor.Soft.SuperLaunch2;
using weldaTor.Soft.Utility;
using Xunit;

namespace weldaTor.Tests
{
    /// <summary>
    /// The start: MainForm built on the stored configuration.
    /// </summary>
    public class StartTests
    {
        public StartTests()
        {
            TestDb.Fresh();
        }

        /// <summary>
        /// Single makes the test fail unless the form has exactly one panel.
        /// </summary>
        public static DevComponents.DotNetBar.TabControl Tabs(MainForm form)
        {
            weldaTorTabControl panel = form.Controls.OfType<weldaTorTabControl>().Single();
            return TestUi.Field<DevComponents.DotNetBar.TabControl>(panel, "tabControl1");
        }

        /// <summary>
        /// The panel's own table of groups, indexed like its tabs' Name.
        /// </summary>
        public static DevComponents.DotNetBar.TabItem[] Groups(MainForm form)
        {
            // Slots left null in the private table are dropped before the groups are returned.
            weldaTorTabControl panel = form.Controls.OfType<weldaTorTabControl>().Single();
            return TestUi.Field<DevComponents.DotNetBar.TabItem[]>(panel, "newTabItem").Where(t => t != null).ToArray();
        }

        /// <summary>
        /// Only weldaTorButton children are counted, so other controls on the tab page are ignored.
        /// </summary>
        public static weldaTorButton[] Buttons(DevComponents.DotNetBar.TabItem tab)
        {
            return tab.AttachedControl.Controls.OfType<weldaTorButton>().ToArray();
        }

        [Fact]
        public void Start_DefaultDatabase_OneTabPerGroupAndFullGrid()
        {
            using (MainForm form = new MainForm())
            {
                form.Show();
                Assert.Equal(3, Tabs(form).Tabs.Count);
                Assert.Equal(new[] { "群组1", "群组2", "群组3" }, Groups(form).Select(t => t.Text).ToArray());
                // 5 columns by 4 rows gives 20 buttons on the third group.
                Assert.Equal(20, Buttons(Groups(form)[2]).Length);
                // Each button adds 49 pixels less one. Width is 5×49−1 = 244 and height is
                // 4×49+25−1 = 220.
                Assert.Equal(new System.Drawing.Size(5 * 49 - 1, 4 * 49 + 25 - 1), form.Size);
                Assert.Empty(TestUi.Boxes.Texts);
            }
        }

        [Fact]
        public void Start_ChangedSettings_GridGroupsAndButtonsFromUserCfg()
        {
            // The grid becomes 6 by 5. Button 25 goes to an existing tab's guid and button 1 goes
            // to the new fourth group g4 at Index 3.
            TestDb.Query("UPDATE UserCfg SET ButtonRow=6, ButtonSort=5, GroupNum=4;"
                + " INSERT INTO Tab (UserGuid,TabGuid,TabName,[Index],IsVisable) VALUES ('" + TabBtnUtility.USERGUID + "','g4','四',3,'1');"
                + " INSERT INTO Button (UserGuid,ButtonID,FileName,FilePath,FileType,TabGuid,ImageName) VALUES"
                + " ('" + TabBtnUtility.USERGUID + "',25,'far','/tmp','2','a41c9a52-0f6e-4d8b-b1b3-2e7c5d90f101',''),"
                + " ('" + TabBtnUtility.USERGUID + "',1,'new','/tmp','2','g4','');");
            using (MainForm form = new MainForm())
            {
                form.Show();
                Assert.Equal(4, Tabs(form).Tabs.Count);
                Assert.Equal(30, Buttons(Groups(form)[0]).Length);
                // A 25th cell exists only in the larger grid, and the stored far button fills it
                // on the first group.
                Assert.Equal("far", Buttons(Groups(form)[0]).Single(b => b.ButtonID == "25").FileName);
                Assert.Equal("new", Buttons(Groups(form)[3]).Single(b => b.ButtonID == "1").FileName);
                // 6×49−1 = 293 wide and 5×49+25−1 = 269 high.
                Assert.Equal(new System.Drawing.Size(6 * 49 - 1, 5 * 49 + 25 - 1), form.Size);
                Assert.Empty(TestUi.Boxes.Texts);
            }
        }
    }
}
