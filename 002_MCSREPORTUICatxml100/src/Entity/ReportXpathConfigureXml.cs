/*
 * Maps a RepXpaths list of RepXpath entries, under the same XmlType name that ReportConfigureXml
 * uses.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace TELNERIX.MCS.REPORT.UI.Entity
{
    [Serializable]
    [XmlType(TypeName = "ReportConfigureXml")]
    public class ReportXpathConfigureXml
    {
        [XmlArray("RepXpaths")]
        [XmlArrayItem("RepXpath")]
        public List<RepXpath> RepXpaths { get; set; }
    }
}
