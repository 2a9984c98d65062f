/*
 * Builds a report preview window. It reads the report's enabled parameters, places a label and an
 * editor for each in a grid four to a row, and puts Query and Export buttons after the last one. A
 * FastReport Report is loaded from the stored template and shown through a WinForms PreviewControl
 * hosted in the window. Both buttons collect parameter values from the editors in queryGrid
 * through ReportBusiness, fetch a DataSet on the thread pool, and stop with a message when the
 * result is null or has no rows. Query registers the data with the shared report and shows it,
 * while Export writes an Excel file into a timestamped folder under a chosen directory.
 */
using DevExpress.Xpf.Editors;
using DevExpress.Xpf.Grid;
using DevExpress.Xpf.Grid.LookUp;
using FastReport;
using FastReport.Preview;
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using System.Windows.Media;
using TELNERIX.MCS.UI.BLL;
using TELNERIX.MCS.UI.ViewModels.ViewModel.ReportControlModel;
using TELNERIX.MCS.UI.Common;
using TELNERIX.MCS.Common.Utils;
namespace TELNERIX.MCS.UI.UIArea.UIView
{
    public partial class PreviewReport : Window
    {
        /// <summary>
        /// Starts as an empty model so the field is never null. The constructor then replaces it
        /// with the caller's model, which both click handlers pass to ReportBusiness.
        /// </summary>
        private ReportModel reportModel = new ReportModel();
        /// <summary>
        /// The report instance created in the constructor. It is shared by the query handler, which
        /// registers data and shows it, and by the export handler, which hands it to
        /// ExportExcel2007.
        /// </summary>
        public Report report;
        /// <summary>
        /// Builds the query panel from the model's parameters and then loads the report template.
        /// Any message from LoadReportTemplate is passed back to the caller through msg. Exceptions
        /// are caught and shown as a tip instead of being rethrown, so the window can still open
        /// with whatever was built before the failure.
        /// </summary>
        public PreviewReport(ReportModel selectedReportModel, bool isDesign, ref string msg)
        {
            try
            {
                reportModel = selectedReportModel;
                InitializeComponent();

                #region 查询按钮
                // A parameter counts as enabled when ParamState is null, empty or whitespace, or
                // equals the Enable enum name. The foreach below uses the same filter, so the two
                // must stay identical or the row count will not match the controls placed.
                int parmCount = selectedReportModel.ParamterModelList
                    .Where(x => string.IsNullOrWhiteSpace(x.ParamState) || x.ParamState == ParamStateEnum.Enable.ToString()).Count();

                if (parmCount > 0)
                {
                    int paramIndex = 0;//固定4列
                    // Each row holds four parameters, and the +1 reserves a slot for the buttons.
                    // For example, 3 parameters give ceil(4/4) = 1 row, while 4 parameters give
                    // ceil(5/4) = 2 rows, so the buttons wrap onto their own row.
                    int rowCount = Int32.Parse(Math.Ceiling(((double)parmCount + 1) / 4).ToString());
                    // The outer row hosting the query panel is sized at 31 pixels per query row,
                    // and each queryGrid row below is 30 pixels.
                    previewGrid.RowDefinitions[0].Height = new GridLength(rowCount * 31, GridUnitType.Pixel);

                    for (int i = 0; i < rowCount; i++)
                    {
                        RowDefinition reportRowDefinition = new RowDefinition();
                        reportRowDefinition.Height = new GridLength(30, GridUnitType.Pixel);
                        queryGrid.RowDefinitions.Add(reportRowDefinition);
                    }

                    // Controls are placed in ParamOrder sequence, so paramIndex is the parameter's
                    // position after sorting, not its position in the original list.
                    foreach (var item in selectedReportModel.ParamterModelList
                        .Where(x => string.IsNullOrWhiteSpace(x.ParamState) || x.ParamState == ParamStateEnum.Enable.ToString()).OrderBy(x => x.ParamOrder))
                    {
                        // Every parameter uses two columns, a label and its editor, which gives
                        // eight columns per row.
                        int row = paramIndex / 4;
                        // This equals (paramIndex % 4) * 2, the label's column. For example,
                        // paramIndex 5 gives row 1 and col 10 - 8 = 2, so the label goes in column
                        // 2 and the editor in column 3.
                        int col = (paramIndex * 2) - (row * 8);

                        Label lab = new Label();
                        lab.Content = item.ParamName + "：";
                        lab.HorizontalAlignment = HorizontalAlignment.Right;
                        lab.VerticalAlignment = VerticalAlignment.Center;
                        lab.Foreground = new SolidColorBrush((System.Windows.Media.Color)ColorConverter.ConvertFromString("#FFFFFF"));
                        lab.SetValue(Grid.RowProperty, row);
                        lab.SetValue(Grid.ColumnProperty, col);
                        queryGrid.Children.Add(lab);

                        // A fresh table for each parameter. Only the drop-down and lookup cases
                        // fill it, along with the value and display member names, through the ref
                        // arguments of GetDropDownListDataSource.
                        DataTable dt = new DataTable();
                        string valueMember = string.Empty;
                        string displayMember = string.Empty;
                        // The editor's Name joins the parameter type, code and Id with
                        // underscores. For example, type DateSelect, code begin and Id 7 give
                        // DateSelect_begin_7.
                        string controlName = item.ParamType + "_" + item.ParamCode + "_" + item.Id;
                        switch (item.ParamType)
                        {
                            case "SingleText":
                                #region 单行文本
                                {
                                    TextEdit txt = new TextEdit();
                                    txt.Name = controlName;
                                    txt.VerticalAlignment = VerticalAlignment.Stretch;
                                    txt.Margin = new Thickness(0, 4, 0, 4);
                                    txt.SetValue(Grid.RowProperty, row);
                                    txt.SetValue(Grid.ColumnProperty, col + 1);
                                    txt.EditValue = item.DefaultValue;
                                    queryGrid.Children.Add(txt);
                                }
                                #endregion
                                break;
                            case "MutiText":
                                #region 多行文本
                                {
                                    MemoEdit memo = new MemoEdit();
                                    memo.Name = controlName;
                                    memo.VerticalAlignment = VerticalAlignment.Stretch;
                                    memo.Margin = new Thickness(0, 4, 0, 4);
                                    memo.SetValue(Grid.RowProperty, row);
                                    memo.SetValue(Grid.ColumnProperty, col + 1);
                                    memo.EditValue = item.DefaultValue;
                                    memo.ShowIcon = false;
                                    // The placeholder tells the user to separate multiple values
                                    // with commas or line breaks.
                                    memo.NullText = "请以逗号或换行分割";
                                    queryGrid.Children.Add(memo);
                                }
                                #endregion
                                break;
                            case "DateSelect":
                                #region 日期控件
                                {
                                    DateEdit dateEdit = new DateEdit();
                                    dateEdit.Name = controlName;
                                    dateEdit.VerticalAlignment = VerticalAlignment.Stretch;
                                    dateEdit.Margin = new Thickness(0, 4, 0, 4);
                                    dateEdit.SetValue(Grid.RowProperty, row);
                                    dateEdit.SetValue(Grid.ColumnProperty, col + 1);
                                    // The date editor uses the same yyyy-MM-dd pattern for its
                                    // display format and its input mask.
                                    dateEdit.DisplayFormatString = "yyyy-MM-dd";
                                    dateEdit.Mask = "yyyy-MM-dd";
                                    dateEdit.MaskType = MaskType.DateTime;
                                    dateEdit.MaskUseAsDisplayFormat = true;
                                    dateEdit.EditValue = item.DefaultValue;
                                    queryGrid.Children.Add(dateEdit);
                                }
                                #endregion
                                break;
                            case "TimeSelect":
                                #region 时间控件
                                {
                                    DateEdit timeEdit = new DateEdit();
                                    timeEdit.Name = controlName;
                                    timeEdit.VerticalAlignment = VerticalAlignment.Stretch;
                                    timeEdit.Margin = new Thickness(0, 4, 0, 4);
                                    timeEdit.SetValue(Grid.RowProperty, row);
                                    timeEdit.SetValue(Grid.ColumnProperty, col + 1);
                                    // Unlike DateSelect, this editor uses the picker style and a
                                    // mask that includes hours, minutes and seconds. The
                                    // advancing-caret mask type moves the caret to the next part
                                    // as each part is filled.
                                    timeEdit.StyleSettings = new DateEditPickerStyleSettings();
                                    timeEdit.DisplayFormatString = "yyyy-MM-dd HH:mm:ss";
                                    timeEdit.MaskUseAsDisplayFormat = true;
                                    timeEdit.MaskType = MaskType.DateTimeAdvancingCaret;
                                    timeEdit.Mask = "yyyy-MM-dd HH:mm:ss";
                                    timeEdit.EditValue = item.DefaultValue;
                                    queryGrid.Children.Add(timeEdit);
                                }
                                #endregion
                                break;
                            case "SingleDropDown":
                                #region 单选下拉框
                                {
                                    ComboBoxEdit singeComboBoxEdit = new ComboBoxEdit();
                                    singeComboBoxEdit.Name = controlName;
                                    singeComboBoxEdit.VerticalAlignment = VerticalAlignment.Stretch;
                                    singeComboBoxEdit.Margin = new Thickness(0, 4, 0, 4);
                                    singeComboBoxEdit.SetValue(Grid.RowProperty, row);
                                    singeComboBoxEdit.SetValue(Grid.ColumnProperty, col + 1);
                                    // Fills dt, valueMember and displayMember for this parameter.
                                    // The combo box is then bound to that table by those column
                                    // names.
                                    ReportSettingControl.GetDropDownListDataSource(item, ref dt, ref valueMember, ref displayMember);
                                    singeComboBoxEdit.ItemsSource = dt;
                                    singeComboBoxEdit.ValueMember = valueMember;
                                    singeComboBoxEdit.DisplayMember = displayMember;
                                    singeComboBoxEdit.EditValue = item.DefaultValue;
                                    queryGrid.Children.Add(singeComboBoxEdit);
                                }
                                #endregion
                                break;
                            case "MutiDropDown":
                                #region 多选下拉框
                                {
                                    ComboBoxEdit muitComboBoxEdit = new ComboBoxEdit();
                                    muitComboBoxEdit.Name = controlName;
                                    muitComboBoxEdit.VerticalAlignment = VerticalAlignment.Stretch;
                                    muitComboBoxEdit.Margin = new Thickness(0, 4, 0, 4);
                                    muitComboBoxEdit.SetValue(Grid.RowProperty, row);
                                    muitComboBoxEdit.SetValue(Grid.ColumnProperty, col + 1);
                                    // The checked style makes the combo box multi-select. Selected
                                    // values are joined with commas for display.
                                    muitComboBoxEdit.StyleSettings = new CheckedComboBoxStyleSettings();
                                    muitComboBoxEdit.SeparatorString = ",";
                                    muitComboBoxEdit.MaskUseAsDisplayFormat = true;
                                    ReportSettingControl.GetDropDownListDataSource(item, ref dt, ref valueMember, ref displayMember);
                                    muitComboBoxEdit.ItemsSource = dt;
                                    muitComboBoxEdit.ValueMember = valueMember;
                                    muitComboBoxEdit.DisplayMember = displayMember;
                                    // Multi-select editors take a list as EditValue, so the
                                    // default string is converted with CommonUtil.StringToList
                                    // instead of being assigned directly.
                                    muitComboBoxEdit.EditValue = CommonUtil.StringToList(item.DefaultValue);
                                    queryGrid.Children.Add(muitComboBoxEdit);
                                }
                                #endregion
                                break;
                            case "SingleLookUp":
                                #region 单选LookUp
                                {
                                    LookUpEdit singleLookUp = new LookUpEdit();
                                    singleLookUp.Name = controlName;
                                    singleLookUp.VerticalAlignment = VerticalAlignment.Stretch;
                                    singleLookUp.Margin = new Thickness(0, 4, 0, 4);
                                    singleLookUp.SetValue(Grid.RowProperty, row);
                                    singleLookUp.SetValue(Grid.ColumnProperty, col + 1);
                                    singleLookUp.AutoComplete = true;
                                    singleLookUp.IsPopupAutoWidth = false;
                                    singleLookUp.ImmediatePopup = true;
                                    singleLookUp.IncrementalFiltering = true;
                                    singleLookUp.PopupMaxWidth = 550;
                                    ReportSettingControl.GetDropDownListDataSource(item, ref dt, ref valueMember, ref displayMember);
                                    singleLookUp.ItemsSource = dt;
                                    singleLookUp.ValueMember = valueMember;
                                    singleLookUp.DisplayMember = displayMember;
                                    singleLookUp.EditValue = item.DefaultValue;
                                    queryGrid.Children.Add(singleLookUp);
                                }
                                #endregion
                                break;
                            case "MutiLookUp":
                                #region 多选LookUp
                                {
                                    LookUpEdit muitLookUp = new LookUpEdit();
                                    muitLookUp.Name = controlName;
                                    muitLookUp.VerticalAlignment = VerticalAlignment.Stretch;
                                    muitLookUp.Margin = new Thickness(0, 4, 0, 4);
                                    muitLookUp.SetValue(Grid.RowProperty, row);
                                    muitLookUp.SetValue(Grid.ColumnProperty, col + 1);
                                    muitLookUp.StyleSettings = new MultiSelectLookUpEditStyleSettings();
                                    muitLookUp.PopupMaxWidth = 550;
                                    // The popup template is parsed from XAML at run time. The
                                    // parser context maps the default, x and dxg prefixes so the
                                    // element names in the string resolve to the WPF and
                                    // DevExpress grid types.
                                    var parseContext = new ParserContext();
                                    parseContext.XmlnsDictionary.Add("", "http://schemas.microsoft.com/winfx/2006/xaml/presentation");
                                    parseContext.XmlnsDictionary.Add("x", "http://schemas.microsoft.com/winfx/2006/xaml");
                                    parseContext.XmlnsDictionary.Add("dxg", "http://schemas.devexpress.com/winfx/2008/xaml/grid");
                                    // The grid inside the popup is named PART_GridControl and uses
                                    // OneClickSelectionView, so rows are checked with a single
                                    // click for the multi-select lookup.
                                    var templateCode = "<ControlTemplate><dxg:GridControl x:Name=\"PART_GridControl\"><dxg:GridControl.View><dxg:OneClickSelectionView/></dxg:GridControl.View></dxg:GridControl></ControlTemplate>";
                                    muitLookUp.PopupContentTemplate = XamlReader.Parse(templateCode, parseContext) as ControlTemplate;
                                    ReportSettingControl.GetDropDownListDataSource(item, ref dt, ref valueMember, ref displayMember);
                                    muitLookUp.ItemsSource = dt;
                                    muitLookUp.ValueMember = valueMember;
                                    muitLookUp.DisplayMember = displayMember;
                                    muitLookUp.EditValue = CommonUtil.StringToList(item.DefaultValue);
                                    queryGrid.Children.Add(muitLookUp);
                                }
                                #endregion
                                break;
                            // An unrecognised ParamType, including null, falls back to a
                            // single-line text editor that behaves the same as the SingleText
                            // case.
                            default:
                                #region 单行文本
                                {
                                    TextEdit txt = new TextEdit();
                                    txt.Name = controlName;
                                    txt.VerticalAlignment = VerticalAlignment.Stretch;
                                    txt.Margin = new Thickness(0, 4, 0, 4);
                                    txt.SetValue(Grid.RowProperty, row);
                                    txt.SetValue(Grid.ColumnProperty, col + 1);
                                    txt.EditValue = item.DefaultValue;
                                    queryGrid.Children.Add(txt);
                                }
                                #endregion
                                break;
                        }
                        paramIndex += 1;
                    }

                    #region 按钮
                    Button queryBtn = new Button();
                    queryBtn.Name = "btnQuery";
                    queryBtn.Content = "查询";
                    queryBtn.Width = 80;
                    queryBtn.Margin = new Thickness(0, 4, 0, 4);
                    queryBtn.HorizontalAlignment = HorizontalAlignment.Left;
                    queryBtn.VerticalAlignment = VerticalAlignment.Stretch;
                    // Buttons go in the last row, in the column after the next free label slot.
                    // For example, 3 parameters give 6 % 8 + 1 = 7, and 4 parameters give 8 % 8 +
                    // 1 = 1 on the new row.
                    int colBtn = (paramIndex * 2) % 8 + 1;
                    queryBtn.SetValue(Grid.RowProperty, rowCount - 1);
                    queryBtn.SetValue(Grid.ColumnProperty, colBtn);
                    queryBtn.Click += new RoutedEventHandler(btnQuery_Click);
                    queryGrid.Children.Add(queryBtn);

                    Button exportBtn = new Button();
                    exportBtn.Name = "btnExport";
                    exportBtn.Content = "导出";
                    exportBtn.Width = 80;
                    // Both buttons share one grid cell. The 82-pixel left margin sits Export just
                    // to the right of the 80-pixel Query button.
                    exportBtn.Margin = new Thickness(82, 4, 0, 4);
                    exportBtn.HorizontalAlignment = HorizontalAlignment.Left;
                    exportBtn.VerticalAlignment = VerticalAlignment.Stretch;
                    exportBtn.SetValue(Grid.RowProperty, rowCount - 1);
                    exportBtn.SetValue(Grid.ColumnProperty, colBtn);
                    exportBtn.Click += new RoutedEventHandler(btnExport_Click);
                    queryGrid.Children.Add(exportBtn);
                    #endregion
                }
                else
                {
                    //无查询则隐藏查询层
                    previewGrid.RowDefinitions[0].Height = new GridLength(0, GridUnitType.Pixel);
                }
                #endregion

                #region 报表
                // The report and its preview are set up even when there are no parameters, so a
                // report without a query panel still gets its template loaded and hosted.
                report = new Report();
                ReportBusiness.LoadReportTemplate(report, selectedReportModel.Id, isDesign, ref msg);
                PreviewControl preview = new PreviewControl();
                // PreviewControl is a WinForms control, so it is hosted in the window's
                // WindowsFormsHost1 instead of being added to a WPF panel.
                report.Preview = preview;
                //设置报表在winform上显示
                WindowsFormsHost1.Child = preview;
                #endregion
            }
            catch (Exception ex)
            {
                MessageDxUtil.ShowTips("程序异常：" + ex.Message);
            }
        }

