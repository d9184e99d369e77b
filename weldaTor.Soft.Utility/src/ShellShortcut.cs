/*
 * Resolves a .lnk file to its target path by parsing the Shell Link bytes directly. The
 * constructor reads the whole file and passes it to ReadTarget. ReadTarget skips the header and
 * the optional ID list, then builds the path from the LinkInfo block with the null-terminated
 * string readers. When no path can be built, the constructor keeps the .lnk path itself, and
 * malformed data surfaces as exceptions from the constructor.
 */
using System;
using System.IO;
using System.Text;

namespace weldaTor.Soft.Utility
{
    /// <summary>
    /// 快捷方式（.lnk）：从文件本身的 Shell Link 格式读出目标路径
    /// </summary>
    public class ShellShortcut
    {
        #region 常量
        /// <summary>
        /// Shell Link 头部长度
        /// </summary>
        private const int HEADERSIZE = 0x4C;
        /// <summary>
        /// LinkFlags：HasLinkTargetIDList
        /// </summary>
        private const int HASLINKTARGETIDLIST = 0x1;
        /// <summary>
        /// LinkFlags：HasLinkInfo
        /// </summary>
        private const int HASLINKINFO = 0x2;
        /// <summary>
        /// LinkInfoFlags：VolumeIDAndLocalBasePath
        /// </summary>
        private const int VOLUMEIDANDLOCALBASEPATH = 0x1;
        /// <summary>
        /// LinkInfoFlags：CommonNetworkRelativeLinkAndPathSuffix
        /// </summary>
        private const int COMMONNETWORKRELATIVELINK = 0x2;
        #endregion

        #region 定义
        /// <summary>
        /// Set once in the constructor and never changed; holds either the resolved target or the
        /// .lnk path.
        /// </summary>
        private string _path;

        /// <summary>
        /// 读取快捷方式
        /// </summary>
        /// <param name="lnkPath">.lnk 文件路径</param>
        public ShellShortcut(string lnkPath)
        {
            // 没有 LinkInfo 的快捷方式（如指向系统文件夹）保留快捷方式本身，由 Explorer.exe 打开
            _path = ReadTarget(File.ReadAllBytes(lnkPath)) ?? lnkPath;
        }

        /// <summary>
        /// 快捷方式的目标路径
        /// </summary>
        public string Path
        {
            get { return _path; }
        }
        #endregion

        #region 解析
        /// <summary>
        /// 从 Shell Link 数据读出目标路径，没有 LinkInfo 时为 null
        /// </summary>
        private static string ReadTarget(byte[] data)
        {
            // The first four bytes hold the header size, which must equal 0x4C; shorter files or
            // other values throw InvalidDataException out of the constructor.
            if (data.Length < HEADERSIZE || BitConverter.ToInt32(data, 0) != HEADERSIZE)
            {
                throw new InvalidDataException("不是有效的快捷方式文件");
            }
            // LinkFlags sit at offset 0x14 of the header and decide which optional blocks follow
            // it.
            int flags = BitConverter.ToInt32(data, 0x14);
            int pos = HEADERSIZE;
            if ((flags & HASLINKTARGETIDLIST) != 0)
            {
                // The ID list starts with a two-byte size that does not count itself, so skipping
                // it takes 2 + size bytes: a size of 0x14 moves pos from 0x4C to 0x62.
                pos += 2 + BitConverter.ToUInt16(data, pos);
            }
            if ((flags & HASLINKINFO) == 0)
            {
                return null;
            }

            // LinkInfo：各偏移都相对于 LinkInfo 开头
            int headerSize = BitConverter.ToInt32(data, pos + 4);
            int infoFlags = BitConverter.ToInt32(data, pos + 8);
            int localBasePathOffset = BitConverter.ToInt32(data, pos + 16);
            int networkLinkOffset = BitConverter.ToInt32(data, pos + 20);
            int suffixOffset = BitConverter.ToInt32(data, pos + 24);
            // A LinkInfo header of 0x24 bytes or more carries Unicode offsets at +28 and +32,
            // which are read instead of the ANSI offsets at +16 and +24.
            bool unicode = headerSize >= 0x24;

            string suffix = unicode
                ? UnicodeString(data, pos + BitConverter.ToInt32(data, pos + 32))
                : AnsiString(data, pos + suffixOffset);

            if ((infoFlags & VOLUMEIDANDLOCALBASEPATH) != 0)
            {
                string basePath = unicode
                    ? UnicodeString(data, pos + BitConverter.ToInt32(data, pos + 28))
                    : AnsiString(data, pos + localBasePathOffset);
                // A local target is the base path with the common suffix appended directly, with
                // no separator added.
                return basePath + suffix;
            }
            if ((infoFlags & COMMONNETWORKRELATIVELINK) != 0)
            {
                // CommonNetworkRelativeLink：NetNameOffset 大于 0x14 时带 Unicode 名称
                int link = pos + networkLinkOffset;
                int netNameOffset = BitConverter.ToInt32(data, link + 8);
                string netName = netNameOffset > 0x14
                    ? UnicodeString(data, link + BitConverter.ToInt32(data, link + 20))
                    : AnsiString(data, link + netNameOffset);
                // A network target joins share name and suffix with a backslash, e.g.
                // "\\srv\share" and "dir\a.txt" give "\\srv\share\dir\a.txt"; an empty suffix
                // leaves the share name alone.
                return suffix.Length == 0 ? netName : netName + "\\" + suffix;
            }
            // With neither location flag set the result is null, so the constructor keeps the .lnk
            // path.
            return null;
        }

        /// <summary>
        /// 以 0 结尾的 ANSI 字符串
        /// </summary>
        private static string AnsiString(byte[] data, int start)
        {
            int end = start;
            // Scans byte by byte to the terminating zero; without one the index runs past the
            // array and throws IndexOutOfRangeException.
            while (data[end] != 0)
            {
                end++;
            }
            return Encoding.Default.GetString(data, start, end - start);
        }

        /// <summary>
        /// 以 0 结尾的 UTF-16 字符串
        /// </summary>
        private static string UnicodeString(byte[] data, int start)
        {
            int end = start;
            // Steps two bytes at a time from start and stops at a zero UTF-16 code unit, so the
            // byte count decoded excludes the terminator.
            while (data[end] != 0 || data[end + 1] != 0)
            {
                end += 2;
            }
            return Encoding.Unicode.GetString(data, start, end - start);
        }
        #endregion
    }
}
