/*
 * Converts between objects and XML with XmlSerializer, both as strings and as files. ToXml
 * serializes and then re-indents through FormatXml, and FromXml parses a string.
 * ObjectToXmlAndSave writes a file with an optional root element name, and XmlToObject reads one
 * back. XmlToObject alone uses the static serializer cache, and it returns a new T() instead of an
 * exception when the file is missing or unreadable.
 */
using System;
using System.IO;
using System.Text;
using System.Xml;
using System.Collections;
using System.Xml.Serialization;

namespace TELNERIX.MCS.REPORT.UI.Common
{
    public static class XmlExtension
    {
        /// <summary>
        /// Keyed by the type's full name plus the root name, e.g. "N.Config,Root". Reuse matters
        /// because XmlSerializer instances built with an XmlRootAttribute are not cached by the
        /// framework, and each construction generates new code.
        /// </summary>
        static Hashtable serializers = new Hashtable();
        /// <summary>
        /// 将指定数据序列化为XML
        /// </summary>
        /// <typeparam name="T">指定的类，泛型</typeparam>
        /// <param name="obj">指定类的实例化对象</param>
        /// <returns>返回指定类的XML字符</returns>
        public static string ToXml<T>(this T obj)
        {
            if (obj != null)
            {
                MemoryStream ms = new MemoryStream();
                // The runtime type is used rather than T, so properties of a derived class are
                // written too; a null object gives an empty string.
                XmlSerializer xs = new XmlSerializer(obj.GetType());
                xs.Serialize(ms, obj);
                ms.Position = 0;
                StreamReader sr = new StreamReader(ms);
                string s = sr.ReadToEnd();
                sr.Dispose();
                ms.Dispose();
                return s.FormatXml();
            }
            return string.Empty;
        }
        /// <summary>
        /// 将XML数据反序列化为指定的类
        /// </summary>
        /// <typeparam name="T">指定的类，泛型</typeparam>
        /// <param name="xml">XML格式的字符</param>
        /// <returns>指定的类</returns>
        public static T FromXml<T>(this string xml)
        {
            // There is no exception handling here: malformed XML, or a root element that does not
            // match T, throws to the caller.
            XmlSerializer xs = new XmlSerializer(typeof(T));
            StringReader sr = new StringReader(xml);
            T t = (T)xs.Deserialize(sr);
            sr.Close();
            return t;
        }
        /// <summary>
        /// XML存储格式化
        /// </summary>
        /// <param name="xml">待格式话的XML</param>
        /// <returns></returns>
        public static string FormatXml(this string xml)
        {
            XmlDocument doc = new XmlDocument();
            // LoadXml throws on malformed input; the document is rewritten with one tab per
            // nesting level.
            doc.LoadXml(xml);
            StringBuilder sb = new StringBuilder();
            StringWriter sw = new StringWriter(sb);
            XmlTextWriter xtw = null;
            try
            {
                xtw = new XmlTextWriter(sw)
                {
                    Formatting = System.Xml.Formatting.Indented,
                    Indentation = 1,
                    IndentChar = '\t'
                };
                doc.WriteTo(xtw);
            }
            finally
            {
                if (xtw != null)
                    xtw.Close();
            }

            return sb.ToString();
        }


        /// <summary>
        /// 对象序列化成Xml文件的函数
        /// </summary>
        /// <param name="srcObject">要序列化的对象</param>
        /// <param name="xmlFilePath">Xml文件保存路径</param>
        /// <param name="xmlRootName">Xml文件的根节点名称</param>
        public static void ObjectToXmlAndSave<T>(T srcObject, string xmlFilePath, string xmlRootName)
        {
            if (srcObject != null && !string.IsNullOrEmpty(xmlFilePath))
            {
                Type type = srcObject.GetType();
                // StreamWriter creates or overwrites the file; nothing is written when the object
                // is null or the path is empty.
                using (var sw = new StreamWriter(xmlFilePath))
                {
                    // A non-empty root name replaces the type's default root element, and
                    // XmlToObject must be given the same name to read the file back.
                    XmlSerializer serializer = string.IsNullOrEmpty(xmlRootName)
                        ? new XmlSerializer(type) : new XmlSerializer(type, new XmlRootAttribute(xmlRootName));
                    serializer.Serialize(sw, srcObject);
                }
            }
        }
        /// <summary>
        /// Xml文件序列化成实体的函数
        /// </summary>
        /// <typeparam name="T">要序列化回实体的实例类型</typeparam>
        /// <param name="xmlFilePath">Xml文件绝对路径</param>
        /// <param name="xmlRootName">Xml文件的根节点名称</param>
        public static T XmlToObject<T>(this string xmlFilePath, string xmlRootName)
            where T : new()
        {
            // 确认此文件是否存在
            if (!File.Exists(xmlFilePath))
            {
                //不存在就用泛型反射出一个空的对象然后返回
                return new T();
            }

            // The file is opened read-only and released in the finally block on both the success
            // and failure paths.
            FileStream fs = new FileStream(xmlFilePath, FileMode.Open, FileAccess.Read);
            try
            {
                // 缓存此类型生成的序列化类
                var sKey = typeof(T).FullName + "," + xmlRootName;
                XmlSerializer serializer = (XmlSerializer)serializers[sKey];
                if (serializer == null)
                {
                    serializer = new XmlSerializer(typeof(T), new XmlRootAttribute(xmlRootName));
                    serializers[sKey] = serializer;
                }
                T t = (T)serializer.Deserialize(fs);
                fs.Close();
                return t;
            }
            catch (Exception ex)
            {
                StringBuilder builder = new StringBuilder();
                builder.AppendLine("文件" + xmlFilePath + "序列成实体时发生错误。");
                builder.AppendLine("错误源：" + ex.Source);
                builder.AppendLine("运行类型：" + ex.GetType());
                builder.AppendLine("异常函数：" + ex.TargetSite);
                builder.AppendLine("堆栈信息：" + ex.StackTrace);
                // Any failure, including a root mismatch or bad XML, is logged with its source,
                // type, method and stack trace, and a new T() is returned. Callers therefore
                // cannot tell a failed read apart from a missing file.
                LogUtil.WriteErrorLog(builder.ToString(), ex);
                return new T();
            }
            finally
            {
                fs.Dispose();
            }
        }
    }
}
