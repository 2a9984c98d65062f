/*
 * Lists sales orders found in downloaded XML files under a temp folder and imports the ticked ones
 * into the local SQLite database. Loading scans each subdirectory and keeps one SaleOrderModel per
 * order number, built from the first cabinet of an XML file. The view model's SaleOrders
 * collection backs the list and the select-all box. Import walks each ticked order's folder again
 * and turns the order, its cabinets, metals, hardware, panels, handles, parts, table boards and
 * base lines into SQL statements. It runs those statements in one call, then opens the
 * imported-data view.
 */
using DevExpress.Mvvm.Native;
using DevExpress.Xpf.Bars;
using DevExpress.Xpf.CodeView;
using DevExpress.Xpf.Grid;
using TELNERIX.MCS.Common.Utils;
using TELNERIX.MCS.Common.Utils.Extension;
using TELNERIX.MCS.Entity.XML;
using TELNERIX.MCS.UI.Common;
using TELNERIX.MCS.UI.UIArea.UIWindow;
using TELNERIX.MCS.UI.UIEntity;
using TELNERIX.MCS.UI.ViewModels.ViewModel.DownLoadModel;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;

namespace TELNERIX.MCS.UI.UIArea.UIView
{
    /// <summary>
    /// DownLoadControl.xaml 的交互逻辑
    /// </summary>
    [UserControl("加载云端下载文件", "数据中心.数据.下载数据", true)]
    public partial class DownLoadControl : IBaseControl
    {
        private readonly DownLoadModel _downLoadModel;
        /// <summary>
        /// 下载文件夹路径
        /// </summary>
        private string _folderPath = System.AppDomain.CurrentDomain.BaseDirectory + @"temp";

        public DownLoadControl()
        {
            InitializeComponent();
            // InitializeComponent must leave a DownLoadModel as DataContext, because any other
            // type makes this cast throw.
            _downLoadModel = (DownLoadModel)this.DataContext;
            if (!string.IsNullOrWhiteSpace(_folderPath))
            {
                // Every occurrence of ReportTool is removed, case-sensitively. A base directory of
                // C:\App\ReportTool\ therefore resolves to the temp folder of C:\App instead of
                // its own.
                _folderPath = _folderPath.Replace(@"ReportTool", "");
            }
            // The order list is filled once at construction, and downLoadBtn reloads it later.
            Loading();
        }

        public override void InitailData(object[] objs)
        {
        }
        /// <summary>
        /// 全选
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void chkSelectAll_Checked(object sender, RoutedEventArgs e)
        {
            // This works on the whole SaleOrders collection, so it also ticks orders the grid is
            // not currently showing.
            _downLoadModel.SaleOrders.ForEach(z => z.is_select = true);
            _downLoadModel.IsCheckAll = true;
        }
        /// <summary>
        /// 取消全选
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void chkSelectAll_Unchecked(object sender, RoutedEventArgs e)
        {
            _downLoadModel.SaleOrders.ForEach(z => z.is_select = false);
            _downLoadModel.IsCheckAll = false;
        }

        private void ListControl_EndSorting(object sender, RoutedEventArgs e)
        {
            // When no row is selected after sorting, the current row is cleared so that no row
            // stays current after the reorder.
            if (ListControl.SelectedItem == null) ListControl.CurrentItem = null;
        }

