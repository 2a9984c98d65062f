/*
 * Holds one cabinet record as bindable properties: its identifiers, order and customer details,
 * sizes and an added date. Each setter stores the value and then calls OnPropertyChanged with the
 * property's own name. The call happens on every assignment, even when the value is unchanged. No
 * property is computed from another or validated, so each value stays exactly as assigned. Strings
 * start as null, the three doubles start at 0, and AddDate starts at default(DateTime).
 * ImportDataDetailModel keeps these records in its CabinetModels list.
 */
using TELNERIX.MCS.UI.ViewModels.ViewModel.DownLoadModel;
using System;

namespace TELNERIX.MCS.UI.ViewModels.ViewModel.PanelDetailControlModel
{
    /// <summary>
    /// OnPropertyChanged is inherited through BaseModel. The class declares no constructor, so
    /// every field starts at its type's default until a setter runs.
    /// </summary>
    public class CabinetModel : BaseModel
    {

        #region Property

        /// <summary>
        /// Backing field for AutoID. Like every string field here, it is null until assigned, and
        /// nothing in the class fills it or checks it.
        /// </summary>
        private string _autoID;
        /// <summary>
        /// 主键
        /// </summary>
        public string AutoID
        {
            get { return _autoID; }
            set
            {
                // The field is written before OnPropertyChanged runs, so code that reads AutoID
                // during that call already sees the new value. Every setter in the class keeps the
                // same order.
                _autoID = value;
                OnPropertyChanged("AutoID");
            }
        }

        /// <summary>
        /// AutoID, uid and Id are three separate identifiers. Setting one never changes the others,
        /// so callers that need them consistent must assign each one.
        /// </summary>
        private string _uid;
        /// <summary>
        /// GUIDBase64编码(标板使用)
        /// </summary>
        public string uid
        {
            get { return _uid; }
            set
            {
                _uid = value;
                // The notified name is the lowercase "uid", spelled exactly like the property. If
                // the property were renamed without changing this literal, the notification would
                // carry a name that no property has.
                OnPropertyChanged("uid");
            }
        }

        /// <summary>
        /// Stored as plain text. The format given in the summary is not checked, so any string is
        /// accepted, including null or empty.
        /// </summary>
        private string _id;
        /// <summary>
        /// 主键       GUID格式XXXXX-XXXXX-XXXXX-XXXXX
        /// </summary>
        public string Id
        {
            get { return _id; }
            set
            {
                _id = value;
                OnPropertyChanged("Id");
            }
        }

        /// <summary>
        /// OrderID and OrderNo are independent strings; neither is derived from the other.
        /// </summary>
        private string _orderID;
        /// <summary>
        /// 销售单Id
        /// </summary>
        public string OrderID
        {
            get { return _orderID; }
            set
            {
                _orderID = value;
                OnPropertyChanged("OrderID");
            }
        }

        private string _basicMaterial;
        /// <summary>
        /// 基材名称
        /// </summary>
        public string BasicMaterial
        {
            get { return _basicMaterial; }
            set
            {
                _basicMaterial = value;
                OnPropertyChanged("BasicMaterial");
            }
        }

        private string _batchNo;
        /// <summary>
        /// 批次号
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

        private string _cabinetNo;
        /// <summary>
        /// 柜号
        /// </summary>
        public string CabinetNo
        {
            get { return _cabinetNo; }
            set
            {
                _cabinetNo = value;
                OnPropertyChanged("CabinetNo");
            }
        }

        private string _cabinetType;
        /// <summary>
        /// 柜身类型
        /// </summary>
        public string CabinetType
        {
            get { return _cabinetType; }
            set
            {
                _cabinetType = value;
                OnPropertyChanged("CabinetType");
            }
        }

        private string _craftMark;
        /// <summary>
        /// 工艺标识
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

        /// <summary>
        /// CustomAddress and Customer are stored apart from contactAddress and contactRealName
        /// further down. Assigning one pair leaves the other pair unchanged.
        /// </summary>
        private string _customAddress;
        /// <summary>
        /// 客户地址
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

        private string _customer;
        /// <summary>
        /// 客户姓名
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

        /// <summary>
        /// DeliveryDate and OrderDate keep dates as text and are never parsed, while AddDate below
        /// is a DateTime. Any conversion between the two forms is left to the caller.
        /// </summary>
        private string _deliveryDate;
        /// <summary>
        /// 交货日期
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

        private string _disOrderNickName;
        /// <summary>
        /// 经销商昵称
        /// </summary>
        public string DisOrderNickName
        {
            get { return _disOrderNickName; }
            set
            {
                _disOrderNickName = value;
                OnPropertyChanged("DisOrderNickName");
            }
        }

