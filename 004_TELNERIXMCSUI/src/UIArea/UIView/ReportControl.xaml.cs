/*
 * Shows the enabled report configurations in a DevExpress grid bound to a ReportSettingModel taken
 * from the control's DataContext. On construction and on refresh, it first asks
 * ReportConfigBusiness to create the report configuration and shows an overlay with the returned
 * message if that fails; either way it then reloads the standard config and the report list.
 * Preview, from the toolbar or a double-click, opens a PreviewReport dialog for the focused row.
 * Batch export opens a BatchExport dialog for the checked rows, sized from their parameters. Both
 * dialogs report errors through a ref message string that is checked only after the dialog closes.
 */
#region

using DevExpress.DataProcessing;
using DevExpress.Xpf.Bars;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Grid;
using TELNERIX.MCS.Common.Utils;
using TELNERIX.MCS.UI.BLL;
using TELNERIX.MCS.UI.Common;
using TELNERIX.MCS.UI.ViewModels.ViewModel.ReportControlModel;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Shapes;

#endregion

namespace TELNERIX.MCS.UI.UIArea.UIView {
    /// <summary>
    /// 报表列表
    /// </summary>
    [UIEntity.UserControl("报表列表", "数据中心.报表.报表列表", true)]
    public partial class ReportControl : IBaseControl {
        /// <summary>
        /// 标准报表配置
        /// </summary>
        private static ReportConfig _standardConfigs;

        /// <summary>
        /// The DataContext cast to ReportSettingModel in the constructor; every handler reads and
        /// replaces ReportModelList through it.
        /// </summary>
        private readonly ReportSettingModel _reportSettingModel;

        /// <summary>
        /// 构造方法
        /// </summary>
        public ReportControl() {
            try {
                InitializeComponent();

                string msg = string.Empty;

                // A false result only shows the overlay with msg and does not stop the list from
                // loading below.
                bool flag = ReportConfigBusiness.CreateReportConfigForReportManger(ref msg);
                if (!flag) {
                    LoadTextBlock.Text = msg;
                    LoadGrid.Visibility = Visibility.Visible;
                } else {
                    LoadGrid.Visibility = Visibility.Collapsed;
                }

                // Read after InitializeComponent because the DataContext comes from the XAML; a
                // different type throws here and is caught below.
                _reportSettingModel = (ReportSettingModel) DataContext;

                LoadData();
            } catch (Exception ex) {
                // Any exception, including one from LoadData, is shown in the overlay instead of
                // escaping the constructor.
                LoadTextBlock.Text = "报表列表加载出错：\r\n" + ex.Message;
                LoadGrid.Visibility = Visibility.Visible;
            }
        }

        /// <summary>
        /// 绑定数据
        /// </summary>
        private void LoadData() {
            // A static field, so all instances share it, and each load or refresh overwrites it.
            _standardConfigs = ReportConfigBusiness.GetStandardConfig(ReportFilePath.DefaultReportConfigPath);

            // Rows with IsEnabled false are dropped, and the whole collection is replaced rather
            // than edited in place.
            var reportConfigs = ReportConfigBusiness.GetReportModelConfig(ReportFilePath.DefaultReportConfigPath)
                .Where(xx => xx.IsEnabled).ToList();
            _reportSettingModel.ReportModelList = new ObservableCollection<ReportModel>(reportConfigs);
        }

        /// <summary>
        /// 初始化
        /// </summary>
        /// <param name="objs"></param>
        public override void InitailData(object[] objs) {
        }

        /// <summary>
        /// 预览
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void barPreviewTemplate_ItemClick(object sender, ItemClickEventArgs e) {
            try {
                // Uses the focused row, not the checked rows used by batch export.
                var selectRow = GridTemplate.GetFocusedRow() as ReportModel;
                if (selectRow == null) {
                    MessageDxUtil.ShowTips("请选择报表");
                    return;
                }

                if (string.IsNullOrWhiteSpace(selectRow.Name)) {
                    MessageDxUtil.ShowTips("报表名称为空！");
                    return;
                }

                string msg = string.Empty;
                // msg is passed by ref so the dialog can report a failure; it is inspected only
                // after ShowDialog returns.
                var window = new PreviewReport(selectRow, false, ref msg);
                window.Title = "报表查询";
                // The dialog is sized to 70% of the work area's width and 90% of its height.
                window.Width = SystemParameters.WorkArea.Size.Width * .7;
                window.Height = SystemParameters.WorkArea.Size.Height * .9;
                window.ShowDialog();

                if (!string.IsNullOrWhiteSpace(msg)) {
                    MessageDxUtil.ShowError(msg);
                }
            } catch (Exception e1) {
                MessageDxUtil.ShowError(e1.Message);
            }
        }

