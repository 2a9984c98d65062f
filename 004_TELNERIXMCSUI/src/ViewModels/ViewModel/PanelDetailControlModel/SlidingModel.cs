/*
 * Holds one item's values: the long LevelID, fifteen strings and the doubles width, depth and
 * height. Each setter stores its field and then calls OnPropertyChanged with the property's exact
 * name, including lower-case names such as uid and type. Setters never compare or validate, so
 * assigning the same value again still notifies, and every field starts at its default: 0 or null.
 */
using TELNERIX.MCS.UI.ViewModels.ViewModelBase;

namespace TELNERIX.MCS.UI.ViewModels.ViewModel.PanelDetailControlModel
{
    public class SlidingModel : BaseModel
    {




        /// <summary>
        /// LevelID defaults to 0 and has no range check, so negative levels are stored as given.
        /// </summary>
        private long _LevelID;
        public long LevelID
        {
            get { return _LevelID; }
            set
            {
                _LevelID = value;
                this.OnPropertyChanged("LevelID");
            }
        }

        /// <summary>
        /// ParentID is plain text; no lookup or check against any uid happens in this class.
        /// </summary>
        private string _ParentID;
        public string ParentID
        {
            get { return _ParentID; }
            set
            {
                _ParentID = value;
                this.OnPropertyChanged("ParentID");
            }
        }

        /// <summary>
        /// Notified as lower-case uid, so a listener comparing names case-sensitively must use that
        /// spelling.
        /// </summary>
        private string _uid;
        public string uid
        {
            get { return _uid; }
            set
            {
                _uid = value;
                this.OnPropertyChanged("uid");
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
        /// <summary>
        /// materialId, materialName and materialCategoryName are stored separately; none is looked
        /// up from another, so setting the id leaves both names null.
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






        /// <summary>
        /// partNumber here is lower-case, unlike PartNumber on PartModel, so code copying between
        /// them must map the names by hand.
        /// </summary>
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

        private string _subType;

        public string subType
        {
            get { return _subType; }
            set
            {
                _subType = value;
                this.OnPropertyChanged("subType");
            }
        }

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
        /// isQuote is a string here but a bool on TableModel, so moving a value across needs a
        /// conversion, for example the text true parsed to the bool true.
        /// </summary>
        private string _isQuote;

        public string isQuote
        {
            get { return _isQuote; }
            set
            {
                _isQuote = value;
                this.OnPropertyChanged("isQuote");
            }
        }


        /// <summary>
        /// series is free text with no validation.
        /// </summary>
        private string _series;
        public string series
        {
            get { return _series; }
            set
            {
                _series = value;
                this.OnPropertyChanged("series");
            }
        }


        /// <summary>
        /// width, depth and height are doubles starting at 0.0 and accept any value, negatives and
        /// NaN included.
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
        /// specialValue is stored as text with no parsing.
        /// </summary>
        private string _specialValue;
        public string specialValue
        {
            get { return _specialValue; }
            set
            {
                _specialValue = value;
                this.OnPropertyChanged("specialValue");
            }
        }

        /// <summary>
        /// posZ3d is a string, not a double, so a value such as 12.5 is held as the text 12.5 and
        /// arithmetic needs parsing first.
        /// </summary>
        private string _posZ3d;
        public string posZ3d
        {
            get { return _posZ3d; }
            set
            {
                _posZ3d = value;
                this.OnPropertyChanged("posZ3d");
            }
        }
        /// <summary>
        /// Grain is the last property and follows the same store-then-notify pattern.
        /// </summary>
        private string _Grain;
        public string Grain
        {
            get { return _Grain; }
            set
            {
                _Grain = value;
                this.OnPropertyChanged("Grain");
            }
        }


    }
}
