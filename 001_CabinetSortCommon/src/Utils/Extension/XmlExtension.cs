/*
 * XML helpers built on XmlSerializer: they turn objects into XML strings and back, write objects
 * to a file and read files back into objects. ToXml serializes to memory, then passes the text
 * through FormatXml to get tab-indented output. XmlToObject keeps the serializers it builds in the
 * shared serializers table, keyed by type and root name. It turns a missing or unreadable file
 * into a new default instance instead of an exception.
 */
using System;
using System.Collections;
using System.IO;
using System.Text;
using System.Xml;
using System.Xml.Serialization;

namespace TELNERIX.MCS.Common.Utils.Extension
{
    /// <summary>
    ///     Xml操作类
    /// </summary>
    public static class XmlExtension
    {
        /// <summary>
        /// Cache used only by XmlToObject, keyed by the type's full name, a comma and the root
        /// name. Serializers built with an XmlRootAttribute are not cached by the framework, so
        /// reusing them avoids generating a new assembly on each call.
        /// </summary>
        private static Hashtable serializers = new Hashtable();

        /// <summary>
        ///     对象实体转换为XML字符串
        /// </summary>
        /// <param name="obj">对象实体</param>
        public static string ToXml<T>(this T obj)
        {
            if (obj != null)
            {
                var stream = new MemoryStream();
                // The runtime type is used rather than T, so a derived object is written with its
                // own members.
                var xmlSerializer = new XmlSerializer(obj.GetType());
                xmlSerializer.Serialize(stream, obj);
                // The stream is rewound so the reader starts at the written XML rather than at its
                // end.
                stream.Position = 0;
                var streamReader = new StreamReader(stream);
                var ret = streamReader.ReadToEnd();
                streamReader.Dispose();
                stream.Dispose();
                return FormatXml(ret);
            }

            return string.Empty;
        }

        /// <summary>
        ///     XML字符串解析为对象实体
        /// </summary>
        /// <param name="xml">XML字符串</param>
        public static T FromXml<T>(this string xml)
        {
            var xmlSerializer = new XmlSerializer(typeof(T));
            var reader = new StringReader(xml);
            var obj = (T)xmlSerializer.Deserialize(reader);
            reader.Close();
            return obj;
        }

        /// <summary>
        ///     Xml串转换成格式化的字符串
        /// </summary>
        /// <param name="xml">xml</param>
        /// <returns>格式化之后的字符串</returns>
        public static string FormatXml(this string xml)
        {
            var xmlDocument = new XmlDocument();
            // LoadXml throws on malformed input, so the text must be a complete document.
            xmlDocument.LoadXml(xml);
            var stringBuilder = new StringBuilder();
            var stringWriter = new StringWriter(stringBuilder);
            XmlTextWriter xmlTextWriter = null;

            try
            {
                xmlTextWriter = new XmlTextWriter(stringWriter)
                {
                    Formatting = Formatting.Indented,
                    Indentation = 1,
                    IndentChar = '\t'
                };
                xmlDocument.WriteTo(xmlTextWriter);
            }
            finally
            {
                // Closing the writer flushes its buffered output into stringBuilder, which is why
                // the text is read only after the finally block.
                if (xmlTextWriter != null)
                    xmlTextWriter.Close();
            }

            return stringBuilder.ToString();
        }

        /// <summary>
        ///     将对象序列化数据到XmlDocument对象文档中的指定节点
        /// </summary>
        /// <param name="srcObject">源对象</param>
        /// <param name="xmlFilePath">XML文件路径含文件名</param>
        /// <param name="xmlRootName">XML根节点名称，为null时则默认为对象的名称</param>
        public static void ObjectToXmlAndSave(object srcObject, string xmlFilePath, string xmlRootName)
        {
            // Nothing is written when there is no object or no path; otherwise StreamWriter
            // replaces any existing file.
            if (srcObject == null || string.IsNullOrEmpty(xmlFilePath)) return;
            var sourceType = srcObject.GetType();
            using (var sw = new StreamWriter(xmlFilePath))
            {
                var xmlSerializer = string.IsNullOrEmpty(xmlRootName)
                    ? new XmlSerializer(sourceType)
                    : new XmlSerializer(sourceType, new XmlRootAttribute(xmlRootName));
                xmlSerializer.Serialize(sw, srcObject);
            }
        }

        /// <summary>
        ///     XML文件数据序列化成对象
        /// </summary>
        /// <typeparam name="T">要序列化成的对象类型</typeparam>
        /// <param name="xmlFilePath">XML文件路径含文件名</param>
        /// <param name="xmlRootName">XML根节点名称</param>
        public static T XmlToObject<T>(this string xmlFilePath, string xmlRootName) where T : new()
        {
            if (!File.Exists(xmlFilePath)) return new T();

            // The file is opened outside the try, so errors while opening it propagate to the
            // caller.
            var fs = new FileStream(xmlFilePath, FileMode.Open, FileAccess.Read);
            try
            {
                var key = typeof(T).FullName + "," + xmlRootName;
                var serializer = (XmlSerializer)serializers[key];
                if (serializer == null)
                {
                    serializer = new XmlSerializer(typeof(T), new XmlRootAttribute(xmlRootName));
                    serializers[key] = serializer;
                }
                var obj = (T)serializer.Deserialize(fs);
                fs.Close();
                return obj;
            }
            catch (Exception ex)
            {
                var sb = new StringBuilder();
                sb.AppendLine(string.Format("文件{0}序列成实体时发生错误。", xmlFilePath));
                sb.AppendLine("错误源：" + ex.Source);
                sb.AppendLine("运行类型：" + ex.GetType());
                sb.AppendLine("异常函数：" + ex.TargetSite);
                sb.AppendLine("堆栈信息：" + ex.StackTrace);
                // Read and parse errors are logged with the file name and exception details and
                // then swallowed, so callers get a default T, the same result as a missing file.
                LogUtil.WriteExportError(sb.ToString(), ex);
                return new T();
            }
            finally
            {
                fs.Dispose();
            }
        }
    }
}
