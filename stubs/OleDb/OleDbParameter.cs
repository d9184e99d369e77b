// Stand-in for System.Data.OleDb.OleDbParameter of the .NET Framework (Mono leaves OleDb
// unimplemented): the name, type, direction and value of one positional parameter.
namespace System.Data.OleDb
{
    /// <summary>
    /// 命令参数；按在集合中的位置绑定，名称只用于查找
    /// </summary>
    public class OleDbParameter : ICloneable
    {
        #region Property

        /// <summary>
        /// Only used by OleDbParameterCollection's lookup by name; binding ignores it.
        /// </summary>
        public string ParameterName { get; set; }

        public OleDbType OleDbType { get; set; } = OleDbType.VarChar;

        public ParameterDirection Direction { get; set; } = ParameterDirection.Input;

        public object Value { get; set; }

        /// <summary>
        /// The collection that holds this parameter, or null.
        /// </summary>
        internal OleDbParameterCollection Parent { get; set; }

        #endregion

        #region Method

        /// <summary>
        /// A copy with the same name, type, direction and value, in no collection.
        /// </summary>
        object ICloneable.Clone()
        {
            OleDbParameter copy = (OleDbParameter)MemberwiseClone();
            copy.Parent = null;
            return copy;
        }

        /// <summary>
        /// The value as it is handed to SQLite: null and DBNull give NULL, Boolean gives 1 or 0,
        /// VarChar gives text; any other type passes the value through.
        /// </summary>
        internal object GetSqliteValue()
        {
            if (Value == null || Value is DBNull)
            {
                return DBNull.Value;
            }
            if (OleDbType == OleDbType.Boolean)
            {
                return Convert.ToBoolean(Value) ? 1L : 0L;
            }
            if (OleDbType == OleDbType.VarChar)
            {
                return Convert.ToString(Value, Globalization.CultureInfo.InvariantCulture);
            }
            return Value;
        }

        #endregion
    }
}
