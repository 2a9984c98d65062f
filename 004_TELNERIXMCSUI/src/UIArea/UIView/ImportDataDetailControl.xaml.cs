/*
 * A WPF view that lists imported records from the local SQLite database, grouped either by batch
 * or by order. The list comes from LoadData, and the Batch and Order toolbar handlers choose the
 * grouping. The model's Title holds the chosen mode ("批次" or "订单"), and the selection and delete
 * handlers read it again to decide which column filters their SQL. When a row becomes current,
 * ListControl_CurrentItemChanged fills the cabinet, panel, metal, board, sliding, table and line
 * grids and writes a count summary to the main window's status label. The delete handlers run
 * their statements through SQLiteHelper.ExecuteSqlTran and then close and reinsert this control to
 * reload it.
 */
using DevExpress.Xpf.Bars;
using DevExpress.Xpf.Grid;
using System.Collections;
using System.Data;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using TELNERIX.MCS.UI.ViewModels.ViewModel.DownLoadModel;
using TELNERIX.MCS.UI.ViewModels.ViewModel.PanelDetailControlModel;
using TELNERIX.MCS.UI.UIEntity;
using TELNERIX.MCS.UI.Common;
using TELNERIX.MCS.UI.UIArea.UIWindow;
using TELNERIX.MCS.Common.Utils;
using TELNERIX.MCS.Common.Utils.Extension;
using DevExpress.Mvvm;
using System;
namespace TELNERIX.MCS.UI.UIArea.UIView
{
    /// <summary>
    /// 导入数据显示
    /// </summary>
    [UserControl("查看导入数据", "数据中心.数据.查看数据", true)]
    public partial class ImportDataDetailControl : IBaseControl
    {
        #region 属性字段
        /// <summary>
        /// 面板详细数据模型
        /// </summary>
        public ImportDataDetailModel _importDataDetailModel = new ImportDataDetailModel();
        #endregion

        #region 构造函数
        /// <summary>
        /// Creates the control and shows the batch grouping as its first view.
        /// </summary>
        public ImportDataDetailControl()
        {
            InitializeComponent();

            // DataContext is read after InitializeComponent, so the view model the bindings use
            // replaces the field's initial instance; a DataContext of another type makes this cast
            // throw.
            _importDataDetailModel = (ImportDataDetailModel)this.DataContext;
            _importDataDetailModel.IsBatchShow = true;
            _importDataDetailModel.IsOrderShow = false;

            // Title is not set here, so the handlers below behave as batch mode until Order is
            // clicked.
            this.LoadData();
        }
        #endregion
        #region 公共方法
        /// <summary>
        /// 初始化
        /// </summary>
        /// <param name="objs"></param>
        public override void InitailData(Object[] objs)
        {
            // Repeats the constructor's setup, including InitializeComponent and the reset to
            // batch grouping; objs is not read.
            InitializeComponent();

            _importDataDetailModel = (ImportDataDetailModel)this.DataContext;
            _importDataDetailModel.IsBatchShow = true;
            _importDataDetailModel.IsOrderShow = false;

            this.LoadData();
        }
        #endregion

