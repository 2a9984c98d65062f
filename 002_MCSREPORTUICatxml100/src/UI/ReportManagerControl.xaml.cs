/*
 * Manages report templates in a grid. It loads them from the stored config into the view model
 * taken from DataContext, lets the user edit the focused report's settings, and writes the results
 * back through ReportConfigBll and ReportManagerBll. The settings area is one set of view-model
 * fields shared by all rows: Type, Sql, GroupBySql (tracked in _gSqlList), FileNameRule,
 * ExportFileFormat and the Excel sub-list. GetParamSettingValue copies that area into a row when
 * focus leaves the row and before saving, and ListControl_OnCurrentItemChanged loads the next row
 * into it. Each saved template has a Guid that also names its .frx file in ReportTemplateDir.
 * Export writes .frx files under report names next to a trimmed ReportConfigureXml.xml, and import
 * reads that layout back, matching templates by name.
 */
using DevExpress.Mvvm.Native;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Editors;
using DevExpress.Xpf.Grid;
using Microsoft.Win32;
using Newtonsoft.Json;
using TELNERIX.MCS.REPORT.UI.Bll;
using TELNERIX.MCS.REPORT.UI.Common;
using TELNERIX.MCS.REPORT.UI.Entity;
using TELNERIX.MCS.REPORT.UI.Model;
using TELNERIX.MCS.REPORT.UI.Model.ReportManagerModel;
using TELNERIX.MCS.REPORT.UI.Model.ReportModel;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Forms;
using MessageBox = System.Windows.MessageBox;
using OpenFileDialog = Microsoft.Win32.OpenFileDialog;
using RadioButton = System.Windows.Controls.RadioButton;

namespace TELNERIX.MCS.REPORT.UI.UI
{
    /// <summary>
    /// Interaction logic for ReportManagerControl.xaml
    /// </summary>
    public partial class ReportManagerControl
    {
        /// <summary>
        /// View model cast from the XAML DataContext. It holds the report list plus the edit fields
        /// for the currently focused report, and every handler reads and writes through it.
        /// </summary>
        private readonly ReportManagerSettingModel _reportManagerSettingModel;

        /// <summary>
        /// Tags of the checked group-by CheckEdits for the current report. The list is filled by
        /// splitting GroupBySql on '+', changed by the check and uncheck handlers, and joined with
        /// '+' back into the row's GroupBySql by GetParamSettingValue.
        /// </summary>
        private List<string> _gSqlList = new List<string>();

        /// <summary>
        /// InitializeComponent must run first so the XAML DataContext exists to be cast, and
        /// LoadData must fill the model before LoadControl syncs the controls to it. The cast
        /// throws if DataContext is another type. If DataContext is null, LoadData fails on the
        /// null model.
        /// </summary>
        public ReportManagerControl()
        {
            InitializeComponent();
            _reportManagerSettingModel = (ReportManagerSettingModel)DataContext;
            LoadData();
            LoadControl();
        }

        /// <summary>
        /// Builds the grid's report list from the stored config and gives each report the Excel
        /// sub-list from the template with the same Guid. The operator list and the default SQL
        /// text are set before the early return, so they appear even when there are no templates.
        /// </summary>
        private void LoadData()
        {
            var data = ReportConfigBll.GetConfig();
            TxtSqlDefaultData.Text = ReportConfigBll.GetDefaultSqlData();
            // Each operator pairs a display name with a Code of "=", "Contains", "StartsWith" or
            // "EndsWith".
            _reportManagerSettingModel.ComboBoxModelList = new ObservableCollection<ComboBoxModel>
            {
                new ComboBoxModel{Name="等于", Code = "="},
                new ComboBoxModel{Name="包含", Code = "Contains"},
                new ComboBoxModel{Name="以......开头", Code = "StartsWith"},
                new ComboBoxModel{Name="以......结尾",Code = "EndsWith"}
            };
            if (data == null || data.ReportTemplates == null || data.ReportTemplates.Count <= 0)
            {
                // With no config or no templates, both the report list and the Excel list are
                // replaced with empty collections so the grids bind to something non-null.
                _reportManagerSettingModel.Reports = new ObservableCollection<ReportManagerModel>();
                _reportManagerSettingModel.ExcelReportModelList = new ObservableCollection<ExcelReportModel>();
                return;
            }

            // CloneToSame converts the templates to the grid's model type. The loop below then
            // sets each item's ExcelReportModelList from the matching template's
            // ReportTemplateReports.
            var list = data.ReportTemplates.CloneToSame<List<ReportManagerModel>>();
            foreach (var item in list)
            {
                // The source template is matched by Guid. If several templates share a Guid, the
                // first one supplies the Excel list.
                var model = data.ReportTemplates.Where(x => x.Guid.Equals(item.Guid)).First();
                if (model != null)
                {
                    var newList = model.ReportTemplateReports.CloneToSame<List<ExcelReportModel>>();
                    // A missing report list becomes an empty collection, so each report's Excel
                    // grid source is non-null.
                    item.ExcelReportModelList = (newList ?? new List<ExcelReportModel>()).ToObservableCollection();
                }
            }

            _reportManagerSettingModel.Reports = list.ToObservableCollection();
        }

