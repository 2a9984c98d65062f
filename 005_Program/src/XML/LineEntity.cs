/*
 * Describes one segment or arc of an outline by its end point and angle, and compares lines by end
 * point alone.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace TELNERIX.MCS.Entity.XML
{
    [Serializable]
    [XmlType(TypeName = "Line")]
    public class LineEntity
    {
        private double bulge = 0;

        [XmlAttribute]
        public string LineID { get; set; }
        [XmlAttribute]
        public double EndX { get; set; }
        [XmlAttribute]
        public double EndY { get; set; }
        [XmlAttribute]
        public double Angle { get; set; }
        [XmlAttribute]
        public double Thickness { get; set; }

        [XmlIgnore]
        public double Bugle
        {
            get
            {
                // The bulge is computed lazily. While the stored value is 0 and Angle is not, it
                // becomes tan(Angle/4), with Angle in degrees. Angle 180 gives tan 45° = 1. The
                // result is cached, so a later change of Angle leaves it as it is.
                if (bulge == 0)
                {
                    if (Angle != 0)
                        bulge = Math.Tan(Angle / 4 / 180 * Math.PI);
                }
                return bulge;
            }
            set { bulge = value; }
        }
    }

    public class LineEntityComparer : IEqualityComparer<LineEntity>
    {
        public bool Equals(LineEntity start, LineEntity end)
        {
            if (start.EndX == end.EndX && start.EndY == end.EndY)
            {
                return true;
            }
            else
                return false;
        }


        public int GetHashCode(LineEntity obj)
        {
            // Equal points give equal sums and so equal hashes. (1,2) and (2,1) share a hash, but
            // Equals still tells them apart.
            return (obj.EndX + obj.EndY).GetHashCode();
        }
    }
}
