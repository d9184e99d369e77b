/*
 * Calls the data-access classes the way the program does, against a fresh database, and compares
 * their results with raw queries through TestDb.Query. The fresh database already holds a UserCfg
 * row with defaults and three groups, 群组1 to 群组3, which several expected values include. The
 * transaction test enlists several DAL objects in one AccesssTransaction, using them as shared
 * participants. The nested IdentityProbe reads the identity through the same enlistment, so the
 * IDs it reports match the rows kept after commit. The dal extern alias reaches the OleDbCommand
 * type of that aliased assembly, so a command's Parameters collection can be handed to
 * ExecuteScalar.
 */
extern alias dal;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using weldaTor.Soft.AccessDBUtil;
using weldaTor.Soft.Model;
using weldaTor.Soft.SQLServerDAL;
using weldaTor.Soft.Utility;
using Xunit;

namespace weldaTor.Tests
{
    /// <summary>
    /// The data layer, through the DAL classes as the program calls them, on a fresh database.
    /// </summary>
    public class DalTests
    {
        private const string TAB1 = "a41c9a52-0f6e-4d8b-b1b3-2e7c5d90f101";
        private const string TAB2 = "a41c9a52-0f6e-4d8b-b1b3-2e7c5d90f102";
        /// <summary>
        /// The fixed user guid that every row in these tests belongs to.
        /// </summary>
        private static readonly string User = TabBtnUtility.USERGUID;

        public DalTests()
        {
            TestDb.Fresh();
        }

        /// <summary>
        /// Joins a transaction like any DAL object and reads the identity of its connection.
        /// </summary>
        private class IdentityProbe : AccessBase
        {
            /// <summary>
            /// Asks AccessHelper for the current identity of column "ID" on this object's
            /// AccessConnstring. Once the probe is added to a transaction, that identity comes from
            /// the transaction's inserts.
            /// </summary>
            public int CurrentID()
            {
                return AccessHelper.GetCurrentID(AccessConnstring, "ID");
            }
        }

        /// <summary>
        /// Buttons are added, listed, changed and deleted by user, group guid and ButtonID.
        /// </summary>
        [Fact]
        public void ButtonMsg_AddListModifyDelete()
        {
            ButtonMsg bm = new ButtonMsg();
            // With no button rows for the user, GetInfo returns null.
            Assert.Null(bm.GetInfo(User));
            // Argument order: user, file name, path, ButtonID, group guid, file type, image name.
            bm.Add(User, "a", "/tmp/a", "3", TAB1, "0", "img-a");
            bm.Add(User, "b", "/tmp/b", "4", TAB1, "0", "img-b");
            bm.Add(User, "c", "/tmp/c", "3", TAB2, "2", "img-c");
            // ButtonID "3" appears twice because it is unique only within a group.
            Assert.Equal(new[] { "3", "3", "4" }, bm.GetList(User).Select(b => b.ButtonID).OrderBy(x => x).ToArray());

            // Modify picks the row by group and ButtonID, so button 3 in TAB2 ("c") keeps its
            // values.
            bm.Modify(User, TAB1, "a2", "/tmp/a2", "3", "1", "img-a2");
            ButtonMsgInfo changed = bm.GetList(User).Single(b => b.TabGuid == TAB1 && b.ButtonID == "3");
            Assert.Equal("a2", changed.FileName);
            Assert.Equal("/tmp/a2", changed.FilePath);
            Assert.Equal("1", changed.FileType);
            Assert.Equal("img-a2", changed.ImageName);
            Assert.Equal("c", bm.GetList(User).Single(b => b.TabGuid == TAB2).FileName);

            // With a ButtonID, Del removes one button of the group; without one, it removes every
            // button of that group.
            bm.Del(User, TAB1, "4");
            Assert.Equal(2, bm.GetList(User).Count);
            bm.Del(User, TAB1);
            Assert.Equal(TAB2, bm.GetList(User).Single().TabGuid);
        }

