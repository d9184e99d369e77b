// Stand-in for System.Data.OleDb.OleDbDataReader of the .NET Framework (Mono leaves OleDb
// unimplemented): a forward-only reader over a SQLite result.
using Mono.Data.Sqlite;

namespace System.Data.OleDb
{
    /// <summary>
    /// 只进结果集读取器
    /// </summary>
    public class OleDbDataReader : IDisposable
    {
        private SqliteCommand _cmd;
        private SqliteDataReader _reader;

        internal OleDbDataReader(SqliteCommand cmd, SqliteDataReader reader)
        {
            _cmd = cmd;
            _reader = reader;
        }

        #region Method

        public int FieldCount
        {
            get { return _reader.FieldCount; }
        }

        public string GetName(int ordinal)
        {
            return _reader.GetName(ordinal);
        }

        /// <summary>
        /// The type of the column as the schema declares it: INTEGER gives Int64, TEXT String,
        /// BOOLEAN Boolean.
        /// </summary>
        public Type GetFieldType(int ordinal)
        {
            return _reader.GetFieldType(ordinal);
        }

        public bool Read()
        {
            return _reader.Read();
        }

        public object GetValue(int ordinal)
        {
            return _reader.GetValue(ordinal);
        }

        /// <summary>
        /// Closes the reader and frees its command; the connection stays open.
        /// </summary>
        public void Close()
        {
            if (_reader != null)
            {
                _reader.Close();
                _reader = null;
            }
            if (_cmd != null)
            {
                _cmd.Dispose();
                _cmd = null;
            }
        }

        public void Dispose()
        {
            Close();
        }

        #endregion
    }
}
