/*
 * Maps one Machining XML element: a slot, positioning slot or hole on a panel face, with its
 * position, tool data, size and an optional list of outline Lines. The ShouldSerialize methods let
 * the serializer drop attributes that do not apply to the current Type, so one class writes a
 * different attribute set for each Type. HoleType is derived from Lines whenever they match a
 * known pattern and otherwise falls back to the last value set.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Xml.Serialization;

namespace TELNERIX.MCS.Entity.XML
{
    [Serializable]
    [XmlType(TypeName = "Machining")]
    public class MachiningEntity
    {
        /// <summary>
        /// This is the backing store for HoleType. The getter overwrites it when Lines match a
        /// pattern, so a computed value sticks.
        /// </summary>
        private int _holeType = 0;
        [XmlIgnore]
        public bool NeedToExtendSlot { get; set; } = true;
        [XmlAttribute]
        public string ID { get; set; }
        [XmlAttribute]
        public string Type { get; set; }//1-开槽 2-定位槽 3-孔
        [XmlAttribute]
        public string IsGenCode { get; set; }//若为1,则jc自动生成数控代码
        [XmlAttribute]
        public string Face { get; set; } //面，1为A，e.g. 1为A面，2为B面，依此类推
        [XmlAttribute]
        public double X { get; set; }//坐标X：开槽时为始点x
        [XmlAttribute]
        public double Y { get; set; }//坐标Y：开槽时为始点y
        [XmlAttribute]
        public double Z { get; set; } //G54Z
        
        [XmlAttribute]
        public double Diameter { get; set; }//孔直径
        [XmlAttribute]
        public int HoleType { get
            {
                // Lines must be non-null here. Exactly two lines with no straight one (Angle 0)
                // give 0, and exactly four lines whose first is straight give 1. Three lines, or
                // two lines that include a straight one, return whatever was stored, such as the
                // attribute value read from XML.
                int count = Lines.Count;
                if ((Lines.FirstOrDefault(l => l.Angle == 0) == null)&& count ==2)
                {
                    _holeType = 0;
                }
                else if (count == 4 && Lines[0].Angle == 0)
                {
                    _holeType = 1;
                }

                return _holeType;
            }
            set { _holeType = value; }
        }//0：方孔；1：长圆孔; 2:内圆孔 3:外圆孔
        [XmlAttribute]
        public double Depth { get; set; }//孔深
        [XmlAttribute]
        public double Height { get; set; }//最小的孔或槽的坐标高度
        [XmlAttribute]
        public int GrooveType { get; set; }//0-芯板槽；1-面板槽；2-拉通槽
        [XmlAttribute]
        public string ToolName { get; set; }//刀具
        [XmlAttribute]
        public string ToolOffset { get; set; }//行偏移量 
        [XmlAttribute]
        public double EdgeABThickness { get; set; }//封边厚度 勿删
        //开槽时才具有的参数
        [XmlAttribute]
        public double EndX { get; set; }//刀起点横坐标 开槽时结束点X,X方向开槽，这里存的是x+TLength，Y方向开槽这里存的是x  
        [XmlAttribute]
        public double EndY { get; set; }//刀起点横坐标 开槽时结束点Y, Y方向开槽，这里存的是Y + TLength, X方向开槽这里存的是Y
        [XmlAttribute]
        public double Width { get; set; } //开槽时才具有的参数 X方向开槽，这里存的是TWidth，Y方向开槽这里存的是TLength, X方向开槽这里存的是Y
        [XmlAttribute]
        public double Length { get; set; }//开槽时才具有的参数 X方向开槽，这里存的是TLength，Y方向开槽这里存的是TWidth,X方向开槽这里存的是x+TWidth
        
        [XmlIgnore]
        public double Thickness { get; set; }
        [XmlIgnore]
        public bool IsThroughSlot { get; set; }//是否是拉通槽
        [XmlAttribute]
        public double PanelWidth { get; set; } //板宽
        [XmlAttribute]
        public double PanelLength { get; set; }//板长

        [XmlIgnore]
        public string OrderNo
        {
            get; set;
        }
        [XmlIgnore]
        public string CabinetUid
        {
            get; set;
        }
        [XmlIgnore]
        public string PanelId
        {
            get; set;
        }

        /// <summary>
        /// The list starts empty, so HoleType can count it on a new object.
        /// </summary>
        [XmlArray("Lines")]
        [XmlArrayItem("Line")]
        public List<LineEntity> Lines { get; set; } = new List<LineEntity>();

        [XmlIgnore]
        public double MillingWidth { get; set; } = 0;

        /// <summary>
        /// XmlSerializer calls each ShouldSerialize method before writing the matching property.
        /// False leaves the attribute out, and a later read leaves it at its default. Type is
        /// compared as exact text, so any value other than "1", "2" or "3", null included, keeps
        /// EndX.
        /// </summary>
        public bool ShouldSerializeEndX()
        {
            if (Type == "1"|| Type == "2"|| Type == "3")
            {
                return false;
            }
            else { return true; }
        }

        public bool ShouldSerializeEndY()
        {
            if (Type == "1" || Type == "2" ||Type == "3")
            {
                return false;
            }
            else { return true; }
        }

        public bool ShouldSerializeLength()
        {
            if (Type == "1" || Type == "2" || Type == "3")
            {
                return false;
            }
            else { return true; }
        }

        public bool ShouldSerializeWidth()
        {
            if (Type == "1" || Type == "2")
            {
                return false;
            }
            else
            {
                if (Type == "3")
                {
                    // For Type "3", Width goes out only from 0.01 up. For example, Width 0.005 is
                    // dropped and reads back as 0.
                    if (Width<0.01)
                    {
                        return false;
                    }
                    else
                        return true;
                }
                else
                    return true;
            }
        }

        public bool ShouldSerializeGrooveType()
        {
            if (Type == "1" || Type == "2")
            {
                return false;
            }
            else { return true; }
        }

        public bool ShouldSerializeEdgeABThickness()
        {
            if (Type == "1" || Type == "2")
            {
                return false;
            }
            else {
                // Outside Type "1" and "2", a zero or negative edge thickness is dropped only when
                // Width is at least 0.01. Type "3" with Width 5 and EdgeABThickness 0 omits it,
                // but with Width 0 it writes 0.
                if ((EdgeABThickness <= 0) && Width>=0.01 )
                {
                    return false;
                }
                else
                    return true;
            }
        }

        public bool ShouldSerializeDiameter()
        {
            // Type "3" always leaves Diameter out, and every other Type writes it.
            if (Type == "3")
            {
                
                return false;
            }
            else { return true; }
        }

        public bool ShouldSerializeHeight()
        {
            if (Type == "1" || Type == "2")
            {
                return false;
            }
            else { return true; }
        }

        public bool ShouldSerializeZ()
        {
            // Z follows the reverse of the rules above: it is written only for Type "1" and "2".
            if (Type == "1" || Type == "2")
            {
                return true;
            }
            else { return false; }
        }

        public bool ShouldSerializeLines()
        {
            // Null or empty Lines produce no Lines wrapper at all.
            if (Lines==null)
            {
                return false;
            }
            else
            {
                return Lines.Count > 0;
            }
        }
    }
}
