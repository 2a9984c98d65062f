/*
 * Manages FastReport templates and turns report data into designer sessions, previews, PNG images
 * and spreadsheet or CSV files. Templates are .frx files: new ones are copied from a default file
 * and named by a guid, and deleting removes that file. Every other operation goes through one
 * shared static Report object in the same order: load a template into it, register a DataSet
 * fetched by SqlTableBll, then design, show, or prepare and export. Because that object is shared,
 * these calls must not overlap. Configured rules in isCreateExcel decide whether a data set is
 * rendered at all.
 */
using FastReport;
using FastReport.Data;
using FastReport.Design;
using FastReport.Design.StandardDesigner;
using FastReport.Utils;
using TELNERIX.MCS.REPORT.UI.Common;
using TELNERIX.MCS.REPORT.UI.Entity;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;

namespace TELNERIX.MCS.REPORT.UI.Bll
{
    public static class ReportManagerBll
    {
        /// <summary>
        /// Default template that AddReportTemplate copies for each new report.
        /// </summary>
        public static readonly string CopyTemplatePath = AppDomain.CurrentDomain.BaseDirectory + "//ReportConfig//CopyTemplate.frx";
        /// <summary>
        /// Folder holding one .frx per report template, named by the template guid.
        /// </summary>
        public static readonly string ReportTemplateDir = AppDomain.CurrentDomain.BaseDirectory + "//ReportConfig//ReportTemplate//";
        /// <summary>
        /// Optional FastReport localization file, loaded only when it exists.
        /// </summary>
        public static readonly string FastreportLanguage = AppDomain.CurrentDomain.BaseDirectory + "//ReportConfig//Chinese(Simplified).frl";

        /// <summary>
        /// 新增报表模板
        /// </summary>
        /// <param name="guid"></param>
        /// <param name="msg"></param>
        /// <returns></returns>
        public static bool AddReportTemplate(string guid, ref string msg)
        {
            try
            {
                if (!File.Exists(CopyTemplatePath))
                {
                    msg += "默认报表模板不存在";
                    return false;
                }
                if (!Directory.Exists(ReportTemplateDir))
                {
                    // Creates the template folder on first use so the copy below has a
                    // destination.
                    Directory.CreateDirectory(ReportTemplateDir);
                }
                var destFile = ReportTemplateDir + "//" + guid + ".frx";

                // File.Copy without overwrite throws if a template with this guid already exists;
                // the catch turns that into false plus the exception message.
                File.Copy(CopyTemplatePath, destFile);

                return true;
            }
            catch (Exception e)
            {
                LogUtil.WriteLog(e.Message);
                msg += e.Message;
                return false;
            }

        }

        /// <summary>
        /// 删除报表模板
        /// </summary>
        /// <param name="guid"></param>
        /// <param name="msg"></param>
        /// <returns></returns>
        public static bool DeleteReportTemplate(string guid, ref string msg)
        {
            try
            {
                var destFile = ReportTemplateDir + "//" + guid + ".frx";
                if (!File.Exists(destFile))
                {
                    // A template that is already gone counts as deleted, so repeating the call
                    // still returns true.
                    return true;
                }
                File.Delete(destFile);

                return true;
            }
            catch (Exception e)
            {
                LogUtil.WriteLog(e.Message);
                msg += e.Message;
                return false;
            }
        }

        /// <summary>
        /// Single report instance shared by every operation below; each operation loads a template
        /// into it and registers data before rendering.
        /// </summary>
        public static FastReport.Report _mcsFastReport = new FastReport.Report();
        /// <summary>
        /// Only its ReportSettings are used, to turn off the progress display before Prepare in the
        /// export methods.
        /// </summary>
        public static FastReport.EnvironmentSettings eSet = new FastReport.EnvironmentSettings();

        /// <summary>
        /// 从reportconfig文件夹加载报表模板
        /// </summary>
        /// <param name="reportGuid"></param>
        /// <returns></returns>
        public static bool LoadReportTemplate(string reportGuid, ref string msg)
        {
            try
            {
                if (string.IsNullOrEmpty(reportGuid))
                {
                    msg += "报表名称不能为空！";
                    return false;
                }

                reportGuid = reportGuid + ".frx";

                string baseDir = ReportTemplateDir + "\\" + reportGuid;

                if (!File.Exists(baseDir))
                {
                    msg += "报表模板不存在！";
                    return false;
                }

                if (File.Exists(FastreportLanguage))
                {
                    // The locale is set before loading, so designer and preview text use the
                    // translated strings when the file is present.
                    Res.LoadLocale(FastreportLanguage);
                }

                _mcsFastReport.Load(baseDir);

                return true;

            }
            catch (Exception e)
            {
                LogUtil.WriteLog(e.Message);
                msg += e.Message;
                return false;
            }

        }

