/*
 * Loads the print data for a named report. The report template's SQL text is taken from the
 * configuration and split into statements, each starting with a comment header that names its
 * table. Each statement is run against SQLite, and its result lands in a DataSet under that name.
 * GetReportDataSet drives the flow, GetSqlList parses and validates, and both report problems by
 * appending to the caller's msg. The static helpers return a DataTable's column names, optionally
 * by reading one row of an SQLite table.
 */
using TELNERIX.MCS.REPORT.UI.Common;
using TELNERIX.MCS.REPORT.UI.Entity;
using TELNERIX.MCS.REPORT.UI.Interface;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Data.SQLite;

namespace TELNERIX.MCS.REPORT.UI.Bll
{
    public class DataTableBll : ExecuteSqlInterface
    {
        /// <summary>
        /// 获取Sql语句获取到打印数据
        /// </summary>
        /// <param name="reportName"></param>
        /// <param name="guid"></param>
        /// <returns></returns>
        public DataSet GetReportDataSet(string reportName, string guid, ref string msg)
        {
            DataSet dataSet = new DataSet();

            Dictionary<string, string> dicSql = GetSqlList(reportName, guid, ref msg);
            if (dicSql == null)
            {
                return null;
            }
            
            foreach (KeyValuePair<string, string> pair in dicSql)
            {
                DataTable datatable = SQLiteHelper.SelectDataTable(pair.Value, new SQLiteParameter[0]);
                if (datatable != null)
                {
                    // Trimmed so that lookups such as ds.Tables["柜体"] still match when the header
                    // had spaces around the name.
                    datatable.TableName = pair.Key.Trim();
                    dataSet.Tables.Add(datatable);
                }
 
            }

            return dataSet;
        }

        Dictionary<string, string> GetSqlList(string reportName, string guid, ref string msg)
        {
            try
            {
                var config = ReportConfigBll.GetConfig();
                if (config == null)
                {
                    msg = msg + "找不到配置";

                    LogUtil.WriteLog(msg);

                    return null;

                }

                // Checked up front so that a missing report gets its own message; when several
                // templates share the name, the first one is used.
                if (config.ReportTemplates==null ||config.ReportTemplates.Count <= 0 ||
                    !config.ReportTemplates.Exists(x => x.Name == reportName))

                {

                    msg = msg + "找不到报表";

                    LogUtil.WriteLog(msg);

                    return null;
                }


                var reportTemplate = config.ReportTemplates.FirstOrDefault(x => x.Name == reportName);
                if (reportTemplate == null)
                {
                    return null;
                }
                string Sql = reportTemplate.Sql;

                //获取全部sql列表
                List<string> sqlRows = new List<string>();
                if (Sql.Contains(";"))
                {
                    sqlRows = Sql.Split(';').ToList();
                }
                else
                {
                    sqlRows.Add(Sql);
                }

                Dictionary<string, string> dicSql = new Dictionary<string, string>();
                // Segments without "select" in any letter case are ignored, such as the empty text
                // after a trailing semicolon.
                foreach (string item in sqlRows)
                {
                    if (item.ToLower().Contains("select"))
                    {
                        if (!item.Contains("*/"))
                        {
                            msg = msg + "请设置sql的表头";

                            LogUtil.WriteLog(msg);

                            return null;

                        }
                        var sqlStr = item.Substring(item.IndexOf("*/") + 2);
                        var tableName = item.Substring(0, item.IndexOf("*/"));

                        tableName = tableName.Replace("*", "");
                        tableName = tableName.Replace("/", "");

                        if (string.IsNullOrEmpty(sqlStr))
                        {
                            msg = msg + "Sql语句不存在，请编写";

                            LogUtil.WriteLog(msg);

                            return null;
                        }

                        // Table names must be unique because they become dictionary keys and
                        // DataSet table names.
                        if (dicSql.ContainsKey(tableName))
                        {
                            msg = msg + "表" + tableName + "已存在，不能重复";

                            LogUtil.WriteLog(msg);

                            return null;
                        }

                        if (sqlStr.Contains("{ReportGuid}"))
                        {
                            // The guid is inserted as a quoted SQL literal with single quotes
                            // doubled; a null guid becomes ''.
                            sqlStr = sqlStr.Replace("{ReportGuid}", "'" + (guid ?? "").Replace("'", "''") + "'");
                        }

                        dicSql.Add(tableName, sqlStr);


                    }
                }

                return dicSql;

            }
            catch (Exception ex)
            {

                msg = msg + "获取sql语句失败：" + ex.Message;

                LogUtil.WriteLog(msg);
            }

            return null;

        }

        /// <summary>
        /// 获取DataTable列名
        /// </summary>
        /// <param name="dt"></param>
        /// <returns></returns>
        public static List<string> GetColumnsByDataTable(DataTable dt)
        {
            List<string> columnsReport = new List<string>();
            if (dt.Columns.Count > 0)
            {
                for (int i = 0; i < dt.Columns.Count; i++)
                {
                    columnsReport.Add(dt.Columns[i].ColumnName);
                }
            }
            return columnsReport;
        }

        public static List<string> getTableColumns(string tableName)
        {
            
          // The name is wrapped in double quotes with embedded double quotes doubled. "limit 1"
          // reads a single row, since only the column schema is needed; a null result gives an
          // empty list.
          DataTable  dataTable1 = SQLiteHelper.SelectDataTable( "select * from \""+ (tableName ?? "").Replace("\"", "\"\"")+"\" limit 1", null);
            

            List<string> columnsReport=new List<string>();
            if (dataTable1 != null)
            {
                columnsReport = GetColumnsByDataTable(dataTable1);
            }
         
            return columnsReport;

        }
    }
}
