/*
 * One entered line of material data, held as bindable string properties for the panel detail view.
 * Each setter stores the value and raises PropertyChanged under the property's own name. The
 * setters never compare old and new values, so assigning an equal value still notifies any bound
 * control. Nothing is validated or parsed, so null, empty or non-numeric text is kept exactly as
 * given.
 */
namespace TELNERIX.MCS.UI.ViewModels.ViewModel.PanelDetailControlModel
{
    /// <summary>
    /// 录入的辅料信息
    /// </summary>
    public class BaseLineModel : BaseModel
    {
        /// <summary>
        /// Every backing field starts as null, because no constructor or initializer sets it.
        /// </summary>
        private string _name;
        public string name
        {
            get { return this._name; }
            set
            {
                this._name = value;
                // The string passed here has to match the property name exactly, lower-case first
                // letter included. If it differs, bindings on name are not refreshed.
                this.OnPropertyChanged("name");
            }
        }
        private string _CabinetNo;
        public string CabinetNo
        {
            get { return this._CabinetNo; }
            set
            {
                this._CabinetNo = value;
                this.OnPropertyChanged("CabinetNo");
            }
        }
        private string _CabinetPanelNo;
        public string CabinetPanelNo
        {
            get { return this._CabinetPanelNo; }
            set
            {
                this._CabinetPanelNo = value;
                this.OnPropertyChanged("CabinetPanelNo");
            }
        }
        private string _PositionNumber;
        public string PositionNumber
        {
            get { return this._PositionNumber; }
            set
            {
                this._PositionNumber = value;
                this.OnPropertyChanged("PositionNumber");
            }
        }
        /// <summary>
        /// The identifiers and category values in this class are kept as raw text. Any comparison
        /// or lookup on them is left to the caller.
        /// </summary>
        private string _materialId;
        public string materialId
        {
            get { return this._materialId; }
            set
            {
                this._materialId = value;
                this.OnPropertyChanged("materialId");
            }
        }
        private string _type;
        public string type
        {
            get { return this._type; }
            set
            {
                this._type = value;
                this.OnPropertyChanged("type");
            }
        }
        private string _classType;
        public string classType
        {
            get { return this._classType; }
            set
            {
                this._classType = value;
                this.OnPropertyChanged("classType");
            }
        }
        private string _isQuote;
        public string isQuote
        {
            get { return this._isQuote; }
            set
            {
                this._isQuote = value;
                this.OnPropertyChanged("isQuote");
            }
        }
        /// <summary>
        /// width, depth and height are strings rather than numbers. A value such as "600" reaches
        /// the UI unchanged, and any arithmetic on it has to parse it first.
        /// </summary>
        private string _width;
        public string width
        {
            get { return this._width; }
            set
            {
                this._width = value;
                this.OnPropertyChanged("width");
            }
        }
        private string _depth;
        public string depth
        {
            get { return this._depth; }
            set
            {
                this._depth = value;
                this.OnPropertyChanged("depth");
            }
        }
        private string _height;
        public string height
        {
            get { return this._height; }
            set
            {
                this._height = value;
                this.OnPropertyChanged("height");
            }
        }
        private string _partNumber;
        public string partNumber
        {
            get { return this._partNumber; }
            set
            {
                this._partNumber = value;
                this.OnPropertyChanged("partNumber");
            }
        }
        private string _materialName;
        public string materialName
        {
            get { return this._materialName; }
            set
            {
                this._materialName = value;
                this.OnPropertyChanged("materialName");
            }
        }
        private string _materialCategoryName;
        public string materialCategoryName
        {
            get { return this._materialCategoryName; }
            set
            {
                this._materialCategoryName = value;
                this.OnPropertyChanged("materialCategoryName");
            }
        }
        /// <summary>
        /// standardLength and specialValue are also plain text with no unit or range check.
        /// </summary>
        private string _standardLength;
        public string standardLength
        {
            get { return this._standardLength; }
            set
            {
                this._standardLength = value;
                this.OnPropertyChanged("standardLength");
            }
        }
        private string _specialValue;
        public string specialValue
        {
            get { return this._specialValue; }
            set
            {
                this._specialValue = value;
                this.OnPropertyChanged("specialValue");
            }
        }
        /// <summary>
        /// FXFA follows the same pattern as the other properties: it stores the value and raises a
        /// notification under the name "FXFA".
        /// </summary>
        private string _FXFA;
        public string FXFA
        {
            get { return this._FXFA; }
            set
            {
                this._FXFA = value;
                this.OnPropertyChanged("FXFA");
            }
        }
        /// <summary>
        /// OrderNo and CabinetUid are stored as given. Nothing here checks that they match the
        /// cabinet fields above.
        /// </summary>
        private string _OrderNo;
        public string OrderNo
        {
            get { return this._OrderNo; }
            set
            {
                this._OrderNo = value;
                this.OnPropertyChanged("OrderNo");
            }
        }
        private string _CabinetUid;
        public string CabinetUid
        {
            get { return this._CabinetUid; }
            set
            {
                this._CabinetUid = value;
                this.OnPropertyChanged("CabinetUid");
            }
        }
    }
}
