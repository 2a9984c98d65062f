/*
 * Imports a set of cabinet files into a local SQLite database and then exports the enabled reports
 * to .xls files, while a progress bar and message label show each stage. The constructor takes the
 * output directory and a '|'-separated file list from its string array. Window_Loaded runs the
 * rest on a background task in a fixed order: it parses the .bak/.xml files only to collect the
 * distinct order and batch numbers, then DelXmlData empties the tables, SaveXmlData re-parses
 * every file and inserts the rows, and ExportReport queries the database for each report.
 * orderNoList and batchNoList are filled during loading and later drive both the delete gate and
 * the per-order or per-batch export files. The window closes itself when the task ends, whether it
 * succeeded or failed.
 */
using DevExpress.Xpf.Core;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Shapes;
using TELNERIX.MCS.Common.Utils;
using FastReport;
using TELNERIX.MCS.Entity;
using TELNERIX.MCS.UI.BLL;
using TELNERIX.MCS.UI.Common;
using TELNERIX.MCS.UI.ViewModels.ViewModel.DownLoadModel;
using TELNERIX.MCS.UI.ViewModels.ViewModel.ReportControlModel;
using Entity = TELNERIX.MCS.Entity;
using TELNERIX.MCS.Common.Utils.Extension;

namespace TELNERIX.MCS.UI.UIArea.UIWindow
{
    /// <summary>
    /// ProcessExportReportWindow.xaml 的交互逻辑
    /// </summary>
    public partial class ProcessExportReportWindow : Window
    {
        /// <summary>
        /// 报表存档目录
        /// </summary>
        public string reportSavePath = "";
        /// <summary>
        /// Set only by the array constructor, from the third argument split on '|'; it stays null
        /// when fewer than three arguments are passed, and Window_Loaded then reports a missing
        /// path argument.
        /// </summary>
        public string[] FileNameList;
        /// <summary>
        /// Distinct OrderNo values of the parsed cabinets, in first-seen order, filled in
        /// Window_Loaded; DelXmlData runs only when it is non-empty, and ExportReport writes one
        /// file per entry for multi-file order reports.
        /// </summary>
        public List<string> orderNoList = new List<string>();
        /// <summary>
        /// Distinct BatchNo values, in first-seen order; ExportReport writes one file per entry for
        /// multi-file reports whose Type is not "Order".
        /// </summary>
        public List<string> batchNoList = new List<string>();
        /// <summary>
        /// With this constructor FileNameList stays null and reportSavePath stays empty, so loading
        /// shows the missing-path error and closes.
        /// </summary>
        public ProcessExportReportWindow()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Index 1 is taken as the output directory and index 2 as the file list; index 0 is not
        /// read here. For example {"x", "out", "a.xml|b.mcs"} gives reportSavePath "out" and
        /// FileNameList ["a.xml", "b.mcs"].
        /// </summary>
        public ProcessExportReportWindow(string[] fileNames) : this()
        {
            LogUtil.WriteLog("导入文件初始化开始:");
            if (fileNames != null)
            {
                LogUtil.WriteLog("导入文件大小："+ fileNames.Length);
                // At least three elements are needed because index 2 is read; a two-element array
                // leaves both fields at their defaults.
                if (fileNames.Length > 2)
                {
                    reportSavePath = fileNames[1];
                    LogUtil.WriteLog("报表存入目录：" + reportSavePath);
                    if (fileNames[2] != null)
                    {
                        string fileStr = fileNames[2];
                        // Split keeps empty segments, so "a.xml||b.xml" gives three entries, the
                        // middle one empty.
                        FileNameList = fileStr.Split('|');
                    }
                }
            }
            LogUtil.WriteLog("导入文件初始化结束。");
        }