        /// <summary>
        /// Replaces Reports from RefreshConfig. Unlike LoadData, it does not fill each report's
        /// ExcelReportModelList and does not rebuild the operator list.
        /// </summary>
        private void RefreshData()
        {
            var data = ReportConfigBll.RefreshConfig();
            if (data == null || data.ReportTemplates == null || data.ReportTemplates.Count <= 0)
            {
                _reportManagerSettingModel.Reports = new ObservableCollection<ReportManagerModel>();
                return;
            }

            var list = data.ReportTemplates.CloneToSame<List<ReportManagerModel>>();
            _reportManagerSettingModel.Reports = list.ToObservableCollection();
        }

        /// <summary>
        /// Appends an unsaved row. Its Guid is left empty, which makes BtnSaveReport_OnClick assign
        /// one and create the template, and makes design, preview and Excel export refuse the row
        /// until it is saved. Type 0 corresponds to radioParam in SetRadParamButton.
        /// </summary>
        private void BtnAddReport_OnClick(object sender, RoutedEventArgs e)
        {
            try
            {
                if (_reportManagerSettingModel.Reports == null)
                {
                    _reportManagerSettingModel.Reports = new ObservableCollection<ReportManagerModel>();
                }
                _reportManagerSettingModel.Reports.Add(
                    new ReportManagerModel
                    {
                        IsEnable = true,
                        Type = 0,
                        CreateTime = DateTime.Now
                    });
            }
            catch (Exception ex)
            {
                MessageDxUtil.ShowError("新增报表失败：" + ex.Message);
            }
        }

        private void BtnDelete_OnClick(object sender, RoutedEventArgs e)
        {
            try
            {
                ListControl.Focus();
                if (_reportManagerSettingModel.Reports == null || _reportManagerSettingModel.Reports.Count <= 0)
                {
                    return;
                }
                // Deletion works on rows whose IsSelected box is ticked, not on the focused row.
                var list = _reportManagerSettingModel.Reports.Where(x => x.IsSelected).ToList();
                if (list.Count <= 0)
                {
                    return;
                }
                var sb = new StringBuilder();
                sb.AppendLine("是否确认删除以下报表：");
                foreach (var item in list)
                {
                    sb.AppendLine(item.Name);
                }
                // Nothing is removed unless the user answers Yes to a prompt that lists the
                // selected names.
                if (MessageDxUtil.ShowYesNoAndTips(sb.ToString()) == MessageBoxResult.Yes)
                {
                    var error = string.Empty;
                    var newReportList = _reportManagerSettingModel.Reports.ToList();
                    var config = ReportConfigBll.GetConfig();
                    // If the config cannot be read, the method returns before touching the grid or
                    // any template.
                    if (config == null)
                    {
                        return;
                    }
                    foreach (var itemModel in list)
                    {
                        // Every selected row leaves the grid. Only rows with a Guid are removed
                        // from the config, yet DeleteReportTemplate is called for each row,
                        // including unsaved rows with an empty Guid.
                        newReportList.Remove(itemModel);
                        if (!string.IsNullOrEmpty(itemModel.Guid))
                        {
                            config.ReportTemplates?.RemoveAll(x => x.Guid == itemModel.Guid);
                        }

                        // A failed template delete shows an error but the loop goes on, and the
                        // config entry for that row stays removed.
                        if (!ReportManagerBll.DeleteReportTemplate(itemModel.Guid, ref error))
                        {
                            MessageDxUtil.ShowError("删除失败" + error);
                        }
                    }

                    // Reports is reassigned to a new collection rather than edited in place.
                    // SaveConfig returns an error text, empty on success.
                    _reportManagerSettingModel.Reports = newReportList.ToObservableCollection();
                    error = ReportConfigBll.SaveConfig(config);
                    if (!string.IsNullOrEmpty(error))
                    {
                        MessageDxUtil.ShowError("删除失败" + error);
                        return;
                    }
                    MessageDxUtil.ShowTips("删除成功");

                }
            }
            catch (Exception ex)
            {
                MessageDxUtil.ShowError("删除失败：" + ex.Message);
            }
        }