        /// <summary>
        /// 查询
        /// </summary>
        private void btnQuery_Click(object sender, RoutedEventArgs e)
        {
            // The button is disabled and the loading overlay shown before work starts. The finally
            // block below undoes both, including on the early returns.
            Button queryBtn = (sender as Button);
            queryBtn.IsEnabled = false;
            LoadGrid.Visibility = Visibility.Visible;

            Thread thread = new Thread(delegate ()
            {
                // The lambda runs on the UI thread through the dispatcher, so it can read the
                // editors in queryGrid. Only GetDataSource is moved to the thread pool, and the
                // code after the await resumes on the UI thread.
                this.Dispatcher.Invoke(async () =>
                {
                    try
                    {
                        #region 获取参数值
                        string errorMsg = string.Empty;
                        Dictionary<string, string> paramValueList = new Dictionary<string, string>();
                        // Reads the editors in queryGrid into a name-to-value dictionary. On
                        // failure, the returned message is shown and no data is fetched.
                        if (!ReportBusiness.GetReportParamValueList(reportModel, queryGrid, ref paramValueList, ref errorMsg))
                        {
                            MessageDxUtil.ShowTips(errorMsg);
                            return;
                        }
                        #endregion

                        #region 获取数据源
                        string msg = string.Empty;
                        // msg is a captured local, so a message written by GetDataSource is still
                        // readable after the await for the error and no-data tips.
                        var dataSource = await Task.Run(() => ReportBusiness.GetDataSource(reportModel, paramValueList, ref msg));
                        if (dataSource == null)
                        {
                            MessageDxUtil.ShowTips("报表配置有误：\r\n" + msg);
                            return;
                        }
                        // The query counts as empty when there are no tables or when every table
                        // has zero rows. One non-empty table is enough to display the report.
                        if (dataSource.Tables.Count > 0)
                        {
                            bool hasRows = false;
                            for (int i = 0; i < dataSource.Tables.Count; i++)
                            {
                                if (dataSource.Tables[i].Rows.Count > 0)
                                {
                                    hasRows = true;
                                }
                            }
                            if (!hasRows)
                            {
                                MessageDxUtil.ShowTips("查询无数据！" + msg);
                                return;
                            }
                        }
                        else
                        {
                            MessageDxUtil.ShowTips("查询无数据！");
                            return;
                        }
                        #endregion

                        #region 显示报表
                        // The fetched DataSet is registered with the report loaded in the
                        // constructor before Show renders it into the hosted preview.
                        report.RegisterData(dataSource);
                        report.Show();
                        #endregion
                    }
                    catch (Exception ex)
                    {
                        MessageDxUtil.ShowTips("查询失败：" + ex.Message);
                    }
                    finally
                    {
                        queryBtn.IsEnabled = true;
                        LoadGrid.Visibility = Visibility.Hidden;
                    }
                });
            });
            thread.Start();
        }

