/*
 * Holds one node of a type hierarchy as a serializable object; a node points to its parent only
 * through ParentGuid matching another node's TypeGuid, and nothing here checks that the parent
 * exists or that no cycle forms.
 */
using System;

namespace weldaTor.Soft.Model
{
    /// <summary>
    /// Mome分类体系 的摘要说明
    /// </summary>
    [Serializable]
    public class MomoTreeInfo
    {
        #region 定义、获取、设置数据
        private String _UserGuid;
        private String _TypeGuid;
        private String _TypeName;
        private bool _IsChild;
        private String _ParentGuid;

        public MomoTreeInfo()
        {

        }

        /// <summary>
        /// Sets only TypeGuid; UserGuid, TypeName and ParentGuid stay null and IsChild stays false.
        /// </summary>
        public MomoTreeInfo(string typeGuid)
        {
            this._TypeGuid = typeGuid;
        }

        public String UserGuid
        {
            get { return _UserGuid; }
            set { _UserGuid = value; }
        }
        public String TypeGuid
        {
            get { return _TypeGuid; }
            set { _TypeGuid = value; }
        }
        public String TypeName
        {
            get { return _TypeName; }
            set { _TypeName = value; }
        }
        public bool IsChild
        {
            get { return _IsChild; }
            set { _IsChild = value; }
        }
        public String ParentGuid
        {
            get { return _ParentGuid; }
            set { _ParentGuid = value; }
        }

        #endregion
    }
}
