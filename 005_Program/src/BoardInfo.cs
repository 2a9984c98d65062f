/*
 * Describes one sheet to be cut and how it maps to XML: its size, material and naming attributes,
 * the placed panels under PanelList, and the waste-cut segments under WasteCut. The constructor
 * fills every public string property with an empty string, so a board never holds null text unless
 * code or XML sets it later. HasSixObject and PanelCounts are computed from PanelList, and the
 * serializer skips them because they have no setter.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.Linq;
using TELNERIX.MCS.Entity.XML;
using System.Reflection;
namespace TELNERIX.MCS.Entity
{
    [Serializable]
    [XmlType(TypeName = "BoardInfo")]
    public class BoardInfo
    {
         /// <summary>
         /// This value exists only in memory and starts at 3. A board read back from XML gets 3
         /// again, because the serializer builds it through this constructor, which runs the
         /// initializer.
         /// </summary>
         [XmlIgnore]
        public double Deburing { get; set; } = 3;
        public BoardInfo()
        {
            // Reflection walks the public properties and resets only those typed string, so the
            // lists stay null and the numbers stay 0. Empty strings are written as empty
            // attributes, while null ones would be left out.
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
        public string BoardIndex { get; set; }
        [XmlAttribute]
        public int TaskIndex { get; set; }
        [XmlIgnore]
        public string BoardIndexDesc { get; set; }
        [XmlAttribute]
        public string Index { get; set; }
        [XmlAttribute]
        public string UseRate { get; set; }


        [XmlAttribute]
        public string BoardID { get; set; }
        [XmlAttribute]
        public string BoardName { get; set; }
        [XmlAttribute]
        public string Material { get; set; }
        [XmlAttribute]
        public double Length { get; set; }
        [XmlAttribute]
        public double Width { get; set; }
        [XmlAttribute]
        public double Thickness { get; set; }
        [XmlArray("PanelList")]
        [XmlArrayItem("PanelOffset")]
        public List<PanelOffset> PanelList { get; set; }
        [XmlAttribute]
        public string Color { get; set; }
        [XmlAttribute]
        public string NCName { get; set; }

        [XmlAttribute]
        public double PartDistane { get; set; }
      
        /// <summary>
        /// There is no XmlAttribute here, so the serializer writes this value as a child element
        /// instead of an attribute.
        /// </summary>
        public double ToolDiameter { get; set; }
        [XmlAttribute]
        public string ProcessFlowName { get; set; }
        [XmlAttribute]
        public string Milling { get; set; }
        [XmlArray("WasteCut")]
        [XmlArrayItem("Milling")]
        public List<Milling> WasteCut { get; set; }
        [XmlAttribute]
        public string BasicMaterialMCode { get; set; }
        public bool HasSixObject
        {
            get
            {
                if (PanelList != null)
                {
                    foreach (PanelOffset item in PanelList)
                    {
                        // Panel and its Machines must be assigned on every offset, because Panel
                        // is not read from XML. Example: with three panels where the second has a
                        // face "6" machining, the loop returns true after checking two panels.
                        MachiningEntity result = item.Panel.Machines.FirstOrDefault(m => m.Face == "6");
                        if (result != null)
                        {
                            return true;
                        }
                    }
                }
                return false;
            }
        }
        [XmlIgnore]
        public int PanelCounts
        {
            get
            {
                // With a null list the count is 0, not an exception.
                return PanelList == null ? 0 : PanelList.Count;
            }
        }
        [XmlAttribute]
        public string ProcessFlowID { get; set; }
        [XmlAttribute]
        public string FolderUrl { get; set; }
    }
}
