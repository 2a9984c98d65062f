/*
 * Hosts the main ribbon window. It imports cabinet, board, table and line data from opened,
 * dropped or start-up files by turning them into SQL statements run through SQLiteHelper. It also
 * opens tool views as document panels inside DockLayoutManagers, each paired with a ribbon page by
 * the digits in their names. A view is a class deriving directly from IBaseControl whose
 * UserControlAttribute.Location names a ribbon button as "Page.Group.Button". SetControlData turns
 * a type or location into that button, and the sender-based InsertUserControl finds an open panel
 * for it or creates one in the paired manager. The constructor sets the static MainWindowForm and
 * lists, so the static helpers need a constructed window before they run.
 */
using DevExpress.Mvvm.Native;
using DevExpress.Xpf.Bars;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Docking;
using DevExpress.Xpf.Ribbon;
using Microsoft.Win32;
using TELNERIX.MCS.Common.Utils;
using TELNERIX.MCS.Common.Utils.Extension;
using TELNERIX.MCS.UI.BLL;
using TELNERIX.MCS.UI.Common;
using TELNERIX.MCS.UI.UIArea.UIView;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using ViewModel = TELNERIX.MCS.UI.ViewModels.ViewModel;
using TELNERIX.MCS.Entity;
using SQLiteHelper = TELNERIX.MCS.UI.Common.SQLiteHelper;
using System.IO.Compression;
using System.Windows.Input;
using System.Data.SQLite;
using TELNERIX.MCS.Entity.XML;
using TELNERIX.MCS.UI.UIEntity;

namespace TELNERIX.MCS.UI.UIArea.UIWindow
{
    /// <summary>
    ///     MainWindow.xaml 的交互逻辑
    /// </summary>
    public partial class MainWindow
    {
        /// <summary>
        /// 当前窗体
        /// </summary>
        public static MainWindow MainWindowForm;

        public bool DownLoadIsClosed = true;

        /// <summary>
        /// DockLayoutManagers found among MainContainer's children by the constructor; the static
        /// helpers search them by exact name or by the digits in their names.
        /// </summary>
        public static List<DockLayoutManager> DockLayoutManagers = new List<DockLayoutManager>();

        /// <summary>
        /// Pages of MainPageCategory captured at construction.
        /// </summary>
        public static List<RibbonPage> RibbonPages = new List<RibbonPage>();

        public MainWindow()
        {
            InitializeComponent();
            // Published statically so SetControlData can reach the ribbon without an instance.
            MainWindowForm = this;
            // Turns off the DevExpress grid data controller's detection of threading problems for
            // every grid in the process.
            DevExpress.Xpf.Grid.DXGridDataController.DisableThreadingProblemsDetection = true;

            // The version text is the last write time of the running assembly's file, formatted as
            // year/month/day.
            Label.Content = "版本：" +
                            File.GetLastWriteTime(GetType().Assembly.Location).ToString("yyyy/MM/dd");

            // Only direct children of MainContainer are examined; a DockLayoutManager nested
            // deeper is not added and so cannot host views.
            foreach (var uiElement in MainContainer.Children)
            {
                var control = uiElement as DockLayoutManager;
                if (control != null)
                {
                    DockLayoutManagers.Add(control);
                }
            }

            foreach (var page in MainPageCategory.Pages)
            {
                RibbonPages.Add(page);
            }
        }

        public MainWindow(string[] fileNames) : this()
        {
            // Runs after the parameterless constructor, so MainWindowForm and the static lists are
            // already filled when the import opens its result view.
            InitialFiles(fileNames);
        }
        private void RibbonControl_OnSelectedPageChanged(object sender, RibbonPropertyChangedEventArgs e)
        {
            var oldPage = e.OldValue as RibbonPage;
            var page = e.NewValue as RibbonPage;
            // The old page's manager is hidden before the new one is shown, so the manager paired
            // with the selected page stays visible; a null page on either side is ignored.
            SetPageVisibility(oldPage, Visibility.Hidden);
            SetPageVisibility(page, Visibility.Visible);
        }

