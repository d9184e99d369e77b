// Stand-in for System.Data.OleDb.OleDbType of the .NET Framework (Mono leaves OleDb
// unimplemented): only the members the data layer names, with the framework's values.
namespace System.Data.OleDb
{
    /// <summary>
    /// 参数的数据类型
    /// </summary>
    public enum OleDbType
    {
        /// <summary>
        /// Yes/No; stored as 1 or 0.
        /// </summary>
        Boolean = 11,
        /// <summary>
        /// Date (yyyymmdd).
        /// </summary>
        DBDate = 133,
        /// <summary>
        /// Text; stored as a string.
        /// </summary>
        VarChar = 200
    }
}
