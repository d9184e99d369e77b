/*
 * Holds one user's ID, UserName and UserPSW strings as a serializable object whose properties read
 * and write private fields directly, with no checking or conversion of the stored values.
 */
using System;

namespace weldaTor.Soft.Model
{
    /// <summary>
    /// 用户信息类
    /// </summary>
    [Serializable]
    public class UserMsgInfo
    {
        #region 定义、获取、设置数据
        private String _id;
        private String _userName;
        private String _userPSW;

        /// <summary>
        /// 构造函数
        /// </summary>
        public UserMsgInfo()
        {

        }

        /// <summary>
        /// 构造函数重载1
        /// </summary>
        public UserMsgInfo(string id)
        {
            // Only ID is set; UserName and UserPSW stay null until assigned.
            this._id = id;
        }

        public String ID
        {
            get { return _id; }
            set { _id = value; }
        }
        public String UserName
        {
            get { return _userName; }
            set { _userName = value; }
        }
        public String UserPSW
        {
            get { return _userPSW; }
            set { _userPSW = value; }
        }
        #endregion
    }
}
