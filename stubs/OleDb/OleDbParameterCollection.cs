// Stand-in for System.Data.OleDb.OleDbParameterCollection of the .NET Framework (Mono leaves
// OleDb unimplemented): the ordered parameters of a command. As in the framework, a parameter
// belongs to one collection at a time: adding it again throws until Clear releases it.
using System.Collections.Generic;

namespace System.Data.OleDb
{
    /// <summary>
    /// 参数集合；顺序即绑定顺序
    /// </summary>
    public class OleDbParameterCollection
    {
        private readonly List<OleDbParameter> _items = new List<OleDbParameter>();

        #region Method

        public int Count
        {
            get { return _items.Count; }
        }

        public OleDbParameter this[int index]
        {
            get { return _items[index]; }
        }

        /// <summary>
        /// The first parameter with this name (case-insensitive, as the framework's lookup).
        /// </summary>
        public OleDbParameter this[string parameterName]
        {
            get
            {
                foreach (OleDbParameter p in _items)
                {
                    if (string.Equals(p.ParameterName, parameterName, StringComparison.OrdinalIgnoreCase))
                    {
                        return p;
                    }
                }
                throw new IndexOutOfRangeException("An OleDbParameter with ParameterName '" + parameterName + "' is not contained by this OleDbParameterCollection.");
            }
        }

        public OleDbParameter Add(OleDbParameter value)
        {
            if (value.Parent != null)
            {
                throw new ArgumentException("The OleDbParameter is already contained by another OleDbParameterCollection.");
            }
            value.Parent = this;
            _items.Add(value);
            return value;
        }

        public void Clear()
        {
            foreach (OleDbParameter p in _items)
            {
                p.Parent = null;
            }
            _items.Clear();
        }

        #endregion
    }
}