        /// <summary>
        /// 显示嵌套过程信息
        /// </summary>
        private void ShowNestingInfo(int i, string str)
        {
            // Callers run on the background task, so the progress bar and label are updated
            // through the panel's dispatcher; Invoke is synchronous, so the worker waits until the
            // UI has applied the change.
            proOptPanel.Dispatcher.Invoke(new Action(() =>
            {
                proOptPanel.Value = i;
                lblMsg.Content = str;
            }));
        }

        /// <summary>
        /// 加载完成时处理
        /// </summary>
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // The task is created unstarted and started at the end of the method, so loading,
            // database work and export all run off the UI thread; every UI access inside goes
            // through a dispatcher.
            Task task = new Task(() =>
            {
                try
                {
                    //提高提示进度

                    proOptPanel.Dispatcher.Invoke(new Action(() =>
                    {
                        // A maximum of 100 lets the values passed to ShowNestingInfo act as
                        // percentages.
                        proOptPanel.Maximum = 100;
                    }));
                    //载入文件
                    if (FileNameList != null && FileNameList.Length > 0)
                    {
                        ShowNestingInfo(10, $"文件总数:{FileNameList.Length},正在解析导入文件当中....");
                        //打开文件，导入文件，解析xml文件
                        List<Entity.XML.Cabinet> cabinetEntities = new List<Entity.XML.Cabinet>();
                        for (int i = 0; i < FileNameList.Length; i++)
                        {
                            string fileName = FileNameList[i];
                            if (!string.IsNullOrWhiteSpace(fileName))
                            {
                                // A name without an extension yields an empty string and is
                                // skipped; ToLower makes the match case-insensitive.
                                var extension = System.IO.Path.GetExtension(fileName);
                                // Only .bak and .xml files are read here; .mcs files are skipped
                                // now and parsed later by SaveXmlData.
                                if (".bak" == extension.ToLower() || ".xml" == extension.ToLower())
                                {
                                    // These cabinets are used only to find order and batch
                                    // numbers; SaveXmlData parses the files again for the rows it
                                    // inserts.
                                    cabinetEntities.AddRange(CommonUtil.XmlToObject<List<Entity.XML.Cabinet>>(fileName, "Root"));
                                    // Logs the running total after each file, not the count for
                                    // that file alone.
                                    LogUtil.WriteLog("导入柜体总数：" + cabinetEntities.Count);
                                }
                            }
                        }
                        // Nothing is deleted or written unless at least one cabinet was parsed.
                        if (cabinetEntities.Count() > 0)
                        {
                            ShowNestingInfo(20, "开始分组订单与批次当中....");
                            // GroupBy yields each distinct OrderNo once, in order of first
                            // appearance, so orderNoList has no duplicates.
                            var cabinetOrders = cabinetEntities.GroupBy(c => c.OrderNo);
                            LogUtil.WriteLog("开始分组订单,订单共有：" + cabinetOrders.Count());
                            StringBuilder sbOrderNo = new StringBuilder();
                            sbOrderNo.Append("导入订单号分别是：");
                            foreach (var item in cabinetOrders)
                            {
                                sbOrderNo.Append(item.Key + ",");
                                orderNoList.Add(item.Key);
                            }
                            // Substring drops the trailing comma; the builder always holds the
                            // prefix plus at least one "key," here because the cabinet count is
                            // above zero.
                            LogUtil.WriteLog(sbOrderNo.ToString().Substring(0, sbOrderNo.ToString().Length - 1));
                            // The same builder is cleared and reused to log the batch numbers.
                            sbOrderNo.Clear();
                            var cabinetBatchs = cabinetEntities.GroupBy(c => c.BatchNo);
                            LogUtil.WriteLog("开始分组批次,批次共有：" + cabinetBatchs.Count());
                            sbOrderNo.Append("导入批次号分别是：");
                            foreach (var item in cabinetBatchs)
                            {
                                sbOrderNo.Append(item.Key + ",");
                                batchNoList.Add(item.Key);
                            }
                            LogUtil.WriteLog(sbOrderNo.ToString().Substring(0, sbOrderNo.ToString().Length - 1));

                            ShowNestingInfo(30, "清除已有订单数据中....");
                            // The order matters: every table is emptied first so the database
                            // holds only this import, then the new rows are inserted, and the
                            // reports then query them. An exception in either step skips the later
                            // steps.
                            DelXmlData();
                            ShowNestingInfo(50, "导入数据存入数据库中....");
                            SaveXmlData();
                            ShowNestingInfo(80, "生成报表数据中....");
                            ExportReport();
                        }
                        else
                        {
                            LogUtil.WriteLog("导入文件中解析柜体数据为空，请检查是否正确传入设计软件拆单文件。");
                            this.Dispatcher.Invoke(new Action(() =>
                            {
                                MessageDxUtil.ShowError("导入文件中解析柜体数据为空，请检查是否正确传入设计软件拆单文件！");
                            }));
                        }
                    }
                    else
                    {
                        LogUtil.WriteLog("没有导入文件路径参数，请检查是否正确传入路径文件参数。");
                        this.Dispatcher.Invoke(new Action(() =>
                        {
                            MessageDxUtil.ShowError("没有导入文件路径参数，请检查是否正确传入路径文件参数！");
                        }));
                    }
                    // Reached on the normal path and after the empty-input error messages; the
                    // one-second pause keeps the finished state visible before the window closes.
                    ShowNestingInfo(100, "生成报表完成");
                    Thread.Sleep(1000);
                }
                catch (Exception ex)
                {
                    // The message, source, type, failing method and stack trace are logged
                    // together, and only the message is shown to the user.
                    string errorInfo = "异常信息：" + ex.Message;
                    string errInfo1 = "错误源：" + ex.Source;
                    string errInfo2 = "运行类型：" + ex.GetType();
                    string errInfo3 = "异常函数：" + ex.TargetSite;
                    string errInfo4 = "堆栈信息：" + ex.StackTrace;
                    LogUtil.WriteExportError(errorInfo + "\r\n" + errInfo1 + "\r\n" + errInfo2 + "\r\n" + errInfo3 + "\r\n" + errInfo4, ex);
                    this.Dispatcher.Invoke(new Action(() =>
                    {
                        MessageDxUtil.ShowError("生成报表数据过程发生异常，" + errorInfo);
                        LogUtil.WriteLog("生成报表数据过程发生异常，" + errorInfo);
                    }));

                }
                finally
                {
                    // Runs in every case, so the window always closes once the task ends; Close is
                    // marshalled to the UI thread through the application dispatcher.
                    Application.Current.Dispatcher.Invoke((Action)(Close));
                }
            });
            task.Start();
        }