        /// <summary>
        /// 导出
        /// </summary>
        private void btnExport_Click(object sender, RoutedEventArgs e)
        {
            // Only the loading overlay is shown here. The export button itself is not disabled.
            LoadGrid.Visibility = Visibility.Visible;
            Thread thread = new Thread(() =>
            {
                this.Dispatcher.Invoke(async () =>
                {
                    try
                    {
                        #region 获取参数值
                        string errorMsg = string.Empty;
                        Dictionary<string, string> paramValueList = new Dictionary<string, string>();
                        // The values are read from the editors again rather than reused from the
                        // last query, so the export reflects the editors as they are when Export
                        // is clicked.
                        if (!ReportBusiness.GetReportParamValueList(reportModel, queryGrid, ref paramValueList, ref errorMsg))
                        {
                            MessageDxUtil.ShowTips(errorMsg);
                            return;
                        }
                        #endregion

                        string msg = string.Empty;
                        string folderName = string.Empty;

                        #region 获取导出路径
                        // A WinForms folder dialog is used. When it is cancelled, nothing is
                        // fetched or written, and the finally block only hides the overlay.
                        System.Windows.Forms.FolderBrowserDialog folderDialog = new System.Windows.Forms.FolderBrowserDialog();
                        System.Windows.Forms.DialogResult result = folderDialog.ShowDialog();
                        #endregion
                        if (result == System.Windows.Forms.DialogResult.OK)
                        {
                            folderName = folderDialog.SelectedPath;
                            #region 获取报表数据
                            // The data is fetched again for the export with the current parameter
                            // values, independent of any earlier query.
                            var dataSource = await Task.Run(() => ReportBusiness.GetDataSource(reportModel, paramValueList, ref msg));
                            if (dataSource == null)
                            {
                                MessageDxUtil.ShowError("报表配置有误！\r\n" + msg);
                                return;
                            }
                            //报表无数据不允许导出
                            if (dataSource.Tables.Count > 0)
                            {
                                // As with the query, exporting stops when there are no tables or
                                // when every table is empty.
                                bool hasRows = false;
                                for (int i = 0; i < dataSource.Tables.Count; i++)
                                {
                                    if (dataSource.Tables[i].Rows.Count > 0)
                                    {
                                        hasRows = true;
                                    }
                                }
                                if (!hasRows)
                                {
                                    MessageDxUtil.ShowTips("报表没有数据！");
                                    return;
                                }
                            }
                            else
                            {
                                MessageDxUtil.ShowTips("报表没有数据！");
                                return;
                            }
                            #endregion
                            // Files go in a fixed subfolder of the chosen directory. Each export
                            // gets its own folder, named with a 17-digit timestamp down to
                            // milliseconds and ending with a backslash, so repeated exports do not
                            // overwrite each other.
                            string exportDir = folderName + "\\Contoso报表导出数据\\" + DateTime.Now.ToString("yyyyMMddHHmmssfff") + "_报表导出\\";
                            // Exports the report together with the freshly fetched DataSet, and
                            // any failure message comes back through msg. Only the boolean result
                            // decides which tip is shown.
                            bool resultExport = ReportBusiness.ExportExcel2007(report, reportModel.Id, reportModel.Name, exportDir, ref msg, dataSource);
                            if (resultExport)
                            {
                                MessageDxUtil.ShowTips("导出成功！");
                                // Starting a process on a directory path opens that folder in the
                                // Windows shell, so the user can see the exported files.
                                Process.Start(exportDir);
                            }
                            else
                            {
                                MessageDxUtil.ShowTips("报表导出失败！");
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        MessageDxUtil.ShowTips("导出失败：" + ex.Message);
                    }
                    finally
                    {
                        // Hides the loading overlay on every path, including a cancelled dialog,
                        // an early return or an exception.
                        LoadGrid.Visibility = Visibility.Hidden;
                    }
                });
            });
            thread.Start();
        }
    }
}