        /// <summary>
        /// 切换布局可见
        /// </summary>
        /// <param name="page">切换的页签</param>
        /// <param name="visible">操作的可见性</param>
        private void SetPageVisibility(RibbonPage page, Visibility visible)
        {
            if (page != null)
            {
                string pageName = page.Name;
                // Page and manager are paired by their digits only: a page named "Page2" and a
                // manager named "Manager2" both reduce to "2" and match.
                pageName = Regex.Replace(pageName, @"[^0-9]+", "");
                foreach (var control in DockLayoutManagers)
                {
                    string conName = control.Name;
                    conName = Regex.Replace(conName, @"[^0-9]+", "");
                    if (pageName.Equals(conName))
                    {
                        if (control.Visibility != visible)
                            control.Visibility = visible;
                        // Only the first manager with matching digits is changed; setting
                        // Visibility only when it differs avoids needless property change work.
                        break;
                    }
                }
            }

        }

        /// <summary>
        /// 拖拽文件覆盖时触发
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void MainWindow_OnDragEnterOrOver(object sender, System.Windows.DragEventArgs e)
        {
            // Allows a copy cursor only for file drops, so drops of other data never reach
            // MainWindow_OnDrop with a file list.
            if (e.Data.GetDataPresent(DataFormats.FileDrop))
                e.Effects = DragDropEffects.Copy;
            else
                e.Effects = DragDropEffects.None;
            e.Handled = true;
        }

        /// <summary>
        /// 拖拽文件中
        /// </summary>
        private void MainWindow_OnDrop(object sender, System.Windows.DragEventArgs e)
        {
            // A file drop carries the full paths as a string array, which goes straight into the
            // same import used by the Import button.
            var fileNames = ((System.String[])e.Data.GetData(System.Windows.DataFormats.FileDrop));
            InitialFiles(fileNames);
        }

        private void MainWindow_OnLoaded(object sender, RoutedEventArgs e)
        {
        }

        private void DXRibbonWindow_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // On confirmation Environment.Exit ends the whole process at once; otherwise setting
            // Cancel keeps the window open.
            var dialog = MessageDxUtil.DelDialogResult("确定退出本系统吗？");
            if (dialog)
            {
                Environment.Exit(0);
            }
            else
            {
                e.Cancel = true;
            }
        }

        private void Manager1_DockItemActivating(object sender, DevExpress.Xpf.Docking.Base.ItemCancelEventArgs e)
        {
        }

        private void ConfigModel_OnItemClick(object sender, ItemClickEventArgs e)
        {
            // Reads the report definitions from the default configuration path and keeps only the
            // enabled ones for batch export.
            var reportModelConfig = ReportConfigBusiness.GetReportModelConfig(ViewModel.ReportControlModel.ReportFilePath.DefaultReportConfigPath);
            reportModelConfig = reportModelConfig.Where(r => r.IsEnabled).ToList();
            if (reportModelConfig.Count > 0)
            {
                if (reportModelConfig.Any())
                {
                    // Any enabled report without a name stops the export before the dialog opens.
                    if (reportModelConfig.Count(r => string.IsNullOrWhiteSpace(r.Name)) > 0)
                    {
                        MessageDxUtil.ShowTips("报表名称不为空！");

                    }
                    else
                    {
                        var maxRowcount = 0;
                        var paramterModels = new List<ViewModel.ReportControlModel.ParamterModel>();
                        foreach (var reportModel in reportModelConfig)
                        {
                            paramterModels.AddRange(reportModel.ParamterModelList);
                            // A parameter counts as enabled when its ParamState is blank or equals
                            // the Enable enum name; the largest such count in one report sets the
                            // base number of rows.
                            var rowcount = reportModel.ParamterModelList.Where(x => string.IsNullOrWhiteSpace(x.ParamState) || x.ParamState == ParamStateEnum.Enable.ToString()).Count();
                            if (rowcount > maxRowcount)
                            {
                                maxRowcount = rowcount;
                            }
                        }

                        // Adds the number of enabled parameter signatures (type, SQL, source,
                        // source type) shared by two or more parameters across all reports,
                        // divided by the report count using integer division: with 3 reports, a
                        // largest count of 4 and 2 shared signatures, the result is 4 + 2/3 = 4.
                        maxRowcount += paramterModels.Where(x => string.IsNullOrWhiteSpace(x.ParamState) || x.ParamState == ParamStateEnum.Enable.ToString())
                            .Select(a => new { a.ParamType, a.ParamSql, a.ParamSource,a.ParamSourceType })
                            .GroupBy(a => new { a.ParamType, a.ParamSql, a.ParamSource,a.ParamSourceType })
                            .Select(b => new { Entity = b.Key, Count = b.Count() })
                            .Where(c=>c.Count>1)
                            .Count() / reportModelConfig.Count();
                        var errInfo = string.Empty;
                        // errInfo is passed by ref to the constructor, so only a message set
                        // during construction is shown after the dialog closes.
                        var batchExport = new BatchExport(reportModelConfig, false, ref errInfo);
                        // Each report gets 250 pixels of width and each row 30 pixels above a
                        // 180-pixel base; with 3 reports and 4 rows that is 750 by 300, capped to
                        // the screen work area.
                        batchExport.Width = reportModelConfig.Count * 250;
                        batchExport.Height = 180 + maxRowcount * 30;
                        batchExport.MaxWidth = SystemParameters.WorkArea.Size.Width;
                        batchExport.MaxHeight = SystemParameters.WorkArea.Size.Height;
                        batchExport.ShowDialog();
                        if (!string.IsNullOrWhiteSpace(errInfo))
                        {
                            MessageDxUtil.ShowError(errInfo);
                        }
                    }

                }
            }
            else
            {
                MessageDxUtil.ShowWarning("没有可以导出的报表列表！请确定是否启用！");
            }
        }