        private string _diyOrderNo;
        /// <summary>
        /// 用户DIY订单号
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
        /// Height, Length and Width are doubles that default to 0. There is no unit conversion or
        /// range check, so a negative or NaN value is stored as given.
        /// </summary>
        private double _height;
        /// <summary>
        /// 柜身高度
        /// </summary>
        public double Height
        {
            get { return _height; }
            set
            {
                _height = value;
                OnPropertyChanged("Height");
            }
        }

        /// <summary>
        /// ItemNo holds the kind of code its summary names. PanelModel.CabinetPanelNo carries the
        /// same kind of value, but no code here links the two.
        /// </summary>
        private string _itemNo;
        /// <summary>
        /// 柜身条码
        /// </summary>
        public string ItemNo
        {
            get { return _itemNo; }
            set
            {
                _itemNo = value;
                OnPropertyChanged("ItemNo");
            }
        }

        private double _length;
        /// <summary>
        /// 柜身长度
        /// </summary>
        public double Length
        {
            get { return _length; }
            set
            {
                _length = value;
                OnPropertyChanged("Length");
            }
        }

        private string _material;
        /// <summary>
        /// 柜身贴面板材
        /// </summary>
        public string Material
        {
            get { return _material; }
            set
            {
                _material = value;
                OnPropertyChanged("Material");
            }
        }

        private string _name;
        /// <summary>
        /// 柜身名称
        /// </summary>
        public string Name
        {
            get { return _name; }
            set
            {
                _name = value;
                OnPropertyChanged("Name");
            }
        }

        private string _orderDate;
        /// <summary>
        /// 下单日期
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

        private string _orderName;
        /// <summary>
        /// 订单名称
        /// </summary>
        public string OrderName
        {
            get { return _orderName; }
            set
            {
                _orderName = value;
                OnPropertyChanged("OrderName");
            }
        }

        private string _orderNo;
        /// <summary>
        /// 销售单号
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

        /// <summary>
        /// PartNumber also exists on PanelModel and MetalModel. No matching across those types by
        /// part number happens in this class.
        /// </summary>
        private string _partNumber;
        /// <summary>
        /// 部件编号
        /// </summary>
        public string PartNumber
        {
            get { return _partNumber; }
            set
            {
                _partNumber = value;
                OnPropertyChanged("PartNumber");
            }
        }

        private string _roomName;
        /// <summary>
        /// 房间名称
        /// </summary>
        public string RoomName
        {
            get { return _roomName; }
            set
            {
                _roomName = value;
                OnPropertyChanged("RoomName");
            }
        }

        private string _shopName;
        /// <summary>
        /// 门店名称
        /// </summary>
        public string ShopName
        {
            get { return _shopName; }
            set
            {
                _shopName = value;
                OnPropertyChanged("ShopName");
            }
        }

        private string _signUserNickName;
        /// <summary>
        /// 签单人昵称
        /// </summary>
        public string SignUserNickName
        {
            get { return _signUserNickName; }
            set
            {
                _signUserNickName = value;
                OnPropertyChanged("SignUserNickName");
            }
        }

        /// <summary>
        /// Tel and contactWay are separate strings, with nothing keeping them in step.
        /// </summary>
        private string _tel;
        /// <summary>
        /// 用户电话
        /// </summary>
        public string Tel
        {
            get { return _tel; }
            set
            {
                _tel = value;
                OnPropertyChanged("Tel");
            }
        }

        private double _width;
        /// <summary>
        /// 柜身宽度
        /// </summary>
        public double Width
        {
            get { return _width; }
            set
            {
                _width = value;
                OnPropertyChanged("Width");
            }
        }

        /// <summary>
        /// The property name is lowercase, and its OnPropertyChanged literal uses the same
        /// lowercase spelling; contactRealName and contactWay follow the same pattern.
        /// </summary>
        private string _contactAddress;
        /// <summary>
        /// 用户地址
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

        private string _contactRealName;
        /// <summary>
        /// 用户姓名
        /// </summary>
        public string contactRealName
        {
            get { return _contactRealName; }
            set
            {
                _contactRealName = value;
                OnPropertyChanged("contactRealName");
            }
        }

        private string _contactWay;
        /// <summary>
        /// 用户联系方式
        /// </summary>
        public string contactWay
        {
            get { return _contactWay; }
            set
            {
                _contactWay = value;
                OnPropertyChanged("contactWay");
            }
        }

        /// <summary>
        /// Being a DateTime, this field is never null, unlike the string fields. An unassigned
        /// record reports default(DateTime) here.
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
