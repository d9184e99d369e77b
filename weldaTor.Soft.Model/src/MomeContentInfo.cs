/*
 * Holds one content record as a serializable data object: string properties plus one bool, each
 * reading and writing its private field directly with no validation. Because the class is marked
 * Serializable, binary serialization stores the private fields by name, so renaming them changes
 * the stored form.
 */
using System;

namespace weldaTor.Soft.Model
{
    /// <summary>
    /// 备忘内容信息类
    /// </summary>
    [Serializable]
    public class MomeContentInfo
    {
        #region 定义、获取、设置数据
        private String _ID;
        private String _MomeGuid;
        private String _Content;
        private String _TypeGuid;
        /// <summary>
        /// Date and time are separate strings; combining and parsing them is left to callers, and a
        /// null or malformed value is not caught here.
        /// </summary>
        private String _RemindDate;
        private String _RemindTime;
        private bool _IsRemind;

        /// <summary>
        /// 构造函数
        /// </summary>
        public MomeContentInfo()
        {

        }

        /// <summary>
        /// 构造函数重载1
        /// </summary>
        public MomeContentInfo(string id)
        {
            this._ID = id;
        }

        public String ID
        {
            get { return _ID; }
            set { _ID = value; }
        }
        public String MomeGuid
        {
            get { return _MomeGuid; }
            set { _MomeGuid = value; }
        }
        public String Content
        {
            get { return _Content; }
            set { _Content = value; }
        }
        public String TypeGuid
        {
            get { return _TypeGuid; }
            set { _TypeGuid = value; }
        }
        public String RemindDate
        {
            get { return _RemindDate; }
            set { _RemindDate = value; }
        }
        public String RemindTime
        {
            get { return _RemindTime; }
            set { _RemindTime = value; }
        }
        public bool IsRemind
        {
            get { return _IsRemind; }
            set { _IsRemind = value; }
        }

        #endregion
    }
}
