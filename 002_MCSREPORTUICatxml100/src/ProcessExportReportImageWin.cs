/*
 * Runs a report export in the background and writes each enabled report's rendered image into one
 * JSON file, then closes itself. The constructor reads the output path and a '|'-separated list of
 * data files from the argument array. OnLoaded loads those files under one shared generated name,
 * exports each enabled template into memory, and collects name, id, Base64 image and success flag
 * into a JSON array. Progress and messages go through the inherited ProcessWindow helpers, which
 * apply them on the UI thread.
 */
using System;
using System.Collections.Generic;
using TELNERIX.MCS.REPORT.UI.Common;
using TELNERIX.MCS.REPORT.UI.Bll;
using System.Threading.Tasks;
using System.Threading;
using System.Linq;
using System.Text;
using System.IO;
using System.Windows;
using Newtonsoft.Json.Linq;

namespace TELNERIX.MCS.REPORT.UI
{
    /// <summary>
    /// 导出报表图片
    /// </summary>
    public class ProcessExportReportImageWin : ProcessWindow
    {
        /// <summary>
        /// Data files to import; replaced wholesale when the third argument contains '|', otherwise
        /// it gets that one path added.
        /// </summary>
        private List<string> _fileList = new List<string>();
        private string _outputFile = "ReportImage.json";
        public ProcessExportReportImageWin(string[] arg)
        {
            try
            {
                _fileList.Clear();
                // arg[0] is never read; index 1 is the output path and index 2 the file list, so
                // {x, "out.json", "a.mcs|b.xml"} gives two files to import.
                if (arg.Length > 1)
                {
                    _outputFile = arg[1];
                    LogUtil.WriteLog("保存路径：" + _outputFile);
                }
                if (arg.Length > 2)
                {
                    string str = arg[2];
                    if (str.Contains("|"))
                    {
                        _fileList = str.Split('|').ToList();
                    }
                    else
                    {
                        _fileList.Add(str);
                    }
                }
                // Can only be empty here when arg[1] itself was empty; the throw is caught just
                // below, so construction still finishes and the error is shown in the label.
                if (string.IsNullOrEmpty(_outputFile))
                {
                    throw new Exception("输出路径为空");
                }
            }
            catch (Exception ex)
            {
                LogUtil.WriteLog("加载文件失败：" + ex);
                this.setProcessMessage("参数错误" + ex);
            }
        }

        /// <summary>
        /// 加载
        /// </summary>
        public override void OnLoaded(object sender, RoutedEventArgs e)
        {
            try
            {
                Task task = new Task(() =>
                {
                    try
                    {
                        bool flag = false;
                        string err = "";
                        // One name per run: every input file is read under it and the same name is
                        // passed to each export.
                        string dataFileName = Guid.NewGuid().ToString("N");
                        foreach (string str in _fileList)
                        {
                            LogUtil.WriteLog("导入文件数据：" + str);
                            if (Path.GetExtension(str).Equals(".mcs", StringComparison.OrdinalIgnoreCase))
                                flag = XmlConvertBll.ReadMcs(str, dataFileName, ref err);
                            else
                                flag = XmlConvertBll.ReadXml(str, dataFileName, ref err);
                            if (!flag)
                            {
                                LogUtil.WriteLog("加载文件" + str + "失败：" + err);
                                // Stops at the first file that fails; no JSON is written, but the
                                // finally block still closes the window.
                                return;
                            }
                        }
                        var config = ReportConfigBll.GetConfig();
                        // A missing config or no enabled templates also ends the run without
                        // writing the output file.
                        if (config == null || config.ReportTemplates == null || config.ReportTemplates.Count <= 0)
                            return;
                        if (config.ReportTemplates.Count((x => x.IsEnable)) <= 0)
                        {
                            LogUtil.WriteLog("无启用报表");
                            return;
                        }
                        List<Entity.ReportTemplate> reportTemplateList = config.ReportTemplates.Where((x => x.IsEnable)).ToList();
                        LogUtil.WriteLog($"报表数量：{reportTemplateList.Count}");
                        // The bar runs from 0 to the template count and gets the running count, so
                        // with 4 templates it shows 1, 2, 3, 4 as each export starts.
                        this.setProcessRange(0, reportTemplateList.Count);
                        var count = 0;
                        JArray resultArray = new JArray();
                        foreach (Entity.ReportTemplate reportTemplate in reportTemplateList)
                        {
                            LogUtil.WriteLog("开始准备输出报表" + reportTemplate.Name);
                            count++;
                            this.setProcessMessage(count, "正在导出报表：" + reportTemplate.Name);
                            err = "";
                            // A fresh stream per template; if the export writes nothing, the image
                            // field holds an empty Base64 string.
                            var stream = new MemoryStream();
                            flag = false;
                            try
                            {
                                flag = ReportManagerBll.ExportReportImage(reportTemplate.Name, dataFileName, reportTemplate.Guid, stream, ref err);
                            }
                            catch (Exception ex)
                            {
                                // An exception is folded into err and leaves flag false, so one
                                // failing report does not stop the rest.
                                err += ex.Message;
                            }
                            LogUtil.WriteLog("输出结果" + flag.ToString());
                            // Failure is logged when flag is false or err has text, but the JSON
                            // marks isSucceed from flag alone and adds errorMessage only when flag
                            // is false.
                            if (!flag || !string.IsNullOrWhiteSpace(err))
                            {
                                LogUtil.WriteLog("导出报表" + reportTemplate.Name + "失败：" + err);
                            }

                            var result = new JObject();
                            result["name"] = reportTemplate.Name;
                            result["id"] = reportTemplate.Guid;
                            result["image"] = Convert.ToBase64String(stream.ToArray());
                            result["isSucceed"] = flag;
                            if (!flag)
                            {
                                result["errorMessage"] = err;
                            }

                            resultArray.Add(result);

                        }
                        var resultString = resultArray.ToString();

                        // Written once, as UTF-8, after all templates have been tried; an
                        // exception here goes to the catch and its message box.
                        File.WriteAllText(_outputFile, resultString, Encoding.UTF8);

                        Thread.Sleep(1000);
                    }
                    catch (Exception ex)
                    {
                        LogUtil.WriteLog("导出报表失败：" + ex);
                        MessageBox.Show("导出失败：" + ex.Message);
                    }
                    finally
                    {
                        LogUtil.WriteLog("程序执行完毕");
                        // The task runs off the UI thread, so Close is sent through the
                        // application dispatcher.
                        Application.Current.Dispatcher.Invoke(new Action(this.Close));
                    }
                }, TaskCreationOptions.LongRunning);
                task.Start();
            }
            catch (Exception ex)
            {
                LogUtil.WriteLog("导出报表失败：" + ex);
                MessageBox.Show("导出失败：" + ex.Message);
            }
        }
    }
}
