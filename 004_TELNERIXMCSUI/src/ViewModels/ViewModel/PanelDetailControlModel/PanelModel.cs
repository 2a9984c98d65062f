/*
 * Holds the full description of one board panel as bindable properties: identity, material,
 * nominal and actual size, grain, flags, hole information, four edge thicknesses, room and
 * customer text, and a batch number. Each setter writes its field and then calls OnPropertyChanged
 * with the property's own name, on every assignment, even when the value is unchanged. No property
 * is computed from another; for example, Length and ActualLength are stored independently. Flags
 * come in three forms (bool, long and coded string), so each one must be compared in its own form.
 */
using DevExpress.Mvvm;
using System;

namespace TELNERIX.MCS.UI.ViewModels.ViewModel.PanelDetailControlModel
{
    public class PanelModel : BaseModel
    {
        #region Property

        /// <summary>
        /// A long rather than a bool, so any number can be stored. Nothing restricts it to a yes/no
        /// pair of values.
        /// </summary>
        private long _isSubBoard;
        /// <summary>
        /// 是否小板
        /// </summary>
        public long IsSubBoard
        {
            get { return _isSubBoard; }
            set
            {
                _isSubBoard = value;
                OnPropertyChanged("IsSubBoard");
            }
        }

        /// <summary>
        /// The property name starts in lowercase, and its notification literal "isOutsourcing"
        /// matches that spelling. The field _isoutsourcing differs in case, which does not affect
        /// the notified name.
        /// </summary>
        private bool _isoutsourcing;
        /// <summary>
        /// 是否外协
        /// </summary>
        public bool isOutsourcing
        {
            get { return _isoutsourcing; }
            set
            {
                _isoutsourcing = value;
                OnPropertyChanged("isOutsourcing");
            }
        }

