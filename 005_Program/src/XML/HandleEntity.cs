/*
 * Holds one handle's attributes, all plain text, and starts each one as an empty string. None is
 * null after construction or after a read that lacks some attributes.
 */
using System;
using System.Xml.Serialization;
using System.Reflection;
namespace TELNERIX.MCS.Entity.XML
{
    /// <summary>
    /// With no XmlType, the serializer uses the class name HandleEntity as the type name.
    /// </summary>
    [Serializable] 
    public class HandleEntity
    {
        public HandleEntity()
        {
            PropertyInfo[] pros = this.GetType().GetProperties();
            foreach (PropertyInfo pro in pros)
            {
                if (pro.PropertyType == typeof(string))
                {
                    pro.SetValue(this, string.Empty, null);
                }
            }
        }
        [XmlAttribute]
        public string handleDirection { get; set; }
        [XmlAttribute]
        public string name { get; set; }
        [XmlAttribute]
        public string uid { get; set; }
        [XmlAttribute]
        public string partNumber { get; set; }
        [XmlAttribute]
        public string type { get; set; }
        [XmlAttribute]
        public string id { get; set; }
    }
}
