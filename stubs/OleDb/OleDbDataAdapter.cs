// Stand-in for System.Data.OleDb.OleDbDataAdapter of the .NET Framework (Mono leaves OleDb
// unimplemented): fills a DataTable or DataSet with typed columns from its select command.
using Mono.Data.Sqlite;

namespace System.Data.OleDb
{
    /// <summary>
    /// 数据适配器（只用于查询填充）
    /// </summary>
    public class OleDbDataAdapter : IDisposable
    {
        public OleDbDataAdapter()
        {
        }

        public OleDbDataAdapter(string selectCommandText, OleDbConnection selectConnection)
        {
            SelectCommand = new OleDbCommand(selectCommandText, selectConnection);
        }

        #region Method

        public OleDbCommand SelectCommand { get; set; }

        /// <summary>
        /// Adds the result's columns (typed as the schema declares them) and rows to the table;
        /// returns the number of rows added.
        /// </summary>
        public int Fill(DataTable dataTable)
        {
            using (SqliteCommand cmd = SelectCommand.CreateSqliteCommand())
            using (SqliteDataAdapter sda = new SqliteDataAdapter(cmd))
            {
                return sda.Fill(dataTable);
            }
        }

        /// <summary>
        /// Fills the result into the data set's table "Table", as the framework names it.
        /// </summary>
        public int Fill(DataSet dataSet)
        {
            using (SqliteCommand cmd = SelectCommand.CreateSqliteCommand())
            using (SqliteDataAdapter sda = new SqliteDataAdapter(cmd))
            {
                return sda.Fill(dataSet);
            }
        }

        public void Dispose()
        {
        }

        #endregion
    }
}
