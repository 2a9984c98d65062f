/*
 * Holds filter values and a list of SaleOrderModel rows: a date range, order and batch numbers and
 * a check-all flag. Each setter stores its field and calls OnPropertyChanged with the property's
 * name; replacing SaleOrders notifies, while adding rows relies on the collection's own events.
 */
using System;
using System.Collections.ObjectModel;

namespace TELNERIX.MCS.UI.ViewModels.ViewModel.DownLoadModel
{
    public class DownLoadModel:BaseModel
    {
        public DownLoadModel()
        {
            // Fields are written directly, bypassing the setters, so no notification fires during
            // construction; _orderNo starts empty while _batchNo stays null.
            _saleOrders= new ObservableCollection<SaleOrderModel>();
            // AddMonths keeps the time of day and clamps to the month's end, so going from a 31st
            // into a 30-day month puts FromDate on the 30th.
            _fromDate= DateTime.Now.AddMonths(-5);
            _toDate= DateTime.Now;
            _orderNo = "";
         }

        private DateTime _fromDate;
        public DateTime FromDate
        {
            get { return _fromDate; }
            set
            {
                _fromDate = value;
                this.OnPropertyChanged("FromDate");
            }
        }
        private DateTime _toDate;
        public DateTime ToDate
        {
            get { return _toDate; }
            set
            {
                _toDate = value;
                this.OnPropertyChanged("ToDate");
            }
        }

        private string _orderNo;
        public string OrderNo
        {
            get { return _orderNo; }
            set
            {
                _orderNo = value;
                this.OnPropertyChanged("OrderNo");
            }
        }
        private bool _isCheckAll;
        public bool IsCheckAll
        {
            get { return _isCheckAll; }
            set
            {
                _isCheckAll = value;
                this.OnPropertyChanged("IsCheckAll");
            }
        }

        private ObservableCollection<SaleOrderModel> _saleOrders;
        public ObservableCollection<SaleOrderModel> SaleOrders
        {
            get { return _saleOrders; }
            set
            {
                _saleOrders = value;
                this.OnPropertyChanged("SaleOrders");
            }
        }

        private string _batchNo;

        public string BatchNo
        {
            get { return _batchNo; }
            set
            {
                _batchNo = value;
                this.OnPropertyChanged("BatchNo");
            }
        }





    }
}
