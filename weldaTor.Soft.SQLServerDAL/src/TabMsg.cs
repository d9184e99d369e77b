/*
 * Maps rows of the Access table Tab, a user's tabs ordered by their Index column, to TabMsgInfo
 * objects and writes them back. Reads pass UserGuid, and for GetInfo also the index, as positional
 * OleDb parameters, and share the private GetList(DataTable) mapper. Writes fill the inherited
 * param list and let the base class put INSERT, UPDATE or DELETE text into StrSql. Index is
 * bracketed in the SQL because INDEX is a reserved word in Access SQL.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.Collections;
using System.Collections.Generic;
using weldaTor.Soft.AccessDBUtil;
using weldaTor.Soft.Model;

namespace weldaTor.Soft.SQLServerDAL
{
    /// <summary>
    /// 标签页
    /// </summary>
    public class TabMsg: AccessBase
    {
        /// <summary>
        /// Parameters bind in order: UserGuid, then the index given to GetInfo. The ORDER BY only
        /// matters when two tabs share that index.
        /// </summary>
        private const string SELECT =
            "SELECT * FROM Tab WHERE UserGuid=@UserGuid AND [Index]=@Index order by [Index]";
        private const string SELECTLIST =
            "SELECT * FROM Tab WHERE UserGuid=@UserGuid order by [Index]";

        #region 获取实体对象
        /// <summary>
        /// 获取实体对象
        /// </summary>
        /// <returns></returns>
        public TabMsgInfo GetInfo(string userGuid, string index)
        {
            param.Clear();
            param.Add(NewOleDbParameter("UserGuid", userGuid));
            // index is passed as a string and compared with the [Index] column.
            param.Add(NewOleDbParameter("Index", index));

            DataTable dt = AccessHelper.GetDataTable(AccessConnstring, SELECT,
                    CommandType.Text, param);

            // When two tabs share the same user and index, the first one returned is used.
            IList<TabMsgInfo> list = GetList(dt);

            // No tab with that user and index gives null.
            if (list.Count > 0)
            {
                return list[0];
            }
            return null;
        }

        public IList<TabMsgInfo> GetList(string userGuid)
        {
            param.Clear();
            param.Add(NewOleDbParameter("UserGuid", userGuid));

            DataTable dt = AccessHelper.GetDataTable(AccessConnstring, SELECTLIST,
                    CommandType.Text, param);

            return GetList(dt);
        }

        /// <summary>
        /// 获取实体集合
        /// </summary>
        /// <returns></returns>
        private IList<TabMsgInfo> GetList(DataTable dt)
        {
            IList<TabMsgInfo> list = new List<TabMsgInfo>();

            // A null or empty table gives an empty list, which lets GetInfo test Count without a
            // null check.
            if (dt == null || dt.Rows.Count == 0)
            {
                return list;
            }

            for (int i = 0; i < dt.Rows.Count; i++)
            {
                DataRow dr = dt.Rows[i];

                TabMsgInfo info = new TabMsgInfo();
                info.ID = dr["ID"].ToString();
                info.Index = dr["Index"].ToString();
                // IsVisable stays a string, and a DBNull cell becomes "".
                info.IsVisable = dr["IsVisable"].ToString();
                info.TabGuid = dr["TabGuid"].ToString();
                info.TabName = dr["TabName"].ToString();
                info.UserGuid = dr["UserGuid"].ToString();
                list.Add(info);
            }

            return list;
        }
        #endregion

        #region 增加
        /// <summary>
        /// 增加
        /// </summary>
        /// <param name="userGuid"></param>
        /// <param name="isVisable"></param>
        /// <param name="index"></param>
        /// <param name="tabName"></param>
        /// <param name="tabGuid"></param>
        public void Add(string userGuid, string isVisable, string index, string tabName, string tabGuid)
        {
            param.Clear();
            param.Add(NewOleDbParameter("UserGuid", userGuid));
            param.Add(NewOleDbParameter("IsVisable", isVisable));
            param.Add(NewOleDbParameter("[Index]", index));
            param.Add(NewOleDbParameter("TabName", tabName));
            param.Add(NewOleDbParameter("TabGuid", tabGuid));

            StrSql = GetInsertSQL("Tab", param);

            AccessHelper.ExecuteNonQuery(AccessConnstring, StrSql,
                        CommandType.Text, param);
        }
        #endregion

        #region 修改
        /// <summary>
        /// 修改
        /// </summary>
        /// <param name="userGuid"></param>
        /// <param name="isVisable"></param>
        /// <param name="index"></param>
        /// <param name="tabName"></param>
        /// <param name="tabGuid"></param>
        public void Modify(string userGuid, string isVisable, string index, string tabName, string tabGuid)
        {
            param.Clear();
            param.Add(NewOleDbParameter("IsVisable", isVisable));
            param.Add(NewOleDbParameter("[Index]", index));
            param.Add(NewOleDbParameter("TabName", tabName));

            string where = "WHERE UserGuid=@UserGuid AND TabGuid=@TabGuid";
            // This runs before the keys are added, so only the three SET values are passed to
            // GetUpdateSQL.
            StrSql = GetUpdateSQL("Tab", where, param);

            // Positional binding: UserGuid then TabGuid, as the WHERE clause lists them. Change
            // this order only together with the where string.
            param.Add(NewOleDbParameter("UserGuid", userGuid));
            param.Add(NewOleDbParameter("TabGuid", tabGuid));

            AccessHelper.ExecuteNonQuery(AccessConnstring, StrSql,
                        CommandType.Text, param);
        }
        #endregion

        #region 删除
        /// <summary>
        /// 删除
        /// </summary>
        /// <param name="userGuid"></param>
        /// <param name="tabGuid"></param>
        public void Del(string userGuid, string tabGuid)
        {
            param.Clear();
            param.Add(NewOleDbParameter("UserGuid", userGuid));
            param.Add(NewOleDbParameter("TabGuid", tabGuid));

            // Both keys are passed to GetDeleteSQL, whereas DelAll passes UserGuid alone.
            StrSql = GetDeleteSQL("Tab", param);

            AccessHelper.ExecuteNonQuery(AccessConnstring, StrSql,
                        CommandType.Text, param);
        }

        /// <summary>
        /// Same as Del, except UserGuid is the only parameter given to GetDeleteSQL.
        /// </summary>
        public void DelAll(string userGuid)
        {
            param.Clear();
            param.Add(NewOleDbParameter("UserGuid", userGuid));

            StrSql = GetDeleteSQL("Tab", param);

            AccessHelper.ExecuteNonQuery(AccessConnstring, StrSql,
                        CommandType.Text, param);
        }
        #endregion
    }
}
