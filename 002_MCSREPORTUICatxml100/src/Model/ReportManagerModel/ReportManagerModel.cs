/*
 * Bindable form of one report template. Apart from IsSelected, its properties carry the names of
 * ReportTemplate, so JSON cloning moves values in both directions. Each setter stores the value
 * and raises PropertyChanged with the property name, without comparing against the old value.
 */
using System;
using System.Collections.ObjectModel;
using TELNERIX.MCS.REPORT.UI.Common;
using TELNERIX.MCS.REPORT.UI.Model.ReportFieldModel;
using TELNERIX.MCS.REPORT.UI.Model.ReportModel;

namespace TELNERIX.MCS.REPORT.UI.Model.ReportManagerModel
{
    /// <summary>
    /// 报表模板管理实体类 
    /// </summary>
    public class ReportManagerModel:BaseModel
    {
        /// <summary>
        /// IsSelected has no ReportTemplate counterpart. It is false after cloning from a template
        /// and is dropped when cloning back, since Json.NET skips unknown members by default.
        /// </summary>
        private bool _isSelected;
        /// <summary>
        /// 是否选中报表
        /// </summary>
        public bool IsSelected
        {
            get => _isSelected;
            set
            {
                _isSelected = value;
                OnPropertyChanged("IsSelected");
            }
        }


        /// <summary>
        /// Kept as a string, matching the string attribute on ReportTemplate.
        /// </summary>
        private string _guid;
        /// <summary>
        /// 报表Guid
        /// </summary>
        public string Guid
        {
            get => _guid;
            set
            {
                _guid = value;
                OnPropertyChanged("Guid");
            }
        }

        private string _name;
        /// <summary>
        /// 报表名称
        /// </summary>
        public string Name
        {
            get => _name; set
            {
                _name = value;
                OnPropertyChanged("Name");
            }
        }

        private bool _isEnable;
        /// <summary>
        /// 报表是否使用中
        /// </summary>
        public bool IsEnable
        {
            get => _isEnable;
            set
            {
                _isEnable = value;
                OnPropertyChanged("IsEnable");
            }
        }

        /// <summary>
        /// An int, as on ReportTemplate, so JSON copies it without conversion.
        /// </summary>
        private int _type;
        /// <summary>
        /// 导出类型
        /// </summary>
        public int Type
        {
            get
            {
              return _type;
            }
            set
            {
                _type = value;
                OnPropertyChanged("Type");
            }
        }

        /// <summary>
        /// Json.NET writes it in ISO 8601 form during cloning, so the value survives the round
        /// trip.
        /// </summary>
        private DateTime _createTime;
        /// <summary>
        /// 创建时间
        /// </summary>
        public DateTime CreateTime
        {
            get => _createTime;
            set
            {
                _createTime = value;
                OnPropertyChanged("CreateTime");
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

        /// <summary>
        /// Sql, GroupBySql and FileNameRule are stored as plain strings and are not checked here.
        /// </summary>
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

        /// <summary>
        /// Each ExcelReportModel has the property names of ReportTemplateReport, so the renamed
        /// JSON member carries the filter rows across item by item. A template whose list is null
        /// leaves this null.
        /// </summary>
        private ObservableCollection<ExcelReportModel> _excelReportModelList;

        [Newtonsoft.Json.JsonProperty("ReportTemplateReports")]     //与ReportTemplate同名，CloneToSame时保留Excel导出条件
        public ObservableCollection<ExcelReportModel> ExcelReportModelList
        {
            get => _excelReportModelList;
            set
            {
                _excelReportModelList = value;
                OnPropertyChanged("ExcelReportModelList");
            }
        }


    }
}
