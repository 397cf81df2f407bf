/*
 * Holds file extension constants for bundle, bytes, 7z and pkg files, plus a maximum size value.
 */
namespace SevenZip
{
    public class SevenZipConst
    {
        public static readonly string needExtension = ".bundle";
        public static readonly string needBytesExtension = ".bytes";
        public static readonly string Extension = ".7z";
        public static readonly string dExtension = ".pkg";
        /// <summary>
        /// 209715200 equals 200 × 1024 × 1024.
        /// </summary>
        public static readonly long MaxSize = 209715200;
    }
}
