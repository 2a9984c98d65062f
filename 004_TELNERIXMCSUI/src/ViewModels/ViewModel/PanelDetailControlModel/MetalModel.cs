/*
 * Describes one item with identity, dimensions, quantity, classification, unit, related material
 * and an added date. Style returns its stored text when present and otherwise builds a size string
 * from Length, Width and Height. Every other property stores and returns its value unchanged.
 * Every setter writes its field before calling OnPropertyChanged with the property's name.
 */
using System;

namespace TELNERIX.MCS.UI.ViewModels.ViewModel.PanelDetailControlModel
{
    public class MetalModel : BaseModel
    {
        #region Property
        private string _id;
        public string Id
        {
            get { return _id; }
            set
            {
                _id = value;
                OnPropertyChanged("Id");
            }
        }

        private string _Name;
        public string Name
        {
            get { return _Name; }
            set
            {
                _Name = value;
                OnPropertyChanged("Name");
            }
        }

        private string _PartNumber;
        public string PartNumber
        {
            get { return _PartNumber; }
            set
            {
                _PartNumber = value;
                OnPropertyChanged("PartNumber");
            }
        }

        private double _Length;
        public double Length
        {
            get { return _Length; }
            set
            {
                _Length = value;
                OnPropertyChanged("Length");
            }
        }

        private double _Width;
        public double Width
        {
            get { return _Width; }
            set
            {
                _Width = value;
                OnPropertyChanged("Width");
            }
        }

        private double _Height;
        public double Height
        {
            get { return _Height; }
            set
            {
                _Height = value;
                OnPropertyChanged("Height");
            }
        }

        /// <summary>
        /// A long count that defaults to 0; negative values are accepted.
        /// </summary>
        private long _Num;
        public long Num
        {
            get { return _Num; }
            set
            {
                _Num = value;
                OnPropertyChanged("Num");
            }
        }

        /// <summary>
        /// The property is the lowercase type, and it notifies with the lowercase literal "type" to
        /// match.
        /// </summary>
        private string _type;
        public string type
        {
            get { return _type; }
            set
            {
                _type = value;
                OnPropertyChanged("type");
            }
        }

        private string _SubType;
        public string SubType
        {
            get { return _SubType; }
            set
            {
                _SubType = value;
                OnPropertyChanged("SubType");
            }
        }

        private string _Category;
        public string Category
        {
            get { return _Category; }
            set
            {
                _Category = value;
                OnPropertyChanged("Category");
            }
        }

        private string _CraftMark;
        public string CraftMark
        {
            get { return _CraftMark; }
            set
            {
                _CraftMark = value;
                OnPropertyChanged("CraftMark");
            }
        }

        private string _Style;
        public string Style
        {
           
            get {
                // Any non-empty stored value wins, including whitespace such as " ", so the
                // computed size string appears only when the field is null or empty.
                if (!string.IsNullOrEmpty(_Style)&&_Style.Length >0)
                {
                    return _Style;
                }
                else
                {
                    // When no style is stored, the value is rebuilt on every read. For example,
                    // Length 600, Width 400.5 and Height 18 give "600.00*400.50*18.00". The "0.00"
                    // format uses the current culture, so where the decimal separator is a comma
                    // the result reads "600,00*400,50*18,00".
                    return Length.ToString("0.00") + "*" + Width.ToString("0.00") + "*" + Height.ToString("0.00");
                }
            }
            set
            {
                // Setting null or empty makes the getter fall back to the computed size string.
                // Setting Length, Width or Height notifies only its own name, not Style, so a
                // bound Style showing the computed form is not told to refresh when the dimensions
                // change.
                _Style = value;
                OnPropertyChanged("Style");
            }
        }

        private string _Unit;
        public string Unit
        {
            get { return _Unit; }
            set
            {
                _Unit = value;
                OnPropertyChanged("Unit");
            }
        }

        private string _RelatedMaterial;
        public string RelatedMaterial
        {
            get { return _RelatedMaterial; }
            set
            {
                _RelatedMaterial = value;
                OnPropertyChanged("RelatedMaterial");
            }
        }
        /// <summary>
        /// Holds default(DateTime) until assigned.
        /// </summary>
        private DateTime _addDate;
        /// <summary>
        /// 添加日期
        /// </summary>
        public DateTime AddDate
        {
            get { return _addDate; }
            set
            {
                _addDate = value;
                OnPropertyChanged("AddDate");
            }
        }

        #endregion
    }
}
