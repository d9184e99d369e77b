using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;

namespace weldaTor.Soft.Utility
{
    /// <summary>
    /// 图片与 Base64 字符串（PNG）互相转换，用于在数据库中保存按钮图标
    /// </summary>
    public class BitMap2Base64
    {
        #region 转换
        /// <summary>
        /// 图片转为 Base64 字符串
        /// </summary>
        /// <param name="bmp">图片</param>
        /// <returns>PNG 数据的 Base64 字符串</returns>
        public static string BitmapToBase64String(Bitmap bmp)
        {
            using (MemoryStream ms = new MemoryStream())
            {
                bmp.Save(ms, ImageFormat.Png);
                return Convert.ToBase64String(ms.ToArray());
            }
        }

        /// <summary>
        /// Base64 字符串转为图片
        /// </summary>
        /// <param name="base64">PNG 数据的 Base64 字符串</param>
        /// <returns>图片（数据流随图片保留，不关闭）</returns>
        public static Bitmap Base64StringToBitmap(string base64)
        {
            return new Bitmap(new MemoryStream(Convert.FromBase64String(base64)));
        }
        #endregion
    }
}
