/*
 * Loads and saves two XML configuration files kept in a ReportConfig folder under the application
 * base directory, and caches what it reads in static fields. GetConfig and GetXpathConfig read
 * their file once and return the cached object afterwards. RefreshConfig rereads the main file and
 * replaces its cache. The save methods write an object to disk without touching either cache. A
 * missing folder or file is created empty before any read or write. Read failures are logged and
 * give null; save failures are logged and their message is returned, with an empty string meaning
 * success.
 */
using TELNERIX.MCS.REPORT.UI.Common;
using TELNERIX.MCS.REPORT.UI.Entity;
using System;
using System.Linq;
using System.Text;

namespace TELNERIX.MCS.REPORT.UI.Bll
{
    public static class ReportConfigBll
    {
        /// <summary>
        /// Cache for GetConfig and RefreshConfig; while it stays null, each GetConfig call reads
        /// the file again.
        /// </summary>
        public static ReportConfigureXml reportConfig;
        /// <summary>
        /// Cache for GetXpathConfig; no method in this class rereads it once it is set.
        /// </summary>
        public static ReportXpathConfigureXml reportXpathConfig;

        /// <summary>
        /// Uses backslash separators; path and xPath below are built from dir once at type
        /// initialization, so reassigning dir later does not move them.
        /// </summary>
        public static string dir = AppDomain.CurrentDomain.BaseDirectory + "\\ReportConfig";
        public static string path = dir + "\\ReportConfigureXml.xml";
        public static string xPath = dir + "\\ReportXpathConfigureXml.xml";

        /// <summary>
        /// Lazy load: the first successful read fills reportConfig, and later calls return that
        /// same object even if the file changes on disk.
        /// </summary>
        public static ReportConfigureXml GetConfig()
        {
            try
            {
                if (reportConfig == null)
                {
                    if (!System.IO.File.Exists(path))
                    {
                        if (!System.IO.Directory.Exists(dir))//先进行文件判空
                        {
                            System.IO.Directory.CreateDirectory(dir);
                        }
                        // Creating the file and closing the returned stream at once releases the
                        // handle before XmlToObject opens the same file.
                        if (!System.IO.File.Exists(path))
                            System.IO.File.Create(path).Close();
                    }
                    // Every read and write in this class passes "Root" as the root element name,
                    // so files saved here can be read back by these methods.
                    reportConfig = XmlExtension.XmlToObject<ReportConfigureXml>(path, "Root");
                }

                return reportConfig;
            }
            catch (Exception ex)
            {
                // On an IO or parse error the cache stays null and null is returned, so the next
                // call tries again.
                LogUtil.WriteLog(ex.Message);
                return null;
            }
        }

        /// <summary>
        /// 读取不存在默认配置，下发再创建
        /// </summary>
        /// <param name="configPath"></param>
        /// <returns></returns>
        public static ReportConfigureXml GetConfigByPath(string configPath)
        {
            try
            {
                if (!System.IO.File.Exists(configPath))
                {
                    return null;
                }

                return XmlExtension.XmlToObject<ReportConfigureXml>(configPath, "Root");
            }
            catch (Exception ex)
            {
                LogUtil.WriteLog(ex.Message);
                return null;
            }
        }

        /// <summary>
        /// Same lazy pattern as GetConfig, for the XPath file and its own cache.
        /// </summary>
        public static ReportXpathConfigureXml GetXpathConfig()
        {
            try
            {
                if (reportXpathConfig == null)
                {
                    if (!System.IO.File.Exists(xPath))
                    {
                        if (!System.IO.Directory.Exists(dir))//先进行文件判空
                        {
                            System.IO.Directory.CreateDirectory(dir);
                        }
                        if (!System.IO.File.Exists(xPath))
                            System.IO.File.Create(xPath).Close();
                    }
                    reportXpathConfig = XmlExtension.XmlToObject<ReportXpathConfigureXml>(xPath, "Root");
                }

                return reportXpathConfig;
            }
            catch (Exception ex)
            {
                LogUtil.WriteLog(ex.Message);
                return null;
            }
        }

