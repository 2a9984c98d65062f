using System.Collections.Generic;
using System.Xml.Serialization;

namespace TELNERIX.MCS.Entity.XML
{
    /// <summary>
    /// Part对象
    /// </summary>
    [System.Serializable]
    [XmlType(TypeName = "Part")]
    public class PartEntity
    {
        /// <summary>
        /// 板件ID
        /// </summary>
        [XmlAttribute]
        public string UID { get; set; }

        /// <summary>
        /// This is an unqualified attribute named "type". It is separate from the xsi:type
        /// attribute that XmlSerializer uses for derived types, so renaming it changes only this
        /// attribute's name.
        /// </summary>
        [XmlAttribute]
        public string type { get; set; }

        /// <summary>
        /// 板件名称
        /// </summary>
        [XmlAttribute]

        public string name { get; set; }

        /// <summary>
        /// 板件编号

        /// </summary>
        [XmlAttribute]

        public string ID { get; set; }
        /// <summary>
        /// 材质编码
        /// </summary>
        [XmlAttribute]
        public string materialId { get; set; }

        /// <summary>
        /// 板件图片路径
        /// </summary>
        [XmlAttribute]
        public string imagePath { get; set; }

        /// <summary>
        /// 尺寸
        /// </summary>
        [XmlElement("Values")]
        public ValuesEntity ValuesEntity
        {
            // Maps the single Values child element. Its sizes are double attributes parsed with
            // invariant formatting, so "1.5" reads but "1,5" makes deserialization throw, and a
            // missing attribute stays 0.
            get;
            set;
        }
        /// <summary>
        /// 子级零件
        /// </summary>
        [XmlElement("Part")]
        public List<PartEntity> PartChildEntitys
        {
            // Child parts appear as repeated Part elements directly inside the parent, with no
            // wrapper element. Because the item type is PartEntity itself, parts can nest to any
            // depth.
            get;
            // SubLevel below has no XmlAttribute, so unlike the other scalars it is written as a
            // child element, not an attribute.
            set;
        }

        /// <summary>
        /// 板件基材名称（台面为 中纤板/对接靠墙条）台面标识
        /// </summary>
        [XmlAttribute]
        public string BasicMaterial { get; set; }

        /// <summary>
        /// 烤漆标识
        /// </summary>
        [XmlAttribute]
        public string subType { get; set; }

        /// <summary>
        /// 材质
        /// </summary>
        [XmlAttribute]
        public string Material { get; set; }

        /// <summary>
        /// 零件编号
        /// </summary>
        [XmlAttribute]
        public string PartNumber { get; set; }

        /// <summary>
        /// 板件对应的子级排序索引 用于辅料排序
        /// </summary>
        public int SubLevel { get; set; }
    }

    /// <summary>
    /// 尺寸
    /// </summary>
    public class ValuesEntity
    {
        /// <summary>
        /// 宽度
        /// </summary>
        [XmlAttribute]
        public double W { get; set; }
        /// <summary>
        /// 深度
        /// </summary>
        [XmlAttribute]
        public double D { get; set; }

        /// <summary>
        /// 高度
        /// </summary>
        [XmlAttribute]
        public double H { get; set; }

        /// <summary>
        /// X坐标
        /// </summary>
        [XmlAttribute]
        public double PX { get; set; }

        /// <summary>
        /// Y坐标
        /// </summary>
        [XmlAttribute]
        public double PY { get; set; }

        /// <summary>
        /// Z坐标
        /// </summary>
        [XmlAttribute]
        public double PZ { get; set; }

        /// <summary>
        /// RX
        /// </summary>
        [XmlAttribute]
        public double RX { get; set; }

        /// <summary>
        /// RY
        /// </summary>
        [XmlAttribute]
        public double RY { get; set; }

        /// <summary>
        /// RZ
        /// </summary>
        [XmlAttribute]
        public double RZ { get; set; }

        /// <summary>
        /// 台面封左边的厚度
        /// </summary>
        [XmlAttribute]
        public double BLM { get; set; }

        /// <summary>
        /// 台面封右边的厚度
        /// </summary>
        [XmlAttribute]
        public double BRM { get; set; }

        /// <summary>
        /// 台面封上边的厚度
        /// </summary>
        [XmlAttribute]
        public double BUM { get; set; }

        /// <summary>
        /// 台面封下边的厚度
        /// </summary>
        [XmlAttribute]
        public double BDM { get; set; }

        /// <summary>
        /// 台面封前边的厚度
        /// </summary>
        [XmlAttribute]
        public double BFM { get; set; }

        /// <summary>
        /// 台面封后边的厚度
        /// </summary>
        [XmlAttribute]
        public double BBM { get; set; }

        /// <summary>                                               
        /// 零件类型|0=台面|1-板件
        /// </summary>
        [XmlAttribute]
        public string subType { get; set; }
    }
}
