/*
 * Backs a settings screen where report field names are edited per field type, and where that
 * configuration is imported, exported and applied to the SQLite schema. The full field list is
 * loaded from ReportConfigBll into a master list, and the grid shows only the entries whose Type
 * matches the selected type button. Saving writes the visible entries' names back into the
 * configuration by FieldName and Type, then reloads. Importing merges another XML file's fields
 * into the configuration and adds any missing table columns in one transaction before saving.
 */
using DevExpress.Xpf.Layout.Core;
using Microsoft.Win32;
using TELNERIX.MCS.REPORT.UI.Bll;
using TELNERIX.MCS.REPORT.UI.Common;
using TELNERIX.MCS.REPORT.UI.Entity;
using log4net;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using DevExpress.Mvvm.Native;
using DevExpress.Data.Filtering;
using TELNERIX.MCS.REPORT.UI.Model.ReportFieldModel;
using System.Collections.ObjectModel;
using System.IO;

namespace TELNERIX.MCS.REPORT.UI.UI
{
    /// <summary>
    /// ReportFieldSettingControl.xaml 的交互逻辑
    /// </summary>
    public partial class ReportFieldSettingControl : UserControl
    {
        /// <summary>
        /// View model taken from the XAML DataContext; its FieldList is what the grid shows and is
        /// replaced, not edited in place, on each load or filter.
        /// </summary>
        private readonly ReportFieldSettingModel _reportFieldSettingModel;
        /// <summary>
        /// Master list across every Type, and the source of each filtered FieldList. Filtering
        /// returns its own objects, so grid edits survive switching type buttons until the next
        /// load.
        /// </summary>
        private List<ReportFieldModel> allFieldModels;
        /// <summary>
        /// Type value of the selected button; it stays empty until the first load picks "Cabinet".
        /// </summary>
        private string _currentTag;

        public ReportFieldSettingControl()
        {
            InitializeComponent();
            // The cast needs the XAML to set a ReportFieldSettingModel as DataContext before this
            // point. An empty FieldList is set first so that GetData's Count check has a list even
            // when no configuration is returned.
            _reportFieldSettingModel = (ReportFieldSettingModel)this.DataContext;
            _reportFieldSettingModel.FieldList = new ObservableCollection<ReportFieldModel>();

            GetData();
        }

        public void GetData()
        {
            var conf = ReportConfigBll.GetConfig();
            if (conf != null)
            {
                _reportFieldSettingModel.IsStandardNameReadOnly = conf.IsStandardNameReadOnly;
                if (conf.Fields != null && conf.Fields.Count > 0)
                {
                    // Two separate clones are made, one for the first FieldList and one for the
                    // master list, so the two lists share no entries.
                    var reportFields = conf.Fields.CloneToSame<List<ReportFieldModel>>();
                    allFieldModels = conf.Fields.CloneToSame<List<ReportFieldModel>>();
                    _reportFieldSettingModel.FieldList = new ObservableCollection<ReportFieldModel>(reportFields);
                }
                else
                {
                    allFieldModels = new List<ReportFieldModel>();
                    _reportFieldSettingModel.FieldList = new ObservableCollection<ReportFieldModel>();
                }
            }

            // FieldList holds the full clone at this point, so this checks that any fields exist.
            // It also keeps the filter off when the configuration was null and allFieldModels may
            // not be set.
            if (_reportFieldSettingModel.FieldList.Count > 0)
            {
                if (!string.IsNullOrEmpty(_currentTag))
                {
                    // Reapplies the type already selected so that a reload keeps the user's
                    // current button.
                    _reportFieldSettingModel.FieldList = allFieldModels.Where(x => x.Type == _currentTag).ToObservableCollection();
                }
                else
                {
                    // Default view on first load: the Cabinet button is checked and only Type
                    // "Cabinet" fields are shown.
                    _currentTag = "Cabinet";
                    BtnCabinet.IsChecked = true;
                    _reportFieldSettingModel.FieldList = allFieldModels.Where(x => x.Type == _currentTag).ToObservableCollection();
                }
            }
        }