        /// <summary>
        /// Always rereads the main file; if the read throws, the old cached value is kept while
        /// null is returned.
        /// </summary>
        public static ReportConfigureXml RefreshConfig()
        {
            try
            {
                if (!System.IO.File.Exists(path))
                {
                    if (!System.IO.Directory.Exists(dir))//先进行文件判空
                    {
                        System.IO.Directory.CreateDirectory(dir);
                    }
                    if (!System.IO.File.Exists(path))
                        System.IO.File.Create(path).Close();
                }

                // Replaces the cache, so later GetConfig calls return this new object.
                reportConfig = XmlExtension.XmlToObject<ReportConfigureXml>(path, "Root");
                return reportConfig;
            }
            catch (Exception ex)
            {
                LogUtil.WriteLog(ex.Message);
                return null;
            }
        }

        /// <summary>
        /// The folder and file checks run outside the try, so an exception there reaches the caller
        /// instead of being returned as a message. The cache is not updated; call RefreshConfig to
        /// see saved changes through GetConfig.
        /// </summary>
        public static string SaveConfig(ReportConfigureXml config)
        {
            if (!System.IO.Directory.Exists(dir))//先进行文件判空
            {
                System.IO.Directory.CreateDirectory(dir);
            }
            if (!System.IO.File.Exists(path))
                System.IO.File.Create(path).Close();

            try
            {
                XmlExtension.ObjectToXmlAndSave<ReportConfigureXml>(config, path, "Root");
                return string.Empty;
            }
            catch (Exception ex)
            {
                LogUtil.WriteLog(ex.Message);
                return ex.Message;
            }
        }

        /// <summary>
        /// Same as SaveConfig but for the XPath file; reportXpathConfig is not updated.
        /// </summary>
        public static string SaveXpathConfig(ReportXpathConfigureXml config)
        {
            if (!System.IO.Directory.Exists(dir))//先进行文件判空
            {
                System.IO.Directory.CreateDirectory(dir);
            }
            if (!System.IO.File.Exists(xPath))
                System.IO.File.Create(xPath).Close();

            try
            {
                XmlExtension.ObjectToXmlAndSave<ReportXpathConfigureXml>(config, xPath, "Root");
                return string.Empty;
            }
            catch (Exception ex)
            {
                LogUtil.WriteLog(ex.Message);
                return ex.Message;
            }
        }

        public static string SaveConfigByPath(ReportConfigureXml config, string configPath)
        {
            // No folder is created here, so File.Create throws if the folder of configPath is
            // missing, and that exception is outside the try.
            if (!System.IO.File.Exists(configPath))
                System.IO.File.Create(configPath).Close();

            try
            {
                XmlExtension.ObjectToXmlAndSave<ReportConfigureXml>(config, configPath, "Root");
                return string.Empty;
            }
            catch (Exception ex)
            {
                LogUtil.WriteLog(ex.Message);
                return ex.Message;
            }
        }

