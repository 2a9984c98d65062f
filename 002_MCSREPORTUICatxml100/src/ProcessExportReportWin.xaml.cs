/*
 * Imports data files and exports the enabled report templates through ReportManagerBll.ExportExcel
 * into a save directory, showing percentage progress. The constructor parses the argument array
 * into the save directory, the '|'-separated data files and an optional '|'-separated set of
 * report names or ids. The Loaded handler runs the import and export on a long-running task and
 * closes the window through the UI dispatcher when done. ShowNestingInfo is the route from that
 * task to the progress bar and label.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using DevExpress.Data.Extensions;
using TELNERIX.MCS.REPORT.UI.Bll;
using TELNERIX.MCS.REPORT.UI.Common;
using TELNERIX.MCS.REPORT.UI.Entity;

namespace TELNERIX.MCS.REPORT.UI
{
    /// <summary>
    /// ProcessExportReportWin.xaml 的交互逻辑
    /// </summary>
    public partial class ProcessExportReportWin : Window
    {
        /// <summary>
        /// Destination passed to every export; stays null when fewer than two arguments are given.
        /// </summary>
        private string _saveDic;
        List<string> _fileList = new List<string>();
        /// <summary>
        /// Report names or Guids to keep; when empty, every enabled template is exported.
        /// </summary>
        HashSet<string> _outputReportList = new HashSet<string>();

        public ProcessExportReportWin()
        {
            InitializeComponent();
        }

        public ProcessExportReportWin(string[] arg) : this()
        {
            try
            {
                _fileList.Clear();
                if (arg.Length > 1)
                {
                    _saveDic = arg[1];
                    LogUtil.WriteLog("保存路径：" + _saveDic);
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

                // The fourth argument is optional; empty segments are dropped, so "A||B" gives A
                // and B, and repeated names collapse in the set.
                if (arg.TryGetValue(3, out var reportStr))
                {
                    foreach (var reportName in reportStr.Split(new char[] { '|' }, StringSplitOptions.RemoveEmptyEntries).ToList())
                    {
                        _outputReportList.Add(reportName);
                    }
                }
            }
            catch (Exception ex)
            {
                LogUtil.WriteLog("加载文件失败：" + ex);
                // On a parse failure the error is logged and the bar is set to 100 with a
                // completion message.
                ShowNestingInfo(100, "导出完成");
            }
        }
        private void ShowNestingInfo(int i, string str)
        {
            // Invoke blocks the calling task until the bar and label are updated on the UI thread.
            proOptPanel.Dispatcher.Invoke(
                new Action(()=>
                {
                    proOptPanel.Value = i;
                    lblMsg.Content = str;
                }));
        }

        private void ProcessExportReportWin_OnLoaded(object sender, RoutedEventArgs e)
        {
            try
            {
                //任务1  读取文件
                var task = new Task(() =>
                    {
                        // Progress here is a percentage, so the maximum is fixed at 100 rather
                        // than the report count.
                        proOptPanel.Dispatcher.Invoke(new Action(() => { proOptPanel.Maximum = 100; }));


                        if (_fileList.Count > 0)
                        {
                            try
                            {
                                bool flag = false;
                                string err = "";
                                // Every input file is read under this one generated name, which is
                                // then passed to each export.
                                string dataFileName = Guid.NewGuid().ToString("N");
                                foreach (var file in this._fileList)
                                {
                                    LogUtil.WriteLog("导入文件数据：" + file);
                                    if (System.IO.Path.GetExtension(file).Equals(".mcs", StringComparison.OrdinalIgnoreCase))
                                        flag = XmlConvertBll.ReadMcs(file, dataFileName, ref err);
                                    else
                                        flag = XmlConvertBll.ReadXml(file, dataFileName, ref err);
                                    if (!flag)
                                    {
                                        LogUtil.WriteLog("加载文件" + file + "失败：" + err);
                                        // The first unreadable file ends the run without exporting
                                        // anything; the finally block still closes the window.
                                        return;
                                    }
                                }
                                var config = ReportConfigBll.GetConfig();
                                if (config == null || config.ReportTemplates == null || config.ReportTemplates.Count <= 0)
                                    return;
                                if (config.ReportTemplates.Count((x => x.IsEnable)) <= 0)
                                {
                                    LogUtil.WriteLog("无启用报表");
                                    return;
                                }
                                List<ReportTemplate> reportTemplateList = config.ReportTemplates.Where((x => x.IsEnable)).ToList();

                                //增加简报表筛选
                                if (_outputReportList!=null && _outputReportList.Count!=0)
                                {
                                    // Keeps a template when either its Name or its Guid is in the
                                    // set, using the set's default case-sensitive string
                                    // comparison.
                                    reportTemplateList = reportTemplateList.Where(x =>
                                         _outputReportList.Contains(x.Name) || _outputReportList.Contains(x.Guid)).ToList();
                                }

                                LogUtil.WriteLog($"报表数量：{reportTemplateList.Count}");
                                // Whole-number step per report: with 3 reports it is floor(100/3)
                                // = 33, so the bar reads 33, 66, 99 and only reaches 100 when the
                                // count divides 100; with no reports the step is 0 and the loop is
                                // skipped.
                                var step = reportTemplateList.Count > 0 ? Math.Floor(new Decimal(100) / reportTemplateList.Count) : 0m;
                                var progress = 0m;
                                foreach (ReportTemplate reportTemplate in reportTemplateList)
                                {
                                    LogUtil.WriteLog("开始准备输出报表" + reportTemplate.Name);
                                    progress += step;
                                    err = "";
                                    flag=ReportManagerBll.ExportExcel(reportTemplate.Name, dataFileName,reportTemplate.Guid,_saveDic,ref err);
                                    LogUtil.WriteLog("输出结果" + flag.ToString());
                                    // A failed export is only logged; the loop goes on to the next
                                    // template.
                                    if (!flag|| !string.IsNullOrWhiteSpace(err))
                                    {
                                        LogUtil.WriteLog("导出报表" + reportTemplate.Name + "失败：" + err);
                                    }
                                    // Updated after the export returns, so the message names the
                                    // report just processed.
                                    ShowNestingInfo((int)progress, "正在导出报表："+ reportTemplate.Name);
                                }

                                Thread.Sleep(1000);
                                return;
                            }
                            catch (Exception ex)
                            {
                                LogUtil.WriteLog("导出报表失败：" + ex);
                                MessageBox.Show("导出失败：" + ex.Message);
                                return;
                            }
                            finally
                            {
                                LogUtil.WriteLog("程序执行完毕");
                                Application.Current.Dispatcher.Invoke(new Action(Close));
                            }
                        }
                        // Reached only when there are no input files, because every path inside
                        // the try above returns and the finally block closes the window.
                        Application.Current.Dispatcher.Invoke(new Action(Close));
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
