/*
 * Holds production values read from or written to an XML ProduceValues element; each property is
 * one attribute, and two attribute names differ from their property names.
 */
using System.Xml.Serialization;

namespace TELNERIX.MCS.Entity.XML
{
    /// <summary>
    /// 生产属性值对象
    /// </summary>
    [XmlType(TypeName = "ProduceValues")]
    public class ProduceValuesEntity
    {
        /// <summary>
        /// No name is given, so the attribute is spelled exactly as the property; it stays null
        /// when absent.
        /// </summary>
        [XmlAttribute]
        public string FXFA { get; set; }


        /// <summary>
        /// 生产属性
        /// </summary>
        [XmlAttribute("生产属性")]
        public string ProduceAtt { get; set; }

        /// <summary>
        /// 生产区域
        /// </summary>
        [XmlAttribute("生产区域")]
        public string ProduceArea { get; set; }
        /// <summary>
        /// 构造函数
        /// </summary>
        public ProduceValuesEntity()
        {

        }
    }
}