        /// <summary>
        /// Checks that no name is empty, then copies the edit area into the focused row. Next it
        /// gives each new row a Guid and creates its template, then merges every row with a Guid
        /// into the config by Guid and writes the config once. It stops at the first failed
        /// AddReportTemplate before saving the config, and rows already given a Guid keep it in the
        /// grid.
        /// </summary>
        private void BtnSaveReport_OnClick(object sender, RoutedEventArgs e)
        {
            try
            {
                ListControl.Focus();
                var newList = _reportManagerSettingModel.Reports.ToList();
                if (newList.Exists(x => string.IsNullOrEmpty(x.Name)))
                {
                    MessageDxUtil.ShowTips("报表名称不能为空");
                    return;
                }
                // The edit area holds the focused report's settings only in the view model until
                // focus changes, so they are copied into that row here before the merge.
                var model = ListControl.GetFocusedRow() as ReportManagerModel;
                GetParamSettingValue(model);
                var error = string.Empty;
                var guidNullList = newList.Where(x => string.IsNullOrEmpty(x.Guid)).ToList();
                if (guidNullList.Count > 0)
                {
                    foreach (var x in guidNullList)
                    {
                        // Format "N" gives 32 hex digits with no hyphens. This Guid is also the
                        // base name of the template's .frx file in ReportTemplateDir.
                        x.Guid = Guid.NewGuid().ToString("N");
                        x.CreateTime = DateTime.Now;
                        if (!ReportManagerBll.AddReportTemplate(x.Guid, ref error))
                        {
                            MessageDxUtil.ShowError("新增模板失败：" + error);
                            return;
                        }
                    }
                }

                // Unless AddReportTemplate failed, every row now has a Guid, so the final success
                // message outside this block shows only when the grid is empty.
                var guidList = _reportManagerSettingModel.Reports.Where(x => !string.IsNullOrEmpty(x.Guid)).ToList();
                if (guidList.Count > 0)
                {
                    var config = ReportConfigBll.GetConfig();
                    if (config == null)
                    {
                        config = new ReportConfigureXml();
                    }
                    if (config.ReportTemplates == null)
                    {
                        config.ReportTemplates = new List<ReportTemplate>();
                    }
                    foreach (var itemReport in guidList)
                    {
                        // A new Guid gets a converted copy of the row. An existing entry is
                        // updated field by field, so its stored CreateTime and any field not
                        // listed here are kept.
                        var report = config.ReportTemplates.FirstOrDefault(x => x.Guid == itemReport.Guid);
                        if (report == null)
                        {
                            var template = itemReport.CloneToSame<ReportTemplate>();
                            config.ReportTemplates.Add(template);
                        }
                        else
                        {
                            report.FileNameRule = itemReport.FileNameRule;
                            report.GroupBySql = itemReport.GroupBySql;
                            report.IsEnable = itemReport.IsEnable;
                            report.Name = itemReport.Name;
                            report.Type = itemReport.Type;
                            report.Sql = itemReport.Sql;
                            report.ExportFileFormat = itemReport.ExportFileFormat;
                            // Config templates that have no row in the grid are left untouched;
                            // only BtnDelete_OnClick removes entries.
                            report.ReportTemplateReports = itemReport.ExcelReportModelList.CloneToSame<List<ReportTemplateReport>>();
                        }
                    }
                    error = ReportConfigBll.SaveConfig(config);
                    if (!string.IsNullOrEmpty(error))
                    {
                        MessageDxUtil.ShowError("更新失败：" + error);
                        return;
                    }
                    MessageDxUtil.ShowTips("保存成功");
                    return;
                }
                MessageDxUtil.ShowTips("保存成功");

            }
            catch (Exception ex)
            {
                MessageDxUtil.ShowError("保存失败：" + ex.Message);
            }
        }

        /// <summary>
        /// The radio and check controls are set in code from the view model's Type, GroupBySql and
        /// ExportFileFormat rather than through bindings.
        /// </summary>
        private void LoadControl()
        {
            SetRadParamButton(_reportManagerSettingModel.Type);
            SetCheckEditButton(_reportManagerSettingModel.GroupBySql);
            SetFileFormatRadioButton(_reportManagerSettingModel.ExportFileFormat);
        }

        private void RadioParam_OnChecked(object sender, RoutedEventArgs e)
        {
            try
            {
                // Value 0 is the one SetRadParamButton maps to radioParam.
                _reportManagerSettingModel.Type = 0;
            }
            catch (Exception ex)
            {
                MessageDxUtil.ShowError("选择失败：" + ex.Message);
            }
        }

        private void RadioNotParam_OnChecked(object sender, RoutedEventArgs e)
        {
            try
            {
                // Value 1 is the one SetRadParamButton maps to radioNotParam.
                _reportManagerSettingModel.Type = 1;
            }
            catch (Exception ex)
            {
                MessageDxUtil.ShowError("选择失败：" + ex.Message);
            }
        }

        /// <summary>
        /// The old row must be written back before the new row is loaded. In the reverse order, the
        /// new row's values would be copied onto the old row.
        /// </summary>
        private void ListControl_OnCurrentItemChanged(object sender, CurrentItemChangedEventArgs e)
        {
            try
            {
                GetParamSettingValue(e.OldItem as ReportManagerModel);
                var model = e.NewItem as ReportManagerModel;
                // When no row is focused, the edit area falls back to Type 0, empty strings and an
                // empty Excel list.
                _reportManagerSettingModel.Type = model == null ? 0 : model.Type;
                _reportManagerSettingModel.Sql = model == null ? "" : model.Sql;
                // GroupBySql is copied so that LoadControl, through SetCheckEditButton, can
                // rebuild _gSqlList and the check boxes from it.
                _reportManagerSettingModel.GroupBySql = model == null ? "" : model.GroupBySql;
                _reportManagerSettingModel.FileNameRule = model == null ? "" : model.FileNameRule;
                _reportManagerSettingModel.ExportFileFormat = model == null ? "" : model.ExportFileFormat;
                // The row's own collection is shared by reference, so adding rows in the Excel
                // grid changes that report's list directly.
                _reportManagerSettingModel.ExcelReportModelList = model == null ? new ObservableCollection<ExcelReportModel>() : model.ExcelReportModelList;
                SetRadParamButton(_reportManagerSettingModel.Type);
                SetFileFormatRadioButton(_reportManagerSettingModel.ExportFileFormat);
                // _gSqlList is cleared here and rebuilt by SetCheckEditButton inside LoadControl.
                // If setting IsChecked there raises the checked handlers, their duplicate check
                // keeps one entry per tag.
                _gSqlList.Clear();
                LoadControl();
                SetExcelReportDataSource();
            }
            catch (Exception ex)
            {
                MessageDxUtil.ShowError("报表切换失败：" + ex.Message);
            }
        }

