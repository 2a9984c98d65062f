/*
 * Bindable models for reporting import errors, nested three levels deep. An ImportErrorModel holds
 * ImportErrorDetailModel entries, and each entry holds an Id plus IDLocationModel items made of a
 * Name and a Path. Both collection fields start as empty ObservableCollections, so callers can add
 * items right away without a null check. Replacing a whole collection raises PropertyChanged.
 * Adding or removing items raises the collection's own change events instead.
 */
using System.Collections.ObjectModel;

namespace TELNERIX.MCS.UI.ViewModels.WindowViewModels.ImportErrorWindowModel
{
    /// <summary>
    /// One location for an error entry. Both values are plain strings, stored as given with no
    /// check.
    /// </summary>
    public class  IDLocationModel : BaseModel
    {
        private string _name;
        public string Name
        {
            get { return _name; }
            set
            {
                this._name = value;
                OnPropertyChanged("Name");
            }
        }
        private string _path;
        public string Path
        {
            get { return _path; }
            set
            {
                this._path = value;
                OnPropertyChanged("Path");
            }
        }
    }

    public class ImportErrorDetailModel : BaseModel
    {
        /// <summary>
        /// Starts empty rather than null. A setter call can still store null, so code that reads it
        /// after an assignment should not assume a list is present.
        /// </summary>
        private ObservableCollection<IDLocationModel> _idLocationModels = new ObservableCollection<IDLocationModel>();
        public ObservableCollection<IDLocationModel> IdLocationModels
        {
            get { return _idLocationModels; }
            set
            {
                this._idLocationModels = value;
                OnPropertyChanged("IdLocationModels");
            }
        }
        private string _id;
        public string Id
        {
            get { return _id; }
            set
            {
                this._id = value;
                OnPropertyChanged("Id");
            }
        }
    }

    /// <summary>
    /// 导入错误的模型
    /// </summary>
    public class ImportErrorModel : BaseModel
    {
        /// <summary>
        /// Starts empty as well. Detail entries are meant to be added to it directly.
        /// </summary>
        private ObservableCollection<ImportErrorDetailModel> _importErrorDetailModels = new ObservableCollection<ImportErrorDetailModel>();

        public ObservableCollection<ImportErrorDetailModel> ImportErrorDetailModels
        {
            get { return _importErrorDetailModels; }
            set
            {
                this._importErrorDetailModels = value;
                OnPropertyChanged("ImportErrorDetailModels");
            }
        }
    }
}
