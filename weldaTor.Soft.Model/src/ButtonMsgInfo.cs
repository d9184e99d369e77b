/*
 * Holds one button's record as plain settable string properties, each backed by a private field
 * with no checks or conversion, so whatever a caller stores, including null, comes back unchanged.
 * Records link to others only through shared string values such as UserGuid and TabGuid, and
 * nothing here enforces that link.
 */
using System;

namespace weldaTor.Soft.Model
{
    /// <summary>
    /// 按钮信息类
    /// </summary>
    public class ButtonMsgInfo
    {
        #region 定义、获取、设置数据
        /// <summary>
        /// All fields start as null; the parameterless constructor sets none of them, and the
        /// one-argument constructor sets only this one.
        /// </summary>
        private String _id;
        private String _ButtonID;
        private String _FilePath;
        private String _FileName;
        private String _FileType;
        private String _UserGuid;
        private String _TabGuid;
        private String _ImageName;
        /// <summary>
        /// The key fields are kept as text, so reading them as keyboard keys, and handling empty or
        /// null values, is left to the code that reads them.
        /// </summary>
        private String _modifierKey;
        private String _mainKey;

        /// <summary>
        /// 构造函数
        /// </summary>
        public ButtonMsgInfo()
        {

        }

        /// <summary>
        /// 构造函数重载1
        /// </summary>
        public ButtonMsgInfo(string id)
        {
            this._id = id;
        }

        public String ID
        {
            get { return _id; }
            set { _id = value; }
        }
        public String ButtonID
        {
            get { return _ButtonID; }
            set { _ButtonID = value; }
        }
        public String FilePath
        {
            get { return _FilePath; }
            set { _FilePath = value; }
        }
        public String FileName
        {
            get { return _FileName; }
            set { _FileName = value; }
        }
        public String FileType
        {
            get { return _FileType; }
            set { _FileType = value; }
        }
        public String UserGuid
        {
            get { return _UserGuid; }
            set { _UserGuid = value; }
        }
        public String TabGuid
        {
            get { return _TabGuid; }
            set { _TabGuid = value; }
        }
        public String ImageName
        {
            get { return _ImageName; }
            set { _ImageName = value; }
        }
        public String ModifierKey
        {
            get { return _modifierKey; }
            set { _modifierKey = value; }
        }
        public String MainKey
        {
            get { return _mainKey; }
            set { _mainKey = value; }
        }
        #endregion
    }
}
