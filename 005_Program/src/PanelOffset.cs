/*
 * Records where one panel sits on a board and how it is drawn there: its position, slope point,
 * rotation terms, label spot, cut order and mirroring. Only members that have XmlAttribute and no
 * XmlIgnore reach the XML as attributes. The linked PanelEntity, the picture bytes and the editing
 * flags live only in memory.
 */
using TELNERIX.MCS.Entity.XML;
using System;
using System.Xml.Serialization;

namespace TELNERIX.MCS.Entity
{
    [Serializable]
    [XmlType(TypeName = "PanelOffset")]
    public class PanelOffset
    {

        [XmlAttribute]
        public string PanelID { get; set; }
        [XmlAttribute]
        public string PanelName { get; set; }
        /// <summary>
        /// This value is not read from XML, so it must be assigned before BoardInfo.HasSixObject
        /// walks the panels.
        /// </summary>
        [XmlIgnore]
        public PanelEntity Panel { get; set; }
        [XmlAttribute]
        public double OffsetX { get; set; }
        [XmlAttribute]
        public double OffsetY { get; set; }

        [XmlAttribute]
        public double BeginPosX { get; set; }
        [XmlAttribute]
        public double BeginPosY { get; set; }

        [XmlAttribute]
        public double SlopePosX { get; set; }
        [XmlAttribute]
        public double  SlopePosY { get; set; }

        [XmlAttribute]
        public double OffsetCos { get; set; }
        [XmlAttribute]
        public double OffsetSin { get; set; }
        
        [XmlAttribute]
        public double LabelX { get; set; }
        [XmlAttribute]
        public double LabelY { get; set; }
        [XmlAttribute]
        public string LabelName { get; set; }
        [XmlIgnore]
        public bool IsEditSlope { get; set; }

        [XmlAttribute]
        public int CutIndex { get; set; }
        [XmlAttribute]
        public int RollAngle { get; set; }
        [XmlIgnore]
        public byte[] CuttingPicData { get; set; }

        [XmlAttribute]
        public bool MirrorAxisX { get; set; } = false;

        /// <summary>
        /// XmlIgnore takes effect over XmlAttribute, so this flag is never written or read.
        /// </summary>
        [XmlIgnore]
        [XmlAttribute]
        public bool IsPatchPanel { get; set; } = false;

        [XmlIgnore]
        public int DropPointDirection { get; set; }

        /// <summary>
        /// This property has no attribute at all, so it is written as a child element.
        /// </summary>
        public bool IsNewSlope { get; set; }
        [XmlIgnore]
        public bool IsRotate { get; set; }
    }

}
