/*
 * Builds a query form for one report and exports that report's data to Excel. The constructor
 * loads the FastReport template through ReportBusiness. It then adds one grid row per enabled
 * parameter, with a label in column 0 and, in column 1, an editor chosen by ParamType.
 * ControlReportExport later passes queryGrid, which holds those editors, to ReportBusiness to
 * collect the query conditions. It then fetches the DataSet, checks that some table has rows, and
 * calls ExportExcel2007. Each outcome is appended to the caller's ref msg rather than thrown, so
 * several controls can report into one shared message.
 */
using TELNERIX.MCS.UI.BLL;
using TELNERIX.MCS.UI.Common;
using TELNERIX.MCS.UI.ViewModels.ViewModel.ReportControlModel;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Controls;

namespace TELNERIX.MCS.UI.UIArea.UIView
{
    public partial class BatchQueryControl : UserControl
    {
        /// <summary>
        /// Report object that the constructor loads the template into; ControlReportExport later
        /// hands the same instance to ExportExcel2007.
        /// </summary>
        private FastReport.Report batchQueryReport;
        public FastReport.Report BatchQueryReport { get { return this.batchQueryReport; } }

        /// <summary>
        /// Report definition given to the constructor; its Name, Id and ParamterModelList drive
        /// both form building and export.
        /// </summary>
        private ReportModel batchQueryReportModel;
        public ReportModel BatchQueryReportModel { get { return this.batchQueryReportModel; } }