        /// <summary>
        /// 返回默认Sql脚本
        /// 默认数据和之前的格式适配
        /// </summary>
        /// <returns></returns>
        public static string GetDefaultSqlData()
        {
            StringBuilder sb = new StringBuilder();

            #region 固定数据源
            sb.AppendLine("/*柜体*/");
            sb.AppendLine("SELECT * FROM Cabinet where ReportGuid ={ReportGuid}; ");
            sb.AppendLine("/*板件*/");
            sb.AppendLine("SELECT * FROM Panel where ReportGuid ={ReportGuid}; ");
            sb.AppendLine("/*封边*/");
            sb.AppendLine("SELECT * FROM Edge where ReportGuid ={ReportGuid}; ");
            sb.AppendLine("/*五金*/");
            sb.AppendLine("SELECT * FROM Metal where ReportGuid ={ReportGuid}; ");
            sb.AppendLine("/*层级五金*/");
            sb.AppendLine("SELECT * FROM Hardware where ReportGuid ={ReportGuid}; ");
            sb.AppendLine("/*线条*/");
            sb.AppendLine("SELECT * FROM BaseLine where ReportGuid ={ReportGuid}; ");
            sb.AppendLine("/*趟门*/");
            sb.AppendLine("SELECT * FROM Sliding where ReportGuid ={ReportGuid}; ");
            sb.AppendLine("/*趟门门扇*/");
            sb.AppendLine("SELECT * FROM SlidingDoor where ReportGuid ={ReportGuid}; ");
            sb.AppendLine("/*趟门门扇部件*/");
            sb.AppendLine("SELECT * FROM SlidingDoorPart where ReportGuid ={ReportGuid}; ");
            sb.AppendLine("/*优化大板*/");
            sb.AppendLine("SELECT * FROM BoardInfo where ReportGuid ={ReportGuid}; ");
            sb.AppendLine("/*优化大板下小板*/");
            sb.AppendLine("SELECT * FROM PanelOffset where ReportGuid ={ReportGuid}; ");
            sb.AppendLine("/*Part*/");
            sb.AppendLine("SELECT * FROM Part where ReportGuid ={ReportGuid}; ");
            sb.AppendLine("/*PartValues*/");
            sb.AppendLine("SELECT * FROM PartValues where ReportGuid ={ReportGuid}; ");
            sb.AppendLine("/*台面板*/");
            sb.AppendLine("SELECT * FROM TableBoard where ReportGuid ={ReportGuid}; ");
            sb.AppendLine("/*前挡水*/");
            sb.AppendLine("SELECT * FROM FrontWaterbar where ReportGuid ={ReportGuid};");
            sb.AppendLine("/*后挡水*/");
            sb.AppendLine("SELECT * FROM BackWaterbar where ReportGuid ={ReportGuid};");
            sb.AppendLine("/*物料清单*/");
            sb.AppendLine("SELECT * FROM ExtendBom where ReportGuid ={ReportGuid};");
            #endregion

            return sb.ToString();
        }

        /// <summary>
        /// Maps a Chinese label to its table name, for example "板件" gives "Panel". Only the first
        /// eleven labels of the default script are handled; any other name, including null, returns
        /// an empty string.
        /// </summary>
        public static string ChineseConvertType(string name)
        {
            string result = "";
            switch (name)
            {
                case "柜体":
                    result = "Cabinet";
                    break;
                case "板件":
                    result = "Panel";
                    break;
                case "封边":
                    result = "Edge";
                    break;
                case "五金":
                    result = "Metal";
                    break;
                case "层级五金":
                    result = "Hardware";
                    break;
                case "线条":
                    result = "BaseLine";
                    break;
                case "趟门":
                    result = "Sliding";
                    break;
                case "趟门门扇":
                    result = "SlidingDoor";
                    break;
                case "趟门门扇部件":
                    result = "SlidingDoorPart";
                    break;
                case "优化大板":
                    result = "BoardInfo";
                    break;
                case "优化大板下小板":
                    result = "PanelOffset";
                    break;
            }
            return result;
        }

        /// <summary>
        /// Reads through the cached GetConfig, so it sees the file as it was last loaded. A missing
        /// config or name is logged and gives null. Names compare with ordinal, case-sensitive ==,
        /// and if names repeat, the first template in list order is returned.
        /// </summary>
        public static ReportTemplate getReportConfigureByName(string reportName)
        {
            string errMsg = "";
            ReportConfigureXml config = GetConfig();
            if (config == null)
            {
                errMsg += "找不到配置";
                LogUtil.WriteLog(errMsg);
                return null;
            }
            if (config.ReportTemplates == null || config.ReportTemplates.Count <= 0 || !config.ReportTemplates.Exists(x => x.Name == reportName))
            {
                errMsg += "找不到报表";
                LogUtil.WriteLog(errMsg);
                return null;
            }
            return config.ReportTemplates.FirstOrDefault(x => x.Name == reportName);
        }

    }

}
