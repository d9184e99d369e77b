/*
 * Returns the shell-associated icon for files and, for directories, a 32×32 folder icon drawn at
 * run time. The drawn bitmap is written by IcoData as single-image .ico bytes and loaded back
 * through Icon's stream constructor, so no image file is needed.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;

namespace weldaTor.Soft.Utility
{
    /// <summary>
    /// 取得文件、文件夹的图标
    /// </summary>
    public class FileIcon
    {
        #region 图标
        /// <summary>
        /// 图标边长
        /// </summary>
        private const int SIZE = 32;

        /// <summary>
        /// 取得文件或文件夹的大图标
        /// </summary>
        /// <param name="path">文件或文件夹路径</param>
        /// <returns>图标</returns>
        public static Icon GetLageIcon(string path)
        {
            if (Directory.Exists(path))
            {
                return FolderIcon();
            }
            return Icon.ExtractAssociatedIcon(path);
        }

        /// <summary>
        /// 文件夹图标：画一个简单的文件夹，写成 .ico 数据后读入
        /// </summary>
        private static Icon FolderIcon()
        {
            using (Bitmap bmp = new Bitmap(SIZE, SIZE, PixelFormat.Format32bppArgb))
            {
                using (Graphics g = Graphics.FromImage(bmp))
                using (SolidBrush back = new SolidBrush(Color.FromArgb(230, 180, 60)))
                using (SolidBrush front = new SolidBrush(Color.FromArgb(250, 210, 90)))
                using (Pen edge = new Pen(Color.FromArgb(170, 120, 30)))
                {
                    g.Clear(Color.Transparent);
                    // 标签与后页
                    g.FillRectangle(back, 2, 5, 12, 4);
                    g.FillRectangle(back, 2, 8, 28, 20);
                    // 前页
                    g.FillRectangle(front, 2, 12, 28, 16);
                    g.DrawRectangle(edge, 2, 8, 27, 20);
                }
                // IcoData reads every pixel before the using block disposes bmp.
                return new Icon(new MemoryStream(IcoData(bmp)));
            }
        }

        /// <summary>
        /// 一幅 32 位图片的 .ico 文件数据（图标目录、BITMAPINFOHEADER、自下而上的 BGRA 像素、全零的 AND 掩码）
        /// </summary>
        private static byte[] IcoData(Bitmap bmp)
        {
            // The AND mask has one bit per pixel: 32 × 32 / 8 = 128 bytes. imageSize adds the
            // 40-byte header and 32 × 32 × 4 = 4096 pixel bytes, 4264 in all.
            int maskSize = SIZE * SIZE / 8;
            int imageSize = 40 + SIZE * SIZE * 4 + maskSize;
            using (MemoryStream ms = new MemoryStream())
            using (BinaryWriter w = new BinaryWriter(ms))
            {
                // ICONDIR
                w.Write((short)0);
                // Type 1 marks an icon rather than a cursor; the next value is the image count.
                w.Write((short)1);
                w.Write((short)1);
                // ICONDIRENTRY
                w.Write((byte)SIZE);
                w.Write((byte)SIZE);
                w.Write((byte)0);
                w.Write((byte)0);
                w.Write((short)1);
                w.Write((short)32);
                w.Write(imageSize);
                // Image data starts right after the 6-byte directory and its single 16-byte entry,
                // at offset 22.
                w.Write(6 + 16);
                // BITMAPINFOHEADER（高度含 AND 掩码，为两倍）
                w.Write(40);
                w.Write(SIZE);
                // Height is doubled because an icon bitmap stacks the colour rows and the mask
                // rows.
                w.Write(SIZE * 2);
                w.Write((short)1);
                w.Write((short)32);
                w.Write(0);
                // 4096 + 128 = 4224 bytes; compression 0 above means uncompressed, and the four
                // zeros after this are resolutions and colour counts.
                w.Write(SIZE * SIZE * 4 + maskSize);
                w.Write(0);
                w.Write(0);
                w.Write(0);
                w.Write(0);
                // 像素（自下而上）
                for (int y = SIZE - 1; y >= 0; y--)
                {
                    // Rows go bottom-up, as bitmaps store them, and each pixel is written in B, G,
                    // R, A order.
                    for (int x = 0; x < SIZE; x++)
                    {
                        Color c = bmp.GetPixel(x, y);
                        w.Write(c.B);
                        w.Write(c.G);
                        w.Write(c.R);
                        w.Write(c.A);
                    }
                }
                // AND 掩码：透明度由 alpha 决定
                w.Write(new byte[maskSize]);
                w.Flush();
                return ms.ToArray();
            }
        }
        #endregion
    }
}