        public void Refresh()
        {
            // Same flow as GetData, but it uses RefreshConfig and does not reset
            // IsStandardNameReadOnly.
            var conf = ReportConfigBll.RefreshConfig();
            if(conf != null)
            {
                var reportFields = conf.Fields.CloneToSame<List<ReportFieldModel>>();
                allFieldModels = conf.Fields.CloneToSame<List<ReportFieldModel>>();
                _reportFieldSettingModel.FieldList = new ObservableCollection<ReportFieldModel>(reportFields);
            }

            if (_reportFieldSettingModel.FieldList.Count > 0)
            {
                if (!string.IsNullOrEmpty(_currentTag))
                {
                    _reportFieldSettingModel.FieldList = allFieldModels.Where(x => x.Type == _currentTag).ToObservableCollection();
                }
                else
                {
                    _currentTag = "Cabinet";
                    BtnCabinet.IsChecked = true;
                    _reportFieldSettingModel.FieldList = allFieldModels.Where(x => x.Type == _currentTag).ToObservableCollection();
                }
            }
        }
        
        private void ButtonBase_OnClick(object sender, RoutedEventArgs e)
        {
            var currentBtn = sender as DevExpress.Xpf.Core.SimpleButton;
            if (currentBtn == null || currentBtn.Tag == null)
            {
                // A sender that is not a tagged SimpleButton empties the grid but leaves
                // _currentTag unchanged.
                _reportFieldSettingModel.FieldList = new ObservableCollection<ReportFieldModel>();
                return;
            }

            // _currentTag is updated before the empty check. An empty tag is therefore still
            // recorded, while the displayed list is left as it was.
            var tag = _currentTag = currentBtn.Tag.ToString();
            if (string.IsNullOrEmpty(tag))
            {
                return;
            }
            _reportFieldSettingModel.FieldList = allFieldModels.Where(x => x.Type == tag).ToObservableCollection();
        }

        private void BtnSave_OnClick(object sender, RoutedEventArgs e)
        {
            try
            {
                //保存至xml文件中
                var fieldList = _reportFieldSettingModel.FieldList.CloneToSame<List<Entity.Field>>();
                // Only the fields of the selected type are cloned. Each is matched to a
                // configuration entry by FieldName and Type, and entries with no match are
                // skipped, not added.
                var config = ReportConfigBll.GetConfig();
                if(config.Fields == null)
                {
                    config.Fields = new List<Entity.Field>();
                }
                foreach (var itemField in fieldList)
                {
                    var field = config.Fields.FirstOrDefault(x => x.FieldName == itemField.FieldName && x.Type == itemField.Type);
                    if(field != null)
                    {
                        // The custom and standard names are trimmed and Desc is copied unchanged,
                        // all on the configuration object before validation has finished.
                        field.CustomName = itemField.CustomName?.Trim();
                        field.Desc = itemField.Desc;
                        field.StandardName = itemField.StandardName?.Trim();
                    }

                    //标准名称
                    if (!string.IsNullOrWhiteSpace(itemField.StandardName) && 
                        fieldList.Count(x => x.StandardName == itemField.StandardName.Trim() || x.CustomName == itemField.StandardName.Trim()) > 1)
                    {
                        MessageDxUtil.ShowWarning("标准名称" + itemField.StandardName + "已被占用，保存失败");
                        return;
                    }
                    if (!string.IsNullOrWhiteSpace(itemField.CustomName) && 
                        fieldList.Count(x => x.StandardName == itemField.CustomName.Trim() || x.CustomName == itemField.CustomName.Trim()) > 1)
                    {
                        MessageDxUtil.ShowWarning("自定义名称" + itemField.CustomName + "已被占用，保存失败");
                        return;
                    }
                }

                // SaveConfig returns an empty string on success. Any other text is shown as the
                // error, and no reload happens.
                string errMsg = ReportConfigBll.SaveConfig(config);
                if (!string.IsNullOrEmpty(errMsg))
                {
                    MessageDxUtil.ShowError("保存配置失败：" + errMsg);
                    return;
                }
                // Reloads from the saved configuration so the master list and grid match what was
                // written.
                Refresh();
                MessageDxUtil.ShowTips("保存成功！");
            }
            catch (Exception ex)
            {
                MessageDxUtil.ShowError("保存失败：" + ex.Message);
            }
        }

