using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Xml.Serialization;

namespace TELNERIX.MCS.Entity.XML
{
    /// <summary>
    /// Panel对象
    /// </summary>
    [System.Serializable]
    [XmlType(TypeName = "Panel")]
    public class PanelEntity
    {
        /// <summary>
        /// Properties marked XmlIgnore live only in memory and come back at their defaults after a
        /// round trip through XML.
        /// </summary>
        [XmlIgnore]
        public bool HasVorS { get; set; } = false;

        [XmlIgnore]
        public int IsSubBoard { get; set; } = 0;

        /// <summary>
        /// Written as an attribute named isOutsourcing, exactly as the property is spelled.
        /// </summary>
        [XmlAttribute]
        public bool isOutsourcing { get; set; }= false;

        [XmlIgnore]
        public bool IsIgnoreColor{get;set;}=false;

        /// <summary>
        /// The initializer runs before the constructor body, so a panel read from XML without
        /// PartQty keeps 1.
        /// </summary>
        [XmlAttribute]
        public int PartQty { get; set; } = 1;

        /// <summary>
        /// 构造函数，初始化所有字符型属性赋值为空
        /// </summary>
        public PanelEntity()
        {
            // Every public writable string property starts as an empty string, including those
            // marked XmlIgnore. XmlSerializer also runs this constructor when reading, so
            // attributes missing from the XML stay empty rather than null. Empty strings are
            // written back as empty attributes instead of being left out. List properties are
            // untouched and stay null.
            var ps = GetType().GetProperties();
            foreach (var p in ps)
            {
                // Only properties typed exactly as string are filled, and GetProperties returns
                // public ones only.
                if (p.PropertyType == typeof(string))
                {
                    // SetValue throws on a property without a setter, so read-only strings are
                    // skipped.
                    if (p.CanWrite)
                    {
                        p.SetValue(this, string.Empty, null);
                    }
                }
            }
        }

        /// <summary>
        /// 板件ID
        /// </summary>
        [XmlAttribute]
        public string Uid{get;set;}

        /// <summary>
        /// 柜体Id
        /// </summary>
        [XmlIgnore]
        public string CabinetSerialNumber { get; set; }

        /// <summary>
        /// 父级板件ID
        /// </summary>
        public string ParentID{get;set;}

        /// <summary>
        /// 房间名称
        /// </summary>
        public string RoomName{get;set;}

        /// <summary>
        /// 父级板件编号
        /// </summary>
        [XmlAttribute]
        public string ParentPanelID { get; set; }

        /// <summary>
        /// 是否忽略纹理
        /// </summary>
        private bool _isIgnoreGrain{get;set;}

        /// <summary>
        /// 是否修边
        /// </summary>
        [XmlIgnore]
        public bool IsFixEdge { get; set; }

        /// <summary>
        /// 是否忽略纹理
        /// </summary>
        [XmlIgnore]
        public bool IsIgnoreGrain { get; set; }

        /// <summary>
        /// 是否计入产值属性
        /// </summary>
        [XmlAttribute]
        public string IsProduce { get; set; }
        /// <summary>
        /// 板件厚度
        /// </summary>
        [XmlAttribute]
        public double Thickness { get; set; }

        /// <summary>
        /// 板件属性值
        /// </summary>
        [XmlAttribute]
        [DisplayName("ID")]
        public string ID { get; set; }

        /// <summary>
        /// 板件属性值
        /// </summary>
        [XmlAttribute]
        public string uid { get; set; }

        /// <summary>
        /// Not part of the XML, but still set to an empty string by the constructor.
        /// </summary>
        [XmlIgnore]
        public string OrderCountNo { get; set; }

        /// <summary>
        /// 板件属性值
        /// </summary>
        [XmlAttribute]
        public string Name { get; set; }

        /// <summary>
        /// 板件属性值
        /// </summary>
        [XmlAttribute]
        public string Material { get; set; }

