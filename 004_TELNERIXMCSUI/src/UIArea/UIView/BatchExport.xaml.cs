/*
 * Builds a batch-export window that places one query control per report side by side. Below them
 * it builds a shared panel with one editor for each parameter that several enabled report
 * parameters have in common. Parameters count as common when type, SQL, source and source type all
 * match, and the shared editor is named after the first of them so the focus and value handlers
 * can read its Id back from the name. Those handlers search the static parameter pool filled by
 * the constructor, then highlight or overwrite the editors with matching names inside every
 * report's query grid. The export button asks for a folder and runs each report control's own
 * export into one timestamped subfolder, deleting that subfolder if any report fails.
 */
using DevExpress.Xpf.Editors;
using DevExpress.Xpf.Grid.LookUp;
using TELNERIX.MCS.Common.Utils;
using TELNERIX.MCS.UI.Common;
using TELNERIX.MCS.UI.ViewModels.ViewModel.ReportControlModel;
using TELNERIX.SMART.MES.Control.Wait;
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Markup;
using System.Windows.Media;
using TELNERIX.MCS.UI.ViewModels;

namespace TELNERIX.MCS.UI.UIArea.UIView
{
    /// <summary>
    /// BatchExport.xaml 的交互逻辑
    /// </summary>
    public partial class BatchExport : Window
    {
        /// <summary>
        /// 批量操作的报表集合
        /// </summary>
        private static List<ReportModel> reportModels = new List<ReportModel>();
        /// <summary>
        /// 需要批量操作的参数集合
        /// </summary>
        private static List<ParamterModel> paramterModels = new List<ParamterModel>();
        /// <summary>
        /// Lays out the report controls first and the shared-parameter panel second; msg is only
        /// appended to, so the caller can inspect it after construction to see whether a report
        /// failed to load.
        /// </summary>
        public BatchExport(List<ReportModel> ReportModels, bool isDesign, ref string msg)
        {
            InitializeComponent();
            reportModels = ReportModels;
            int count = ReportModels.Count;
            // With more than ten reports the row scrolls horizontally and each query control is
            // capped at 250 wide (see below); with ten or fewer the star columns simply share the
            // window width.
            if (count > 10)
            {
                BatchExportScrollViewer.HorizontalScrollBarVisibility = ScrollBarVisibility.Auto;
            }
            else
            {
                BatchExportScrollViewer.HorizontalScrollBarVisibility = ScrollBarVisibility.Disabled;
            }
            // One equal star column per report, so the report at position j in the list lands in
            // column j of the grid.
            for (int i = 0; i < count; i++)
            {
                ColumnDefinition columnDefinition = new ColumnDefinition();
                columnDefinition.Width = new GridLength(1, GridUnitType.Star);
                BatchExportGrid.ColumnDefinitions.Add(columnDefinition);
            }
            int j = 0;
            foreach (var item in ReportModels)
            {
                string reportMsg = string.Empty;
                // reportMsg is fresh for each report, so the check below looks only at the message
                // from this report's query control.
                BatchQueryControl ucQuery = new BatchQueryControl(item, isDesign, ref reportMsg);
                ucQuery.SetValue(Grid.RowProperty, 0);
                ucQuery.SetValue(Grid.ColumnProperty, j++);
                if (count > 10)
                {
                    ucQuery.MaxWidth = 250;
                }
                BatchExportGrid.Children.Add(ucQuery);
                // On the first report that returns a message, msg gets a line naming that report
                // and the constructor returns at once: later reports get no control and the shared
                // panel is never built, while controls already added stay in the grid.
                if (!string.IsNullOrWhiteSpace(reportMsg))
                {
                    msg += "\r\n报表【" + item.Name + "】加载提示：" + reportMsg;
                    return;
                }
            }
            //同参数归类
            var allParams = new List<ParamterModel>();
            // Collects the parameters of every report into one list; a parameter used by three
            // reports appears three times, which is what the grouping below counts.
            foreach (var item in ReportModels)
            {
                allParams.AddRange(item.ParamterModelList);
            }
            // A parameter is enabled when ParamState is blank or equals the Enable enum name; this
            // filtered list becomes the static pool that the three editor handlers search by Id.
            paramterModels = allParams.Where(x => string.IsNullOrWhiteSpace(x.ParamState) || x.ParamState == ParamStateEnum.Enable.ToString()).ToList();
            // Groups enabled parameters by type, SQL, source and source type only, so name and
            // code may differ between reports. Only groups with more than one member are kept,
            // largest first. Example: a date parameter in three reports and a drop-down in two
            // give two groups, the date first. The query is deferred, so Count() and the foreach
            // each evaluate it again over the unchanged allParams and see the same groups.
            var group = allParams.Where(x => string.IsNullOrWhiteSpace(x.ParamState) || x.ParamState == ParamStateEnum.Enable.ToString()).Select(a => new { a.ParamType, a.ParamSql, a.ParamSource, a.ParamSourceType })
                 .GroupBy(a => new { a.ParamType, a.ParamSql, a.ParamSource, a.ParamSourceType }).Select(b => new { Key = b.Key, Count = b.Count() }).Where(c => c.Count > 1).OrderByDescending(d => d.Count);
            int mainCount = group.Count();
            if (mainCount > 0)
            {
                int index = 0;
                // The panel holds count label/editor pairs per row, so rows = ceil(groups /
                // reports); e.g. 5 groups over 2 reports gives ceil(2.5) = 3 rows. The double is
                // turned into an int via its string form.
                int rowCount = int.Parse(Math.Ceiling((double)mainCount / count).ToString());
                // Each report contributes a 1-star label column and a 2-star editor column, so the
                // panel has 2 × count columns and editors get twice the label width.
                for (int i = 0; i < count; i++)
                {
                    ColumnDefinition c1 = new ColumnDefinition();
                    c1.Width = new GridLength(1d, GridUnitType.Star);
                    SameParamGrid.ColumnDefinitions.Add(c1);
                    ColumnDefinition c2 = new ColumnDefinition();
                    c2.Width = new GridLength(2d, GridUnitType.Star);
                    SameParamGrid.ColumnDefinitions.Add(c2);
                }
                for (int i = 0; i < rowCount; i++)
                {
                    RowDefinition rowDefinition = new RowDefinition();
                    // Rows are a fixed 30 pixels, which the editors' 4-pixel top and bottom
                    // margins fit inside.
                    rowDefinition.Height = new GridLength(30d, GridUnitType.Pixel);
                    SameParamGrid.RowDefinitions.Add(rowDefinition);
                }
                foreach (var paramGroup in group)
                {
                    // Picks the first enabled parameter with the group's key as the
                    // representative; its name labels the row and its type, code and Id name the
                    // shared editor. A match always exists because the group came from the same
                    // filtered list.
                    ParamterModel paramterModel = allParams.Where(x =>
                    (string.IsNullOrWhiteSpace(x.ParamState) || x.ParamState == ParamStateEnum.Enable.ToString()) &&
                 x.ParamType == paramGroup.Key.ParamType && x.ParamSql == paramGroup.Key.ParamSql && x.ParamSource == paramGroup.Key.ParamSource && x.ParamSourceType == paramGroup.Key.ParamSourceType).FirstOrDefault();

                    // colindex works out to 2 × (index mod count): even columns take labels, the
                    // odd column after each takes the editor. Example with 3 reports and index 4:
                    // rowIndex = 4 / 3 = 1, colindex = 8 − 1 × 3 × 2 = 2, so the fifth group sits
                    // in the second pair of row 1.
                    int rowIndex = index / count;
                    int colindex = index * 2 - rowIndex * count * 2;
                    Label label = new Label();
                    label.Content = paramterModel.ParamName + "：";
                    label.HorizontalAlignment = HorizontalAlignment.Right;
                    label.VerticalAlignment = VerticalAlignment.Center;
                    label.SetValue(Grid.RowProperty, rowIndex);
                    label.SetValue(Grid.ColumnProperty, colindex);
                    SameParamGrid.Children.Add(label);

                    DataTable dt = new DataTable();
                    string valueMember = string.Empty;
                    string displayMember = string.Empty;
                    // The handlers split this name on '_' and take the third piece as the
                    // parameter Id, so this format has to stay in step with them and with the
                    // names of the editors inside each report's query grid.
                    string name = paramterModel.ParamType + "_" + paramterModel.ParamCode + "_" + paramterModel.Id;
                    // ParamType picks the editor; any type not listed falls to a plain TextEdit.
                    // Every branch wires the same got-focus, lost-focus and value-changed
                    // handlers, which is what ties the shared editor to the report editors.
                    switch (paramterModel.ParamType)
                    {
                        // A single-line text box has no popup, so only focus and value changes are
                        // wired.
                        case "SingleText":
                            TextEdit ucTextEdit = new TextEdit();
                            ucTextEdit.Name = name;
                            ucTextEdit.VerticalAlignment = VerticalAlignment.Stretch;
                            ucTextEdit.Margin = new Thickness(0, 4, 0, 4);
                            ucTextEdit.SetValue(Grid.RowProperty, rowIndex);
                            ucTextEdit.SetValue(Grid.ColumnProperty, colindex + 1);
                            ucTextEdit.GotFocus += paramEditor_GotFocus;
                            ucTextEdit.LostFocus += paramEditor_LostFocus;
                            ucTextEdit.EditValueChanged += paramEditor_EditValueChanged;
                            SameParamGrid.Children.Add(ucTextEdit);
                            break;
                        // Multi-line text: the placeholder tells users to separate values with
                        // commas or line breaks, and opening the popup also runs the got-focus
                        // handler so the linked editors light up then.
                        case "MutiText":
                            MemoEdit ucMemoEdit = new MemoEdit();
                            ucMemoEdit.Name = name;
                            ucMemoEdit.VerticalAlignment = VerticalAlignment.Stretch;
                            ucMemoEdit.Margin = new Thickness(0, 4, 0, 4);
                            ucMemoEdit.SetValue(Grid.RowProperty, rowIndex);
                            ucMemoEdit.SetValue(Grid.ColumnProperty, colindex + 1);
                            ucMemoEdit.ShowIcon = false;
                            ucMemoEdit.NullText = "请以逗号或换行分割";
                            ucMemoEdit.GotFocus += paramEditor_GotFocus;
                            ucMemoEdit.LostFocus += paramEditor_LostFocus;
                            ucMemoEdit.PopupOpened += paramEditor_GotFocus;
                            ucMemoEdit.EditValueChanged += paramEditor_EditValueChanged;
                            SameParamGrid.Children.Add(ucMemoEdit);
                            break;
                        // Date only: the mask and display format both use year-month-day, with the
                        // caret moving to the next part as each part is typed.
                        case "DateSelect":
                            DateEdit ucDateEdit = new DateEdit();
                            ucDateEdit.Name = name;
                            ucDateEdit.VerticalAlignment = VerticalAlignment.Stretch;
                            ucDateEdit.Margin = new Thickness(0, 4, 0, 4);
                            ucDateEdit.SetValue(Grid.RowProperty, rowIndex);
                            ucDateEdit.SetValue(Grid.ColumnProperty, colindex + 1);
                            ucDateEdit.DisplayFormatString = "yyyy-MM-dd";
                            ucDateEdit.Mask = "yyyy-MM-dd";
                            ucDateEdit.MaskType = MaskType.DateTimeAdvancingCaret;
                            ucDateEdit.MaskUseAsDisplayFormat = true;
                            ucDateEdit.GotFocus += paramEditor_GotFocus;
                            ucDateEdit.LostFocus += paramEditor_LostFocus;
                            ucDateEdit.PopupOpened += paramEditor_GotFocus;
                            ucDateEdit.EditValueChanged += paramEditor_EditValueChanged;
                            SameParamGrid.Children.Add(ucDateEdit);
                            break;
                        // Date and time: the same DateEdit with a picker style and a mask that
                        // adds hours, minutes and seconds.
                        case "TimeSelect":
                            DateEdit ucTimeEdit = new DateEdit();
                            ucTimeEdit.Name = name;
                            ucTimeEdit.VerticalAlignment = VerticalAlignment.Stretch;
                            ucTimeEdit.Margin = new Thickness(0, 4, 0, 4);
                            ucTimeEdit.SetValue(Grid.RowProperty, rowIndex);
                            ucTimeEdit.SetValue(Grid.ColumnProperty, colindex + 1);
                            ucTimeEdit.StyleSettings = new DateEditPickerStyleSettings();
                            ucTimeEdit.DisplayFormatString = "yyyy-MM-dd HH:mm:ss";
                            ucTimeEdit.MaskUseAsDisplayFormat = true;
                            ucTimeEdit.MaskType = MaskType.DateTime;
                            ucTimeEdit.Mask = "yyyy-MM-dd HH:mm:ss";
                            ucTimeEdit.GotFocus += paramEditor_GotFocus;
                            ucTimeEdit.LostFocus += paramEditor_LostFocus;
                            ucTimeEdit.PopupOpened += paramEditor_GotFocus;
                            ucTimeEdit.EditValueChanged += paramEditor_EditValueChanged;
                            SameParamGrid.Children.Add(ucTimeEdit);
                            break;
                        // GetDropDownListDataSource fills the table and the value and display
                        // column names through its ref arguments from the representative
                        // parameter's settings.
                        case "SingleDropDown":
                            ComboBoxEdit singleDropDownEdit = new ComboBoxEdit();
                            singleDropDownEdit.Name = name;
                            singleDropDownEdit.VerticalAlignment = VerticalAlignment.Stretch;
                            singleDropDownEdit.Margin = new Thickness(0, 4, 0, 4);
                            singleDropDownEdit.SetValue(Grid.RowProperty, rowIndex);
                            singleDropDownEdit.SetValue(Grid.ColumnProperty, colindex + 1);
                            ReportSettingControl.GetDropDownListDataSource(paramterModel, ref dt, ref valueMember, ref displayMember);
                            singleDropDownEdit.ItemsSource = dt;
                            singleDropDownEdit.ValueMember = valueMember;
                            singleDropDownEdit.DisplayMember = displayMember;
                            singleDropDownEdit.GotFocus += paramEditor_GotFocus;
                            singleDropDownEdit.LostFocus += paramEditor_LostFocus;
                            singleDropDownEdit.PopupOpened += paramEditor_GotFocus;
                            singleDropDownEdit.EditValueChanged += paramEditor_EditValueChanged;
                            SameParamGrid.Children.Add(singleDropDownEdit);
                            break;
                        // Multi-select drop-down: the checked-combo style shows ticks per item and
                        // joins the chosen items with commas in the text.
                        case "MutiDropDown":
                            ComboBoxEdit mutiDropDownEdit = new ComboBoxEdit();
                            mutiDropDownEdit.Name = name;
                            mutiDropDownEdit.VerticalAlignment = VerticalAlignment.Stretch;
                            mutiDropDownEdit.Margin = new Thickness(0, 4, 0, 4);
                            mutiDropDownEdit.SetValue(Grid.RowProperty, rowIndex);
                            mutiDropDownEdit.SetValue(Grid.ColumnProperty, colindex + 1);
                            mutiDropDownEdit.StyleSettings = new CheckedComboBoxStyleSettings();
                            mutiDropDownEdit.SeparatorString = ",";
                            mutiDropDownEdit.MaskUseAsDisplayFormat = true;
                            ReportSettingControl.GetDropDownListDataSource(paramterModel, ref dt, ref valueMember, ref displayMember);
                            mutiDropDownEdit.ItemsSource = dt;
                            mutiDropDownEdit.ValueMember = valueMember;
                            mutiDropDownEdit.DisplayMember = displayMember;
                            mutiDropDownEdit.GotFocus += paramEditor_GotFocus;
                            mutiDropDownEdit.LostFocus += paramEditor_LostFocus;
                            mutiDropDownEdit.PopupOpened += paramEditor_GotFocus;
                            mutiDropDownEdit.EditValueChanged += paramEditor_EditValueChanged;
                            SameParamGrid.Children.Add(mutiDropDownEdit);
                            break;
                        // Searchable single lookup: typing filters rows at once and autocompletes,
                        // and the popup keeps its own width up to 550.
                        case "SingleLookUp":
                            LookUpEdit singleLookUpEdit = new LookUpEdit();
                            singleLookUpEdit.Name = name;
                            singleLookUpEdit.VerticalAlignment = VerticalAlignment.Stretch;
                            singleLookUpEdit.Margin = new Thickness(0, 4, 0, 4);
                            singleLookUpEdit.SetValue(Grid.RowProperty, rowIndex);
                            singleLookUpEdit.SetValue(Grid.ColumnProperty, colindex + 1);
                            singleLookUpEdit.AutoComplete = true;
                            singleLookUpEdit.IsPopupAutoWidth = false;
                            singleLookUpEdit.ImmediatePopup = true;
                            singleLookUpEdit.IncrementalFiltering = true;
                            singleLookUpEdit.PopupMaxWidth = 550;
                            ReportSettingControl.GetDropDownListDataSource(paramterModel, ref dt, ref valueMember, ref displayMember);
                            singleLookUpEdit.ItemsSource = dt;
                            singleLookUpEdit.ValueMember = valueMember;
                            singleLookUpEdit.DisplayMember = displayMember;
                            singleLookUpEdit.GotFocus += paramEditor_GotFocus;
                            singleLookUpEdit.LostFocus += paramEditor_LostFocus;
                            singleLookUpEdit.PopupOpened += paramEditor_GotFocus;
                            singleLookUpEdit.EditValueChanged += paramEditor_EditValueChanged;
                            SameParamGrid.Children.Add(singleLookUpEdit);
                            break;
                        // Multi-select lookup with a popup grid built from XAML text at run time.
                        case "MutiLookUp":
                            LookUpEdit mutiLookUpEdit = new LookUpEdit();
                            mutiLookUpEdit.Name = name;
                            mutiLookUpEdit.VerticalAlignment = VerticalAlignment.Stretch;
                            mutiLookUpEdit.Margin = new Thickness(0, 4, 0, 4);
                            mutiLookUpEdit.SetValue(Grid.RowProperty, rowIndex);
                            mutiLookUpEdit.SetValue(Grid.ColumnProperty, colindex + 1);
                            mutiLookUpEdit.StyleSettings = new MultiSelectLookUpEditStyleSettings();
                            mutiLookUpEdit.PopupMaxWidth = 550;
                            // Maps the default, x and dxg prefixes so the template string below
                            // can use them without declaring namespaces itself.
                            ParserContext parserContext = new ParserContext();
                            parserContext.XmlnsDictionary.Add("", "http://schemas.microsoft.com/winfx/2006/xaml/presentation");
                            parserContext.XmlnsDictionary.Add("x", "http://schemas.microsoft.com/winfx/2006/xaml");
                            parserContext.XmlnsDictionary.Add("dxg", "http://schemas.devexpress.com/winfx/2008/xaml/grid");
                            string sXaml = "<ControlTemplate><dxg:GridControl x:Name=\"PART_GridControl\"><dxg:GridControl.View><dxg:OneClickSelectionView/></dxg:GridControl.View></dxg:GridControl></ControlTemplate>";
                            // The grid named PART_GridControl with a one-click selection view
                            // becomes the popup content; if parsing yields anything but a
                            // ControlTemplate, the as-cast leaves the template null.
                            mutiLookUpEdit.PopupContentTemplate = System.Windows.Markup.XamlReader.Parse(sXaml, parserContext) as ControlTemplate;
                            ReportSettingControl.GetDropDownListDataSource(paramterModel, ref dt, ref valueMember, ref displayMember);
                            mutiLookUpEdit.ItemsSource = dt;
                            mutiLookUpEdit.ValueMember = valueMember;
                            mutiLookUpEdit.DisplayMember = displayMember;
                            mutiLookUpEdit.GotFocus += paramEditor_GotFocus;
                            mutiLookUpEdit.LostFocus += paramEditor_LostFocus;
                            mutiLookUpEdit.PopupOpened += paramEditor_GotFocus;
                            // Changing the selection in the popup also reruns the got-focus
                            // handler, so the linked editors stay highlighted while rows are
                            // picked.
                            mutiLookUpEdit.PopupContentSelectionChanged += paramEditor_GotFocus;
                            mutiLookUpEdit.EditValueChanged += paramEditor_EditValueChanged;
                            SameParamGrid.Children.Add(mutiLookUpEdit);
                            break;
                        // Unknown parameter types still get a text box wired like SingleText.
                        default:
                            TextEdit defaultTextEdit = new TextEdit();
                            defaultTextEdit.Name = name;
                            defaultTextEdit.VerticalAlignment = VerticalAlignment.Stretch;
                            defaultTextEdit.Margin = new Thickness(0, 4, 0, 4);
                            defaultTextEdit.SetValue(Grid.RowProperty, rowIndex);
                            defaultTextEdit.SetValue(Grid.ColumnProperty, colindex + 1);
                            defaultTextEdit.GotFocus += paramEditor_GotFocus;
                            defaultTextEdit.LostFocus += paramEditor_LostFocus;
                            defaultTextEdit.EditValueChanged += paramEditor_EditValueChanged;
                            SameParamGrid.Children.Add(defaultTextEdit);
                            break;
                    }
                    // Moves to the next slot; the position counts groups, not editors, so each
                    // group takes exactly one label/editor pair.
                    index++;
                }
            }
        }
        /// <summary>
        /// 批量导出按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnBatchExport_Click(object sender, RoutedEventArgs e)
        {
            string savePath = string.Empty;
            StringBuilder successMsg = new StringBuilder();
            StringBuilder failureMsg = new StringBuilder();
            // These flags and builders are captured by the worker lambda, written inside the
            // dispatcher call and read on the worker once that call returns.
            bool isOk = true;
            try
            {
                // A WinForms folder picker; any result other than OK leaves the method without
                // doing anything.
                System.Windows.Forms.FolderBrowserDialog dialog = new System.Windows.Forms.FolderBrowserDialog();
                System.Windows.Forms.DialogResult result = dialog.ShowDialog();
                if (result == System.Windows.Forms.DialogResult.OK)
                {
                    // Export path is chosen folder, then a fixed export folder, then a timestamp
                    // to the millisecond with a batch suffix, so each run gets its own subfolder.
                    savePath = dialog.SelectedPath + @"\示例企业报表导出数据\" + DateTime.Now.ToString("yyyyMMddHHmmssfff")+ @"_批量导出\";
                    // CreateDirectory also creates the fixed intermediate folder when it does not
                    // exist yet.
                    System.IO.Directory.CreateDirectory(savePath);
                    WaitTip waitTip = new WaitTip(BatchExportWindow.Children, false);
                    // The worker thread only shows and closes the wait tip; the exports themselves
                    // go back to the UI thread through Dispatcher.Invoke because they touch
                    // controls, and Invoke blocks the worker until every report is done.
                    new Thread(new ThreadStart(() =>
                    {
                        waitTip.Show("正在批量导出报表，请稍等....");
                        this.Dispatcher.Invoke(new Action(() =>
                        {
                            // Children are visited in the order they were added, i.e. report
                            // order, and each control writes into the same batch folder and
                            // returns its message through str.
                            foreach (var item in BatchExportGrid.Children)
                            {
                                if (item is BatchQueryControl)
                                {
                                    string str = string.Empty;
                                    BatchQueryControl batchQueryControl = item as BatchQueryControl;
                                    // A failed report does not stop the loop; the rest are still
                                    // exported and their messages collected.
                                    if (!batchQueryControl.ControlReportExport(savePath, ref str))
                                    {
                                        failureMsg.Append(str);
                                        isOk = false;
                                    }
                                    else
                                    {
                                        successMsg.Append(str);
                                    }
                                }
                            }
                        }));
                        // Reached only after the dispatcher call returns, so all exports have
                        // finished by now.
                        waitTip.Close();
                        if (!isOk)
                        {
                            // A single failure deletes the whole batch folder recursively,
                            // including files from reports that succeeded, before the failure
                            // messages are shown.
                            if (System.IO.Directory.Exists(savePath)) { System.IO.Directory.Delete(savePath, true); }
                            this.Dispatcher.Invoke(new Action(() =>
                            {
                                MessageDxUtil.ShowError("批量导出失败：" + failureMsg.ToString());
                            }));
                        }
                        else
                        {
                            // Message boxes and opening the folder run on the UI thread;
                            // Process.Start with a folder path hands it to the shell to open.
                            this.Dispatcher.Invoke(new Action(() =>
                            {
                                MessageDxUtil.ShowTips("批量导出成功：" + successMsg.ToString());
                                Process.Start(savePath);
                            }));
                        }
                    })).Start();
                }
            }
            catch (Exception ex)
            {
                if (System.IO.Directory.Exists(savePath)) { System.IO.Directory.Delete(savePath, true); }
                MessageDxUtil.ShowError("批量导出失败：" + ex.Message);
            }
        }
        /// <summary>
        /// 控件获取焦点
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void paramEditor_GotFocus(Object sender, RoutedEventArgs e)
        {
            // Finds the parameter behind the sender by Id, then every enabled parameter sharing
            // its type, SQL, source and source type, and paints each report editor with a matching
            // name plus the sender in the focus colour. An Id with no match makes First throw,
            // which ends in the tip below.
            try
            {
                BaseEdit baseEdit = sender as BaseEdit;
                string ParamId = baseEdit.Name.Split('_')[2];
                ParamterModel modelParam = paramterModels.Where(x => x.Id == ParamId).First();
                var queryParams = paramterModels.Where(x => x.ParamType == modelParam.ParamType && x.ParamSql == modelParam.ParamSql && x.ParamSource == modelParam.ParamSource && x.ParamSourceType == modelParam.ParamSourceType);
                foreach (ParamterModel item in queryParams)
                {
                    string name = item.ParamType + "_" + item.ParamCode + "_" + item.Id;
                    // Each child of the report row is cast to the report query control, as the
                    // constructor adds nothing else there.
                    foreach (var ucQuery in BatchExportGrid.Children)
                    {
                        BatchQueryControl batchQueryControl = ucQuery as BatchQueryControl;
                        foreach (var child in batchQueryControl.queryGrid.Children)
                        {
                            // A new brush is built for every child visited; the colour string is
                            // the focus background named in the trailing comment.
                            var CustomColor = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#FFFF00"));//获取焦点的背景色
                            // Labels and buttons in a report's query grid are skipped; only
                            // DevExpress editors are compared by name.
                            if (child is Label || child is Button) { }
                            else if (child is BaseEdit)
                            {
                                var tempEditor = child as BaseEdit;
                                if (tempEditor.Name == name)
                                {
                                    tempEditor.Background = CustomColor;
                                    // The sender is painted only when at least one matching report
                                    // editor is found.
                                    baseEdit.Background = CustomColor;
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors end as a tip and are not rethrown, so focus changes never break out of
                // the window.
                MessageDxUtil.ShowTips("控件获取聚焦：" + ex.Message);
            }
        }
        /// <summary>
        /// 控件失去焦点
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void paramEditor_LostFocus(Object sender, RoutedEventArgs e)
        {
            // Mirrors the got-focus handler but paints the same editors with the reset background;
            // popup events are wired only to the got-focus handler, not to this one.
            try
            {
                BaseEdit baseEdit = sender as BaseEdit;
                string ParamId = baseEdit.Name.Split('_')[2];
                ParamterModel modelParam = paramterModels.Where(x => x.Id == ParamId).First();
                var queryParams = paramterModels.Where(x => x.ParamType == modelParam.ParamType && x.ParamSql == modelParam.ParamSql && x.ParamSource == modelParam.ParamSource && x.ParamSourceType == modelParam.ParamSourceType);
                foreach (ParamterModel item in queryParams)
                {
                    string name = item.ParamType + "_" + item.ParamCode + "_" + item.Id;
                    foreach (var ucQuery in BatchExportGrid.Children)
                    {
                        BatchQueryControl batchQueryControl = ucQuery as BatchQueryControl;
                        foreach (var child in batchQueryControl.queryGrid.Children)
                        {
                            var CustomColor = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#FFFFFF"));//失去焦点的背景色
                            if (child is Label || child is Button) { }
                            else if (child is BaseEdit)
                            {
                                var tempEditor = child as BaseEdit;
                                if (tempEditor.Name == name)
                                {
                                    tempEditor.Background = CustomColor;
                                    baseEdit.Background = CustomColor;
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                MessageDxUtil.ShowTips("控件失去聚焦：" + ex.Message);
            }
        }
        /// <summary>
        /// 同参数同步赋值
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void paramEditor_EditValueChanged(Object sender, RoutedEventArgs e)
        {
            // Propagates a new value: for every enabled parameter in the sender's group, the
            // editor with the matching name in each report's query grid gets the sender's
            // EditValue assigned as is, with no conversion between editor types.
            try
            {
                BaseEdit baseEdit = sender as BaseEdit;
                string ParamId = baseEdit.Name.Split('_')[2];
                ParamterModel modelParam = paramterModels.Where(x => x.Id == ParamId).First();
                var queryParams = paramterModels.Where(x => x.ParamType == modelParam.ParamType && x.ParamSql == modelParam.ParamSql && x.ParamSource == modelParam.ParamSource && x.ParamSourceType == modelParam.ParamSourceType);
                foreach (ParamterModel item in queryParams)
                {
                    string name = item.ParamType + "_" + item.ParamCode + "_" + item.Id;
                    foreach (var ucQuery in BatchExportGrid.Children)
                    {
                        BatchQueryControl batchQueryControl = ucQuery as BatchQueryControl;
                        foreach (var child in batchQueryControl.queryGrid.Children)
                        {
                            if (child is Label || child is Button) { }
                            else if (child is BaseEdit)
                            {
                                var tempEditor = child as BaseEdit;
                                if (tempEditor.Name == name)
                                {
                                    tempEditor.EditValue = baseEdit.EditValue;
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Sync errors end as a tip, leaving report editors that were already updated with
                // the new value.
                MessageDxUtil.ShowTips("输入同步异常：" + ex.Message);
            }
        }
    }
}