        /// <summary>
        /// IsIgnoreGrain and Grain are separate. Setting this flag neither clears Grain nor changes
        /// it.
        /// </summary>
        private bool _isIgnoreGrain;
        /// <summary>
        /// 是否无视纹理方向
        /// </summary>
        public bool IsIgnoreGrain
        {
            get { return _isIgnoreGrain; }
            set
            {
                _isIgnoreGrain = value;
                OnPropertyChanged("IsIgnoreGrain");
            }
        }
        /// <summary>
        /// A plain bool holding checked state. Setting it changes nothing else on the panel.
        /// </summary>
        private bool _isCheck;
        /// <summary>
        /// 是否勾选
        /// </summary>
        public bool IsCheck
        {
            get { return _isCheck; }
            set
            {
                _isCheck = value;
                OnPropertyChanged("IsCheck");
            }
        }
        /// <summary>
        /// A flag coded as text, with "1" and "2" as given in the summary, compared as strings.
        /// Null, empty or other values are stored without any check.
        /// </summary>
        private string _isProduce;
        /// <summary>
        /// 是否生产标识 1不生产 2生产
        /// </summary>
        public string IsProduce
        {
            get { return _isProduce; }
            set
            {
                _isProduce = value;
                OnPropertyChanged("IsProduce");
            }
        }
        /// <summary>
        /// A double that defaults to 0, with no minimum enforced. It is not linked to the
        /// EdgeThickness values further down.
        /// </summary>
        private double _thickness;
        /// <summary>
        /// 板件厚度
        /// </summary>
        public double Thickness
        {
            get { return _thickness; }
            set
            {
                _thickness = value;
                OnPropertyChanged("Thickness");
            }
        }
        /// <summary>
        /// The property is ID in capitals, unlike Id on CabinetModel, MetalModel,
        /// HoleMachiningModel and SlotMachiningModel, and its notification uses "ID".
        /// </summary>
        private string _id;
        /// <summary>
        /// 主键
        /// </summary>
        public string ID
        {
            get { return _id; }
            set
            {
                _id = value;
                OnPropertyChanged("ID");
            }
        }
        private string _name;
        /// <summary>
        /// 板件名称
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
        /// <summary>
        /// Material and MaterialId are independent; changing one does not update the other.
        /// </summary>
        private string _material;
        /// <summary>
        /// 材质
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
        private string _materialId;
        /// <summary>
        /// 材质Id
        /// </summary>
        public string MaterialId
        {
            get { return _materialId; }
            set
            {
                _materialId = value;
                OnPropertyChanged("MaterialId");
            }
        }
        private string _type;
        /// <summary>
        /// 类型
        /// </summary>
        public string Type
        {
            get { return _type; }
            set
            {
                _type = value;
                OnPropertyChanged("Type");
            }
        }
        /// <summary>
        /// Length and Width hold the nominal size. ActualLength and ActualWidth further down are
        /// separate fields and are not derived from these.
        /// </summary>
        private double _length;
        /// <summary>
        /// 长度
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
        private double _width;
        /// <summary>
        /// 宽度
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
        /// A single string whose content is never parsed in this class.
        /// </summary>
        private string _machiningPoint;
        /// <summary>
        /// 加工点
        /// </summary>
        public string MachiningPoint
        {
            get { return _machiningPoint; }
            set
            {
                _machiningPoint = value;
                OnPropertyChanged("MachiningPoint");
            }
        }
        private string _grain;
        /// <summary>
        /// 纹理
        /// </summary>
        public string Grain
        {
            get { return _grain; }
            set
            {
                _grain = value;
                OnPropertyChanged("Grain");
            }
        }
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
        private string _productionName;
        /// <summary>
        /// 产品名称
        /// </summary>
        public string ProductionName
        {
            get { return _productionName; }
            set
            {
                _productionName = value;
                OnPropertyChanged("ProductionName");
            }
        }
        private string _productionNo;
        /// <summary>
        /// 产品编号
        /// </summary>
        public string ProductionNo
        {
            get { return _productionNo; }
            set
            {
                _productionNo = value;
                OnPropertyChanged("ProductionNo");
            }
        }
        /// <summary>
        /// PriceP, Face5Id and Face6Id are plain string properties without a summary, stored and
        /// notified like the rest.
        /// </summary>
        private string _priceP;
        public string PriceP
        {
            get { return _priceP; }
            set
            {
                _priceP = value;
                OnPropertyChanged("PriceP");
            }
        }
        private string _face5Id;
        public string Face5Id
        {
            get { return _face5Id; }
            set
            {
                _face5Id = value;
                OnPropertyChanged("Face5Id");
            }
        }
        private string _face6Id;
        public string Face6Id
        {
            get { return _face6Id; }
            set
            {
                _face6Id = value;
                OnPropertyChanged("Face6Id");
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
        private string _category;
        /// <summary>
        /// 类别
        /// </summary>
        public string Category
        {
            get { return _category; }
            set
            {
                _category = value;
                OnPropertyChanged("Category");
            }
        }
        /// <summary>
        /// Stored as text, with no set of allowed values enforced.
        /// </summary>
        private string _doorDirection;
        /// <summary>
        /// 门开向
        /// </summary>
        public string DoorDirection
        {
            get { return _doorDirection; }
            set
            {
                _doorDirection = value;
                OnPropertyChanged("DoorDirection");
            }
        }
        private string _pkgNo;
        /// <summary>
        /// 所属包装物资标识
        /// </summary>
        public string PkgNo
        {
            get { return _pkgNo; }
            set
            {
                _pkgNo = value;
                OnPropertyChanged("PkgNo");
            }
        }
        /// <summary>
        /// Another text-coded flag, with "1" and "2" as given in the summary and no check on other
        /// values. It is kept as a string, unlike the bool flags above.
        /// </summary>
        private string _isAccurate;
        /// <summary>
        /// 是否精确1非精确 2精确
        /// </summary>
        public string IsAccurate
        {
            get { return _isAccurate; }
            set
            {
                _isAccurate = value;
                OnPropertyChanged("IsAccurate");
            }
        }
        private string _clerk;
        /// <summary>
        /// 客户临时编号
        /// </summary>
        public string Clerk
        {
            get { return _clerk; }
            set
            {
                _clerk = value;
                OnPropertyChanged("Clerk");
            }
        }
        /// <summary>
        /// ActualLength and ActualWidth start at 0, not at Length and Width. Code that needs to
        /// fall back to the nominal size must supply that fallback itself.
        /// </summary>
        private double _actualLength;
        /// <summary>
        /// 实际长度
        /// </summary>
        public double ActualLength
        {
            get { return _actualLength; }
            set
            {
                _actualLength = value;
                OnPropertyChanged("ActualLength");
            }
        }
        private double _actualWidth;
        /// <summary>
        /// 实际宽度
        /// </summary>
        public double ActualWidth
        {
            get { return _actualWidth; }
            set
            {
                _actualWidth = value;
                OnPropertyChanged("ActualWidth");
            }
        }
        /// <summary>
        /// Carries the same kind of code as CabinetModel.ItemNo, but no lookup between the two
        /// types happens here.
        /// </summary>
        private string _cabinetPanelNo;
        /// <summary>
        /// 柜身条码
        /// </summary>
        public string CabinetPanelNo
        {
            get { return _cabinetPanelNo; }
            set
            {
                _cabinetPanelNo = value;
                OnPropertyChanged("CabinetPanelNo");
            }
        }
        private string _standardCategory;
        /// <summary>
        /// 标准板件类型
        /// </summary>
        public string StandardCategory
        {
            get { return _standardCategory; }
            set
            {
                _standardCategory = value;
                OnPropertyChanged("StandardCategory");
            }
        }
        /// <summary>
        /// A string, while HasHandleHole further down is a bool, so the two flags are tested
        /// differently. Nothing here derives this flag from HoleMachiningModel entries.
        /// </summary>
        private string _hasHorizontalHole;
        /// <summary>
        /// 是否包含水平孔
        /// </summary>
        public string HasHorizontalHole
        {
            get { return _hasHorizontalHole; }
            set
            {
                _hasHorizontalHole = value;
                OnPropertyChanged("HasHorizontalHole");
            }
        }
        /// <summary>
        /// ThickLength and ThinLength are stored thresholds only. No comparison against Length
        /// happens in this class, and nothing keeps ThinLength at or below ThickLength.
        /// </summary>
        private double _thickLength;
        /// <summary>
        /// 厚片长度，大于此长度板件为厚片，否则是薄片
        /// </summary>
        public double ThickLength
        {
            get { return _thickLength; }
            set
            {
                _thickLength = value;
                OnPropertyChanged("ThickLength");
            }
        }
        private double _thinLength;
        /// <summary>
        /// 薄片长度，小于此长度板件为薄片
        /// </summary>
        public double ThinLength
        {
            get { return _thinLength; }
            set
            {
                _thinLength = value;
                OnPropertyChanged("ThinLength");
            }
        }
        /// <summary>
        /// RoomName and CustomAddress repeat fields found on CabinetModel. Each panel keeps its own
        /// copy, and the copies are not kept in step.
        /// </summary>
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
        private string _remark;
        /// <summary>
        /// 备注
        /// </summary>
        public string Remark
        {
            get { return _remark; }
            set
            {
                _remark = value;
                OnPropertyChanged("Remark");
            }
        }

        /// <summary>
        /// EdgeThickness1 to EdgeThickness4 are four separate doubles that default to 0. They are
        /// not linked to EdgeModel entries or to Thickness.
        /// </summary>
        private double _edgeThickness1;
        /// <summary>
        /// 1#封边厚度封边类型是12MM时
        /// </summary>
        public double EdgeThickness1
        {
            get { return _edgeThickness1; }
            set
            {
                _edgeThickness1 = value;
                OnPropertyChanged("EdgeThickness1");
            }
        }

        private double _edgeThickness2;
        /// <summary>
        /// 2#封边厚度
        /// </summary>
        public double EdgeThickness2
        {
            get { return _edgeThickness2; }
            set
            {
                _edgeThickness2 = value;
                OnPropertyChanged("EdgeThickness2");
            }
        }

        private double _edgeThickness3;
        /// <summary>
        /// 3#封边厚度
        /// </summary>
        public double EdgeThickness3
        {
            get { return _edgeThickness3; }
            set
            {
                _edgeThickness3 = value;
                OnPropertyChanged("EdgeThickness3");
            }
        }

        private double _edgeThickness4;
        /// <summary>
        /// 4#封边厚度
        /// </summary>
        public double EdgeThickness4
        {
            get { return _edgeThickness4; }
            set
            {
                _edgeThickness4 = value;
                OnPropertyChanged("EdgeThickness4");
            }
        }


        /// <summary>
        /// A long count that starts at 0; negative values are not rejected.
        /// </summary>
        private long _hingeHoleCount;
        /// <summary>
        /// 铰孔数
        /// </summary>
        public long HingeHoleCount
        {
            get { return _hingeHoleCount; }
            set
            {
                _hingeHoleCount = value;
                OnPropertyChanged("HingeHoleCount");
            }
        }

        /// <summary>
        /// A plain bool that defaults to false. It is set only by assignment, never from hole data.
        /// </summary>
        private bool _hasHandleHole;
        /// <summary>
        /// 是否有拉手孔
        /// </summary>
        public bool HasHandleHole
        {
            get { return _hasHandleHole; }
            set
            {
                _hasHandleHole = value;
                OnPropertyChanged("HasHandleHole");
            }
        }

        /// <summary>
        /// Free text, not tied by any code here to CabinetModel.BatchNo or to
        /// ImportDataDetailModel.
        /// </summary>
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
        #endregion
    }
}
