/*
 * Small conversion helpers: start and end of a DateTime's day, a general value-to-type conversion
 * built on enums and component-model type converters, and rounding of doubles to six decimals.
 */
using System;
using System.ComponentModel;
using System.Globalization;

namespace TELNERIX.MCS.Common.Utils.Extension
{
    /// <summary>
    ///     对象(string, DateTime, decimals等)扩展类
    /// </summary>
    public static class ObjectExtension
    {
        /// <summary>
        ///     返回当前日期的最小时间
        /// </summary>
        /// <param name="date"></param>
        /// <returns></returns>
        public static DateTime GetMinTime(this DateTime date)
        {
            // The date is printed as yyyyMMdd and parsed again with 00:00:00, which drops the time
            // of day; the result has Kind Unspecified whatever Kind the input had.
            date = DateTime.ParseExact(date.ToString("yyyyMMdd") + "00:00:00", "yyyyMMddHH:mm:ss",
                CultureInfo.InvariantCulture);
            return date;
        }

        /// <summary>
        ///     返回当前日期的最大时间
        /// </summary>
        /// <param name="date"></param>
        /// <returns></returns>
        public static DateTime GetMaxTime(this DateTime date)
        {
            // The upper bound is 23:59:59 with zero milliseconds, so a time such as 23:59:59.5 on
            // the same day is later than the result.
            date = DateTime.ParseExact(date.ToString("yyyyMMdd") + "23:59:59", "yyyyMMddHH:mm:ss",
                CultureInfo.InvariantCulture);
            return date;
        }

        /// <summary>
        ///     将值转换成指定类型的值
        ///     <para>
        ///         注：不能对含有集合等复杂子元素的类型进行转换，例如 List&lt;int&gt;
        ///     </para>
        /// </summary>
        /// <param name="value"></param>
        /// <param name="destType"></param>
        /// <returns></returns>
        public static object ConvertSimpleType(this object value, Type destType)
        {
            if (value == null || destType.IsInstanceOfType(value))
                return value;

            // An empty string becomes null even when destType is a value type.
            if (value is string && ((string)value).Length == 0)
                return null;

            if (destType.BaseType == typeof(Enum))
            {
                // A string is parsed as an enum name; other values, such as an int, become the
                // member with that underlying value.
                return value is string ? Enum.Parse(destType, (string)value) : Enum.ToObject(destType, value);
            }

            var converter = TypeDescriptor.GetConverter(destType);
            var isConverter = converter.CanConvertFrom(value.GetType()); // 是否是转换类型

            // If the destination's converter cannot read the source type, the source type's
            // converter is tried instead, writing to destType. For example, "42" to int goes
            // through Int32Converter.ConvertFrom.
            if (!isConverter)
                converter = TypeDescriptor.GetConverter(value.GetType());

            if (!isConverter && !converter.CanConvertTo(destType))
                throw new InvalidOperationException("无法转换成类型：" + value + "==>" + destType);
            try
            {
                return isConverter ? converter.ConvertFrom(null, null, value) : converter.ConvertTo(null, null, value, destType);
            }
            catch (Exception ex)
            {
                throw new InvalidOperationException("类型转换出错：" + value + "==>" + destType, ex);
            }
        }

        /// <summary>
        /// 将double转成6位小数（四舍五入）
        /// </summary>
        /// <param name="d"></param>
        /// <returns></returns>
        public static double ConvertDoubleTo6(this double d)
        {
            // For example, 1.23456789 becomes 1.234568.
            return Math.Round(d, 6);
        }
    }
}
