/*
 * Builds the data sets and output file names for one report run, identified by a report name and a
 * run guid. GetReportDataSets loads the full data set through DataTableBll. It then either hands
 * production-line grouping to LineFileGroupBll, or splits the data by each distinct combination of
 * the template's GroupBySql fields read from the SQLite Cabinet table. Each split filters the "柜体"
 * table and every child table with a cabinetGuid column down to the matching cabinets, and every
 * resulting data set gets configured display names and a first-character column order.
 * GetReportFileName and CreateReportFileName build a name from the template's '+'-separated
 * FileNameRule, reading Cabinet rows for field parts and formatting {Date(...)} parts with the
 * current time, reporting problems through the ref msg string or the log.
 */
using log4net.Repository.Hierarchy;
using Newtonsoft.Json.Linq;
using TELNERIX.MCS.REPORT.UI.Common;
using TELNERIX.MCS.REPORT.UI.Entity;
using TELNERIX.MCS.REPORT.UI.Interface;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using System.Diagnostics;
using System.Linq;

namespace TELNERIX.MCS.REPORT.UI.Bll
{
    /// <summary>
    /// 报表文件生成方式
    /// </summary>
    public class SqlTableBll:ExecuteSqlInterface
    {

        /// <summary>
        /// 根据柜体分组
        /// </summary>
        /// <param name="reportName"></param>
        /// <param name="guid"></param>
        /// <returns></returns>
        public List<DataSet> GetReportDataSets(string reportName,string guid,ref string msg)
        {
            // A null data set from the loader is passed back as null, while a missing template
            // gives an empty list.
            var ds = GetReportDataSet(reportName,guid, ref msg);
            if (ds == null)
            {
                return null;
            }
            var report = ReportConfigBll.getReportConfigureByName(reportName);
            if (report == null)
            {
                return new List<DataSet>();
            }
            var reportDss = new List<DataSet>();
            // A GroupBySql containing "ProductionLine" anywhere, for example
            // "ProductionLine+CabinetNo", sends all grouping to LineFileGroupBll; otherwise the
            // cabinet-field grouping below runs.
            if (report.GroupBySql?.Contains("ProductionLine") == true)
            {
                reportDss = LineFileGroupBll.getLineReportData(guid, report, ds);
            }
            else
            {
                var conditionDt = GetGroupDataTable(reportName,guid);
                if (conditionDt != null && conditionDt.Rows.Count > 0)
                {
                    for (var i = 0; i < conditionDt.Rows.Count; i++)
                    {
                        // Each distinct group row is put into its own single-row table with the
                        // same columns, because GetDataTableByGroupBy builds its filter from
                        // Rows[0] only. Three distinct groups give three data sets.
                        var conditionDt1 = conditionDt.Copy();
                        conditionDt1.Rows.Clear();
                        conditionDt1.ImportRow(conditionDt.Rows[i]);
                        var reportDs = GetDataSetByGroupBy(ds, conditionDt1);
                        reportDss.Add(reportDs);
                    }
                }
                else
                {
                    // With no grouping fields or no grouped rows, the unsplit data set is the only
                    // output.
                    reportDss.Add(ds);
                }
            }
            // Renaming runs before sorting, so the order follows the first characters of the
            // display names, not the raw field names. Both helpers skip null entries in the list.
            reportDss = SettingChineseColumn(reportDss);
            reportDss=TableColumnNameSort(reportDss);
            return reportDss;
        }

        /// <summary>
        /// 列名根据首字母分组，根据首字母进行排序
        /// </summary>
        /// <param name="dsList"></param>
        /// <returns></returns>

        private List<DataSet> TableColumnNameSort(List<DataSet> dsList)
        {
            if (dsList == null || dsList.Count <= 0)
            {
                return dsList;
            }
            foreach (var ds in dsList)
            {
                if (ds == null || ds.Tables.Count <= 0)
                {
                    continue;
                }
                foreach (DataTable dt in ds.Tables)
                {
                    // columnGroupList keeps each first character once, in the order it first
                    // appears in the table.
                    var columnGroupList = new List<string>();
                    var columnNameList = new List<string>();
                    DataColumnCollection dcc = dt.Columns;
                    for (var i = 0; i < dcc.Count; i++)
                    {
                        string columnName = dcc[i].ColumnName;
                        if (string.IsNullOrEmpty(columnName))
                        {
                            continue;
                        }
                        var firstChar = columnName.Substring(0,1);
                        if (!columnGroupList.Exists(x => x == firstChar))
                        {
                            columnGroupList.Add(firstChar);
                        }
                        columnNameList.Add(columnName);

                    }
                    // start runs across all groups. Example: columns B1, A1, B2 give groups [B,
                    // A]; B1 moves to ordinal 0, B2 to 1 and A1 to 2. Columns sharing a first
                    // character become adjacent, and the groups keep their order of first
                    // appearance.
                    var start = 0;
                    for (var j=0; j < columnGroupList.Count;j++)
                    {
                        foreach (string item in columnNameList.Where(x => x.StartsWith(columnGroupList[j])).ToList())
                        {
                            dt.Columns[item].SetOrdinal(start++);
                        }
                    }
                }
            }
            return dsList;
        }


