// Stand-in for System.Data.OleDb.OleDbTransaction of the .NET Framework (Mono leaves OleDb
// unimplemented): a transaction of a SQLite connection.
using Mono.Data.Sqlite;

namespace System.Data.OleDb
{
    /// <summary>
    /// 连接上的事务
    /// </summary>
    public class OleDbTransaction : IDisposable
    {
        internal OleDbTransaction(SqliteTransaction inner)
        {
            Inner = inner;
        }

        internal SqliteTransaction Inner { get; private set; }

        #region Method

        public void Commit()
        {
            Inner.Commit();
        }

        public void Rollback()
        {
            Inner.Rollback();
        }

        /// <summary>
        /// Rolls back work that was neither committed nor rolled back, while the connection is
        /// still open; a closed connection has already dropped it.
        /// </summary>
        public void Dispose()
        {
            if (Inner != null)
            {
                Inner.Dispose();
                Inner = null;
            }
        }

        #endregion
    }
}