        /// <summary>
        /// 刷新
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnRefresh_ItemClick(object sender, ItemClickEventArgs e) {
            try {
                string msg = string.Empty;

                // Repeats the constructor's create-then-load sequence.
                bool flag = ReportConfigBusiness.CreateReportConfigForReportManger(ref msg);
                if (!flag) {
                    LoadTextBlock.Text = msg;
                    LoadGrid.Visibility = Visibility.Visible;
                } else {
                    LoadGrid.Visibility = Visibility.Collapsed;
                }

                LoadData();
            } catch (Exception e1) {
                LoadTextBlock.Text = "报表列表加载出错：\r\n" + e1.Message;
                LoadGrid.Visibility = Visibility.Visible;
            }
        }

        /// <summary>
        /// 批量导出
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void barBatchExport_ItemClick(object sender, ItemClickEventArgs e) {
            try {
                GridTemplate.Focus();
                var selectRows = _reportSettingModel.ReportModelList.Where(z => z.IsSelect).ToList();
                if (selectRows.Any()) {
                    // One checked row with a blank name cancels the whole export.
                    if (selectRows.Where(r => String.IsNullOrWhiteSpace(r.Name)).Count() > 0)
                    {
                        MessageDxUtil.ShowTips("报表名称不为空！");
                        return;
                    }

                    int maxParamCount = 0; //计算最多参数个数
                    var paramterModels = new List<ParamterModel>();

                    foreach (var selectRow in selectRows) {
                            paramterModels.AddRange(selectRow.ParamterModelList);
                            // Parameters count as enabled when ParamState is blank or equals the
                            // Enable enum name; the largest such count across the checked reports
                            // is kept.
                            var paramCount = selectRow.ParamterModelList.Where(
                                    x => string.IsNullOrWhiteSpace(x.ParamState) ||
                                         x.ParamState == ParamStateEnum.Enable.ToString()).ToList()
                                .Count;

                            if (paramCount > maxParamCount) maxParamCount = paramCount;
                    }

                    // Adds the number of (ParamType, ParamSql, ParamSource, ParamSourceType)
                    // groups that occur more than once among all enabled parameters,
                    // integer-divided by the row count. For example, with 3 rows, a maximum of 4
                    // and 5 repeated groups, the result is 4 + 5/3 = 5.
                    maxParamCount = maxParamCount +
                                    paramterModels.Where(s => string.IsNullOrWhiteSpace(s.ParamState) ||
                                                              s.ParamState == ParamStateEnum.Enable.ToString())
                                        .Select(a => new {a.ParamType, a.ParamSql,a.ParamSource,a.ParamSourceType})
                                        .GroupBy(a => new {a.ParamType, a.ParamSql, a.ParamSource, a.ParamSourceType})
                                        .Select(b => new {b.Key, Count = b.Count()}).Where(c => c.Count > 1).Count() /
                                selectRows.Count; //约简
                    //窗体
                    var msg = string.Empty;
                    // With the example above, the size is 3*250 = 750 wide and 180 + 5*30 = 330
                    // high, capped at the work area by MaxWidth and MaxHeight.
                    var window = new BatchExport(selectRows, false, ref msg) {
                        Width = selectRows.Count * 250,
                        Height = 180+maxParamCount*30,
                        MaxWidth = SystemParameters.WorkArea.Size.Width,
                        MaxHeight = SystemParameters.WorkArea.Size.Height
                    };
                    window.ShowDialog();


                    if (!string.IsNullOrWhiteSpace(msg)) {
                        MessageDxUtil.ShowError(msg);
                    }
                } else {
                    // Reached when the list has no row with IsSelect set.
                    MessageDxUtil.ShowTips("请勾选要导出的报表行");
                }
            } catch (Exception e1) {
                // Export failures are shown as a tip rather than an error dialog.
                MessageDxUtil.ShowTips("批量导出异常：" + e1.Message);
            }
        }

        /// <summary>
        /// 双击进行预览
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void GridTemplate_MouseDoubleClick(object sender, MouseButtonEventArgs e) {
            var senderControl = (GridControl) sender;
            var point = e.GetPosition(senderControl);
            // Hit-tests the double-click point. Clicks that land on a DXBorder, Rectangle, Grid or
            // Path are ignored, and any other element opens the preview.
            UIElement uiElement = senderControl.InputHitTest(point) as UIElement;
            if (uiElement is DXBorder || uiElement is Rectangle || uiElement is Grid) {
                return;
            }

            if (uiElement is Path) {
                return;
            }

            // Null sender and args are passed because the preview handler uses neither and works
            // from the grid's focused row.
            barPreviewTemplate_ItemClick(null, null);
        }

        private void chkSelectAll_Checked(object sender, RoutedEventArgs e) {
            // Sets IsSelect on each row currently in the list; a later refresh replaces the list
            // and does not reapply this.
            _reportSettingModel.ReportModelList.ForEach(z => { z.IsSelect = true; });
        }

        private void chkSelectAll_Unchecked(object sender, RoutedEventArgs e) {
            _reportSettingModel.ReportModelList.ForEach(z => { z.IsSelect = false; });
        }

    }
}
