using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using TELNERIX.MCS.Common.Utils;
using TELNERIX.MCS.Common.Utils.Extension;
using TELNERIX.MCS.UI.ViewModels.ViewModel.ReportControlModel;

namespace TELNERIX.MCS.UI.BLL
{
    /// <summary>
    /// 报表配置业务：读写 ReportConfig.xml（ReportConfig/Config/Params），
    /// 并准备报表界面需要的配置文件、模板目录和新建模板。
    /// </summary>
    public static class ReportConfigBusiness
    {
        #region 常量

        /// <summary>
        /// 报表配置文件的根节点名称
        /// </summary>
        private const string ConfigRootName = "ReportConfig";

        /// <summary>
        /// 新建报表模板（空白 FastReport 模板），NewTemplate.frx 缺失时按此生成
        /// </summary>
        private const string NewTemplateText =
@"<?xml version=""1.0"" encoding=""utf-8""?>
<Report ScriptLanguage=""CSharp"" ReportInfo.Name=""NewTemplate"">
  <Dictionary/>
  <ReportPage Name=""Page1"">
    <ReportTitleBand Name=""ReportTitle1"" Width=""718.2"" Height=""37.8""/>
    <PageHeaderBand Name=""PageHeader1"" Top=""41.8"" Width=""718.2"" Height=""28.35""/>
    <DataBand Name=""Data1"" Top=""74.15"" Width=""718.2"" Height=""75.6""/>
    <PageFooterBand Name=""PageFooter1"" Top=""153.75"" Width=""718.2"" Height=""18.9""/>
  </ReportPage>
</Report>
";

        #endregion

        #region 准备报表配置

        /// <summary>
        /// 报表管理所需配置检查：配置目录、配置文件、模板目录、新建模板缺失时就地创建
        /// </summary>
        /// <param name="msg">失败信息</param>
        /// <returns>全部就绪返回true</returns>
        public static bool CreateReportConfigForReportManger(ref string msg)
        {
            // Starts true and each later step only clears it, so one failing step does not stop
            // the rest and msg collects every failure, one per line.
            bool result = true;

            try
            {
                // Only a failure here returns at once; failures in the three steps below are
                // recorded and the next step still runs.
                if (!Directory.Exists(ReportFilePath.DefaultReportConfigDir))
                {
                    Directory.CreateDirectory(ReportFilePath.DefaultReportConfigDir);
                }
            }
            catch (Exception ex)
            {
                LogUtil.WriteLog("创建报表配置目录失败：" + ex.Message, ex);
                msg += "创建报表配置目录失败：" + ex.Message + "\r\n";
                return false;
            }

            try
            {
                // An existing file is never rewritten here; a missing one is created holding the
                // ReportConfig root with no Config entries.
                if (!File.Exists(ReportFilePath.DefaultReportConfigPath))
                {
                    XmlExtension.ObjectToXmlAndSave(new ReportConfig { Configs = new List<Config>() }, ReportFilePath.DefaultReportConfigPath, ConfigRootName);
                }
            }
            catch (Exception ex)
            {
                LogUtil.WriteLog("创建报表配置文件失败：" + ex.Message, ex);
                msg += "创建报表配置文件失败：" + ex.Message + "\r\n";
                result = false;
            }

            try
            {
                if (!Directory.Exists(ReportFilePath.DefaultReportTemplateDir))
                {
                    Directory.CreateDirectory(ReportFilePath.DefaultReportTemplateDir);
                }
            }
            catch (Exception ex)
            {
                LogUtil.WriteLog("创建报表模板目录失败：" + ex.Message, ex);
                msg += "创建报表模板目录失败：" + ex.Message + "\r\n";
                result = false;
            }

            try
            {
                // An existing NewTemplate file is kept as it is, even if edited; only a missing
                // one is written from NewTemplateText.
                if (!File.Exists(ReportFilePath.DefaultNewTemplatePath))
                {
                    File.WriteAllText(ReportFilePath.DefaultNewTemplatePath, NewTemplateText);
                }
            }
            catch (Exception ex)
            {
                LogUtil.WriteLog("创建新建报表模板失败：" + ex.Message, ex);
                msg += "创建新建报表模板失败：" + ex.Message + "\r\n";
                result = false;
            }

            return result;
        }

