/*
 * Backs a panel detail view with a list of MetalModel items, a search string, two int-keyed option
 * dictionaries, and the selected item type and index. The list starts empty, while both
 * dictionaries stay null until assigned. Each setter stores the value and then calls
 * OnPropertyChanged with the property's name.
 */
using DevExpress.Mvvm;
using TELNERIX.MCS.UI.Common;
using System.Collections.Generic;

namespace TELNERIX.MCS.UI.ViewModels.ViewModel.PanelDetailControlModel
{
    public class PanelDetailModel : BaseModel
    {
        #region Property
        /// <summary>
        /// The list is named PanelModels but typed List&lt;MetalModel&gt;. It is created empty, so
        /// reads never meet null unless null is assigned later.
        /// </summary>
        private List<MetalModel> _panelModels= new List<MetalModel>();
        public List<MetalModel> PanelModels
        {
            get { return _panelModels; }
            set
            {
                _panelModels = value;
                OnPropertyChanged("PanelModels");
            }
        }

        private string _searchKey;
        public string SearchKey
        {
            get { return _searchKey; }
            set
            {
                _searchKey = value;
                OnPropertyChanged("SearchKey");
            }
        }

        /// <summary>
        /// SelectList and SelectItemList start null and are replaced only as whole dictionaries.
        /// Changing entries inside a dictionary does not call OnPropertyChanged.
        /// </summary>
        private Dictionary<int, string> _selectList;
        public Dictionary<int, string> SelectList
        {
            get { return _selectList; }
            set
            {
                _selectList = value;
                OnPropertyChanged("SelectList");
            }
        }

        private Dictionary<int, string> _selectItemList;
        public Dictionary<int, string> SelectItemList
        {
            get { return _selectItemList; }
            set
            {
                _selectItemList = value;
                OnPropertyChanged("SelectItemList");
            }
        }

        private int _itemType;
        public int ItemType
        {
            get { return _itemType; }
            set
            {
                _itemType = value;
                OnPropertyChanged("ItemType");
            }
        }

        /// <summary>
        /// ItemType and ItemIndex default to 0. Nothing here checks ItemIndex against any list
        /// length, so an out-of-range index is stored as given.
        /// </summary>
        private int _itemIndex;
        public int ItemIndex
        {
            get { return _itemIndex; }
            set
            {
                _itemIndex = value;
                OnPropertyChanged("ItemIndex");
            }
        }
        #endregion
    }
}