        /// <summary>
        /// msg is only forwarded to LoadReportTemplate, and the form is built whatever that call
        /// writes there; isDesign is passed through unchanged.
        /// </summary>
        public BatchQueryControl(ReportModel ReportModel, bool isDesign, ref string msg)
        {
            this.InitializeComponent();
            this.batchQueryReportModel = ReportModel;
            //加载报表
            this.batchQueryReport = new FastReport.Report();
            ReportBusiness.LoadReportTemplate(this.batchQueryReport, ReportModel.Id, isDesign, ref msg);
            //设置表格查询参数界面
            this.ReportGroupBox.Header = ReportModel.Name;
            // A parameter counts as enabled when ParamState is null, empty or whitespace, or
            // equals the name of ParamStateEnum.Enable. For example, states null, "Enable" and
            // "Disable" give a count of 2. With a count of 0 no rows are added.
            int paramCount = ReportModel.ParamterModelList.Where((x) => string.IsNullOrWhiteSpace(x.ParamState) || x.ParamState == ParamStateEnum.Enable.ToString()).Count();
            if (paramCount > 0)
            {
                int row = 0;
                // Same filter as the count, ordered by ParamOrder; OrderBy is stable, so equal
                // orders keep their list order. row starts at 0 and grows by one per parameter, so
                // grid rows follow this order.
                foreach (ParamterModel paramter in ReportModel.ParamterModelList.Where((x) => string.IsNullOrWhiteSpace(x.ParamState) || x.ParamState == ParamStateEnum.Enable.ToString()).OrderBy((x) => x.ParamOrder))
                {
                    //定义当前Grid位置信息
                    int currentRow = row;
                    // The label always takes column 0 and the editor column currentColumn + 1, so
                    // every editor sits in column 1.
                    int currentColumn = 0;
                    System.Windows.Controls.RowDefinition gridRow = new RowDefinition();
                    // Fixed 30-pixel rows; the editors' 4-pixel top and bottom margins leave them
                    // 22 pixels of height.
                    gridRow.Height = new System.Windows.GridLength(30, System.Windows.GridUnitType.Pixel);
                    ///添加当前行位置信息
                    this.queryGrid.RowDefinitions.Add(gridRow);
                    ///设置label显示信息
                    Label label = new Label();
                    label.Content = paramter.ParamName + "：";
                    label.HorizontalAlignment = System.Windows.HorizontalAlignment.Right;
                    label.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                    label.SetValue(Grid.RowProperty, currentRow);
                    label.SetValue(Grid.ColumnProperty, currentColumn);
                    this.queryGrid.Children.Add(label);
                    //设置编辑控件信息
                    DataTable dt = new DataTable();
                    string valueMember = string.Empty;
                    string displayMember = string.Empty;
                    //value字符串，进行查询条件拼接
                    string valueStr = paramter.ParamType + "_" + paramter.ParamCode + "_" + paramter.Id;
                    // Matching is exact and case-sensitive; any type not listed, including null,
                    // falls to default, which builds the same plain TextEdit as SingleText.
                    switch (paramter.ParamType)
                    {
                        case "SingleText":
                            DevExpress.Xpf.Editors.TextEdit singleText = new DevExpress.Xpf.Editors.TextEdit();
                            singleText.Name = valueStr;
                            singleText.VerticalAlignment = System.Windows.VerticalAlignment.Stretch;
                            singleText.Margin = new System.Windows.Thickness(0, 4, 0, 4);
                            singleText.SetValue(Grid.RowProperty, currentRow);
                            singleText.SetValue(Grid.ColumnProperty, currentColumn + 1);
                            singleText.EditValue = paramter.DefaultValue;
                            this.queryGrid.Children.Add(singleText);
                            break;
                        case "MutiText":
                            DevExpress.Xpf.Editors.MemoEdit memoEdit = new DevExpress.Xpf.Editors.MemoEdit();
                            memoEdit.Name = valueStr;
                            memoEdit.VerticalAlignment = System.Windows.VerticalAlignment.Stretch;
                            memoEdit.Margin = new System.Windows.Thickness(0, 4, 0, 4);
                            memoEdit.SetValue(Grid.RowProperty, currentRow);
                            memoEdit.SetValue(Grid.ColumnProperty, currentColumn + 1);
                            memoEdit.EditValue = paramter.DefaultValue;
                            memoEdit.ShowIcon = false;
                            // Hint text shown only while the memo is empty, describing how
                            // multiple values are separated.
                            memoEdit.NullText = "请以逗号或换行分割";
                            this.queryGrid.Children.Add(memoEdit);
                            break;
                        case "DateSelect":
                            DevExpress.Xpf.Editors.DateEdit dateText = new DevExpress.Xpf.Editors.DateEdit();
                            dateText.Name = valueStr;
                            dateText.VerticalAlignment = System.Windows.VerticalAlignment.Stretch;
                            dateText.Margin = new System.Windows.Thickness(0, 4, 0, 4);
                            dateText.SetValue(Grid.RowProperty, currentRow);
                            dateText.SetValue(Grid.ColumnProperty, currentColumn + 1);
                            // Date-only format; DateTimeAdvancingCaret moves the caret to the next
                            // date part once the current one is complete.
                            dateText.DisplayFormatString = "yyyy-MM-dd";
                            dateText.Mask = "yyyy-MM-dd";
                            dateText.MaskType = DevExpress.Xpf.Editors.MaskType.DateTimeAdvancingCaret;
                            dateText.MaskUseAsDisplayFormat = true;
                            dateText.EditValue = paramter.DefaultValue;
                            this.queryGrid.Children.Add(dateText);
                            break;
                        case "TimeSelect":
                            DevExpress.Xpf.Editors.DateEdit timeText = new DevExpress.Xpf.Editors.DateEdit();
                            timeText.Name = valueStr;
                            timeText.VerticalAlignment = System.Windows.VerticalAlignment.Stretch;
                            timeText.Margin = new System.Windows.Thickness(0, 4, 0, 4);
                            timeText.SetValue(Grid.RowProperty, currentRow);
                            timeText.SetValue(Grid.ColumnProperty, currentColumn + 1);
                            // Picker style settings replace the calendar dropdown; format and mask
                            // include the time down to seconds.
                            timeText.StyleSettings = new DevExpress.Xpf.Editors.DateEditPickerStyleSettings();
                            timeText.DisplayFormatString = "yyyy-MM-dd HH:mm:ss";
                            timeText.MaskUseAsDisplayFormat = true;
                            timeText.MaskType = DevExpress.Xpf.Editors.MaskType.DateTime;
                            timeText.Mask = "yyyy-MM-dd HH:mm:ss";
                            timeText.EditValue = paramter.DefaultValue;
                            this.queryGrid.Children.Add(timeText);
                            break;
                        case "SingleDropDown":
                            DevExpress.Xpf.Editors.ComboBoxEdit singleDropDown = new DevExpress.Xpf.Editors.ComboBoxEdit();
                            singleDropDown.Name = valueStr;
                            singleDropDown.VerticalAlignment = System.Windows.VerticalAlignment.Stretch;
                            singleDropDown.Margin = new System.Windows.Thickness(0, 4, 0, 4);
                            singleDropDown.SetValue(Grid.RowProperty, currentRow);
                            singleDropDown.SetValue(Grid.ColumnProperty, currentColumn + 1);
                            // Fills dt and the two member names by ref from the parameter's
                            // settings; ValueMember names the column used as the value,
                            // DisplayMember the column shown.
                            ReportSettingControl.GetDropDownListDataSource(paramter, ref dt, ref valueMember, ref displayMember);
                            singleDropDown.ItemsSource = dt;
                            singleDropDown.ValueMember = valueMember;
                            singleDropDown.DisplayMember = displayMember;
                            singleDropDown.EditValue = paramter.DefaultValue;
                            this.queryGrid.Children.Add(singleDropDown);
                            break;
                        case "MutiDropDown":
                            DevExpress.Xpf.Editors.ComboBoxEdit mutiDropDown = new DevExpress.Xpf.Editors.ComboBoxEdit();
                            mutiDropDown.Name = valueStr;
                            mutiDropDown.VerticalAlignment = System.Windows.VerticalAlignment.Stretch;
                            mutiDropDown.Margin = new System.Windows.Thickness(0, 4, 0, 4);
                            mutiDropDown.SetValue(Grid.RowProperty, currentRow);
                            mutiDropDown.SetValue(Grid.ColumnProperty, currentColumn + 1);
                            // CheckedComboBoxStyleSettings turns the combo into a multi-select
                            // list with check boxes; chosen items are joined with "," in the text.
                            mutiDropDown.StyleSettings = new DevExpress.Xpf.Editors.CheckedComboBoxStyleSettings();
                            mutiDropDown.SeparatorString = ",";
                            mutiDropDown.MaskUseAsDisplayFormat = true;
                            ReportSettingControl.GetDropDownListDataSource(paramter, ref dt, ref valueMember, ref displayMember);
                            mutiDropDown.ItemsSource = dt;
                            mutiDropDown.ValueMember = valueMember;
                            mutiDropDown.DisplayMember = displayMember;
                            // Multi-select editors take a list as their value, so DefaultValue
                            // goes through StringToList instead of being assigned as a string.
                            mutiDropDown.EditValue = TELNERIX.MCS.Common.Utils.CommonUtil.StringToList(paramter.DefaultValue);
                            this.queryGrid.Children.Add(mutiDropDown);
                            break;
                        case "SingleLookUp":
                            DevExpress.Xpf.Grid.LookUp.LookUpEdit singleLookUp = new DevExpress.Xpf.Grid.LookUp.LookUpEdit();
                            singleLookUp.Name = valueStr;
                            singleLookUp.VerticalAlignment = System.Windows.VerticalAlignment.Stretch;
                            singleLookUp.Margin = new System.Windows.Thickness(0, 4, 0, 4);
                            singleLookUp.SetValue(Grid.RowProperty, currentRow);
                            singleLookUp.SetValue(Grid.ColumnProperty, currentColumn + 1);
                            // AutoComplete, ImmediatePopup and IncrementalFiltering open and
                            // narrow the popup while the user types; the popup keeps its own
                            // width, capped at 550.
                            singleLookUp.AutoComplete = true;
                            singleLookUp.IsPopupAutoWidth = false;
                            singleLookUp.ImmediatePopup = true;
                            singleLookUp.IncrementalFiltering = true;
                            singleLookUp.PopupMaxWidth = 550;
                            ReportSettingControl.GetDropDownListDataSource(paramter, ref dt, ref valueMember, ref displayMember);
                            singleLookUp.ItemsSource = dt;
                            singleLookUp.ValueMember = valueMember;
                            singleLookUp.DisplayMember = displayMember;
                            singleLookUp.EditValue = paramter.DefaultValue;
                            this.queryGrid.Children.Add(singleLookUp);
                            break;
                        case "MutiLookUp":
                            DevExpress.Xpf.Grid.LookUp.LookUpEdit mutiLookUp = new DevExpress.Xpf.Grid.LookUp.LookUpEdit();
                            mutiLookUp.Name = valueStr;
                            mutiLookUp.VerticalAlignment = System.Windows.VerticalAlignment.Stretch;
                            mutiLookUp.Margin = new System.Windows.Thickness(0, 4, 0, 4);
                            mutiLookUp.SetValue(Grid.RowProperty, currentRow);
                            mutiLookUp.SetValue(Grid.ColumnProperty, currentColumn + 1);
                            // MultiSelectLookUpEditStyleSettings allows several rows to be chosen;
                            // the popup content comes from the template parsed below.
                            mutiLookUp.StyleSettings = new DevExpress.Xpf.Grid.LookUp.MultiSelectLookUpEditStyleSettings();
                            mutiLookUp.PopupMaxWidth = 550;
                            // The ParserContext maps the default, x and dxg prefixes, so the XAML
                            // string parses without xmlns attributes. OneClickSelectionView lets a
                            // single click toggle a row's selection. If the parse result is not a
                            // ControlTemplate, the as cast assigns null.
                            System.Windows.Markup.ParserContext context = new System.Windows.Markup.ParserContext();
                            context.XmlnsDictionary.Add("", "http://schemas.microsoft.com/winfx/2006/xaml/presentation");
                            context.XmlnsDictionary.Add("x", "http://schemas.microsoft.com/winfx/2006/xaml");
                            context.XmlnsDictionary.Add("dxg", "http://schemas.devexpress.com/winfx/2008/xaml/grid");
                            string xaml = "<ControlTemplate><dxg:GridControl x:Name=\"PART_GridControl\"><dxg:GridControl.View><dxg:OneClickSelectionView/></dxg:GridControl.View></dxg:GridControl></ControlTemplate>";
                            mutiLookUp.PopupContentTemplate = System.Windows.Markup.XamlReader.Parse(xaml, context) as ControlTemplate;
                            // Data source is loaded after the template is set, as in the other
                            // list editors.
                            ReportSettingControl.GetDropDownListDataSource(paramter, ref dt, ref valueMember, ref displayMember);
                            mutiLookUp.ItemsSource = dt;
                            mutiLookUp.ValueMember = valueMember;
                            mutiLookUp.DisplayMember = displayMember;
                            mutiLookUp.EditValue = TELNERIX.MCS.Common.Utils.CommonUtil.StringToList(paramter.DefaultValue);
                            this.queryGrid.Children.Add(mutiLookUp);
                            break;
                        default:
                            DevExpress.Xpf.Editors.TextEdit defaultText = new DevExpress.Xpf.Editors.TextEdit();
                            defaultText.Name = valueStr;
                            defaultText.VerticalAlignment = System.Windows.VerticalAlignment.Stretch;
                            defaultText.Margin = new System.Windows.Thickness(0, 4, 0, 4);
                            defaultText.SetValue(Grid.RowProperty, currentRow);
                            defaultText.SetValue(Grid.ColumnProperty, currentColumn + 1);
                            defaultText.EditValue = paramter.DefaultValue;
                            this.queryGrid.Children.Add(defaultText);
                            break;
                    }
                    //换行
                    row++;
                }
            }
        }

