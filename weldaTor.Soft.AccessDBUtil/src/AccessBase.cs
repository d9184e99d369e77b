/*
 * Serves as a base for data-access classes over one Access database file. It builds the OLE DB
 * connection string once, turns a list of OleDbParameter objects into parameterized INSERT, UPDATE
 * and DELETE text, and owns an AccessDBUtil that runs the commands. Derived classes reach that
 * executor through AccessHelper. Several objects can share one connection and transaction by
 * having OleConn and OleTrans set, which AccesssTransaction.AddDAL does. The SQL builders rename
 * each parameter in place, so a list goes through one builder and is then passed to AccessDBUtil
 * together with the generated text.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.Collections.Generic;
using System.Windows.Forms;
using weldaTor.Soft.Utility;
namespace weldaTor.Soft.AccessDBUtil
{
    public class AccessBase : IDisposable
    {
        #region AccessConnstring
        /// <summary>
        /// 获取connstring值
        /// </summary>
        /// <returns></returns>
        private static string GetConnString()
        {
            // Picks the folder that holds the database file. It uses TabBtnUtility.ACCESSADDRESS
            // when that is non-null and non-empty, and otherwise the start-up folder with a
            // trailing backslash. The configured value is joined to the file name with no
            // separator added, so it needs its own trailing one. The full path then fills {0} of
            // the template, and the second format argument becomes the database password.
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
            strConn = string.Format(CONNECTIONSTRING, strConn, "<DB_PASSWORD>");
            return strConn;
        }
        /// <summary>
        /// Access数据库连接字符串
        /// </summary>
        public static String AccessConnstring = GetConnString();
        #endregion

        #region Constructor

        /// <summary>
        /// Template with {0} for the full file path and {1} for the password. As a const it is
        /// already available when the static AccessConnstring field is initialised. That
        /// initialisation runs once, when the type is first used, so a later change to the
        /// configured folder is not picked up.
        /// </summary>
        private const string CONNECTIONSTRING = "Provider=Microsoft.Jet.OleDb.4.0;Data Source={0};persist security info=false;Jet OLEDB:Database Password={1}";

        private string _tableName;

        /// <summary>
        /// Creates the executor eagerly, because the OleConn and OleTrans setters write to the
        /// field directly and can be used right after construction.
        /// </summary>
        public AccessBase()
        {
            _accessDBUtil = new AccessDBUtil();
        }

        #endregion

        #region Method

        public string TableName
        {
            get { return _tableName; }
            set { _tableName = value; }
        }

        /// <summary>
        /// 参数
        /// </summary>
        public IList<OleDbParameter> param = new List<OleDbParameter>();

        /// <summary>
        /// 构造OleDbParameter
        /// </summary>
        /// <param name="Name">参数字段名称</param>
        /// <param name="Value">参数值</param>
        /// <returns></returns>
        public OleDbParameter NewOleDbParameter(string Name, object Value)
        {
            // Defaults to VarChar; a date needs the typed overload to get the null mapping below.
            return NewOleDbParameter(OleDbType.VarChar, Name, Value);
        }

        /// <summary>
        /// 构造OleDbParameter
        /// </summary>
        /// <param name="sqlDbType">参数类型</param>
        /// <param name="Name">参数字段名称</param>
        /// <param name="Value">参数值</param>
        /// <returns></returns>
        public OleDbParameter NewOleDbParameter(OleDbType sqlDbType, string Name, object Value)
        {
            OleDbParameter sqlParam = new OleDbParameter();

            // Parameters made here start as input-only, which AccessDBUtil's output copy-back
            // skips.
            sqlParam.Direction = ParameterDirection.Input;
            sqlParam.OleDbType = sqlDbType;
            sqlParam.ParameterName = Name;

            // For DBDate, both null and DateTime.MaxValue become DBNull. Any other value must be
            // accepted by Convert.ToDateTime, or this throws. Other types keep the value as given,
            // null included.
            if (OleDbType.DBDate == sqlDbType)
            {
                if (null == Value)
                {
                    sqlParam.Value = DBNull.Value;
                }
                else if (Convert.ToDateTime(Value) == DateTime.MaxValue)
                {
                    sqlParam.Value = DBNull.Value;
                }
                else
                {
                    sqlParam.Value = Value;
                }
            }
            else
            {
                sqlParam.Value = Value;
            }                        
            return sqlParam;
        }

        #endregion

        #region AccessHelper
        /// <summary>
        /// Data访问基础类
        /// </summary>
        protected AccessDBUtil AccessHelper
        {
            get
            {
                // Recreates the executor if Dispose has cleared it, so a disposed object can still
                // run commands through this property.
                if (_accessDBUtil == null)
                {
                    _accessDBUtil = new AccessDBUtil();
                }
                return _accessDBUtil;
            }
            set { _accessDBUtil = value; }
        }
        private AccessDBUtil _accessDBUtil;

        /// <summary>
        /// Access连接
        /// </summary>
        public OleDbConnection OleConn
        {
            // Writes the field directly and bypasses the lazy creation in AccessHelper.
            // AccesssTransaction.AddDAL calls it so this object's commands run on the
            // transaction's connection.
            set { _accessDBUtil.OleConn = value; }
        }

        /// <summary>
        /// Access事务
        /// </summary>
        public OleDbTransaction OleTrans
        {
            // Set together with OleConn. AccessDBUtil leaves a held connection open after a
            // command only while this transaction reference is non-null.
            set { _accessDBUtil.OleTrans = value; }
        }

        /// <summary>
        ///Update语句
        /// </summary>
        protected string StrSql;

        /// <summary>
        ///由OleDbParameter集合生成出用于更新的语句
        /// </summary> 
        /// <param name="tableName">要更新的表名</param>
        /// <param name="sqlWhere">条件语句</param>
        /// <param name="oleDbParameter">参数对象</param>
        /// <returns></returns>
        public static string GetUpdateSQL(string tableName, string sqlWhere, IList<OleDbParameter> oleDbParameter)
        {
            // Each parameter contributes Name=@Name, with square brackets stripped from the
            // placeholder only. Example: parameters [Name] and Age, table T and sqlWhere "WHERE
            // ID=1" give "UPDATE T SET [Name]=@Name,Age=@Age WHERE ID=1". sqlWhere is appended
            // after a space as given, so it must carry its own WHERE keyword, and an empty one
            // updates every row.
            string strUpdate = string.Empty;
            string fieldAndParm = string.Empty;
            int flag = 0;
            for (int i = 0; i < oleDbParameter.Count; i++)
            {
                OleDbParameter p = oleDbParameter[i];
                if (flag == 0)
                {
                    fieldAndParm = p.ParameterName + "=@" + p.ParameterName.Replace("[", string.Empty).Replace("]", string.Empty);
                    flag++;
                }
                else
                {
                    fieldAndParm = fieldAndParm + "," + p.ParameterName + "=@" + p.ParameterName.Replace("[", string.Empty).Replace("]", string.Empty);
                }
                // Renames the parameter in place, for example to @[Name], so a second builder call
                // on the same list prefixes it again. Placeholders follow list order, which is
                // what counts, because OLE DB binds text-command parameters by position.
                p.ParameterName = "@" + p.ParameterName;
            }

            strUpdate = "UPDATE " + tableName + " SET " + fieldAndParm + " " + sqlWhere + "";
            return strUpdate;
        }

        /// <summary>
        /// 由OleDbParameter集合生成出用于插入的语句
        /// </summary>
        /// <param name="tableName">要插入记录的表名</param>
        /// <param name="oleDbParameterCollection">参数对象</param>
        /// <returns></returns>
        public static string GetInsertSQL(string tableName, System.Collections.Generic.IList<OleDbParameter> oleDbParameterCollection)
        {
            // Builds the column list and the placeholder list in the same order. Example: [Name]
            // and Age on table T give "INSERT  INTO T([Name],Age) VALUES(@Name,@Age)".
            string strInsert = string.Empty;
            string fieldAndParm = string.Empty;
            string tmpStr = string.Empty;
            int flag = 0;
            for (int i = 0; i < oleDbParameterCollection.Count; i++)
            {
                OleDbParameter p = oleDbParameterCollection[i];
                if (flag == 0)
                {
                    fieldAndParm = p.ParameterName;
                    tmpStr = "@" + p.ParameterName.Replace("[", string.Empty).Replace("]", string.Empty);
                    flag++;
                }
                else
                {
                    fieldAndParm = fieldAndParm + "," + p.ParameterName;
                    tmpStr = tmpStr + ",@" + p.ParameterName.Replace("[", string.Empty).Replace("]", string.Empty);
                }
                p.ParameterName = "@" + p.ParameterName;
            }
            strInsert = "INSERT  INTO " + tableName + "(" + fieldAndParm;
            strInsert = strInsert + ") VALUES(" + tmpStr + ")";
            return strInsert;
        }

        /// <summary>
        /// 由OleDbParameter集合生成出用于删除的语句
        /// </summary>
        /// <param name="tableName">要删除记录的表名</param>
        /// <param name="oleDbParameter">参数对象</param>
        /// <returns></returns>
        public static string GetDeleteSQL(string tableName, System.Collections.Generic.IList<OleDbParameter> oleDbParameter)
        {
            // Joins the conditions with AND, so only rows that match every parameter are deleted.
            // Example: [Name] and Age on T give "DELETE * FROM T WHERE [Name]=@Name AND Age=@Age".
            // An empty list leaves nothing after WHERE.
            string strDelete = string.Empty;
            string fieldAndParm = string.Empty;
            int flag = 0;
            for (int i = 0; i < oleDbParameter.Count; i++)
            {
                OleDbParameter p = oleDbParameter[i];
                if (flag == 0)
                {
                    fieldAndParm = p.ParameterName + "=@" + p.ParameterName.Replace("[", string.Empty).Replace("]", string.Empty);
                    flag++;
                }
                else
                {
                    fieldAndParm = fieldAndParm + " AND " + p.ParameterName + "=@" + p.ParameterName.Replace("[", string.Empty).Replace("]", string.Empty);
                }
                p.ParameterName = "@" + p.ParameterName;
            }
            strDelete = "DELETE * FROM " + tableName + " WHERE " + fieldAndParm;
            return strDelete;
        }

        /// <summary>
        /// 开启Access链接事务
        /// </summary>
        /// <returns></returns>
        public AccesssTransaction GetTransaction(string accessConnstring)
        {
            // Returns null for a null or empty string, so callers must check the result before
            // calling BeginTransaction. The new transaction object is tied to data objects only
            // through AddDAL.
            if (!string.IsNullOrEmpty(accessConnstring))
            {
                return new AccesssTransaction(accessConnstring);  
            }
            return null;
        }

        #endregion
        #region IDisposable 成员

        public void Dispose()
        {
            // Disposing the executor also disposes any connection it holds, including one handed
            // in through OleConn. If this object is used again, the AccessHelper getter creates a
            // fresh executor.
            if (_accessDBUtil != null)
            {
                _accessDBUtil.Dispose();
                _accessDBUtil = null;
            }
            System.GC.SuppressFinalize(this);
        }
        #endregion
    }
}
