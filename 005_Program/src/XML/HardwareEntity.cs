/*
 * Maps one Hardware XML element with size, count, type and style attributes. Through Hardwares it
 * can nest further Hardware elements inside itself, to any depth.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace TELNERIX.MCS.Entity.XML
{
    public class HardwareEntity
    {
        [XmlAttribute]
        public string Id { get; set; }
        [XmlAttribute]
        public string Name { get; set; }
        [XmlAttribute]
        public string PartNumber { get; set; }
        [XmlAttribute]
        public double length { get; set; }
        [XmlAttribute]
        public double width { get; set; }
        [XmlAttribute]
        public double height { get; set; }
        [XmlAttribute]
        public string Num { get; set; }
        [XmlAttribute]
        public string type { get; set; }
        [XmlAttribute]
        public string subType { get; set; }
        [XmlAttribute]
        public string Style { get; set; }
        [XmlAttribute]
        public string Unit { get; set; }
        [XmlAttribute]
        public string FXFA { get; set; }
        /// <summary>
        /// Boolean attributes follow xs:boolean, so true, false, 1 and 0 are all accepted when
        /// read.
        /// </summary>
        [XmlAttribute]
        public bool IsTrack { get; set; }
        [XmlAttribute]
        public bool IsBar { get; set; }
        [XmlAttribute]
        public string relatedMaterial { get; set; }
        [XmlAttribute]
        public string CraftMark { get; set; }

        /// <summary>
        /// There is no wrapper: child Hardware elements sit directly inside the parent and are read
        /// back into this list, each with the same shape as the parent.
        /// </summary>
        [XmlElement("Hardware")]
        public List<HardwareEntity> Hardwares { get; set; }

        /// <summary>
        /// XmlIgnore overrides XmlAttribute, so OrderNo is never written or read, while CabinetUid
        /// below is.
        /// </summary>
        [XmlIgnore]
        [XmlAttribute]
        public string OrderNo { get; set; }
        [XmlAttribute]
        public string CabinetUid { get; set; }
    }
}
