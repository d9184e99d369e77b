/*
 * Stores reminder contents in the Access table MomeContent, keyed by TypeGuid. Unlike the other
 * data classes, it does not derive from AccessBase. Each method builds literal SQL with
 * string.Format, passes every string value through Escape first, and runs it with
 * AccessHelper.GetDataSet or ModifyData. GetInfo and IsExist run the same query and differ only in
 * what they return. Modify and Del act on every row whose TypeGuid matches.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.OleDb;
using weldaTor.Soft.AccessDBUtil;
using weldaTor.Soft.Model;

namespace weldaTor.Soft.SQLServerDAL
{
    /// <summary>
    /// 数据提醒内容
    /// </summary>
    public class MomeContent
    {
        /// <summary>
        /// 查询
        /// </summary>
        private const string SQL_ISEXIST =
           "select * from MomeContent where TypeGuid='{0}'";

        #region 获取实体对象
        /// <summary>
        /// 获取实体对象
        /// </summary>
        /// <returns></returns>
        public MomeContentInfo GetInfo(string typeGuid)
        {
            // The escaped value fills {0}, which the SQL constant already wraps in single quotes.
            string sql = string.Format(SQL_ISEXIST, Escape(typeGuid));

            DataSet ds = AccessHelper.GetDataSet(sql);

            IList<MomeContentInfo> list = GetList(ds);

            // When several rows share the TypeGuid, the first row of the first table is returned.
            if (list != null && list.Count > 0)
            {
                return list[0];
            }
            return null;
        }

        /// <summary>
        /// 获取实体对象
        /// </summary>
        /// <returns></returns>
        public bool IsExist(string typeGuid)
        {
            string sql = string.Format(SQL_ISEXIST, Escape(typeGuid));

            DataSet ds = AccessHelper.GetDataSet(sql);

            IList<MomeContentInfo> list = GetList(ds);

            // Any row for the TypeGuid gives true. Each row is still fully mapped by GetList
            // before the count is checked.
            if (list != null && list.Count > 0)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// 获取实体集合
        /// </summary>
        /// <returns></returns>
        private IList<MomeContentInfo> GetList(DataSet ds)
        {
            IList<MomeContentInfo> list = new List<MomeContentInfo>();

            // A null data set, or one with no tables, gives an empty list. Only Tables[0] is read.
            if (ds == null || ds.Tables.Count == 0)
            {
                return list;
            }

            DataTable dt = ds.Tables[0];
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                DataRow dr = dt.Rows[i];

                MomeContentInfo info = new MomeContentInfo(dr["ID"].ToString());
                // Convert.ToBoolean throws InvalidCastException on a DBNull cell, so every row
                // needs an IsRemind value.
                info.IsRemind = Convert.ToBoolean(dr["IsRemind"]);//是否提醒
                info.MomeGuid = dr["MomeGuid"].ToString();//guid
                info.RemindDate = dr["RemindDate"].ToString();//结束日期
                info.RemindTime = dr["RemindTime"].ToString();//结束时间
                info.TypeGuid = dr["TypeGuid"].ToString();//分类key
                info.Content = dr["Content"].ToString();//内容
                list.Add(info);
            }

            return list;
        }
        #endregion

        #region 增加

        /// <summary>
        /// 增加
        /// </summary>
        /// <param name="info"></param>
        public void Add(MomeContentInfo info)
        {
            string sql = "insert into MomeContent (IsRemind,MomeGuid,RemindDate,RemindTime,TypeGuid,Content)values({0},'{1}','{2}','{3}','{4}','{5}');";
            // bool.ToString renders IsRemind as True or False, which Access reads as boolean
            // literals, so it stays unquoted while the rest sit in quotes. A null from Escape
            // formats as nothing and leaves ''.
            sql = string.Format(sql, info.IsRemind, Escape(info.MomeGuid), Escape(info.RemindDate), Escape(info.RemindTime), Escape(info.TypeGuid), Escape(info.Content));

            AccessHelper.ModifyData(sql);
        }
        #endregion

        #region 修改
        /// <summary>
        /// 修改
        /// </summary>
        /// <param name="info"></param>
        public void Modify(MomeContentInfo info)
        {

            // The update matches on TypeGuid alone, so every row of that type gets the same
            // content, date, time and flag.
            string sql = "update MomeContent set Content='{0}',RemindDate='{1}',RemindTime='{2}',IsRemind={3} where TypeGuid='{4}'";
            sql = string.Format(sql, Escape(info.Content), Escape(info.RemindDate), Escape(info.RemindTime), 
                info.IsRemind, Escape(info.TypeGuid));

            AccessHelper.ModifyData(sql);
        }
        #endregion

        #region 删除
        /// <summary>
        /// 删除
        /// </summary>
        /// <param name="typeGuid"></param>
        public void Del(string typeGuid)
        {
            string sql = "delete from MomeContent where TypeGuid='{0}'";
            sql = string.Format(sql, Escape(typeGuid));
            AccessHelper.ModifyData(sql);
        }
        #endregion

        /// <summary>
        /// 转义字符串中的单引号
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        private static string Escape(string value)
        {
            // Doubling the quote keeps it inside the SQL literal: it's becomes it''s, which Access
            // reads back as it's. Null passes through unchanged.
            return value == null ? null : value.Replace("'", "''");
        }
    }
}
