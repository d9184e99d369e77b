// Stand-in for System.Data.OleDb.OleDbCommand of the .NET Framework (Mono leaves OleDb
// unimplemented): runs Jet SQL on SQLite, with parameters bound by position as Jet binds them.
using System.Text;
using System.Text.RegularExpressions;
using Mono.Data.Sqlite;

namespace System.Data.OleDb
{
    /// <summary>
    /// 数据库命令
    /// </summary>
    public class OleDbCommand : IDisposable
    {
        private static readonly Regex DeleteStar = new Regex(@"^\s*DELETE\s+\*\s+FROM\b", RegexOptions.IgnoreCase);
        private static readonly Regex Identity = new Regex(@"^\s*SELECT\s+@@IDENTITY\s*;?\s*$", RegexOptions.IgnoreCase);

        private readonly OleDbParameterCollection _parameters = new OleDbParameterCollection();

        public OleDbCommand()
        {
            CommandType = CommandType.Text;
        }

        public OleDbCommand(string cmdText, OleDbConnection connection) : this()
        {
            CommandText = cmdText;
            Connection = connection;
        }

        #region Property

        public OleDbConnection Connection { get; set; }

        public OleDbTransaction Transaction { get; set; }

        public string CommandText { get; set; }

        public CommandType CommandType { get; set; }

        public OleDbParameterCollection Parameters
        {
            get { return _parameters; }
        }

        #endregion

        #region Method

        public int ExecuteNonQuery()
        {
            using (SqliteCommand cmd = CreateSqliteCommand())
            {
                return cmd.ExecuteNonQuery();
            }
        }

        public object ExecuteScalar()
        {
            using (SqliteCommand cmd = CreateSqliteCommand())
            {
                return cmd.ExecuteScalar();
            }
        }

        public OleDbDataReader ExecuteReader()
        {
            SqliteCommand cmd = CreateSqliteCommand();
            try
            {
                return new OleDbDataReader(cmd, cmd.ExecuteReader());
            }
            catch
            {
                cmd.Dispose();
                throw;
            }
        }

        public void Dispose()
        {
        }

        /// <summary>
        /// A SQLite command for the rewritten text, on this command's connection and transaction,
        /// with one unnamed parameter per entry of Parameters, in their order.
        /// </summary>
        internal SqliteCommand CreateSqliteCommand()
        {
            if (Connection == null || Connection.Inner == null)
            {
                throw new InvalidOperationException("The command needs an open connection.");
            }

            SqliteCommand cmd = Connection.Inner.CreateCommand();
            cmd.CommandText = ToSqlite(CommandText);
            if (Transaction != null)
            {
                cmd.Transaction = Transaction.Inner;
            }
            for (int i = 0; i < _parameters.Count; i++)
            {
                SqliteParameter p = new SqliteParameter();
                p.Value = _parameters[i].GetSqliteValue();
                cmd.Parameters.Add(p);
            }
            return cmd;
        }

        /// <summary>
        /// Rewrites the Jet SQL that SQLite lacks: "DELETE * FROM" loses its star, @@IDENTITY
        /// becomes the connection's last inserted row id, and every @Name placeholder outside
        /// quotes and brackets becomes "?", so values bind by position and names are not matched.
        /// </summary>
        private static string ToSqlite(string sql)
        {
            sql = DeleteStar.Replace(sql ?? string.Empty, "DELETE FROM");
            sql = Identity.Replace(sql, "SELECT last_insert_rowid()");

            StringBuilder sb = new StringBuilder(sql.Length);
            int i = 0;
            while (i < sql.Length)
            {
                char c = sql[i];
                if (c == '\'' || c == '"' || c == '[')
                {
                    // Copy the quoted text or bracketed name whole; a doubled quote stays inside.
                    char close = c == '[' ? ']' : c;
                    int end = i + 1;
                    while (end < sql.Length)
                    {
                        if (sql[end] == close)
                        {
                            if (close != ']' && end + 1 < sql.Length && sql[end + 1] == close)
                            {
                                end += 2;
                                continue;
                            }
                            break;
                        }
                        end++;
                    }
                    end = Math.Min(end + 1, sql.Length);
                    sb.Append(sql, i, end - i);
                    i = end;
                }
                else if (c == '@' && i + 1 < sql.Length && IsNameChar(sql[i + 1]))
                {
                    i++;
                    while (i < sql.Length && IsNameChar(sql[i]))
                    {
                        i++;
                    }
                    sb.Append('?');
                }
                else
                {
                    sb.Append(c);
                    i++;
                }
            }
            return sb.ToString();
        }

        private static bool IsNameChar(char c)
        {
            return char.IsLetterOrDigit(c) || c == '_';
        }

        #endregion
    }
}
