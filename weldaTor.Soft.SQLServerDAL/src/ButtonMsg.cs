/*
 * Reads and writes rows of the Access table Button for one user, turning each row into a
 * ButtonMsgInfo. Every public method first clears the inherited param list and fills it with OleDb
 * parameters. Reads then run the SELECT constant through AccessHelper.GetDataTable and pass the
 * table to the private GetList(DataTable), which is the one place where rows become objects, so a
 * new column must be mapped there. Writes have the base class build INSERT, UPDATE or DELETE text
 * into StrSql and run it with ExecuteNonQuery. Because param and StrSql belong to the instance,
 * one ButtonMsg should not serve two calls at the same time.
 */
using System.Data;
using System.Data.OleDb;
using System.Collections;
using System.Collections.Generic;
using weldaTor.Soft.AccessDBUtil;
using weldaTor.Soft.Model;

namespace weldaTor.Soft.SQLServerDAL
{
    /// <summary>
    /// 按钮
    /// </summary>
    public class ButtonMsg : AccessBase
    {
        private const string SELECT =
            "SELECT * FROM Button where UserGuid=@UserGuid order   by   ButtonID";

        #region 获取实体对象
        /// <summary>
        /// 获取实体对象
        /// </summary>
        /// <returns></returns>
        public ButtonMsgInfo GetInfo(string userGuid)
        {
            // param is reused by every method, so any entries left from an earlier call would be
            // bound to this query along with UserGuid.
            param.Clear();
            param.Add(NewOleDbParameter("UserGuid", userGuid));

            DataTable dt = AccessHelper.GetDataTable(AccessConnstring, SELECT,
                    CommandType.Text, param);

            // With several rows, all of them are mapped even though only the first is returned.
            IList<ButtonMsgInfo> list = GetList(dt);

            // A user with no buttons gets null.
            if (list.Count > 0)
            {
                return list[0];
            }
            return null;
        }

        public IList<ButtonMsgInfo> GetList(string userGuid)
        {
            param.Clear();
            param.Add(NewOleDbParameter("UserGuid", userGuid));

            DataTable dt = AccessHelper.GetDataTable(AccessConnstring, SELECT,
                    CommandType.Text, param);

            return GetList(dt);
        }

        /// <summary>
        /// 获取实体集合
        /// </summary>
        /// <returns></returns>
        private IList<ButtonMsgInfo> GetList(DataTable dt)
        {
            IList<ButtonMsgInfo> list = new List<ButtonMsgInfo>();

            // A null or empty table gives an empty list, never null, so callers can test Count
            // without a null check.
            if (dt == null || dt.Rows.Count == 0)
            {
                return list;
            }

            for (int i = 0; i < dt.Rows.Count; i++)
            {
                DataRow dr = dt.Rows[i];

                ButtonMsgInfo info = new ButtonMsgInfo();
                // ToString on a DBNull cell gives an empty string, so null columns arrive as ""
                // rather than null. A column missing from the result makes the indexer throw
                // ArgumentException.
                info.ID = dr["ID"].ToString();
                info.ButtonID = dr["ButtonID"].ToString();
                info.FileName = dr["FileName"].ToString();
                info.FilePath = dr["FilePath"].ToString();
                info.UserGuid = dr["UserGuid"].ToString();
                info.TabGuid = dr["TabGuid"].ToString();
                info.FileType = dr["FileType"].ToString();
                info.ImageName = dr["ImageName"].ToString();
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
        /// <param name="fileName"></param>
        /// <param name="filePath"></param>
        public void Add(string userGuid, string fileName, string filePath, string buttonID, string tabGuid, string fileType, string imageName)
        {
            param.Clear();
            param.Add(NewOleDbParameter("UserGuid", userGuid));
            param.Add(NewOleDbParameter("FileName", fileName));
            param.Add(NewOleDbParameter("FilePath", filePath));
            param.Add(NewOleDbParameter("ButtonID", buttonID));
            param.Add(NewOleDbParameter("TabGuid", tabGuid));
            param.Add(NewOleDbParameter("FileType", fileType));
            param.Add(NewOleDbParameter("ImageName", imageName));

            // The same param list is passed to GetInsertSQL and then bound by ExecuteNonQuery, so
            // the seven values keep the order of the Add calls.
            StrSql = GetInsertSQL("Button", param);

            AccessHelper.ExecuteNonQuery(AccessConnstring, StrSql,
                        CommandType.Text, param);
        }
        #endregion

        #region 修改
        /// <summary>
        /// 修改
        /// </summary>
        /// <param name="userGuid"></param>
        /// <param name="fileName"></param>
        /// <param name="filePath"></param>
        public void Modify(string userGuid, string tabGuid,string fileName, string filePath, string buttonID, string fileType, string imageName)
        {
            param.Clear();
            param.Add(NewOleDbParameter("FilePath", filePath));
            param.Add(NewOleDbParameter("FileName", fileName));
            param.Add(NewOleDbParameter("FileType", fileType));
            param.Add(NewOleDbParameter("ImageName", imageName));

            string where = "WHERE UserGuid=@UserGuid AND TabGuid=@TabGuid AND ButtonID=@ButtonID";
            // This runs while param holds only the four SET values, so the three key parameters
            // added next are not passed to GetUpdateSQL.
            StrSql = GetUpdateSQL("Button", where, param);

            // Bound by position, so this order must match the placeholders after the SET values:
            // UserGuid, TabGuid, ButtonID, as the WHERE clause reads.
            param.Add(NewOleDbParameter("UserGuid", userGuid));
            param.Add(NewOleDbParameter("TabGuid", tabGuid));
            param.Add(NewOleDbParameter("ButtonID", buttonID));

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
        /// <param name="buttonID"></param>
        public void Del(string userGuid, string tabGuid,string buttonID)
        {
            param.Clear();
            param.Add(NewOleDbParameter("UserGuid", userGuid));
            param.Add(NewOleDbParameter("TabGuid", tabGuid));
            param.Add(NewOleDbParameter("ButtonID", buttonID));

            // Unlike the two-argument overload, ButtonID is among the parameters given to
            // GetDeleteSQL.
            StrSql = GetDeleteSQL("Button", param);

            AccessHelper.ExecuteNonQuery(AccessConnstring, StrSql,
                        CommandType.Text, param);
        }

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

            // Only UserGuid and TabGuid are given to GetDeleteSQL here, with no ButtonID.
            StrSql = GetDeleteSQL("Button", param);

            AccessHelper.ExecuteNonQuery(AccessConnstring, StrSql,
                        CommandType.Text, param);
        }
        #endregion
    }
}
