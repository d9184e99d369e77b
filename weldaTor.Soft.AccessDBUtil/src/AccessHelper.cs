/*
 * Two static shortcuts run plain SQL text against the same Access database file as AccessBase.
 * Each call opens and closes its own connection and uses no parameters or transaction. The
 * connection string is rebuilt from the configured folder on every call, so a change to that
 * setting takes effect at the next call.
 */
using System.Data;
using System.Data.OleDb;
using System.Windows.Forms;
using weldaTor.Soft.Utility;

namespace weldaTor.Soft.AccessDBUtil
{
    public class AccessHelper
    {
        #region AccessConnstring
        /// <summary>
        /// Unlike AccessBase's template, this one has the password in the literal, so only the file
        /// path is formatted in.
        /// </summary>
        private static string CONNECTIONSTRING = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source={0};persist security info=false;Jet OLEDB:Database Password=<DB_PASSWORD>";

        /// <summary>
        /// 获取connstring值
        /// </summary>
        /// <returns></returns>
        private static string AccessConnString()
        {
            // Same folder choice as AccessBase.GetConnString: the configured folder when it is
            // non-empty, otherwise the start-up folder.
            string strConn = Application.StartupPath + "\\";
            //获取返回的值
            string argConn = TabBtnUtility.ACCESSADDRESS;
            //需要启用Access
            if (argConn != null && argConn != "")
            {
                strConn = argConn + "weldaTor.Soft.DataBase.dll";
            }
            else
            {
                strConn = strConn + "weldaTor.Soft.DataBase.dll";
            }
            //使用全路径连接数据库
            strConn = string.Format(CONNECTIONSTRING, strConn);
            return strConn;
        }
        #endregion

        #region 数据返回
        public static DataSet GetDataSet(string sqlParm)
        {
            OleDbConnection conn = new OleDbConnection(AccessConnString());
            DataSet ds = new DataSet();
            // The connection is closed even when Fill throws.
            try
            {
                conn.Open();
                OleDbDataAdapter ta = new OleDbDataAdapter(sqlParm, conn);
                // Fill puts each result set of the text into its own table of the DataSet.
                ta.Fill(ds);
            }
            finally
            {
                conn.Close();
            }
            return ds;
        }
        #endregion

        #region ModifyData
        /// <summary>
        /// 对数据库进行修改操作
        /// </summary>
        /// <param name="sqlParm"></param>
        public static void ModifyData(string sqlParm)
        {
            OleDbConnection conn = new OleDbConnection(AccessConnString());
            try
            {
                conn.Open();
                OleDbCommand cmd = new OleDbCommand(sqlParm, conn);
                // The affected-row count is discarded, so a statement that matches no rows is not
                // reported to the caller.
                cmd.ExecuteNonQuery();
            }
            finally
            {
                conn.Close();
            }
        }
        #endregion
    }
}