        /// <summary>
        /// 执行导出报表操作
        /// </summary>
        private void ExportReport()
        {
            // Loads all report configurations from the default config path and keeps only the
            // enabled ones; if none remain, the method returns without exporting or updating
            // progress.
            List<ReportModel> modelList = ReportConfigBusiness.GetReportModelConfig(ReportFilePath.DefaultReportConfigPath);
            modelList = modelList.Where(r => r.IsEnabled).ToList();
            if (modelList.Count > 0)
            {
                int total = modelList.Count;
                string progressMsg = string.Format("开始生成导出报表文件：共{0}个报表配置", total);
                LogUtil.WriteLog(progressMsg);
                ShowNestingInfo(0, progressMsg);

                int count = 1;
                // The share of progress per configuration; with 4 enabled reports it is 25, so
                // reports 1 to 4 show 25, 50, 75 and 100.
                double recordPer = 100.0 / total;
                int result = 0;
                StringBuilder succMsg = new StringBuilder();
                StringBuilder failureMsg = new StringBuilder();
                bool isAllSuccess = true;
                LogUtil.WriteLog("开始生成报表");
                foreach (var model in modelList)
                {
                    Report report = new Report();
                    // A fresh Report receives each configuration's template; progressMsg is passed
                    // by ref but is overwritten on the next line.
                    ReportBusiness.LoadReportTemplate(report, model.Id, false, ref progressMsg);
                    progressMsg = string.Format("正在生成报表【{0}/{1}】 报表配置名称：{2}", count, total, model.Name);
                    LogUtil.WriteLog(progressMsg);
                    result = Convert.ToInt32(recordPer * count);
                    ShowNestingInfo(result, progressMsg);
                    string filterSql = "";
                    string liSQL = model.SQL;
                    StringBuilder sbSQL = new StringBuilder();
                    sbSQL.Append(liSQL);
                    string modelSQL = sbSQL.ToString();
                    bool isContainsOrderSql = false;
                    if (!string.IsNullOrWhiteSpace(modelSQL))
                    {
                        // Splitting into several files is only possible when the SQL contains
                        // "OrderInfo", because the filter fragment refers to the alias o.
                        isContainsOrderSql = modelSQL.Contains("OrderInfo");
                    }
                    // ExportWay must equal "MultiFile" exactly (case-sensitive). A Type of "Order"
                    // splits by order number, and any other Type splits by batch number.
                    if (model.ExportWay.Equals("MultiFile") && isContainsOrderSql)
                    {
                        if (model.Type == "Order")
                        {
                            LogUtil.WriteLog("按订单号生成多个文件：");
                            int j = 1;
                            foreach (string str in orderNoList)
                            {
                                // The fragment replaces the {OrderNo} placeholder, and single
                                // quotes are doubled, so an order number O'1 becomes And
                                // o.OrderNo='O''1'. A null key is treated as empty.
                                filterSql = " And o.OrderNo='" + (str ?? "").Replace("'", "''") + "'";
                                string orderModelSQL = model.SQL;
                                StringBuilder sbOrderModelSQL = new StringBuilder();
                                sbOrderModelSQL.Append(orderModelSQL);
                                sbOrderModelSQL.Replace("{OrderNo}", filterSql);
                                string orderNo = str;
                                // An empty order number still gets a file, named after the current
                                // time to the millisecond; the filter then matches an empty
                                // OrderNo.
                                if (string.IsNullOrEmpty(orderNo))
                                    orderNo= DateTime.Now.ToString("yyyyMMddHHmmssfff");
                                // Path pattern is directory/ReportName_OrderNo.xls, for example
                                // out/Cut_A100.xls.
                                string strExportName = string.Format("{0}/{1}_{2}.xls", reportSavePath, model.Name, orderNo);
                                LogUtil.WriteLog(string.Format("第{0}个订单号：{1} 生成文件：{2}", j, str, strExportName));
                                string successMsg = string.Empty;
                                LogUtil.WriteLog("报表SQL:" + sbOrderModelSQL.ToString());
                                bool isSuccess = ReportBusiness.ReportExport(report, model, strExportName, sbOrderModelSQL.ToString(), ref successMsg);
                                LogUtil.WriteLog("报表导出信息:" + successMsg);
                                // A failed export records its message and clears isAllSuccess, but
                                // the loop goes on with the remaining order numbers and reports.
                                if (!isSuccess)
                                {
                                    failureMsg.Append(successMsg);
                                    isAllSuccess = false;
                                }
                                else
                                {
                                    succMsg.Append(progressMsg);
                                }
                                j++;
                            }
                        }
                        else
                        {
                            LogUtil.WriteLog("按批次号生成多个文件：");
                            int j = 1;
                            foreach (string str in batchNoList)
                            {
                                // Same as the order branch but filtering on o.batchNo; the
                                // placeholder is still named {OrderNo}.
                                filterSql = " And o.batchNo='" + (str ?? "").Replace("'", "''") + "'";
                                string orderModelSQL = model.SQL;
                                StringBuilder sbOrderModelSQL = new StringBuilder();
                                sbOrderModelSQL.Append(orderModelSQL);
                                sbOrderModelSQL.Replace("{OrderNo}", filterSql);
                                var batchNo = str;
                                if (string.IsNullOrEmpty(batchNo))
                                    batchNo = DateTime.Now.ToString("yyyyMMddHHmmssfff");
                                // Path pattern is directory/ReportName_BatchNo.xls, with a
                                // timestamp in place of an empty batch number.
                                string strExportName = string.Format("{0}/{1}_{2}.xls", reportSavePath, model.Name, batchNo);
                                LogUtil.WriteLog(string.Format("第{0}个批次号：{1} 生成文件：{2}", j, str, strExportName));
                                string successMsg = string.Empty;
                                LogUtil.WriteLog("报表SQL:" + sbOrderModelSQL.ToString());
                                bool isSuccess = ReportBusiness.ReportExport(report, model, strExportName, sbOrderModelSQL.ToString(), ref successMsg);
                                LogUtil.WriteLog("报表导出信息:" + successMsg);
                                if (!isSuccess)
                                {
                                    failureMsg.Append(successMsg);
                                    isAllSuccess = false;
                                }
                                else
                                {
                                    succMsg.Append(progressMsg);
                                }
                                j++;
                            }
                        }
                    }
                    else
                    {
                        // Single-file mode names the file with a timestamp to the millisecond, for
                        // example out/Cut_20240101120000000.xls shape, so reruns do not overwrite
                        // earlier files.
                        string strExportName = string.Format("{0}/{1}_{2:yyyyMMddHHmmssfff}.xls", reportSavePath, model.Name, DateTime.Now);
                        LogUtil.WriteLog("按一个报表一个文件,生成文件名：" + strExportName);
                        string liSQL1 = model.SQL;
                        StringBuilder sbSQL1 = new StringBuilder();
                        sbSQL1.Append(liSQL1);
                        // Removing the placeholder leaves the SQL unfiltered, so the report covers
                        // every row in the freshly loaded tables.
                        sbSQL1.Replace("{OrderNo}", "");
                        string successMsg = string.Empty;
                        LogUtil.WriteLog("报表SQL:" + sbSQL1.ToString());
                        bool isSuccess = ReportBusiness.ReportExport(report, model, strExportName, sbSQL1.ToString(), ref successMsg);
                        LogUtil.WriteLog("报表导出信息:" + successMsg);
                        if (!isSuccess)
                        {
                            failureMsg.Append(successMsg);
                            isAllSuccess = false;
                        }
                        else
                        {
                            succMsg.Append(successMsg);
                        }
                    }
                    LogUtil.WriteLog("生成报表结束");
                    count++;
                }
                // All failures are gathered across every report and shown together in a single
                // error dialog after the loop.
                if (!isAllSuccess)
                {
                    LogUtil.WriteLog("报表生成导出失败：" + failureMsg.ToString());
                    this.Dispatcher.Invoke(new Action(() =>
                    {
                        MessageDxUtil.ShowError("报表生成导出失败：" + failureMsg.ToString());
                    }));
                }
                progressMsg = string.Format("报表生成导出完成");
                LogUtil.WriteLog(progressMsg);
                // Shows the last computed progress value; for the final report recordPer times
                // total rounds to 100.
                ShowNestingInfo(result, progressMsg);
            }
        }