        private List<DataSet> SettingChineseColumn(List<DataSet> dsList)
        {
            if (dsList == null|| dsList.Count<=0 )
            {
                return dsList;
            }
            // Only fields whose Type equals the key derived from the table name are used to rename
            // that table's columns.
            var config = ReportConfigBll.GetConfig();
            if (config == null|| config.Fields?.Count<=0 )
            {
                return dsList;
            }
            var fields = config.Fields;
            foreach (DataSet ds in dsList)
            {
                if (ds == null || ds.Tables.Count <= 0)
                {
                    continue;
                }
                foreach (DataTable dt in ds.Tables)
                {
                    string type = "";
                    if (dt != null)
                    {
                        // ChineseConvertType turns the table name into the Type key that the field
                        // configuration is matched against.
                        type = ReportConfigBll.ChineseConvertType(dt.TableName);

                        var fieldNames = fields.Where(x => x.Type ==type).ToList();
                        if (fieldNames.Count > 0)
                        {
                            for (var i = 0; i < dt.Columns.Count; i++)
                            {
                                string columnName = dt.Columns[i].ColumnName;
                                // Matching ignores case, so a field named "cabinetno" renames a
                                // column "CabinetNo".
                                var field = fieldNames.FirstOrDefault(x => x.FieldName.ToLower() == columnName.ToLower());
                                if (field != null)
                                {
                                    // CustomName wins when it has non-whitespace text, otherwise
                                    // StandardName is used; an empty result leaves the column name
                                    // unchanged.
                                    columnName = string.IsNullOrWhiteSpace(field.CustomName) ? field.StandardName : field.CustomName;
                                    if (!string.IsNullOrEmpty(columnName))
                                    {
                                        dt.Columns[i].ColumnName = columnName;
                                    }
                                }
                            }
                        }
                    }
                }
            }
            return dsList;
        }

        private static string EscapeQuote(object value)
        {
            // Doubles single quotes so the value can sit inside a '...' literal in the SQL and
            // DataTable filter strings built below; null becomes an empty string.
            return value == null ? "" : value.ToString().Replace("'", "''");
        }