        /// <summary>
        /// 点击报表菜单
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void PrintModel_OnItemClick(object sender, ItemClickEventArgs e)
        {
            // The ribbon lookup activates or creates the report view and calls its InitailData
            // with null; the generic call then returns the open instance in Manager1, or creates
            // one there if none is open.
            SetControlData(typeof(ReportControl),null,true);
            InsertUserControl<ReportControl>(null, Manager1.Name);
        }

        /// <summary>
        /// 点击下载按钮触发的事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void barBtWebImport_ItemClick(object sender, ItemClickEventArgs e)
        {
            SetControlData(typeof(DownLoadControl),null,true);
            InsertUserControl<DownLoadControl>(null, Manager1.Name);
        }

        /// <summary>
        /// 导入数据
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void barBtImport_ItemClick(object sender, ItemClickEventArgs e)
        {
            // Several files can be picked at once; .mcs files are read as board data and .bak or
            // .xml files as cabinet data by InitialFiles.
            OpenFileDialog openFileDialog = new OpenFileDialog() { Multiselect = true,Filter = "(TELNENOR File)|*.mcs;*.bak;*.xml" };
            bool? result = openFileDialog.ShowDialog();
            if (result == true)
            {
                InitialFiles(openFileDialog.FileNames);
            }
        }