        /// <summary>
        /// 清除已有数据
        /// </summary>
        private void DelXmlData()
        {
            // Empties each import table in full, not just the rows of the imported orders. The
            // statements run as one list through ExecuteSqlTran, and lsSQL only builds the text
            // for the log.
            LogUtil.WriteLog("开始清除数据");
            //执行删除操作
            if (orderNoList.Count > 0)
            {
                ArrayList sql = new ArrayList();
                StringBuilder lsSQL = new StringBuilder();

                sql.Add("delete  from Cabinet;");
                lsSQL.AppendLine("delete  from Cabinet;");
                sql.Add("delete  from Edge;");
                lsSQL.AppendLine("delete  from Edge;");
                sql.Add("delete  from Handle;");
                lsSQL.AppendLine("delete  from Handle;");
                sql.Add("delete  from Line;");
                lsSQL.AppendLine("delete  from Line;");
                sql.Add("delete  from Machining;");
                lsSQL.AppendLine("delete  from Machining;");
                sql.Add("delete  from Metal;");
                lsSQL.AppendLine("delete  from Metal;");
                sql.Add("delete  from OrderInfo;");
                lsSQL.AppendLine("delete  from OrderInfo;");
                sql.Add("delete  from Panel;");
                lsSQL.AppendLine("delete  from Panel;");
                sql.Add("delete  from Part;");
                lsSQL.AppendLine("delete  from Part;");
                sql.Add("delete  from Sliding;");
                lsSQL.AppendLine("delete  from Sliding;");
                sql.Add("delete  from Tables;");
                lsSQL.AppendLine("delete  from Tables;");
                sql.Add("delete  from baseLine;");
                lsSQL.AppendLine("delete  from baseLine;");

                sql.Add("delete  from BoardInfo;");
                lsSQL.AppendLine("delete  from BoardInfo;");
                sql.Add("delete  from PanelOffset;");
                lsSQL.AppendLine("delete  from PanelOffset;");
                sql.Add("delete  from Panel;");
                lsSQL.AppendLine("delete  from Panel;");
                LogUtil.WriteLog(lsSQL.ToString());
                try
                {
                    if (sql.Count > 0)
                        SQLiteHelper.ExecuteSqlTran(sql);

                    LogUtil.WriteLog("清除数据结束");
                }
                catch (Exception err)
                {
                    LogUtil.WriteLog("数据删除失败! 数据删除过程发生异常！异常信息：" + err.Message, err);
                    // The rethrow reaches the handler in Window_Loaded, which shows the error,
                    // skips saving and export, and closes the window.
                    throw err;
                }
            }
        }

