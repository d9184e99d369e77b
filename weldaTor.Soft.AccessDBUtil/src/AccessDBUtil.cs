/*
 * Runs SQL against an Access database over OLE DB and returns affected-row counts, scalar values
 * or DataTables, optionally limited to one page of rows. Each method works in one of two modes,
 * chosen from shared state. When no connection is held, it opens one from the given connection
 * string and closes it afterwards. When OleConn has been set, the command runs on that connection
 * and on OleTrans. Cleanup depends on OleTrans: while it is null, the held connection is closed
 * and cleared after every call, even one set from outside. Outside a transaction, the identity of
 * the last non-query is stored for GetCurrentID before its connection closes.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.Collections.Generic;

namespace weldaTor.Soft.AccessDBUtil
{
    public class AccessDBUtil : IDisposable
    {
        /// <summary>
        /// Set from outside, through AccessBase.OleConn, so that commands run on an already open
        /// connection instead of opening one per call.
        /// </summary>
        public OleDbConnection OleConn
        {
            get { return m_oleConn; }
            set { m_oleConn = value; }
        }

        /// <summary>
        /// Only used together with OleConn; while it is null, the connection is closed at the end
        /// of each call.
        /// </summary>
        public OleDbTransaction OleTrans
        {
            get { return m_oleTrans; }
            set { m_oleTrans = value; }
        }

        public AccessDBUtil()
        {
            m_oleConn = null;
            m_oleTrans = null;
        }

        private OleDbConnection m_oleConn;
        private OleDbTransaction m_oleTrans;
        /// <summary>
        /// The identity of the last insert run on a connection that was closed after it.
        /// </summary>
        private object m_currentID;

        /// <summary>
        /// 打开并返回连接
        /// </summary>
        /// <param name="connection">连接字符串</param>
        /// <returns>数据库连接</returns>
        private OleDbConnection OpenConnection(string connection)
        {
            // Opens a new connection for one call and rethrows any failure from the constructor or
            // Open. The caller stores the result in m_oleConn so that its finally block can close
            // it.
            OleDbConnection conn = null;

            try
            {
                conn = new OleDbConnection(connection);
                conn.Open();
            }
            catch (Exception e)
            {
                throw e;
            }

            return conn;
        }

        /// <summary>
        /// 执行查询，返回影响的记录数
        /// </summary>
        /// <param name="connection">连接字符串</param>
        /// <param name="sql">T-SQL</param>
        /// <returns>影响的记录数</returns>
        public int ExecuteNonQuery(string connection, string sql)
        {
            // Runs the text as CommandType.Text with no parameters.
            return this.ExecuteNonQuery(connection, sql, CommandType.Text);
        }

        /// <summary>
        /// 执行查询，返回影响的记录数
        /// </summary>
        /// <param name="connection">连接字符串</param>
        /// <param name="sql">T-SQL</param>
        /// <param name="cmdType">命令类型(存储过程, 文本, 等等)</param>
        /// <returns>影响的记录数</returns>
        public int ExecuteNonQuery(string connection, string sql, CommandType cmdType)
        {
            int ret = 0;
            OleDbCommand cmd = null;

            try
            {
                cmd = new OleDbCommand();

                // With no held connection, opens one just for this call. With a held connection,
                // attaches it together with the transaction, which is null when only a connection
                // was set.
                if (this.OleConn == null)
                {
                    m_oleConn = this.OpenConnection(connection);
                    cmd.Connection = m_oleConn;
                }
                else
                {
                    cmd.Connection = m_oleConn;
                    cmd.Transaction = m_oleTrans;
                }

                cmd.CommandText = sql;
                cmd.CommandType = cmdType;

                ret = cmd.ExecuteNonQuery();
                // The identity belongs to this connection, so it is read before the connection closes.
                if (this.OleTrans == null)
                {
                    // The identity query runs after every non-query, not only inserts.
                    // GetCurrentID therefore reflects the most recent call and has to follow the
                    // insert directly.
                    m_currentID = new OleDbCommand("SELECT @@IDENTITY", m_oleConn).ExecuteScalar();
                }
            }
            catch (Exception e)
            {
                throw e;
            }
            finally
            {
                // Inside a transaction the connection and command are left as they are, so the
                // transaction owner decides when the connection closes.
                if (this.OleTrans == null)
                {
                    if (m_oleConn != null)
                    {
                        m_oleConn.Close();
                        m_oleConn = null;
                    }

                    if (cmd != null)
                    {
                        cmd.Dispose();
                        cmd = null;
                    }
                }
            }

            return ret;
        }

        /// <summary>
        /// 执行查询，返回影响的记录数
        /// </summary>
        /// <param name="connection">连接字符串</param>
        /// <param name="sql">T-SQL</param>
        /// <param name="parameters">参数</param>
        /// <returns>影响的记录数</returns>
        public int ExecuteNonQuery(string connection, string sql, IList<OleDbParameter> parameters)
        {
            // Text command with the caller's parameters, whose order has to match the placeholders
            // because OLE DB binds them by position.
            return this.ExecuteNonQuery(connection, sql, CommandType.Text, parameters);
        }

        /// <summary>
        /// 执行查询，返回影响的记录数
        /// </summary>
        /// <param name="connection">连接字符串</param>
        /// <param name="sql">T-SQL</param>
        /// <param name="cmdType">命令类型(存储过程, 文本, 等等)</param>
        /// <param name="parameters">参数</param>
        /// <returns>影响的记录数</returns>
        public int ExecuteNonQuery(string connection, string sql, CommandType cmdType, IList<OleDbParameter> parameters)
        {
            int ret = 0;
            OleDbCommand cmd = null;

            try
            {
                cmd = new OleDbCommand();

                // Tests the field directly and uses the same two modes as the overload without
                // parameters.
                if (m_oleConn == null)
                {
                    m_oleConn = this.OpenConnection(connection);
                    cmd.Connection = m_oleConn;
                }
                else
                {
                    cmd.Connection = m_oleConn;
                    cmd.Transaction = m_oleTrans;
                }

                cmd.CommandText = sql;
                cmd.CommandType = cmdType;

                // The caller's parameter objects are added to this command, which owns them until
                // the finally block below releases them.
                for (int i = 0; i < parameters.Count; i++)
                {
                    cmd.Parameters.Add(parameters[i]);
                }

                ret = cmd.ExecuteNonQuery();
                if (this.OleTrans == null)
                {
                    // Recorded for GetCurrentID, as in the overload without parameters.
                    m_currentID = new OleDbCommand("SELECT @@IDENTITY", m_oleConn).ExecuteScalar();
                }

                //把输出参数返回给C#参数
                for (int i = 0; i < parameters.Count; i++)
                {
                    // Only non-input parameters are written back, by looking them up by
                    // ParameterName. Each name therefore has to be distinct in the list, or a
                    // later duplicate receives the first match's value.
                    if (ParameterDirection.Input != parameters[i].Direction)
                    {
                        parameters[i].Value = cmd.Parameters[parameters[i].ParameterName].Value;
                    }
                }
            }
            catch (Exception e)
            {
                throw e;
            }
            finally
            {
                // The caller's parameters are released, so the same list can be passed again.
                if (cmd != null)
                {
                    cmd.Parameters.Clear();
                }

                if (this.OleTrans == null)
                {
                    if (m_oleConn != null)
                    {
                        m_oleConn.Close();
                        m_oleConn = null;
                    }

                    if (cmd != null)
                    {
                        cmd.Dispose();
                        cmd= null;
                    }
                }
            }

            return ret;
        }

        /// <summary>
        /// 执行查询，返回查询的结果集中第一行第一列
        /// </summary>
        /// <param name="connection">连接字符串</param>
        /// <param name="sql">T-SQL</param>
        /// <returns>第一行第一列的值</returns>
        public object ExecuteScalar(string connection, string sql)
        {
            // Text command with no parameters.
            return this.ExecuteScalar(connection, sql, CommandType.Text);
        }

        /// <summary>
        /// 执行查询，返回查询的结果集中第一行第一列
        /// </summary>
        /// <param name="connection">连接字符串</param>
        /// <param name="sql">T-SQL</param>
        /// <param name="cmdType">命令类型(存储过程, 文本, 等等)</param>
        /// <returns>第一行第一列的值</returns>
        public object ExecuteScalar(string connection, string sql, CommandType cmdType)
        {
            object ret = null;
            OleDbCommand cmd = null;

            try
            {
                cmd = new OleDbCommand();

                if (m_oleConn == null)
                {
                    m_oleConn = this.OpenConnection(connection);
                    cmd.Connection = m_oleConn;
                }
                else
                {
                    cmd.Connection = m_oleConn;
                    cmd.Transaction = m_oleTrans;
                }

                cmd.CommandText = sql;
                cmd.CommandType = cmdType;

                // Returns the first column of the first row, or null when the result has no rows.
                // No identity is recorded here, so m_currentID keeps the value from the last
                // non-query.
                ret = cmd.ExecuteScalar();
            }
            catch (Exception e)
            {
                throw e;
            }
            finally
            {
                if (this.OleTrans == null)
                {
                    if (m_oleConn != null)
                    {
                        m_oleConn.Close();
                        m_oleConn = null;
                    }

                    if (cmd != null)
                    {
                        cmd.Dispose();
                        cmd = null;
                    }
                }
            }

            return ret;
        }

        /// <summary>
        /// 执行查询，返回查询的结果集中第一行第一列
        /// </summary>
        /// <param name="connection">连接字符串</param>
        /// <param name="sql">T-SQL</param>
        /// <param name="parameters">参数</param>
        /// <returns>第一行第一列的值</returns>
        public object ExecuteScalar(string connection, string sql, OleDbParameterCollection parameters)
        {
            // Takes an OleDbParameterCollection that belongs to another command; its parameters
            // are cloned rather than moved.
            return this.ExecuteScalar(connection, sql, CommandType.Text, parameters);
        }

        /// <summary>
        /// 执行查询，返回查询的结果集中第一行第一列
        /// </summary>
        /// <param name="connection">连接字符串</param>
        /// <param name="sql">T-SQL</param>
        /// <param name="cmdType">命令类型(存储过程, 文本, 等等)</param>
        /// <param name="parameters">参数</param>
        /// <returns>第一行第一列的值</returns>
        public object ExecuteScalar(string connection, string sql, CommandType cmdType, OleDbParameterCollection parameters)
        {
            object ret = null;
            OleDbCommand cmd = null;

            try
            {
                cmd = new OleDbCommand();

                if (m_oleConn == null)
                {
                    m_oleConn = this.OpenConnection(connection);
                    cmd.Connection = m_oleConn;
                }
                else
                {
                    cmd.Connection = m_oleConn;
                    cmd.Transaction = m_oleTrans;
                }

                cmd.CommandText = sql;
                cmd.CommandType = cmdType;

                // The passed collection still owns its parameters, so this command takes copies.
                for (int i = 0; i < parameters.Count; i++)
                {
                    cmd.Parameters.Add((OleDbParameter)((ICloneable)parameters[i]).Clone());
                }

                ret = cmd.ExecuteScalar();

                //把输出参数返回给C#参数
                for (int i = 0; i < parameters.Count; i++)
                {
                    if (ParameterDirection.Input != parameters[i].Direction)
                    {
                        // Here the copy-back matters, because output values live on the clones and
                        // are carried back to the caller's originals by name. No Parameters.Clear
                        // is needed in this overload, since the command holds only clones.
                        parameters[i].Value = cmd.Parameters[parameters[i].ParameterName].Value;
                    }
                }
            }
            catch (Exception e)
            {
                throw e;
            }
            finally
            {
                if (this.OleTrans == null)
                {
                    if (m_oleConn != null)
                    {
                        m_oleConn.Close();
                        m_oleConn = null;
                    }

                    if (cmd != null)
                    {
                        cmd.Dispose();
                        cmd = null;
                    }
                }
            }

            return ret;
        }

        /// <summary>
        /// 执行查询，返回查询的结果集中第一行第一列
        /// </summary>
        /// <param name="connection">连接字符串</param>
        /// <param name="sql">T-SQL</param>
        /// <param name="parameters">参数</param>
        /// <returns>第一行第一列的值</returns>
        public object ExecuteScalar(string connection, string sql, IList<OleDbParameter> parameters)
        {
            // List overload; the caller's own parameter objects are attached, not copies.
            return this.ExecuteScalar(connection, sql, CommandType.Text, parameters);
        }

        /// <summary>
        /// 执行查询，返回查询的结果集中第一行第一列
        /// </summary>
        /// <param name="connection">连接字符串</param>
        /// <param name="sql">T-SQL</param>
        /// <param name="cmdType">命令类型(存储过程, 文本, 等等)</param>
        /// <param name="parameters">参数</param>
        /// <returns>第一行第一列的值</returns>
        public object ExecuteScalar(string connection, string sql, CommandType cmdType, IList<OleDbParameter> parameters)
        {
            object ret = null;
            OleDbCommand cmd = null;

            try
            {
                cmd = new OleDbCommand();

                if (m_oleConn == null)
                {
                    m_oleConn = this.OpenConnection(connection);
                    cmd.Connection = m_oleConn;
                }
                else
                {
                    cmd.Connection = m_oleConn;
                    cmd.Transaction = m_oleTrans;
                }

                cmd.CommandText = sql;
                cmd.CommandType = cmdType;

                for (int i = 0; i < parameters.Count; i++)
                {
                    cmd.Parameters.Add(parameters[i]);
                }

                ret = cmd.ExecuteScalar();

                //把输出参数返回给C#参数
                for (int i = 0; i < parameters.Count; i++)
                {
                    if (ParameterDirection.Input != parameters[i].Direction)
                    {
                        parameters[i].Value = cmd.Parameters[parameters[i].ParameterName].Value;
                    }
                }
            }
            catch (Exception e)
            {
                throw e;
            }
            finally
            {
                // The caller's parameters are released, so the same list can be passed again.
                if (cmd != null)
                {
                    cmd.Parameters.Clear();
                }

                if (this.OleTrans == null)
                {
                    if (m_oleConn != null)
                    {
                        m_oleConn.Close();
                        m_oleConn = null;
                    }

                    if (cmd != null)
                    {
                        cmd.Dispose();
                        cmd = null;
                    }
                }
            }

            return ret;
        }

        /// <summary>
        /// 得到最近一次Insert提交向数据库增加的Identity记录
        /// </summary>
        /// <param name="connection">连接字符串</param>
        /// <param name="identity">Identity的字段名称</param>
        /// <returns>Identity的值</returns>
        public int GetCurrentID(string connection, string identity)
        {
            // Outside a transaction the insert's connection is already closed; its identity was kept.
            object intIdentity = this.OleTrans == null ? m_currentID : this.ExecuteScalar(connection, "SELECT @@IDENTITY");
            // Convert.ToInt32 turns null into 0, which is the result when no non-query has run on
            // this instance.
            return Convert.ToInt32(intIdentity);
        }

        /// <summary>
        /// 执行查询语句，返回DataTable
        /// </summary>
        /// <param name="connection">连接字符串</param>
        /// <param name="sql">T-SQL</param>
        /// <returns>DataTable</returns>
        public DataTable GetDataTable(string connection, string sql)
        {
            // Text command with no parameters.
            return this.GetDataTable(connection, sql, CommandType.Text);
        }

        /// <summary>
        /// 执行查询语句，返回DataTable
        /// </summary>
        /// <param name="connection">连接字符串</param>
        /// <param name="sql">T-SQL</param>
        /// <param name="cmdType">命令类型(存储过程, 文本, 等等)</param>
        /// <returns>DataTable</returns>
        public DataTable GetDataTable(string connection, string sql, CommandType cmdType)
        {
            DataTable dt = new DataTable();
            OleDbDataAdapter sda = null;
            OleDbCommand cmd = null;

            try
            {
                cmd = new OleDbCommand();

                if (m_oleConn == null)
                {
                    m_oleConn = this.OpenConnection(connection);
                    cmd.Connection = m_oleConn;
                }
                else
                {
                    cmd.Connection = m_oleConn;
                    cmd.Transaction = m_oleTrans;
                }

                cmd.CommandText = sql;
                cmd.CommandType = cmdType;

                // The adapter runs the command on the connection opened above. Fill adds the
                // columns of the result and one row per record to the table.
                sda = new OleDbDataAdapter();
                sda.SelectCommand = cmd;

                sda.Fill(dt);
            }
            catch (Exception e)
            {
                throw e;
            }
            finally
            {
                if (this.OleTrans == null)
                {
                    if (m_oleConn != null)
                    {
                        m_oleConn.Close();
                        m_oleConn = null;
                    }

                    if (cmd != null)
                    {
                        cmd.Dispose();
                        cmd = null;
                    }
                }

                // The adapter is disposed in both modes; nothing after Fill needs it.
                if (sda != null)
                {
                    sda.Dispose();
                    sda = null;
                }
            }

            return dt;
        }

        /// <summary>
        /// 执行查询语句，返回DataTable
        /// </summary>
        /// <param name="connection">连接字符串</param>
        /// <param name="sql">T-SQL</param>
        /// <param name="cmdType">命令类型(存储过程, 文本, 等等)</param>
        /// <param name="parameters">参数</param>
        /// <returns>DataTable</returns>
        public DataTable GetDataTable(string connection, string sql, CommandType cmdType, IList<OleDbParameter> parameters)
        {
            DataTable dt = new DataTable();
            OleDbDataAdapter sda = null;
            OleDbCommand cmd = null;

            try
            {
                cmd = new OleDbCommand();

                if (m_oleConn == null)
                {
                    m_oleConn = this.OpenConnection(connection);
                    cmd.Connection = m_oleConn;
                }
                else
                {
                    cmd.Connection = m_oleConn;
                    cmd.Transaction = m_oleTrans;
                }

                cmd.CommandText = sql;
                cmd.CommandType = cmdType;

                //把输入参数赋值给Command的参数
                for (int i = 0; i < parameters.Count; i++)
                {
                    cmd.Parameters.Add(parameters[i]);
                }

                sda = new OleDbDataAdapter();
                sda.SelectCommand = cmd;

                sda.Fill(dt);
            }
            catch (Exception e)
            {
                throw e;
            }
            finally
            {
                // The caller's parameters are released, so the same list can be passed again.
                if (cmd != null)
                {
                    cmd.Parameters.Clear();
                }

                if (this.OleTrans == null)
                {
                    if (m_oleConn != null)
                    {
                        m_oleConn.Close();
                        m_oleConn = null;
                    }

                    if (cmd != null)
                    {
                        cmd.Dispose();
                        cmd = null;
                    }
                }

                if (sda != null)
                {
                    sda.Dispose();
                    sda = null;
                }
            }

            return dt;
        }

        /// <summary>
        /// 执行查询语句，返回DataTable
        /// </summary>
        /// <param name="connection">连接字符串</param>
        /// <param name="sql">T-SQL</param>
        /// <param name="pageIndex">分页页码</param>
        /// <param name="pageSize">分页容量</param>
        /// <returns>DataTable</returns>
        public DataTable GetDataTable(string connection, string sql, int pageIndex, int pageSize)
        {
            // Paged overload using CommandType.Text and no parameters.
            return this.GetDataTable(connection, sql, CommandType.Text, pageIndex, pageSize);
        }

        /// <summary>
        /// 执行查询语句，返回DataTable
        /// </summary>
        /// <param name="connection">连接字符串</param>
        /// <param name="sql">T-SQL</param>
        /// <param name="cmdType">命令类型(存储过程, 文本, 等等)</param>
        /// <param name="pageIndex">分页页码</param>
        /// <param name="pageSize">分页容量</param>
        /// <returns>DataTable</returns>
        public DataTable GetDataTable(string connection, string sql, CommandType cmdType, int pageIndex, int pageSize)
        {
            DataTable dt = new DataTable();
            int intStart = 0;
            int intEnd = 0;
            int intCont = 0;
            DataRow dr = null;
            OleDbDataReader dr1 = null;
            OleDbCommand cmd = null;

            try
            {
                // Page numbers are 1-based; page 0 or a negative page is read as page 1.
                if (pageIndex < 1) pageIndex = 1;

                // These are the zero-based positions of the page's first and last rows. Example:
                // pageSize 10 and pageIndex 3 give intStart 20 and intEnd 29, which are rows 21 to
                // 30 in the 1-based count below.
                intStart = pageSize * (pageIndex - 1);
                intEnd = intStart + pageSize - 1;

                cmd = new OleDbCommand();

                if (m_oleConn == null)
                {
                    m_oleConn = this.OpenConnection(connection);
                    cmd.Connection = m_oleConn;
                }
                else
                {
                    cmd.Connection = m_oleConn;
                    cmd.Transaction = m_oleTrans;
                }

                cmd.CommandText = sql;
                cmd.CommandType = cmdType;

                // Paging is done on the client: every row before the page is read from the reader
                // and skipped, so later pages cost a read of all rows up to them.
                dr1 = cmd.ExecuteReader();

                //返回表结构
                for (int i = 0; i < dr1.FieldCount; i++)
                {
                    // Columns are copied from the reader's names and .NET types. A result with two
                    // columns of the same name makes Columns.Add throw.
                    dt.Columns.Add(dr1.GetName(i), dr1.GetFieldType(i));
                }

                while (dr1.Read())
                {
                    // intCont is the 1-based number of the row just read. With intStart 20 and
                    // intEnd 29, rows 21 through 30 are added: ten rows. With pageSize 0 the
                    // bounds become intStart 0 and intEnd -1, so exactly one row is returned for
                    // any page.
                    intCont++;
                    if (intCont > intStart)
                    {
                        dr = dt.NewRow();
                        for (int i = 0; i < dt.Columns.Count; i++)
                        {
                            dr[i] = dr1.GetValue(i);
                        }

                        dt.Rows.Add(dr);
                    }
                    // Checked after the add, so the row numbered intEnd + 1 is still included.
                    // Reading stops there without consuming the rest of the result.
                    if (intCont > intEnd)
                    {
                        break;
                    }
                }
            }
            catch (Exception e)
            {
                throw e;
            }
            finally
            {
                // The reader is closed in both modes. Inside a transaction the connection stays
                // open, and a reader left open would block other commands on it.
                if (dr1 != null)
                {
                    dr1.Close();
                    dr1 = null;
                }

                if (this.OleTrans == null)
                {
                    if (m_oleConn != null)
                    {
                        m_oleConn.Close();
                        m_oleConn = null;
                    }

                    if (cmd != null)
                    {
                        cmd.Dispose();
                        cmd = null;
                    }
                }
            }

            return dt;
        }

        /// <summary>
        /// 执行查询语句，返回DataTable
        /// </summary>
        /// <param name="connection">连接字符串</param>
        /// <param name="sql">T-SQL</param>
        /// <param name="pageIndex">分页页码</param>
        /// <param name="pageSize">分页容量</param>
        /// <param name="parameters">参数</param>
        /// <returns>DataTable</returns>
        public DataTable GetDataTable(string connection, string sql, int pageIndex, int pageSize, IList<OleDbParameter> parameters)
        {
            // Paged overload using CommandType.Text and the caller's parameters.
            return this.GetDataTable(connection, sql, CommandType.Text, pageIndex, pageSize, parameters);
        }

        /// <summary>
        /// 执行查询语句，返回DataTable
        /// </summary>
        /// <param name="connection">连接字符串</param>
        /// <param name="sql">T-SQL</param>
        /// <param name="cmdType">命令类型(存储过程, 文本, 等等)</param>
        /// <param name="pageIndex">分页页码</param>
        /// <param name="pageSize">分页容量</param>
        /// <param name="parameters">参数</param>
        /// <returns>DataTable</returns>
        public DataTable GetDataTable(string connection, string sql, CommandType cmdType, int pageIndex, int pageSize, IList<OleDbParameter> parameters)
        {
            DataTable dt = new DataTable();
            int intStart = 0;
            int intEnd = 0;
            int intCont = 0;
            DataRow dr = null;
            OleDbDataReader dr1 = null;
            OleDbCommand cmd = null;

            try
            {
                if (pageIndex < 1) pageIndex = 1;

                // Same page bounds as the paged overload without parameters. Example: pageSize 5
                // and pageIndex 2 give intStart 5 and intEnd 9, so rows 6 to 10 are returned.
                intStart = pageSize * (pageIndex - 1);
                intEnd = intStart + pageSize - 1;

                cmd = new OleDbCommand();

                if (m_oleConn == null)
                {
                    m_oleConn = this.OpenConnection(connection);
                    cmd.Connection = m_oleConn;
                }
                else
                {
                    cmd.Connection = m_oleConn;
                    cmd.Transaction = m_oleTrans;
                }

                cmd.CommandText = sql;
                cmd.CommandType = cmdType;

                //把输入参数赋值给Command的参数
                for (int i = 0; i < parameters.Count; i++)
                {
                    cmd.Parameters.Add(parameters[i]);
                }

                // Parameters are attached before the reader opens and stay attached until the
                // finally block.
                dr1 = cmd.ExecuteReader();

                //返回表结构
                for (int i = 0; i < dr1.FieldCount; i++)
                {
                    dt.Columns.Add(dr1.GetName(i), dr1.GetFieldType(i));
                }

                while (dr1.Read())
                {
                    intCont++;
                    if (intCont > intStart)
                    {
                        dr = dt.NewRow();
                        for (int i = 0; i < dt.Columns.Count; i++)
                        {
                            dr[i] = dr1.GetValue(i);
                        }

                        dt.Rows.Add(dr);
                    }
                    if (intCont > intEnd)
                    {
                        break;
                    }
                }
            }
            catch (Exception e)
            {
                throw e;
            }
            finally
            {
                // The reader is closed first, then the parameters are cleared, then the connection
                // is closed when no transaction is set.
                if (dr1 != null)
                {
                    dr1.Close();
                    dr1 = null;
                }

                // The caller's parameters are released, so the same list can be passed again.
                if (cmd != null)
                {
                    cmd.Parameters.Clear();
                }

                if (this.OleTrans == null)
                {
                    if (m_oleConn != null)
                    {
                        m_oleConn.Close();
                        m_oleConn = null;
                    }

                    if (cmd != null)
                    {
                        cmd.Dispose();
                        cmd = null;
                    }
                }
            }

            return dt;
        }

        #region IDisposable 成员

        /// <summary>
        /// Public entry to the managed cleanup path.
        /// </summary>
        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Disposes the held connection, including one handed in through OleConn. An object sharing
        /// an AccesssTransaction connection should therefore be disposed only after Commit or
        /// Rollback. The transaction reference is only dropped here; AccesssTransaction disposes
        /// the transaction itself.
        /// </summary>
        private void Dispose(Boolean disposing)
        {
            if (disposing)
            {
                if (m_oleConn != null)
                {
                    m_oleConn.Dispose();
                    m_oleConn = null;
                }

                m_oleTrans = null;
            }
        }

        #endregion
    }
}