        /// <summary>
        /// 初始化读取文件
        /// </summary>
        /// <param name="fileNames"></param>
        public void InitialFiles(string[] fileNames)
        {
            // All selected files are parsed before any SQL is built, so cabinets from one file can
            // supply the panel lookups for board data from another.
            List<BoardInfo> boardInfos = new List<BoardInfo>();
            List<TELNERIX.MCS.Entity.XML.Cabinet> cabinets = new List<TELNERIX.MCS.Entity.XML.Cabinet>();
            List<tables> tableList = new List<tables>();
            List<BaseLine> baseLineList = new List<BaseLine>();
            for (int i = 0; i < fileNames.Length; i++)
            {
                var pathName = fileNames[i];
                string suffix = Path.GetExtension(pathName);
                // The extension is compared case-insensitively; every non-.mcs file, including
                // dropped files of any type, is parsed three times under the "Root" element into
                // cabinets, tables and base lines.
                if (".mcs" == suffix.ToLower())
                {
                    boardInfos.AddRange(CommonUtil.XmlToObject<List<BoardInfo>>(pathName, "Nesting"));
                }
                else
                {
                    cabinets.AddRange(CommonUtil.XmlToObject<List<TELNERIX.MCS.Entity.XML.Cabinet>>(pathName, "Root"));
                    tableList.AddRange(XmlExtension.XmlToObject<List<tables>>(pathName, "Root"));
                    baseLineList.AddRange(XmlExtension.XmlToObject<List<BaseLine>>(pathName, "Root"));
                }
            }

            // Collects every insert statement for all files; nothing is run until the whole list
            // is built.
            ArrayList sql = new ArrayList();
            if (cabinets.Count() > 0)
            {
                // Cabinets are grouped by OrderNo so each order gets one order row built from its
                // first cabinet and one shared order id.
                var cabinetOrders = cabinets.GroupBy(c => c.OrderNo);
                foreach (var order in cabinetOrders)
                {
                    var cabinetlist = order.ToList();
                    // Every row gets a new 32-character hexadecimal GUID in the "N" format, so
                    // importing the same file twice produces different ids.
                    string orderId = Guid.NewGuid().ToString("N");
                    if (cabinetlist.Count > 0)
                    {
                        ViewModel.DownLoadModel.SaleOrderModel saleOrderModel = SQLCommandText.SetOrderModel(cabinetlist[0]);
                        sql.AddRange(SQLCommandText.CreateOrderSql(saleOrderModel, orderId));
                    }
                    foreach (var cabinet in cabinetlist)
                    {
                        string parentId = Guid.NewGuid().ToString("N");
                        sql.AddRange(SQLCommandText.CreateCabinetSql(cabinet, parentId));
                        foreach (var metal in cabinet.Metals)
                        {
                            string metalID = Guid.NewGuid().ToString("N");
                            sql.AddRange(SQLCommandText.CreateMetalSql(metal, cabinet, metalID, "0", "Metal"));
                        }

                        foreach (var hardware in cabinet.Hardwares)
                        {
                            string hardwareID = Guid.NewGuid().ToString("N");
                            // Hardware is copied into a MetalEntity through a JSON round trip so
                            // the metal SQL builder can take it with the "Hardware" kind.
                            MetalEntity hardwareNew = hardware.CloneByJson<MetalEntity>();
                            sql.AddRange(SQLCommandText.CreateMetalSql(hardwareNew, cabinet, hardwareID, "0", "Hardware"));
                            foreach (var hardwares in hardware.Hardwares)
                            {
                                string hardwaresID = Guid.NewGuid().ToString("N");
                                MetalEntity hardwaresNew = hardwares.CloneByJson<MetalEntity>();
                                // Nested hardware rows get the copied parent's Id as their parent
                                // value, while top-level metal and hardware rows get "0".
                                sql.AddRange(SQLCommandText.CreateMetalSql(hardwaresNew, cabinet, hardwaresID, hardwareNew.Id, "Hardware"));
                            }
                        }

                        foreach (var panel in cabinet.Panels)
                        {
                            string panelId = Guid.NewGuid().ToString("N");

                            var subPlates = new List<PanelEntity>();
                            // GetSubPanel fills subPlates; when it reports sub panels, the parent
                            // is flagged with IsSubBoard = 1 before its own row is built, so that
                            // row carries the flag.
                            var haveSubPlates = SQLCommandText.GetSubPanel(subPlates, panel);
                            if (haveSubPlates)
                            {
                                panel.IsSubBoard = 1;
                                foreach (var subPlate in subPlates)
                                {
                                    var subId = Guid.NewGuid().ToString("N");
                                    // Sub panel rows are added ahead of their parent panel's row.
                                    sql.AddRange(SQLCommandText.CreatePanelSql(subPlate, cabinet, subId));
                                }
                            }
                            sql.AddRange(SQLCommandText.CreatePanelSql(panel, cabinet, panelId));
                            // Handles are optional; a panel with a null HandleEntityList adds no
                            // handle rows.
                            if (panel.HandleEntityList != null)
                            {
                                foreach (var handleEntity in panel.HandleEntityList)
                                {
                                    string handleId = Guid.NewGuid().ToString("N");
                                    sql.AddRange(SQLCommandText.CreateHandleSql(handleEntity, panel, cabinet, handleId));
                                }
                            }
                        }

                        //CADining数据信息
                        foreach (var part in cabinet.PartEntitys)
                        {
                            string partId = Guid.NewGuid().ToString("N");
                            string parentID = "";
                            // Top-level parts get level 0 and an empty parent; each child part
                            // gets level 1 and its parent's ID, giving a two-level tree.
                            part.SubLevel = 0;
                            sql.AddRange(SQLCommandText.CreatePartSql(cabinet, part, partId, parentID));
                            foreach (var childPart in part.PartChildEntitys)
                            {
                                partId = Guid.NewGuid().ToString("N");
                                parentID = part.ID;
                                childPart.SubLevel = 1;
                                sql.AddRange(SQLCommandText.CreatePartSql(cabinet, childPart, partId, parentID));
                            }

                        }
                    }
                }
            }

            //板材数据
            if (boardInfos.Count > 0)
            {
                foreach (var boardInfo in boardInfos)
                {
                    // Each board row receives the total number of boards read from all .mcs files.
                    int count = boardInfos.Count;
                    string boardId = Guid.NewGuid().ToString("N");
                    sql.AddRange(SQLCommandText.CreateBoardInfoSql(boardInfo, boardId, count));
                    foreach (var po in boardInfo.PanelList)
                    {
                        string poid = Guid.NewGuid().ToString("N");
                        // A panel offset row is written only when the panel ID is found in a
                        // cabinet from the same import, so .mcs files imported without cabinet
                        // files give board rows but no offset rows.
                        Entity.XML.Cabinet cabinet = SQLCommandText.GetCabinetByPanelID(cabinets, po.PanelID);
                        if (cabinet != null)
                            sql.AddRange(SQLCommandText.CreatePanelOffsetSql(po, cabinet, poid, boardId));
                    }
                }
            }

            //CadTable数据
            if (tableList.Count > 0)
            {
                // Tables are written only where the table, its TableBoard and its inner Table are
                // all present.
                tableList.ForEach(t => {
                    if (t.table != null)
                    {
                        t.table.ForEach(tb => {
                            
                            if (tb.TableBoard != null)
                            {
                                if (tb.TableBoard.Table != null)
                                {
                                    string tId = Guid.NewGuid().ToString("N");
                                    sql.AddRange(SQLCommandText.CreateTablesSql(tb.TableBoard.Table, tId));
                                }
                            }
                        });
                    }
                });
            }

            //CADLine数据

            if (baseLineList.Count > 0)
            {
                foreach (var baseLine in baseLineList)
                {
                    foreach (var lines in baseLine.LinesEntitys)
                    {
                        string linesID = Guid.NewGuid().ToString("N");
                        // Each line entity of every base line becomes its own row.
                        sql.AddRange(SQLCommandText.CreatebaseLineSql(lines, linesID));
                    }
                }
            }
            // An empty statement list is reported as a failed import and the detail view is not
            // opened.
            if (sql.Count > 0)
            {
                try
                {
                    // The statements from DelAllData are placed ahead of the new inserts so they
                    // run first in the same ExecuteSqlTran call.
                    ArrayList delAllDatasql = new ArrayList();
                    delAllDatasql.AddRange(SQLCommandText.DelAllData());
                    delAllDatasql.AddRange(sql);
                    SQLiteHelper.ExecuteSqlTran(delAllDatasql);
                }
                catch (Exception ex)
                {
                    // Any exception from executing the statements shows its message and stops
                    // before the detail view opens.
                    MessageDxUtil.ShowError("数据导入失败! 数据导入过程发生异常！异常信息："+ex.Message);
                    return;
                }
            }
            else
            {
                MessageDxUtil.ShowWarning("数据导入失败! 导入文件数据或已存在，不能重复导入！");
                return;
            }

            // After a successful import the detail view is activated or created, and its
            // InitailData is called.
            SetControlData(typeof(ImportDataDetailControl), null, true);
            InsertUserControl<ImportDataDetailControl>(null, Manager1.Name);
        }
        
