/*
 * Maps a baseLine XML element: an OrderNo attribute plus a lines wrapper whose Line children
 * become LinesEntity objects. Every Line field, including width, depth and height, is kept as the
 * raw text that was read, and nothing here parses numbers.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace TELNERIX.MCS.Entity.XML
{
    [Serializable]
    [XmlType(TypeName = "baseLine")]
    public class BaseLine
    {
        [XmlAttribute]
        public string OrderNo { get; set; }
        /// <summary>
        /// XmlArray names the wrapper element and XmlArrayItem names each entry inside it.
        /// </summary>
        [XmlArray("lines")]
        [XmlArrayItem("Line")]
        public List<LinesEntity> LinesEntitys { get; set; }
    }

    [XmlType(TypeName = "Line")]
    public class LinesEntity
    {
        [XmlAttribute]
        public string name { get; set; }
        [XmlAttribute]
        public string CabinetNo { get; set; }
        [XmlAttribute]
        public string CabinetPanelNo { get; set; }
        [XmlAttribute]
        public string PositionNumber { get; set; }
        [XmlAttribute]
        public string materialId { get; set; }
        [XmlAttribute]
        public string type { get; set; }
        [XmlAttribute]
        public string classType { get; set; }
        [XmlAttribute]
        public string isQuote { get; set; }
        [XmlAttribute]
        public string width { get; set; }
        [XmlAttribute]
        public string depth { get; set; }
        [XmlAttribute]
        public string height { get; set; }
        [XmlAttribute]
        public string partNumber { get; set; }
        [XmlAttribute]
        public string materialName { get; set; }
        [XmlAttribute]
        public string materialCategoryName { get; set; }
        [XmlAttribute]
        public string standardLength { get; set; }
        [XmlAttribute]
        public string specialValue { get; set; }

        [XmlAttribute]
        public string FXFA { get; set; }
        /// <summary>
        /// OrderNo and CabinetUid carry no XmlAttribute, so the serializer handles them as child
        /// elements of Line rather than as attributes.
        /// </summary>
        public string OrderNo { get; set; }
        public string CabinetUid { get; set; }
    }
}