        /// <summary>
        /// Groups are added, looked up by index, changed and deleted by guid.
        /// </summary>
        [Fact]
        public void TabMsg_AddListInfoModifyDelete()
        {
            TabMsg tm = new TabMsg();
            tm.Add(User, "1", "10", "ten", "g10");
            tm.Add(User, "0", "5", "five", "g5");
            // GetList orders by index, so "five" (index 5) comes before "ten" (index 10) even
            // though it was added later, after the three defaults at 0 to 2.
            Assert.Equal(new[] { "群组1", "群组2", "群组3", "five", "ten" }, tm.GetList(User).Select(t => t.TabName).ToArray());
            Assert.Equal("g5", tm.GetInfo(User, "5").TabGuid);
            // Looking up an index with no group returns null.
            Assert.Null(tm.GetInfo(User, "6"));

            // Argument order: user, visibility, index, name, guid. The default group at index 1 is
            // renamed and hidden.
            tm.Modify(User, "0", "1", "renamed", TAB2);
            TabMsgInfo info = tm.GetInfo(User, "1");
            Assert.Equal("renamed", info.TabName);
            Assert.Equal("0", info.IsVisable);
            Assert.Equal("ten", tm.GetInfo(User, "10").TabName);

            tm.Del(User, "g5");
            // Five groups less "g5" leaves four.
            Assert.Equal(4, tm.GetList(User).Count);
            tm.DelAll(User);
            Assert.Empty(tm.GetList(User));
        }

        /// <summary>
        /// The default UserCfg row holds 5 rows, 4 columns, size 48, 3 groups, main key 50 and
        /// modifier 1, and the fresh database has one Tab row per group.
        /// </summary>
        [Fact]
        public void UserCfg_DefaultRowAndModify()
        {
            UserCfg uc = new UserCfg();
            UserCfgInfo info = uc.GetInfo(User);
            Assert.Equal(new[] { "5", "4", "48", "3", "50", "1" },
                new[] { info.ButtonRow, info.ButtonSort, info.ButtonSize, info.GroupNum, info.MainKey, info.ModifierKey });
            Assert.Equal("3", new TabMsg().GetList(User).Count.ToString());

            // Modify takes rows, columns, group count, main key and modifier; ButtonSize is not
            // among them and stays 48.
            uc.Modify(User, "8", "6", "4", "112", "2");
            info = uc.GetInfo(User);
            Assert.Equal(new[] { "8", "6", "48", "4", "112", "2" },
                new[] { info.ButtonRow, info.ButtonSort, info.ButtonSize, info.GroupNum, info.MainKey, info.ModifierKey });
        }

        /// <summary>
        /// Builds a category node for the fixed user; parent "0" marks a top-level node.
        /// </summary>
        private static MomoTreeInfo Category(string guid, string name, string parent, bool isChild)
        {
            MomoTreeInfo info = new MomoTreeInfo(guid);
            info.TypeName = name;
            info.ParentGuid = parent;
            info.IsChild = isChild;
            info.UserGuid = User;
            return info;
        }