        /// <summary>
        /// 报表设置
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void barBtReportSet_ItemClick(object sender, ItemClickEventArgs e)
        {
            // Opens or activates the report settings view through the same ribbon lookup and then
            // through Manager1.
            SetControlData(typeof(ReportSettingControl),null,true);
            InsertUserControl<ReportSettingControl>(null, Manager1.Name);
        }

        private void barBtView_ItemClick(object sender, ItemClickEventArgs e)
        {
            // Shows the imported data without importing anything new.
            SetControlData(typeof(ImportDataDetailControl),null,true);
            InsertUserControl<ImportDataDetailControl>(null, Manager1.Name);
        }
        
        /// <summary>
        /// 使用帮助
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void barBtHelp_ItemClick(object sender, ItemClickEventArgs e)
        {
            // The manual is looked up next to the executable and opened with the system's default
            // handler; when the file is missing nothing happens.
            string helpPath = AppDomain.CurrentDomain.BaseDirectory + @"报表配置使用手册.pdf";
            if (File.Exists(helpPath))
                System.Diagnostics.Process.Start(helpPath);
        }

        private void barBtAiMesImport_ItemClick(object sender, ItemClickEventArgs e)
        {
            // Opens or activates the AiMes download view the same way as the other ribbon buttons.
            SetControlData(typeof(AiMesDownLoadControl),null,true);
            InsertUserControl<AiMesDownLoadControl>(null, Manager1.Name);
        }
        public static IBaseControl SetControlData(string location, object[] args,bool isClick = false)
        {
            // The location must hold page caption, group caption and button content separated by
            // dots, for example "Home.Data.Import".
            string[] locations = location.Split('.');
            if (MainWindowForm.MainPageCategory != null)
            {
                List<RibbonPage> pages = MainWindowForm.MainPageCategory.ActualPages.ToList();
                foreach (var page in pages)
                {
                    
                    // ActualPages is read from the category on the static window, so this fails if
                    // no MainWindow has been constructed.
                    if (page.Caption.ToString().Equals(locations[0]))
                    {
                        foreach (var ribbonPageGroup in page.Groups)
                        {
                            if (ribbonPageGroup.Caption == locations[1])
                            {
                                foreach (var barBtItem in ribbonPageGroup.Items)
                                {
                                    if (barBtItem is BarButtonItem btItem && btItem.Content.ToString() == locations[2])
                                    {
                                        // The matching button is handed to the sender-based
                                        // InsertUserControl, which activates or creates the view;
                                        // a non-IBaseControl result becomes null.
                                        return InsertUserControl(btItem, isClick, args) as IBaseControl;
                                    }
                                        
                                }
                                // Only the first group with the matching caption is searched, and
                                // only the first page with the matching caption; no match returns
                                // null.
                                break;
                            }
                        }
                        break;
                    }

                }
            }
            return null;
        }
        public static IBaseControl SetControlData(Type type, object[] args, bool isClick = false)
        {
            // Only classes whose direct base type is IBaseControl are accepted; other types,
            // including deeper subclasses, return null.
            if (type.BaseType == typeof(IBaseControl))
            {
                // The type must carry UserControlAttribute, because its Location is read without a
                // null check.
                UserControlAttribute attribute = type.GetCustomAttribute(typeof(UserControlAttribute)) as UserControlAttribute;
                string location = attribute.Location;
                return SetControlData(location, args, isClick);
            }

            return null;
        }
        public static void CloseUserControl(Type type, bool isClick = false)
        {
            // Uses the same direct-base-type rule as SetControlData.
            if (type.BaseType == typeof(IBaseControl))
            {
                UserControlAttribute attribute = type.GetCustomAttribute(typeof(UserControlAttribute)) as UserControlAttribute;
                string location = attribute.Location;

                foreach (var dockLayoutManager in DockLayoutManagers)
                {
                    BaseLayoutItem item = null;
                    foreach (var layoutItem in dockLayoutManager.GetItems())
                    {
                        // The first open LayoutPanel or DocumentPanel whose content is exactly
                        // this type is chosen in each manager, so one panel per manager can be
                        // closed.
                        if (layoutItem is LayoutPanel lp && lp.Content.GetType() == type && !lp.IsClosed)
                        {
                            item = layoutItem;
                            break;
                        }
                        else if(layoutItem is DocumentPanel dp && dp.Content.GetType() == type && !dp.IsClosed)
                        {
                            item = layoutItem;
                            break;
                        }
                    }

                    if (item != null)
                    {
                        //选中模式点击或是存在控件进行隐藏关闭
                        if (isClick)
                        {
                            // Closing happens only when isClick is true; with false the call
                            // changes nothing.
                            item.IsActive = false;
                            item.Closed = true;
                        }
                    }
                }
            }
        }
        /// <summary>
        /// 寻找插入类型的控件并激活到当前,泛型版本
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="parameters"></param>
        /// <param name="docklayoutmanager">插入的容器</param>
        /// <returns></returns>
        public static T InsertUserControl<T>(object[] parameters,string docklayoutmanager)
        {
            // Types without UserControlAttribute return default(T) without touching any layout.
            Type type = typeof(T);
            UserControlAttribute attribute = type.GetCustomAttribute(typeof(UserControlAttribute)) as UserControlAttribute;
            if (attribute != null)
            {
                // FindLast picks the last recorded manager with this exact name.
                var dockLayoutManager = DockLayoutManagers.FindLast(z => z.Name == docklayoutmanager);
                object activeObj = null;
                if (dockLayoutManager != null)
                {

                    BaseLayoutItem item = null;
                    // An open panel already holding this exact type is reused, so repeated clicks
                    // activate one view instead of stacking copies.
                    foreach (var layoutItem in dockLayoutManager.GetItems())
                    {
                        if (layoutItem is LayoutPanel lp && lp.Content.GetType() == type && !lp.IsClosed)
                        {
                            activeObj = lp.Content;
                            item = layoutItem;
                            break;
                        }
                        else if (layoutItem is DocumentPanel dp && dp.Content.GetType() == type && !dp.IsClosed)
                        {
                            activeObj = dp.Content;
                            item = layoutItem;
                            break;
                        }
                    }

                    if (item != null)
                    {
                        item.IsActive = true;
                    }
                    else
                    {
                        // New views go into the first DocumentGroup of the manager; without one
                        // nothing is created and the result is null.
                        var documentGroup = dockLayoutManager.GetItems().FirstOrDefault(
                                z => z.GetType() == typeof(DocumentGroup)) as DocumentGroup;
                        if (documentGroup != null)
                        {
                            var dockItem = new DocumentPanel()
                            {
                                AllowDock = false,
                                AllowFloat = false,
                                AllowClose = attribute.AllowClose,
                                Caption = attribute.Name
                            };
                            var assemble = Assembly.GetExecutingAssembly();
                            // The type is created from the executing assembly by full name,
                            // ignoring case; parameters, when given, select the constructor.
                            activeObj = parameters == null ? assemble.CreateInstance(type.FullName, true) : assemble.CreateInstance(
                                type.FullName, true,
                                BindingFlags.Default, null, parameters, null, null);
                            dockItem.Content = activeObj;
                            documentGroup.Add(dockItem);
                            dockItem.IsActive = true;
                        }
                    }
                }

                // For a reference type this returns null when the manager was not found or no
                // panel could be created.
                return (T)activeObj;
            }

            return default(T);
        }
        
