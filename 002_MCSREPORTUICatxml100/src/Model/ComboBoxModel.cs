/*
 * Name-and-code pair for combo box items. Each setter stores the value and raises PropertyChanged,
 * even when the value is unchanged.
 */
namespace TELNERIX.MCS.REPORT.UI.Model
{
    public class ComboBoxModel : BaseModel
    {
        private string _name;

        public string Name
        {
            get => _name;
            set
            {
                _name = value;
                OnPropertyChanged("Name");
            }
        }

        private string _code;

        public string Code
        {
            get => _code;
            set
            {
                _code = value;
                OnPropertyChanged("Code");
            }
        }
    }
}