        /// <summary>
        /// 根据报表设置生成报表文件名
        /// </summary>
        /// <param name="reportName"></param>
        /// <param name="reportGuid"></param>
        /// <param name="report"></param>
        /// <param name="whereName"></param>
        /// <returns></returns>
        public  string CreateReportFileName(string reportName,string reportGuid,ReportTemplate report,ref string msg,string whereName="")
        {
            // An empty FileNameRule means the file is named after the report itself.
            var fileNameRule = report.FileNameRule;
            if (string.IsNullOrEmpty(fileNameRule))
            {
                return reportName;
            }
             // Example: the rule "{ReportName}+LineName+{Date(yyyyMMdd)}" splits into three parts.
             // {ReportName} parts, blank parts and parts containing a backslash are not queried,
             // so the field list becomes "LineName,{Date(yyyyMMdd)}".
             var fileNameRuleList = fileNameRule.Split('+').ToList();
            string fields = "";
            foreach (var item in fileNameRuleList)
            {
                if (!item.Contains("{ReportName}")&&!string.IsNullOrWhiteSpace(item)&&!item.Contains("\\"))
                {
                    fields += item + ",";
                }
            }
            if (string.IsNullOrEmpty(fields))
            {
                return reportName;
            }
            fields = fields.TrimEnd(',');
            // Grouping by the selected fields gives one row per distinct combination. whereName,
            // when passed from GetReportFileName, appends " and Field='value'" conditions that
            // narrow the rows to one cabinet group.
            var sql = "select " + fields + " from Cabinet where ReportGuid='" + EscapeQuote(reportGuid) + "'" + whereName+" group by "+fields;
            //替换Date()
            if (sql.Contains("{ReportName}"))
            {
                sql = sql.Replace("{ReportName}", "");
            }
            if (sql.Contains("{Date"))
            {
                try
                {
                    // Only the first {Date...} token is handled, and its end is the first '}' in
                    // the whole SQL. For "{Date(yyyyMMdd)}" the format is "yyyyMMdd", and the
                    // token becomes a quoted date string, which the select returns as a constant
                    // column.
                    var indx1 = sql.IndexOf("{Date", StringComparison.Ordinal);//开始索引
                    var indx2 = sql.IndexOf("}", StringComparison.Ordinal)+1;//结果索引
                    var splitStr = sql.Substring(indx1, indx2 - indx1);
                    string formatStr = splitStr.Replace("{Date(","");
                    formatStr = formatStr.Replace(")}","");
                    var dateStr = DateTime.Now.ToString(formatStr);
                    sql = sql.Replace(splitStr, "'" + dateStr + "'");
                }
                catch (Exception ex)
                {
                    // A bad format is reported through msg and the log, and the query still runs
                    // with the token left unchanged, because sql is only reassigned after
                    // formatting succeeds.
                    msg += "{Date}日期转换失败，请检查配置";
                    LogUtil.WriteLog(msg);

                }
            }
            // When no rows come back, the bare report name is used.
            var returnDt = SQLiteHelper.SelectDataTable(sql,null);
            if (returnDt==null|| returnDt.Rows.Count <= 0)
            {
                return reportName;
            }
            var fileName = string.Empty;
            // A second pass over the rule parts, in their original order, builds the name.
            // {ReportName} is replaced inside its part, backslash parts are copied as they are,
            // date parts are formatted, and any other part reads that column from the first result
            // row. Example: "{ReportName}+LineName" with report "Daily" and LineName "L1" gives
            // "DailyL1".
            foreach (var item in fileNameRuleList)
            {
                string fileNameStr = "";
                if (item.Contains("{ReportName}"))
                {
                    fileNameStr = item.Replace("{ReportName}", reportName);
                }
                else if (item.Contains("\\"))
                {
                    fileNameStr = item;
                }
                else if (item.Contains("{Date"))
                {
                    // DateTime.Now is read again here, separately from the value placed in the
                    // SQL.
                    fileNameStr = DateTime.Now.ToString(item.Replace("{Date(","").Replace(")}",""));
                }
                else 
                {
                    fileNameStr = returnDt.Rows[0][item].ToString();
                }
                if (!string.IsNullOrEmpty(fileNameStr))
                {
                    fileName += fileNameStr;
                }
            }
            if (string.IsNullOrEmpty(fileName))
            {
                return reportName;
            }
            return fileName;
        }
        public string GetReportFileName(string reportName,string reportGuid,bool isGroup ,ReportTemplate reportTemplate,ref string msg,DataSet ds=null)
        {
            // The template used for the rule is looked up by name in the current config; the
            // reportTemplate argument supplies only GroupBySql.
            var reportTemplates = ReportConfigBll.GetConfig().ReportTemplates;
            var report = reportTemplates.FirstOrDefault(x => x.Name == reportName);
            if (report == null)
            {
                return reportName;
            }
            var fileNameRule = report.FileNameRule;
            if (string.IsNullOrEmpty(fileNameRule))
            {
                return reportName;
            }
            // An ungrouped report builds its name from all Cabinet rows of the run, with no extra
            // filter.
            if (!isGroup)
            {
                return CreateReportFileName(reportName,reportGuid, report,ref msg);
            }
            // A grouped report needs this group's "柜体" table, because its first row supplies the
            // values that tie the name to the group.
            if (ds == null || ds.Tables == null || ds.Tables.Count <= 0 || !ds.Tables.Contains("柜体"))
            {
                msg +="找不到柜体数据源，无法正确生成文件名";
                return reportName;
            }
            var dt = ds.Tables["柜体"];
            if (dt.Rows.Count <= 0)
            {
                return reportName;
            }
            var whereName = string.Empty;
            // These are the same '+'-separated grouping fields that GetGroupDataTable used to
            // split the data.
            var reportGroupSqlList = reportTemplate.GroupBySql.Split('+').ToList();
            //生成文件名
            var fields = ReportConfigBll.GetConfig().Fields.Where(x => x.Type == "Cabinet").ToList();
            // Maps each display name (CustomName, else StandardName, else FieldName) back to the
            // raw Cabinet field name, so columns already renamed by SettingChineseColumn can be
            // turned into SQL conditions. Example: CabinetNo with CustomName "柜号" maps "柜号" to
            // "CabinetNo".
            var fieldCustomNameList = new Dictionary<string, string>();
            // With no Cabinet fields configured the map stays empty, no condition is built, and
            // the bare report name is returned.
            if (fields.Count > 0)
            {
                foreach (var item in reportGroupSqlList)
                {
                    var field = fields.FirstOrDefault(x => x.FieldName.ToLower().Trim() == item.ToLower().Trim());
                    if (field != null)
                    {
                        var displayName = string.IsNullOrWhiteSpace(field.CustomName) ? field.StandardName : field.CustomName;
                        if (string.IsNullOrWhiteSpace(displayName))
                        {
                            displayName = field.FieldName;
                        }
                        // Dictionary.Add throws ArgumentException if two grouping fields resolve
                        // to the same display name.
                        fieldCustomNameList.Add(displayName, field.FieldName);
                    }
                    else
                    {
                        // A grouping entry with no configured field maps to itself, so it matches
                        // a column that still has its raw name.
                        fieldCustomNameList.Add(item, item);
                    }
                }
            }
            if (dt.Rows.Count > 0)
            {
                for (var i = 0; i < dt.Columns.Count; i++)
                {
                    string columnName = dt.Columns[i].ColumnName;
                    if (fieldCustomNameList.ContainsKey(columnName))
                    {
                        // Each matched column adds a condition such as " and CabinetNo='A01'" from
                        // row 0. In a data set built by GetDataSetByGroupBy, all rows share these
                        // grouping values.
                        columnName = string.Format(" and {0}='{1}'", fieldCustomNameList[columnName], EscapeQuote(dt.Rows[0][columnName]));
                        whereName += columnName;
                    }
                }
            }
            if (!string.IsNullOrEmpty(whereName))
            {
               return  CreateReportFileName(reportName, reportGuid, report, ref msg,whereName);
            }

            return reportName;
        }
        public DataSet GetDataSetByGroupBy(DataSet ds,DataTable conditionDt)
        {
            // Returns null when there are no tables or no non-empty "柜体" table; GetReportDataSets
            // still adds that null to its list.
            if (ds.Tables.Count <= 0)
            {
                return null;
            }
            var newDs = new DataSet();
            DataTable resultDt = ds.Tables["柜体"];
            if (resultDt == null || resultDt.Rows.Count <= 0)
            {
                return null;
            }
            // returnDt holds this group's cabinets. Their CabinetGuid values are joined into a
            // quoted list such as "'g1','g2'" for an IN filter.
            DataTable returnDt = GetDataTableByGroupBy(resultDt,conditionDt);
            newDs.Tables.Add(returnDt);
            string guids = "";
            if (returnDt.Rows.Count > 0)
            {
                for (var i = 0; i < returnDt.Rows.Count; i++)
                {
                    guids += string.Format("'{0}',",returnDt.Rows[i]["CabinetGuid"]);
                }
                guids = guids.TrimEnd(',');
            }
            // If no cabinet matched, only the empty filtered cabinet table is returned, and all
            // other tables are left out.
            if (!string.IsNullOrEmpty(guids))
            {
                for (var i = 0; i < ds.Tables.Count; i++)
                {
                    if (ds.Tables[i].TableName!="柜体" )
                    {
                        DataTable dataTable = ds.Tables[i];
                        // Columns.Contains ignores case, so this also finds a column named
                        // CabinetGuid. Tables with the column keep only this group's rows; other
                        // tables are copied whole.
                        if (dataTable.Columns.Contains("cabinetGuid"))
                        {
                             var dtArray = dataTable.Select("  cabinetGuid in ("+guids+")");
                            // Clone copies only the schema, and rows are added again from
                            // ItemArray, so the new table holds its own rows.
                            DataTable dataTable1 = dataTable.Clone();
                            foreach (var item in dtArray)
                            {
                                dataTable1.Rows.Add(item.ItemArray);
                            }
                            newDs.Tables.Add(dataTable1);
                        }
                        else
                        {
                            newDs.Tables.Add(dataTable.Copy());
                        }
                       
                    }
                }
            }

            return newDs;
        }

