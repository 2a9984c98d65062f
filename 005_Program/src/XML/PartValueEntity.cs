using System.Xml.Serialization;

namespace TELNERIX.MCS.Entity.XML
{
    /// <summary>
    /// Part对象
    /// </summary>
    [System.Serializable]
    public class PartValueEntity
    {
        /// <summary>
        /// 子级零件
        /// </summary>
        public class PartChildEntity
        {
            /// <summary>
            /// This nested type holds only identifying attributes, with no Values element or child
            /// list, so it carries neither a size nor sub-parts.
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
        }
    }
}