        /// <summary>
        /// 报表设计
        /// </summary>
        /// <param name="reportName">报表名称</param>
        /// <param name="reportGuid">模板guid</param>
        /// <param name="msg">错误信息</param>
        /// <returns></returns>
        public static bool ReportDesign(string reportName, string reportGuid, ref string msg)
        {
            SqlTableBll sqlTableBll = new SqlTableBll();

            string guid = GetLastGuid();
            if (string.IsNullOrEmpty(guid))
            {
                msg += "找不到最新Guid,请先导入xml";
                return false;
            }
            var dsList = sqlTableBll.GetReportDataSets(reportName, guid, ref msg);

            DataSet registerDS = new DataSet();
            if (dsList != null && dsList.Count > 0)
            {
                registerDS = dsList[0] ?? new DataSet();
            }
            // Clears the previous template and data from the shared report before loading the new
            // one.
            _mcsFastReport.Clear();

            if (!ReportManagerBll.LoadReportTemplate(reportGuid, ref msg))
            {
                return false;
            }
            // Registration must come after loading, because loading a template replaces the report
            // contents.
            _mcsFastReport.RegisterData(registerDS);

            // Opens the designer as a modal window, so the method returns only after it is closed.
            _mcsFastReport.Design(true);
            return true;
        }

        /// <summary>
        /// 预览报表
        /// </summary>
        /// <param name="reportName">报表名称</param>
        /// <param name="reportGuid">模板guid</param>
        /// <param name="msg">错误信息</param>
        /// <returns></returns>
        public static bool PreviewReport(string reportName, string reportGuid, ref string msg)
        {
            SqlTableBll sqlTableBll = new SqlTableBll();
            string guid = GetLastGuid();
            if (string.IsNullOrEmpty(guid))
            {
                msg += "找不到最新Guid,请先导入xml";
                return false;
            }

            var dsList = sqlTableBll.GetReportDataSets(reportName, guid, ref msg);

            DataSet registerDS = new DataSet();
            if (dsList != null && dsList.Count > 0)
            {
                registerDS = dsList[0] ?? new DataSet();
            }

            _mcsFastReport.Clear();

            if (!ReportManagerBll.LoadReportTemplate(reportGuid, ref msg))
            {
                return false;
            }
            _mcsFastReport.RegisterData(registerDS);
            _mcsFastReport.Show();

            return true;
        }

        /// <summary>
        /// 导出报表图片
        /// </summary>
        /// <param name="reportName">报表名称</param>
        /// <param name="guid">订单guid</param>
        /// <param name="reportGuid">模板guid</param>
        /// <param name="out_stream">图片流</param>
        /// <param name="msg">错误信息</param>
        /// <returns></returns>
        public static bool ExportReportImage(string reportName, string guid, string reportGuid, Stream out_stream, ref string msg)
        {
            if (!ReportManagerBll.LoadReportTemplate(reportGuid, ref msg))
            {
                LogUtil.WriteLog("加载模板失败" + reportName);
                return false;
            }
            //添加数据源
            SqlTableBll sqlTableBll = new SqlTableBll();

            if (string.IsNullOrEmpty(guid))
            {
                msg += "找不到最新Guid,请先导入xml";
                return false;
            }
            var dsList = sqlTableBll.GetReportDataSets(reportName, guid, ref msg);

            DataSet registerDS = new DataSet();
            if (dsList != null && dsList.Count > 0)
            {
                registerDS = dsList[0] ?? new DataSet();
            }

            // Finds the template's configuration by guid. If none matches, item is null,
            // isCreateExcel hits an exception it catches itself, and the image is refused.
            ReportTemplate item = ReportConfigBll.GetConfig().ReportTemplates.FirstOrDefault(x => x.Guid == reportGuid);

            if (!isCreateExcel(registerDS, item))
            {
                // Assigns msg instead of appending to it, so earlier messages from this call are
                // discarded.
                msg = "该表单不能被创建";
                return false;
            }

            _mcsFastReport.RegisterData(registerDS);

            eSet.ReportSettings.ShowProgress = false;
            // Prepare builds the pages from the registered data; Export then writes those prepared
            // pages.
            _mcsFastReport.Prepare();

            _mcsFastReport.Export(new FastReport.Export.Image.ImageExport()
            {
                ImageFormat = FastReport.Export.Image.ImageExportFormat.Png,
                SeparateFiles = false
            }, out_stream);

            return true;
        }

