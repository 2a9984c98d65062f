/*
 * File-system helpers for the UI layer: recursive file listing with an optional extension filter,
 * creating files and folders, UTF-8 text reading and writing, copying and deleting directory
 * trees, size formatting, name checks and an open-file probe through kernel32. The methods share
 * only the encoding field and the native imports, so they can be called in any order. Failures are
 * handled in different ways. CreateFile and GetFileName log through LogUtil and return false or an
 * empty list. WriteFile logs and rethrows. The rest let System.IO exceptions reach the caller.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using System.IO;

namespace TELNERIX.MCS.REPORT.UI.Common
{

    /// <summary>
    /// 文件操作类
    /// </summary>
    public static class FileUtil
    {
        /// <summary>
        /// Shared by WriteFile, the one-argument ReadFile and ReadFileLines. Encoding.GetBytes
        /// emits no byte order mark, so written files start directly with the content.
        /// </summary>
        private static readonly Encoding Encoding = Encoding.UTF8;
        /// <summary>
        /// Combined with OfShareDenyNone for _lopen in IsFileOpen, this asks for read-write access
        /// while denying other processes nothing.
        /// </summary>
        private const int OfReadwrite = 2;
        private const int OfShareDenyNone = 0x40;

        private static readonly IntPtr HfileError = new IntPtr(-1);
        [DllImport("kernel32.dll")]
        private static extern int _lopen(string lpPathName, int iReadWrite);
        [DllImport("kernel32.dll")]
        private static extern bool CloseHandle(IntPtr hObject);
        /// <summary>
        /// 获取文件
        /// </summary>
        /// <param name="dir"></param>
        /// <param name="list"></param>
        public static void GetFiles(string dir, List<string> list)
        {
            // An empty extension list turns the filter off, so every file under dir and its
            // subfolders is appended.
            GetFiles(dir, list, new List<string>());
        }
        /// <summary>
        /// 创建目录
        /// </summary>
        /// <param name="path"></param>
        public static void CreateDirectory(string path)
        {
            if (!Directory.Exists(path))
            {
              
                Directory.CreateDirectory(path);
            }
        }

        /// <summary>
        /// 创建文件
        /// </summary>
        /// <param name="path"></param>
        public static bool CreateFile(string path,ref string msg)
        {
            try
            {
                // An existing file is reported as a failure with msg set, rather than being
                // truncated. On success msg is left untouched.
                if (!File.Exists(path))
                {
                    // File.Create returns an open FileStream. Closing it at once releases the
                    // handle, so later writes to the same path are not blocked.
                    File.Create(path).Close();
                }
                else
                {
                    msg = "已存在相同的名称！";
                    return false;
                }
            }
            catch (Exception e)
            {
                msg = e.Message;
                LogUtil.WriteLog(msg);
                return false;
            }
            return true;
        }
        /// <summary>
        /// 获取文件名
        /// </summary>
        /// <param name="dir"></param>
        /// <param name="fileExtensions"></param>
        /// <returns></returns>
        public static List<string> GetFileName(string dir, string fileExtensions)
        {
            var fileNames = new List<string>();
            try
            {
                //获取指定的文件扩展名  
                DirectoryInfo root = new DirectoryInfo(dir);
                // The pattern is "*." plus the extension, so fileExtensions is passed without a
                // dot: "xml" gives "*.xml". Only the top folder is searched.
                FileInfo[] files = root.GetFiles("*." + fileExtensions);
                foreach (var file in files)
                {
                    fileNames.Add(Path.GetFileNameWithoutExtension(file.FullName));
                }
            }
            catch (Exception e)
            {
                LogUtil.WriteLog(e.Message);
                // Any failure, such as a missing folder, yields an empty list instead of the names
                // gathered so far.
                return new List<string>();
            }

            return fileNames;
        }
        /// <summary>
        /// 获取文件
        /// </summary>
        /// <param name="dir"></param>
        /// <param name="list"></param>
        /// <param name="fileExtensions"></param>
        public static void GetFiles(string dir, List<string> list, List<string> fileExtensions)
        {
            var files = Directory.GetFiles(dir);
            // Path.GetExtension keeps the leading dot and List.Contains compares exactly, so
            // entries must be written like ".xml", and ".XML" will not match them.
            if (fileExtensions.Count > 0)
            {
                list.AddRange(files.Select(file => new
                {
                    file,
                    extension = Path.GetExtension(file)
                }).Where(e => fileExtensions.Contains(e.extension)).Select(e => e.file));
            }
            else
            {
                // The list is only appended to and never cleared, so results accumulate across
                // calls that pass the same list.
                list.AddRange(files);
            }

            var di = new DirectoryInfo(dir);
            var dis = di.GetDirectories();
            // Files of a folder are added before those of its subfolders, giving a depth-first
            // order. An unreadable subfolder throws out of the whole walk.
            foreach (var item in dis)
            {
                GetFiles(item.FullName, list, fileExtensions);
            }
        }


        public static void WriteFile(string filePath, string content)
        {
            try
            {
                // FileMode.Create truncates an existing file or creates a new one. The parent
                // folder must already exist.
                using (FileStream fs = new FileStream(filePath, FileMode.Create))
                {
                    byte[] bt = Encoding.GetBytes(content);
                    fs.Write(bt, 0, bt.Length);
                    fs.Flush();
                }
            }
            catch (Exception e)
            {
                LogUtil.WriteLog(e.Message);
                Console.WriteLine(e.Message);
                // Rethrown after logging, so callers still see the failure with its original stack
                // trace.
                throw;
            }

        }

        public static string ReadFile(string filePath)
        {
            return ReadFile(filePath, Encoding);
        }

        public static string ReadFile(string filePath, Encoding encoding)
        {
            using (StreamReader sr = new StreamReader(filePath, encoding))
            {
                return sr.ReadToEnd();
            }
        }

        public static List<string> ReadFileLines(string filePath)
        {
            List<string> fileStringList = new List<string>();
            using (StreamReader sr = new StreamReader(filePath, Encoding))
            {
                string fileString;
                // ReadLine strips line terminators and returns null at the end, so an empty file
                // yields an empty list.
                while ((fileString = sr.ReadLine()) != null)
                {
                    fileStringList.Add(fileString);
                }
            }
            return fileStringList;
        }

        public static void CopyDirectory(string sourcePath, string destinationPath)
        {
            var info = new DirectoryInfo(sourcePath);
            Directory.CreateDirectory(destinationPath);
            foreach (var fileSystemInfo in info.GetFileSystemInfos())
            {
                var destName = Path.Combine(destinationPath, fileSystemInfo.Name);
                if (fileSystemInfo is FileInfo)
                {
                    // Files already present at the destination are skipped, not overwritten, so
                    // copying into a populated folder merges the two trees.
                    if (!File.Exists(destName))
                    {
                        File.Copy(fileSystemInfo.FullName, destName);
                    }
                }
                else
                {
                    Directory.CreateDirectory(destName);
                    CopyDirectory(fileSystemInfo.FullName, destName);
                }
            }
        }

        public static void DeleteFolder(string directoryPath)
        {
            foreach (string d in Directory.GetFileSystemEntries(directoryPath))
            {
                if (File.Exists(d))
                {
                    FileInfo info = new FileInfo(d);
                    // File.Delete throws on a read-only file, so the flag is cleared first.
                    // Setting Normal also drops any other attributes, such as Hidden.
                    if (info.Attributes.ToString().IndexOf("ReadOnly", StringComparison.Ordinal) != -1)
                    {
                        //去掉文件只读
                        info.Attributes = FileAttributes.Normal;
                    }
                    File.Delete(d);//删除文件
                }
                else
                {
                    //循环递归删除文件夹 
                    DeleteFolder(d);
                }
            }

            // Runs only after every entry has been removed, because Directory.Delete without the
            // recursive flag fails on a non-empty folder.
            Directory.Delete(directoryPath);//删除已空出夹 
        }
        public static void ClearFolder(string directoryPath)
        {
            // Same loop as DeleteFolder, but the top folder itself is kept. Its subfolders are
            // removed whole through DeleteFolder.
            foreach (string d in Directory.GetFileSystemEntries(directoryPath))
            {
                if (File.Exists(d))
                {
                    FileInfo info = new FileInfo(d);
                    if (info.Attributes.ToString().IndexOf("ReadOnly", StringComparison.Ordinal) != -1)
                    {
                        //去掉文件只读
                        info.Attributes = FileAttributes.Normal;
                    }
                    File.Delete(d);//删除文件
                }
                else
                {
                    //循环递归删除文件夹 
                    DeleteFolder(d);
                }
            }
           
        }
        /// <summary>
        /// 获取文件大小
        /// </summary>
        /// <param name="filepath"></param>
        /// <returns></returns>
        public static string GetFileSize(string filepath)
        {
            // A missing file reports "0KB". Otherwise each step divides by the next power of 1024
            // and rounds to two decimals: 500 bytes gives "500byte", 1536 gives "1.5KB", and
            // 1048575 rounds up to "1024KB".
            string size = "0KB";
            if (File.Exists(filepath))
            {
                long fsize = new FileInfo(filepath).Length;
                if (fsize < 1024)
                {
                    size = fsize + "byte";
                }
                else if (fsize < 1048576)
                {
                    size = Math.Round((double)fsize / 1024, 2) + "KB";
                }
                else if (fsize < 1073741824)
                {
                    size = Math.Round((double)fsize / (1024 * 1024), 2) + "MB";
                }
                else if (fsize < 1099511627776)
                {
                    size = Math.Round((double)fsize / (1024 * 1024 * 1024), 2) + "GB";
                }
                else
                {
                    size = Math.Round((double)fsize / (1024d * 1024 * 1024 * 1024), 2) + "TB";
                }
                return size;
            }

            return size;
        }
        /// <summary>
        /// 检查名称是否有效
        /// </summary>
        /// <param name="name">规则集名称</param>
        /// <returns>true有效 false不合法</returns>
        public static bool IsFileNameValid(string name)
        {
            bool isValid = !string.IsNullOrEmpty(name);
            // The comma is rejected along with the characters Windows forbids in file names.
            // Whitespace-only names pass, so "a:b" is invalid but "  " is valid.
            string[] notValidCharacters = new string[] { "/", @"\", ":", ",", "*", "?", "\"", "<", ">", "|" };
            if (!string.IsNullOrEmpty(name))
            {
                for (int i = 0; i < notValidCharacters.Length; i++)
                {
                    if (name.Contains(notValidCharacters[i]))
                    {
                        isValid = false;
                        break;
                    }
                }
            }
            return isValid;
        }

        /// <summary>
        /// 判断文件是否被打开
        /// </summary>
        /// <param name="path">文件路径</param>
        /// <returns>0文件不存在 1未被打开 2被打开</returns>
        public static int IsFileOpen(string path)
        {
            string fileName = path;
            if (!File.Exists(fileName))
            {
                return 0;
            }
            // Opening for read-write fails when another handle denies that access, which is
            // reported as 2. Any other _lopen failure, such as missing permission, is reported the
            // same way.
            IntPtr vHandle = new IntPtr(_lopen(fileName, OfReadwrite | OfShareDenyNone));
            if (vHandle == HfileError) return 2;
            CloseHandle(vHandle);
            return 1;
        }



    }
}
