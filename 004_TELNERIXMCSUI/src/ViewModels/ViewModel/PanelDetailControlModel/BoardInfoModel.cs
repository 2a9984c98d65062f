/*
 * Bindable detail data for one board, with two derived display values. Length, Width and Thickness
 * are numeric, and each of their setters also raises a notification for MaterialLht. That makes
 * any view bound to the combined size text refresh when one dimension changes. UseRate is shown
 * with a percent sign appended to whatever text was stored. The other properties store the value
 * and notify under their own name.
 */
using System;

namespace TELNERIX.MCS.UI.ViewModels.ViewModel.PanelDetailControlModel
{
    /// <summary>
    /// 板件详细信息
    /// </summary>
    public class BoardInfoModel : BaseModel
    {
        private string _materialLht;
        /// <summary>
        /// 材料长宽厚属性
        /// </summary>
        public string MaterialLht
        {
            // The getter builds its text from the three dimensions and does not read _materialLht.
            // For example, Length 2440, Width 1220 and Thickness 18 give "2440*1220*18". The
            // doubles are turned into text with the current culture's formatting.
            get { return this.Length + "*" + this.Width + "*" + this.Thickness; }
            set
            {
                this._materialLht = value;
                this.OnPropertyChanged("MaterialLht");
            }
        }


        private string _autoID;
        public string AutoID
        {
            get { return this._autoID; }
            set
            {
                this._autoID = value;
                this.OnPropertyChanged("AutoID");
            }
        }

        private string _boardID;
        public string BoardID
        {
            get { return this._boardID; }
            set
            {
                this._boardID = value;
                this.OnPropertyChanged("BoardID");
            }
        }

        private long _taskIndex;
        public long TaskIndex
        {
            get { return this._taskIndex; }
            set
            {
                this._taskIndex = value;
                this.OnPropertyChanged("TaskIndex");
            }
        }

        private long _index;
        public long Index
        {
            get { return this._index; }
            set
            {
                this._index = value;
                this.OnPropertyChanged("Index");
            }
        }


        private string _boardName;
        public string BoardName
        {
            get { return this._boardName; }
            set
            {
                this._boardName = value;
                this.OnPropertyChanged("BoardName");
            }
        }

        private string _material;
        public string Material
        {
            get { return this._material; }
            set
            {
                this._material = value;
                this.OnPropertyChanged("Material");
            }
        }

        /// <summary>
        /// A double field starts at 0, so a new instance shows "0*0*0" for MaterialLht until the
        /// dimensions are set.
        /// </summary>
        private double _length;
        public double Length
        {
            get { return this._length; }
            set
            {
                this._length = value;
                this.OnPropertyChanged("Length");
                // This second notification is what keeps the combined size text in step with
                // Length. Without it, bindings on MaterialLht would go stale.
                this.OnPropertyChanged("MaterialLht");
            }
        }

        private double _width;
        public double Width
        {
            get { return this._width; }
            set
            {
                this._width = value;
                this.OnPropertyChanged("Width");
                // Same reason as for Length: Width is part of MaterialLht.
                this.OnPropertyChanged("MaterialLht");
            }
        }

        private double _thickness;
        public double Thickness
        {
            get { return this._thickness; }
            set
            {
                this._thickness = value;
                this.OnPropertyChanged("Thickness");
                // Thickness is also part of MaterialLht, so its change is announced for the
                // combined property too.
                this.OnPropertyChanged("MaterialLht");
            }
        }

        private string _color;
        public string Color
        {
            get { return this._color; }
            set
            {
                this._color = value;
                this.OnPropertyChanged("Color");
            }
        }

        private string _useRate;
        public string UseRate
        {
            // The stored text gets "%" appended on every read: "85" shows as "85%", and null or
            // empty shows as "%". If the value is assigned back from that output, the sign is not
            // stripped, so it would be appended a second time.
            get { return this._useRate + "%"; }
            set
            {
                this._useRate = value;
                this.OnPropertyChanged("UseRate");
            }
        }

        private string _partDistane;

        public string PartDistane
        {
            get { return this._partDistane; }
            set
            {
                this._partDistane = value;
                this.OnPropertyChanged("PartDistane");
            }
        }

        private string _orderID;

        public string OrderID
        {
            get { return this._orderID; }
            set
            {
                this._orderID = value;
                this.OnPropertyChanged("OrderID");
            }
        }

        private long _panelCount;

        public long PanelCount
        {
            get { return this._panelCount; }
            set
            {
                this._panelCount = value;
                this.OnPropertyChanged("PanelCount");
            }
        }

        private string _boardIndex;

        public string BoardIndex
        {
            get { return this._boardIndex; }
            set
            {
                this._boardIndex = value;
                this.OnPropertyChanged("BoardIndex");
            }
        }

        /// <summary>
        /// DateTime is a value type, so AddDate reads as DateTime.MinValue until it is set.
        /// </summary>
        private DateTime _addDate;

        public DateTime AddDate
        {
            get { return this._addDate; }
            set
            {
                this._addDate = value;
                this.OnPropertyChanged("AddDate");
            }
        }


    }
}
