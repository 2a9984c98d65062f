/*
 * Holds the field rows bound to the view and the standard-name read-only switch, which matches the
 * ReportConfigureXml attribute by name.
 */
using System.Collections.ObjectModel;
using System.Runtime.CompilerServices;
using TELNERIX.MCS.REPORT.UI.Common;

namespace TELNERIX.MCS.REPORT.UI.Model.ReportFieldModel
{
    public class ReportFieldSettingModel : BaseModel
    {
        private ObservableCollection<ReportFieldModel> _fieldList;
        public ObservableCollection<ReportFieldModel> FieldList
        {
            get => _fieldList;
            // Replacing the collection raises FieldList. Adding or removing rows is reported by
            // the ObservableCollection itself.
            set
            {
                _fieldList = value;
                OnPropertyChanged("FieldList");
            }
        }

        private bool _isStandardNameReadOnly;

        public bool IsStandardNameReadOnly
        {
            get => _isStandardNameReadOnly;
            set
            {
                _isStandardNameReadOnly = value; 
                OnPropertyChanged("IsStandardNameReadOnly");
            }
        }
    }
}