        /// <summary>
        /// 导出表格
        /// </summary>
        public bool ControlReportExport(string saveDir, ref string msg)
        {
            // Prefix that starts with a line break and the report name, so each report's outcome
            // lands on its own line of the shared msg.
            string showMsg = "\r\n报表【" + this.batchQueryReportModel.Name + "】";
            try
            {
                string errorMsg = string.Empty;

                // condition is filled from the editors in queryGrid; a false return stops before
                // any data query, and its errorMsg is appended.
                System.Collections.Generic.Dictionary<string, string> condition = new System.Collections.Generic.Dictionary<string, string>();
                if (!ReportBusiness.GetReportParamValueList(this.batchQueryReportModel, this.queryGrid, ref condition, ref errorMsg))
                {
                    msg += showMsg + errorMsg;
                    return false;
                }
                // Cleared so text from parameter collection cannot appear in a later data-source
                // error.
                errorMsg = string.Empty;
                // A null DataSet is reported as a configuration error and counts as failure.
                System.Data.DataSet rptSet = ReportBusiness.GetDataSource(this.batchQueryReportModel, condition, ref errorMsg);
                if (rptSet == null)
                {
                    msg += showMsg + "配置有误：" + errorMsg;
                    return false;
                }
                // haveData becomes true if any table has at least one row; for example, tables
                // with 0, 0 and 4 rows go on to export. No tables, or only empty ones, return true
                // with a no-data note and write no file, so an empty result is not a failure.
                if (rptSet.Tables.Count > 0)
                {
                    bool haveData = false;
                    for (int index = 0; index < rptSet.Tables.Count; index++)
                    {
                        if (rptSet.Tables[index].Rows.Count > 0)
                            haveData = true;
                    }
                    if (!haveData)
                    {
                        msg += showMsg + "没有数据！";
                        return true;
                    }
                }
                else
                {
                    msg += showMsg + "没有数据！";
                    return true;
                }
                string msgShow = string.Empty;
                // Exports using the already-fetched rptSet along with the report's id, name and
                // saveDir; export messages come back in msgShow.
                bool result = ReportBusiness.ExportExcel2007(this.batchQueryReport, this.batchQueryReportModel.Id, this.batchQueryReportModel.Name, saveDir, ref msgShow, rptSet);
                if (result)
                {
                    msg += showMsg + "导出成功！";
                    return true;
                }
                else
                {
                    // Failure text from msgShow is appended after the report prefix.
                    msg = msg + showMsg + "导出失败：" + msgShow;
                    return false;
                }
            }
            catch (Exception ex)
            {
                // Any exception from parameter collection, the query or the export becomes false
                // plus the exception message, so nothing is thrown to the caller.
                msg = msg + showMsg + "导出失败：" + ex.Message;
                return false;
            }
        }

    }
}
