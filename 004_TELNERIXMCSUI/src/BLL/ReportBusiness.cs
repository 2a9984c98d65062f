/*
 * Turns a report definition into FastReport output. Templates are .frx files kept in one
 * directory, and the report SQL is split into named statements. Parameter values are put into each
 * statement, and the results become named DataTables that are registered with the report.
 * ReportDesign loads a template, queries with design values and opens the designer. ReportExport
 * expects a report whose template is already loaded, and it queries with default values. Every
 * public method adds its error text to the caller's msg with += instead of replacing it, so
 * messages from chained calls build up.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Controls;
using DevExpress.Xpf.Editors;
using TELNERIX.MCS.Common.Utils;
using TELNERIX.MCS.UI.Common;
using TELNERIX.MCS.UI.ViewModels.ViewModel.ReportControlModel;

namespace TELNERIX.MCS.UI.BLL
{
    /// <summary>
    /// 报表业务：模板（ReportTemplate 目录下以报表ID命名的 .frx）、参数、数据源和导出。
    /// 报表SQL由若干以分号结束的语句组成，每条语句前的 /*名称*/ 是数据表名称；
    /// SQL 中的 {参数代码} 替换为该参数的参数SQL（其中的 {参数代码} 替换为参数值），
    /// 参数无值、停用或未定义时替换为空。
    /// </summary>
    public static class ReportBusiness
    {
        #region 变量

        /// <summary>
        /// 报表运行环境设置
        /// </summary>
        private static readonly FastReport.EnvironmentSettings eSet = new FastReport.EnvironmentSettings();

        /// <summary>
        /// SQL 中的占位符 {参数代码}
        /// </summary>
        private static readonly Regex placeholderRegex = new Regex(@"\{(\w+)\}");

        /// <summary>
        /// 数据表名称注释 /*名称*/
        /// </summary>
        private static readonly Regex tableNameRegex = new Regex(@"/\*(.*?)\*/", RegexOptions.Singleline);

        #endregion

        #region 报表模板

        /// <summary>
        /// 报表模板路径
        /// </summary>
        /// <param name="reportId">报表ID</param>
        /// <returns>模板文件路径</returns>
        private static string GetReportTemplatePath(string reportId)
        {
            // The path is the template directory, a backslash, the raw ID and .frx, so the ID R01
            // maps to <dir>\R01.frx.
            return ReportFilePath.DefaultReportTemplateDir + "\\" + reportId + ".frx";
        }

        /// <summary>
        /// 加载报表模板；设计时模板不存在则由新建模板生成
        /// </summary>
        /// <param name="report">报表</param>
        /// <param name="reportId">报表ID</param>
        /// <param name="isDesign">是否设计</param>
        /// <param name="msg">错误信息</param>
        /// <returns>加载成功返回true</returns>
        public static bool LoadReportTemplate(FastReport.Report report, string reportId, bool isDesign, ref string msg)
        {
            try
            {
                if (report == null)
                {
                    msg += "报表对象为空！";
                    return false;
                }

                if (string.IsNullOrWhiteSpace(reportId))
                {
                    msg += "报表ID为空！";
                    return false;
                }

                string templatePath = GetReportTemplatePath(reportId);
                // Only design mode may create a missing template; viewing or exporting needs a
                // template that already exists.
                if (!File.Exists(templatePath))
                {
                    if (!isDesign)
                    {
                        msg += "报表模板不存在，请先设计报表模板！";
                        return false;
                    }

                    if (!File.Exists(ReportFilePath.DefaultNewTemplatePath))
                    {
                        msg += "新建报表模板不存在：" + ReportFilePath.DefaultNewTemplatePath;
                        return false;
                    }

                    if (!Directory.Exists(ReportFilePath.DefaultReportTemplateDir))
                    {
                        Directory.CreateDirectory(ReportFilePath.DefaultReportTemplateDir);
                    }
                    // The new template starts as a copy of the blank template file; a copy without
                    // overwrite does not clash here because the target was just found to be
                    // missing.
                    File.Copy(ReportFilePath.DefaultNewTemplatePath, templatePath);
                }

                // The locale file is optional; when it is present it is loaded again on each call,
                // before the template itself.
                if (File.Exists(ReportFilePath.DefaultReportLanguagePath))
                {
                    FastReport.Utils.Res.LoadLocale(ReportFilePath.DefaultReportLanguagePath);
                }

                // Any failure in Load goes to the catch below, which logs it and also reports it
                // through msg.
                report.Load(templatePath);
                return true;
            }
            catch (Exception ex)
            {
                LogUtil.WriteLog("加载报表模板失败：" + ex.Message, ex);
                msg += "加载报表模板失败：" + ex.Message;
                return false;
            }
        }

        /// <summary>
        /// 报表设计：加载模板，登记以设计值查询的数据，打开设计器
        /// </summary>
        /// <param name="reportModel">报表</param>
        /// <param name="msg">错误信息</param>
        /// <returns>成功返回true</returns>
        public static bool ReportDesign(ReportModel reportModel, ref string msg)
        {
            try
            {
                if (reportModel == null)
                {
                    msg += "请选择报表！";
                    return false;
                }

                // The using block disposes the Report as soon as Design returns.
                using (FastReport.Report report = new FastReport.Report())
                {
                    if (!LoadReportTemplate(report, reportModel.Id, true, ref msg))
                    {
                        return false;
                    }

                    // Design-time queries use each enabled parameter's DesignValue, so the
                    // designer gets data without the query area being filled. A failed query stops
                    // the method before the designer opens, with the reason already in msg.
                    DataSet dataSource = QueryDataSource(reportModel, reportModel.SQL, GetParamValues(reportModel, true), ref msg);
                    if (dataSource == null)
                    {
                        return false;
                    }

                    report.RegisterData(dataSource);
                    report.Design(true);
                    return true;
                }
            }
            catch (Exception ex)
            {
                LogUtil.WriteLog("报表设计失败：" + ex.Message, ex);
                msg += "报表设计失败：" + ex.Message;
                return false;
            }
        }

        /// <summary>
        /// 删除报表模板
        /// </summary>
        /// <param name="reportId">报表ID</param>
        /// <param name="msg">错误信息</param>
        /// <returns>成功（或模板本不存在）返回true</returns>
        public static bool DeleteReportTemplate(string reportId, ref string msg)
        {
            try
            {
                // A blank ID counts as success, because there is no file to remove.
                if (string.IsNullOrWhiteSpace(reportId))
                {
                    return true;
                }

                string templatePath = GetReportTemplatePath(reportId);
                if (File.Exists(templatePath))
                {
                    File.Delete(templatePath);
                }

                return true;
            }
            catch (Exception ex)
            {
                LogUtil.WriteLog("删除报表模板失败：" + ex.Message, ex);
                msg += "删除报表模板失败：" + ex.Message;
                return false;
            }
        }

        #endregion

        #region 报表参数

        /// <summary>
        /// 参数是否启用（状态为空视为启用）
        /// </summary>
        private static bool IsParamEnabled(ParamterModel paramterModel)
        {
            // The state is compared with the enum name exactly and case-sensitively, so "enable"
            // is treated as disabled while "Enable" or a blank state is enabled.
            return string.IsNullOrWhiteSpace(paramterModel.ParamState) || paramterModel.ParamState == ParamStateEnum.Enable.ToString();
        }

        /// <summary>
        /// 从查询区的编辑控件读取启用参数的值（控件名：参数类型_参数代码_参数ID），必填参数无值时返回false
        /// </summary>
        /// <param name="reportModel">报表</param>
        /// <param name="queryGrid">查询区</param>
        /// <param name="paramValues">参数值（参数代码 - 值）</param>
        /// <param name="msg">错误信息</param>
        /// <returns>成功返回true</returns>
        public static bool GetReportParamValueList(ReportModel reportModel, Grid queryGrid, ref Dictionary<string, string> paramValues, ref string msg)
        {
            // A null dictionary is replaced with a new one; an existing dictionary keeps any
            // entries whose codes are not overwritten below.
            if (paramValues == null)
            {
                paramValues = new Dictionary<string, string>();
            }

            if (reportModel == null)
            {
                msg += "请选择报表！";
                return false;
            }

            // With no parameter list there is nothing to read, and that counts as success.
            if (reportModel.ParamterModelList == null)
            {
                return true;
            }

            // Only enabled parameters are read, in ParamOrder, so an error names the first failing
            // parameter in display order. The loop stops at the first error and can leave
            // paramValues partly filled.
            foreach (ParamterModel paramterModel in reportModel.ParamterModelList.Where(IsParamEnabled).OrderBy(x => x.ParamOrder))
            {
                // The name must match exactly: ParamType DateSelect, code Start and Id 7 give
                // DateSelect_Start_7. Only direct BaseEdit children of queryGrid are searched, and
                // a control that is not found leaves the value empty.
                string controlName = paramterModel.ParamType + "_" + paramterModel.ParamCode + "_" + paramterModel.Id;
                BaseEdit edit = queryGrid == null ? null : queryGrid.Children.OfType<BaseEdit>().FirstOrDefault(x => x.Name == controlName);
                string value = string.Empty;
                if (edit != null)
                {
                    try
                    {
                        // The value is converted to a string according to ParamType; a conversion
                        // exception is reported as an invalid value for this parameter.
                        switch (paramterModel.ParamType)
                        {
                            case "DateSelect":
                                value = edit.EditValue.ToShortDateString();
                                break;
                            case "TimeSelect":
                                value = edit.EditValue.ToDateTimeString();
                                break;
                            case "MutiDropDown":
                            case "MutiLookUp":
                                // A multi-select editor that holds a List<object> is joined by
                                // ListToString; any other value goes through ToRunTimeStr.
                                value = edit.EditValue is List<object> ? edit.EditValue.ListToString() : edit.EditValue.ToRunTimeStr();
                                break;
                            default:
                                value = edit.EditValue.ToRunTimeStr();
                                break;
                        }
                    }
                    catch (Exception ex)
                    {
                        msg += "参数【" + paramterModel.ParamName + "】的值不正确：" + ex.Message;
                        return false;
                    }
                }

                // A parameter is required when ParamRequired equals the enum name Y; a value made
                // only of whitespace counts as empty.
                if (paramterModel.ParamRequired == ParamRequiredEnum.Y.ToString() && string.IsNullOrWhiteSpace(value))
                {
                    msg += "参数【" + paramterModel.ParamName + "】不能为空！";
                    return false;
                }

                // Values are keyed by ParamCode, so when two enabled parameters share a code the
                // later one's value is kept.
                paramValues[paramterModel.ParamCode] = value;
            }

            return true;
        }

        /// <summary>
        /// 启用参数的设计值或默认值
        /// </summary>
        private static Dictionary<string, string> GetParamValues(ReportModel reportModel, bool isDesign)
        {
            // isDesign chooses DesignValue, otherwise DefaultValue. Parameters with blank codes
            // are skipped, and for a repeated code the last enabled parameter wins.
            var paramValues = new Dictionary<string, string>();
            if (reportModel.ParamterModelList != null)
            {
                foreach (ParamterModel paramterModel in reportModel.ParamterModelList.Where(IsParamEnabled))
                {
                    if (!string.IsNullOrWhiteSpace(paramterModel.ParamCode))
                    {
                        paramValues[paramterModel.ParamCode] = isDesign ? paramterModel.DesignValue : paramterModel.DefaultValue;
                    }
                }
            }

            return paramValues;
        }

        /// <summary>
        /// 把参数值放入SQL：{参数代码} 替换为参数SQL（参数SQL中的 {参数代码} 替换为值；无参数SQL时直接为值），
        /// 多选/多行参数的值拆成 a','b 以用于 in ('{参数代码}')；无值、停用或未定义的占位符替换为空
        /// </summary>
        private static string ReplaceParams(ReportModel reportModel, string sql, Dictionary<string, string> paramValues)
        {
            // Builds, for each parameter code, the text that replaces {code}; the first parameter
            // with a given code decides it, and later ones with the same code are skipped.
            var paramSqls = new Dictionary<string, string>();
            if (reportModel.ParamterModelList != null)
            {
                foreach (ParamterModel paramterModel in reportModel.ParamterModelList)
                {
                    string code = paramterModel.ParamCode;
                    if (string.IsNullOrWhiteSpace(code) || paramSqls.ContainsKey(code))
                    {
                        continue;
                    }

                    string value = null;
                    // Disabled parameters, and enabled ones with no value given, get an empty
                    // replacement, which drops their whole ParamSql from the query.
                    if (IsParamEnabled(paramterModel) && paramValues != null)
                    {
                        paramValues.TryGetValue(code, out value);
                    }

                    if (string.IsNullOrWhiteSpace(value))
                    {
                        paramSqls[code] = string.Empty;
                        continue;
                    }

                    string sqlValue;
                    switch (paramterModel.ParamType)
                    {
                        case "MutiText":
                        case "MutiDropDown":
                        case "MutiLookUp":
                            // Multi-value types go through SplitAndJoin2 and skip the Trim and
                            // quote doubling of the default branch.
                            sqlValue = value.SplitAndJoin2();
                            break;
                        default:
                            // The value A'B becomes A''B; with the ParamSql and name = '{Name}',
                            // the replacement is and name = 'A''B'.
                            sqlValue = value.Trim().Replace("'", "''");
                            break;
                    }

                    // Only the parameter's own {code} inside its ParamSql is replaced. The outer
                    // Regex.Replace does not rescan its own output, so placeholders for other
                    // codes inside a ParamSql stay as written.
                    paramSqls[code] = string.IsNullOrWhiteSpace(paramterModel.ParamSql) ? sqlValue : paramterModel.ParamSql.Replace("{" + code + "}", sqlValue);
                }
            }

            // Any {word} that has no entry in paramSqls is also replaced with empty text,
            // including one inside an SQL string literal; {a-b} is not matched, because \w does
            // not include the hyphen.
            return placeholderRegex.Replace(sql ?? string.Empty, m =>
            {
                string paramSql;
                return paramSqls.TryGetValue(m.Groups[1].Value, out paramSql) ? paramSql : string.Empty;
            });
        }

        /// <summary>
        /// 检查用SQL：报表SQL放入启用参数的设计值
        /// </summary>
        /// <param name="reportModel">报表</param>
        /// <param name="msg">错误信息</param>
        /// <returns>SQL</returns>
        public static string GetPrepareSql(ReportModel reportModel, ref string msg)
        {
            try
            {
                if (reportModel == null)
                {
                    msg += "请选择报表！";
                    return string.Empty;
                }

                // An empty string is the failure result, with the reason in msg.
                if (string.IsNullOrWhiteSpace(reportModel.SQL))
                {
                    msg += "报表【" + reportModel.Name + "】SQL为空！";
                    return string.Empty;
                }

                // This uses design values, so the SQL shown is the one ReportDesign would run.
                return ReplaceParams(reportModel, reportModel.SQL, GetParamValues(reportModel, true));
            }
            catch (Exception ex)
            {
                LogUtil.WriteLog("生成报表SQL失败：" + ex.Message, ex);
                msg += "生成报表SQL失败：" + ex.Message;
                return string.Empty;
            }
        }

        #endregion

        #region 报表数据源

        /// <summary>
        /// 按参数值查询报表数据源
        /// </summary>
        /// <param name="reportModel">报表</param>
        /// <param name="paramValues">参数值（参数代码 - 值）</param>
        /// <param name="msg">错误信息</param>
        /// <returns>数据源，配置有误时为null</returns>
        public static DataSet GetDataSource(ReportModel reportModel, Dictionary<string, string> paramValues, ref string msg)
        {
            if (reportModel == null)
            {
                msg += "请选择报表！";
                return null;
            }

            // The caller's paramValues are passed on unchanged; any code missing from them is
            // replaced with empty text.
            return QueryDataSource(reportModel, reportModel.SQL, paramValues, ref msg);
        }

        /// <summary>
        /// 拆分报表SQL（/*表名*/ SQL;）逐条放入参数查询，结果表以表名命名
        /// </summary>
        private static DataSet QueryDataSource(ReportModel reportModel, string sql, Dictionary<string, string> paramValues, ref string msg)
        {
            try
            {
                if (string.IsNullOrWhiteSpace(sql))
                {
                    msg += "报表【" + reportModel.Name + "】SQL为空！";
                    return null;
                }

                DataSet dataSet = new DataSet();
                foreach (string item in sql.Split(';'))
                {
                    // This is a case-insensitive substring test, so any fragment that contains
                    // select anywhere, even inside a comment, is treated as a query.
                    if (item.IndexOf("select", StringComparison.OrdinalIgnoreCase) < 0)
                    {
                        continue;
                    }

                    Match match = tableNameRegex.Match(item);
                    string tableName = match.Success ? match.Groups[1].Value.Trim() : string.Empty;
                    if (string.IsNullOrEmpty(tableName))
                    {
                        msg += "请设置SQL的表名：/*表名*/" + item.Trim();
                        return null;
                    }

                    // A repeated table name stops the whole data source instead of overwriting the
                    // earlier table.
                    if (dataSet.Tables.Contains(tableName))
                    {
                        msg += "表【" + tableName + "】已存在，不能重复！";
                        return null;
                    }

                    // The name comment is removed before parameters are replaced, so braces in a
                    // table name are never taken as placeholders and the comment is not sent with
                    // the query.
                    string tableSql = ReplaceParams(reportModel, item.Remove(match.Index, match.Length), paramValues);
                    DataTable dataTable;
                    try
                    {
                        // Each statement runs as its own query, and only the first table of its
                        // result is kept.
                        DataSet result = SQLiteHelper.Query(tableSql);
                        if (result == null || result.Tables.Count == 0)
                        {
                            msg += "表【" + tableName + "】查询无结果：" + tableSql.Trim();
                            return null;
                        }
                        dataTable = result.Tables[0];
                        // A DataTable can belong to only one DataSet, so it is removed from its
                        // result first; adding it to dataSet would otherwise throw.
                        result.Tables.Remove(dataTable);
                    }
                    catch (Exception ex)
                    {
                        // The full SQL, with parameters in place, goes to the log, while msg gets
                        // only the table name and the error text.
                        LogUtil.WriteLog("报表SQL执行失败：" + tableSql, ex);
                        msg += "表【" + tableName + "】SQL执行失败：" + ex.Message;
                        return null;
                    }

                    dataTable.TableName = tableName;
                    dataSet.Tables.Add(dataTable);
                }

                // SQL with no select fragment produces no tables and fails here.
                if (dataSet.Tables.Count == 0)
                {
                    msg += "报表【" + reportModel.Name + "】没有查询语句！";
                    return null;
                }

                return dataSet;
            }
            catch (Exception ex)
            {
                LogUtil.WriteLog("获取报表数据源失败：" + ex.Message, ex);
                msg += "获取报表数据源失败：" + ex.Message;
                return null;
            }
        }

        /// <summary>
        /// 数据源是否有数据
        /// </summary>
        private static bool HasRows(DataSet dataSet)
        {
            // Returns true when at least one table has a row; a DataSet whose tables are all empty
            // counts as having no data.
            return dataSet.Tables.Cast<DataTable>().Any(x => x.Rows.Count > 0);
        }

        #endregion

        #region 报表导出

        /// <summary>
        /// 以参数默认值查询，导出报表到指定文件（.xlsx 为 Excel2007，其余如 .xls 为 XML 表格）
        /// </summary>
        /// <param name="report">已加载模板的报表</param>
        /// <param name="reportModel">报表</param>
        /// <param name="exportName">导出文件</param>
        /// <param name="sql">报表SQL（已替换 {OrderNo}）</param>
        /// <param name="msg">导出信息</param>
        /// <returns>成功（或无数据不导出）返回true</returns>
        public static bool ReportExport(FastReport.Report report, ReportModel reportModel, string exportName, string sql, ref string msg)
        {
            try
            {
                if (report == null || reportModel == null)
                {
                    msg += "报表为空！";
                    return false;
                }

                // Only checks that the template file exists; the caller must already have loaded
                // it into report.
                if (!File.Exists(GetReportTemplatePath(reportModel.Id)))
                {
                    msg += "报表【" + reportModel.Name + "】模板不存在！";
                    return false;
                }

                // Queries with each enabled parameter's DefaultValue, not with values from the
                // query area, and runs the sql argument instead of reportModel.SQL.
                DataSet dataSource = QueryDataSource(reportModel, sql, GetParamValues(reportModel, false), ref msg);
                if (dataSource == null)
                {
                    return false;
                }

                // The directory is created before the row check, so an export with no data still
                // leaves the folder behind.
                string exportDir = Path.GetDirectoryName(exportName);
                if (!string.IsNullOrEmpty(exportDir) && !Directory.Exists(exportDir))
                {
                    Directory.CreateDirectory(exportDir);
                }

                // No data counts as success: no file is written, and msg says so.
                if (!HasRows(dataSource))
                {
                    msg += "报表【" + reportModel.Name + "】没有数据，不导出。";
                    return true;
                }

                report.RegisterData(dataSource);
                // ShowProgress is turned off on the static settings object before Prepare, for
                // this and every later report.
                eSet.ReportSettings.ShowProgress = false;
                report.Prepare();
                // Only a .xlsx extension, in any letter case, selects Excel2007; every other
                // extension, including .xls or none, is written by XMLExport.
                if (".xlsx".Equals(Path.GetExtension(exportName), StringComparison.OrdinalIgnoreCase))
                {
                    report.Export(new FastReport.Export.OoXML.Excel2007Export() { DataOnly = false, Wysiwyg = true, PageBreaks = true }, exportName);
                }
                else
                {
                    report.Export(new FastReport.Export.Xml.XMLExport() { DataOnly = false, Wysiwyg = true, PageBreaks = true }, exportName);
                }

                msg += "报表【" + reportModel.Name + "】导出成功：" + exportName;
                return true;
            }
            catch (Exception ex)
            {
                LogUtil.WriteLog("导出报表失败：" + ex.Message, ex);
                msg += "报表【" + (reportModel == null ? string.Empty : reportModel.Name) + "】导出失败：" + ex.Message;
                return false;
            }
        }

        /// <summary>
        /// 导出报表为 Excel2007 文件：保存目录\报表名称.xlsx
        /// </summary>
        /// <param name="report">已加载模板的报表</param>
        /// <param name="reportId">报表ID</param>
        /// <param name="reportName">报表名称</param>
        /// <param name="saveDir">保存目录</param>
        /// <param name="msg">错误信息</param>
        /// <param name="dataSource">数据源，为空时用报表已登记的数据</param>
        /// <returns>成功返回true</returns>
        public static bool ExportExcel2007(FastReport.Report report, string reportId, string reportName, string saveDir, ref string msg, DataSet dataSource = null)
        {
            try
            {
                if (report == null)
                {
                    msg += "报表为空！";
                    return false;
                }

                // The template is found by reportId, but the output file is named after
                // reportName, so the two can differ.
                if (!File.Exists(GetReportTemplatePath(reportId)))
                {
                    msg += "报表【" + reportName + "】模板不存在！";
                    return false;
                }

                if (!Directory.Exists(saveDir))
                {
                    Directory.CreateDirectory(saveDir);
                }

                // When no dataSource is passed, Prepare uses whatever data is already registered
                // with the report.
                if (dataSource != null)
                {
                    report.RegisterData(dataSource);
                }

                eSet.ReportSettings.ShowProgress = false;
                report.Prepare();
                // The output path is saveDir\reportName.xlsx, with reportName used as the file
                // name unchanged.
                report.Export(new FastReport.Export.OoXML.Excel2007Export() { DataOnly = false, Wysiwyg = true, PageBreaks = true }, Path.Combine(saveDir, reportName + ".xlsx"));
                return true;
            }
            catch (Exception ex)
            {
                LogUtil.WriteLog("导出报表失败：" + ex.Message, ex);
                msg += "报表【" + reportName + "】导出失败：" + ex.Message;
                return false;
            }
        }

        #endregion
    }
}