        private void downImportBtn_ItemClick(object sender, ItemClickEventArgs e)
        {
            try
            {
                //检查下载文件夹是否存在
                if (System.IO.Directory.Exists(_folderPath))
                {
                    // Only ticked orders are imported; when none are ticked, the user is asked to
                    // select data.
                    var saleOrderModel = _downLoadModel.SaleOrders.Where(s => s.is_select).ToList();
                    if (saleOrderModel.Count() > 0)
                    {
                        ArrayList sqlArray = new ArrayList();
                        foreach (var item in saleOrderModel)
                        {
                            var no = item.OrderNo;
                            // An order with an empty number produces no statements and no folder
                            // lookup.
                            if (no != "")
                            {
                                // Every inserted row gets a fresh GUID in the 32-hex-digit N
                                // format, so importing the same files again produces new ids.
                                var orderDbId = Guid.NewGuid().ToString("N");
                                sqlArray.AddRange(SQLCommandText.CreateOrderSql(item, orderDbId));
                                var newpath = string.Format("{0}\\{1}", _folderPath, no);
                                // Files are read from temp\<OrderNo>, so each folder must be named
                                // after its order number. A missing folder makes GetFiles throw,
                                // and the outer catch then shows the generic failure.
                                var files = Directory.GetFiles(newpath, "*.xml", SearchOption.AllDirectories);
                                foreach (var xmlPath in files)
                                {
                                    // Each file is parsed three times against the same Root
                                    // element, once per entity type, so one file can contribute
                                    // cabinets, table boards and base lines.
                                    var list = xmlPath.XmlToObject<List<Cabinet>>("Root");
                                    var tableList = xmlPath.XmlToObject<List<tables>>("Root");//台面数据
                                    var baseLine = xmlPath.XmlToObject<List<BaseLine>>("Root");//产线数据
                                    if (list.Count() > 0)
                                    {
                                        foreach (var cabinet in list)
                                        {
                                            var cabinetId = Guid.NewGuid().ToString("N");
                                            //柜体数据保存 
                                            sqlArray.AddRange(SQLCommandText.CreateCabinetSql(cabinet, cabinetId));
                                            //柜体的金属碗数据保存
                                            foreach (var metal in cabinet.Metals)
                                            {
                                                var metalDbid = Guid.NewGuid().ToString("N");
                                                sqlArray.AddRange(SQLCommandText.CreateMetalSql(metal, cabinet, metalDbid, "0", "Metal"));
                                            }
                                            //柜体的五金数据保存
                                            foreach (var hardware in cabinet.Hardwares)
                                            {
                                                var hardwareDbid = Guid.NewGuid().ToString("N");
                                                // Hardware is converted to MetalEntity through a
                                                // JSON round trip so that it goes through the same
                                                // CreateMetalSql as metal bowls. It is tagged
                                                // Hardware instead of Metal and gets the parent
                                                // value "0".
                                                var metalEntity = hardware.CloneByJson<MetalEntity>();
                                                sqlArray.AddRange(SQLCommandText.CreateMetalSql(metalEntity, cabinet, hardwareDbid, "0", "Hardware"));
                                                foreach (var hardwareChild in hardware.Hardwares)
                                                {
                                                    var hardwareChildDbid = Guid.NewGuid().ToString("N");
                                                    var metalEntity2 = hardwareChild.CloneByJson<MetalEntity>();
                                                    // Nested hardware receives the cloned parent's Id as
                                                    // its parent value, and only one level of nesting is
                                                    // visited.
                                                    sqlArray.AddRange(SQLCommandText.CreateMetalSql(metalEntity2, cabinet, hardwareChildDbid, metalEntity.Id, "Hardware"));
                                                }
                                            }
                                            //柜体的板件数据保存
                                            foreach (var panel in cabinet.Panels)
                                            {
                                                var panelId = Guid.NewGuid().ToString("N");
                                                sqlArray.AddRange(SQLCommandText.CreatePanelSql(panel, cabinet, panelId));
                                                if (panel.HandleEntityList != null)
                                                    foreach (var handleEntity in panel.HandleEntityList)
                                                    {
                                                        var handleId = Guid.NewGuid().ToString("N");
                                                        sqlArray.AddRange(SQLCommandText.CreateHandleSql(handleEntity, panel, cabinet, handleId));
                                                    }
                                            }

                                            //柜体的包件数据保存
                                            foreach (var part in cabinet.PartEntitys)
                                            {
                                                var partId = Guid.NewGuid().ToString("N");
                                                string partpId = "";
                                                // Top-level parts get SubLevel 0 and an empty
                                                // parent, while their children get SubLevel 1 and
                                                // the parent's ID. SubLevel is written onto the
                                                // parsed objects before they are passed in.
                                                part.SubLevel = 0;
                                                sqlArray.AddRange(SQLCommandText.CreatePartSql(cabinet, part, partId, partpId));
                                                foreach (var pc in part.PartChildEntitys)
                                                {
                                                    partId = Guid.NewGuid().ToString("N");
                                                    partpId = part.ID;
                                                    pc.SubLevel = 1;
                                                    sqlArray.AddRange(SQLCommandText.CreatePartSql(cabinet, pc, partId, partpId));
                                                }
                                            }
                                        }
                                    }
                                    // A table-board statement is generated only when every level,
                                    // the table list, TableBoard and its Table, is present; a
                                    // missing level is skipped.
                                    if (tableList.Count > 0)
                                    {
                                        tableList.ForEach(t =>
                                        {
                                            if (t.table != null)
                                            {
                                                t.table.ForEach(tb =>
                                                {
                                                    if (tb.TableBoard != null)
                                                    {
                                                        //循环子节点
                                                        if (tb.TableBoard.Table != null)
                                                        {
                                                            var tableId = Guid.NewGuid().ToString("N");
                                                            sqlArray.AddRange(SQLCommandText.CreateTablesSql(tb.TableBoard.Table, tableId));
                                                        }
                                                    }
                                                });
                                            }
                                        });
                                    }
                                    if (baseLine.Count > 0)
                                    {
                                        foreach (var line in baseLine)
                                        {
                                            foreach (var lineEntity in line.LinesEntitys)
                                            {
                                                var lineId = Guid.NewGuid().ToString("N");
                                                sqlArray.AddRange(SQLCommandText.CreatebaseLineSql(lineEntity, lineId));
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        //判断sql是否有数据
                        if (sqlArray.Count > 0)
                        {
                            // The statements of all ticked orders go to ExecuteSqlTran in one
                            // call. An exception there shows its message and returns before the
                            // success message.
                            try
                            {
                                //执行sql
                                SQLiteHelper.ExecuteSqlTran(sqlArray);
                            }
                            catch (Exception ex)
                            {
                                MessageDxUtil.ShowError("数据导入失败! 数据导入过程发生异常！异常信息：" + ex.Message);
                                return;
                            }
                        }
                        else
                        {
                            // This branch is reached when nothing was generated, for example when
                            // every ticked order has an empty number.
                            MessageDxUtil.ShowWarning("数据导入失败! 导入文件数据或已存在，不能重复导入！");
                            return;
                        }
                    }
                    else
                    {
                        MessageDxUtil.ShowWarning("请选择导入数据！");
                        return;
                    }
                }
                else
                {
                    MessageDxUtil.ShowWarning("数据导入失败! 下载文件夹不存在：" + _folderPath);
                    return;
                }
                // Execution reaches this point only after ExecuteSqlTran returned without
                // throwing.
                MessageDxUtil.ShowTips("数据导入成功！");
                //打开列表界面
                MainWindow.SetControlData(typeof(ImportDataDetailControl), null, true);
                MainWindow.InsertUserControl<ImportDataDetailControl>(null, "Manager1");
            }
            catch (Exception)
            {
                // Any other exception, whether from XML parsing, a missing order folder or opening
                // the detail view, ends in this message without details.
                MessageDxUtil.ShowError("数据导入失败！");
            }
        }
        public string GetUTF8(string unicodeString)
        {
            // Encoding to UTF-8 and decoding back returns the same text for a well-formed string.
            // Unpaired surrogates come back as U+FFFD, and a null argument makes GetBytes throw.
            UTF8Encoding utf8 = new UTF8Encoding();
            Byte[] encodedBytes = utf8.GetBytes(unicodeString);
            String decodedString = utf8.GetString(encodedBytes);
            return decodedString;
        }
        /// <summary>
        /// 加载数据
        /// </summary>
        public void Loading()
        {
            var orderCount = 0;
            // When the temp folder is missing, the current list is left as it is and zero orders
            // are reported.
            if (System.IO.Directory.Exists(_folderPath))
            {
                List<SaleOrderModel> saleOrderModels = new List<SaleOrderModel>();
                List<string> dirs = new List<string>(System.IO.Directory.EnumerateDirectories(_folderPath));
                foreach (string str in dirs)
                {
                    // XML files are searched in all nested folders of each order directory, so
                    // files lying directly in temp are not read.
                    var files = Directory.GetFiles(str, "*.xml", SearchOption.AllDirectories);
                    foreach (var xmlPath in files)
                    {
                        var list = xmlPath.XmlToObject<List<Cabinet>>("Root");
                        if (list.Count() > 0)
                        {
                            SaleOrderModel model = new SaleOrderModel();
                            var c1 = list[0];
                            // The order's fields are whatever same-named properties the first
                            // cabinet of the file carries, copied through JSON.
                            model = c1.CloneByJson<SaleOrderModel>();
                            // Duplicates are removed by OrderNo across all folders, and the first
                            // file found for a number wins.
                            if (!saleOrderModels.Exists(o => o.OrderNo == model.OrderNo))
                                saleOrderModels.Add(model);
                        }
                    }
                }
                orderCount = saleOrderModels.Count;
                _downLoadModel.SaleOrders.Clear();
                // The collection is cleared and refilled with the newest OrderDate first.
                _downLoadModel.SaleOrders.AddRange(saleOrderModels.OrderByDescending(t => t.OrderDate));
            }

            // The status bar shows the number of distinct orders found, which is 0 when the temp
            // folder is absent.
            MainWindow.MainWindowForm.lblTaskInfo.Content = "订单总数：" + orderCount;
        }

        private void downLoadBtn_ItemClick(object sender, ItemClickEventArgs e)
        {
            Loading();
        }
    }
}
