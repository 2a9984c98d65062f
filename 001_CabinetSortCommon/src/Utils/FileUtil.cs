/*
 * Static file-system helpers: a Win32 check for whether a file can be opened for read-write,
 * recursive listing, copying, deleting and clearing of directory trees, UTF-8 text reading and
 * writing, readable file sizes, and a file-name character check. Error handling differs by method.
 * CreateFile returns false with a message, GetFileName returns an empty list, and most others let
 * file-system exceptions propagate. The recursive helpers walk subdirectories depth-first by
 * calling themselves.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;

namespace TELNERIX.MCS.Common.Utils
{
    public static class FileUtil
    {
        private static readonly Encoding Encoding = Encoding.UTF8;
        public const int OF_READWRITE = 2;
        public const int OF_SHARE_DENY_NONE = 0x40;
        /// <summary>
        /// The value _lopen returns on failure; IsFileOccupied compares the returned handle against
        /// it.
        /// </summary>
        public static readonly IntPtr HFILE_ERROR = new IntPtr(-1);

        [DllImport("kernel32.dll")]
        public static extern int _lopen(string lpPathName, int iReadWrite);
        [DllImport("kernel32.dll")]
        public static extern bool CloseHandle(IntPtr hObject);

        /// <summary>
        /// 判断文件是否处于打开状态
        /// </summary>
        /// <param name="filePath"></param>
        /// <returns></returns>
        public static bool IsFileOccupied(string filePath)
        {
            if (!File.Exists(filePath))
                return false;
            // Asks for read-write access while denying nothing to others. If another process holds
            // the file in a conflicting mode, or the open fails for any other reason such as
            // permissions, _lopen returns -1 and the file counts as occupied. The handle is closed
            // right away in every case.
            IntPtr ptr = new IntPtr(_lopen(filePath, OF_READWRITE | OF_SHARE_DENY_NONE));
            CloseHandle(ptr);
            return ptr == HFILE_ERROR;
        }
        /// <summary>
        /// 获取目录下所有文件
        /// </summary>
        /// <param name="dir"></param>
        /// <param name="list"></param>
        public static void GetFiles(string dir, List<string> list)
        {
            // An empty extension list takes every file.
            GetFiles(dir, list, new List<string>());
        }
        /// <summary>
        /// 创建文件夹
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
        /// <param name="msg"></param>
        /// <returns></returns>
        public static bool CreateFile(string path, ref string msg)
        {
            try
            {
                // An existing file is left untouched and reported as false with a message. The new
                // empty file's stream is closed at once so the file is not held open.
                if (!File.Exists(path))
                {
                    var stream = File.Create(path);
                    stream.Close();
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
                return false;
            }
            return true;
        }

        public static List<string> GetFileName(string dir, string fileExtensions)
        {
            var result = new List<string>();
            try
            {
                DirectoryInfo TheFolder = new DirectoryInfo(dir);
                // fileExtensions is given without the dot, for example "xml". Only the top
                // directory is searched, and names are returned without their extension. Any
                // error, such as a missing directory, gives an empty list.
                foreach (FileInfo NextFile in TheFolder.GetFiles("*." + fileExtensions))
                {
                    result.Add(Path.GetFileNameWithoutExtension(NextFile.FullName));
                }
            }
            catch (Exception)
            {
                return new List<string>();
            }
            return result;
        }

        /// <summary>
        /// 获取目录下指定的所有文件
        /// </summary>
        /// <param name="dir"></param>
        /// <param name="list"></param>
        /// <param name="fileExtensions"></param>
        public static void GetFiles(string dir, List<string> list, List<string> fileExtensions)
        {
            var files = Directory.GetFiles(dir);
            // Extensions are compared exactly as Path.GetExtension returns them, with the leading
            // dot and case-sensitively. The list therefore needs entries like ".xml", and a file
            // ending in .XML would not match.
            if (fileExtensions.Count > 0)
            {
                list.AddRange(from file in files select new { file, extension = Path.GetExtension(file) } into a where fileExtensions.Contains(a.extension) select a.file);
            }
            else
            {
                list.AddRange(files);
            }
            // Each subdirectory appends to the same list after the current directory's files, so
            // the result is in depth-first order.
            var directories = new DirectoryInfo(dir).GetDirectories();
            foreach (var directory in directories)
            {
                GetFiles(directory.FullName, list, fileExtensions);
            }
        }
        /// <summary>
        /// 写文件
        /// </summary>
        /// <param name="filePath">文件路径</param>
        /// <param name="content">文件内容</param>
        public static void WriteFile(string filePath, string content)
        {
            try
            {
                using (var fileStream = new FileStream(filePath, FileMode.Create))
                {
                    // Encoding.GetBytes writes no byte-order mark, so the file is UTF-8 without a
                    // BOM. FileMode.Create truncates any existing file.
                    var bte = Encoding.GetBytes(content); //文件编码 
                    fileStream.Write(bte, 0, bte.Length);
                    fileStream.Flush();
                }
            }
            catch (Exception e)
            {
                // The message is printed to the console and the exception is rethrown unchanged.
                Console.WriteLine(e.Message);
                throw;
            }
        }

        public static string ReadFile(string filePath)
        {
            return ReadFile(filePath, Encoding);
        }

        /// <summary>
        /// 读文件
        /// </summary>
        /// <param name="filePath">文件路径</param>
        /// <param name="encoding">文件编码</param>
        public static string ReadFile(string filePath, Encoding encoding)
        {
            // StreamReader still honours a byte-order mark in the file over the given encoding.
            using (var read = new StreamReader(filePath, encoding))
            {
                return read.ReadToEnd();
            }
        }

        /// <summary>
        /// 读文件
        /// </summary>
        /// <param name="filePath">文件路径</param>
        public static List<string> ReadFileLines(string filePath)
        {
            var result = new List<string>();
            using (var read = new StreamReader(filePath, Encoding))
            {
                string line;
                // Lines are returned without their terminators; \r\n, \n and \r each end a line.
                while ((line = read.ReadLine()) != null)
                {
                    result.Add(line);
                }
            }
            return result;
        }


        /// <summary>
        /// 拷贝文件夹(不存在跳过)
        /// </summary>
        /// <param name="sourcePath">源路径</param>
        /// <param name="destinationPath"> 目标路径</param>
        public static void CopyDirectory(string sourcePath, string destinationPath)
        {
            // The destination is created first. A missing source then throws in
            // GetFileSystemInfos, leaving the empty destination behind.
            var info = new DirectoryInfo(sourcePath);
            Directory.CreateDirectory(destinationPath);
            foreach (var fsi in info.GetFileSystemInfos())
            {
                var destName = Path.Combine(destinationPath, fsi.Name);
                if (fsi is FileInfo)
                {
                    // Existing destination files are kept, not overwritten.
                    if (!File.Exists(destName))
                    {
                        File.Copy(fsi.FullName, destName);
                    }
                }
                else //如果是目录
                {
                    Directory.CreateDirectory(destName);
                    CopyDirectory(fsi.FullName, destName);
                }
            }
        }

        /// <summary>
        /// 拷贝文件夹
        /// </summary>
        /// <param name="sourcePath">源路径</param>
        /// <param name="destinationPath">目标路径</param>
        /// <param name="isCover">是否覆盖，false的话存在的文件不替换，true的则替换</param>
        public static void CopyDirectory(string sourcePath, string destinationPath, bool isCover)
        {
            var info = new DirectoryInfo(sourcePath);
            Directory.CreateDirectory(destinationPath);
            foreach (var fsi in info.GetFileSystemInfos())
            {
                var destName = Path.Combine(destinationPath, fsi.Name);
                if (fsi is FileInfo)
                {
                    // With isCover false, File.Copy throws on the first file that already exists,
                    // ending the copy part-way; with true it overwrites.
                    File.Copy(fsi.FullName, destName, isCover);
                }
                else
                {
                    Directory.CreateDirectory(destName);
                    CopyDirectory(fsi.FullName, destName, isCover);
                }
            }
        }

        public static void DeleteFolder(string directoryPath)
        {
            // Empties the tree depth-first before removing the directory itself, because
            // Directory.Delete without recursion needs an empty directory.
            foreach (var d in Directory.GetFileSystemEntries(directoryPath))
            {
                if (File.Exists(d))
                {
                    var fileInfo = new FileInfo(d);
                    var attInfo = fileInfo.Attributes.ToString();
                    // The attribute text reads like "ReadOnly, Archive". Read-only files are reset
                    // to Normal, which clears all their attributes, because File.Delete fails on
                    // read-only files.
                    if (attInfo.IndexOf("ReadOnly", StringComparison.Ordinal) != -1)
                        fileInfo.Attributes = FileAttributes.Normal;
                    File.Delete(d);
                }
                else
                    DeleteFolder(d);
            }
            Directory.Delete(directoryPath);
        }

        public static void ClearFolder(string directoryPath)
        {
            // Works like DeleteFolder but keeps directoryPath itself; its subdirectories are
            // removed entirely.
            foreach (var d in Directory.GetFileSystemEntries(directoryPath))
            {
                if (File.Exists(d))
                {
                    var fileInfo = new FileInfo(d);
                    var attInfo = fileInfo.Attributes.ToString();
                    if (attInfo.IndexOf("ReadOnly", StringComparison.Ordinal) != -1)
                        fileInfo.Attributes = FileAttributes.Normal;
                    File.Delete(d);
                }
                else
                    DeleteFolder(d);
            }
        }

        
        #region 文件管理
        //转换文件的大小
        public static string GetFileSize(string filepath)
        {
            string size = "0KB";
            if (File.Exists(filepath))
            {
                // Units step by powers of 1024 with two-decimal rounding: 500 bytes gives 500byte,
                // 1536 bytes gives 1.5KB and 1048576 bytes gives 1MB. A missing file gives 0KB.
                var bytelength = new FileInfo(filepath).Length;
                //如果文件大小小于1024 byte 即1KB,则以byte为单位
                if (bytelength < 1024)
                    size = bytelength + "byte";
                //如果文件大小介于1024byte - 1048576byte 之间，则以KB为单位
                else if (bytelength < 1048576)
                    size = Math.Round(bytelength / 1024.0, 2) + "KB";
                //如果文件大小介于1048576byte - 1073741824byte之间，则以MB为单位
                else if (bytelength < 1073741824)
                    size = Math.Round(bytelength / 1024.0 / 1024, 2) + "MB";
                //如果文件大小介于1073741824byte - 1099511627776byte之间，则以GB为单位
                else if (bytelength < 1099511627776)
                    size = Math.Round(bytelength / 1024.0 / 1024 / 1024, 2) + "GB";
                else
                    size = Math.Round(bytelength / 1024.0 / 1024 / 1024 / 1024, 2) + "TB";
                return size;
            }
            else
                return size;
        }


        /// <summary>
        /// 文件名是否可用
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        public static bool IsFileNameValid(string name)
        {
            var isValid = !string.IsNullOrEmpty(name);
            // Null or empty names are invalid. A name containing any listed character is also
            // invalid, and the list includes the comma beside the characters Windows forbids, so
            // "a,b.txt" is rejected.
            string[] errCharArr = { @"/", @"\", ":", ",", "*", "?", "\"", "<", ">", "|" };
            if (!string.IsNullOrEmpty(name))
            {
                //在其文件中包含有非法字符              
                for (var i = 0; i < errCharArr.Length; i++)
                {
                    if (name.Contains(errCharArr[i]))
                    {
                        isValid = false;
                        break;
                    }
                }
            }
            return isValid;
        }
        #endregion
    }
}
