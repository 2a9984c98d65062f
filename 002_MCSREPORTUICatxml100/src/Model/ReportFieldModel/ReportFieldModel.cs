/*
 * Bindable row for one report field. Its property names are the same as on the XML Field entity,
 * so name-based copies such as CopyBaseProperty or JSON cloning can move values between the two.
 * Each setter raises PropertyChanged with its own property name on every assignment, without
 * comparing against the old value.
 */
namespace TELNERIX.MCS.REPORT.UI.Model.ReportFieldModel
{
    public class ReportFieldModel : BaseModel
    {

        private string _fieldName;

        public string FieldName
        {
            get => _fieldName;
            set
            {
                _fieldName = value;
                OnPropertyChanged("FieldName");
            }
        }

        private string _standardName;
        public string StandardName
        {
            get => _standardName;
            set
            {
                _standardName = value;
                OnPropertyChanged("StandardName");
            }
        }

        private string _customName;
        public string CustomName
        {
            get => _customName;
            set
            {
                _customName = value;
                OnPropertyChanged("CustomName");
            }
        }

        private string _desc;

        public string Desc
        {
            get => _desc;
            set
            {
                _desc = value;
                OnPropertyChanged("Desc");
            }
        }

        /// <summary>
        /// Type is a string here, as it is on Field.
        /// </summary>
        private string _type;
        public string Type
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
    }
}
