using System;
using System.Collections.Generic;
using weldaTor.Soft.Model;

namespace weldaTor.Soft.Utility
{
    /// <summary>
    /// 全局共享变量：配置、当前按钮与群组的信息，在各窗体与控件之间传递
    /// </summary>
    public class TabBtnUtility
    {
        #region 数据库与用户
        /// <summary>
        /// 数据库所在文件夹（以路径分隔符结尾）；为空时使用程序所在文件夹
        /// </summary>
        public static string ACCESSADDRESS = null;
        /// <summary>
        /// 默认用户
        /// </summary>
        public static string USERGUID = "8f2d6c1e-5b7a-4e39-9c04-3a1f0d2b6e58";
        #endregion

        #region 配置（与数据库默认行一致）
        /// <summary>
        /// 按钮列数
        /// </summary>
        public static int BUTTONROW = 5;
        /// <summary>
        /// 按钮行数
        /// </summary>
        public static int BUTTONSORT = 4;
        /// <summary>
        /// 按钮大小
        /// </summary>
        public static int BUTTONSIZE = 48;
        /// <summary>
        /// 群组个数
        /// </summary>
        public static int GROUPNUM = 3;
        /// <summary>
        /// 热键主键（Keys 的字节值，"50" 为 2）
        /// </summary>
        public static string MAINKEY = "50";
        /// <summary>
        /// 热键辅助键（WinHotKey.ModifierKeys 的字节值，"1" 为 Alt）
        /// </summary>
        public static string MODIFIERKEY = "1";
        /// <summary>
        /// 窗体宽度
        /// </summary>
        public static int FORMWIDTH = 245;
        /// <summary>
        /// 窗体高度
        /// </summary>
        public static int FORMHEIGHT = 221;
        /// <summary>
        /// 参数是否改变
        /// </summary>
        public static bool CfgIsChange = false;
        /// <summary>
        /// 是否自动隐藏
        /// </summary>
        public static bool IsAutoHide = false;
        #endregion

        #region 当前群组与按钮
        public static string TABITEMNAME;
        public static string TABINDEX;
        public static string TABGUID;
        public static string BUTTONID;
        public static string FILENAME;
        public static string FILEPATH;
        public static string FILETYPE;
        public static string IMAGENAME;
        /// <summary>
        /// 属性窗体编辑的按钮信息
        /// </summary>
        public static ButtonMsgInfo BUTTONINFO = new ButtonMsgInfo();
        /// <summary>
        /// 0 启动，1 粘贴复制的按钮，2 交换按钮
        /// </summary>
        public static int ISCOPYCHANGE = 0;
        /// <summary>
        /// 交换的两个按钮
        /// </summary>
        public static List<ButtonMsgInfo> iButtonList = new List<ButtonMsgInfo>();
        /// <summary>
        /// 拖拽的文件
        /// </summary>
        public static string[] FilePathDrop;
        #endregion

        #region 文字
        /// <summary>
        /// 帮助地址
        /// </summary>
        public static string HELPURL = "http://www.homepage.example/help";
        /// <summary>
        /// 未配置按钮的提示
        /// </summary>
        public static string DEFTOOTIP = "拖拽文件到按钮上即可添加，\n右击按钮可以配置。";
        #endregion
    }
}