        /// <summary>
        /// 导入 数据 并存入数据库
        /// </summary>
        private void SaveXmlData()
        {
            // Parses every file in FileNameList again and builds all insert statements into one
            // list before running them. .mcs files are read from their "Nesting" element as
            // boards, and any other extension is read from "Root" for cabinets, table boards and
            // base lines.
            List<BoardInfo> boardList = new List<BoardInfo>();
            List<Entity.XML.Cabinet> cabinetList = new List<Entity.XML.Cabinet>();
            List<Entity.XML.tables> boardTableList = new List<Entity.XML.tables>();
            List<Entity.XML.BaseLine> baseLineList = new List<Entity.XML.BaseLine>();
            LogUtil.WriteLog("开始解析XML：");
            for (int i = 0; i < FileNameList.Length; i++)
            {
                try
                {
                    string fileName = FileNameList[i];
                    var extension = System.IO.Path.GetExtension(fileName);
                    if (".mcs" == extension.ToLower())
                    {
                        LogUtil.WriteLog("开始解析mcs：");
                         boardList.AddRange(CommonUtil.XmlToObject<List<BoardInfo>>(fileName, "Nesting"));
                    }
                    else
                    {
                        LogUtil.WriteLog("开始解析文件：" + fileName);
                        cabinetList.AddRange(CommonUtil.XmlToObject<List<Entity.XML.Cabinet>>(fileName, "Root"));
                        boardTableList.AddRange(XmlExtension.XmlToObject<List<Entity.XML.tables>>(fileName, "Root"));
                        baseLineList.AddRange(XmlExtension.XmlToObject<List<Entity.XML.BaseLine>>(fileName, "Root"));
                        LogUtil.WriteLog($"解析{extension.ToLower()}完毕：");
                    }
                }
                catch (Exception ex)
                {
                    // A parse failure is logged, shown, and rethrown, so no rows are inserted and
                    // the outer handler closes the window.
                    LogUtil.WriteLog("解析文件出错：" + ex.Message);
                    MessageDxUtil.ShowError("数据导入失败! 数据导入过程发生异常！异常信息：" + ex.Message); //提示出错
                    throw ex;
                }
            }
            LogUtil.WriteLog($"柜体总数：{cabinetList.Count} 大板总数：{boardList.Count} tables总数：{boardTableList.Count} baseLines总数：{baseLineList.Count}");
            ArrayList sql = new ArrayList();
            //生成SQL语句
            if (cabinetList.Count > 0)
            {
                LogUtil.WriteLog("开始插入数据：");
                // One OrderInfo insert per distinct OrderNo, built from the first cabinet of the
                // group and given a new ID.
                var cabinetOrders = cabinetList.GroupBy(c => c.OrderNo);
                foreach (var item in cabinetOrders)
                {
                    var oneOrderCabinet = item.ToList();
                    var orderID = Guid.NewGuid().ToString("N");
                    if (oneOrderCabinet.Count > 0)
                    {
                        SaleOrderModel oModel = SQLCommandText.SetOrderModel(oneOrderCabinet[0]);
                        sql.AddRange(SQLCommandText.CreateOrderSql(oModel, orderID));
                    }
                    foreach (var cabinet in oneOrderCabinet)
                    {
                        // Each row gets a new GUID in "N" format, 32 hex digits with no hyphens.
                        var cabinetRID = Guid.NewGuid().ToString("N");
                        sql.AddRange(SQLCommandText.CreateCabinetSql(cabinet, cabinetRID));
                        //五金配件
                        foreach (var metal in cabinet.Metals)
                        {
                            var metalRID = Guid.NewGuid().ToString("N");
                            sql.AddRange(SQLCommandText.CreateMetalSql(metal, cabinet, metalRID, "0", "Metal"));
                        }
                        //打包配件
                        foreach (var hardware in cabinet.Hardwares)
                        {
                            var hardwareRID = Guid.NewGuid().ToString("N");
                            // Hardware is cloned through JSON before its SQL is built. Child
                            // hardware is inserted with the clone's Id as its parent, so only two
                            // levels are written.
                            Entity.XML.MetalEntity cloneHardware = hardware.CloneByJson<Entity.XML.MetalEntity>();
                            sql.AddRange(SQLCommandText.CreateMetalSql(cloneHardware, cabinet, hardwareRID, "0", "Hardware"));
                            //添加子级的hardware
                            foreach (var sonHardware in hardware.Hardwares)
                            {
                                var sonHardwareRID = Guid.NewGuid().ToString("N");
                                Entity.XML.MetalEntity cloneSonHardware = sonHardware.CloneByJson<Entity.XML.MetalEntity>();
                                sql.AddRange(SQLCommandText.CreateMetalSql(cloneSonHardware, cabinet, sonHardwareRID, cloneHardware.Id, "Hardware"));
                            }
                        }
                        //板件
                        foreach (var panel in cabinet.Panels)
                        {
                            var panelRID = Guid.NewGuid().ToString("N");
                            //判断此零件是否存在子板件
                            List<Entity.XML.PanelEntity> subPanels = new List<Entity.XML.PanelEntity>();
                            // GetSubPanel fills subPanels; when it returns true the panel is
                            // flagged IsSubBoard = 1 before its own insert is built, so the flag
                            // is stored, and its sub-panels are queued ahead of it.
                            bool IsSub = SQLCommandText.GetSubPanel(subPanels, panel);
                            if (IsSub)
                            {
                                panel.IsSubBoard = 1;
                                foreach (Entity.XML.PanelEntity subPanel in subPanels)
                                {
                                    var subPanelRID = Guid.NewGuid().ToString("N");
                                    sql.AddRange(SQLCommandText.CreatePanelSql(subPanel, cabinet, subPanelRID));
                                }
                            }
                            sql.AddRange(SQLCommandText.CreatePanelSql(panel, cabinet, panelRID));
                            if (panel.HandleEntityList != null)
                            {
                                //孔
                                foreach (Entity.XML.HandleEntity handle in panel.HandleEntityList)
                                {
                                    var handleRID = Guid.NewGuid().ToString("N");
                                    sql.AddRange(SQLCommandText.CreateHandleSql(handle, panel, cabinet, handleRID));
                                }
                            }
                        }
                        //零件
                        foreach (var part in cabinet.PartEntitys)
                        {
                            var partRID = Guid.NewGuid().ToString("N");
                            var parentID = "";
                            // Top-level parts get SubLevel 0 and an empty parent ID; their
                            // children get SubLevel 1 and the parent's ID. Deeper levels are not
                            // walked.
                            part.SubLevel = 0;
                            sql.AddRange(SQLCommandText.CreatePartSql(cabinet, part, partRID, parentID));
                            foreach (var sonPart in part.PartChildEntitys)
                            {
                                partRID = Guid.NewGuid().ToString("N");
                                parentID = part.ID;
                                sonPart.SubLevel = 1;
                                sql.AddRange(SQLCommandText.CreatePartSql(cabinet, sonPart, partRID, parentID));
                            }
                        }
                    }
                }
            }
            if (boardList.Count > 0)
            {
                //大板
                foreach (var board in boardList)
                {
                    // The same total, the number of boards across all .mcs files, is passed for
                    // every board.
                    var boardTotal = boardList.Count;
                    var boardInfoID = Guid.NewGuid().ToString("N");
                    sql.AddRange(SQLCommandText.CreateBoardInfoSql(board, boardInfoID, boardTotal));
                    foreach (var panel in board.PanelList)
                    {
                        var panelOffsetRID = Guid.NewGuid().ToString("N");
                        // Offsets are written only for panels whose PanelID matches a cabinet from
                        // this import; others are skipped.
                        var cabinet = SQLCommandText.GetCabinetByPanelID(cabinetList, panel.PanelID);
                        if (cabinet != null)
                            sql.AddRange(SQLCommandText.CreatePanelOffsetSql(panel, cabinet, panelOffsetRID, boardInfoID));
                    }
                }
            }
            if (boardTableList.Count > 0)
            {
                // Each nesting level is checked for null, and only entries with a non-null
                // TableBoard.Table produce a row.
                boardTableList.ForEach(t =>
                {
                    if (t.table != null)
                    {
                        t.table.ForEach(tb =>
                        {
                            if (tb.TableBoard != null)
                            {
                                if (tb.TableBoard.Table != null)
                                {
                                    var tableID = Guid.NewGuid().ToString("N");
                                    sql.AddRange(SQLCommandText.CreateTablesSql(tb.TableBoard.Table, tableID));
                                }
                            }
                        });
                    }
                });
            }
            if (baseLineList.Count > 0)
            {
                foreach (var line in baseLineList)
                {
                    foreach (var lineEntity in line.LinesEntitys)
                    {
                        var lineID = Guid.NewGuid().ToString("N");
                        sql.AddRange(SQLCommandText.CreatebaseLineSql(lineEntity, lineID));
                    }
                }
            }
            LogUtil.WriteLog("sql总数：" + sql.Count);
            LogUtil.WriteLog("插入数据库开始");
            // All statements run in one ExecuteSqlTran call; a failure is logged and rethrown, so
            // the report step does not run.
            if (sql.Count > 0)
            {
                try
                {
                    SQLiteHelper.ExecuteSqlTran(sql);
                    LogUtil.WriteLog("插入数据库完成");
                }
                catch (Exception err)
                {
                    LogUtil.WriteLog("数据导入失败! 数据导入过程发生异常！异常信息：" + err.Message, err);
                    throw err;
                }
            }
            else
            {
                // With no statements built, nothing is written, a warning is shown, and
                // ExportReport still runs afterwards on the emptied tables.
                LogUtil.WriteLog("数据导入失败! 导入文件数据或已存在，不能重复导入！");
                this.Dispatcher.Invoke(new Action(() =>
                {
                    MessageDxUtil.ShowWarning("数据导入失败! 导入文件数据或已存在，不能重复导入！"); //提示出错
                }));
            }
        }
    }
}
