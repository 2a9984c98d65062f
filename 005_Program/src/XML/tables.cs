/*
 * Defines the XML layout for a parts list that XmlSerializer reads and writes. The root tables
 * element holds the PCB order number as an attribute and any number of table children. Each table
 * wraps one TableBoard carrying a type attribute, and that in turn wraps one Table whose part,
 * size and material data are attributes.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Serialization;

namespace TELNERIX.MCS.Entity.XML
{
    /// <summary>
    /// 部件类型集合
    /// </summary>
    [Serializable]
    [XmlType(TypeName = "tables")]
    public class tables
    {
        [XmlAttribute]
        public string OrderNo { get; set; }//PCB订单号

        /// <summary>
        /// Because XmlElement is placed on the list, each item is written as a repeated table
        /// element directly under tables, with no wrapping element.
        /// </summary>
        [XmlElement("table")]
        public List<table> table { get; set; }
    }

    [Serializable]
    [XmlType(TypeName = "table")]
    public class table
    {
        [XmlElement("TableBoard")]
        public TableBoard TableBoard { get; set; }
    }

    [Serializable]
    [XmlType(TypeName = "TableBoard")]
    public class TableBoard
    {
        [XmlAttribute]
        public string type { get; set; }

        [XmlElement("Table")]
        public Table Table { get; set; }
    }

    [Serializable]
    [XmlType(TypeName = "Table")]
    public class Table
    {
        [XmlAttribute]
        public string name { get; set; }//部件名称

        [XmlAttribute]
        public string type { get; set; }//部件类型

        [XmlAttribute]
        public string classType { get; set; }//部件类别

        /// <summary>
        /// In XML this must read true, false, 1 or 0, or reading the document fails.
        /// </summary>
        [XmlAttribute]
        public bool isQuote { get; set; }//标准部件

        /// <summary>
        /// XmlSerializer reads and writes doubles in culture-invariant form, so a decimal value
        /// must use a dot, as in 0.6.
        /// </summary>
        [XmlAttribute]
        public double width { get; set; }//宽度(M)

        [XmlAttribute]
        public double depth { get; set; }//深度(M)

        [XmlAttribute]
        public string D1 { get; set; }

        [XmlAttribute]
        public double realWidth { get; set; }//宽度

        [XmlAttribute]
        public double realDepth { get; set; }//深度

        [XmlAttribute]
        public double height { get; set; }//高度

        [XmlAttribute]
        public string basinType { get; set; }

        [XmlAttribute]
        public string partNumber { get; set; }

        [XmlAttribute]
        public string materialId { get; set; }//材质编码

        [XmlAttribute]
        public string materialName { get; set; }//材质名称

        [XmlAttribute]
        public string materialCategoryName { get; set; }//材质类型名称（UV、台面板、ALD）

        /// <summary>
        /// This property has no XmlAttribute, so XmlSerializer writes it as a child OrderNo element
        /// rather than as an attribute.
        /// </summary>
        public string OrderNo { get; set; }//订单号
    }
}
