/*
 * Holds one straight segment from (StartX, StartY) to (EndX, EndY); BoardInfo keeps a list of
 * these as the Milling items of WasteCut.
 */
using TELNERIX.MCS.Entity.XML;
using System;
using System.Xml.Serialization;

namespace TELNERIX.MCS.Entity
{
    [Serializable]
    [XmlType(TypeName = "Milling")]
    public class Milling
    {
        [XmlAttribute]
        public double StartX { get; set; }
        [XmlAttribute]
        public double StartY { get; set; }
        [XmlAttribute]
        public double EndX { get; set; }

        [XmlAttribute]
        public double EndY { get; set; }
    }
}