        private DataTable GetDataTableByGroupBy (DataTable dt,DataTable conditionDt)
        {
            // Only Rows[0] of conditionDt is read. Each column becomes an equality test, for
            // example "and LineName='L1'and CabinetNo='A01'".
            if (conditionDt.Rows.Count > 0)
            {
                var compareStr = string.Empty;
                for (var i = 0; i < conditionDt.Columns.Count; i++)
                {
                    compareStr += string.Format("and {0}='{1}'", conditionDt.Columns[i].ColumnName, EscapeQuote(conditionDt.Rows[0][conditionDt.Columns[i].ColumnName]));
                }
                // TrimStart removes any leading run of 'a', 'n' and 'd' characters, which drops
                // the first connector before Select.
                compareStr = compareStr.TrimStart('a', 'n', 'd');
                DataRow[] dr = dt.Select(compareStr);
                DataTable tb = dt.Clone();
                foreach (DataRow d in dr)
                {
                    tb.Rows.Add(d.ItemArray);
                }
                return tb;
            }
            // An empty condition table yields null.
            return null;
        }
        private DataTable GetGroupDataTable(string reportName,string guid)
        {
            // The table starts empty, so an exception below returns an empty table rather than
            // null; GetReportDataSets treats both as no grouping.
            DataTable conditionDt = new DataTable();
            try
            {
                var config = ReportConfigBll.GetConfig();
                if (config == null)
                {
                    LogUtil.WriteLog("找不到配置文件信息");
                    return null;
                }
                var report = config.ReportTemplates.FirstOrDefault(x => x.Name == reportName);
                if (report == null)
                {
                    return null;
                }
                var groupBySql = report.GroupBySql;
                if (string.IsNullOrEmpty(groupBySql))//条件为空
                {
                    return null;
                }
                // Distinct removes repeated fields. "LineName+CabinetNo" gives "select
                // LineName,CabinetNo from Cabinet where ReportGuid='…' group by
                // LineName,CabinetNo", one row per distinct pair.
                var groupList = groupBySql.Split('+').ToList().Distinct().ToList();
                string groupFields = "";
                foreach (var item in groupList)
                {
                    groupFields += item + ",";
                }
                groupFields = groupFields.TrimEnd(',');
                conditionDt = SQLiteHelper.SelectDataTable("select " + groupFields + " from Cabinet where ReportGuid='" + EscapeQuote(guid) + "'" + " group by " + groupFields, null);

            }
            catch (Exception ex)
            {
                // StackTrace(1, true) skips this method's own frame, so frame 0 is the caller. The
                // line number needs debug symbols and is otherwise 0.
                StackTrace st = new StackTrace(1,true);
                LogUtil.WriteLog("报表" + reportName + ex.Message+"行号："+st.GetFrame(0).GetFileLineNumber());
            }

            return conditionDt;
        }

