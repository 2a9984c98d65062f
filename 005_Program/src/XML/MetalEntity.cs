/*
 * Maps one Metal XML element with hardware size, count, type, style and unit. Num is read as an
 * integer here, so non-numeric text makes the read fail.
 */
using System;
using System.Xml.Serialization;

namespace TELNERIX.MCS.Entity.XML
{
    [Serializable]
    [XmlType(TypeName = "Metal")]
    public class MetalEntity
    {
        [XmlAttribute]
        public string Id { get; set; }
        [XmlAttribute]
        public string Name { get; set; }
        [XmlAttribute]
        public string PartNumber { get; set; }
        [XmlAttribute]
        public int Num { get; set; }
        [XmlAttribute]
        public double height { get; set; }//面板拉篮：板板间高度
        [XmlAttribute]
        public double width { get; set; }
        [XmlAttribute]
        public double length { get; set; }
        [XmlAttribute]
        public string type { get; set; }//五金种类
        [XmlAttribute]
        public string Unit { get; set; }//五金配件个数（2个或者1对）
        /// <summary>
        /// Without XmlAttribute, this value is written as a child element.
        /// </summary>
        public bool IsTrack { get; set; }

        [XmlAttribute]
        public string Style { get; set; }//五金轨道的长度
        [XmlAttribute]
        public string subType { get; set; }//面板拉篮的类型：面板篮，板板篮，挂篮 ，木抽篮
        /// <summary>
        /// XmlIgnore overrides XmlAttribute, so relatedMaterial never reaches the XML.
        /// </summary>
        [XmlIgnore]
        [XmlAttribute]
        public string relatedMaterial { get; set; }//关联基材
        [XmlAttribute]
        public string CraftMark { get; set; }

        [XmlAttribute]
        public string FXFA { get; set; }

        /// <summary>
        /// This flag exists only in memory and starts false on each new object.
        /// </summary>
        [XmlIgnore]
        public bool IsBar { get; set; } = false;
    }
}
