/*
 * Code-behind for a WPF user control where report definitions are listed, edited, designed,
 * previewed, copied, deleted, saved, and moved in and out as zip archives. Report rows live in the
 * view model's ReportModelList. Focusing a row copies its SQL and parameter list into the view
 * model, and the parameter form edits the parameters of that focused report. The form keeps most
 * fields in view-model properties, but default and design values live in sixteen editor controls:
 * SwitchControlByParamType shows one pair per parameter type and GetSwitchControlValue reads the
 * same pair back. Eight preset buttons append marker-tagged SELECT statements, and most edits stay
 * in memory until Save passes the whole list to ReportConfigBusiness, while delete and copy also
 * touch files at once.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using DevExpress.Mvvm.Native;
using TELNERIX.MCS.UI.BLL;
using TELNERIX.MCS.UI.Common;
using TELNERIX.MCS.UI.ViewModels.ViewModel.ReportControlModel;
using System.IO.Compression;
using System.IO;
using TELNERIX.MCS.Common.Utils;
using TELNERIX.MCS.Common.Utils.Extension;

namespace TELNERIX.MCS.UI.UIArea.UIView
{
    /// <summary>
    /// Interaction logic for ReportSettingControl.xaml
    /// </summary>
    [TELNERIX.MCS.UI.UIEntity.UserControl("报表配置", "数据中心.报表.报表设置", true)]
    public partial class ReportSettingControl : IBaseControl
    {
        #region 全局变量

        /// <summary>
        /// Names of the four parameter types whose choices come from a data source. Membership here
        /// enables the source-type and source editors, gates the refresh handler, and decides
        /// whether SwitchControlByParamType loads a DataTable. The entries come from the enum's
        /// ToString, so they equal the literal case labels in SwitchControlByParamType and
        /// GetSwitchControlValue. Renaming an enum member without changing those labels sends that
        /// type to the default text editors.
        /// </summary>
        private static readonly string[] ParameterTypeArray = new string[] { ParamTypeEnum.SingleDropDown.ToString(), ParamTypeEnum.MutiDropDown.ToString(), ParamTypeEnum.SingleLookUp.ToString(), ParamTypeEnum.MutiLookUp.ToString() };

        /// <summary>
        /// 参数标准配置
        /// </summary>
        private static ReportConfig _standardConfigs = null;

        /// <summary>
        /// 配置是否已导出（导入前的备份）
        /// </summary>
        private bool _configExported = false;

        /// <summary>
        /// 使用特别注意，将表示数据和控制逻辑完全的分开，而不依赖于任何的VIEW控件，实现数据和逻辑的分离
        /// </summary>
        private readonly ReportSettingModel _reportSettingModel;

        /// <summary>
        /// 行被选中，还是点击切换所触发
        /// </summary>
        private static bool isRowSelect = false;

        #endregion

        #region 构造器
        /// <summary>
        /// 构造器
        /// </summary>
        public ReportSettingControl()
        {
            // Construction order matters. InitializeComponent creates the named controls and the
            // DataContext that the rest reads. The config step runs before LoadData reads the
            // config file, and LoadData runs before LoadControl. Any exception leaves the control
            // built but shows the error text in the LoadGrid overlay instead of propagating to the
            // host.
            try
            {
                InitializeComponent();
                var msg = string.Empty;
                // CreateReportConfigForReportManger reports failure through both its return value
                // and the msg text. On failure the overlay shows msg, but loading still continues
                // below, so the grid is filled from whatever config is on disk.
                var reportSuccess = ReportConfigBusiness.CreateReportConfigForReportManger(ref msg);
                if (!reportSuccess)
                {
                    LoadTextBlock.Text = msg;
                    LoadGrid.Visibility = Visibility.Visible;
                }
                else
                {
                    LoadGrid.Visibility = Visibility.Collapsed;
                }

                // The view model is the DataContext set up by the XAML, and every handler reads
                // and writes through this reference. A DataContext of another type throws at the
                // cast, and a missing one fails inside LoadData; both land in the catch below.
                _reportSettingModel = (ReportSettingModel)this.DataContext;
                LoadData();
                LoadControl();
            }
            catch (Exception ex)
            {
                LoadTextBlock.Text = "报表配置加载出错：\r\n" + ex.Message;
                LoadGrid.Visibility = Visibility.Visible;
            }
        }
        #endregion

        #region 数据加载

        /// <summary>
        /// 数据加载
        /// </summary>
        private void LoadData()
        {
            // Reloads two views of the same config file. _standardConfigs is the static object
            // that barDeleteTemplate_ItemClick edits and saves; being static, it is shared by
            // every instance of this control. ReportModelList is replaced with a fresh
            // ObservableCollection, which drops any unsaved rows and edits.
            _standardConfigs = ReportConfigBusiness.GetStandardConfig(ReportFilePath.DefaultReportConfigPath);
            _reportSettingModel.ReportModelList = new System.Collections.ObjectModel.ObservableCollection<ReportModel>(ReportConfigBusiness.GetReportModelConfig(ReportFilePath.DefaultReportConfigPath));
            if (!string.IsNullOrWhiteSpace(_reportSettingModel.SQL))
            {
                btnOrder.IsEnabled = _reportSettingModel.SQL.IndexOf("/*订单*/") == -1;
                btnCabinet.IsEnabled = _reportSettingModel.SQL.IndexOf("/*柜体*/") == -1;
                btnPanel.IsEnabled = _reportSettingModel.SQL.IndexOf("/*板件*/") == -1;
                btnBoard.IsEnabled = _reportSettingModel.SQL.IndexOf("/*大板*/") == -1;
                btnMetal.IsEnabled = _reportSettingModel.SQL.IndexOf("/*五金*/") == -1;
                btnPart.IsEnabled = _reportSettingModel.SQL.IndexOf("/*趟门*/") == -1;
                btnBaseLine.IsEnabled = _reportSettingModel.SQL.IndexOf("/*线条*/") == -1;
                btnTables.IsEnabled = _reportSettingModel.SQL.IndexOf("/*台面*/") == -1;
            }
            else
            {
                // Empty or whitespace SQL enables all eight buttons at once through a chained
                // assignment.
                btnOrder.IsEnabled = btnCabinet.IsEnabled = btnPanel.IsEnabled = btnBoard.IsEnabled = btnMetal.IsEnabled = btnPart.IsEnabled = btnBaseLine.IsEnabled = btnTables.IsEnabled = true;
            }
        }

        /// <summary>
        /// 控件加载
        /// </summary>
        private void LoadControl()
        {
            // Fills the eight combo-box sources from enum types through EnumConvertUtil. Values
            // chosen in these combos are later compared with enum names produced by ToString, such
            // as IsOneKeyExportEnum.Y, ParamStateEnum.Enable and ParamSourceTypeEnum.KeyPair.
            _reportSettingModel.ParameterTypeCombox = EnumConvertUtil.ConvertEnumToList(typeof(ParamTypeEnum));
            _reportSettingModel.ParameterRequiredCombox = EnumConvertUtil.ConvertEnumToList(typeof(ParamRequiredEnum));
            _reportSettingModel.ParameterSourceTypeCombox = EnumConvertUtil.ConvertEnumToList(typeof(ParamSourceTypeEnum));
            _reportSettingModel.ParameterStateCombox = EnumConvertUtil.ConvertEnumToList(typeof(ParamStateEnum));
            _reportSettingModel.ReportTypeCombox = EnumConvertUtil.ConvertEnumToList(typeof(ReportTypeEnum));
            _reportSettingModel.ReportExportWayCombox = EnumConvertUtil.ConvertEnumToList(typeof(ReportExportWayEnum));
            _reportSettingModel.IsOneKeyExportCombox = EnumConvertUtil.ConvertEnumToList(typeof(IsOneKeyExportEnum));
            _reportSettingModel.OneKeyExportSourceCombox = EnumConvertUtil.ConvertEnumToList(typeof(OneKeyExportSourceEnum));
        }

        #endregion

        #region InitailData

        /// <summary>
        /// InitailData
        /// </summary>
        /// <param name="objs">objs</param>
        public override void InitailData(object[] objs)
        {
        }

        #endregion

        #region 属性

        /// <summary>
        /// 选中的报表
        /// </summary>
        ReportModel selectedReportModel
        {
            // Read from the grid on every access, so it reflects the currently focused row. It is
            // null when no row is focused or the focused row is not a ReportModel.
            get
            {
                return this.GridTemplate.GetFocusedRow() as ReportModel;
            }
        }

        /// <summary>
        /// 选中的参数
        /// </summary>
        ParamterModel selectedParamterModel
        {
            // Same as selectedReportModel but for the parameter grid; null when no parameter row
            // is focused.
            get
            {
                return this.GridTemplate2.GetFocusedRow() as ParamterModel;
            }
        }

        #endregion

        #region 准备参数信息

        /// <summary>
        /// Points the lower half of the form at the focused report by assigning its SQL and
        /// ParamterModelList to the view model. The parameter handlers pick checked rows from the
        /// view model's list but add and remove on selectedReportModel.ParamterModelList, so both
        /// must refer to the focused report's rows. With no focused row, SQL is cleared and a new
        /// empty collection, tied to no report, is used.
        /// </summary>
        private void GridTemplate_CurrentItemChanged(object sender, DevExpress.Xpf.Grid.CurrentItemChangedEventArgs e)
        {
            if (selectedReportModel != null)
            {
                this._reportSettingModel.SQL = selectedReportModel.SQL;
                this._reportSettingModel.ParamterModelList = selectedReportModel.ParamterModelList;
            }
            else
            {
                this._reportSettingModel.SQL = string.Empty;
                this._reportSettingModel.ParamterModelList = new System.Collections.ObjectModel.ObservableCollection<ParamterModel>();
            }

        }

        /// <summary>
        /// 双击进入
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">e</param>
        private void GridTemplate_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            // Hit-tests the point under the mouse. A double click landing on a DXBorder,
            // Rectangle, Grid or Path element is ignored. Any other hit, or no hit at all, opens
            // the template designer for the focused row just as the toolbar button does. The
            // toolbar handler never reads its null sender and args.
            var grid = (DevExpress.Xpf.Grid.GridControl)sender;
            var pt = e.GetPosition(grid);
            System.Windows.UIElement element = grid.InputHitTest(pt) as UIElement;

            if (element != null)
            {


                if (element is DevExpress.Xpf.Core.DXBorder || element is System.Windows.Shapes.Rectangle || element is System.Windows.Controls.Grid || element is System.Windows.Shapes.Path)
                {
                    return;
                }
            }

            barDesignTemplate_ItemClick(null, null);

        }

        /// <summary>
        /// 模板设计
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">e</param>
        private void barDesignTemplate_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e)
        {
            // msg is declared outside the try so the catch can prefix any text ReportDesign wrote
            // before throwing. ReportDesign receives the whole ReportModel and signals problems
            // only through msg, so a non-empty msg after a normal return is shown as an error.
            var msg = string.Empty;

            try
            {
                if (selectedReportModel == null)
                {
                    MessageDxUtil.ShowTips("请选择报表");
                    return;
                }

                // A name is required before designing. A row created by barAddTemplate_ItemClick
                // does not set Name, so the user must enter one first.
                if (string.IsNullOrWhiteSpace(selectedReportModel.Name))
                {
                    MessageDxUtil.ShowTips("报表名称为空！");
                    return;
                }

                ReportBusiness.ReportDesign(selectedReportModel, ref msg);
                if (!string.IsNullOrWhiteSpace(msg))
                {
                    MessageDxUtil.ShowError(msg);
                }
            }
            catch (Exception ex)
            {
                MessageDxUtil.ShowError(msg + ex.Message);
            }
        }
        
        /// <summary>
        /// 新增模板
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">e</param>
        private void barAddTemplate_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e)
        {
            try
            {
                //为了防止用户输入错误的SQL语句导致按钮显示不正常
                if (!string.IsNullOrWhiteSpace(_reportSettingModel.SQL))
                {

                    btnOrder.IsEnabled = _reportSettingModel.SQL.IndexOf("/*订单*/") == -1;
                    btnCabinet.IsEnabled = _reportSettingModel.SQL.IndexOf("/*柜体*/") == -1;
                    btnPanel.IsEnabled = _reportSettingModel.SQL.IndexOf("/*板件*/") == -1;
                    btnBoard.IsEnabled = _reportSettingModel.SQL.IndexOf("/*大板*/") == -1;
                    btnMetal.IsEnabled = _reportSettingModel.SQL.IndexOf("/*五金*/") == -1;
                    btnPart.IsEnabled = _reportSettingModel.SQL.IndexOf("/*趟门*/") == -1;
                    btnBaseLine.IsEnabled = _reportSettingModel.SQL.IndexOf("/*线条*/") == -1;
                    btnTables.IsEnabled = _reportSettingModel.SQL.IndexOf("/*台面*/") == -1;
                }
                else
                {
                    btnOrder.IsEnabled = btnCabinet.IsEnabled = btnPanel.IsEnabled = btnBoard.IsEnabled = btnMetal.IsEnabled = btnPart.IsEnabled = btnBaseLine.IsEnabled = btnTables.IsEnabled = true;
                }

                // The new report gets a 32-character hex Id from Guid format N, which has no
                // dashes. It starts enabled and owns an empty parameter collection, so parameters
                // can be added to it at once. Insert(0) puts it at the top of the grid, and
                // nothing is written to disk until Save.
                var report = new ReportModel();
                report.Id = Guid.NewGuid().ToString("N");
                report.IsEnabled = true;
                report.ParamterModelList = new System.Collections.ObjectModel.ObservableCollection<ParamterModel>();

                // Creates the list when it is still null, for instance when the constructor threw
                // before LoadData assigned it.
                if (_reportSettingModel.ReportModelList == null)
                {
                    _reportSettingModel.ReportModelList = new System.Collections.ObjectModel.ObservableCollection<ReportModel>();
                }
                _reportSettingModel.ReportModelList.Insert(0, report);
            }
            catch (Exception ex)
            {
                MessageDxUtil.ShowTips("新增失败" + ex.Message);
            }
        }
          
        /// <summary>
        /// 全选事件
        /// </summary>
        /// <param name="sender">触发对象</param>
        /// <param name="e">事件</param>
        private void chkSelectAll_Checked(object sender, RoutedEventArgs e)
        {
            // Checks every report row. These IsSelect marks drive delete, copy and batch export,
            // which act on checked rows; delete alone falls back to the focused row when none are
            // checked.
            _reportSettingModel.ReportModelList.ForEach(z => z.IsSelect = true);
        }

        /// <summary>
        /// 取消全选事件
        /// </summary>
        /// <param name="sender">触发对象</param>
        /// <param name="e">事件</param>
        private void chkSelectAll_Unchecked(object sender, RoutedEventArgs e)
        {
            // Clears the IsSelect mark on every report row, so copy and batch export then see no
            // checked rows.
            _reportSettingModel.ReportModelList.ForEach(z => z.IsSelect = false);
        }

        /// <summary>
        /// 选中事件
        /// </summary>
        /// <param name="sender">触发对象</param>
        /// <param name="e">事件</param>
        private void chkParamSelectAll_Checked(object sender, RoutedEventArgs e)
        {
            // Parameter rows use IsSelected rather than IsSelect, and the delete, enable and
            // disable buttons act only on rows marked this way.
            _reportSettingModel.ParamterModelList.ForEach(z => z.IsSelected  = true);
        }

        /// <summary>
        /// 取消选中事件
        /// </summary>
        /// <param name="sender">触发对象</param>
        /// <param name="e">事件</param>
        private void chkParamSelectAll_Unchecked(object sender, RoutedEventArgs e)
        {
            // Clears every parameter check mark; the delete, enable and disable buttons then show
            // their tip asking for checked rows.
            _reportSettingModel.ParamterModelList.ForEach(z => z.IsSelected = false);
        }
        #endregion

        #region 准备SQL语句

        /// <summary>
        /// 文本改变事件
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">e</param>
        private void txtSQL_EditValueChanged(object sender, DevExpress.Xpf.Editors.EditValueChangedEventArgs e)
        {
            // Writes the editor text straight into the focused report, so SQL edits take effect in
            // memory at once without going through _reportSettingModel.SQL. It then recomputes the
            // preset-button states from that text. With no focused row the text is not stored
            // anywhere and the buttons keep their state.
            if (selectedReportModel != null)
            {
                selectedReportModel.SQL = txtSQL.Text;

                if (!string.IsNullOrWhiteSpace(selectedReportModel.SQL))
                {
                    btnOrder.IsEnabled = selectedReportModel.SQL.IndexOf("/*订单*/") == -1;
                    btnCabinet.IsEnabled = selectedReportModel.SQL.IndexOf("/*柜体*/") == -1;
                    btnPanel.IsEnabled = selectedReportModel.SQL.IndexOf("/*板件*/") == -1;
                    btnBoard.IsEnabled = selectedReportModel.SQL.IndexOf("/*大板*/") == -1;
                    btnMetal.IsEnabled = selectedReportModel.SQL.IndexOf("/*五金*/") == -1;
                    btnPart.IsEnabled = selectedReportModel.SQL.IndexOf("/*趟门*/") == -1;
                    btnBaseLine.IsEnabled = selectedReportModel.SQL.IndexOf("/*线条*/") == -1;
                    btnTables.IsEnabled = selectedReportModel.SQL.IndexOf("/*台面*/") == -1;
                }
                else
                {
                    btnOrder.IsEnabled = btnCabinet.IsEnabled = btnPanel.IsEnabled = btnBoard.IsEnabled = btnMetal.IsEnabled = btnPart.IsEnabled = btnBaseLine.IsEnabled = btnTables.IsEnabled = true;
                }
            }
        }


        #endregion

        #region 参数设置

        #region 参数选择行触发事件

        /// <summary>
        /// 参数选择行触发事件
        /// </summary>
        /// <param name="sender">触发对象</param>
        /// <param name="e">事件</param>
        private void GridTemplate2_CurrentItemChanged(object sender, DevExpress.Xpf.Grid.CurrentItemChangedEventArgs e)
        {
            try
            {
                if (selectedParamterModel != null)
                {
                    // isRowSelect is set when the row's type differs from the type in
                    // ComboParameterType, that is, when loading this row will change the combo.
                    // ComboParameterType_SelectedIndexChanged reads and clears the flag; while the
                    // flag is set, that handler skips resetting the default and design values, so
                    // the row's stored values survive the type switch. A null combo value leaves
                    // the flag false. The field is static, so it is shared across instances.
                    isRowSelect = ComboParameterType.EditValue.ToRunTimeStr() != selectedParamterModel.ParamType.ToRunTimeStr();
                    if (ComboParameterType.EditValue == null)
                    {
                        isRowSelect = false;
                    }

                    // Copies every field of the row into the view-model properties. The default
                    // and design values go there too, but they reach the visible editors only
                    // through SwitchControlByParamType below.
                    _reportSettingModel.ParameterCode = selectedParamterModel.ParamCode;
                    _reportSettingModel.ParameterName = selectedParamterModel.ParamName;
                    _reportSettingModel.ParameterType = selectedParamterModel.ParamType;
                    _reportSettingModel.ParameterRequired = selectedParamterModel.ParamRequired;
                    _reportSettingModel.ParameterSql = selectedParamterModel.ParamSql;
                    _reportSettingModel.ParameterSourceType = selectedParamterModel.ParamSourceType;
                    _reportSettingModel.ParameterSource = selectedParamterModel.ParamSource;
                    _reportSettingModel.ParameterSort = selectedParamterModel.ParamOrder;
                    _reportSettingModel.ParameterDefaultValue = selectedParamterModel.DefaultValue;
                    _reportSettingModel.ParameterDesignValue = selectedParamterModel.DesignValue;
                    _reportSettingModel.ParameterState = selectedParamterModel.ParamState;
                    _reportSettingModel.ParameterIsOneKeyExport = selectedParamterModel.ParamIsOneKeyExport;
                    _reportSettingModel.ParameterOneKeyExportSource = selectedParamterModel.ParamOneKeyExportSource;
                }
                else
                {
                    // No focused row resets every form field. The sort order goes to 0 rather than
                    // an empty string because ParameterSort is numeric.
                    _reportSettingModel.ParameterCode = string.Empty;
                    _reportSettingModel.ParameterName = string.Empty;
                    _reportSettingModel.ParameterType = string.Empty;
                    _reportSettingModel.ParameterRequired = string.Empty;
                    _reportSettingModel.ParameterSql = string.Empty;
                    _reportSettingModel.ParameterSourceType = string.Empty;
                    _reportSettingModel.ParameterSource = string.Empty;
                    _reportSettingModel.ParameterDefaultValue = string.Empty;
                    _reportSettingModel.ParameterSort = 0;
                    _reportSettingModel.ParameterDesignValue = string.Empty;
                    _reportSettingModel.ParameterState = string.Empty;
                    _reportSettingModel.ParameterIsOneKeyExport = string.Empty;
                    _reportSettingModel.ParameterOneKeyExportSource = string.Empty;
                }

                // Rebuilds the editors from the form state just written, not from the row itself.
                // Inside GetCurrentParamterModelNoTips the type comes from the combo's current
                // EditValue.
                var paramterModel = GetCurrentParamterModelNoTips();
                SwitchControlByParamType(paramterModel);
            }
            catch (Exception ex)
            {
                MessageDxUtil.ShowError("程序异常：\r\n" + ex.Message);
            }
        }

        #endregion

        #region  参数DataGrid点击事件

        /// <summary>
        /// 参数DataGrid点击事件
        /// </summary>
        /// <param name="sender">触发对象</param>
        /// <param name="e">事件</param>
        private void GridTemplate2_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            try
            {
                // Runs on every left press inside the parameter grid, before the grid handles it.
                // It reloads the form from the focused row unless the hit element is a DXBorder or
                // Rectangle. A click on the already focused row therefore discards unsaved form
                // edits, which CurrentItemChanged alone would not do because focus does not
                // change. Exceptions are swallowed, so a press never shows an error.
                var grid = (DevExpress.Xpf.Grid.GridControl)sender;
                var pt = e.GetPosition(grid);
                System.Windows.UIElement element = grid.InputHitTest(pt) as UIElement;

                if (element != null)
                {
                    if (!(element is DevExpress.Xpf.Core.DXBorder || element is System.Windows.Shapes.Rectangle))
                    {
                        GridTemplate2_CurrentItemChanged(null, null);
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        #endregion

        #region 添加参数事件

        /// <summary>
        /// 添加参数事件
        /// </summary>
        /// <param name="sender">触发对象</param>
        /// <param name="e">路由事件参数</param>
        private void btnAddParameter_Click(object sender, RoutedEventArgs e)
        {
            // Checks run in a fixed order. First the raw name and code are checked, then trimmed
            // copies are taken. The default and design values are read from the editor pair
            // matching the form's type, and the trimmed values are checked again. Each failure
            // shows a tip and returns without changing the report.
            try
            {
                if (selectedReportModel == null)
                {
                    MessageDxUtil.ShowTips("请选中要编辑的报表行");
                    return;
                }

                if (string.IsNullOrWhiteSpace(_reportSettingModel.ParameterName))
                {
                    MessageDxUtil.ShowTips("请输入参数名称");
                    return;
                }

                if (string.IsNullOrWhiteSpace(_reportSettingModel.ParameterCode))
                {
                    MessageDxUtil.ShowTips("请输入参数代码！");
                    return;
                }

                var paramCode = _reportSettingModel.ParameterCode.Trim();
                var paramName = _reportSettingModel.ParameterName.Trim();
                var paramType = _reportSettingModel.ParameterType;
                var paramRequired = _reportSettingModel.ParameterRequired;
                var paramSql = _reportSettingModel.ParameterSql;
                var paramSourceType = _reportSettingModel.ParameterSourceType;
                var paramSource = _reportSettingModel.ParameterSource;
                var paramOrder = _reportSettingModel.ParameterSort;               
                var paramState = _reportSettingModel.ParameterState;
                var defaultValue = string.Empty;
                var designValue = string.Empty;
                // Must run before the form is cleared below, because while the user types, the
                // editors are the only holders of the default and design values. The values read
                // are also written back to the form properties.
                GetSwitchControlValue(paramType, ref defaultValue, ref designValue);
                _reportSettingModel.ParameterDefaultValue = defaultValue;
                _reportSettingModel.ParameterDesignValue = designValue;

                var paramIsOneKeyExport = _reportSettingModel.ParameterIsOneKeyExport;
                var paramOneKeyExportSource = _reportSettingModel.ParameterOneKeyExportSource;

                if (string.IsNullOrWhiteSpace(paramName))
                {
                    MessageDxUtil.ShowTips("请输入参数名称");
                    return;
                }

                if (string.IsNullOrWhiteSpace(paramCode))
                {
                    MessageDxUtil.ShowTips("请输入参数代码！");
                    return;
                }

                // The loop acts as an existence check. It returns on the first parameter in the
                // focused report whose code equals the trimmed code, so codes stay unique within
                // one report. The == comparison is ordinal and case-sensitive, so Code and code
                // count as different codes.
                foreach (var itemCode in selectedReportModel.ParamterModelList.Where(p => p.ParamCode == paramCode))
                {
                    MessageDxUtil.ShowTips("参数代码【" + itemCode.ParamCode + "】已存在，请修改！");
                    return;
                }

                if (string.IsNullOrWhiteSpace(paramType))
                {
                    MessageDxUtil.ShowTips("请输入参数类型");
                    return;
                }

                if (string.IsNullOrWhiteSpace(paramRequired))
                {
                    MessageDxUtil.ShowTips("请输入是否必填");
                    return;
                }

                if (string.IsNullOrWhiteSpace(paramIsOneKeyExport))
                {
                    MessageDxUtil.ShowTips("请输入是否一键导出");
                    return;
                }

                // The export source is required only when one-key export is the Y name. Any other
                // value lets an empty source through.
                if (paramIsOneKeyExport == IsOneKeyExportEnum.Y.ToString() && string.IsNullOrWhiteSpace(paramOneKeyExportSource))
                {
                    MessageDxUtil.ShowTips("请输入一键导出关联");
                    return;
                }

                // The new row gets its own N-format Guid Id. Its fields come from the local
                // variables captured before the checks, not from a second read of the form.
                var paramterModel = new ParamterModel();
                paramterModel.Id = Guid.NewGuid().ToString("N");
                paramterModel.ParamCode = paramCode;
                paramterModel.ParamName = paramName;
                paramterModel.ParamType = paramType;
                paramterModel.ParamRequired = paramRequired;
                paramterModel.ParamSql = paramSql;
                paramterModel.ParamSourceType = paramSourceType;
                paramterModel.ParamSource = paramSource;
                paramterModel.ParamOrder = paramOrder;
                paramterModel.DefaultValue = defaultValue;
                paramterModel.DesignValue = designValue;
                paramterModel.ParamState = paramState;
                paramterModel.ParamIsOneKeyExport = paramIsOneKeyExport;
                paramterModel.ParamOneKeyExportSource = paramOneKeyExportSource;
                selectedReportModel.ParamterModelList.Add(paramterModel);

                MessageDxUtil.ShowTips("添加成功！");

                // After adding, every form field is cleared and the editors are rebuilt from that
                // empty state. The type used for the rebuild is read from the combo's EditValue,
                // not from the cleared ParameterType.
                _reportSettingModel.ParameterCode = string.Empty;
                _reportSettingModel.ParameterName = string.Empty;
                _reportSettingModel.ParameterType = string.Empty;
                _reportSettingModel.ParameterRequired = string.Empty;
                _reportSettingModel.ParameterSql = string.Empty;
                _reportSettingModel.ParameterSourceType = string.Empty;
                _reportSettingModel.ParameterSource = string.Empty;
                _reportSettingModel.ParameterDefaultValue = string.Empty;
                _reportSettingModel.ParameterSort = 0;
                _reportSettingModel.ParameterDesignValue = string.Empty;
                _reportSettingModel.ParameterState = string.Empty;
                _reportSettingModel.ParameterIsOneKeyExport = string.Empty;
                _reportSettingModel.ParameterOneKeyExportSource = string.Empty;
                var item = GetCurrentParamterModelNoTips();
                SwitchControlByParamType(item);
            }
            catch (Exception ex)
            {
                MessageDxUtil.ShowError("程序异常：\r\n" + ex.Message);
            }
        }

        #endregion

        #region 编辑参数事件

        /// <summary>
        /// 编辑参数事件
        /// </summary>
        /// <param name="sender">触发对象</param>
        /// <param name="e">路由事件参数</param>
        private void btnEditParameter_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Same checks as adding, with two differences: a parameter row must be focused,
                // and the uniqueness check runs only when the code changed. Saving a row under its
                // own code is therefore allowed.
                if (selectedReportModel == null)
                {
                    MessageDxUtil.ShowTips("请选中要编辑的报表行");
                    return;
                }

                if (selectedParamterModel == null)
                {
                    MessageDxUtil.ShowTips("请选中要编辑的参数行");
                    return;
                }

                if (string.IsNullOrWhiteSpace(_reportSettingModel.ParameterName))
                {
                    MessageDxUtil.ShowTips("请输入参数名称");
                    return;
                }

                if (string.IsNullOrWhiteSpace(_reportSettingModel.ParameterCode))
                {
                    MessageDxUtil.ShowTips("请输入参数代码！");
                    return;
                }

                var paramCode = _reportSettingModel.ParameterCode.Trim();
                var paramName = _reportSettingModel.ParameterName.Trim();
                var paramType = _reportSettingModel.ParameterType;
                var paramRequired = _reportSettingModel.ParameterRequired;
                var paramSql = _reportSettingModel.ParameterSql;
                var paramSourceType = _reportSettingModel.ParameterSourceType;
                var paramSource = _reportSettingModel.ParameterSource;
                var paramOrder = _reportSettingModel.ParameterSort;
                var paramState = _reportSettingModel.ParameterState;
                var defaultValue = string.Empty;
                var designValue = string.Empty;
                GetSwitchControlValue(paramType, ref defaultValue, ref designValue);
                _reportSettingModel.ParameterDefaultValue = defaultValue;
                _reportSettingModel.ParameterDesignValue = designValue;

                var paramIsOneKeyExport = _reportSettingModel.ParameterIsOneKeyExport;
                var paramOneKeyExportSource = _reportSettingModel.ParameterOneKeyExportSource;

                if (string.IsNullOrWhiteSpace(paramName))
                {
                    MessageDxUtil.ShowTips("请输入参数名称");
                    return;
                }

                if (string.IsNullOrWhiteSpace(paramCode))
                {
                    MessageDxUtil.ShowTips("请输入参数代码！");
                    return;
                }

                // Comparing with the focused row's current code skips the duplicate search when
                // the code is unchanged. If the code changed, any existing row with the new code
                // blocks the edit.
                if (selectedParamterModel.ParamCode != paramCode)
                {
                    foreach (var itemCode in selectedReportModel.ParamterModelList.Where(p => p.ParamCode == paramCode))
                    {
                        MessageDxUtil.ShowTips("参数代码【" + itemCode.ParamCode + "】已存在，请修改！");
                        return;
                    }
                }

                if (string.IsNullOrWhiteSpace(paramType))
                {
                    MessageDxUtil.ShowTips("请输入参数类型");
                    return;
                }

                if (string.IsNullOrWhiteSpace(paramRequired))
                {
                    MessageDxUtil.ShowTips("请输入是否必填");
                    return;
                }

                if (string.IsNullOrWhiteSpace(paramIsOneKeyExport))
                {
                    MessageDxUtil.ShowTips("请输入是否一键导出");
                    return;
                }

                if (paramIsOneKeyExport == IsOneKeyExportEnum.Y.ToString() && string.IsNullOrWhiteSpace(paramOneKeyExportSource))
                {
                    MessageDxUtil.ShowTips("请输入一键导出关联");
                    return;
                }

                // The focused ParamterModel is updated field by field in place rather than
                // replaced, so the same object stays in the report's parameter list.
                selectedParamterModel.ParamCode = paramCode;
                selectedParamterModel.ParamName = paramName;
                selectedParamterModel.ParamType = paramType;
                selectedParamterModel.ParamRequired = paramRequired;
                selectedParamterModel.ParamSql = paramSql;
                selectedParamterModel.ParamSourceType = paramSourceType;
                selectedParamterModel.ParamSource = paramSource;
                selectedParamterModel.ParamOrder = paramOrder;
                selectedParamterModel.DefaultValue = defaultValue;
                selectedParamterModel.DesignValue = designValue;
                selectedParamterModel.ParamState = paramState;
                selectedParamterModel.ParamIsOneKeyExport = paramIsOneKeyExport;
                selectedParamterModel.ParamOneKeyExportSource = paramOneKeyExportSource;
                MessageDxUtil.ShowTips("编辑成功！");
            }
            catch (Exception ex)
            {
                MessageDxUtil.ShowError("程序异常：\r\n" + ex.Message);
            }
        }

        #endregion

        #region  删除参数事件

        /// <summary>
        /// 删除参数事件
        /// </summary>
        /// <param name="sender">触发对象</param>
        /// <param name="e">路由事件参数</param>
        private void btnDeleteParameter_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Checked rows are copied into a list first, because removing items from a
                // collection while a LINQ query enumerates it throws. Candidates come from the
                // view model's list, but removal goes to selectedReportModel.ParamterModelList.
                // With no focused report that access throws, and the catch shows the error.
                var paramList = _reportSettingModel.ParamterModelList.Where(z => z.IsSelected).ToList();   //小勾判断

                if (paramList.Any())
                {
                    foreach (var paramterModel in paramList)
                    {
                        selectedReportModel.ParamterModelList.Remove(paramterModel);
                    }
                }
                else
                {
                    MessageDxUtil.ShowTips("请勾选要删除的参数行");
                    return;
                }

                MessageDxUtil.ShowTips("删除成功！");
            }
            catch (Exception ex)
            {
                MessageDxUtil.ShowError("程序异常：\r\n" + ex.Message);
            }
        }

        #endregion

        #region 启用参数事件

        /// <summary>
        /// 启用参数事件
        /// </summary>
        /// <param name="sender">触发对象</param>
        /// <param name="e">路由事件参数</param>
        private void btnStartParameter_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Sets the Enable state name on each checked parameter. Batch export sizing counts
                // a parameter as active when its state is empty or this name.
                var paramList = _reportSettingModel.ParamterModelList.Where(z => z.IsSelected).ToList();
                if (paramList.Any())
                {
                    foreach (var paramterModel in paramList)
                    {
                        paramterModel.ParamState = ParamStateEnum.Enable.ToString();
                    }
                }
                else
                {
                    MessageDxUtil.ShowTips("请勾选要启用的参数行");
                    return;
                }

                MessageDxUtil.ShowTips("启用成功！");
            }
            catch (Exception ex)
            {
                MessageDxUtil.ShowError("程序异常：\r\n" + ex.Message);
            }
        }

        #endregion

        #region 禁用参数事件

        /// <summary>
        /// 禁用参数事件
        /// </summary>
        /// <param name="sender">触发对象</param>
        /// <param name="e">路由事件参数</param>
        private void btnStopParameter_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Sets the Disable state name on each checked parameter, which removes it from the
                // active count used by batch export sizing.
                var paramList = _reportSettingModel.ParamterModelList.Where(z => z.IsSelected).ToList();
                if (paramList.Any())
                {
                    foreach (var paramterModel in paramList)
                    {
                        paramterModel.ParamState = ParamStateEnum.Disable.ToString();
                    }
                }
                else
                {
                    MessageDxUtil.ShowTips("请勾选要停用的参数行");
                    return;
                }

                MessageDxUtil.ShowTips("停用成功！");
            }
            catch (Exception ex)
            {
                MessageDxUtil.ShowError("程序异常：\r\n" + ex.Message);
            }
        }

        #endregion

        #region 刷新下拉列表数据源

        /// <summary>
        /// 刷新下拉列表数据源
        /// </summary>
        /// <param name="sender">触发对象</param>
        /// <param name="e">路由事件参数</param>
        private void ParameterSourceRefresh_MouseDown(object sender, MouseButtonEventArgs e)
        {
            try
            {
                // Acts only for the four data-source types; for any other type the click does
                // nothing. It requires a type, a source type and a source, then rebuilds the
                // editors. The rebuild re-runs the decode or SQL query inside
                // GetDropDownListDataSource and reloads the dropdown items.
                if (ParameterTypeArray.Contains(ComboParameterType.EditValue))
                {
                    var paramType = ComboParameterType.EditValue.ToRunTimeStr();
                    var paramSourceType = _reportSettingModel.ParameterSourceType;
                    var paramSource = _reportSettingModel.ParameterSource;
                    if (string.IsNullOrWhiteSpace(paramType))
                    {
                        MessageDxUtil.ShowTips("请输入参数类型");
                        return;
                    }

                    if (string.IsNullOrWhiteSpace(paramSourceType))
                    {
                        MessageDxUtil.ShowTips("请输入参数源类型");
                        return;
                    }

                    if (string.IsNullOrWhiteSpace(paramSource))
                    {
                        MessageDxUtil.ShowTips("请输入参数数据源");
                        return;
                    }

                    var paramterModel = GetCurrentParamterModelNoTips();
                    SwitchControlByParamType(paramterModel);
                }
            }
            catch (Exception ex)
            {
                MessageDxUtil.ShowError("参数配置异常：\r\n" + ex.Message);
            }
        }

        /// <summary>
        /// 清空参数源数据
        /// </summary>
        /// <param name="sender">触发对象</param>
        /// <param name="e">路由事件参数</param>
        private void ParameterSourceClear_MouseDown(object sender, MouseButtonEventArgs e)
        {
            try
            {
                // Clears only the two source fields. The dropdown editors keep their previous item
                // lists until the next rebuild.
                _reportSettingModel.ParameterSourceType = string.Empty;
                _reportSettingModel.ParameterSource = string.Empty;
            }
            catch (Exception ex)
            {
                MessageDxUtil.ShowError("参数配置异常：\r\n" + ex.Message);
            }
        }

        #endregion

        #region 导出配置

        /// <summary>
        /// 导入配置
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">e</param>
        private void barImportConfig_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e)
        {
            try
            {
                // When the user asks for a backup, the flag is reset and the export handler runs
                // synchronously. That handler sets _configExported only after a folder was chosen
                // and the zip was written, so cancelling or failing the backup also cancels the
                // import. Answering No imports without a backup.
                if (MessageDxUtil.ShowYesNoAndTips("是否先导出一个备份文件到本地?") == MessageBoxResult.Yes)
                {
                    _configExported = false;
                    barExportConfig_ItemClick(null, null);

                    if (_configExported)
                    {
                        ImportConfig();
                    }
                }
                else
                {
                    ImportConfig();
                }
            }
            catch (Exception ex)
            {
                MessageDxUtil.ShowTips("导入异常：" + ex.Message);
            }
        }

        private void ImportConfig()
        {
            var dialog = new System.Windows.Forms.OpenFileDialog();
            dialog.Title = "选择要导进来的配置文件";
            dialog.Filter = "zip文件|*.zip";
            dialog.FileName = string.Empty;
            dialog.FilterIndex = 1;
            dialog.RestoreDirectory = true;
            dialog.DefaultExt = "zip";

            var result = dialog.ShowDialog();
            if (result == System.Windows.Forms.DialogResult.OK)
            {
                var validfile = false;

                var path = dialog.FileName;

                // The archive is accepted only if some entry, at any folder depth, has the file
                // name ReportConfig.xml; ZipArchiveEntry.Name is the part after the last slash.
                // The archive is disposed before any local files are touched.
                using (var archive = ZipFile.Open(path, ZipArchiveMode.Read))
                {
                    validfile = archive.Entries.Where(p => p.Name == "ReportConfig.xml").Count() > 0;
                }

                if (!validfile)
                {
                    MessageDxUtil.ShowError("文件来源有误，请选择正确的文件导入！");
                    return;
                }

                // Existing data is removed before extracting: the template folder recursively and
                // each file in the array, here the config file. ZipFile.ExtractToDirectory throws
                // when a target file already exists, so these must be gone first.
                Directory.Delete(ReportFilePath.DefaultReportTemplateDir, true);
                var files = new string[] { ReportFilePath.DefaultReportConfigPath };
                for (int i = 0; i < files.Length; i++)
                {
                    File.Delete(files[i]);
                }

                // Entries are extracted under DefaultReportConfigDir with their stored paths.
                // CompressionConfig stores templates under their folder name and the config file
                // at the root. LoadData and LoadControl then reload the grid, discarding unsaved
                // edits.
                ZipFile.ExtractToDirectory(path, ReportFilePath.DefaultReportConfigDir);
                LoadData();
                LoadControl();
                MessageDxUtil.ShowTips("导入成功！");
            }
        }

        /// <summary>
        /// 导出配置
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">e</param>
        private void barExportConfig_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e)
        {
            // savePath is declared outside the try so the catch can delete a partly written zip.
            var savePath = string.Empty;

            try
            {
                var folderBrowserDialog = new System.Windows.Forms.FolderBrowserDialog();       
                folderBrowserDialog.Description = "选择要导出的路径";
                var result = folderBrowserDialog.ShowDialog();
                if (result == System.Windows.Forms.DialogResult.OK)
                {

                    // Builds a new folder for each export from the chosen path, a fixed subfolder,
                    // and a timestamp in yyyyMMddHHmmssfff form, so exports made at different
                    // milliseconds use different folders. The zip file name carries its own
                    // timestamp, taken from a second DateTime.Now call.
                    var saveDir = folderBrowserDialog.SelectedPath + "\\Northwind报表导出数据\\" + DateTime.Now.ToString("yyyyMMddHHmmssfff") + "_配置导出" + "\\";
                    savePath = saveDir + "\\" + DateTime.Now.ToString("yyyyMMddHHmmssfff") + "_报表配置.zip";
                    CompressionConfig(saveDir, savePath);
                    MessageDxUtil.ShowTips("导出成功！");
                    // Process.Start on a folder path opens it in the Windows shell. The flag is
                    // set last, so it becomes true only after compression, the tip and the folder
                    // open all completed.
                    System.Diagnostics.Process.Start(saveDir);
                    _configExported = true;
                }
            }
            catch (Exception ex)
            {
                if (File.Exists(savePath))
                {
                    File.Delete(savePath);
                }

                MessageDxUtil.ShowTips("导出异常：" + ex.Message);
            }
        }

        /// <summary>
        /// 配置压缩
        /// </summary>
        /// <param name="saveDir">保存目录</param>
        /// <param name="savePath">保存路径</param>
        private static void CompressionConfig(string saveDir, string savePath)
        {
            // Builds the archive in two passes. CreateFromDirectory with includeBaseDirectory true
            // stores every template under the template folder's own name; it throws if savePath
            // already exists. The zip is then reopened in Update mode, and each file in the array,
            // here only the config file, is added at the archive root under its bare file name.
            if (!Directory.Exists(saveDir))
            {
                Directory.CreateDirectory(saveDir);
            }

            ZipFile.CreateFromDirectory(ReportFilePath.DefaultReportTemplateDir, savePath, CompressionLevel.Fastest, true);

            using (var zipStream = new FileStream(savePath, FileMode.Open))
            {
                using (var archive = new ZipArchive(zipStream, ZipArchiveMode.Update))
                {
                    var files = new string[] { ReportFilePath.DefaultReportConfigPath };
                    for (int i = 0; i < files.Length; i++)
                    {
                        var file = files[i];
                        var fileName = Path.GetFileName(file);
                        var entry = archive.CreateEntry(fileName);
                        using (var entryStream = entry.Open())
                        {
                            // Reads the whole file into memory and writes it to the entry stream.
                            // Disposing the archive at the end of the outer using block writes the
                            // updated zip to disk.
                            var bytes = File.ReadAllBytes(file);
                            entryStream.Write(bytes, 0, bytes.Length);
                        }
                    }
                }
            }
        }

        #endregion

        #region 参数类型切换事件

        /// <summary>
        /// 参数类型切换事件
        /// </summary>
        /// <param name="sender">触发对象</param>
        /// <param name="e">路由事件参数</param>
        private void ComboParameterType_SelectedIndexChanged(object sender, RoutedEventArgs e)
        {
            try
            {
                // The source type and source editors are enabled only for the four data-source
                // types.
                if (!ParameterTypeArray.Contains(ComboParameterType.EditValue))
                {
                    ComboParameterSourceType.IsEnabled = false;
                    txtParameterSource.IsEnabled = false;
                }
                else
                {
                    ComboParameterSourceType.IsEnabled = true;
                    txtParameterSource.IsEnabled = true;
                }

                // Skipped right after a row selection that changed the type (see
                // GridTemplate2_CurrentItemChanged). Otherwise, returning to the focused row's
                // stored type restores its stored default, design and source values. Choosing any
                // other type records it in ParameterType and blanks default and design, so the new
                // editors start empty. Example: for a DateSelect row, picking SingleText then
                // DateSelect again restores the row's stored date values.
                if (!isRowSelect)
                {
                    if (selectedParamterModel != null && ComboParameterType.EditValue.ToRunTimeStr() == selectedParamterModel.ParamType)
                    {
                        _reportSettingModel.ParameterDefaultValue = selectedParamterModel.DefaultValue;
                        _reportSettingModel.ParameterDesignValue = selectedParamterModel.DesignValue;
                        _reportSettingModel.ParameterSourceType = selectedParamterModel.ParamSourceType;
                        _reportSettingModel.ParameterSource = selectedParamterModel.ParamSource;
                    }
                    else
                    {
                        _reportSettingModel.ParameterType = ComboParameterType.EditValue.ToRunTimeStr();
                        _reportSettingModel.ParameterDefaultValue = string.Empty;
                        _reportSettingModel.ParameterDesignValue = string.Empty;
                    }

                    var paramterModel = GetCurrentParamterModelNoTips();
                    SwitchControlByParamType(paramterModel);
                }

                // Cleared on every pass, so the flag suppresses at most one type change.
                isRowSelect = false;
            }
            catch (Exception ex)
            {
                MessageDxUtil.ShowError("参数配置异常：\r\n" + ex.Message);
            }
        }
        #endregion

        #region 根据参数类型切换控件

        /// <summary>
        /// 切换控件
        /// </summary>
        /// <param name="item">参数行模型</param>
        public void SwitchControlByParamType(ParamterModel item)
        {
            // Works in two steps. For the four data-source types, a DataTable with value and
            // display column names is prepared. Then all sixteen editors are collapsed, and the
            // pair for item.ParamType is shown and filled with the item's stored values. A null
            // item or empty type goes to the else branch instead.
            if (item != null && !string.IsNullOrWhiteSpace(item.ParamType))
            {
                var tblDatas = new DataTable();
                string ValueMember = string.Empty;
                string DisplayMember = string.Empty;
                // Only data-source types load anything. For other types tblDatas stays an empty
                // table that no case uses.
                if (ParameterTypeArray.Contains(item.ParamType))
                {
                    GetDropDownListDataSource(item, ref tblDatas, ref ValueMember, ref  DisplayMember);
                }

                // Collapsing every editor first means exactly one pair is visible afterwards,
                // whatever was shown before.
                TextEditDefaultValue.Visibility = Visibility.Collapsed;
                TextEditDesignValue.Visibility = Visibility.Collapsed;
                MemoEditDefaultValue.Visibility = Visibility.Collapsed;
                MemoEditDesignValue.Visibility = Visibility.Collapsed;
                DateEditDefaultValue.Visibility = Visibility.Collapsed;
                DateEditDesignValue.Visibility = Visibility.Collapsed;
                DateTimeEditDefaultValue.Visibility = Visibility.Collapsed;
                DateTimeEditDesignValue.Visibility = Visibility.Collapsed;
                ComboBoxEditDefaultValue.Visibility = Visibility.Collapsed;
                ComboBoxEditDesignValue.Visibility = Visibility.Collapsed;
                MutiDropDefaultValue.Visibility = Visibility.Collapsed;
                MutiDropDesignValue.Visibility = Visibility.Collapsed;
                LookUpEditDefaultValue.Visibility = Visibility.Collapsed;
                LookUpEditDesignValue.Visibility = Visibility.Collapsed;
                MutiSelectDefaultValue.Visibility = Visibility.Collapsed;
                MutiSelectDesignValue.Visibility = Visibility.Collapsed;

                switch (item.ParamType)
                {
                    case "SingleText":
                        TextEditDefaultValue.Visibility = Visibility.Visible;
                        TextEditDesignValue.Visibility = Visibility.Visible;
                        TextEditDefaultValue.EditValue = item.DefaultValue;
                        TextEditDesignValue.EditValue = item.DesignValue;
                        break;
                    case "MutiText":
                        MemoEditDefaultValue.Visibility = Visibility.Visible;
                        MemoEditDesignValue.Visibility = Visibility.Visible;
                        MemoEditDefaultValue.EditValue = item.DefaultValue;
                        MemoEditDesignValue.EditValue = item.DesignValue;
                        break;
                    case "DateSelect":
                        DateEditDefaultValue.Visibility = Visibility.Visible;
                        DateEditDesignValue.Visibility = Visibility.Visible;
                        DateEditDefaultValue.EditValue = item.DefaultValue;
                        DateEditDesignValue.EditValue = item.DesignValue;
                        break;
                    case "TimeSelect":
                        DateTimeEditDefaultValue.Visibility = Visibility.Visible;
                        DateTimeEditDesignValue.Visibility = Visibility.Visible;
                        DateTimeEditDefaultValue.EditValue = item.DefaultValue;
                        DateTimeEditDesignValue.EditValue = item.DesignValue;
                        break;
                    // Both dropdown editors share the same DataTable instance. EditValue is
                    // assigned last, after ItemsSource and the member names are in place.
                    case "SingleDropDown":
                        ComboBoxEditDefaultValue.Visibility = Visibility.Visible;
                        ComboBoxEditDefaultValue.ItemsSource = tblDatas;
                        ComboBoxEditDefaultValue.ValueMember = ValueMember;
                        ComboBoxEditDefaultValue.DisplayMember = DisplayMember;
                        ComboBoxEditDesignValue.Visibility = Visibility.Visible;
                        ComboBoxEditDesignValue.ItemsSource = tblDatas;
                        ComboBoxEditDesignValue.ValueMember = ValueMember;
                        ComboBoxEditDesignValue.DisplayMember = DisplayMember;
                        ComboBoxEditDefaultValue.EditValue = item.DefaultValue;
                        ComboBoxEditDesignValue.EditValue = item.DesignValue;
                        break;
                    case "MutiDropDown":
                        MutiDropDefaultValue.Visibility = Visibility.Visible;
                        MutiDropDefaultValue.ItemsSource = tblDatas;
                        MutiDropDefaultValue.ValueMember = ValueMember;
                        MutiDropDefaultValue.DisplayMember = DisplayMember;
                        MutiDropDesignValue.Visibility = Visibility.Visible;
                        MutiDropDesignValue.ItemsSource = tblDatas;
                        MutiDropDesignValue.ValueMember = ValueMember;
                        MutiDropDesignValue.DisplayMember = DisplayMember;
                        // Multi-select editors hold a list value. The stored string is converted
                        // here with StringToList and back with ListToString in
                        // GetSwitchControlValue, so the two conversions must use the same format.
                        MutiDropDefaultValue.EditValue = item.DefaultValue.StringToList();
                        MutiDropDesignValue.EditValue = item.DesignValue.StringToList();
                        break;
                    case "SingleLookUp":
                        LookUpEditDefaultValue.Visibility = Visibility.Visible;
                        LookUpEditDefaultValue.ItemsSource = tblDatas;
                        LookUpEditDefaultValue.ValueMember = ValueMember;
                        LookUpEditDefaultValue.DisplayMember = DisplayMember;
                        LookUpEditDesignValue.Visibility = Visibility.Visible;
                        LookUpEditDesignValue.ItemsSource = tblDatas;
                        LookUpEditDesignValue.ValueMember = ValueMember;
                        LookUpEditDesignValue.DisplayMember = DisplayMember;
                        LookUpEditDefaultValue.EditValue = item.DefaultValue;
                        LookUpEditDesignValue.EditValue = item.DesignValue;
                        break;
                    case "MutiLookUp":
                        MutiSelectDefaultValue.Visibility = Visibility.Visible;
                        MutiSelectDefaultValue.ItemsSource = tblDatas;
                        MutiSelectDefaultValue.ValueMember = ValueMember;
                        MutiSelectDefaultValue.DisplayMember = DisplayMember;
                        MutiSelectDesignValue.Visibility = Visibility.Visible;
                        MutiSelectDesignValue.ItemsSource = tblDatas;
                        MutiSelectDesignValue.ValueMember = ValueMember;
                        MutiSelectDesignValue.DisplayMember = DisplayMember;
                        MutiSelectDefaultValue.EditValue = item.DefaultValue.StringToList();
                        MutiSelectDesignValue.EditValue = item.DesignValue.StringToList();
                        break;
                    // Any type without its own case, including unknown names, uses the single-line
                    // text editors.
                    default:
                        TextEditDefaultValue.Visibility = Visibility.Visible;
                        TextEditDesignValue.Visibility = Visibility.Visible;
                        TextEditDefaultValue.EditValue = item.DefaultValue;
                        TextEditDesignValue.EditValue = item.DesignValue;
                        break;

                }
            }
            else
            {
                // With no item or no type, the text pair is shown and emptied. The other editors
                // are collapsed but keep whatever values they had.
                TextEditDefaultValue.Visibility = Visibility.Visible;
                TextEditDesignValue.Visibility = Visibility.Visible;
                MemoEditDefaultValue.Visibility = Visibility.Collapsed;
                MemoEditDesignValue.Visibility = Visibility.Collapsed;
                DateEditDefaultValue.Visibility = Visibility.Collapsed;
                DateEditDesignValue.Visibility = Visibility.Collapsed;
                DateTimeEditDefaultValue.Visibility = Visibility.Collapsed;
                DateTimeEditDesignValue.Visibility = Visibility.Collapsed;
                ComboBoxEditDefaultValue.Visibility = Visibility.Collapsed;
                ComboBoxEditDesignValue.Visibility = Visibility.Collapsed;
                LookUpEditDefaultValue.Visibility = Visibility.Collapsed;
                LookUpEditDesignValue.Visibility = Visibility.Collapsed;
                MutiDropDefaultValue.Visibility = Visibility.Collapsed;
                MutiDropDesignValue.Visibility = Visibility.Collapsed;
                MutiSelectDefaultValue.Visibility = Visibility.Collapsed;
                MutiSelectDesignValue.Visibility = Visibility.Collapsed;
                TextEditDefaultValue.EditValue = string.Empty;
                TextEditDesignValue.EditValue = string.Empty;
            }
        }

        /// <summary>
        /// Reverse of SwitchControlByParamType: it reads default and design values from the editor
        /// pair that method shows for the same type. It uses the same case labels and fallback, so
        /// a type added to one switch must be added to the other. Dates become strings through
        /// ToShortDateString and ToDateTimeString on the editor values, and multi-selects through
        /// ListToString.
        /// </summary>
        private void GetSwitchControlValue(string paramType, ref string DefaultValue, ref string DesignValue)
        {
            switch (paramType)
            {
                case "SingleText":
                    DefaultValue = TextEditDefaultValue.EditValue.ToRunTimeStr();
                    DesignValue = TextEditDesignValue.EditValue.ToRunTimeStr();
                    break;
                case "MutiText":
                    DefaultValue = MemoEditDefaultValue.EditValue.ToRunTimeStr();
                    DesignValue = MemoEditDesignValue.EditValue.ToRunTimeStr();
                    break;
                case "DateSelect":
                    DefaultValue = DateEditDefaultValue.EditValue.ToShortDateString();
                    DesignValue = DateEditDesignValue.EditValue.ToShortDateString();
                    break;
                case "TimeSelect":
                    DefaultValue = DateTimeEditDefaultValue.EditValue.ToDateTimeString();
                    DesignValue = DateTimeEditDesignValue.EditValue.ToDateTimeString();
                    break;
                case "SingleDropDown":
                    DefaultValue = ComboBoxEditDefaultValue.EditValue.ToRunTimeStr();
                    DesignValue = ComboBoxEditDesignValue.EditValue.ToRunTimeStr();
                    break;
                case "MutiDropDown":
                    DefaultValue = MutiDropDefaultValue.EditValue.ListToString();
                    DesignValue = MutiDropDesignValue.EditValue.ListToString();
                    break;
                case "SingleLookUp":
                    DefaultValue = LookUpEditDefaultValue.EditValue.ToRunTimeStr();
                    DesignValue = LookUpEditDesignValue.EditValue.ToRunTimeStr();
                    break;
                case "MutiLookUp":
                    DefaultValue = MutiSelectDefaultValue.EditValue.ListToString();
                    DesignValue = MutiSelectDesignValue.EditValue.ListToString();
                    break;
                default:
                    DefaultValue = TextEditDefaultValue.EditValue.ToRunTimeStr();
                    DesignValue = TextEditDesignValue.EditValue.ToRunTimeStr();
                    break;
            }
        }
        #endregion

        #region 获取下拉列表数据源

        /// <summary>
        /// 获取下拉列表数据源
        /// </summary>
        /// <param name="item">参数行模型</param>
        /// <param name="tblDatas">下拉列表数据源</param>
        /// <param name="ValueMember">值显示字段名称</param>
        /// <param name="DisplayMember">文本显示字段名称</param>
        public static void GetDropDownListDataSource(ParamterModel item, ref DataTable tblDatas, ref string ValueMember, ref string DisplayMember)
        {
            //下拉列表集合
            if (!string.IsNullOrWhiteSpace(item.ParamSource))
            {
                // ParamSource holds a type prefix followed by Base64 of UTF-8 text, and the prefix
                // must match the source type. A KeyPair source must start with KeyPair:, and its 8
                // characters are removed with Remove(0, 8); a SqlSource must start with Sql:,
                // whose 4 characters are removed. A mismatched prefix or another source type
                // leaves tblDatas as the caller passed it. Malformed Base64 makes
                // Convert.FromBase64String throw FormatException to the caller.
                if (item.ParamSourceType == ParamSourceTypeEnum.KeyPair.ToString())
                {
                    if (!string.IsNullOrWhiteSpace(item.ParamSource) && item.ParamSource.StartsWith("KeyPair:"))
                    {
                        var base64 = item.ParamSource.Remove(0, 8);
                        var sql = Encoding.UTF8.GetString(Convert.FromBase64String(base64));
                        // ToTable turns the decoded text into a table; its first column becomes
                        // the value member and its second the display member. This branch returns
                        // before the padding loop, so the table needs at least two columns or
                        // Columns[1] throws.
                        tblDatas = sql.ToTable();
                        ValueMember = tblDatas.Columns[0].ColumnName;
                        DisplayMember = tblDatas.Columns[1].ColumnName;
                        return;
                    }
                }
                else if (item.ParamSourceType == ParamSourceTypeEnum.SqlSource.ToString())
                {
                    if (!string.IsNullOrWhiteSpace(item.ParamSource) && item.ParamSource.StartsWith("Sql:"))
                    {
                        var base64 = item.ParamSource.Remove(0, 4);
                        var sql = Encoding.UTF8.GetString(Convert.FromBase64String(base64));
                        // The decoded query runs through SQLiteHelper.Query. A DataSet with no
                        // tables shows a tip and yields an empty table. Otherwise the first table
                        // is used after its integer columns are converted to strings.
                        var dataSet = SQLiteHelper.Query(sql);
                        var dt = dataSet.Tables.Count > 0 ? dataSet.Tables[0] : null;
                        if (dt == null)
                        {
                            MessageDxUtil.ShowTips("下拉列表的参数数据源SQL不正确！");
                            tblDatas = new DataTable();
                        }
                        else
                        {
                            tblDatas = UpdateDataColumnDataType(dt);
                        }
                    }
                }
            }

            // Pads the table to at least two columns named 列 plus the column index, so the value
            // and display members always exist. Example: a one-column SQL result gets 列1 added,
            // while an empty table gets 列0 and 列1, making ValueMember 列0 and DisplayMember 列1.
            for (int i = tblDatas.Columns.Count; i < 2; i++)
            {
                tblDatas.Columns.Add(new System.Data.DataColumn("列" + i, typeof(String)));
            }

            ValueMember = tblDatas.Columns[0].ColumnName;
            DisplayMember = tblDatas.Columns[1].ColumnName;
        }

        /// <summary>
        /// 整数列转字符串
        /// </summary>
        /// <param name="argDataTable">argDataTable</param>
        /// <returns>返回结果</returns>
        private static DataTable UpdateDataColumnDataType(DataTable argDataTable)
        {
            // Clone copies the schema without rows. A column's DataType can only be changed while
            // the table holds no data, so the Int32 columns are switched to string before any row
            // is copied. Only exact Int32 columns are converted; Int64 and other numeric columns
            // keep their type.
            DataTable dtResult = argDataTable.Clone();
            foreach (DataColumn drColumn in dtResult.Columns)
            {
                if (drColumn.DataType.FullName == typeof(int).FullName)
                {
                    drColumn.DataType = typeof(string);
                }
            }

            // Copies each row value by value, passing Int32 values through Convert.ToString; for
            // example, 42 becomes "42". A DBNull in such a column converts to an empty string.
            foreach (DataRow drRowIN in argDataTable.Rows)
            {
                DataRow drRowOut = dtResult.NewRow();
                foreach (DataColumn drColumn in argDataTable.Columns)
                {
                    if (drColumn.DataType.FullName == typeof(int).FullName)
                    {
                        drRowOut[drColumn.ColumnName] = Convert.ToString(drRowIN[drColumn.ColumnName]);
                    }
                    else
                    {
                        drRowOut[drColumn.ColumnName] = drRowIN[drColumn.ColumnName];
                    }
                }

                dtResult.Rows.Add(drRowOut);
            }

            return dtResult;
        }
        #endregion

        #region 从界面获取当前参数块行

        /// <summary>
        /// 从界面获取当前参数块行
        /// </summary>
        /// <returns>当前参数块行</returns>
        private ParamterModel GetCurrentParamterModelNoTips()
        {
            // Builds a throwaway ParamterModel from the form, used only to drive
            // SwitchControlByParamType. It is never added to a list, so its fresh Id is not used.
            // The type comes from the combo's EditValue rather than ParameterType, so the editors
            // follow what the combo shows. Nothing is validated, so no tips are shown.
            var paramterModel = new ParamterModel();
            paramterModel.Id = Guid.NewGuid().ToString("N");
            paramterModel.ParamCode = _reportSettingModel.ParameterCode;
            paramterModel.ParamName = _reportSettingModel.ParameterName;
            paramterModel.ParamType = ComboParameterType.EditValue.ToRunTimeStr();
            paramterModel.ParamRequired = _reportSettingModel.ParameterRequired;
            paramterModel.ParamSql = _reportSettingModel.ParameterSql;
            paramterModel.ParamSourceType = _reportSettingModel.ParameterSourceType;
            paramterModel.ParamSource = _reportSettingModel.ParameterSource;
            paramterModel.ParamOrder = _reportSettingModel.ParameterSort;
            paramterModel.DefaultValue = _reportSettingModel.ParameterDefaultValue;
            paramterModel.DesignValue = _reportSettingModel.ParameterDesignValue;
            paramterModel.ParamState = _reportSettingModel.ParameterState;
            paramterModel.ParamIsOneKeyExport = _reportSettingModel.ParameterIsOneKeyExport;
            paramterModel.ParamOneKeyExportSource = _reportSettingModel.ParameterOneKeyExportSource;
            return paramterModel;
        }
        #endregion

        #endregion

        #region 删除模板
        /// <summary>
        /// 删除模板
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">e</param>
        private void barDeleteTemplate_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e)
        {
            // Checked rows take priority; only when none are checked is the focused row deleted.
            // Example: three rows checked and a fourth focused deletes just the three.
            GridTemplate.Focus();
            var reports = new List<ReportModel>();
            if (_reportSettingModel.ReportModelList != null && _reportSettingModel.ReportModelList.Count > 0)
            {
                reports = _reportSettingModel.ReportModelList.Where(x => x.IsSelect).ToList();
                if (reports.Count <= 0 && selectedReportModel != null)
                {
                    reports.Add(selectedReportModel);
                }
            }

            if (reports == null || reports.Count <= 0)
            {
                MessageDxUtil.ShowTips("请选择报表");
                return;
            }

            // After confirmation, the standard config is reloaded from disk so removals apply to
            // the current file contents. For each report, DeleteReportTemplate runs first; when it
            // returns false, the row stays and any text it added to msg is kept. Only after it
            // succeeds is the row removed from the grid list and its entries from
            // _standardConfigs.
            if (MessageDxUtil.ShowYesNoAndTips("是否确认删除?") == MessageBoxResult.Yes)
            {
                var msg = string.Empty;
                _standardConfigs = ReportConfigBusiness.GetStandardConfig(ReportFilePath.DefaultReportConfigPath);
                foreach (var temp in reports)
                {
                    try
                    {
                        if (!ReportBusiness.DeleteReportTemplate(temp.Id, ref msg))
                        {
                            continue;
                        }

                        _reportSettingModel.ReportModelList.Remove(temp);
                        _standardConfigs.Configs.RemoveAll(x => x.Id == temp.Id);
                    }
                    catch (Exception ex)
                    {
                        // On an exception, the removals made so far are saved, the combined
                        // message is shown and the loop stops; the remaining reports are not
                        // processed.
                        msg += ex.Message;
                        ReportConfigBusiness.SaveStandardConfig(_standardConfigs, ref msg);
                        MessageDxUtil.ShowError(msg);
                        return;
                    }
                }

                // The config is saved once after the loop. msg collects text from every failed
                // deletion and from the save, and any text there is shown as an error instead of
                // the success tip.
                ReportConfigBusiness.SaveStandardConfig(_standardConfigs, ref msg);
                GridTemplate.RefreshData();
                if (!string.IsNullOrWhiteSpace(msg))
                {
                    MessageDxUtil.ShowError(msg);
                    return;
                }

                MessageDxUtil.ShowTips("删除成功");

            }
        }
        #endregion

        #region 保存
        /// <summary>
        /// 保存
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">e</param>
        private void barSaveTemplate_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e)
        {
            try
            {
                // Three checks over all rows, each stopping the save with a tip. No name may be
                // empty; IsNullOrEmpty is used, so a name of only spaces passes here. No two names
                // may be equal, judged by grouping on the exact name. Every name must pass
                // FileUtil.IsFileNameValid. Example: names A, A and B group into A with two rows,
                // so the save is refused.
                GridTemplate.Focus();
                var count = _reportSettingModel.ReportModelList.Count(x => string.IsNullOrEmpty(x.Name));
                if (count > 0)
                {
                    MessageDxUtil.ShowTips("报表名称不能为空");
                    return;
                }

                var isSame = _reportSettingModel.ReportModelList.GroupBy(x => x.Name).Where(g => g.Count() > 1).Count() > 0;
                if (isSame)
                {
                    MessageDxUtil.ShowTips("报表名称不能相同");
                    return;
                }

                var isFileNameValid = true;
                foreach (ReportModel report in _reportSettingModel.ReportModelList)
                {
                    if (!FileUtil.IsFileNameValid(report.Name))
                    {
                        isFileNameValid = false;
                    }
                }

                if (!isFileNameValid)
                {
                    MessageDxUtil.ShowTips("文件名不合法，请重新命名！");
                    return;
                }

                string msg = string.Empty;
                if (_reportSettingModel.ReportModelList != null)
                {
                    // The whole list is copied into a new List and handed over in one call, and
                    // errors arrive only through msg. The success tip after the try is reached
                    // only when no check failed and msg stayed empty.
                    ReportConfigBusiness.SaveReportModelConfig(new List<ReportModel>(_reportSettingModel.ReportModelList), ref msg);
                }

                if (!string.IsNullOrWhiteSpace(msg))
                {
                    MessageDxUtil.ShowError(msg);
                    return;
                }
            }
            catch (Exception ex)
            {
                MessageDxUtil.ShowTips("保存失败" + ex.Message);
                return;
            }

            MessageDxUtil.ShowTips("保存成功");
        }
        #endregion

        #region 预览报表
        /// <summary>
        /// 预览报表
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">e</param>
        private void barPreviewTemplate_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e)
        {
            try
            {
                if (selectedReportModel == null)
                {
                    MessageDxUtil.ShowTips("请选择报表");
                    return;
                }

                if (string.IsNullOrWhiteSpace(selectedReportModel.Name))
                {
                    MessageDxUtil.ShowTips("报表名称为空！");
                    return;
                }

                string msg = string.Empty;
                // The preview window is sized to 70% of the work area's width and 90% of its
                // height. msg is filled by the constructor and shown after the modal window
                // closes.
                PreviewReport preview = new PreviewReport(selectedReportModel, true, ref msg)
                {
                    Width = SystemParameters.WorkArea.Size.Width * 0.7,
                    Height = SystemParameters.WorkArea.Size.Height * 0.9
                };
                preview.ShowDialog();

                if (!string.IsNullOrWhiteSpace(msg))
                {
                    MessageDxUtil.ShowError(msg);
                }
            }
            catch (Exception ex)
            {
                MessageDxUtil.ShowError(ex.Message);
            }
        }
        #endregion

        #region SQL检查
        /// <summary>
        /// SQL检查
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">e</param>
        private void barCheckSql_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e)
        {
            string msg = string.Empty;
            try
            {
                // GetPrepareSql builds the SQL text for the focused report, which may be null
                // here. Any message means the check failed, and the text is not shown. Otherwise
                // the result opens in a modal window sized to 40% of the work area's width and 80%
                // of its height.
                var str = ReportBusiness.GetPrepareSql(selectedReportModel, ref msg);
                if (!string.IsNullOrWhiteSpace(msg))
                {
                    MessageDxUtil.ShowTips("检查提示：" + msg);
                    return;
                }

                CheckSqlControl checkSql = new CheckSqlControl(str);
                checkSql.Width = SystemParameters.WorkArea.Size.Width * 0.4;
                checkSql.Height = SystemParameters.WorkArea.Size.Height * 0.8;
                checkSql.ShowDialog();
            }
            catch (Exception ex)
            {
                MessageDxUtil.ShowTips("检查异常：" + ex.Message);
            }
        }
        #endregion

        #region 复制模板
        /// <summary>
        /// 复制模板
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">e</param>
        private void barCopyTemplate_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e)
        {
            try
            {

                // Exactly one report must be checked; zero and several are both refused, with
                // different tips.
                GridTemplate.Focus();
                var reports = _reportSettingModel.ReportModelList.Where(z => z.IsSelect).ToList();
                if (reports.Count == 0)
                {
                    MessageDxUtil.ShowTips("请勾选一个报表复制！");
                    return;
                }

                if (reports.Count > 1)
                {
                    MessageDxUtil.ShowTips("只能勾选一个报表复制！");
                    return;
                }

                // The copy gets a new Id and a name prefixed with 副本_. Each parameter is cloned
                // into a new collection with its own new Id, so the copy owns a separate parameter
                // list.
                var newReport = reports[0].CloneToSame<ReportModel>();
                newReport.Id = Guid.NewGuid().ToString("N");
                newReport.Name = "副本_" + newReport.Name;
                var paramters = new System.Collections.ObjectModel.ObservableCollection<ParamterModel>();
                foreach (var item in reports[0].ParamterModelList)
                {
                    var newItem = item.CloneToSame<ParamterModel>();
                    newItem.Id = Guid.NewGuid().ToString("N");
                    paramters.Add(newItem);
                }

                newReport.ParamterModelList = paramters;
                // Templates are stored as the report Id plus .frx in the template folder, so the
                // copy's template is the source file copied under the new Id. A source without a
                // template file gives a copy without one. The row is inserted before the file
                // copy, and neither change reaches the config until Save.
                string sourceReportPath = ReportFilePath.DefaultReportTemplateDir + "\\" + reports[0].Id + ".frx";
                string targetFileReportFile = ReportFilePath.DefaultReportTemplateDir + "\\" + newReport.Id + ".frx";
                _reportSettingModel.ReportModelList.Insert(0, newReport);
                if (File.Exists(sourceReportPath))
                {
                    File.Copy(sourceReportPath, targetFileReportFile);
                }
            }
            catch (Exception ex)
            {
                MessageDxUtil.ShowTips("复制失败" + ex.Message);
            }
        }
        #endregion

        #region 刷新查看是否存在文件
        /// <summary>
        /// 刷新查看是否存在文件
        /// </summary>
        /// <param name="sender">触发对象</param>
        /// <param name="e">路由event</param>
        private void BtnRefresh_OnItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e)
        {
            try
            {
                // Repeats the constructor's load sequence: prepare the config, toggle the error
                // overlay, then reload data and combo sources. Reloading replaces ReportModelList,
                // so unsaved edits are lost.
                var msg = string.Empty;
                var reportSuccess = ReportConfigBusiness.CreateReportConfigForReportManger(ref msg);
                if (!reportSuccess)
                {
                    LoadTextBlock.Text = msg;
                    LoadGrid.Visibility = Visibility.Visible;
                }
                else
                {
                    LoadGrid.Visibility = Visibility.Collapsed;
                }

                LoadData();
                LoadControl();
            }
            catch (Exception ex)
            {
                LoadTextBlock.Text = "报表配置加载出错：\r\n" + ex.Message;
                LoadGrid.Visibility = Visibility.Visible;
            }
        }
        #endregion

        #region 批量导出报表

        /// <summary>
        /// 批量导出报表
        /// </summary>
        /// <param name="sender">触发对象</param>
        /// <param name="e">路由事件参数</param>
        private void barBatchExport_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e)
        {
            try
            {
                // Works on checked rows only, and every checked row must have a name.
                GridTemplate.Focus();
                var selectReports = _reportSettingModel.ReportModelList.Where(z => z.IsSelect).ToList();
                if (selectReports.Any())
                {
                    if (selectReports.Where(r => string.IsNullOrWhiteSpace(r.Name)).Count() > 0)
                    {
                        MessageDxUtil.ShowTips("报表名称不为空！");
                        return;
                    }

                    // max becomes the largest count of active parameters in any one selected
                    // report; a parameter is active when its state is empty or the Enable name.
                    // The code then groups all active parameters of the selection by type, SQL,
                    // source and source type. The number of groups with more than one member is
                    // integer-divided by the number of selected reports and added to max.
                    int max = 0;
                    List<ParamterModel> paramterModels = new List<ParamterModel>();
                    foreach (var reportModel in selectReports)
                    {
                        paramterModels.AddRange(reportModel.ParamterModelList);
                        var count = reportModel.ParamterModelList.Where(x => string.IsNullOrWhiteSpace(x.ParamState) || x.ParamState == ParamStateEnum.Enable.ToString()).Count();
                        if (count > max)
                        {
                            max = count;
                        }
                    }

                    // Example: two reports with 3 and 5 active parameters give max 5. If two
                    // definitions each occur twice across them, 2 / 2 = 1 is added, so max becomes
                    // 6.
                    max = max + paramterModels.Where(x => string.IsNullOrWhiteSpace(x.ParamState) || x.ParamState == ParamStateEnum.Enable.ToString()).Select(a =>
                                                    new
                                                    {
                                                        ParamType = a.ParamType,
                                                        ParamSql = a.ParamSql,
                                                        ParamSource = a.ParamSource,
                                                        ParamSourceType = a.ParamSourceType,

                                                    }).GroupBy(
                                                        b => new
                                                        {
                                                            ParamType = b.ParamType,
                                                            ParamSql = b.ParamSql,
                                                            ParamSource = b.ParamSource,
                                                            ParamSourceType = b.ParamSourceType,
                                                        }
                                                        ).Select(b => new
                                                        {
                                                            Report = b.Key,
                                                            Count = b.Count()
                                                        }).Where(c => c.Count > 1).Count() / selectReports.Count;

                    var msg = string.Empty;
                    // The window is 400 wide per report and 180 plus 30 per unit of max high,
                    // capped at the work area; for the example above that is 800 by 360. msg from
                    // the constructor is shown after the dialog closes.
                    BatchExport batchExport = new BatchExport(selectReports, true, ref msg)
                    {
                        Width = selectReports.Count * 400,
                        Height = 180 + max * 30,
                        MaxWidth = SystemParameters.WorkArea.Size.Width,
                        MaxHeight = SystemParameters.WorkArea.Size.Height,
                    };
                    batchExport.ShowDialog();

                    if (!string.IsNullOrWhiteSpace(msg))
                    {
                        MessageDxUtil.ShowError(msg);
                    }
                }
                else
                {
                    MessageDxUtil.ShowTips("请勾选要导出的报表行");
                }
            }
            catch (Exception ex)
            {
                MessageDxUtil.ShowTips("批量导出异常：" + ex.Message);
            }
        }
        #endregion

        #region 下拉列表编辑数据源

        /// <summary>
        /// 下拉列表编辑数据源
        /// </summary>
        /// <param name="sender">触发对象</param>
        /// <param name="e">触发事件</param>
        private void txtParameterSource_DefaultButtonClick(object sender, RoutedEventArgs e)
        {
            try
            {
                // Opens the editor matching the source type and passes it the current source
                // string. On OK, the edited string replaces ParameterSource and the refresh
                // handler runs, which re-checks the fields and rebuilds the dropdown editors from
                // the new source. A missing source type, or one other than the two handled here,
                // only shows a tip.
                if (ComboParameterSourceType.EditValue != null)
                {
                    if (ComboParameterSourceType.EditValue.ToString() == ParamSourceTypeEnum.KeyPair.ToString())
                    {
                        EditKeyPairSource wdDialog = new EditKeyPairSource();
                        wdDialog.ParamSource = _reportSettingModel.ParameterSource;
                        bool? res = wdDialog.ShowDialog();
                        if (res == true)
                        {
                            this._reportSettingModel.ParameterSource = wdDialog.ParamSource;
                            wdDialog.Close();
                            ParameterSourceRefresh_MouseDown(null, null);
                        }
                    }
                    else if (ComboParameterSourceType.EditValue.ToString() == ParamSourceTypeEnum.SqlSource.ToString())
                    {
                        EditSqlSource wdDialog = new EditSqlSource();
                        wdDialog.ParamSource = _reportSettingModel.ParameterSource;
                        bool? res = wdDialog.ShowDialog();
                        if (res == true)
                        {
                            this._reportSettingModel.ParameterSource = wdDialog.ParamSource;
                            wdDialog.Close();
                            ParameterSourceRefresh_MouseDown(null, null);
                        }
                    }
                    else
                    {
                        MessageDxUtil.ShowTips("参数源类型不是键值对或SQL源，不能编辑！");
                    }
                }
                else
                {
                    MessageDxUtil.ShowTips("参数源类型不是键值对或SQL源，不能编辑！");
                }
            }
            catch (Exception ex)
            {
                MessageDxUtil.ShowError("参数源数据编辑异常：" + ex.Message);
            }
        }

        /// <summary>
        /// 禁止弹出下拉框
        /// </summary>
        /// <param name="sender">触发对象</param>
        /// <param name="e">触发事件</param>
        private void txtParameterSource_PopupOpening(object sender, DevExpress.Xpf.Editors.OpenPopupEventArgs e)
        {
            // Cancels every popup of the source editor, so its value changes only through the
            // dialogs opened by its button.
            e.Cancel = true;
        }
        #endregion

        #region 预设SQL

        /// <summary>
        /// 订单点击
        /// </summary>
        /// <param name="sender">触发对象</param>
        /// <param name="e">触发事件</param>
        private void btnOrder_Click(object sender, RoutedEventArgs e)
        {
            if (!string.IsNullOrWhiteSpace(_reportSettingModel.SQL))
            {
                if (_reportSettingModel.SQL.IndexOf("/*订单*/") == -1)
                {
                    StringBuilder sql = new StringBuilder();
                    sql.AppendLine(_reportSettingModel.SQL);
                    sql.AppendLine("/*订单*/");
                    sql.AppendLine("Select * from OrderInfo;");
                    _reportSettingModel.SQL = txtSQL.Text = sql.ToString();
                }
                else
                {
                    MessageDxUtil.ShowWarning("生成订单报表SQL可能已存在，请确定！");
                }
            }
            else
            {
                StringBuilder sql = new StringBuilder();
                sql.AppendLine(_reportSettingModel.SQL);
                sql.AppendLine("/*订单*/");
                sql.AppendLine("Select * from OrderInfo;");
                _reportSettingModel.SQL = txtSQL.Text = sql.ToString();
            }
        }

        /// <summary>
        /// 柜体点击
        /// </summary>
        /// <param name="sender">触发对象</param>
        /// <param name="e">触发事件</param>
        private void btnCabinet_Click(object sender, RoutedEventArgs e)
        {
            if (!string.IsNullOrWhiteSpace(_reportSettingModel.SQL))
            {
                if (_reportSettingModel.SQL.IndexOf("/*柜体*/") == -1)
                {
                    StringBuilder sql = new StringBuilder();
                    sql.AppendLine(_reportSettingModel.SQL);
                    sql.AppendLine("/*柜体*/");
                    sql.AppendLine("Select * from Cabinet;");
                    _reportSettingModel.SQL = txtSQL.Text = sql.ToString();
                }
                else
                {
                    MessageDxUtil.ShowWarning("生成柜体报表SQL可能已存在，请确定！");
                }
            }
            else
            {
                StringBuilder sql = new StringBuilder();
                sql.AppendLine(_reportSettingModel.SQL);
                sql.AppendLine("/*柜体*/");
                sql.AppendLine("Select * from Cabinet;");
                _reportSettingModel.SQL = txtSQL.Text = sql.ToString();
            }
        }

        /// <summary>
        /// 板件点击
        /// </summary>
        /// <param name="sender">触发对象</param>
        /// <param name="e">触发事件</param>
        private void btnPanel_Click(object sender, RoutedEventArgs e)
        {
            if (!string.IsNullOrWhiteSpace(_reportSettingModel.SQL))
            {
                if (_reportSettingModel.SQL.IndexOf("/*板件*/") == -1)
                {
                    StringBuilder sql = new StringBuilder();
                    sql.AppendLine(_reportSettingModel.SQL);
                    sql.AppendLine("/*板件*/");
                    sql.AppendLine("Select * from Panel;");
                    sql.AppendLine("/*排版小板*/");
                    sql.AppendLine("Select * from PanelOffset;");
                    _reportSettingModel.SQL = txtSQL.Text = sql.ToString();
                }
                else
                {
                    MessageDxUtil.ShowWarning("生成板件报表SQL可能已存在，请确定！");
                }
            }
            else
            {
                StringBuilder sql = new StringBuilder();
                sql.AppendLine(_reportSettingModel.SQL);
                sql.AppendLine("/*板件*/");
                sql.AppendLine("Select * from Panel;");
                sql.AppendLine("/*排版小板*/");
                sql.AppendLine("Select * from PanelOffset;");
                _reportSettingModel.SQL = txtSQL.Text = sql.ToString();
            }
        }

        /// <summary>
        /// 大板点击
        /// </summary>
        /// <param name="sender">触发对象</param>
        /// <param name="e">触发事件</param>
        private void btnBoard_Click(object sender, RoutedEventArgs e)
        {
            if (!string.IsNullOrWhiteSpace(_reportSettingModel.SQL))
            {
                if (_reportSettingModel.SQL.IndexOf("/*大板*/") == -1)
                {
                    StringBuilder sql = new StringBuilder();
                    sql.AppendLine(_reportSettingModel.SQL);
                    sql.AppendLine("/*大板*/");
                    sql.AppendLine("Select * from BoardInfo;");
                    _reportSettingModel.SQL = txtSQL.Text = sql.ToString();
                }
                else
                {
                    MessageDxUtil.ShowWarning("生成大板报表SQL可能已存在，请确定！");
                }
            }
            else
            {
                StringBuilder sql = new StringBuilder();
                sql.AppendLine(_reportSettingModel.SQL);
                sql.AppendLine("/*大板*/");
                sql.AppendLine("Select * from BoardInfo;");
                _reportSettingModel.SQL = txtSQL.Text = sql.ToString();
            }
        }

        /// <summary>
        /// 五金点击
        /// </summary>
        /// <param name="sender">触发对象</param>
        /// <param name="e">触发事件</param>
        private void btnMetal_Click(object sender, RoutedEventArgs e)
        {
            if (!string.IsNullOrWhiteSpace(_reportSettingModel.SQL))
            {
                if (_reportSettingModel.SQL.IndexOf("/*五金*/") == -1)
                {
                    StringBuilder sql = new StringBuilder();
                    sql.AppendLine(_reportSettingModel.SQL);
                    sql.AppendLine("/*五金*/");
                    sql.AppendLine("Select * from Metal;");
                    _reportSettingModel.SQL = txtSQL.Text = sql.ToString();
                }
                else
                {
                    MessageDxUtil.ShowWarning("生成五金报表SQL可能已存在，请确定！");
                }
            }
            else
            {
                StringBuilder sql = new StringBuilder();
                sql.AppendLine(_reportSettingModel.SQL);
                sql.AppendLine("/*五金*/");
                sql.AppendLine("Select * from Metal;");
                _reportSettingModel.SQL = txtSQL.Text = sql.ToString();
            }
        }

        /// <summary>
        /// 门点击
        /// </summary>
        /// <param name="sender">触发对象</param>
        /// <param name="e">触发事件</param>
        private void btnPart_Click(object sender, RoutedEventArgs e)
        {
            if (!string.IsNullOrWhiteSpace(_reportSettingModel.SQL))
            {
                if (_reportSettingModel.SQL.IndexOf("/*趟门*/") == -1)
                {
                    StringBuilder sql = new StringBuilder();
                    sql.AppendLine(_reportSettingModel.SQL);
                    sql.AppendLine("/*趟门*/");
                    sql.AppendLine("Select * from Sliding;");
                    _reportSettingModel.SQL = txtSQL.Text = sql.ToString();
                }
                else
                {
                    MessageDxUtil.ShowWarning("生成门报表SQL可能已存在，请确定！");
                }
            }
            else
            {
                StringBuilder sql = new StringBuilder();
                sql.AppendLine(_reportSettingModel.SQL);
                sql.AppendLine("/*趟门*/");
                sql.AppendLine("Select * from Sliding;");
                _reportSettingModel.SQL = txtSQL.Text = sql.ToString();
            }
        }

        /// <summary>
        /// 线条点击
        /// </summary>
        /// <param name="sender">触发对象</param>
        /// <param name="e">触发事件</param>
        private void btnBaseLine_Click(object sender, RoutedEventArgs e)
        {
            if (!string.IsNullOrWhiteSpace(_reportSettingModel.SQL))
            {
                if (_reportSettingModel.SQL.IndexOf("/*线条*/") == -1)
                {
                    StringBuilder sql = new StringBuilder();
                    sql.AppendLine(_reportSettingModel.SQL);
                    sql.AppendLine("/*线条*/");
                    sql.AppendLine("Select * from baseLine;");
                    _reportSettingModel.SQL = txtSQL.Text = sql.ToString();
                }
                else
                {
                    MessageDxUtil.ShowWarning("生成线条报表SQL可能已存在，请确定！");
                }
            }
            else
            {
                StringBuilder sql = new StringBuilder();
                sql.AppendLine(_reportSettingModel.SQL);
                sql.AppendLine("/*线条*/");
                sql.AppendLine("Select * from baseLine;");
                _reportSettingModel.SQL = txtSQL.Text = sql.ToString();
            }
        }

        /// <summary>
        /// 清空点击
        /// </summary>
        /// <param name="sender">触发对象</param>
        /// <param name="e">触发事件</param>
        private void btnClear_Click(object sender, RoutedEventArgs e)
        {
            // After confirmation, both the view model's SQL and the editor are emptied, which
            // removes every marker the preset buttons look for.
            if (MessageDxUtil.ShowYesNoAndWarning("确定要清空以下SQL语句吗？") == MessageBoxResult.Yes)
            {
                _reportSettingModel.SQL = txtSQL.Text = "";
            }
        }

        /// <summary>
        /// 台面
        /// </summary>
        /// <param name="sender">触发对象</param>
        /// <param name="e">路由事件参数</param>
        private void btnTables_Click(object sender, RoutedEventArgs e)
        {
            if (!string.IsNullOrWhiteSpace(_reportSettingModel.SQL))
            {
                if (_reportSettingModel.SQL.IndexOf("/*台面*/") == -1)
                {
                    StringBuilder sql = new StringBuilder();
                    sql.AppendLine(_reportSettingModel.SQL);
                    sql.AppendLine("/*台面*/");
                    sql.AppendLine("Select * from Tables;");
                    _reportSettingModel.SQL = txtSQL.Text = sql.ToString();
                }
                else
                {
                    MessageDxUtil.ShowWarning("生成台面报表SQL可能已存在，请确定！");
                }
            }
            else
            {
                StringBuilder sql = new StringBuilder();
                sql.AppendLine(_reportSettingModel.SQL);
                sql.AppendLine("/*台面*/");
                sql.AppendLine("Select * from Tables;");
                _reportSettingModel.SQL = txtSQL.Text = sql.ToString();
            }
        }
        #endregion

    }
}