        public DataSet GetReportDataSet(string reportName,string guid, ref string msg)
        {
            // Loading is delegated to DataTableBll, which appends its messages to msg.
            DataTableBll bll = new DataTableBll();

            return bll.GetReportDataSet(reportName, guid, ref msg);

        }

        private string addTabelColum(List<Field> fields)
        {
            string colums = "";
            if (fields == null || fields.Count <= 0)
            {
                return colums;
            }
           
            var groupByTableName = fields.GroupBy(x => x.Type).Select(x => x);
            foreach (var tableGroup in groupByTableName)
            {

                // Fields are grouped by Type, and sqlite_master is asked whether a table with that
                // name exists.
                object hasTable = SQLiteHelper.ExecuteScalar("select count(*) from sqlite_master where type='table' and name ='" +
                    EscapeQuote(tableGroup.Key) + "'", null);
                int hasFlag = 0;
                try
                {
                    // TryParse leaves hasFlag at 0 when the count can't be parsed, while a null
                    // scalar throws in ToString and that group is skipped.
                    int.TryParse(hasTable.ToString(), out hasFlag);
                }
                catch (Exception ex)
                {
                    LogUtil.WriteLog(ex.Message);
                    continue;
                }
                if (hasFlag > 0)
                {
                    SQLiteHelper helper = new SQLiteHelper();
                    var reults = SQLiteHelper.SelectDataTable("select * from "+tableGroup.Key+"  LIMIt 1", null);
                    var fileNameList = new List<string>();
                    foreach (var field in tableGroup)
                    {
                        if (!string.IsNullOrWhiteSpace(field.FieldName))
                        {
                            if (reults.Columns.Contains(field.FieldName))
                            {
                                continue;
                            }
                        }
                    }
                }
            }
            return null;
        }
    }
}