        /// <summary>
        /// 寻找插入类型的控件并激活到当前,非泛型
        /// </summary>
        /// <param name="docklayoutmanager"></param>
        /// <param name="type"></param>
        /// <param name="parameters"></param>
        /// <returns></returns>
        private static object InsertUserControl(string docklayoutmanager, Type type, object[] parameters = null)
        {
            // Unlike the generic version, this always creates a new panel and never reuses an open
            // one; the sender-based overload calls it only after finding no open panel.
            UserControlAttribute attribute = type.GetCustomAttribute(typeof(UserControlAttribute)) as UserControlAttribute;
            if (attribute != null)
            {
                var dockLayoutManager = DockLayoutManagers.FindLast(z => z.Name == docklayoutmanager);
                if (dockLayoutManager != null)
                {
                    object activeObj = null;
                    // With no DocumentGroup in the manager, nothing is created and null is
                    // returned.
                    var documentGroup = dockLayoutManager.GetItems().FirstOrDefault(z => z.GetType() == typeof(DocumentGroup)) as DocumentGroup;
                    if (documentGroup != null)
                    {
                        DocumentPanel dockItem = new DocumentPanel() { AllowDock = false, AllowFloat = false, AllowClose = attribute.AllowClose, Caption = attribute.Name };
                        var assemble = Assembly.GetExecutingAssembly();

                        if (type != null)
                        {
                            activeObj = parameters != null ? assemble.CreateInstance(type.FullName, true,
                                        BindingFlags.Default, null, parameters, null, null) : assemble.CreateInstance(type.FullName, true);
                            dockItem.Content = activeObj;
                            documentGroup.Add(dockItem);
                            dockItem.IsActive = true;
                        }
                    }

                    // Holds the new content, or null when the type was null.
                    return activeObj;
                }
            }

