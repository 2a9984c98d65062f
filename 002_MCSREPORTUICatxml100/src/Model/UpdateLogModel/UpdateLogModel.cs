/*
 * One entry of the update log view: its text and its date, both plain strings, so the date is
 * shown exactly as supplied and is not parsed.
 */
namespace TELNERIX.MCS.REPORT.UI.Model.UpdateLogModel
{
    public class UpdateLogModel : BaseModel
    {

    
        private string _content;
        public string Content
        {
            get => _content;
            set
            {
                _content = value; OnPropertyChanged("Content");
            }
        }
        private string _updateDate;
        public string UpdateDate
        {
            get => _updateDate;
            set
            {
                _updateDate = value; OnPropertyChanged("UpdateDate");
            }
        }


    }
}