        private void SetExcelReportDataSource()
        {
            try
            {
                // Blank Sql clears both dropdown lists and processing continues. Whitespace-only
                // text yields no segments, and null Sql makes Split throw into the empty catch,
                // leaving the cleared lists.
                if (string.IsNullOrWhiteSpace(_reportManagerSettingModel.Sql))
                {
                    _reportManagerSettingModel.DataSourceComboBoxModelList = new ObservableCollection<ComboBoxModel>();
                    _reportManagerSettingModel.DataSourceFieldComboBoxModelList = new ObservableCollection<ComboBoxModel>();
                }
                var list = _reportManagerSettingModel.Sql.Split(';');
                var model = new ObservableCollection<ComboBoxModel>();
                foreach (var item in list)
                {
                    if (string.IsNullOrWhiteSpace(item) || !item.Contains("/"))
                    {
                        continue;
                    }
                    var name = item.Split('/')[1].Replace("*", "");
                    model.Add(new ComboBoxModel { Name = name, Code = name });
                }
                _reportManagerSettingModel.DataSourceComboBoxModelList = model.ToObservableCollection();
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Both radios are set explicitly. Any type other than 0 or 1 leaves them as they were.
        /// </summary>
        private void SetRadParamButton(int type)
        {
            if (type == 0)
            {
                radioParam.IsChecked = true;
                radioNotParam.IsChecked = false;
                return;
            }
            if (type == 1)
            {
                radioNotParam.IsChecked = true;
                radioParam.IsChecked = false;
            }
        }

        /// <summary>
        /// Turns GroupBySql into _gSqlList, for example "A+B" gives [A, B], then checks each
        /// CheckEdit in CkbFileExport whose string Tag is in the list by exact, case-sensitive
        /// match. Every child of CkbFileExport is cast to CheckEdit, so any other child type
        /// throws.
        /// </summary>
        private void SetCheckEditButton(string groupBySql)
        {
            _gSqlList.Clear();
            if (!string.IsNullOrEmpty(groupBySql))
            {
                if (groupBySql.Contains("+"))
                {
                    // Split replaces the list object instead of adding to it. Empty pieces from
                    // input such as "A++B" stay in the list as empty strings.
                    _gSqlList = groupBySql.Split('+').ToList();
                }
                else
                {
                    _gSqlList.Add(groupBySql);
                }
            }

            for (var i = 0; i < CkbFileExport.Children.Count; i++)
            {
                var checkEdit = (CheckEdit)CkbFileExport.Children[i];
                if (_gSqlList.Contains(checkEdit.Tag as string))
                {
                    checkEdit.IsChecked = true;
                }
                else
                {
                    checkEdit.IsChecked = false;
                }
            }
        }

        /// <summary>
        /// An empty format checks RBXlsx without clearing the other radios. Otherwise a radio is
        /// checked only when its Content text equals the format exactly, and if none matches, all
        /// are unchecked. Every child must be a RadioButton.
        /// </summary>
        private void SetFileFormatRadioButton(string fileFormat)
        {
            if (string.IsNullOrEmpty(fileFormat))
            {
                RBXlsx.IsChecked = true;
                return;
            }

            for (var i = 0; i < CkbFileExportFormat.Children.Count; i++)
            {
                var radioButton = (RadioButton)CkbFileExportFormat.Children[i];
                if (fileFormat == radioButton.Content.ToString())
                {
                    radioButton.IsChecked = true;
                }
                else
                {
                    radioButton.IsChecked = false;
                }
            }
        }

        /// <summary>
        /// Copies the edit area into the given row if it is found in Reports. A null row, or one no
        /// longer in the list, is ignored. ExcelReportModelList is assigned by reference.
        /// </summary>
        private void GetParamSettingValue(ReportManagerModel model)
        {
            var newModel = _reportManagerSettingModel.Reports.FirstOrDefault(x => x == model);
            if (newModel == null)
                return;
            newModel.Type = _reportManagerSettingModel.Type;
            newModel.Sql = _reportManagerSettingModel.Sql;
            newModel.FileNameRule = _reportManagerSettingModel.FileNameRule;
            newModel.ExportFileFormat = _reportManagerSettingModel.ExportFileFormat;
            newModel.ExcelReportModelList = _reportManagerSettingModel.ExcelReportModelList;
            // GroupBySql is rebuilt from _gSqlList, not from the view model's GroupBySql field, so
            // the check boxes decide it. For example, [A, B] gives "A+B" and an empty list gives
            // "".
            if (_gSqlList.Count > 0)
            {
                newModel.GroupBySql = string.Join("+", _gSqlList);
                return;
            }
            newModel.GroupBySql = "";
        }

        /// <summary>
        /// Appends the clicked button's Tag to FileNameRule, joined with '+'. A rule "X" plus tag
        /// "Y" becomes "X+Y". The change stays in the view model until GetParamSettingValue copies
        /// it into the row.
        /// </summary>
        private void BtnCreateFileRule_OnClick(object sender, RoutedEventArgs e)
        {
            try
            {
                var button = sender as SimpleButton;
                if (button?.Tag == null || string.IsNullOrEmpty(button.Tag.ToString()))
                {
                    MessageDxUtil.ShowError("生成文件规则失败，请联系管理员");
                    return;
                }
                var ruleStr = button.Tag.ToString();
                // 转义 {
                if (ruleStr.Contains("\\{"))
                {
                    // Every "\{" becomes "{", so a tag "\{x}" is appended as "{x}".
                    ruleStr = ruleStr.Replace("\\{", "{");
                }
                if (string.IsNullOrEmpty(_reportManagerSettingModel.FileNameRule))
                {
                    _reportManagerSettingModel.FileNameRule = ruleStr;
                }
                else
                {
                    _reportManagerSettingModel.FileNameRule = _reportManagerSettingModel.FileNameRule + "+" + ruleStr;
                }
            }
            catch (Exception ex)
            {
                MessageDxUtil.ShowError("生成文件规则失败：" + ex.Message);
            }
        }

        /// <summary>
        /// The tag is added only once, so repeated Checked events for the same box leave a single
        /// entry. It reaches the row's GroupBySql only through GetParamSettingValue.
        /// </summary>
        private void CbkGroupBySql_OnChecked(object sender, RoutedEventArgs e)
        {
            try
            {
                var button = sender as CheckEdit;
                if (button?.Tag == null || string.IsNullOrEmpty(button.Tag.ToString()))
                {
                    MessageDxUtil.ShowError("多个文件导出设置失败，请联系管理员");
                    return;
                }
                var querySql = button.Tag.ToString();
                if (_gSqlList.Exists(x => x == querySql))
                {
                    return;
                }
                _gSqlList.Add(querySql);
            }
            catch (Exception ex)
            {
                MessageDxUtil.ShowError("多个文件导出设置失败:" + ex.Message);
            }
        }

        /// <summary>
        /// List.Remove drops only the first occurrence, so a tag that appeared twice in a parsed
        /// GroupBySql keeps one copy.
        /// </summary>
        private void CbkGroupBySql_OnUnchecked(object sender, RoutedEventArgs e)
        {
            try
            {
                var button = sender as CheckEdit;
                if (button?.Tag == null || string.IsNullOrEmpty(button.Tag.ToString()))
                {
                    MessageDxUtil.ShowError("多个文件导出设置失败，请联系管理员");
                    return;
                }
                var querySql = button.Tag.ToString();
                if (_gSqlList.Exists(x => x == querySql))
                {
                    _gSqlList.Remove(querySql);
                }
            }
            catch (Exception ex)
            {
                MessageDxUtil.ShowError("多个文件导出取消设置失败:" + ex.Message);
            }
        }

        /// <summary>
        /// Requires a focused row that is saved (non-empty Guid) and named, then hands its name and
        /// Guid to ReportManagerBll.ReportDesign.
        /// </summary>
        private void BtnReportDesign_OnClick(object sender, RoutedEventArgs e)
        {
            try
            {
                var model = ListControl.GetFocusedRow() as ReportManagerModel;
                if (model == null)
                {
                    MessageDxUtil.ShowWarning("请选择要设计的报表！");
                    return;
                }

                if (string.IsNullOrEmpty(model.Guid))
                {
                    MessageDxUtil.ShowWarning("请先保存新增报表" + model.Name + "再进行设计！");
                    return;
                }
                if (string.IsNullOrEmpty(model.Name))
                {
                    MessageDxUtil.ShowWarning("报表名称不能为空");
                    return;
                }
                var error = string.Empty;
                if (!ReportManagerBll.ReportDesign(model.Name, model.Guid, ref error))
                {
                    MessageDxUtil.ShowError("设计失败：" + error);
                }
            }
            catch (Exception ex)
            {
                MessageDxUtil.ShowError("设计报表失败：" + ex.Message);
            }
        }

        /// <summary>
        /// Applies the same focused, saved and named checks as design, then hands name and Guid to
        /// ReportManagerBll.PreviewReport.
        /// </summary>
        private void BtnPreviewReport_OnClick(object sender, RoutedEventArgs e)
        {
            try
            {
                var model = ListControl.GetFocusedRow() as ReportManagerModel;
                if (model == null)
                {
                    MessageDxUtil.ShowWarning("请选择要预览的报表！");
                    return;
                }

                if (string.IsNullOrEmpty(model.Guid))
                {
                    MessageDxUtil.ShowWarning("请先保存新增报表" + model.Name + "再进行预览！");
                    return;
                }
                if (string.IsNullOrEmpty(model.Name))
                {
                    MessageDxUtil.ShowWarning("报表名称不能为空");
                    return;
                }
                var error = string.Empty;
                if (!ReportManagerBll.PreviewReport(model.Name, model.Guid, ref error))
                {
                    MessageDxUtil.ShowError("预览报表失败：" + error);
                }
            }
            catch (Exception ex)
            {
                MessageDxUtil.ShowError("预览报表失败：" + ex.Message);
            }
        }

        /// <summary>
        /// Copies the chosen .frx files into ReportTemplateDir as Guid.frx and merges entries keyed
        /// by file name into the config. Settings come from a ReportConfigureXml.xml beside the
        /// files when present. An existing name keeps its Guid, so its file is overwritten and its
        /// settings are updated. A new name takes the folder's entry with a fresh Guid, or gets a
        /// bare template when there is no entry.
        /// </summary>
        private void BtnImportReport_OnClick(object sender, RoutedEventArgs e)
        {
            try
            {
                var dialog = new OpenFileDialog
                {
                    Multiselect = true,
                    Filter = "(报表文件)|*.frx"
                };
                if (dialog.ShowDialog() == true)
                {
                    var files = dialog.FileNames;
                    var error = string.Empty;
                    ReportConfigBll.RefreshConfig();
                    var config = ReportConfigBll.GetConfig();
                    if (config == null)
                    {
                        MessageDxUtil.ShowError("找不到配置文件");
                        return;
                    }
                    if (config.ReportTemplates == null)
                    {
                        config.ReportTemplates = new List<ReportTemplate>();
                    }
                    // Every name already in the config is listed in one prompt. Declining aborts
                    // the whole import before any file is copied.
                    if (config.ReportTemplates.Count > 0)
                    {
                        var sb = new StringBuilder();
                        for (var i = 0; i < files.Length; i++)      // 检查是否覆盖导入
                        {
                            var fileName = Path.GetFileNameWithoutExtension(files[i]);
                            if (config.ReportTemplates.Exists(x => x.Name == fileName))
                            {
                                if (sb.Length <= 0)
                                {
                                    sb.AppendLine("是否覆盖以下已存在报表：");
                                }
                                sb.AppendLine(fileName);
                            }
                        }

                        if (sb.Length > 0)
                        {
                            if (MessageDxUtil.ShowYesNoAndWarning(sb.ToString()) != MessageBoxResult.Yes)
                            {
                                return;
                            }
                        }
                    }

                    // The folder is cut at the first file's last backslash. For example,
                    // C:\a\r.frx leads to C:\a\ReportConfigureXml.xml.
                    var index = files[0].LastIndexOf("\\", System.StringComparison.Ordinal);
                    var filesConfig = ReportConfigBll.GetConfigByPath(files[0].Substring(0, index) + "\\ReportConfigureXml.xml");
                    var replaces = new List<ReportTemplate>();
                    var notReplaces = new List<ReportTemplate>();
                    // The target folder is created before copying. CreateDirectory leaves an
                    // existing folder alone.
                    Directory.CreateDirectory(ReportManagerBll.ReportTemplateDir);
                    for (var i = 0; i < files.Length; i++)
                    {
                        var fileName = Path.GetFileNameWithoutExtension(files[i]);
                        ReportTemplate newReport = null;
                        // guid starts as the existing template's Guid, so a name already present
                        // overwrites its current .frx. New names replace it with a fresh Guid
                        // below.
                        var guid = config.ReportTemplates.FirstOrDefault(x => x.Name == fileName)?.Guid ?? string.Empty;
                        if (filesConfig == null || filesConfig.ReportTemplates == null || filesConfig.ReportTemplates.Count <= 0)
                        {
                            if (!config.ReportTemplates.Exists(x => x.Name == fileName))
                            {
                                newReport = new ReportTemplate
                                {
                                    Guid = guid = Guid.NewGuid().ToString("N"),
                                    Name = fileName,
                                    CreateTime = DateTime.Now
                                };
                                replaces.Add(newReport);
                            }
                        }
                        else
                        {
                            if (!config.ReportTemplates.Exists(x => x.Name == fileName))
                            {
                                var item = filesConfig.ReportTemplates.FirstOrDefault(x => x.Name == fileName);
                                if (item != null)
                                {
                                    // The imported entry gets a new Guid and CreateTime, so it
                                    // cannot reuse a Guid from the exported config. Its other
                                    // fields come from the folder's file.
                                    item.Guid = Guid.NewGuid().ToString("N");
                                    item.CreateTime = DateTime.Now;
                                    replaces.Add(item);
                                    guid = item.Guid;
                                }
                                else
                                {
                                    newReport = new ReportTemplate
                                    {
                                        Guid = guid = Guid.NewGuid().ToString("N"),
                                        Name = fileName,
                                        CreateTime = DateTime.Now
                                    };
                                    replaces.Add(newReport);
                                }
                            }
                            else
                            {
                                // For a name already present, the folder's entry only supplies
                                // settings to copy later; the config entry keeps its own Guid.
                                var item = filesConfig.ReportTemplates.FirstOrDefault(x => x.Name == fileName);
                                if (item != null)
                                {
                                    notReplaces.Add(item);
                                }
                            }
                        }
                        var copyPath = ReportManagerBll.ReportTemplateDir + "\\" + guid + ".frx";
                        // Existing files are overwritten. If a copy throws, earlier files stay
                        // copied and the config is not saved.
                        File.Copy(files[i], copyPath, true);
                    }

                    // For existing names, CreateTime, FileNameRule, GroupBySql, IsEnable, Sql and
                    // Type come from the imported entry. Name, Guid, ExportFileFormat and
                    // ReportTemplateReports are kept.
                    if (notReplaces.Count > 0)
                    {
                        foreach (var itemReport in config.ReportTemplates)
                        {
                            var item = notReplaces.FirstOrDefault(x => x.Name == itemReport.Name);
                            if (item != null)
                            {
                                itemReport.CreateTime = DateTime.Now;
                                itemReport.FileNameRule = item.FileNameRule;
                                itemReport.GroupBySql = item.GroupBySql;
                                itemReport.IsEnable = item.IsEnable;
                                itemReport.Sql = item.Sql;
                                itemReport.Type = item.Type;
                            }
                        }
                    }
                    if (replaces.Count > 0)
                    {
                        config.ReportTemplates.AddRange(replaces);
                    }

                    error = ReportConfigBll.SaveConfig(config);
                    // The grid is rebuilt from RefreshConfig before the save result is checked, so
                    // it is refreshed whether or not saving failed.
                    RefreshData();
                    if (!string.IsNullOrEmpty(error))
                    {
                        MessageDxUtil.ShowError("导入报表配置失败：" + error);
                        return;
                    }
                    MessageDxUtil.ShowTips("导入成功！");
                }
            }
            catch (Exception ex)
            {
                MessageDxUtil.ShowError("导入报表失败：" + ex.Message);
            }
        }

        /// <summary>
        /// Copies each selected report's Guid.frx to &lt;folder&gt;\ReportTemplate\&lt;yyyy-MM-dd
        /// HHmmss&gt;\&lt;Name&gt;.frx, then writes ReportConfigureXml.xml there with only those
        /// templates and an empty Fields list. That is the layout BtnImportReport_OnClick reads
        /// back. The timestamp gives a new folder per export, to the second.
        /// </summary>
        private void BtnExportReport_OnClick(object sender, RoutedEventArgs e)
        {
            try
            {
                var modelList = _reportManagerSettingModel.Reports.Where(x => x.IsSelected).ToList();
                if (modelList.Count <= 0)
                {
                    MessageDxUtil.ShowWarning("请先选择要导出的报表！");
                    return;
                }
                var dialog = new FolderBrowserDialog();
                if (dialog.ShowDialog() == DialogResult.OK)
                {

                    var exportPath = dialog.SelectedPath + @"\ReportTemplate\" +
                                DateTime.Now.ToString("yyyy-MM-dd HHmmss");

                    if (!Directory.Exists(exportPath))
                    {
                        Directory.CreateDirectory(exportPath);
                    }

                    foreach (var model in modelList)
                    {
                        var copyPath = ReportManagerBll.ReportTemplateDir + "\\" + model.Guid + ".frx";
                        // Files are named after the report so import can match them by name. Two
                        // selected reports with the same name write the same file, and the later
                        // one wins.
                        var filePath = exportPath + @"\" + model.Name + ".frx";
                        File.Copy(copyPath, filePath, true);
                    }

                    var guidList = modelList.Select(x => x.Guid).ToList();
                    var config = ReportConfigBll.GetConfig();
                    if (config != null)
                    {
                        // Trimming is done on the copy returned by CloneByJson. Only templates
                        // whose Guid was selected remain before it is written to the export
                        // folder.
                        var copyConfig = config.CloneByJson();
                        copyConfig.ReportTemplates.RemoveAll(x => !guidList.Contains(x.Guid));
                        copyConfig.Fields = new List<Field>();
                        var error = ReportConfigBll.SaveConfigByPath(copyConfig, exportPath + "\\ReportConfigureXml.xml");
                        if (!string.IsNullOrEmpty(error))
                        {
                            MessageDxUtil.ShowError("导出报表配置文件失败：" + error);
                            return;
                        }
                    }
                    
                    MessageDxUtil.ShowTips("导出成功");
                    if (Directory.Exists(exportPath))
                    {
                        // The folder is opened only if it exists, after the success message.
                        Process.Start(exportPath, "C:\\window");
                    }
                }
            }
            catch (Exception ex)
            {
                MessageDxUtil.ShowError("导出报表失败：" + ex.Message);
            }
        }

        /// <summary>
        /// Requires a focused, saved and named row. It then passes GetLastGuid's result and the
        /// row's Guid to ExportExcel, targeting &lt;folder&gt;\MCSReport\&lt;yyyy-MM-dd HHmmss&gt;,
        /// and opens that folder if it was created.
        /// </summary>
        private void BtnExportExcel_OnClick(object sender, RoutedEventArgs e)
        {
            try
            {
                var model = ListControl.GetFocusedRow() as ReportManagerModel;
                if (model == null)
                {
                    MessageDxUtil.ShowWarning("请选择要导出Excel的报表！");
                    return;
                }
                if (string.IsNullOrEmpty(model.Guid))
                {
                    MessageDxUtil.ShowWarning("请先保存报表" + model.Name + "再进行导出Excel！");
                    return;
                }
                if (string.IsNullOrEmpty(model.Name))
                {
                    MessageDxUtil.ShowWarning("报表名称不能为空");
                    return;
                }
                var dialog = new FolderBrowserDialog();
                if (dialog.ShowDialog() == DialogResult.OK)
                {
                    var exportPath = dialog.SelectedPath + @"\MCSReport\" + DateTime.Now.ToString("yyyy-MM-dd HHmmss");
                    var error = string.Empty;
                    var lastGuid = ReportManagerBll.GetLastGuid();                      //获取最后一次操作的GUID
                    if (!ReportManagerBll.ExportExcel(model.Name, lastGuid, model.Guid, exportPath, ref error))
                    {
                        MessageDxUtil.ShowError("导出报表Excel失败：" + error);
                        return;
                    }
                    if (Directory.Exists(exportPath))
                    {
                        Process.Start(exportPath, "C:\\window");
                    }
                    MessageDxUtil.ShowTips("导出成功！");
                }
            }
            catch (Exception ex)
            {
                MessageDxUtil.ShowError("导出报表Excel失败：" + ex.Message);
            }
        }

        private void ChkSelectAll_OnChecked(object sender, RoutedEventArgs e)
        {
            if (_reportManagerSettingModel.Reports == null || _reportManagerSettingModel.Reports.Count <= 0)
            {
                return;
            }

            // Every row's IsSelected is set, then Reports is reassigned to a new collection
            // holding the same rows.
            var list = _reportManagerSettingModel.Reports.ToList();
            foreach (var x in list)
            {
                x.IsSelected = true;
            }
            _reportManagerSettingModel.Reports = list.ToObservableCollection();
        }

        private void ChkSelectAll_OnUnchecked(object sender, RoutedEventArgs e)
        {
            if (_reportManagerSettingModel.Reports == null || _reportManagerSettingModel.Reports.Count <= 0)
            {
                return;
            }

            // Clears IsSelected on every row, then reassigns Reports to a new collection of the
            // same rows.
            var list = _reportManagerSettingModel.Reports.ToList();
            foreach (var x in list)
            {
                x.IsSelected = false;
            }
            _reportManagerSettingModel.Reports = list.ToObservableCollection();
        }

        private void RBExportFileFormat_Checked(object sender, RoutedEventArgs e)
        {
            try
            {
                // The radio's Content text is stored as ExportFileFormat, with "xlsx" when blank.
                // SetFileFormatRadioButton matches on the same text, so a stored value must equal
                // some radio's Content to be shown again. A null sender or Content throws into the
                // catch.
                var ruleStr = (sender as RadioButton).Content.ToString();
                if (string.IsNullOrWhiteSpace(ruleStr))
                {
                    ruleStr = "xlsx";
                }
                _reportManagerSettingModel.ExportFileFormat = ruleStr;
            }
            catch (Exception ex)
            {
                MessageDxUtil.ShowError("文件格式选择失败:" + ex.Message);
            }
        }

        private void BTExcelAdd_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // The list is normally the focused report's own collection, so a new row belongs
                // to that report at once. A list created here reaches the report only through
                // GetParamSettingValue.
                if (_reportManagerSettingModel.ExcelReportModelList == null)
                {
                    _reportManagerSettingModel.ExcelReportModelList = new ObservableCollection<ExcelReportModel>();
                }
                _reportManagerSettingModel.ExcelReportModelList.Add(
                    new ExcelReportModel {  });
            }
            catch (Exception ex)
            {
                MessageDxUtil.ShowError("新增报表失败：" + ex.Message);
            }
        }

        private void BTExcelDelete_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                ListControl.Focus();
                // A missing focused row, or one that is not an ExcelReportModel, shows a warning
                // and stops.
                if (!(ListControlExcel.GetFocusedRow() is ExcelReportModel row))
                {
                    MessageDxUtil.ShowWarning("请选择要删除的数据！");
                    return;
                }
                if (_reportManagerSettingModel.ExcelReportModelList == null || _reportManagerSettingModel.ExcelReportModelList.Count <= 0)
                {
                    return;
                }
                var list = _reportManagerSettingModel.ExcelReportModelList.ToList();
                list.Remove(row);
                // A new collection replaces the view model's list, so the report row keeps
                // referencing the old one until GetParamSettingValue copies the new list across on
                // row change or save.
                _reportManagerSettingModel.ExcelReportModelList = list.ToObservableCollection();
            }
            catch (Exception ex)
            {
                MessageDxUtil.ShowError("删除失败：" + ex.Message);
            }
        }
    }
}
