/*
 * Maps one Edge XML element: the face it belongs to, a line id, thickness, type, a point and a
 * central angle. Length, Pre_Milling and CentralAngle are kept as text, while Thickness, X and Y
 * are parsed as numbers.
 */
using System;
using System.Xml.Serialization;

namespace TELNERIX.MCS.Entity.XML
{
    [Serializable]
    [XmlType(TypeName = "Edge")]
    public class EdgeEntity
    {
        [XmlAttribute]
        public string Face { get; set; }//面
        [XmlAttribute]
        public string LindID { get; set; }
        [XmlAttribute]
        public double Thickness { get; set; }
        [XmlAttribute]
        public string EdgeType { get; set; }

        [XmlAttribute]
        public string Length { get; set; }
        [XmlAttribute]
        public string Pre_Milling { get; set; }
        [XmlAttribute]
        public double X { get; set; }
        [XmlAttribute]
        public double Y { get; set; }
        [XmlAttribute]
        public string CentralAngle { get; set; }
    }
}
