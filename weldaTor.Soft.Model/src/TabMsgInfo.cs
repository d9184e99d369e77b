/*
 * Holds one tab record as a serializable object whose properties pass values straight to and from
 * private fields, tied to a user only by the UserGuid string.
 */
using System;

namespace weldaTor.Soft.Model
{
    /// <summary>
    /// 页签消息类
    /// </summary>
    [Serializable]
    public class TabMsgInfo
    {
        #region 定义、获取、设置数据
        private String _id;
        private String _TabGuid;
        private String _TabName;
        /// <summary>
        /// Index and IsVisable are strings, not numbers or bools, so ordering tabs by Index
        /// compares text unless callers parse it: "10" sorts before "9" as text, and a null or
        /// non-numeric value must be handled by the caller.
        /// </summary>
        private String _Index;
        private String _UserGuid;
        private String _IsVisable;

        /// <summary>
        /// 构造函数
        /// </summary>
        public TabMsgInfo()
        {

        }

        /// <summary>
        /// 构造函数重载1
        /// </summary>
        public TabMsgInfo(string id)
        {
            this._id = id;
        }

        public String ID
        {
            get { return _id; }
            set { _id = value; }
        }
        public String TabGuid
        {
            get { return _TabGuid; }
            set { _TabGuid = value; }
        }
        public String TabName
        {
            get { return _TabName; }
            set { _TabName = value; }
        }
        public String Index
        {
            get { return _Index; }
            set { _Index = value; }
        }
        public String UserGuid
        {
            get { return _UserGuid; }
            set { _UserGuid = value; }
        }
        public String IsVisable
        {
            get { return _IsVisable; }
            set { _IsVisable = value; }
        }

        #endregion
    }
}