        #endregion

        #region 读取配置

        /// <summary>
        /// 读取标准配置（配置文件对象）
        /// </summary>
        /// <param name="path">配置文件路径</param>
        /// <returns>配置，文件不存在时为空配置</returns>
        public static ReportConfig GetStandardConfig(string path)
        {
            // Stays null when the read throws, and the error is only logged, so a missing or
            // unreadable file gives the caller an empty config instead of an exception.
            ReportConfig config = null;
            try
            {
                config = XmlExtension.XmlToObject<ReportConfig>(path, ConfigRootName);
            }
            catch (Exception ex)
            {
                LogUtil.WriteLog("读取报表配置失败：" + ex.Message, ex);
            }

            if (config == null)
            {
                config = new ReportConfig();
            }
            // Every null list is filled so callers can walk Configs and each Params without
            // checks; GetReportModelConfig calls Select on Params directly.
            if (config.Configs == null)
            {
                config.Configs = new List<Config>();
            }
            foreach (var item in config.Configs)
            {
                if (item.Params == null)
                {
                    item.Params = new List<Params>();
                }
            }

            return config;
        }

        /// <summary>
        /// 读取报表配置（界面模型）
        /// </summary>
        /// <param name="path">配置文件路径</param>
        /// <returns>报表列表</returns>
        public static List<ReportModel> GetReportModelConfig(string path)
        {
            var reportModels = new List<ReportModel>();
            foreach (var config in GetStandardConfig(path).Configs)
            {
                var reportModel = new ReportModel();
                // Null text becomes an empty string for the view; Type, ExportWay and IsEnabled
                // are copied as they are.
                reportModel.Id = config.Id ?? string.Empty;
                reportModel.Name = config.Name ?? string.Empty;
                reportModel.Type = config.Type;
                reportModel.ExportWay = config.ExportWay;
                reportModel.SQL = config.Sql ?? string.Empty;
                reportModel.IsEnabled = config.IsEnabled;
                // Parameters keep their stored order; ParamOrder is copied but not used to sort.
                reportModel.ParamterModelList = new ObservableCollection<ParamterModel>(config.Params.Select(ToParamterModel));
                reportModels.Add(reportModel);
            }

            return reportModels;
        }

        /// <summary>
        /// 配置参数转参数模型
        /// </summary>
        private static ParamterModel ToParamterModel(Params param)
        {
            var paramterModel = new ParamterModel();
            paramterModel.Id = param.Id ?? string.Empty;
            paramterModel.ParamName = param.ParamName ?? string.Empty;
            paramterModel.ParamCode = param.ParamCode ?? string.Empty;
            paramterModel.ParamType = param.ParamType ?? string.Empty;
            paramterModel.ParamRequired = param.ParamRequired ?? string.Empty;
            paramterModel.ParamSql = param.ParamSql ?? string.Empty;
            paramterModel.ParamSourceType = param.ParamSourceType ?? string.Empty;
            paramterModel.ParamSource = param.ParamSource ?? string.Empty;
            paramterModel.DefaultValue = param.DefaultValue ?? string.Empty;
            paramterModel.ParamOrder = param.ParamOrder;
            paramterModel.DesignValue = param.DesignValue ?? string.Empty;
            paramterModel.ParamState = param.ParamState ?? string.Empty;
            paramterModel.ParamIsOneKeyExport = param.ParamIsOneKeyExport ?? string.Empty;
            paramterModel.ParamOneKeyExportSource = param.ParamOneKeyExportSource ?? string.Empty;
            return paramterModel;
        }

        #endregion

        #region 保存配置