        /// <summary>
        /// 查询订单registration中的最新guid
        /// </summary>
        /// <returns></returns>
        public static string GetLastGuid()
        {
            var scalar = SQLiteHelper.ExecuteScalar("SELECT  ReportGuid   FROM Cabinet  order by date(ReportGuidCreateTime) desc,  time(ReportGuidCreateTime) desc  limit 0,1");
            if (scalar != null)
            {
                return scalar.ToString();
            }
            return null;
        }

        /// <summary>
        /// 导出指定报表
        /// </summary>
        /// <param name="reportName">报表名称</param>
        /// <param name="guid">订单guid</param>
        /// <param name="reportGuid">报表模板guid</param>
        /// <param name="saveDir">文件生成位置文件夹</param>
        /// <param name="msg"></param>
        /// <returns></returns>
        public static bool ExportExcel(string reportName, string guid, string reportGuid, string saveDir, ref string msg)
        {
            try
            {
                if (!Directory.Exists(saveDir))
                {
                    Directory.CreateDirectory(saveDir);
                }
                string filePath = "";
                
                if (!ReportManagerBll.LoadReportTemplate(reportGuid, ref msg))
                {
                    LogUtil.WriteLog("加载模板失败" + reportName);
                    return false;
                }
                //添加数据源
                SqlTableBll sqlTableBll = new SqlTableBll();
                List<DataSet> dsList = sqlTableBll.GetReportDataSets(reportName, guid, ref msg);
                if (dsList == null || dsList.Count <= 0)
                {
                    LogUtil.WriteLog("报表数据为空，不导出");
                    // Having no data sets is not an error: nothing is written and true is
                    // returned.
                    return true;
                }

                bool isSingle = false;
                string baseFileName = "";
                //查询是否勾选生成单线规规一，获取不同的文件名
                ReportTemplate reportTemplate = ReportConfigBll.GetConfig().ReportTemplates.FirstOrDefault(x => x.Guid == reportGuid);
                if (reportTemplate != null)
                {
                    if (string.IsNullOrEmpty(reportTemplate.GroupBySql))
                    {
                        baseFileName = FileNameBll.CreateReportLineGroupFileName(reportName, guid, reportTemplate, ref msg, dsList[0]);
                    }
                    else
                    {
                        //单独设置的不需要创建
                        isSingle = true;
                    }
                }

               



                foreach (DataSet ds in dsList)
                {
                    LogUtil.WriteLog(string.Format("报表{0}数据表{1}数量：{2}", reportName, ds.DataSetName, ds.Tables.Count));
                    if (ds.Tables != null && ds.Tables.Count > 0)
                    {
                        // Counts tables that have rows; a data set whose tables are all empty is
                        // skipped instead of producing an empty file.
                        int count = 0;

                        for (int i = 0; i < ds.Tables.Count; i++)
                        {
                            DataTable dataTable = ds.Tables[i];
                            if (dataTable != null && dataTable.Rows.Count > 0)
                            {
                                count++;
                            }
                        }

                        if (count <= 0)
                        {
                            LogUtil.WriteLog("报表" + reportName + "无数据不生成");
                            continue;
                        }
                        if (isSingle)
                        {
                            baseFileName = FileNameBll.CreateReportLineGroupFileName(reportName, guid, reportTemplate, ref msg, ds);
                        }
                        string controlDir = "";
                        // A name containing backslashes holds a relative subfolder. Example:
                        // "Line1\\Cab A" becomes controlDir "Line1" and baseFileName "Cab A". Here
                        // end is the length of the remaining text, not an index. In the
                        // shared-name case, later passes see a name with no backslash and keep the
                        // subfolder empty.
                        if (baseFileName.Contains("\\"))
                        {
                            controlDir = baseFileName.Substring(0, baseFileName.LastIndexOf("\\"));
                            int start = baseFileName.LastIndexOf("\\") + 1;
                            int end = baseFileName.Length - start;
                            baseFileName = baseFileName.Substring(start, end);
                        }

                        // Characters Windows forbids in file names are replaced with spaces, and
                        // then every space is removed. For example, "Cab A:1" becomes "CabA1".
                        var keys = new[] { '\\', '/', ':', '*', '?', '"', '<', '>', '|' };
                        foreach (char key in keys)
                        {
                            if (baseFileName.Contains(key))
                            {
                                baseFileName = baseFileName.Replace(key, ' ');
                            }
                        }
                        baseFileName = baseFileName.Replace(" ", "");

                        string exportType = reportTemplate.ExportFileFormat ?? "xlsx";

                        if (string.IsNullOrWhiteSpace(controlDir))
                        {
                            filePath = saveDir + "\\" + baseFileName + "." + exportType;
                        }
                        else
                        {
                            filePath = saveDir + "\\" + controlDir + "\\" + baseFileName + "." + exportType;
                        }

                        // Takes the folder part of the full path and creates it, which covers
                        // controlDir subfolders under saveDir.
                        var fileDir = filePath.Substring(0, filePath.LastIndexOf("\\"));

                        if (!Directory.Exists(fileDir))
                        {
                            Directory.CreateDirectory(fileDir);
                        }
                        if (isCreateExcel(ds, reportTemplate))
                        {
                            _mcsFastReport.RegisterData(ds);

                            eSet.ReportSettings.ShowProgress = false;

                            _mcsFastReport.Prepare();
                            // The exportType comparisons are case-sensitive, so "XLSX" matches
                            // none of these branches.
                            if (exportType == "xlsx" || string.IsNullOrWhiteSpace(exportType))
                            {
                                _mcsFastReport.Export(new FastReport.Export.OoXML.Excel2007Export() { DataOnly = false, Wysiwyg = true, PageBreaks = true }, filePath);

                            }
                            else if (exportType == "xls")
                            {

                                _mcsFastReport.Export(new FastReport.Export.Xml.XMLExport() { DataOnly = false, Wysiwyg = true, PageBreaks = true }, filePath);
                            }
                            else if (exportType == "csv")
                            {
                                _mcsFastReport.Export(new FastReport.Export.Csv.CSVExport() { Separator = ";", DataOnly = false, Encoding = System.Text.Encoding.UTF8 }, filePath);
                            }
                        }
                    }


                }
                return true;
            }
            catch (Exception e)
            {
                msg += $"导出失败：{e}";
                LogUtil.WriteLog("导出报表" + reportName + "失败：" + msg);
                return false;
            }
        }

