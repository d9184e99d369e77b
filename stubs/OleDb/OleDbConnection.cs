// Stand-in for System.Data.OleDb.OleDbConnection of the .NET Framework (Mono leaves OleDb
// unimplemented): a Jet connection string opens the SQLite file named by its Data Source.
using System.IO;
using Mono.Data.Sqlite;

namespace System.Data.OleDb
{
    /// <summary>
    /// 数据库连接；Provider 与数据库密码被接受并忽略
    /// </summary>
    public class OleDbConnection : IDisposable
    {
        private readonly string _connectionString;

        public OleDbConnection(string connectionString)
        {
            _connectionString = connectionString;
        }

        /// <summary>
        /// The open SQLite connection, or null while closed.
        /// </summary>
        internal SqliteConnection Inner { get; private set; }

        #region Method

        /// <summary>
        /// Opens the file named by Data Source (backslashes read as path separators). Like Jet,
        /// it never creates a database: a missing file throws.
        /// </summary>
        public void Open()
        {
            string path = GetDataSource(_connectionString).Replace('\\', Path.DirectorySeparatorChar);
            if (!File.Exists(path))
            {
                throw new FileNotFoundException("Could not find file '" + path + "'.", path);
            }

            SqliteConnectionStringBuilder builder = new SqliteConnectionStringBuilder();
            builder.DataSource = path;
            builder.FailIfMissing = true;

            SqliteConnection conn = new SqliteConnection(builder.ToString());
            conn.Open();
            Inner = conn;
        }

        public void Close()
        {
            if (Inner != null)
            {
                Inner.Close();
                Inner.Dispose();
                Inner = null;
            }
        }

        public OleDbTransaction BeginTransaction(IsolationLevel isolationLevel)
        {
            if (Inner == null)
            {
                throw new InvalidOperationException("BeginTransaction requires an open connection.");
            }
            return new OleDbTransaction(Inner.BeginTransaction(isolationLevel));
        }

        public void Dispose()
        {
            Close();
        }

        /// <summary>
        /// The value of the "Data Source" key; every other key is ignored.
        /// </summary>
        private static string GetDataSource(string connectionString)
        {
            foreach (string part in (connectionString ?? string.Empty).Split(';'))
            {
                int eq = part.IndexOf('=');
                if (eq > 0 && string.Equals(part.Substring(0, eq).Trim(), "Data Source", StringComparison.OrdinalIgnoreCase))
                {
                    return part.Substring(eq + 1).Trim();
                }
            }
            throw new ArgumentException("The connection string names no Data Source.");
        }

        #endregion
    }
}
