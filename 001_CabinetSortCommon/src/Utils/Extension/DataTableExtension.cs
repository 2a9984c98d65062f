/*
 * Converts DataTable content to and from a JSON shape of column names with type names plus rows of
 * raw values, and maps rows onto objects by matching column names to members of T. ToJson and
 * ToTable form a pair: ToTable rebuilds the columns from the recorded type names and converts each
 * value back through ObjectExtension.ConvertSimpleType. SelectObject and SelectDataRow pick rows
 * with a DataTable.Select filter. SelectDataRow always deletes those rows from the source table
 * and commits it; SelectObject does so by default.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Reflection;

namespace TELNERIX.MCS.Common.Utils.Extension
{
    /// <summary>
    /// Serialized form shared by ToJson and ToTable; the field names become the JSON property
    /// names, so renaming them changes the format.
    /// </summary>
    public class TableJson
    {
        public List<CloumnInfo> CloumnInfos;
        public List<List<object>> RowDatas;
    }
    public class CloumnInfo
    {
        public string Name;
        public string Type;
    }
    public static class DataTableExtension
    {
        public static string ToJson(this DataTable table)
        {
            TableJson tableJson = new TableJson();
            var cloumns = new List<CloumnInfo>();
            var rows = new List<List<object>>();

            foreach (DataColumn item in table.Columns)
            {
                // The type is stored as its full name so ToTable can resolve it with Type.GetType.
                // Given a name without an assembly, Type.GetType searches only the calling
                // assembly and the core library.
                var c = new CloumnInfo { Name = item.ColumnName, Type = item.DataType.FullName };
                cloumns.Add(c);
            }

            foreach (DataRow item in table.Rows)
            {
                var row = new List<object>();
                // ItemArray keeps values in column order, which ToTable relies on when it pairs
                // each value with CloumnInfos[i].
                row.AddRange(item.ItemArray);
                rows.Add(row);
            }
            tableJson.CloumnInfos = cloumns;
            tableJson.RowDatas = rows;

            return JsonConvert.SerializeObject(tableJson);
        }
        public static System.Data.DataTable ToTable(this string json)
        {
            var tableJson = JsonConvert.DeserializeObject<TableJson>(json);
            var table = new DataTable("Default");
            foreach (var cloumn in tableJson.CloumnInfos)
            {
                table.Columns.Add(cloumn.Name, Type.GetType(cloumn.Type));
            }
            foreach (var rowInfos in tableJson.RowDatas)
            {
                var newRow = new List<object>();
                for (int i = 0; i < rowInfos.Count; i++)
                {
                    var rowInfo = rowInfos[i];
                    var cloumn = tableJson.CloumnInfos[i];
                    // Json.NET reads untyped values back as its own primitives, such as long for
                    // whole numbers, so each value is converted to the recorded column type before
                    // the row is added.
                    var value = ObjectExtension.ConvertSimpleType(rowInfo, Type.GetType(cloumn.Type));
                    newRow.Add(value);
                }
                table.Rows.Add(newRow.ToArray());
            }

            return table;
        }
        /// <summary>
        /// 将DataTable转换为对象
        /// </summary>
        /// <typeparam name="T">包含与DataTable中列名相同的属性的类型</typeparam>
        /// <param name="table">包含数据的DataTable</param>
        /// <returns>转换后的对象列表</returns>
        public static List<T> ToObject<T>(this DataTable table) where T : new()
        {
            var objs = new List<T>();
            var props = typeof(T).GetMembers();
            foreach (DataRow row in table.Rows)
            {
                var obj = new T();
                foreach (DataColumn column in table.Columns)
                {
                    var value = row[column];
                    // DBNull cells are skipped, so the member keeps the value it got from new T().
                    if (value is DBNull)
                    {
                        continue;
                    }
                    foreach (var prop in props)
                    {
                        if (prop.Name.ToLower() == column.ColumnName.ToLower())
                        {
                            var propInfo = prop as PropertyInfo;
                            // A value is assigned only when the member type equals the column type
                            // exactly; an int? property, for example, does not receive an int
                            // column. The break after the first name match ends the search even
                            // when nothing was assigned.
                            if (propInfo != null && propInfo?.PropertyType == column.DataType)
                            {
                                propInfo.SetValue(obj, value);
                            }
                            else
                            {
                                var fieldInfo = prop as FieldInfo;
                                if (fieldInfo?.FieldType == column.DataType)
                                {
                                    fieldInfo?.SetValue(obj, value);
                                }
                            }
                            break;
                        }
                    }
                }
                objs.Add(obj);
            }
            return objs;
        }

        /// <summary>
        /// 将符合条件的DataRow转换为对象
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="table"></param>
        /// <param name="query"></param>
        /// <returns></returns>
        public static List<T> SelectObject<T>(this DataTable table,  string query, bool clear = true) where T : new()
        {
            var objs = new List<T>();
            // A null or empty query takes every row; otherwise the text is a DataTable.Select
            // filter expression such as "Id > 5".
            var rows = !string.IsNullOrEmpty(query) ? table.Select(query) : table.Rows.Cast<DataRow>().ToArray();
            if (rows.Length != 0)
            {
                var cloumns = table.Columns.Cast<DataColumn>().ToList();
                var properties = typeof(T).GetProperties().ToList();

                foreach (var row in rows)
                {
                    T obj = new T();
                    foreach (var column in cloumns)
                    {
                        // The name match ignores case under the current culture, and the property
                        // type must equal the column type exactly. Unlike ToObject, fields are not
                        // considered.
                        var propInfo = properties.FirstOrDefault(z => z.Name.Equals(column.ColumnName, StringComparison.CurrentCultureIgnoreCase) && z.PropertyType == column.DataType);
                        if (propInfo != null)
                        {
                            var value = row[column];
                            if (!(value is DBNull))
                                propInfo.SetValue(obj, value);
                        }
                    }
                    objs.Add(obj);
                }
                if (clear)
                {
                    foreach (var item in rows)
                    {
                        item.Delete();
                    }
                    // Delete marks the selected rows and AcceptChanges removes them. AcceptChanges
                    // also commits every other pending change in the table.
                    table.AcceptChanges();
                }
            }
            return objs;
        }

        /// <summary>
        /// 根据条件获取 DataRow
        /// </summary>
        /// <param name="table"></param>
        /// <param name="query"></param>
        /// <returns></returns>
        public static DataTable SelectDataRow(this DataTable table,  string query)
        {
            // Clone copies only the schema, so the returned table starts empty with the same
            // columns.
            var newTable = table.Clone();
            var rows = !string.IsNullOrEmpty(query) ? table.Select(query) : table.Rows.Cast<DataRow>().ToArray();
            if (rows.Length != 0)
            {
                foreach (var row in rows)
                {
                    // Each row is imported before Delete marks it, so the copy is taken while the
                    // row is still current.
                    newTable.ImportRow(row);
                    row.Delete();
                }
                table.AcceptChanges();
            }
            return newTable;
        }
    }
}