        /// <summary>
        /// Categories form a tree by ParentGuid, but GetList fills the TreeView below a node only
        /// when that node's IsChild is true.
        /// </summary>
        [Fact]
        public void MomoTree_BuildsNestedNodes()
        {
            MomoTree mt = new MomoTree();
            mt.Add(Category("top", "Top", "0", false));
            mt.Add(Category("other", "Other", "0", false));
            mt.Add(Category("child", "Child", "top", false));
            mt.Add(Category("grand", "Grand", "child", false));
            Assert.Equal(4, mt.GetList(User).Count);

            TreeView tv = new TreeView();
            mt.GetList(User, tv);
            // Only the two top-level categories are roots.
            Assert.Equal(2, tv.Nodes.Count);
            // "top" has a child row but IsChild is still false, so no child nodes are built under
            // it.
            Assert.Empty(tv.Nodes[0].Nodes);

            mt.ModifyIsChild(true, "top");
            mt.ModifyIsChild(true, "child");
            mt.ModifyTypeName("Grandchild", "grand");
            tv = new TreeView();
            mt.GetList(User, tv);
            // With IsChild set on "top" and "child", the tree reaches three levels.
            TreeNode grand = tv.Nodes[0].Nodes[0].Nodes[0];
            Assert.Equal("Grandchild", grand.Text);
            // Each node's Tag holds its category guid.
            Assert.Equal("grand", grand.Tag);
            Assert.Equal("child", tv.Nodes[0].Nodes[0].Tag);
            Assert.True(mt.GetList(User).Single(t => t.TypeGuid == "top").IsChild);

            mt.Del("other");
            // After "other" is deleted, the remaining three come back in the order added.
            Assert.Equal(new[] { "top", "child", "grand" }, mt.GetList(User).Select(t => t.TypeGuid).ToArray());
        }

        /// <summary>
        /// Text with single quotes is stored and read back unchanged by Add and Modify; entries are
        /// found by TypeGuid.
        /// </summary>
        [Fact]
        public void MomeContent_QuoteSurvivesAddAndModify()
        {
            MomeContent mc = new MomeContent();
            Assert.False(mc.IsExist("t1"));
            Assert.Null(mc.GetInfo("t1"));

            MomeContentInfo info = new MomeContentInfo();
            info.MomeGuid = "m1";
            info.TypeGuid = "t1";
            // Three apostrophes make sure quoting holds for more than one quote in a value.
            info.Content = "it's O'Neil's";
            info.RemindDate = "2026-12-13";
            info.RemindTime = "09:30";
            info.IsRemind = true;
            mc.Add(info);
            Assert.True(mc.IsExist("t1"));
            MomeContentInfo read = mc.GetInfo("t1");
            Assert.Equal("it's O'Neil's", read.Content);
            Assert.True(read.IsRemind);
            Assert.Equal("09:30", read.RemindTime);

            // Modify on the same TypeGuid replaces the content and clears the reminder flag.
            info.Content = "'quoted'";
            info.IsRemind = false;
            mc.Modify(info);
            read = mc.GetInfo("t1");
            Assert.Equal("'quoted'", read.Content);
            Assert.False(read.IsRemind);

            mc.Del("t1");
            Assert.False(mc.IsExist("t1"));
        }

        /// <summary>
        /// GetDataTable takes a 1-based page number and a page size. With five groups ordered by
        /// index, page 2 of size 2 is rows 3 and 4, "群组3" and "four".
        /// </summary>
        [Fact]
        public void AccessDBUtil_PagingReturnsOnlyThatPage()
        {
            TabMsg tm = new TabMsg();
            tm.Add(User, "1", "3", "four", "g3");
            tm.Add(User, "1", "4", "five", "g4");
            DataTable page = new weldaTor.Soft.AccessDBUtil.AccessDBUtil().GetDataTable(AccessBase.AccessConnstring,
                "SELECT TabName FROM Tab ORDER BY [Index]", 2, 2);
            Assert.Equal(new[] { "群组3", "four" }, page.Rows.Cast<DataRow>().Select(r => r["TabName"].ToString()).ToArray());
            Assert.Equal("TabName", page.Columns[0].ColumnName);

            // Page 3 of size 2 holds only the fifth row, "five".
            DataTable last = new weldaTor.Soft.AccessDBUtil.AccessDBUtil().GetDataTable(AccessBase.AccessConnstring,
                "SELECT TabName FROM Tab ORDER BY [Index]", 3, 2);
            Assert.Equal("five", last.Rows.Cast<DataRow>().Single()["TabName"]);
        }

