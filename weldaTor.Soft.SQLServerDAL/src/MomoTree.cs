/*
 * Keeps a per-user category tree in the Access table MomoTree. Each row points to its parent
 * through ParentGuid, and the text '0' marks a root. GetList(string) returns the user's rows as a
 * flat list in ID order. GetList(string, TreeView) adds the root rows to the given TreeView, then
 * calls GetTreeNode, which queries the children of one node and recurses into each child flagged
 * IsChild. Every query and write clears and refills the inherited param list, and GetTypeList
 * turns any result table into MomoTreeInfo objects.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using weldaTor.Soft.AccessDBUtil;
using weldaTor.Soft.Model;

namespace weldaTor.Soft.SQLServerDAL
{
    /// <summary>
    /// 分类信息表
    /// </summary>
    public class MomoTree : AccessBase
    {
        /// <summary>
        /// 查询
        /// </summary>
        private const string SELECT_TYPE =
            "select * from MomoTree where UserGuid=@UserGuid order by ID";
        /// <summary>
        /// Roots are the rows whose ParentGuid is the literal '0'. UserGuid is the only parameter.
        /// </summary>
        private const string SELECT_PARENT =
            "select * from MomoTree where ParentGuid='0' and UserGuid=@UserGuid order by ID";
        /// <summary>
        /// Parameters bind by position: UserGuid first, then ParentGuid, which matches the Add
        /// order in GetTreeNode.
        /// </summary>
        private const string SELECT_ISCHILD =
            "select * from MomoTree where UserGuid=@UserGuid and ParentGuid=@ParentGuid order by ID";

        #region 获取分类实体集合

        /// <summary>
        /// 获取分类实体集合
        /// </summary>
        /// <param name="userGuid"></param>
        /// <returns></returns>
        public IList<MomoTreeInfo> GetList(string userGuid)
        {
            param.Clear();
            param.Add(NewOleDbParameter("UserGuid", userGuid));

            DataTable dt = AccessHelper.GetDataTable(AccessConnstring, SELECT_TYPE,
                    CommandType.Text, param);

            IList<MomoTreeInfo> list = GetTypeList(dt);

            return list;
        }

        /// <summary>
        /// 获取分类实体集合
        /// </summary>
        /// <returns></returns>
        private IList<MomoTreeInfo> GetTypeList(DataTable dt)
        {
            IList<MomoTreeInfo> list = new List<MomoTreeInfo>();

            if (dt == null || dt.Rows.Count == 0)
            {
                return list;
            }

            for (int i = 0; i < dt.Rows.Count; i++)
            {
                DataRow dr = dt.Rows[i];

                // TypeGuid goes to the constructor and is also assigned to the property a few
                // lines down.
                MomoTreeInfo info = new MomoTreeInfo(dr["TypeGuid"].ToString());
                info.UserGuid = dr["UserGuid"].ToString();
                // IsChild decides whether the tree builder queries for children. A DBNull here
                // makes Convert.ToBoolean throw.
                info.IsChild = Convert.ToBoolean(dr["IsChild"]);
                info.ParentGuid = dr["ParentGuid"].ToString();//父节点
                info.TypeGuid = dr["TypeGuid"].ToString();//分类编号
                info.TypeName = dr["TypeName"].ToString();

                list.Add(info);
            }

            return list;
        }

        /// <summary>
        /// 获取分类实体集合
        /// </summary>
        /// <param name="userGuid"></param>
        /// <returns></returns>
        public TreeNode GetList(string userGuid, TreeView treeView)
        {
            // nodeInfo is returned without ever being filled. The nodes built here go straight
            // into treeView.Nodes, so the result is read from the TreeView.
            TreeNode nodeInfo = new TreeNode();
            param.Clear();
            param.Add(NewOleDbParameter("UserGuid", userGuid));

            DataTable dt = AccessHelper.GetDataTable(AccessConnstring, SELECT_PARENT,
                    CommandType.Text, param);

            IList<MomoTreeInfo> list = GetTypeList(dt);

            if (list == null || list.Count == 0)
            {
                return nodeInfo;
            }
            foreach (MomoTreeInfo info in list)
            {
                TreeNode node = new TreeNode();
                // Name holds the parent key, which is '0' for roots, and Tag holds the node's own
                // TypeGuid.
                node.Name = info.ParentGuid;
                node.Text = info.TypeName;
                node.Tag = info.TypeGuid;
                treeView.Nodes.Add(node);

                // Rows with IsChild false are never queried for children, even when other rows
                // name them as parent.
                if (info.IsChild)
                {
                    // The list is fully read before this call, so GetTreeNode clearing and
                    // refilling param does not disturb this loop.
                    GetTreeNode(node, info.TypeGuid, userGuid);
                }
            }
            return nodeInfo;
        }

        /// <summary>
        /// Builds depth-first: each child is added and its own children loaded before the next
        /// sibling. It runs one query per node that has IsChild set, and the recursion goes as deep
        /// as the tree.
        /// </summary>
        private void GetTreeNode(TreeNode node, string typeGuid, string userGuid)
        {
            param.Clear();
            param.Add(NewOleDbParameter("UserGuid", userGuid));
            param.Add(NewOleDbParameter("ParentGuid", typeGuid));

            DataTable dt = AccessHelper.GetDataTable(AccessConnstring, SELECT_ISCHILD,
                    CommandType.Text, param);

            IList<MomoTreeInfo> list = GetTypeList(dt);

            if (list == null || list.Count == 0)
            {
                return;
            }

            foreach (MomoTreeInfo info in list)
            {
                // C# == compares ordinally and case-sensitively, so only rows whose ParentGuid
                // equals typeGuid exactly are added.
                if (info.ParentGuid == typeGuid)
                {
                    TreeNode childNode = new TreeNode();
                    childNode.Name = info.ParentGuid;
                    childNode.Text = info.TypeName;
                    childNode.Tag = info.TypeGuid;
                    node.Nodes.Add(childNode);

                    if (info.IsChild)
                    {
                        GetTreeNode(childNode, info.TypeGuid, userGuid);
                    }
                }
            }
        }
        #endregion

        #region 增加
        /// <summary>
        /// 增加
        /// </summary>
        /// <param name="info"></param>
        public void Add(MomoTreeInfo info)
        {
            param.Clear();
            // IsChild is given OleDbType.Boolean explicitly, while the string columns use the
            // overload without a type.
            param.Add(NewOleDbParameter(OleDbType.Boolean, "IsChild", info.IsChild));
            param.Add(NewOleDbParameter("ParentGuid", info.ParentGuid));
            param.Add(NewOleDbParameter("TypeGuid", info.TypeGuid));
            param.Add(NewOleDbParameter("TypeName", info.TypeName));
            param.Add(NewOleDbParameter("UserGuid", info.UserGuid));

            StrSql = GetInsertSQL("MomoTree", param);

            AccessHelper.ExecuteNonQuery(AccessConnstring, StrSql,
                        CommandType.Text, param);
        }
        #endregion

        #region 修改
        /// <summary>
        /// 修改
        /// </summary>
        /// <param name="typeName"></param>
        /// <param name="typeGuid"></param>
        public void ModifyTypeName(string typeName, string typeGuid)
        {
            param.Clear();
            param.Add(NewOleDbParameter("TypeName", typeName));

            string where = "WHERE TypeGuid=@TypeGuid";
            // This runs while param holds only TypeName; the TypeGuid key is appended afterwards
            // to fill @TypeGuid.
            StrSql = GetUpdateSQL("MomoTree", where, param);

            param.Add(NewOleDbParameter("TypeGuid", typeGuid));

            AccessHelper.ExecuteNonQuery(AccessConnstring, StrSql,
                        CommandType.Text, param);
        }

        /// <summary>
        /// 修改
        /// </summary>
        /// <param name="isChild"></param>
        /// <param name="typeGuid"></param>
        public void ModifyIsChild(bool isChild, string typeGuid)
        {
            param.Clear();
            param.Add(NewOleDbParameter(OleDbType.Boolean, "IsChild", isChild));

            string where = "WHERE TypeGuid=@TypeGuid";
            // Same pattern as ModifyTypeName: the IsChild SET value first, then the TypeGuid key
            // appended after the SQL is built.
            StrSql = GetUpdateSQL("MomoTree", where, param);

            param.Add(NewOleDbParameter("TypeGuid", typeGuid));

            AccessHelper.ExecuteNonQuery(AccessConnstring, StrSql,
                        CommandType.Text, param);
        }
        #endregion

        #region 删除
        /// <summary>
        /// 删除
        /// </summary>
        /// <param name="typeGuid"></param>
        public void Del(string typeGuid)
        {
            param.Clear();
            param.Add(NewOleDbParameter("TypeGuid", typeGuid));

            // Only TypeGuid is given to GetDeleteSQL, with no UserGuid.
            StrSql = GetDeleteSQL("MomoTree", param);

            AccessHelper.ExecuteNonQuery(AccessConnstring, StrSql,
                        CommandType.Text, param);
        }
        #endregion

    }
}
