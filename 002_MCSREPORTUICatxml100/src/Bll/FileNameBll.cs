/*
 * Builds a report's output file name from the template's FileNameRule, a '+'-separated list of
 * segments whose resolved texts are concatenated. A segment containing "ProductionLine" takes the
 * production line from the first row of the "板件" table. Any other segment goes to the cabinet
 * resolver, which handles a {Date(format)} token, a {ReportName} token, or a field configured with
 * Type "Cabinet" whose column is read from the first row of the "柜体" table; failing those, it
 * keeps the segment text. Each method fetches the configuration again through
 * ReportConfigBll.GetConfig.
 */
using TELNERIX.MCS.REPORT.UI.Common;
using TELNERIX.MCS.REPORT.UI.Entity;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Data.SQLite;

namespace TELNERIX.MCS.REPORT.UI.Bll
{
    public class FileNameBll
    {

        /// <summary>
        /// 生成柜体报表打印顺序
        /// </summary>
        /// <param name="reportName"></param>
        /// <param name="reportGuid"></param>
        /// <param name="reportTemplate"></param>
        /// <returns></returns>
        public static string CreateReportLineGroupFileName(string reportName, string reportGuid, ReportTemplate reportTemplate, ref string msg, DataSet ds)
        {
            // If no template has that name, or its rule is empty, the plain report name is the
            // result.
            var rt = ReportConfigBll.GetConfig().ReportTemplates.FirstOrDefault(x => x.Name == reportName);
            if (rt==null)
            {
                return reportName;
            }
            string FileNameRule = rt.FileNameRule;


            if (string.IsNullOrEmpty(FileNameRule))
            {
                return reportName;
            }

            // Example: rule "ProductionLine+{Date(yyyyMMdd)}" gives the first panel row's line
            // value followed by the current date in yyyyMMdd form.
            var FileNameRuleArr = FileNameRule.Split('+');

            string fileName = "";

            for (int i = 0; i < FileNameRuleArr.Length; i++)
            {
                   if (FileNameRuleArr[i].Contains("ProductionLine"))
                {
                    fileName += CreateReportPanelGroupFileName(reportName, reportGuid, reportTemplate, ref msg, ds);
                }
                else
                {
                    fileName += CreateReportCabinetGroupFileName(reportName, FileNameRuleArr[i], reportGuid, reportTemplate, ref msg, ds);
                }

            }

            // All segments can resolve to empty text, for instance when the panel table has no
            // rows, so a blank result falls back to the report name.
            if ( string.IsNullOrWhiteSpace(fileName))
            {
                fileName = reportName;
            }

            return fileName;
        }



