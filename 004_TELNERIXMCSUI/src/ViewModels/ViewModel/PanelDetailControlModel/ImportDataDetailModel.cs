/*
 * Holds nine lists of records for one detail view: panels, sale orders, cabinets, board info,
 * metal items, parts, tables, base lines and sliding items. It also holds two visibility flags and
 * a title. Every list starts as null and changes only when a whole list is assigned through its
 * setter, which is the only point where OnPropertyChanged fires. Adding to or removing from a
 * List<T> raises no change notification of its own.
 */
using TELNERIX.MCS.UI.ViewModels.ViewModel.DownLoadModel;
using System.Collections.Generic;

namespace TELNERIX.MCS.UI.ViewModels.ViewModel.PanelDetailControlModel
{
    public class ImportDataDetailModel : BaseModel
    {
        #region Property

        /// <summary>
        /// Null until a list is assigned, so readers must handle null before the first assignment.
        /// </summary>
        private List<PanelModel> _panelModels;
        public List<PanelModel> PanelModels
        {
            get { return _panelModels; }
            set
            {
                // Changing the list's contents in place never reaches this setter. To signal a
                // refresh, a list must be assigned again; the same instance works, because the
                // setter has no equality check.
                _panelModels = value;
                OnPropertyChanged("PanelModels");
            }
        }

        private List<SaleOrderModel> _saleOrderModels;
        public List<SaleOrderModel> SaleOrderModels
        {
            get { return _saleOrderModels; }
            set
            {
                _saleOrderModels = value;
                OnPropertyChanged("SaleOrderModels");
            }
        }

        private List<CabinetModel> _cabinetModels;
        public List<CabinetModel> CabinetModels
        {
            get { return _cabinetModels; }
            set
            {
                _cabinetModels = value;
                OnPropertyChanged("CabinetModels");
            }
        }

        private List<BoardInfoModel> _boardInfoModels;
        public List<BoardInfoModel> BoardInfoModels
        {
            get { return _boardInfoModels; }
            set
            {
                _boardInfoModels = value;
                OnPropertyChanged("BoardInfoModels");
            }
        }

        /// <summary>
        /// The element type is the MetalModel of this namespace, whose Style falls back to a size
        /// string when it is empty.
        /// </summary>
        private List<MetalModel> _metalModels;
        public List<MetalModel> MetalModels
        {
            get { return _metalModels; }
            set
            {
                _metalModels = value;
                OnPropertyChanged("MetalModels");
            }
        }

        private List<PartModel> _partModels;
        public List<PartModel> PartModels
        {
            get { return _partModels; }
            set
            {
                _partModels = value;
                OnPropertyChanged("PartModels");
            }
        }

        private List<TableModel> _tableModels;
        public List<TableModel> TableModels
        {
            get { return _tableModels; }
            set
            {
                _tableModels = value;
                OnPropertyChanged("TableModels");
            }
        }

        private List<BaseLineModel> _baseLineModels;
        public List<BaseLineModel> BaseLineModels
        {
            get { return _baseLineModels; }
            set
            {
                _baseLineModels = value;
                OnPropertyChanged("BaseLineModels");
            }
        }

        /// <summary>
        /// IsBatchShow and IsOrderShow both start false. Nothing here keeps them exclusive, so both
        /// can be true at once.
        /// </summary>
        private bool _isBatchShow;
        public bool IsBatchShow
        {
            get { return _isBatchShow; }
            set
            {
                _isBatchShow = value;
                OnPropertyChanged("IsBatchShow");
            }
        }

        private bool _isOrderShow;
        public bool IsOrderShow
        {
            get { return _isOrderShow; }
            set
            {
                _isOrderShow = value;
                OnPropertyChanged("IsOrderShow");
            }
        }

        /// <summary>
        /// Starts as a fixed non-null label, so a bound title shows text before any assignment.
        /// Setting null later is still accepted.
        /// </summary>
        private string _title = "批次";
        public string Title
        {
            get { return _title; }
            set
            {
                _title = value;
                OnPropertyChanged("Title");
            }
        }

        private List<SlidingModel> _slidingModels;
        public List<SlidingModel> SlidingModels
        {
            get { return _slidingModels; }
            set
            {
                _slidingModels = value;
                OnPropertyChanged("SlidingModels");
            }
        }

        #endregion

    }
}
