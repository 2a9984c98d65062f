/*
 * Holds one sale order row: fifteen strings, the bool is_select, the string BatchNo and the
 * DateTime AddDate, each behind a property whose setter stores the field and calls
 * OnPropertyChanged with the property's exact name. Setters never compare, so assigning the same
 * value again still notifies. Rows of this type fill DownLoadModel.SaleOrders.
 */
using TELNERIX.MCS.UI.ViewModels.ViewModelBase;
using System;

namespace TELNERIX.MCS.UI.ViewModels.ViewModel.DownLoadModel
{
    public class SaleOrderModel : BaseModel
    {
        /// <summary>
        /// All string fields start null; nothing here supplies defaults.
        /// </summary>
        string _orderNo;
        string _orderName;
        string _diyOrderNo;
        string _customer;
        string _tel;
        string _orderDate;
        string _disOrderNickName;
        string _craftMark;
        string _customAddress;
        string _contactAddress;
        string _address;
        string _contactWay;
        string _contactRealName;
        string _comment;
        string _deliveryDate;
        /// <summary>
        /// DeliveryDate is text, so any string, empty or unparsable, is accepted as is.
        /// </summary>
        public string DeliveryDate
        {
            get { return _deliveryDate; }
            set
            {
                _deliveryDate = value;
                OnPropertyChanged("DeliveryDate");
            }
        }
        /// <summary>
        /// CustomAddress, contactAddress and Address use three separate fields; setting one leaves
        /// the others unchanged.
        /// </summary>
        public string CustomAddress
        {
            get { return _customAddress; }
            set
            {
                _customAddress = value;
                OnPropertyChanged("CustomAddress");
            }
        }
        /// <summary>
        /// The notification name keeps the lower-case first letter exactly as the property is
        /// spelled; contactWay and contactRealName do the same.
        /// </summary>
        public string contactAddress
        {
            get { return _contactAddress; }
            set
            {
                _contactAddress = value;
                OnPropertyChanged("contactAddress");
            }
        }
        public string Address
        {
            get { return _address; }
            set
            {
                _address = value;
                OnPropertyChanged("Address");
            }
        }
        public string contactWay
        {
            get { return _contactWay; }
            set
            {
                _contactWay = value;
                OnPropertyChanged("contactWay");
            }
        }
        public string contactRealName
        {
            get { return _contactRealName; }
            set
            {
                _contactRealName = value;
                OnPropertyChanged("contactRealName");
            }
        }
        public string Comment
        {
            get { return _comment; }
            set
            {
                _comment = value;
                OnPropertyChanged("Comment");
            }
        }

        /// <summary>
        /// Exposed as is_select and false until set.
        /// </summary>
        bool isSelect;
        string _batchNo;
        /// <summary>
        /// Starts as default(DateTime), which is DateTime.MinValue, until assigned.
        /// </summary>
        DateTime _addDate;

        public DateTime AddDate
        {
            get { return _addDate; }
            set
            {
                _addDate = value;
                OnPropertyChanged("AddDate");
            }
        }

        /// <summary>
        /// Separate from DownLoadModel.BatchNo; nothing in either class copies one into the other.
        /// </summary>
        public string BatchNo
        {
            get { return _batchNo; }
            set
            {
                _batchNo = value;
                OnPropertyChanged("BatchNo");
            }
        }
        /// <summary>
        /// Notified as is_select, the property name, not the field name isSelect.
        /// </summary>
        public bool is_select
        {
            get { return isSelect; }
            set
            {
                isSelect = value;
                OnPropertyChanged("is_select");
            }
        }

        /// <summary>
        /// This per-row OrderNo is separate from the OrderNo on DownLoadModel.
        /// </summary>
        public string OrderNo
        {
            get { return _orderNo; }
            set
            {
                _orderNo = value;
                OnPropertyChanged("OrderNo");
            }
        }

        public string OrderName
        {
            get { return _orderName; }
            set
            {
                _orderName = value;
                OnPropertyChanged("OrderName");
            }
        }
        /// <summary>
        /// DiyOrderNo is kept independently of OrderNo.
        /// </summary>
        public string DiyOrderNo
        {
            get { return _diyOrderNo; }
            set
            {
                _diyOrderNo = value;
                OnPropertyChanged("DiyOrderNo");
            }
        }
        /// <summary>
        /// Customer and Tel are free text with no format check.
        /// </summary>
        public string Customer
        {
            get { return _customer; }
            set
            {
                _customer = value;
                OnPropertyChanged("Customer");
            }
        }
        public string Tel
        {
            get { return _tel; }
            set
            {
                _tel = value;
                OnPropertyChanged("Tel");
            }
        }
        /// <summary>
        /// OrderDate is a string while AddDate is a DateTime, so comparing them needs parsing
        /// first.
        /// </summary>
        public string OrderDate
        {
            get { return _orderDate; }
            set
            {
                _orderDate = value;
                OnPropertyChanged("OrderDate");
            }
        }
        public string DisOrderNickName
        {
            get { return _disOrderNickName; }
            set
            {
                _disOrderNickName = value;
                OnPropertyChanged("DisOrderNickName");
            }
        }
        /// <summary>
        /// CraftMark is the last property and, like the rest, accepts null.
        /// </summary>
        public string CraftMark
        {
            get { return _craftMark; }
            set
            {
                _craftMark = value;
                OnPropertyChanged("CraftMark");
            }
        }
    }
}
