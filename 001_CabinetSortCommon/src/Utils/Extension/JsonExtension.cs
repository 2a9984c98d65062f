/*
 * Thin Json.NET wrappers: object to JSON, JSON to object with any failure turned into default(T),
 * a copy by serializing and deserializing, a DataTable reader for a Columns/DataRows shape, and a
 * format-string helper.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Data;

namespace TELNERIX.MCS.Common.Utils.Extension
{
    public static class JsonExtension
    {
        #region 扩展
        /// <summary>
        /// The copy keeps only what Json.NET serializes. T may differ from the source type as long
        /// as the JSON fits it.
        /// </summary>
        public static T CloneByJson<T>(this object obj)
        {
            if (obj == null) return default(T);
            return JsonConvert.DeserializeObject<T>(JsonConvert.SerializeObject(obj));
        }
        public static string ToJson(this object obj)
        {

            if (obj == null) return null;
            return JsonConvert.SerializeObject(obj);
        }

        /// <summary>
        /// Any parse failure returns default(T), which is null for reference types.
        /// </summary>
        public static T FromJson<T>(this string json)
        {
            try
            {
                return JsonConvert.DeserializeObject<T>(json);
            }
            catch (Exception)
            {
                return default(T);
            }
        } 
        public static DataTable ToDataTable(this string json)
        {
            DataTable dt = new DataTable();
            // This shape uses Columns with ColumnName and DataType, unlike TableJson in
            // DataTableExtension, so the two JSON formats are not interchangeable. Row values are
            // added without type conversion.
            var jsonTable = JsonConvert.DeserializeObject<JsonTable>(json);
            foreach (var item in jsonTable.Columns)
            {
                dt.Columns.Add(item.ColumnName, Type.GetType(item.DataType));
            }

            foreach (var row in jsonTable.DataRows)
            {
                dt.Rows.Add(row.ToArray());
            }
            return dt;
        }
        private class JsonTable
        {
            public List<Column> Columns { get; set; }
            public List<List<object>> DataRows { get; set; }
        }
        private class Column
        {
            public string ColumnName { get; set; }
            public string DataType { get; set; }
        }

        /// <summary>
        /// 转字符串,移除 object.ToStr("0.00")
        /// </summary>
        /// <param name="value">值</param>
        /// <param name="format">
        /// 输出的字符串格式化方式
        /// 例如 数字:0.00 转为字符串 0.00样式
        ///  日期:yyyy-MM-dd HH:mm:ss 指定返回指定的样式
        /// </param>
        /// <returns></returns>
        public static string ToStr(this object value, string format = "")
        {
            // With a format, the value goes into a composite format string: 3.14159 with "0.00"
            // becomes "{0:0.00}" and gives "3.14". With the empty default, ToString is called
            // directly, so value must not be null.
            return format == "" ? value.ToString() : String.Format("{0:" + format + "}", value);
        }
        #endregion
    }
}