        private void BtnRefresh_OnClick(object sender, RoutedEventArgs e)
        {
            Refresh();
            MessageDxUtil.ShowTips("刷新成功！");
        }

        /// <summary>
        /// 从xml导入配置
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BtnImport_OnClick(object sender, RoutedEventArgs e)
        {
            try
            {
                OpenFileDialog dialog = new OpenFileDialog();
                dialog.Multiselect = false;
                dialog.Filter = "(mcs3.0配置文件)|*.xml";

                if (dialog.ShowDialog() == true)
                {
                    // The selected file is parsed with "Root" as the root element. A file with no
                    // fields is rejected before the current configuration is touched.
                    ReportConfigureXml config = dialog.FileName.XmlToObject<ReportConfigureXml>("Root");
                    if (config == null || config.Fields == null || config.Fields.Count <= 0)
                    {
                        MessageDxUtil.ShowError("导入配置失败：文件中没有可导入的字段");
                        return;
                    }

                    var configField = ReportConfigBll.GetConfig();

                    if(configField == null)
                    {
                        return;
                    }
                    if (configField.Fields == null)
                    {
                        configField.Fields = new List<Entity.Field>();
                    }

                    foreach (var itemField in config.Fields)
                    {
                        var field = configField.Fields.FirstOrDefault(x => x.FieldName == itemField.FieldName && x.Type == itemField.Type);
                        if (field != null)
                        {
                            // Matched entries take the file's names as they are, with no trimming
                            // or duplicate check, and keep their Desc. Unmatched fields are
                            // appended whole.
                            field.StandardName = itemField.StandardName;
                            field.CustomName = itemField.CustomName;
                        }
                        else
                        {
                            configField.Fields.Add(itemField);
                        }
                    }

                    // Missing columns are added before saving. Both error strings are
                    // concatenated, so the configuration is saved and the grid reloaded even if
                    // the schema update failed.
                    string errMsg = UpdateDatabaseField(configField.Fields);

                    errMsg += ReportConfigBll.SaveConfig(configField);
                    Refresh();
                    if (!string.IsNullOrEmpty(errMsg))
                    {
                        MessageDxUtil.ShowError("导入配置失败：" + errMsg);
                        return;
                    }
                    MessageDxUtil.ShowTips("导入配置成功");
                }
            }
            catch (Exception ex)
            {
                MessageDxUtil.ShowError("导入配置失败：" + ex.Message);
            }
        }

