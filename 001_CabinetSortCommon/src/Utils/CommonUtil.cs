/*
 * Gathers static helpers used across the program: cached loading of embedded resources and images,
 * MD5 hex strings, text re-encoding, lenient conversions of values that may be null or DBNull to
 * strings, numbers, booleans, dates and lists, SQL IN-list building, and saving text, CSV and XML
 * files. Most converters turn null and DBNull.Value into an empty or default result rather than
 * throwing. The date-string helpers use DateTime.Parse and so throw on text that is not a date.
 * Resource loading keeps one master stream per requested name in a static cache and hands out
 * copies of it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using System.Windows.Media;
using System.Xml.Serialization;
using Newtonsoft.Json.Linq;
using TELNERIX.MCS.Common.Utils.Extension;

namespace TELNERIX.MCS.Common.Utils
{
    public static class CommonUtil
    {
        /// <summary>
        /// Keyed by the requested name, not the full manifest name that matched. Cached streams are
        /// never returned directly, so a caller who reads or disposes its stream leaves the cache
        /// intact.
        /// </summary>
        private static readonly SortedList<string, MemoryStream> ResourceTmp = new SortedList<string, MemoryStream>();
        /// <summary>
        /// 从程序集中获取图片资源
        /// </summary>
        /// <param name="resourceName"></param>
        /// <returns></returns>
        public static MemoryStream GetManifestResource(string resourceName)
        {
            // A cache hit rewinds the master stream and copies it in 1024-byte chunks into a fresh
            // stream positioned at 0.
            if (ResourceTmp.ContainsKey(resourceName))
            {
                MemoryStream ms = ResourceTmp[resourceName];
                ms.Position = 0;
                MemoryStream newMemoryStream = new MemoryStream();
                byte[] buffer = new byte[1024];
                while (true)
                {
                    int act = ms.Read(buffer, 0, 1024);
                    if (act == 0)
                    {
                        break;
                    }
                    newMemoryStream.Write(buffer, 0, act);
                }
                newMemoryStream.Position = 0;
                return newMemoryStream;
            }
            else
            {
                // On a miss, scans the resource names of every loaded assembly. The first name
                // that equals or contains the request is used, so "logo.png" can match a resource
                // named "Assembly.Images.logo.png". Null is returned when nothing matches.
                Assembly[] asArray = AppDomain.CurrentDomain.GetAssemblies();
                foreach (Assembly assembly in asArray)
                {
                    foreach (string s in assembly.GetManifestResourceNames())
                    {
                        if (s == resourceName || s.Contains(resourceName))
                        {
                            Stream ss = assembly.GetManifestResourceStream(s);
                            MemoryStream ms = new MemoryStream();
                            byte[] buffer = new byte[1024];
                            while (true)
                            {
                                if (ss != null)
                                {
                                    int act = ss.Read(buffer, 0, 1024);
                                    if (act == 0)
                                    {
                                        break;
                                    }
                                    ms.Write(buffer, 0, act);
                                }
                            }
                            ss?.Dispose();
                            ms.Position = 0;
                            // After caching, the method calls itself once, which now takes the
                            // cache-hit path and returns a copy. A later request for the same text
                            // skips the assembly scan.
                            ResourceTmp.Add(resourceName, ms);
                            return GetManifestResource(resourceName);
                        }
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// 从程序集中获取图片资源
        /// </summary>
        /// <param name="name">图片路径，例如：Image/xxx.png</param>
        /// <returns></returns>
        public static ImageSource GetImageSource(string name)
        {
            MemoryStream ms = GetManifestResource(name);
            ImageSourceConverter ic = new ImageSourceConverter();
            // ImageSourceConverter decodes the copied stream, so each call builds a new image from
            // fresh data.
            return (ImageSource)ic.ConvertFrom(ms);
        }

        /// <summary>
        /// 获取字符串的md5值
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        public static string GetMd5Hash(this string str)
        {
            MD5 md5Hasher = new MD5CryptoServiceProvider();
            byte[] bytes = Encoding.UTF8.GetBytes(str);
            byte[] hashBytes = md5Hasher.ComputeHash(bytes);
            md5Hasher.Clear();

            // Each byte becomes two uppercase hex digits, padded with a leading zero where needed:
            // byte 0x0A gives "0A". Sixteen hash bytes yield a 32-character string.
            string md5 = hashBytes.Aggregate("", (current, t) => current + t.ToString("X").PadLeft(2, '0'));
            return md5.ToUpper();
        }

        /// <summary>
        /// Gb2312编码转Utf16编码
        /// </summary>
        /// <param name="text"></param>
        /// <returns></returns>
        public static string Gb2312ToUtf16(string text)
        {
            Encoding gb2312 = Encoding.GetEncoding("GB18030"); // GB2312 的超集，GB2312 之外的字符(如emoji)不会变成问号
            Encoding utf8 = Encoding.UTF8;
            // The text goes to GB18030 bytes, is converted to UTF-8 and decoded, then passes
            // through Utf8ToUtf16. Characters that both encodings represent come back unchanged,
            // since .NET strings are already UTF-16.
            byte[] bytes = gb2312.GetBytes(text);
            bytes = Encoding.Convert(gb2312, utf8, bytes);
            return Utf8ToUtf16(utf8.GetString(bytes));
        }

        /// <summary>
        /// Utf8编码转Utf16编码(兼容emoji表情)
        /// </summary>
        /// <param name="text"></param>
        /// <returns></returns>
        public static string Utf8ToUtf16(string text)
        {
            Encoding utf8 = Encoding.UTF8;
            Encoding utf16 = Encoding.GetEncoding("UTF-16");
            // The string is encoded to UTF-8, converted to UTF-16 bytes and decoded again, so
            // surrogate pairs such as emoji survive the round trip.
            byte[] bytes = utf8.GetBytes(text);
            bytes = Encoding.Convert(utf8, utf16, bytes);
            return utf16.GetString(bytes);
        }

        /// <summary>
        /// 获取运行时类型的字符串
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public static string ToRunTimeString(this object value)
        {
            // Null and DBNull become an empty string; any other value uses its own ToString.
            if (value == null || value == DBNull.Value)
                return string.Empty;

            return value.ToString();
        }
        
        /// <summary>
        /// 获取运行时类型的int
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public static int ToRunTimeInt(this object value)
        {
            // Null, DBNull and any text int.TryParse rejects all give 0: "12.5" gives 0 because a
            // decimal point is not accepted, while "007" gives 7.
            if (value == null || value == DBNull.Value)
                return 0;

            int.TryParse(value.ToString(),out var res);
            return res;
        }

        /// <summary>
        /// Rounds to two places with Math.Round's default to-even midpoint rule, so 0.125 gives
        /// 0.12.
        /// </summary>
        public static double ToTwoDecimalDouble(this double value)
        {
            return Math.Round(value,2);
        }

        /// <summary>
        /// Rounds to a whole number with the same to-even rule: 2.5 gives 2 and 3.5 gives 4.
        /// </summary>
        public static double ToZeroDecimalDouble(this double value)
        {
            return Math.Round(value);
        }

        /// <summary>
        /// 获取运行时类型的double
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public static double ToRunTimeDouble(this object value)
        {
            // Null, DBNull and unparseable text give 0; parsing follows the current culture's
            // number format.
            if (value == null || value == DBNull.Value)
                return 0;

            double.TryParse(value.ToString(), out var res);
            return res;
        }

        /// <summary>
        /// 获取运行时的object to string类型
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public static string ToRunTimeStr(this object value)
        {
            // Behaves the same as ToRunTimeString.
            if (value == null || value == DBNull.Value)
                return string.Empty;

            return value.ToString();
        }

        /// <summary>
        /// 将输入的字符串转换成分割后join的，用于where条件
        ///</summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public static string SplitAndJoin2(this object value)
        {
            // Null, DBNull and blank text give an empty string.
            if (value == null || value == DBNull.Value)
                return "";

            if (string.IsNullOrWhiteSpace(value.ToString()))
                return "";

            StringBuilder orderId = new StringBuilder();
            // Line breaks and full-width commas are treated as commas. Blank items are dropped,
            // each item is trimmed, and its single quotes are doubled for use inside a SQL string
            // literal.
            string[] strVal = value.ToString().Replace("\r\n", ",").Replace("，", ",").Split(',');
            for (int i = 0; i < strVal.Length; i++)
            {
                if (!string.IsNullOrWhiteSpace(strVal[i]))
                {
                    orderId.Append(strVal[i].Trim().Replace("'", "''") + "','");
                }
            }
            var val = orderId.ToString();
            // For input "a, b" the loop builds "a','b','". Removing the last three characters
            // leaves "a','b", and the caller wraps it in the outer quotes.
            if (val.Length>0)
            {
                val = val.Remove(val.Length - 3);
            }
            return val;
        }


        /// <summary>
        /// 获取运行时类型的日期时间字符串(时间格式)
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public static string ToShortDateString(this object value)
        {
            if (value == null || value == DBNull.Value)
                return "";

            if (string.IsNullOrWhiteSpace(value.ToString()))
                return "";

            // DateTime.Parse throws on text that is not a date; valid input is formatted as
            // yyyy-MM-dd.
            return DateTime.Parse(value.ToString()).ToString("yyyy-MM-dd");
        }


        /// <summary>
        /// 获取运行时类型的日期时间字符串(时间格式)
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public static string ToDateTimeString(this object value)
        {
            if (value == null || value == DBNull.Value)
                return "";

            if (string.IsNullOrWhiteSpace(value.ToString()))
                return "";

            // HH is the 24-hour clock, so 3 PM prints as 15.
            return DateTime.Parse(value.ToString()).ToString("yyyy-MM-dd HH:mm:ss");
        }

        /// <summary>
        /// 将list拼接文string
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public static string ListToString(this object value)
        {
            if (value == null || value == DBNull.Value)
                return "";

            StringBuilder str = new StringBuilder();
            // Any non-null value must be a List<object>, or the cast throws. Items are joined with
            // commas, with null items written as empty: [1, null, "x"] gives "1,,x", and an empty
            // list gives "".
            foreach (var temp in (List<object>)value)
            {
                str.Append(temp.ToRunTimeStr() + ",");
            }

            var val = str.ToString();
            if (val.Length > 0)
            {
                val = val.Remove(val.Length - 1);
            }
            return val;
        }

        /// <summary>
        /// 将字符串可成list
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public static List<object> StringToList(this object value)
        {
            // Splits the value's text on commas without trimming or dropping empty parts, so
            // "a,,b" gives three items with an empty middle one. Null, DBNull and blank text give
            // an empty list. Items come back as strings even when ListToString joined other types.
            var result = new List<object>();
            if (value == null || value == DBNull.Value)
                return result;

            if (!string.IsNullOrWhiteSpace(value.ToString()))
            {
                foreach (var temp in value.ToString().Split(','))
                {
                    result.Add(temp);
                }
            }

            return result;
        }

        /// <summary>
        /// 获取运行时的Bool类型
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public static bool ToRunTimeBool(this object value)
        {
            if (value == null || value == DBNull.Value)
                return false;

            if (string.IsNullOrWhiteSpace(value.ToString()))
                return false;

            // Matches after lowercasing but without trimming, so " true" is false. Only the listed
            // words, including "1", "y" and two Chinese words, give true.
            if (value.ToString().ToLower() == "true" || value.ToString().ToLower() == "yes" ||
                value.ToString().ToLower() == "y" || value.ToString().ToLower() == "1" ||
                value.ToString().ToLower() == "是" || value.ToString().ToLower() == "对")
                return true;

            return false;
        }
        /// <summary>
        /// 将cvs格式保存
        /// </summary>
        /// <param name="fileName"></param>
        /// <param name="savePath"></param>
        /// <param name="cSVContent"></param>
        /// <returns></returns>
        public static bool WriteFile(string fileName, string savePath, string cSVContent, string extend, Encoding encoding, ref string msg)
        {
            // The directory is created outside the try, so a failure there throws instead of
            // setting msg.
            if (!Directory.Exists(savePath))
            {
                Directory.CreateDirectory(savePath);
            }
            try
            {
                // The path is savePath, a backslash, fileName, a dot and extend: "out", "report",
                // "csv" gives out\report.csv. An existing file is deleted first. Any failure in
                // the delete or the write returns false with a fixed message asking to check
                // whether the file is open.
                savePath = savePath + "\\" + fileName + "." + extend;
                if (File.Exists(savePath))
                {
                    File.Delete(savePath);
                }
                File.WriteAllText(savePath, cSVContent, encoding);
                return true;
            }
            catch (Exception)
            {
                msg = "请先检查文件是否打开";
                return false;
            }
        }
        /// <summary>
        /// 将xml文件转为强类型的类
        /// </summary>
        /// <param name="xmlFilePath"></param>
        /// <param name="xmlRootName"></param>
        /// <typeparam name="T"></typeparam>
        /// <returns></returns>
        public static T XmlToObject<T>(string xmlFilePath, string xmlRootName) where T : new()
        {
            // A missing file yields a new T with default values. The root element must carry the
            // name given in xmlRootName.
            if (!File.Exists(xmlFilePath))
                return new T();

            // The file is opened before the try, so an existing file that cannot be opened throws.
            // Deserialization errors inside the try return a new T.
            FileStream xmlFileStream = new FileStream(xmlFilePath, FileMode.Open, FileAccess.Read);
            try
            {
                XmlSerializer xmlDeserializer = new XmlSerializer(typeof(T),
                    new XmlRootAttribute(xmlRootName));
                var result = (T)xmlDeserializer.Deserialize(xmlFileStream);
                xmlFileStream.Close();
                return result;
            }
            catch (Exception)
            {
                return new T();
            }
            finally
            {
                xmlFileStream.Close();
            }
        }
        /// <summary>
        /// 将类保存为Xml格式
        /// </summary>
        /// <param name="srcObject"></param>
        /// <param name="xmlFilePath"></param>
        /// <param name="msg"></param>
        /// <param name="xmlRootName">反序列化时的根标签，如果为空，
        /// 则跟绑定的类名相同,否则使用指定名</param>
        /// <returns></returns>
        public static bool ObjectToXmlAndSave(object srcObject,
            string xmlFilePath, ref string msg, string xmlRootName = "")
        {
            try
            {
                // A null object or an empty path returns false without writing. Serialization
                // errors return false with msg set to the exception message. StreamWriter replaces
                // any existing file.
                if (srcObject != null && !string.IsNullOrEmpty(xmlFilePath))
                {
                    Type thisType = srcObject.GetType();
                    using (StreamWriter sw = new StreamWriter(xmlFilePath))
                    {
                        // With no root name, the serializer uses the type's default root element;
                        // otherwise it uses the given name, which XmlToObject must receive to read
                        // the file back.
                        XmlSerializer xmlSerializer =
                        string.IsNullOrEmpty(xmlRootName)
                            ? new XmlSerializer(thisType)
                            : new XmlSerializer(thisType, new XmlRootAttribute(xmlRootName));
                        xmlSerializer.Serialize(sw, srcObject);
                    }
                    return true;
                }
                return false;
            }
            catch (Exception ex)
            {
                msg = ex.Message;
                return false;
            }
        }

        /// <summary>
        /// decimal.Parse runs inside a catch-all, so unparseable text gives 0, the same as null and
        /// DBNull.
        /// </summary>
        public static decimal ToRunTimeDecimal(this object value)
        {
            if (value == null || value == DBNull.Value)
                return 0;
            decimal result = 0;
            try
            {
                result = decimal.Parse(value.ToString());
            }
            catch { }
            return result;
        }

        /// <summary>
        /// Null, DBNull and unparseable text all give the fixed year-1900 sentinel built below,
        /// which IsRunTimeDateTime treats as no date.
        /// </summary>
        public static DateTime ToRunTimeDateTime(this object value)
        {
            if (value == null || value == DBNull.Value)
                return new DateTime(1900, 1, 1);

            var result = new DateTime(1900, 1, 1);
            try
            {
                result = DateTime.Parse(value.ToString());
            }
            catch
            {
                result = new DateTime(1900, 1, 1);
            }
            return result;
        }

        /// <summary>
        /// Parses like ToRunTimeDateTime, then returns false when the result falls on the day of
        /// the year-1900 sentinel or of DateTime.MinValue. A genuine date on either of those days
        /// is rejected as well.
        /// </summary>
        public static bool IsRunTimeDateTime(this object value)
        {
            if (value == null || value == DBNull.Value)
                return false;

            var result = new DateTime(1900, 1, 1);
            try
            {
                result = DateTime.Parse(value.ToString());
            }
            catch
            {
                result = new DateTime(1900, 1, 1);
            }

            if ((result.Year == 1900 || result.Year == 1)
                && result.Month == 1 && result.Day == 1)
                return false;

            return true;
        }

        /// <summary>
        /// A missing key gives null, the same result as a key stored with a null value. A null key
        /// makes ContainsKey throw.
        /// </summary>
        public static object GetDicVal(this Dictionary<string, object> dic, string key)
        {
            return dic.ContainsKey(key) ? dic[key] : null;
        }

        /// <summary>
        /// Unlike the overload taking msg, this one serializes through the ToXml extension and lets
        /// any exception propagate. File.WriteAllText replaces an existing file.
        /// </summary>
        public static void ObjectToXmlAndSave(object obj, string xmlFilePath)
        {
            var result = obj.ToXml();
            File.WriteAllText(xmlFilePath, result);
        }
    }

}