        /// <summary>
        /// 判断是否创建excel
        /// 当没有设置报表配置的时候，直接生成excel
        /// 当设置了报表配置，一定要判断报表配置是否匹配
        /// </summary>
        /// <param name="ds"></param>
        /// <param name="reportTemplate"></param>
        /// <returns></returns>
        private static bool isCreateExcel(DataSet ds, ReportTemplate reportTemplate)
        {
            bool isRes = false;
            try
            {
                //如果没有设置报表判断，直接生成
                if (reportTemplate.ReportTemplateReports == null || reportTemplate.ReportTemplateReports.Count <= 0)
                {
                    isRes = true;
                    return isRes;
                }
                var lis = reportTemplate.ReportTemplateReports;

                foreach (DataTable itemDt in ds.Tables)
                {
                    //对比报表判断报表配置的数据表名称和报表的数据表名称
                    List<ReportTemplateReport> rlist = lis.Where(x => x.DataSourceName == itemDt.TableName).ToList();

                    if (rlist != null && rlist.Count > 0)
                    {
                        foreach (var item in rlist)
                        {
                            if (item.Operator == "=")
                            {
                                // The field name is trimmed before lookup, so stray spaces in the
                                // configuration still find the column.
                                var foundItems = itemDt.Rows.Cast<DataRow>().Where(row => row.Field<string>(item.FieldName.Trim()) == item.Value).ToList();
                                //根据条件查询
                                if (foundItems != null && foundItems.Count > 0)
                                {
                                    isRes = true;
                                    return isRes;
                                }
                            }
                            if (item.Operator.ToLower() == "contains")
                            {
                                // A null cell gives null from ?. and compares unequal to true, so
                                // that row is skipped instead of throwing.
                                var foundItems = itemDt.Rows.Cast<DataRow>().Where(row => row.Field<string>(item.FieldName.Trim())?.Contains(item.Value) == true).ToList();
                                //根据条件查询
                                if (foundItems != null && foundItems.Count > 0)
                                {
                                    isRes = true;
                                    return isRes;
                                }
                            }
                            if (item.Operator.ToLower() == "startswith")
                            {
                                var foundItems = itemDt.Rows.Cast<DataRow>().Where(row => row.Field<string>(item.FieldName.Trim())?.StartsWith(item.Value) == true).ToList();
                                //根据条件查询
                                if (foundItems != null && foundItems.Count > 0)
                                {
                                    isRes = true;
                                    return isRes;
                                }
                            }
                            if (item.Operator.ToLower() == "endswith")
                            {
                                var foundItems = itemDt.Rows.Cast<DataRow>().Where(row => row.Field<string>(item.FieldName.Trim())?.EndsWith(item.Value) == true).ToList();
                                //根据条件查询
                                if (foundItems != null && foundItems.Count > 0)
                                {
                                    isRes = true;
                                    return isRes;
                                }
                            }


                        }
                    }
                }
            }
            catch (Exception ex)
            {
                LogUtil.WriteLog("判断报表" + reportTemplate?.Name + "是否生成失败：" + ex);
            }

            return isRes;
        }
    }
}
