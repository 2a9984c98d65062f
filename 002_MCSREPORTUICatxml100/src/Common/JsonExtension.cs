/*
 * Object copying and JSON helpers built on Newtonsoft.Json. CopyBaseProperty copies simple values
 * by name through reflection. CloneByJson and CloneToSame round-trip through ToJson and FromJson,
 * which lets an object become any type whose JSON member names match.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using System.Linq;
using System.Reflection;

namespace TELNERIX.MCS.REPORT.UI.Common
{
    public static class JsonExtension
    {
        /// <summary>
        /// The runtime types CopyBaseProperty treats as simple. Enum values are caught by the
        /// separate is Enum test, because their runtime type is the concrete enum rather than
        /// System.Enum.
        /// </summary>
        private static readonly List<Type> SpecialTypes = new List<Type>
        {
            typeof (short),
            typeof (int),
            typeof (long),
            typeof (double),
            typeof (float),
            typeof (string),
            typeof (decimal),
            typeof (DateTime),
            typeof (bool),
            typeof (byte),
            typeof (char),
            typeof (sbyte),
            typeof (Enum),
            typeof (uint)
        };

        public static void CopyBaseProperty(object source, object target, List<string> specials = null)
        {
            if (specials == null)
                specials = new List<string>();
            var properties = source.GetType().GetProperties();
            foreach (var sProperty in properties)
            {
                try
                {

                    var objValue = sProperty.GetValue(source);
                    // Null values and other types, such as nested objects, lists, Guid or ulong,
                    // are skipped, so the target keeps its current value for them.
                    if (objValue != null && (SpecialTypes.Contains(objValue.GetType()) || objValue is Enum))
                    {
                        foreach (var tProperty in target.GetType().GetProperties())
                        {
                            // Names are compared lower-cased, so Name on the source fills name on
                            // the target. A name listed in specials is never copied.
                            if (sProperty.Name.ToLower() == tProperty.Name.ToLower())
                            {
                                if (specials.All(z => z.ToLower() != sProperty.Name.ToLower()))
                                {
                                    // SetValue throws when the target property has no setter or an
                                    // incompatible type. The error is logged and rethrown, and the
                                    // remaining properties are not copied.
                                    tProperty.SetValue(target, objValue);
                                    break;
                                }
                            }
                        }
                    }

                }
                catch (Exception e)
                {
                    LogUtil.WriteLog(e.Message);
                    throw e;
                }

            }
        }

        /// <summary>
        /// 类型转换克隆
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="source"></param>
        /// <returns></returns>
        public static T CloneByJson<T>(this T source)
        {
            return source.ToJson().FromJson<T>();
        }



        /// <summary>
        /// 同类型克隆
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="source"></param>
        /// <returns></returns>
        public static T CloneToSame<T>(this object source)
        {
            // Converts across types by JSON member name, so a ReportTemplate can be read back as a
            // ReportManagerModel. Members without a counterpart are skipped by Json.NET's default
            // settings and keep their defaults.
            return source.ToJson().FromJson<T>();
        }


        /// <summary>
        /// 把对象序列化成Json字符串
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="source"></param>
        /// <returns></returns>
        public static string ToJson<T>(this T source)
        {

            // A string is returned as it is rather than as a quoted JSON string. A null source
            // serializes to "null", which FromJson turns back into default(T).
            if (source is string)
            {
                return source.ToString();
            }
            else
            {
                return JsonConvert.SerializeObject(source, new JsonSerializerSettings
                {
                    ReferenceLoopHandling = ReferenceLoopHandling.Ignore,
                });
            }

        }




        /// <summary>
        /// 将json反序列化成对象
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="json"></param>
        /// <returns></returns>
        public static T FromJson<T>(this string json)
        {
            return JsonConvert.DeserializeObject<T>(json, new JsonSerializerSettings
            {
                ReferenceLoopHandling = ReferenceLoopHandling.Ignore,

            });
        }

        /// <summary>
        /// 将json反序列化成对象,不序列化Null值
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="json"></param>
        /// <returns></returns>
        public static T FromJsonIgnoreNull<T>(this string json)
        {
            var setting = new JsonSerializerSettings();
            // JSON nulls are not assigned, so properties keep the values their constructor or
            // initializer gave them.
            setting.NullValueHandling = NullValueHandling.Ignore;
            return JsonConvert.DeserializeObject<T>(json, setting);
        }
        public static object FromJson(this string json, Type type)
        {
            return JsonConvert.DeserializeObject(json, type);
        }

    }
}