        /// <summary>
        /// 板件属性值
        /// </summary>
        [XmlAttribute]
        public string MaterialId { get; set; }
        /// <summary>
        /// 板件属性值
        /// </summary>
        [XmlAttribute]
        public string Type { get; set; }

        /// <summary>
        /// 板件属性值
        /// </summary>
        [XmlAttribute]
        public double Length { get; set; }

        /// <summary>
        /// 板件属性值
        /// </summary>
        [XmlAttribute]
        public double Width { get; set; }

        /// <summary>
        /// 板件属性值
        /// </summary>
        [XmlAttribute]
        public string Grain { get; set; }

        /// <summary>
        /// 板件属性值
        /// </summary>
        [XmlAttribute]
        public string PartNumber { get; set; }

        /// <summary>
        /// 板件属性值
        /// </summary>
        [XmlAttribute]
        public string ProductionName { get; set; }

        /// <summary>
        /// 板件属性值
        /// </summary>
        [XmlAttribute]
        public string priceP { get; set; }

        /// <summary>
        /// 板件属性值
        /// </summary>
        [XmlAttribute]
        public string Face5ID { get; set; }

        /// <summary>
        /// 板件属性值
        /// </summary>
        [XmlAttribute]
        public string Face6ID { get; set; }

        /// <summary>
        /// 板件属性值
        /// </summary>
        [XmlAttribute]
        public string BasicMaterial { get; set; }

        /// <summary>
        /// 板件属性值
        /// </summary>
        [XmlAttribute]
        public string Category { get; set; }

        /// <summary>
        /// 板件属性值
        /// </summary>
        [XmlAttribute]
        public string PkgNo { get; set; }

        /// <summary>
        /// 板件属性值
        /// </summary>
        [XmlAttribute]
        public string IsAccurate { get; set; }

        /// <summary>
        /// 板件属性值
        /// </summary>
        [XmlAttribute]
        public string Clerk { get; set; }

        /// <summary>
        /// 板件属性值
        /// </summary>
        [XmlAttribute]
        public double ActualLength { get; set; }

        /// <summary>
        /// 板件属性值
        /// </summary>
        [XmlAttribute]
        public double ActualWidth { get; set; }

        /// <summary>
        /// 板件属性值
        /// </summary>
        [XmlAttribute]
        public string SubType { get; set; }

        /// <summary>
        /// 板件属性值
        /// </summary>
        [XmlAttribute]
        public string CategoryName { get; set; }

        /// <summary>
        /// 板件属性值
        /// </summary>
        [XmlAttribute]
        public string ModelName { get; set; }

        /// <summary>
        /// 板件属性值
        /// </summary>
        [XmlAttribute]
        public string CabinetPanelNo { get; set; }

        /// <summary>
        /// 板件属性值
        /// </summary>
        [XmlAttribute]
        public string StandardCategory { get; set; }

        /// <summary>
        /// 修边信息
        /// </summary>
        [XmlArray("EdgeGroup")]
        [XmlArrayItem("Edge")]
        public List<EdgeEntity> EdgeEntityList { get; set; }

        /// <summary>
        /// 加工信息
        /// </summary>
        [XmlArray("Machines")]
        [XmlArrayItem("Machining")]
        public List<MachiningEntity> Machines { get; set; }

        /// <summary>
        /// 生产属性值
        /// </summary>
        [XmlElement("ProduceValues")]
        public ProduceValuesEntity ProduceValues { get; set; }

        /// <summary>
        /// 是否存在5面宽度不大于0的铣型加工
        /// </summary>
        [XmlIgnore]
        public bool HasMilling
        {
            get
            {
               // Null Machines means no milling. Otherwise Face "5", Type "3", GrooveType 0 and a
               // Width of zero or less must all hold together, with Face and Type compared as
               // exact text.
               if(Machines==null)
                    return false;
                return Machines.Where(c => c.Face == "5" && c.Type == "3" && c.GrooveType == 0&&c.Width<=0).ToList().Count > 0;
            }
        }

        

        /// <summary>
        /// 板件属性值
        /// </summary>
        [XmlAttribute]
        public string CustomAddress { get; set; }

