/*
 * Holds one user's configuration as a serializable object; every setting, including counts and
 * sizes, is a string passed unchanged between property and private field. The one-argument
 * constructor sets only ID, so the rest stays null until assigned, and callers reading numeric
 * settings must parse them and deal with null or bad text themselves.
 */
using System;

namespace weldaTor.Soft.Model
{
    /// <summary>
    /// 用户配置信息 的摘要说明
    /// </summary>
    [Serializable]
    public class UserCfgInfo
    {

        #region 定义、获取、设置数据
        private String _id;
        private String _userGuid;
        private String _buttonRow;
        private String _buttonSort;
        private String _buttonSize;
        private String _groupNum;
        /// <summary>
        /// Both key settings share names with ModifierKey and MainKey on ButtonMsgInfo but live in
        /// separate fields; nothing here copies them or keeps them in step.
        /// </summary>
        private String _ModifierKey;
        private String _MainKey;

        /// <summary>
        /// 构造函数
        /// </summary>
        public UserCfgInfo()
        {

        }

        /// <summary>
        /// 构造函数重载1
        /// </summary>
        public UserCfgInfo(string id)
        {
            this._id = id;
        }

        public String ID
        {
            get { return _id; }
            set { _id = value; }
        }
        public String UserGuid
        {
            get { return _userGuid; }
            set { _userGuid = value; }
        }
        public String ButtonRow
        {
            get { return _buttonRow; }
            set { _buttonRow = value; }
        }
        public String ButtonSort
        {
            get { return _buttonSort; }
            set { _buttonSort = value; }
        }
        public String ButtonSize
        {
            get { return _buttonSize; }
            set { _buttonSize = value; }
        }
        public String GroupNum
        {
            get { return _groupNum; }
            set { _groupNum = value; }
        }
        public String ModifierKey
        {
            get { return _ModifierKey; }
            set { _ModifierKey = value; }
        }
        public String MainKey
        {
            get { return _MainKey; }
            set { _MainKey = value; }
        }
        #endregion
    }
}