        /// <summary>
        /// 根据xml中值 更新数据库表结构
        /// </summary>
        /// <param name="fields">xml中的字段</param>
        /// <returns>错误信息，成功为空</returns>
        private string UpdateDatabaseField(List<Entity.Field> fields)
        {
            if (fields == null || fields.Count <= 0)
            {
                return "";
            }
            // Type is used as the table name, so each group lists the fields expected as columns
            // of one table.
            var fieldsByTable = fields.GroupBy(x => x.Type);
            Dictionary<string, List<string>> addFields = new Dictionary<string, List<string>>();

            //筛选数据库需要添加的字段
            foreach (var tableFields in fieldsByTable)
            {
                List<string> addColList = new List<string>();
                List<Entity.Field> paramsList = tableFields.ToList();
                var tableName = tableFields.Key;
                var colList = DataTableBll.getTableColumns(tableName);
                // Column names are lowercased on both sides so matching ignores case. For example,
                // with existing columns "ID" and "Name", fields "id", "name" and "Temp" queue only
                // "Temp".
                colList = colList.Select(x => x.ToLower()).ToList();
                //筛选出在表里面没有的字段
                foreach (var itemParam in paramsList)
                {
                    if (!colList.Contains(itemParam.FieldName.ToLower()))
                    {
                        addColList.Add(itemParam.FieldName);
                    }
                }

                if (addColList.Count > 0)
                {
                    addFields.Add(tableName, addColList);
                }

            }

            //加入数据库连接的写入事务
            string errMsg = "";
            // All tables are altered within one transaction, so a failure on any table rolls back
            // the columns added to earlier ones.
            SQLiteHelper db = new SQLiteHelper();
            try
            {
                db.BeginTransaction();

                //更新其他表
                foreach (var itemTab in addFields)
                {
                    var tableName = itemTab.Key;
                    // Columns are read again inside the transaction, and here names are compared
                    // exactly as given, without lowercasing.
                    var colList = DataTableBll.getTableColumns(tableName);

                    var fieldList = itemTab.Value.ToList();

                    List<string> newColList = new List<string>();
                    foreach (var colName in fieldList)
                    {
                        if (!colList.Contains(colName))
                        {
                            newColList.Add(colName);
                        }
                    }

                    // UpdateTableField can append its own text to errMsg through the ref
                    // parameter, ahead of the fixed failure text.
                    if (!XmlConvertBll.UpdateTableField(tableName, newColList, db, ref errMsg))
                    {
                        db.Rollback(true);
                        errMsg += "更新表结构失败";
                        return errMsg;
                    }
                }

                db.Commit(true);
                // On success errMsg is normally empty, which callers treat as success.
                return errMsg;
            }
            catch (Exception ex)
            {
                db.Rollback(true);

                errMsg += "更新表结构失败：" + ex.Message;
                return errMsg;
            }
        }

        private void BtnExport_OnClick(object sender, RoutedEventArgs e)
        {
            try
            {
                System.Windows.Forms.FolderBrowserDialog dialog = new System.Windows.Forms.FolderBrowserDialog();
                dialog.ShowDialog();
                // A cancelled dialog leaves SelectedPath empty, so nothing is copied.
                if (dialog.SelectedPath != string.Empty)
                {

                    // The current configuration file is copied under a fixed name, and an existing
                    // file of that name is overwritten.
                    System.IO.File.Copy(ReportConfigBll.path, dialog.SelectedPath + @"\ReportSettingXml.xml", true);
                    MessageDxUtil.ShowTips("导出成功");
                    if (Directory.Exists(dialog.SelectedPath))
                    {
                        // Opens the chosen folder through the shell after the export message is
                        // shown.
                        Process.Start(dialog.SelectedPath, @"C:\window");
                    }
                }
            }
            catch (Exception ex)
            {
                MessageDxUtil.ShowError("导出配置失败：" + ex.Message);
            }
        }
        /// <summary>
        /// 根据配置中的字段更新数据库表结构
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnSameSetting_Click(object sender, RoutedEventArgs e)
        {

            try
            {
                // Adds missing columns for the fields already in the saved configuration, without
                // changing the configuration itself.
                var configField = ReportConfigBll.GetConfig();

                if (configField == null || configField.Fields == null || configField.Fields.Count <= 0)
                {
                    return;
                }
                string errMsg = UpdateDatabaseField(configField.Fields);
                if (!string.IsNullOrEmpty(errMsg))
                {
                    MessageDxUtil.ShowError("同步失败：" + errMsg);
                    return;
                }
                MessageDxUtil.ShowTips("同步成功");
            }
            catch (Exception ex)
            {
                MessageDxUtil.ShowError("同步失败：" + ex.Message);
            }
        }
        
        private void btnClearData_Click(object sender, RoutedEventArgs e)
        {
            // Runs at once on click, with no confirmation and no result message.
            SQLiteHelper.clearTable();
        }
    }
}