        /// <summary>
        /// 生成柜体报表打印顺序
        /// </summary>
        /// <param name="reportName"></param>
        /// <param name="reportGuid"></param>
        /// <param name="reportTemplate"></param>
        /// <returns></returns>
        public static string CreateReportCabinetGroupFileName(string reportName, string fileGroupFieldName, string reportGuid, ReportTemplate reportTemplate, ref string msg, DataSet ds)
        {
            string dyname = "";
            //处理type

            if (fileGroupFieldName.Contains("{Date"))
            {
                try
                {
                    int i = fileGroupFieldName.IndexOf("(", StringComparison.Ordinal) + 1;
                    int j = fileGroupFieldName.IndexOf(")", StringComparison.Ordinal);
                    string dateFormat = fileGroupFieldName.Substring(i, j - i);
                    dyname = DateTime.Now.ToString(dateFormat);
                    return dyname;
                }
                catch (Exception)
                {
                    msg = msg + "{Date}日期转换失败，请检查配置";

                    LogUtil.WriteLog(msg);
                }
            }


            //报表自定义打印分组为空就按照报表名称来
            var reportTemplate1 = ReportConfigBll.GetConfig().ReportTemplates.FirstOrDefault(x => x.Name == reportName);
            if (reportTemplate1 == null)
            {
                return "";
            }

           
            

            if (string.IsNullOrEmpty(reportTemplate1.FileNameRule))
            {
                return reportName;
            }

          
            DataTable dataTable = ds.Tables["柜体"];
            // With no "柜体" table, or no rows in it, the segment text itself is returned. This
            // happens before the {ReportName} check, so in that case the token is kept literally.
            if (dataTable == null || dataTable.Rows.Count <= 0)
            {
                return fileGroupFieldName;
            }

            //获取字段配置，
            List<Field> fields = ReportConfigBll.GetConfig().Fields.Where(x => x.Type == "Cabinet").ToList();

            string dyFileName = "";
            //根据字段获取英文名称
            if (fields.Count > 0)
            {
                // Segment and field names are compared case-insensitively after trimming. The
                // column to read is CustomName, else StandardName, else FieldName.
                var modelField = fields.FirstOrDefault(x => x.FieldName.ToLower().Trim() == fileGroupFieldName.ToLower().Trim());

                if (modelField != null)
                {
                    dyFileName = string.IsNullOrWhiteSpace(modelField.CustomName) ? modelField.StandardName : modelField.CustomName;

                    if (string.IsNullOrWhiteSpace(dyFileName))
                    {
                        dyFileName = modelField.FieldName;
                    }
                }

            }

            if (fileGroupFieldName.Contains("{ReportName}"))
            {
                dyname = reportName;
                return dyname;
            }

            // A segment that matches no Cabinet field is kept as literal text, so a separator such
            // as "_" passes through unchanged.
            if (string.IsNullOrWhiteSpace(dyFileName))
            {
                dyname = fileGroupFieldName;
                return dyname;
            }



            // Only the first cabinet row is used; if the configured column is absent, the segment
            // contributes empty text.
            if (dataTable.Columns.Contains(dyFileName))
            {
                dyname += dataTable.Rows[0][dyFileName].ToString();
            }




            return dyname;
        }


        /// <summary>
        /// 生成板件报表打印顺序或者柜体分组
        /// </summary>
        /// <param name="reportName"></param>
        /// <param name="reportGuid"></param>
        /// <param name="reportTemplate"></param>
        /// <returns></returns>
        public static string CreateReportPanelGroupFileName(string reportName, string reportGuid, ReportTemplate reportTemplate, ref string msg, DataSet ds)
        {


            //报表自定义打印分组为空就按照报表名称来
            var reportTemplate1 = ReportConfigBll.GetConfig().ReportTemplates.FirstOrDefault(x => x.Name == reportName);
            if (reportTemplate1 == null)
            {
                return "";
            }
          

            //获取板件数据
            DataTable dataTable = ds.Tables["板件"];
            // An empty "板件" table makes this segment empty text.
            if (dataTable.Rows.Count <= 0)
            {
                return "";

            }

            //分组配置字段
            string groupFieldName = reportTemplate.GroupBySql;

            // The column name starts as "ProductionLine" and is mapped through the matching Panel
            // field (CustomName, else StandardName, else FieldName). If Panel fields exist but
            // none is named ProductionLine, the report name is returned. With no Panel fields at
            // all, the column "ProductionLine" is read directly.
            string fileNameRule = "ProductionLine";
            //获取字段配置，
            List<Field> fields = ReportConfigBll.GetConfig().Fields.Where(x => x.Type == "Panel").ToList();
            string dyFileName = fileNameRule;

            if (fields.Count > 0)
            {
                var modelField = fields.FirstOrDefault(x => x.FieldName.ToLower().Trim() == fileNameRule.ToLower().Trim());

                if (modelField != null)
                {
                    dyFileName = string.IsNullOrWhiteSpace(modelField.CustomName) ? modelField.StandardName : modelField.CustomName;

                    if (string.IsNullOrWhiteSpace(dyFileName))
                    {
                        dyFileName = modelField.FieldName;

                    }

                }
                else
                {
                    return reportName;

                }
            }

            // The value comes from the first panel row only.
            reportName = dataTable.Rows[0][dyFileName].ToString();

            return reportName;
        }
    }
}