        /// <summary>
        /// 下级板件
        /// </summary>
        [XmlArray("Panels")]
        [XmlArrayItem("Panel")]
        public List<PanelEntity> Panels { get; set; }

        /// <summary>
        /// 板件属性值
        /// </summary>
        [XmlAttribute]
        public string Model { get; set; }

        /// <summary>
        /// 板件属性值
        /// </summary>
        [XmlAttribute]
        public string CraftMark { get; set; }

        /// <summary>
        /// 板件开料编号
        /// </summary>
        [XmlIgnore]
        public string BoardIndex { get; set; }

        /// <summary>
        /// 铣沟描述信息
        /// </summary>
        [XmlIgnore]
        public string MillingDesc { get; set; }

        /// <summary>
        /// 部套编号
        /// </summary>
        [XmlAttribute]
        public string ProduceNumber { get; set; }

        /// <summary>
        /// 封边开关组
        /// </summary>
        public string EdgeGroupType { get; set; }

        /// <summary>
        /// 五金信息
        /// </summary>
        [XmlArray("Handles")]
        [XmlArrayItem("Handle")]
        public List<HandleEntity> HandleEntityList { get; set; }

        /// <summary>
        /// 板件属性值
        /// </summary>
        [XmlAttribute]
        public string BaseMaterialCategoryId { get; set; }

        /// <summary>
        /// 板件属性值
        /// </summary>
        [XmlAttribute]
        public string MaterialCategoryId { get; set; }

        /// <summary>
        /// 板件属性值
        /// </summary>
        [XmlAttribute]
        public string CabinetType { get; set; }

        /// <summary>
        /// 板件属性值
        /// </summary>
        [XmlAttribute]
        public string edgeMaterial { get; set; }

        /// <summary>
        /// 板件属性值
        /// </summary>
        [XmlAttribute]
        public string BasicMaterialCode { get; set; }

        /// <summary>
        /// 板件属性值
        /// </summary>
        [XmlAttribute]
        public string BasicMaterialMCode { get; set; }

        /// <summary>
        /// 板件属性值
        /// </summary>
        [XmlAttribute]
        public string BasicMaterialColorNumber { get; set; }

        /// <summary>
        /// 板件属性值
        /// </summary>
        [XmlAttribute]
        public string BasicMaterialColorCode { get; set; }

        /// <summary>
        /// 板件属性值
        /// </summary>
        [XmlAttribute]
        public string EdgeThickCodeNo { get; set; }

        /// <summary>
        /// 板件属性值
        /// </summary>
        [XmlAttribute]
        public string EdgeThickName { get; set; }

        /// <summary>
        /// 板件属性值
        /// </summary>
        [XmlAttribute]
        public string EdgeThickMaterialCode { get; set; }

        /// <summary>
        /// 板件属性值
        /// </summary>
        [XmlAttribute]
        public string EdgeThickWidth { get; set; }

        /// <summary>
        /// 板件属性值
        /// </summary>
        [XmlAttribute]
        public string EdgeThickThickness { get; set; }

        /// <summary>
        /// 板件属性值
        /// </summary>
        [XmlAttribute]
        public string EdgeThinThickness { get; set; }

        /// <summary>
        /// 板件属性值
        /// </summary>
        [XmlAttribute]
        public string EdgeThinType { get; set; }

        /// <summary>
        /// 板件属性值
        /// </summary>
        [XmlAttribute]
        public string customLength { get; set; }
        /// <summary>
        /// 板件属性值
        /// </summary>
        [XmlAttribute]
        public string Series { get; set; }

        /// <summary>
        /// 部套方向性质（左，右）
        /// </summary>
        [XmlAttribute]
        public string DoorDirection { get; set; }

        /// <summary>
        /// 板件属性值
        /// </summary>
        [XmlAttribute]
        public double thickLength { get; set; }

        /// <summary>
        /// 板件属性值
        /// </summary>
        [XmlAttribute]
        public double thinLength { get; set; }
    }
}