        /// <summary>
        /// Doubles each single quote so a value can sit inside a quoted SQL literal, e.g. A'1
        /// becomes A''1; null is returned unchanged.
        /// </summary>
        private static string SqlValue(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// Counts the distinct values of the grouping column by running the same grouped query as
        /// LoadData and counting its rows. The column name is concatenated unquoted, and the
        /// callers in this file pass only "BatchNo" or "OrderNo".
        /// </summary>
        private int GetCount(string groupBy= "BatchNo") 
        {
            string strSQl = "Select * from OrderInfo Group by " + groupBy + " order by AddDate desc";
            DataTable dtOrder = SQLiteHelper.Query(strSQl).Tables[0];
            return dtOrder.Rows.Count;
        }

        /// <summary>
        /// Loads one OrderInfo row per distinct value of groupBy, newest AddDate first, into
        /// SaleOrderModels for ListControl.
        /// </summary>
        private void LoadData(string groupBy = "BatchNo")
        {
            string strSQl = "Select * from OrderInfo Group by " + groupBy + " order by AddDate desc";
            DataTable dtOrder = SQLiteHelper.Query(strSQl).Tables[0];
            // With zero rows the existing list is not touched, so whatever it held before stays on
            // screen.
            if (dtOrder.Rows.Count > 0)
            {
                if (_importDataDetailModel.SaleOrderModels == null)
                    _importDataDetailModel.SaleOrderModels = new System.Collections.Generic.List<SaleOrderModel>();
                else
                    _importDataDetailModel.SaleOrderModels.Clear();
                _importDataDetailModel.SaleOrderModels.AddRange(dtOrder.ToObject<SaleOrderModel>());
            }
            // The list is a plain List<T>, which raises no change notifications, so the grid has
            // to re-read it explicitly.
            ListControl.RefreshData();
        }

        /// <summary>
        /// Switches to batch mode. Title is the value the other handlers compare against "订单" to
        /// pick BatchNo or OrderNo filters.
        /// </summary>
        private void Batch_ItemClick(object sender, ItemClickEventArgs e)
        {
            _importDataDetailModel.Title = "批次";
            _importDataDetailModel.IsBatchShow = true;
            _importDataDetailModel.IsOrderShow = false;

            this.LoadData();
        }

        /// <summary>
        /// Switches to order mode and regroups the list by OrderNo.
        /// </summary>
        private void Order_ItemClick(object sender, ItemClickEventArgs e)
        {
            _importDataDetailModel.Title = "订单";
            _importDataDetailModel.IsBatchShow = false;
            _importDataDetailModel.IsOrderShow = true;
            this.LoadData("OrderNo");
        }

        /// <summary>
        /// After sorting with no selected row, the current row is cleared; a null new item is
        /// ignored by ListControl_CurrentItemChanged, so the detail grids keep their data.
        /// </summary>
        private void ListControl_EndSorting(object sender, RoutedEventArgs e)
        {
            if (ListControl.SelectedItem == null)
                ListControl.CurrentItem = null;
        }

        /// <summary>
        /// Runs one query per detail table, filtered by the current row's BatchNo, or by its
        /// OrderNo in order mode. Each result replaces the matching model list and the grid bound
        /// to it is refreshed. Unlike LoadData, every list is cleared even when its query returns
        /// nothing, so an empty result empties its grid.
        /// </summary>
        private void ListControl_CurrentItemChanged(object sender, CurrentItemChangedEventArgs e)
        {
            SaleOrderModel saleOrderModel = e.NewItem as SaleOrderModel;
            if (saleOrderModel != null)
            {
                // The filter starts with AND because each query has "Where 1=1". For batch B1 the
                // cabinet query becomes "Select * from Cabinet Where 1=1  AND BatchNo='B1' order
                // by AddDate desc".
                string strWhere = string.Format(" AND BatchNo='{0}'", SqlValue(saleOrderModel.BatchNo));
                
                if (_importDataDetailModel.Title =="订单")
                {
                    strWhere = string.Format(" AND OrderNo='{0}'", SqlValue(saleOrderModel.OrderNo));
                }
                //柜体信息
                string strSQlCab = string.Format("Select * from Cabinet Where 1=1 {0} order by AddDate desc", strWhere);
                DataTable dtAccountCab = SQLiteHelper.Query(strSQlCab).Tables[0];
                if (_importDataDetailModel.CabinetModels == null)
                    _importDataDetailModel.CabinetModels = new System.Collections.Generic.List<CabinetModel>();
                else
                    _importDataDetailModel.CabinetModels.Clear();
                if (dtAccountCab.Rows.Count > 0)
                {
                    _importDataDetailModel.CabinetModels.AddRange(dtAccountCab.ToObject<CabinetModel>());
                }

                CabinetGridControl.RefreshData();

                //板件信息
                string strPanelSQl = string.Format("Select * from Panel Where 1=1 {0} order by AddDate desc", strWhere);
                // Panel rows use the same filter as Cabinet.
                DataTable dtAccountPanel = SQLiteHelper.Query(strPanelSQl).Tables[0];
                if (_importDataDetailModel.PanelModels == null)
                    _importDataDetailModel.PanelModels = new System.Collections.Generic.List<PanelModel>();
                else
                    _importDataDetailModel.PanelModels.Clear();
                if (dtAccountPanel.Rows.Count > 0)
                {
                    _importDataDetailModel.PanelModels.AddRange(dtAccountPanel.ToObject<PanelModel>());
                }

                PanelGridControl.RefreshData();
                //五金
                string strMetalSQl = string.Format("Select * from Metal Where 1=1 {0} order by AddDate desc", strWhere);
                DataTable dtAccountMetal = SQLiteHelper.Query(strMetalSQl).Tables[0];
                if (_importDataDetailModel.MetalModels == null)
                    _importDataDetailModel.MetalModels = new System.Collections.Generic.List<MetalModel>();
                else
                    _importDataDetailModel.MetalModels.Clear();
                if (dtAccountMetal.Rows.Count > 0)
                {
                    _importDataDetailModel.MetalModels.AddRange(dtAccountMetal.ToObject<MetalModel>());
                }

                MetalGridControl.RefreshData();

                //大板
                string strwherePanel = string.Format(" AND p.BatchNo='{0}'", SqlValue(saleOrderModel.BatchNo));

                if (_importDataDetailModel.Title == "订单")
                {
                    strwherePanel = string.Format(" AND p.OrderNo='{0}'", SqlValue(saleOrderModel.OrderNo));
                }
                // Selects boards whose AutoID is referenced by any matching PanelOffset row.
                // Because the match goes through IN, a board referenced by several offsets appears
                // once.
                string strBoardSQL = string.Format(" Select b.* from BoardInfo b where b.AutoID in(select p.BoardID from PanelOffset p where 1=1 {0})", strwherePanel);
                DataTable dtAccountBoard = SQLiteHelper.Query(strBoardSQL).Tables[0];
                if (_importDataDetailModel.BoardInfoModels == null)
                    _importDataDetailModel.BoardInfoModels = new System.Collections.Generic.List<BoardInfoModel>();
                else
                    _importDataDetailModel.BoardInfoModels.Clear();
                if (dtAccountBoard.Rows.Count > 0)
                {
                    _importDataDetailModel.BoardInfoModels.AddRange(dtAccountBoard.ToObject<BoardInfoModel>());
                }

                BoardGridControl.RefreshData();

                //趟门
                string strSlidingSQl = string.Format(" Select * from Sliding Where 1=1 {0} order by AddDate desc", strWhere);
                // Sliding rows are shown in PartGridControl.
                DataTable dtAccountSliding = SQLiteHelper.Query(strSlidingSQl).Tables[0];
                if (_importDataDetailModel.SlidingModels == null)
                    _importDataDetailModel.SlidingModels = new System.Collections.Generic.List<SlidingModel>();
                else
                    _importDataDetailModel.SlidingModels.Clear();
                if (dtAccountSliding.Rows.Count > 0)
                {
                    _importDataDetailModel.SlidingModels.AddRange(dtAccountSliding.ToObject<SlidingModel>());
                }

                PartGridControl.RefreshData();

                //台面
                string strTableSQl = string.Format(" Select * from Tables Where 1=1 {0} order by AddDate desc", strWhere);
                DataTable dtAccountTable = SQLiteHelper.Query(strTableSQl).Tables[0];
                if (_importDataDetailModel.TableModels == null)
                    _importDataDetailModel.TableModels = new System.Collections.Generic.List<TableModel>();
                else
                    _importDataDetailModel.TableModels.Clear();
                if (dtAccountTable.Rows.Count > 0)
                {
                    _importDataDetailModel.TableModels.AddRange(dtAccountTable.ToObject<TableModel>());
                }

                TablesGridControl.RefreshData();

                //线条
                string strBaseLineSQl = string.Format(" Select * from baseLine Where 1=1 {0} order by AddDate desc", strWhere);
                DataTable dtAccountBaseLine = SQLiteHelper.Query(strBaseLineSQl).Tables[0];
                if (_importDataDetailModel.BaseLineModels == null)
                    _importDataDetailModel.BaseLineModels = new System.Collections.Generic.List<BaseLineModel>();
                else
                    _importDataDetailModel.BaseLineModels.Clear();
                if (dtAccountBaseLine.Rows.Count > 0)
                {
                    _importDataDetailModel.BaseLineModels.AddRange(dtAccountBaseLine.ToObject<BaseLineModel>());
                }

                BaseLineGridControl.RefreshData();

                // The two modes write different summaries. Order mode adds sliding, table and line
                // counts; batch mode stops at metal. Each GetCount call runs another full grouped
                // query over OrderInfo.
                if (_importDataDetailModel.Title == "订单")
                {
                    UI.UIArea.UIWindow.MainWindow.MainWindowForm.lblTaskInfo.Content = string.Format("批次总数：【{0}】  订单总数：【{1}】  选中订单：【{2}】   订单柜体总数：【{3}】   订单大板总数：【{4}】  订单板件总数：【{5}】  订单五金总数：【{6}】 订单趟门总数：【{7}】 订单台面总数：【{8}】  订单线条总数：【{9}】", GetCount("BatchNo"), GetCount("OrderNo"), saleOrderModel.OrderNo, dtAccountCab.Rows.Count, dtAccountBoard.Rows.Count, dtAccountPanel.Rows.Count, dtAccountMetal.Rows.Count, dtAccountSliding.Rows.Count, dtAccountTable.Rows.Count, dtAccountBaseLine.Rows.Count);
                }
                else
                {
                    UI.UIArea.UIWindow.MainWindow.MainWindowForm.lblTaskInfo.Content = string.Format("批次总数：【{0}】  订单总数：【{1}】  选中批次：【{2}】   批次柜体总数：【{3}】   批次大板总数：【{4}】  批次板件总数：【{5}】  批次五金总数：【{6}】", GetCount("BatchNo"), GetCount("OrderNo"), saleOrderModel.BatchNo, dtAccountCab.Rows.Count, dtAccountBoard.Rows.Count, dtAccountPanel.Rows.Count, dtAccountMetal.Rows.Count);
                }
            }
        }

        /// <summary>
        /// 根据订单编号或批次查询该订单下所有的大板ID
        /// </summary>
        /// <returns></returns>
        private string GetBoardIDListByOrderNoOrBatchNo(string str, int type = 0)
        {
            // Collects BoardID values from PanelOffset rows joined to their Panel rows by PanelID,
            // filtered by OrderNo when type is 0 or any value other than 1, and by BatchNo when
            // type is 1.
            StringBuilder strIDs = new StringBuilder();
            string sql = $"select b.BoardID from PanelOffset b,Panel p where b.PanelID=p.ID AND p.OrderNo='{SqlValue(str)}';";
            if (type == 1)
                sql = $"select b.BoardID from PanelOffset b,Panel p where b.PanelID=p.ID AND p.BatchNo='{SqlValue(str)}';";
            DataTable dtPartidBoardid = SQLiteHelper.Query(sql).Tables[0];
            if (dtPartidBoardid.Rows.Count > 0)
            {
                foreach (DataRow dtRow in dtPartidBoardid.Rows)
                {
                string BoardID = dtRow["BoardID"].ToString();
                // Duplicate board IDs are kept, one per matching offset row.
                strIDs.Append(BoardID + ",");
                }
            }
            string strResult = strIDs.ToString();
            if (strResult.Length > 0)
            {
                // Drops the trailing comma: rows 5 and 7 build "5,7," and return "5,7"; no rows
                // return an empty string.
                return strResult.Substring(0, strResult.Length - 1);
            }
            return "";
        }

        /// <summary>
        /// Deletes the selected order, or every order of the selected batch, from all related
        /// tables in one transaction. It acts on SelectedItem, not the current row that fed the
        /// detail grids.
        /// </summary>
        private void ItemDel_ItemClick(object sender, ItemClickEventArgs e)
        {
            SaleOrderModel saleOrderModel = ListControl.SelectedItem as SaleOrderModel;
            if (saleOrderModel == null)
                return ;

            ArrayList sqlStringList = new ArrayList();

            if (_importDataDetailModel.Title == "订单")
            {
                // Nothing is queued or run if the user declines the confirmation.
                bool booldel= MessageDxUtil.DelDialogResult(string.Format("确定删除订单【{0}】?", saleOrderModel.OrderNo));
                if (!booldel)
                    return;
                sqlStringList.Add(string.Format("delete  from Cabinet where 1=1 AND OrderNo='{0}';", SqlValue(saleOrderModel.OrderNo)));
                sqlStringList.Add(string.Format("delete  from Edge where 1=1 AND OrderNo='{0}';", SqlValue(saleOrderModel.OrderNo)));
                sqlStringList.Add(string.Format("delete  from Handle where 1=1 AND OrderNo='{0}';", SqlValue(saleOrderModel.OrderNo)));
                sqlStringList.Add(string.Format("delete  from Line where 1=1 AND OrderNo='{0}';", SqlValue(saleOrderModel.OrderNo)));
                sqlStringList.Add(string.Format("delete  from Machining where 1=1 AND OrderNo='{0}';", SqlValue(saleOrderModel.OrderNo)));
                sqlStringList.Add(string.Format("delete  from Metal where 1=1 AND OrderNo='{0}';", SqlValue(saleOrderModel.OrderNo)));
                sqlStringList.Add(string.Format("delete  from OrderInfo where 1=1 AND OrderNo='{0}';", SqlValue(saleOrderModel.OrderNo)));
                sqlStringList.Add(string.Format("delete  from Panel where 1=1 AND OrderNo='{0}';", SqlValue(saleOrderModel.OrderNo)));
                sqlStringList.Add(string.Format("delete  from Part where 1=1 AND OrderNo='{0}';", SqlValue(saleOrderModel.OrderNo)));
                sqlStringList.Add(string.Format("delete  from Sliding where 1=1 AND OrderNo='{0}';", SqlValue(saleOrderModel.OrderNo)));
                sqlStringList.Add(string.Format("delete  from Tables where 1=1 AND OrderNo='{0}';", SqlValue(saleOrderModel.OrderNo)));
                sqlStringList.Add(string.Format("delete  from baseLine where 1=1 AND OrderNo='{0}';", SqlValue(saleOrderModel.OrderNo)));

                // This lookup runs at once against the database, before any queued delete
                // executes, so the PanelOffset and Panel rows it reads still exist.
                string boardids = SQLCommandText.GetBoardIDListByOrderNoOrBatchNo(saleOrderModel.OrderNo);
                if(!string.IsNullOrWhiteSpace(boardids))
                    sqlStringList.Add(string.Format("delete  from BoardInfo where 1=1 AND AutoID in ('{0}');", SqlValue(boardids).Replace(",", "','")));
                sqlStringList.Add(string.Format("delete  from PanelOffset where 1=1 AND OrderNo='{0}';", SqlValue(saleOrderModel.OrderNo)));
                sqlStringList.Add(string.Format("delete  from Panel where 1=1 AND OrderNo='{0}';", SqlValue(saleOrderModel.OrderNo)));

            }
            else
            {
                bool booldel = MessageDxUtil.DelDialogResult(string.Format("确定删除批次【{0}】?", saleOrderModel.BatchNo));
                if (!booldel)
                    return;
                // Batch deletion first finds the batch's orders in OrderInfo, then queues the same
                // per-order deletes for each order.
                string strsql = string.Format("Select * from OrderInfo where 1=1 AND BatchNo='{0}';", SqlValue(saleOrderModel.BatchNo));
                DataTable dtOrder = SQLiteHelper.Query(strsql).Tables[0];
                if (dtOrder.Rows.Count > 0)
                { 
                    // If the batch has no OrderInfo rows, nothing is queued, but the control is
                    // still closed and reopened below.
                    foreach (DataRow drOrder in dtOrder.Rows)
                    { 
                    string OrderNo= drOrder["OrderNo"].ToString();
                    sqlStringList.Add(string.Format("delete  from Cabinet where 1=1 AND OrderNo='{0}';", SqlValue(OrderNo)));
                    sqlStringList.Add(string.Format("delete  from Edge where 1=1 AND OrderNo='{0}';", SqlValue(OrderNo)));
                    sqlStringList.Add(string.Format("delete  from Handle where 1=1 AND OrderNo='{0}';", SqlValue(OrderNo)));
                    sqlStringList.Add(string.Format("delete  from Line where 1=1 AND OrderNo='{0}';", SqlValue(OrderNo)));
                    sqlStringList.Add(string.Format("delete  from Machining where 1=1 AND OrderNo='{0}';", SqlValue(OrderNo)));
                    sqlStringList.Add(string.Format("delete  from Metal where 1=1 AND OrderNo='{0}';", SqlValue(OrderNo)));
                    sqlStringList.Add(string.Format("delete  from OrderInfo where 1=1 AND OrderNo='{0}';", SqlValue(OrderNo)));
                    sqlStringList.Add(string.Format("delete  from Part where 1=1 AND OrderNo='{0}';", SqlValue(OrderNo)));
                    sqlStringList.Add(string.Format("delete  from Sliding where 1=1 AND OrderNo='{0}';", SqlValue(OrderNo)));
                    sqlStringList.Add(string.Format("delete  from Tables where 1=1 AND OrderNo='{0}';", SqlValue(OrderNo)));
                    sqlStringList.Add(string.Format("delete  from baseLine where 1=1 AND OrderNo='{0}';", SqlValue(OrderNo)));

                    string boardids = SQLCommandText.GetBoardIDListByOrderNoOrBatchNo(OrderNo);
                    if (!string.IsNullOrWhiteSpace(boardids))
                        sqlStringList.Add(string.Format("delete  from BoardInfo where 1=1 AND AutoID in ('{0}');", SqlValue(boardids).Replace(",", "','")));
                    sqlStringList.Add(string.Format("delete  from PanelOffset where 1=1 AND OrderNo='{0}';", SqlValue(OrderNo)));
                    sqlStringList.Add(string.Format("delete  from Panel where 1=1 AND OrderNo='{0}';", SqlValue(OrderNo)));

                    }
                }
            }
            
            // If the transaction throws, the error dialog is shown and the control is not
            // reopened.
            try
            {
                if (sqlStringList.Count > 0)
                    SQLiteHelper.ExecuteSqlTran(sqlStringList);
                // Closes this view, clears its stored data and inserts a fresh instance into
                // "Manager1", which reloads the list from the database.
                UI.UIArea.UIWindow.MainWindow.CloseUserControl(typeof(ImportDataDetailControl), true);
                UI.UIArea.UIWindow.MainWindow.SetControlData(typeof(ImportDataDetailControl), null, true);

                UI.UIArea.UIWindow.MainWindow.InsertUserControl<ImportDataDetailControl>(null, "Manager1");
            }
            catch (Exception ex)
            {
                MessageDxUtil.ShowError("数据删除失败! 数据删除过程发生异常！异常信息：" + ex.Message);
            }
        }

        /// <summary>
        /// Deletes one board and the PanelOffset rows pointing to it, after confirmation.
        /// </summary>
        private void ItemBoardDel_ItemClick(object sender, ItemClickEventArgs e)
        {
            BoardInfoModel boardInfoModel = BoardGridControl.SelectedItem as BoardInfoModel;
            if (boardInfoModel == null)
                return;

            StringBuilder strSQL = new StringBuilder();
            bool booldel = MessageDxUtil.DelDialogResult(string.Format("确定删除此大板【{0}】?", boardInfoModel.AutoID));
            if (!booldel)
                return;
            // A blank AutoID adds no statements, so strSQL stays empty.
            if (!string.IsNullOrWhiteSpace(boardInfoModel.AutoID))
            {
                strSQL.AppendFormat("delete  from BoardInfo where 1=1 AND AutoID='{0}';", SqlValue(boardInfoModel.AutoID));
                strSQL.AppendFormat("delete  from PanelOffset where 1=1 AND BoardID='{0}';", SqlValue(boardInfoModel.AutoID));
            }

            try
            {
                ArrayList sqlStringList = new ArrayList();
                // Both delete statements are joined into a single string and passed as one entry
                // of the transaction list.
                sqlStringList.Add(strSQL.ToString());
                if (sqlStringList.Count > 0)
                    SQLiteHelper.ExecuteSqlTran(sqlStringList);
                // Reopening the control reloads the list and resets the detail grids, the same way
                // as after ItemDel_ItemClick.
                UI.UIArea.UIWindow.MainWindow.CloseUserControl(typeof(ImportDataDetailControl), true);
                UI.UIArea.UIWindow.MainWindow.SetControlData(typeof(ImportDataDetailControl), null, true);

                UI.UIArea.UIWindow.MainWindow.InsertUserControl<ImportDataDetailControl>(null, "Manager1");
            }
            catch (Exception ex)
            {
                MessageDxUtil.ShowError("数据删除失败! 数据删除过程发生异常！异常信息：" + ex.Message);
            }
        }
    }
}
