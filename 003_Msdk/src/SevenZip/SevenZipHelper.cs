/*
 * Packs files into an archive of LZMA streams and unpacks such archives. To compress, ListFiles
 * collects the matching files under a folder into m_filesList. Each file goes into m_Dic, keyed by
 * its path relative to that folder and LZMA-compressed first when bCompressSubFile is set. m_Dic
 * is then written with BinaryFormatter, either as one file or as size-bounded groups, each of
 * which is also LZMA-compressed. To unpack, the outer file is LZMA-decoded, the dictionary is
 * deserialized through ArchiveBinder, and each entry is written under the output folder and
 * decoded next to itself. All state is static and shared between calls.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Text;
using UnityEngine;
using Object = System.Object;
namespace SevenZip
{
    public class SevenZipHelper
    {
        /// <summary>
        /// Filled by ListFiles and read by CompressFolder1 and BreakUp, so SevenZipCompressFolder
        /// must refill it before either of them runs.
        /// </summary>
        private static List<string> m_filesList;
        /// <summary>
        /// The dictionary being built for the current archive. It is cleared at the start of each
        /// archive.
        /// </summary>
        private static Dictionary<string, MemoryStream> m_Dic = new Dictionary<string, MemoryStream>();
        /// <summary>
        /// The base name for output archives, set in SevenZipCompressFolder.
        /// </summary>
        static string d7z = string.Empty;
        /// <summary>
        /// Maps a group index to the file paths in that group, built by BreakUp.
        /// </summary>
        private static Dictionary<int, List<string>> m_foldersList = new Dictionary<int, List<string>>();
        static int m_totalflieCout = 0;
        static int m_disposeCout = 0;
        /// <summary>
        /// The fraction of entries started during unpacking.
        /// </summary>
        public static float progress = 0;

        private sealed class ArchiveBinder : SerializationBinder
        {
            /// <summary>
            /// Only the dictionary, its pairs, pair arrays, MemoryStream, string and the default
            /// string comparer are allowed. Any other type, or a name that does not resolve, throws
            /// SerializationException, which ends Deserialize.
            /// </summary>
            public override Type BindToType(string assemblyName, string typeName)
            {
                Type type = Type.GetType(typeName + ", " + assemblyName);
                if (type == typeof(Dictionary<string, MemoryStream>) ||
                    type == typeof(KeyValuePair<string, MemoryStream>) ||
                    type == typeof(KeyValuePair<string, MemoryStream>[]) ||
                    type == typeof(MemoryStream) ||
                    type == typeof(string) ||
                    type == EqualityComparer<string>.Default.GetType())
                {
                    return type;
                }
                throw new SerializationException("Unexpected type in archive: " + typeName);
            }
        }

        /// <summary>
        /// Rejects null names, rooted names when pOutPath is empty, and any name with a segment
        /// equal to "..". Example: "ui/../x" is rejected, while "ui\\a.bin" passes.
        /// </summary>
        private static bool IsEntryInsideOutput(string pOutPath, string entryName)
        {
            if (entryName == null)
                return false;
            if (string.IsNullOrEmpty(pOutPath) && Path.IsPathRooted(entryName))
                return false;
            string[] parts = entryName.Split('\\', '/');
            for (int p = 0; p < parts.Length; p++)
            {
                if (parts[p].Trim() == "..")
                    return false;
            }
            return true;
        }

        public static void SevenZipUnCompressFolder(string pPath, string pOutPath, VoidDelegate _cb = null, bool isDele = true, bool isDelefoler = true)
        {
            if (!File.Exists(pPath))//文件不存在返回
            {
                return;
            }

            //首先改文件名把.7zm去掉
            int nIndex = pPath.LastIndexOf(SevenZipConst.dExtension);
            string pPath7 = pPath.Substring(0, nIndex) + SevenZipConst.Extension; //"配置表.7zm文件夹解压.7z";
            // The archive is renamed, not copied, so the original path no longer exists
            // afterwards. File.Move throws if pPath7 already exists.
            File.Move(pPath, pPath7);
            //解压字典文件
            string pDestPath = pPath7.Replace(SevenZipConst.Extension, string.Empty); //"配置表.7zm文件夹解压";
            // The outer file is LZMA-decoded into pDestPath. SevenZipUnCompressFile swallows
            // errors, so a failure only shows when the FileStream below opens or deserializes that
            // file.
            SevenZipUnCompressFile(pPath7, pDestPath, isDele);
            // pPath now names the decoded dictionary file, and that file is what isDelefoler
            // deletes at the end.
            pPath = pDestPath;

            //读取字典文件
            FileStream fs = new FileStream(pPath, FileMode.Open);
            BinaryFormatter bf = new BinaryFormatter();
            bf.Binder = new ArchiveBinder();
            Dictionary<string, MemoryStream> deserializedDic =
                (Dictionary<string, MemoryStream>) bf.Deserialize(fs);

            int i = 0, count = deserializedDic.Count;
            foreach (KeyValuePair<string, MemoryStream> Pair in deserializedDic)
            {
                // progress is set before each entry is handled. With 4 entries it reads 0, 0.25,
                // 0.5 and 0.75, and this loop never sets it to 1.
                progress = (i * 1.0f) / count;
                i++;
                MemoryStream stream = Pair.Value;
                // A rejected entry has its stream closed, and nothing is written for it.
                if (!IsEntryInsideOutput(pOutPath, Pair.Key))
                {
                    if (stream != null)
                        stream.Close();
                    continue;
                }
                // The last '\' or '/' ends the directory part. Without one, no directory is
                // created.
                int startIndex = (pOutPath + Pair.Key).LastIndexOfAny(new char[] { '\\', '/' });
                if (startIndex > 0 && !Directory.Exists(pOutPath + Pair.Key))
                {
                    string lastDirectory = (pOutPath + Pair.Key).Substring(0, startIndex);
                    if (!Directory.Exists(lastDirectory))
                    {
                        Directory.CreateDirectory(lastDirectory);
                    }
                }

                // FileMode.Create overwrites any existing file at the target.
                FileStream fsDest = new FileStream(pOutPath + Pair.Key, FileMode.Create);
                BinaryWriter brestore = new BinaryWriter(fsDest);
                brestore.Write(stream.ToArray());
                fsDest.Close();
                stream.Close();
                //解压压包
                SevenZipUnCompressFile(pOutPath + Pair.Key, pOutPath + Pair.Key, isDele);
            }
            fs.Close();
            if (isDelefoler)
            {
                if (File.Exists(pPath))
                {
                    File.Delete(pPath); //字典文件就不用留着了
                }
            }
        // The callback runs only when unpacking completes. The early return for a missing pPath
        // skips it.
        if (_cb != null)
            _cb();
        }

        /// <summary>
        /// Works like the path overload, but reads the serialized dictionary straight from _bytes.
        /// There is no outer LZMA step, rename, dictionary-file cleanup or callback.
        /// </summary>
        public static void SevenZipUnCompressFolder(byte[] _bytes, string pOutPath, bool isDele = true, bool isDelefoler = true)
        {
            //读取字典文件
            Stream sm = new MemoryStream(_bytes);
            BinaryFormatter bf = new BinaryFormatter();
            bf.Binder = new ArchiveBinder();
            Dictionary<string, MemoryStream> deserializedDic =
                (Dictionary<string, MemoryStream>)bf.Deserialize(sm);

            int i = 0, count = deserializedDic.Count;
            foreach (KeyValuePair<string, MemoryStream> Pair in deserializedDic)
            {
                progress = (i *1.0f) /count;
                i++;
                MemoryStream stream = Pair.Value;
                if (!IsEntryInsideOutput(pOutPath, Pair.Key))
                {
                    if (stream != null)
                        stream.Close();
                    continue;
                }
                // Directories are found from the last backslash only, so pOutPath and the keys are
                // expected to use backslashes.
                int startIndex = (pOutPath + Pair.Key).LastIndexOf('\\');
                if (!Directory.Exists(pOutPath + Pair.Key))
                {
                    string lastDirectory = (pOutPath + Pair.Key).Substring(0, startIndex);
                    if (!Directory.Exists(lastDirectory))
                    {
                        Directory.CreateDirectory(lastDirectory);
                    }
                }

                FileStream fsDest = new FileStream(pOutPath + Pair.Key, FileMode.Create);
                BinaryWriter brestore = new BinaryWriter(fsDest);
                brestore.Write(stream.ToArray());
                fsDest.Close();
                stream.Close();
                //解压压包
                SevenZipUnCompressFile(pOutPath + Pair.Key, pOutPath + Pair.Key, isDele);
            }
        }

        public static void SevenZipUnCompressFile(string pPath, string destPath, bool isDele = false)
        {
            if (!File.Exists(pPath))//文件不存在返回
            {
                return;
            }
            // Only paths that contain SevenZipConst.Extension somewhere are decoded. Any other
            // path returns without doing anything.
            if (!pPath.Contains(SevenZipConst.Extension))
            {
                return;
            }
            try
            {
                // The output path is destPath with every occurrence of the extension removed. When
                // destPath equals pPath, this gives a sibling file, which is how the folder
                // unpackers decode entries in place.
                SevenZipUnCompFile(pPath, destPath.Replace(SevenZipConst.Extension, string.Empty));
                // The source is deleted only if decoding did not throw. Any exception is swallowed
                // and the source is kept.
                if (isDele)
                {
                    File.Delete(pPath);
                }
            }
            catch (Exception e)
            {
            }
        }

        public static void SevenZipCompressFolder(string pPath, string pOutPath, bool bCompressSubFile = true,
            bool isDele = false, bool isDele7z = true,bool isBreakUp=true)
        {
            //首先获取所有该文件夹下的文件，判断是否只有一个文件夹，还有文件夹名称，大小
            pPath = pPath.Replace("/", "\\");
            pOutPath = pOutPath.Replace("/", "\\");

            if (null == m_filesList)
            {
                m_filesList = new List<string>();
            }
            m_filesList.Clear();
            string dir = pPath;
            string[] seprates = pPath.Split('\\');
            int index = seprates.Length;
            // Example: "D:\\data\\cfg\\" splits into "D:", "data", "cfg", "", so d7z is "cfg".
            // Without the trailing separator, d7z would be the parent folder's name instead.
            d7z = seprates[index - 2];

            // A folder that does not exist leaves m_filesList empty. Then CompressFolder1 returns
            // at once or BreakUp returns false, so nothing is written.
            DirectoryInfo folder = new DirectoryInfo(dir); //文件夹地址错误时返回
            ListFiles(folder, m_filesList);
            if (!isBreakUp)
            {
                CompressFolder1(pPath, pOutPath, bCompressSubFile, isDele, isDele7z);
            }
            else
            {
                // BreakUp fills m_foldersList, which BreakUpCompressFolde then reads.
                if (BreakUp())
                {
                    BreakUpCompressFolde(pPath, pOutPath, bCompressSubFile, isDele, isDele7z);
                }
            }
        }

        public static void SevenZipCompressFile(string OriPath, string destPath, bool isDele = false)
        {
            if (!File.Exists(OriPath))
            {
                return;
            }

            FileStream fs = new FileStream(OriPath, FileMode.Open);
            FileStream fsDest = new FileStream(destPath, FileMode.Create);

            // eos stays false, so the dictionary size ends up as 1 << 23 (8 MiB) and no end marker
            // is written. The decoder relies on the 8-byte size header instead.
            Boolean eos = false;

            int dictionary = 1 << 21;
            if (!eos)
                dictionary = 1 << 23;

            int posStateBits = 2;
            int litContextBits = 3; // for normal files
            int litPosBits = 0;
            int algorithm = 2;
            int numFastBytes = 128;
            String mf = "bt4";
            CoderPropID[] propIDs =
              {
  			    CoderPropID.DictionarySize,
  			    CoderPropID.PosStateBits,
  			    CoderPropID.LitContextBits,
  			    CoderPropID.LitPosBits,
  			    CoderPropID.Algorithm,
  			    CoderPropID.NumFastBytes,
  			    CoderPropID.MatchFinder,
  			    CoderPropID.EndMarker,
              };
            object[] properties =
              {
  				dictionary,
  				posStateBits,
  				litContextBits,
  				litPosBits,
  				algorithm,
  				numFastBytes,
  				mf,
  				eos,
			};

            SevenZip.Compression.LZMA.Encoder encoder = new SevenZip.Compression.LZMA.Encoder();
            encoder.SetCoderProperties(propIDs, properties);
            // The header is the encoder's 5 property bytes, which SevenZipUnCompFile reads back,
            // followed by the uncompressed length as 8 little-endian bytes. The compressed data
            // comes after it.
            encoder.WriteCoderProperties(fsDest);
            Int64 fileSize = fs.Length;
            // Example: a 300-byte file (0x12C) writes 2C 01 00 00 00 00 00 00.
            for (int i = 0; i < 8; i++)

                fsDest.WriteByte((Byte)(fileSize >> (8*i)));

            // The -1 sizes make the encoder read fs until it ends.
            encoder.Code(fs, fsDest, -1, -1, null);
            fs.Close();
            fsDest.Close();

            if (isDele)
            {
                if (File.Exists(OriPath))
                {
                    File.Delete(OriPath);
                }
            }
        }

        static void SevenZipUnCompFile(string OriPath, string destPath, bool isDele = false)
        {
            if (!File.Exists(OriPath))
            {
                return;
            }
            FileStream fs = new FileStream(OriPath, FileMode.Open);

            // The destination is created before the header is checked, so an input that is too
            // short still leaves an empty file at destPath.
            FileStream fsDest = new FileStream(destPath, FileMode.Create);

            byte[] properties = new byte[5];
            if (fs.Read(properties, 0, 5) != 5)
                throw (new Exception("input .lzma is too short"));
            SevenZip.Compression.LZMA.Decoder decoder = new SevenZip.Compression.LZMA.Decoder();
            decoder.SetDecoderProperties(properties);


            Int64 outSize = 0;

            // Rebuilds the little-endian length from the header. Reaching end of file within these
            // 8 bytes throws.
            for (int i = 0; i < 8; i++)
            {
                int v = fs.ReadByte();
                if (v < 0)
                    throw (new Exception("Can't Read 1"));
                outSize |= ((Int64)(Byte)v) << (8 * i);
            }
            // Everything after the 13 header bytes is passed to the decoder as compressed data.
            Int64 compressedSize = fs.Length - fs.Position;
            decoder.Code(fs, fsDest, compressedSize, outSize, null);
            fs.Close();
            fsDest.Close();

            if (isDele)
            {
                if (File.Exists(OriPath))
                {
                    File.Delete(OriPath);
                }
            }
        }

        /// <summary>
        /// Recursively collects the full paths of files whose names end with needExtension or
        /// needBytesExtension, going depth-first in GetFileSystemInfos order. A missing path, or a
        /// file passed as info, adds nothing.
        /// </summary>
        static void ListFiles(FileSystemInfo info, List<string> List)
        {
            if (!info.Exists)
                return;
            DirectoryInfo dir = info as DirectoryInfo;

            //不是目录 
            if (dir == null)
            {
                return;
            }

            FileSystemInfo[] files = dir.GetFileSystemInfos();

            for (var i = 0; i < files.Length; i++)
            {

                FileInfo file = files[i] as FileInfo;
                string curpath = System.IO.Directory.GetCurrentDirectory();
                //是文件
                if (file != null)
                {
                    if (file.FullName.EndsWith(SevenZipConst.needExtension) ||
                        file.FullName.EndsWith(SevenZipConst.needBytesExtension)
                        )
                    {
                        List.Add(file.FullName);
                    }
                }
                else
                {
                    ListFiles(files[i], List);
                }
            }

        }

        /// <summary>
        /// 拍平文件，不要文件夹，合成一个文件
        /// </summary>
        private static void CompressFolder1(string pPath, string pOutPath, bool bCompressSubFile = true, bool isDele = false,bool isDele7z=true)
        {
            // m_Dic is shared state, so the previous archive's entries are dropped here before
            // refilling it.
            m_Dic.Clear();
            if (0 >= m_filesList.Count) return;
            foreach (var t in m_filesList)
            {
                if (!File.Exists(t)) continue;
                string filekey = t.Replace(pPath, string.Empty);
                if (bCompressSubFile)
                {
                    try
                    {
                        // The compressed copy is written to pOutPath + filekey + Extension, so the
                        // matching subfolder under pOutPath must already exist. If compression
                        // throws, the original file is not deleted.
                        SevenZipCompressFile(t, pOutPath + filekey + SevenZipConst.Extension, false);
                        if (isDele)
                        {
                            File.Delete(t);//删除原文件
                        }
                    }
                    catch (Exception e)
                    {
                    }
                    MemoryStream stream = new MemoryStream(File.ReadAllBytes(pOutPath + filekey + SevenZipConst.Extension));
                    if(null!= stream)
                        m_Dic.Add(filekey + SevenZipConst.Extension, stream);
                    if (isDele7z&&File.Exists(pOutPath + filekey + SevenZipConst.Extension))//删除压包
                    {
                       File.Delete(pOutPath + filekey + SevenZipConst.Extension);
                    }
                } 
                else
                {
                    MemoryStream stream =
                        new MemoryStream(File.ReadAllBytes(t));
                    if (null != stream)
                        m_Dic.Add(filekey, stream);

                    if (isDele)
                    {
                        File.Delete(t);//删除原文件
                    }
                }
            }
            //解决文件名重复的问题
            int lastindex = 0;
            string str = pOutPath + d7z;
            // Picks the first free name: d7z + dExtension, then d7z(1), d7z(2) and so on. Example:
            // if the first two exist, lastindex ends at 2. In this mode, the serialized dictionary
            // is not LZMA-compressed.
            while (File.Exists(lastindex == 0 ? str + SevenZipConst.dExtension : string.Format(str + "({0})", lastindex) + SevenZipConst.dExtension))
            {
                lastindex++;
            }
            if (lastindex > 0) str = string.Format(str + "({0})", lastindex);
            FileStream fs = new FileStream(str + SevenZipConst.dExtension, FileMode.OpenOrCreate);//文件夹
            BinaryFormatter bf = new BinaryFormatter();
            bf.Serialize(fs, m_Dic);
            fs.Close();
        }

        /// <summary>
        /// Splits m_filesList into numbered groups in m_foldersList, keeping list order. It returns
        /// false only when there are no files.
        /// </summary>
        private static bool BreakUp()
        {
            m_totalflieCout = 0;
            if (0 >= m_filesList.Count) return false;
            m_totalflieCout = m_filesList.Count;
            m_foldersList.Clear();
            long tempfilesize = 0;
            int tempfindex = 0;
            List<string> filesList = new List<string>();
            m_foldersList.Add(tempfindex, filesList);
            for (var i = 0; i < m_filesList.Count; i++)
            {
                if (string.IsNullOrEmpty(m_filesList[i])) continue;
                FileInfo fileinfo = new FileInfo(m_filesList[i]);
                if (null == fileinfo) continue;
                tempfilesize += fileinfo.Length;
                // The file that pushes the running total over MaxSize starts the new group, and
                // the total restarts at 0 without that file's size. Example with MaxSize 100 and
                // sizes 60, 50, 30: group 0 gets 60, then 110 exceeds 100, so group 1 gets 50 and
                // 30.
                if (tempfilesize > SevenZipConst.MaxSize)
                {
                    List<string> list = new List<string>();
                    tempfindex++;
                    tempfilesize = 0;
                    m_foldersList.Add(tempfindex, list);
                }
                m_foldersList[tempfindex].Add(m_filesList[i]);
            }
            return true;
        }

        private static void BreakUpCompressFolde(string pPath, string pOutPath, bool bCompressSubFile = true, bool isDele = false, bool isDele7z = true)
        {
            // Writes one archive per group by calling CompressFolder_BreakUp for each key.
            List<int> m_keyList = new List<int>(m_foldersList.Keys);
            for (var i = 0; i < m_keyList.Count; i++)
            {
                CompressFolder_BreakUp(m_foldersList[m_keyList[i]], m_keyList[i], pPath,  pOutPath, bCompressSubFile, isDele, isDele7z);
            }
        }

        private static void CompressFolder_BreakUp(List<string> onefilesList, int vindex, string pPath, string pOutPath, bool bCompressSubFile = true, bool isDele = false,bool isDele7z= true)
        {
            m_Dic.Clear();
            if (0 >= onefilesList.Count) return;
            foreach (var t in onefilesList)
            {
                // Counts every listed file, including missing ones. This code never resets it.
                m_disposeCout++;
                if (!File.Exists(t)) continue;
                string filekey = t.Replace(pPath, string.Empty);
                if (bCompressSubFile)
                {
                    try
                    {
                        SevenZipCompressFile(t, pOutPath + filekey + SevenZipConst.Extension, false);
                        if (isDele)
                        {
                            File.Delete(t);//删除原文件
                        }
                    }
                    catch (Exception e)
                    {
                    }
                    MemoryStream stream = new MemoryStream(File.ReadAllBytes(pOutPath + filekey + SevenZipConst.Extension));
                    if (null != stream)
                        m_Dic.Add(filekey + SevenZipConst.Extension, stream);
                    if (isDele7z && File.Exists(pOutPath + filekey + SevenZipConst.Extension))//删除压包
                    {
                        File.Delete(pOutPath + filekey + SevenZipConst.Extension);
                    }
                }
                else
                {
                    MemoryStream stream =
                        new MemoryStream(File.ReadAllBytes(t));
                    if (null != stream)
                        m_Dic.Add(filekey, stream);

                    if (isDele)
                    {
                        File.Delete(t);//删除原文件
                    }
                }
            }
            //解决文件名重复的问题
            string str = pOutPath + d7z;
            // Group archives are named d7z followed directly by the group index, for example cfg0
            // and cfg1. An existing file with that name is deleted instead of being renumbered as
            // in CompressFolder1.
            str = string.Format(str + "{0}", vindex);
            if (File.Exists(str + SevenZipConst.dExtension))
            {
                File.Delete(str + SevenZipConst.dExtension);
            }
            FileStream fs = new FileStream(str + SevenZipConst.dExtension, FileMode.OpenOrCreate);//文件夹
            BinaryFormatter bf = new BinaryFormatter();
            bf.Serialize(fs, m_Dic);
            fs.Close();

            // The serialized group is LZMA-compressed to a name with dExtension appended twice.
            // The uncompressed group file is deleted only when isDele is set, which is the same
            // flag that deletes the source files.
            SevenZipCompressFile(str + SevenZipConst.dExtension, str + SevenZipConst.dExtension + SevenZipConst.dExtension, false);
            if(isDele)
                File.Delete(str + SevenZipConst.dExtension);
        }
        /// <summary>
        /// Writes n as one line to pkgInfo.ini under path. OpenOrCreate does not truncate, so a
        /// shorter value leaves the tail of older content. An IOException is printed, and then
        /// Console.ReadLine waits for input.
        /// </summary>
        private static void PrintLogfile(int n, string path)//尝试输出n 到测试文件中
        {
            try
            {
                FileStream fs = new FileStream(path + "/pkgInfo.ini", FileMode.OpenOrCreate);
                StreamWriter sw = new StreamWriter(fs);
                sw.WriteLine(n);
                sw.Close();

            }
            catch (IOException e)
            {
                Console.WriteLine(e.Message);
                Console.ReadLine();

            }
        }

    }
}