            return null;
        }

        /// <summary>
        /// 寻找并插入对应的类型,uc模式
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="isClick"></param>
        /// <param name="parameters"></param>
        /// <returns></returns>
        public static object InsertUserControl(object sender, bool isClick = true, object[] parameters = null)
        {
            // Builds the location key from the button upwards: a button "Import" in group "Data"
            // on page "Home" gives "Home.Data.Import". A button outside a group gives ".Import",
            // and a sender that is not a BarButtonItem gives an empty key and a null result.
            string s = "";
            RibbonPage page = null;
            if (sender is BarButtonItem barButtonItem)
            {
                s = "." + barButtonItem.Content;
                if (barButtonItem.Parent is RibbonPageGroup ribbonPageGroup)
                {
                    s = "." + ribbonPageGroup.Caption + s;

                    page = ribbonPageGroup.Parent as RibbonPage;
                    if (page != null)
                    {
                        s = page.Caption + s;
                    }
                }
            }

            if (!string.IsNullOrEmpty(s))
            {
                // Scans every type in the assembly loaded by this name for a direct IBaseControl
                // subclass whose Location equals the key.
                var assemble = Assembly.Load("TELNERIX.MCS.UI");
                Type[] types = assemble.GetTypes();

                foreach (var type in types)
                {
                    if (type.BaseType == typeof(IBaseControl))
                    {
                        var attribute = type.GetCustomAttribute(typeof(UserControlAttribute)) as UserControlAttribute;

                        if (attribute != null)
                        {
                            //找到当前节点
                            if (s == attribute.Location)
                            {
                                // Each manager is searched in order for an open panel whose
                                // content is exactly the matched type; the first one found is
                                // returned.
                                foreach (var dockLayoutManager in DockLayoutManagers)
                                {
                                    BaseLayoutItem item = null;
                                    foreach (var layoutItem in dockLayoutManager.GetItems())
                                    {
                                        if (layoutItem is LayoutPanel lp && lp.Content.GetType() == type && !lp.IsClosed)
                                        {
                                            item = layoutItem;
                                            break;
                                        }
                                        else if (layoutItem is DocumentPanel dp && dp.Content.GetType() == type && !dp.IsClosed)
                                        {
                                            item = layoutItem;
                                            break;
                                        }
                                    }

                                    if (item != null)
                                    {
                                        // With isClick the page is selected and the manager and
                                        // panel are shown and activated; without it the open
                                        // instance is only returned.
                                        if (isClick)
                                        {
                                            if (page != null)
                                            {
                                                page.IsSelected = true;
                                            }

                                            dockLayoutManager.Visibility = Visibility.Visible;
                                            item.Visibility = Visibility.Visible;
                                            item.IsActive = true;
                                        }
                                        object obj = null;
                                        if (item is LayoutPanel layoutPanel)
                                            obj = layoutPanel.Content;
                                        if (item is DocumentPanel documentPanel)
                                            obj = documentPanel.Content;
                                        // InitailData runs on an existing view only for clicks, so
                                        // lookups with isClick false leave its data alone.
                                        if (isClick)
                                        {
                                            var control = obj as IBaseControl;
                                            control?.InitailData(parameters);
                                        }
                                        return obj;
                                    }
                                }

                                //检测节点完成当前所有窗口都是关闭状态
                                if (isClick)
                                {
                                    // No open panel was found: the view is created in the manager
                                    // whose name digits match the page's digits, the page is
                                    // selected, and InitailData receives the parameters. Without a
                                    // page or isClick nothing is created.
                                    if (page != null)
                                    {
                                        string pageName = page.Name;
                                        pageName = Regex.Replace(pageName, @"[^0-9]+", "");

                                        foreach (var control in DockLayoutManagers)
                                        {
                                            string conName = control.Name;
                                            conName = Regex.Replace(conName, @"[^0-9]+", "");
                                            if (pageName.Equals(conName))
                                            {
                                                control.Visibility = Visibility.Visible;
                                                page.IsSelected = true;
                                                // The private overload always adds a new
                                                // DocumentPanel to this manager's first
                                                // DocumentGroup.
                                                var obj = MainWindow.InsertUserControl(control.Name, type);
                                                var baseControl = obj as IBaseControl;
                                                baseControl?.InitailData(parameters);

                                                return obj;
                                            }
                                        }
                                        
                                    }
                                }

                            }
                        }
                    }
                }
            }

            // Reached when the key is empty, no type matches, or no view was found or created.
            return null;
        }
    }
}
