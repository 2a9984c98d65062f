/*
 * Holds one item's values: strings for name, type, class, basin type, part number, material and
 * order number, the string D1, the bool isQuote, and the doubles width, depth, realWidth,
 * realDepth and height. Each setter stores its field, then calls OnPropertyChanged with the exact
 * property name on every assignment, without comparing or validating.
 */
using TELNERIX.MCS.UI.ViewModels.ViewModelBase;

namespace TELNERIX.MCS.UI.ViewModels.ViewModel.PanelDetailControlModel
{
    public class TableModel : BaseModel
    {



        /// <summary>
        /// name and type keep lower-case names and are notified under exactly those spellings.
        /// </summary>
        private string _name;
        public string name
        {
            get { return _name; }
            set
            {
                _name = value;
                this.OnPropertyChanged("name");
            }
        }

        private string _type;
        public string type
        {
            get { return _type; }
            set
            {
                _type = value;
                this.OnPropertyChanged("type");
            }
        }
        /// <summary>
        /// classType is free text with no fixed set of values enforced.
        /// </summary>
        private string _classType;
        public string classType
        {
            get { return _classType; }
            set
            {
                _classType = value;
                this.OnPropertyChanged("classType");
            }
        }

        /// <summary>
        /// A bool defaulting to false, unlike the string isQuote on SlidingModel, so values copied
        /// between the two need conversion.
        /// </summary>
        private bool _isQuote;
        public bool isQuote
        {
            get { return _isQuote; }
            set
            {
                _isQuote = value;
                this.OnPropertyChanged("isQuote");
            }
        }



        /// <summary>
        /// width and depth are separate from realWidth and realDepth; setting width to 600 leaves
        /// realWidth at whatever it held, initially 0.
        /// </summary>
        private double _width;
        public double width
        {
            get { return _width; }
            set
            {
                _width = value;
                this.OnPropertyChanged("width");
            }
        }
        private double _depth;
        public double depth
        {
            get { return _depth; }
            set
            {
                _depth = value;
                this.OnPropertyChanged("depth");


            }
        }
        /// <summary>
        /// D1 is a string while depth is a double; assigning one never changes the other.
        /// </summary>
        private string _D1;
        public string D1
        {
            get { return _D1; }
            set
            {
                _D1 = value;
                this.OnPropertyChanged("D1");
            }

        }
        /// <summary>
        /// realWidth and realDepth start at 0 and accept any double without checks.
        /// </summary>
        private double _realWidth;
        public double realWidth
        {

            get { return _realWidth; }
            set
            {
                _realWidth = value;
                this.OnPropertyChanged("realWidth");
            }
        }
        private double _realDepth;
        public double realDepth
        {
            get { return _realDepth; }
            set
            {
                _realDepth = value;
                this.OnPropertyChanged("realDepth");
            }
        }
        /// <summary>
        /// height has no real counterpart here; it is stored as given.
        /// </summary>
        private double _height;
        public double height
        {
            get { return _height; }
            set
            {
                _height = value;
                this.OnPropertyChanged("height");
            }
        }

        /// <summary>
        /// basinType is free text, stored exactly as assigned, including null.
        /// </summary>
        private string _basinType;
        public string basinType
        {
            get { return _basinType; }
            set
            {
                _basinType = value;
                this.OnPropertyChanged("basinType");
            }
        }

        private string _partNumber;
        public string partNumber
        {
            get { return _partNumber; }
            set
            {
                _partNumber = value;
                this.OnPropertyChanged("partNumber");
            }
        }

        /// <summary>
        /// materialId, materialName and materialCategoryName are independent; none is filled from
        /// another, so each must be set on its own.
        /// </summary>
        private string _materialId;
        public string materialId
        {
            get
            {
                return _materialId;
            }
            set
            {
                _materialId = value;
                OnPropertyChanged("materialId");
            }
        }
        private string _materialName;
        public string materialName
        {
            get
            {
                return _materialName;
            }
            set
            {
                _materialName = value;
                OnPropertyChanged("materialName");
            }
        }
        private string _materialCategoryName;
        public string materialCategoryName
        {
            get
            {
                return _materialCategoryName;
            }
            set
            {
                _materialCategoryName = value;
                OnPropertyChanged("materialCategoryName");
            }
        }

        /// <summary>
        /// Unlike most properties here, OrderNo starts upper-case and is notified exactly as
        /// OrderNo.
        /// </summary>
        private string _orderNo;
        public string OrderNo
        {
            get
            {
                return _orderNo;
            }
            set
            {
                _orderNo = value;
                OnPropertyChanged("OrderNo");
            }
        }
 



    }
}
