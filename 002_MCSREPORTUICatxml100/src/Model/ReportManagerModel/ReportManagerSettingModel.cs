/*
 * Root view model for the report management screen: the report list, filter rows, option lists for
 * the combo boxes and a set of single-report values. Type, GroupBySql, FileNameRule, Sql and
 * ExportFileFormat have the same names and types as on ReportManagerModel, so name-based copies
 * such as CopyBaseProperty can move them between one report and this model. Every setter raises
 * PropertyChanged with its own name on each assignment.
 */
using System.Collections.ObjectModel;
using DevExpress.Xpf.Grid;
using TELNERIX.MCS.REPORT.UI.Common;
using TELNERIX.MCS.REPORT.UI.Model.ReportFieldModel;
using TELNERIX.MCS.REPORT.UI.Model.ReportModel;
using TELNERIX.MCS.REPORT.UI.UI;

namespace TELNERIX.MCS.REPORT.UI.Model.ReportManagerModel
{
    /// <summary>
    /// 报表管理设置报表模型
    /// </summary>
    public class ReportManagerSettingModel:BaseModel
    {

        private ObservableCollection<ReportManagerModel> _reports;
        /// <summary>
        /// 报表管理模型
        /// </summary>
        public ObservableCollection<ReportManagerModel> Reports
        {
            // Replacing the collection raises Reports. Added or removed items are announced by the
            // ObservableCollection, and edits to an item by that item's own PropertyChanged.
            get => _reports; set
            {
                _reports = value;
                OnPropertyChanged("Reports");
            }
        }

        /// <summary>
        /// Holds filter rows of the same type as ReportManagerModel.ExcelReportModelList, but as a
        /// separate property. The two stay unrelated unless code assigns one to the other.
        /// </summary>
        private ObservableCollection<ExcelReportModel> _excelReportModelList;
        /// <summary>
        /// 可筛选Excel报表模型列表
        /// </summary>
        public ObservableCollection<ExcelReportModel> ExcelReportModelList
        {
            get => _excelReportModelList;
            set
            {
                _excelReportModelList = value;
                OnPropertyChanged("ExcelReportModelList");
            }
        }

        /// <summary>
        /// ComboBoxModel.Code is a string, whereas Type on this model is an int.
        /// </summary>
        private ObservableCollection<ComboBoxModel> _comboBoxModelList;
        /// <summary>
        /// 导出类型下拉列表数据
        /// </summary>
        public ObservableCollection<ComboBoxModel> ComboBoxModelList
        {
            get => _comboBoxModelList;
            set
            {
                _comboBoxModelList = value;
                OnPropertyChanged("ComboBoxModelList");
            }
        }

        private ObservableCollection<ComboBoxModel> _dataSourceComboBoxModelList;
        /// <summary>
        /// Excel数据筛选条件列表数据
        /// </summary>
        public ObservableCollection<ComboBoxModel> DataSourceComboBoxModelList
        {
            get => _dataSourceComboBoxModelList;
            set { _dataSourceComboBoxModelList = value; OnPropertyChanged("DataSourceComboBoxModelList"); }
        }
        private ObservableCollection<ComboBoxModel> _dataSourceFieldComboBoxModelList;
        /// <summary>
        /// Excel数据筛选字段 列表数据
        /// </summary>
        public ObservableCollection<ComboBoxModel> DataSourceFieldComboBoxModelList
        {
            get => _dataSourceFieldComboBoxModelList; set { _dataSourceFieldComboBoxModelList = value; OnPropertyChanged("DataSourceFieldComboBoxModelList"); }
        }



        /// <summary>
        /// Same name and int type as ReportManagerModel.Type, which a by-name copy through
        /// CopyBaseProperty needs, since its SetValue throws on a type mismatch.
        /// </summary>
        private int _type;
        /// <summary>
        /// 导出类型
        /// </summary>
        public int Type
        {
            get => _type;
            set
            {
                _type = value;
                OnPropertyChanged("Type");
            }
        }

        private string _groupBySql;
        /// <summary>
        /// 合并表
        /// </summary>
        public string GroupBySql
        {
            get => _groupBySql;
            set
            {
                _groupBySql = value;
                OnPropertyChanged("GroupBySql");
            }
        }

        private string _fileNameRule;
        /// <summary>
        /// 导出文件名规则
        /// </summary>
        public string FileNameRule
        {
            get => _fileNameRule;
            set
            {
                _fileNameRule = value;
                OnPropertyChanged("FileNameRule");
            }
        }

        private string _sql;
        /// <summary>
        /// 报表sql
        /// </summary>
        public string Sql
        {
            get => _sql;
            set
            {
                _sql = value;
                OnPropertyChanged("Sql");
            }
        }

        /// <summary>
        /// A free string; nothing in this class restricts its value.
        /// </summary>
        private string _exportFileFormat;
        /// <summary>
        /// 导出文件格式
        /// </summary>
        public string ExportFileFormat
        {
            get => _exportFileFormat;
            set
            {
                _exportFileFormat = value;
                OnPropertyChanged("ExportFileFormat");
            }
        }





    }
}
