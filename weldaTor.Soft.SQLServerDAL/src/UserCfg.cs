/*
 * Reads and updates the per-user settings row in the Access table UserCfg: button rows, size and
 * sort, group number, and a main key with its modifier key. GetInfo runs one parameterized SELECT
 * and maps the resulting table through GetList. Modify rewrites five of those columns for the user
 * and leaves ButtonSize as it is.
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
    /// 软件配置
    /// </summary>
    public class UserCfg : AccessBase
    {
        /// <summary>
        /// 查询
        /// </summary>
        private const string SELECTINFO =
            "select * from UserCfg where UserGuid=@UserGuid";

        #region 获取实体对象
        /// <summary>
        /// 获取实体对象
        /// </summary>
        /// <returns></returns>
        public UserCfgInfo GetInfo(string userGuid)
        {
            param.Clear();
            param.Add(NewOleDbParameter("UserGuid", userGuid));

            DataTable dt = AccessHelper.GetDataTable(AccessConnstring, SELECTINFO,
                    CommandType.Text, param);

            IList<UserCfgInfo> list = GetList(dt);
            // A row must exist for the user: with none, list is empty and list[0] throws
            // ArgumentOutOfRangeException. With several rows, the first one read is used.
            return list[0];
        }

        /// <summary>
        /// 获取实体集合
        /// </summary>
        /// <returns></returns>
        private IList<UserCfgInfo> GetList(DataTable dt)
        {
            IList<UserCfgInfo> list = new List<UserCfgInfo>();

            // This mapper reads dt.Rows without a null check, so a null table throws
            // NullReferenceException here.
            if (dt.Rows.Count <= 0)
            {
                return list;
            }

            for (int i = 0; i < dt.Rows.Count; i++)
            {
                DataRow dr = dt.Rows[i];

                UserCfgInfo info = new UserCfgInfo();
                info.ID = dr["ID"].ToString();
                info.UserGuid = dr["UserGuid"].ToString();
                // ToString turns every column into text, numeric or not, and turns DBNull into "".
                info.ButtonRow = dr["ButtonRow"].ToString();//按钮行数
                info.ButtonSize = dr["ButtonSize"].ToString();//按钮大小
                info.ButtonSort = dr["ButtonSort"].ToString();
                info.GroupNum = dr["GroupNum"].ToString();
                info.MainKey = dr["MainKey"].ToString();
                info.ModifierKey = dr["ModifierKey"].ToString();

                list.Add(info);
            }

            return list;
        }
        #endregion

        #region 修改
        /// <summary>
        /// 修改
        /// </summary>
        /// <param name="userGuid"></param>
        /// <param name="buttonRow"></param>
        /// <param name="buttonSort"></param>
        /// <param name="groupNum"></param>
        /// <param name="mainKey"></param>
        /// <param name="modifierKey"></param>
        public void Modify(string userGuid, string buttonRow, string buttonSort,string groupNum, string mainKey, string modifierKey)
        {
            param.Clear();
            param.Add(NewOleDbParameter("ButtonRow", buttonRow));
            param.Add(NewOleDbParameter("ButtonSort", buttonSort));
            param.Add(NewOleDbParameter("GroupNum", groupNum));
            param.Add(NewOleDbParameter("MainKey", mainKey));
            param.Add(NewOleDbParameter("ModifierKey", modifierKey));

            // The UserGuid key is appended after GetUpdateSQL runs, so it binds last, after the
            // five SET values.
            string where = "WHERE UserGuid=@UserGuid ";
            StrSql = GetUpdateSQL("UserCfg", where, param);

            param.Add(NewOleDbParameter("UserGuid", userGuid));

            AccessHelper.ExecuteNonQuery(AccessConnstring, StrSql,
                        CommandType.Text, param);
        }
        #endregion
    }
}