        /// <summary>
        /// 保存标准配置到默认配置文件
        /// </summary>
        /// <param name="config">配置</param>
        /// <param name="msg">失败信息</param>
        /// <returns>成功返回true</returns>
        public static bool SaveStandardConfig(ReportConfig config, ref string msg)
        {
            try
            {
                // A null config is refused before the directory or file is touched.
                if (config == null)
                {
                    msg += "报表配置为空！";
                    return false;
                }

                // The directory is created here too, so saving works even when
                // CreateReportConfigForReportManger has not run.
                if (!Directory.Exists(ReportFilePath.DefaultReportConfigDir))
                {
                    Directory.CreateDirectory(ReportFilePath.DefaultReportConfigDir);
                }

                // The whole file is rewritten from config, so any report left out of config is
                // removed from the file.
                XmlExtension.ObjectToXmlAndSave(config, ReportFilePath.DefaultReportConfigPath, ConfigRootName);
                return true;
            }
            catch (Exception ex)
            {
                LogUtil.WriteLog("保存报表配置失败：" + ex.Message, ex);
                msg += "保存报表配置失败：" + ex.Message;
                return false;
            }
        }

        /// <summary>
        /// 保存报表列表（界面模型）到默认配置文件
        /// </summary>
        /// <param name="reportModels">报表列表</param>
        /// <param name="msg">失败信息</param>
        /// <returns>成功返回true</returns>
        public static bool SaveReportModelConfig(List<ReportModel> reportModels, ref string msg)
        {
            try
            {
                var config = new ReportConfig { Configs = new List<Config>() };
                // A null list is treated as empty and saves a file with no reports.
                foreach (var reportModel in reportModels ?? new List<ReportModel>())
                {
                    var item = new Config();
                    item.IsEnabled = reportModel.IsEnabled;
                    // Unlike reading, nulls are not turned into empty strings here; they go to the
                    // serializer as they are.
                    item.Id = reportModel.Id;
                    item.Name = reportModel.Name;
                    item.Type = reportModel.Type;
                    item.ExportWay = reportModel.ExportWay;
                    item.Sql = reportModel.SQL;
                    item.Params = new List<Params>();
                    if (reportModel.ParamterModelList != null)
                    {
                        foreach (var paramterModel in reportModel.ParamterModelList)
                        {
                            item.Params.Add(ToParams(paramterModel));
                        }
                    }
                    config.Configs.Add(item);
                }

                // SaveStandardConfig writes its own failures into msg; this catch only covers
                // building the config.
                return SaveStandardConfig(config, ref msg);
            }
            catch (Exception ex)
            {
                LogUtil.WriteLog("保存报表配置失败：" + ex.Message, ex);
                msg += "保存报表配置失败：" + ex.Message;
                return false;
            }
        }

        /// <summary>
        /// 参数模型转配置参数
        /// </summary>
        private static Params ToParams(ParamterModel paramterModel)
        {
            // This mirrors ToParamterModel; a field added to one must be added to the other, or it
            // is lost on a load-and-save round trip.
            var param = new Params();
            param.Id = paramterModel.Id;
            param.ParamName = paramterModel.ParamName;
            param.ParamCode = paramterModel.ParamCode;
            param.ParamType = paramterModel.ParamType;
            param.ParamRequired = paramterModel.ParamRequired;
            param.ParamSql = paramterModel.ParamSql;
            param.ParamSourceType = paramterModel.ParamSourceType;
            param.ParamSource = paramterModel.ParamSource;
            param.DefaultValue = paramterModel.DefaultValue;
            param.ParamOrder = paramterModel.ParamOrder;
            param.DesignValue = paramterModel.DesignValue;
            param.ParamState = paramterModel.ParamState;
            param.ParamIsOneKeyExport = paramterModel.ParamIsOneKeyExport;
            param.ParamOneKeyExportSource = paramterModel.ParamOneKeyExportSource;
            return param;
        }

        #endregion
    }
}
