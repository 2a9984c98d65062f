/*
 * Holds the update log entries bound by the view. Replacing the list raises UpdateLogModelList,
 * while item changes come from the ObservableCollection.
 */
using System.Collections.ObjectModel;

namespace TELNERIX.MCS.REPORT.UI.Model.UpdateLogModel
{
    public class UpdateLogModelSetting: BaseModel
    {
        private ObservableCollection<UpdateLogModel> _updateLogModelList;
        public ObservableCollection<UpdateLogModel> UpdateLogModelList
        {
            get => _updateLogModelList;
            set
            {
                _updateLogModelList = value;
                OnPropertyChanged("UpdateLogModelList");
            }
        }
    
    }
}
