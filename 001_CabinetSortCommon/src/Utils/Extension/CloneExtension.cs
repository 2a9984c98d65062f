/*
 * Copies data between objects in three ways and splits lists into chunks. Clone makes a deep copy
 * through a binary serialization round trip in memory. CloneToSame builds a new T and fills its
 * properties from any object by case-insensitive name. CopyBaseProperty copies into an existing
 * target only those values whose runtime type is in the specialTypes list. The methods keep no
 * state and share only that read-only list.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;

namespace TELNERIX.MCS.Common.Utils.Extension
{
    public static class CloneExtension
    {
        /// <summary>
        /// Cuts the list into consecutive chunks of size elements, with a shorter last chunk for
        /// any remainder. For 10 items and size 3, the loop yields [0..2], [3..5] and [6..8], and
        /// the remainder step yields [9]. size must be positive because it is used as a divisor.
        /// </summary>
        public static List<List<T>> SplitList<T>(this List<T> list, int size)
        {
            var result = new List<List<T>>();

            for (var i = 0; i < list.Count() / size; i++)
            {
                var temp = new T[size];
                list.CopyTo(i * size, temp, 0, size);
                result.Add(temp.ToList());
            }
            // a is the number of leftover items after the full chunks; copying from Count - a
            // keeps them in order at the end.
            var a = list.Count() % size;
            if (a != 0)
            {
                var temp = new T[a];
                list.CopyTo(list.Count() - a, temp, 0, a);
                result.Add(temp.ToList());
            }

            return result;
        }

       
        /// <summary>
        /// 深度克隆
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="source"></param>
        /// <returns></returns>
        public static T Clone<T>(this T source)
        {
            // The check uses the static type T, not the runtime type of source. It runs before the
            // null check, so a null of a non-serializable T still throws.
            if (!typeof(T).IsSerializable)
            {
                throw new ArgumentException("The type must be serializable.", "source");
            }

            // Don't serialize a null object, simply return the default for that object
            if (ReferenceEquals(source, null))
            {
                return default(T);
            }
            IFormatter formatter = new BinaryFormatter();
            using (Stream stream = new MemoryStream())
            {
                formatter.Serialize(stream, source);
                // The stream must be rewound after writing, otherwise Deserialize would start
                // reading at the end of the data.
                stream.Seek(0, SeekOrigin.Begin);
                return (T)formatter.Deserialize(stream);
            }
        }
        /// <summary>
        /// 实体克隆
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="source"></param>
        /// <returns></returns>
        public static T CloneToSame<T>(this object source) where T : new()
        {
            // For each source property, the inner loop takes the first property of T whose name
            // matches ignoring case. The value goes to SetValue without a type check, so the two
            // types must be assignable. Source properties with no match are skipped.
            var target = new T();
            foreach (var sourcePro in source.GetType().GetProperties())
            {               
                var proName = sourcePro.Name;
                foreach (var targetPro in typeof(T).GetProperties())
                {
                    if (targetPro.Name.ToLower() == proName.ToLower())
                    {
                        var value = sourcePro.GetValue(source);
                        targetPro.SetValue(target, value);
                        break;
                    }
                }

            }
            return target;
        }

        /// <summary>
        /// 深度克隆基本类型
        /// </summary>
        /// <param name="source"></param>
        /// <param name="target"></param>
        public static void CopyBaseProperty(object source,object target)
        {
            foreach (var sourcePro in source.GetType().GetProperties())
            {               
                // A null value leaves the matching target property unchanged. Any exception while
                // reading or setting a property is caught, and that property is skipped.
                try
                {
                    var value = sourcePro.GetValue(source);
                    if (value != null)
                    {
                        if (specialTypes.Contains(value.GetType()))
                        {
                            foreach (var targetPro in target.GetType().GetProperties())
                            {
                                if (sourcePro.Name.ToLower() == targetPro.Name.ToLower())
                                {
                                    targetPro.SetValue(target, value);
                                    break;
                                }
                            }
                        }
                    }
                }
                catch (Exception)
                {
                }
            }

        }
        static readonly List<Type> specialTypes = new List<Type>() { typeof(int), typeof(Int16), typeof(Int32), typeof(Int64), typeof(double), typeof(float), typeof(string), typeof(decimal), typeof(DateTime), typeof(bool), typeof(byte), typeof(char), typeof(sbyte), typeof(UInt32), typeof(Int64), typeof(Int16) };
    }
}