        /// <summary>
        /// Without a transaction: the identity of the last insert, one parameter list passed to
        /// two calls, and a command's parameter collection passed to ExecuteScalar.
        /// </summary>
        [Fact]
        public void AccessDBUtil_IdentityAndParametersOnOwnConnections()
        {
            string conn = AccessBase.AccessConnstring;
            AccessBase b = new AccessBase();
            weldaTor.Soft.AccessDBUtil.AccessDBUtil util = new weldaTor.Soft.AccessDBUtil.AccessDBUtil();
            util.ExecuteNonQuery(conn, "INSERT INTO Tab (TabName) VALUES ('x')");
            // Even on separate connections, GetCurrentID returns the ID of the last insert.
            Assert.Equal(TestDb.Query("SELECT ID FROM Tab WHERE TabName='x'"), util.GetCurrentID(conn, "ID").ToString());

            b.param.Add(b.NewOleDbParameter("TabName", "y"));
            util.ExecuteNonQuery(conn, "INSERT INTO Tab (TabName) VALUES (@TabName)", b.param);
            // The same parameter list passed to a second call still binds "y", so the two calls
            // insert two rows.
            util.ExecuteNonQuery(conn, "INSERT INTO Tab (TabName) VALUES (@TabName)", b.param);
            Assert.Equal(TestDb.Query("SELECT MAX(ID) FROM Tab"), util.GetCurrentID(conn, "ID").ToString());

            dal::System.Data.OleDb.OleDbCommand cmd = new dal::System.Data.OleDb.OleDbCommand();
            cmd.Parameters.Add(b.NewOleDbParameter("TabName", "y"));
            // Two rows named "y" exist, and COUNT(*) comes back as a long.
            Assert.Equal(2L, util.ExecuteScalar(conn, "SELECT COUNT(*) FROM Tab WHERE TabName=@TabName", cmd.Parameters));
        }

        /// <summary>
        /// DAL objects added to one transaction share its fate: rollback keeps none of their
        /// inserts, commit keeps all.
        /// </summary>
        [Fact]
        public void AccesssTransaction_RollbackAndCommitAcrossObjects()
        {
            AccesssTransaction rollback = new AccessBase().GetTransaction(AccessBase.AccessConnstring);
            rollback.BeginTransaction();
            ButtonMsg bm = new ButtonMsg();
            TabMsg tm = new TabMsg();
            // The objects are added before they insert, so their inserts run inside the
            // transaction.
            rollback.AddDAL(bm);
            rollback.AddDAL(tm);
            bm.Add(User, "x", "/tmp/x", "1", "gx", "0", "");
            tm.Add(User, "1", "7", "seven", "gx");
            rollback.Rollback();
            // After rollback there are no buttons and only the three default groups.
            Assert.Equal("0|3", TestDb.Query("SELECT (SELECT COUNT(*) FROM Button), (SELECT COUNT(*) FROM Tab)"));

            AccesssTransaction commit = new AccessBase().GetTransaction(AccessBase.AccessConnstring);
            commit.BeginTransaction();
            bm = new ButtonMsg();
            tm = new TabMsg();
            IdentityProbe probe = new IdentityProbe();
            commit.AddDAL(bm);
            commit.AddDAL(tm);
            commit.AddDAL(probe);
            bm.Add(User, "x", "/tmp/x", "1", "gx", "0", "");
            // The identity is read right after each insert, since the next insert replaces it.
            int buttonId = probe.CurrentID();
            tm.Add(User, "1", "7", "seven", "gx");
            int tabId = probe.CurrentID();
            commit.Commit();
            // Commit keeps both inserts, giving one button and four groups.
            Assert.Equal("1|4", TestDb.Query("SELECT (SELECT COUNT(*) FROM Button), (SELECT COUNT(*) FROM Tab)"));
            Assert.Equal(TestDb.Query("SELECT ID FROM Button WHERE FileName='x'"), buttonId.ToString());
            Assert.Equal(TestDb.Query("SELECT ID FROM Tab WHERE TabName='seven'"), tabId.ToString());
        }
    }
}
