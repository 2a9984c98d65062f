/*
 * Bindable filter condition row: data source, field, operator and value, all kept as strings. The
 * names match ReportTemplateReport, so JSON cloning converts rows between the XML entity and this
 * model. Setters raise PropertyChanged on every assignment.
 */
namespace TELNERIX.MCS.REPORT.UI.Model.ReportModel
{
    /// <summary>
    /// 为Excel类型的报表筛选的条件
    /// </summary>
    public class ExcelReportModel: BaseModel
    {
        private string _dataSourceName;

        public string DataSourceName
        {
            get { return _dataSourceName; }
            set
            {
                _dataSourceName = value;
                OnPropertyChanged("DataSourceName");
            }
        }

        private string _fieldName;

        public string FieldName
        {
            get { return _fieldName; }
            set { _fieldName = value; OnPropertyChanged("FieldName"); }
        }

        private string _operator;

        public string Operator
        {
            get { return _operator; }
            set { _operator = value; OnPropertyChanged("Operator"); }
        }

        /// <summary>
        /// Held as text, whatever the type of the field it is compared with.
        /// </summary>
        private string _value;

        public string Value
        {
            get { return _value; }
            set { _value = value; OnPropertyChanged("Value"); }
        }



    }
}
