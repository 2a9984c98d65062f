/*
 * Classes that XmlSerializer maps to the report configuration XML: a root holding field
 * definitions and report templates, each template carrying its filter rows, plus the RepXpath
 * entry used by ReportXpathConfigureXml. Scalar values are written as attributes, and lists as a
 * wrapper element with one child element per item.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace TELNERIX.MCS.REPORT.UI.Entity
{
    [System.Serializable]
    [XmlType(TypeName = "ReportConfigureXml")]
    public class ReportConfigureXml
    {

        [XmlAttribute]
        public bool IsStandardNameReadOnly { get; set; } = true;


        /// <summary>
        /// Fields and ReportTemplates have no initializer, so they are null on a newly constructed
        /// object.
        /// </summary>
        [XmlArray("Fields")]
        [XmlArrayItem("Field")]
        public List<Field> Fields { get; set; }

        /// <summary>
        /// 报表模板
        /// </summary>
        [XmlArray("ReportTemplates")]
        [XmlArrayItem("ReportTemplate")]
        public List<ReportTemplate> ReportTemplates { get; set; }



    }

    [System.Serializable]
    [XmlType(TypeName = "Field")]
    public class Field
    {


        [XmlAttribute]
        public string Type { get; set; }
        [XmlAttribute]
        public string FieldName { get; set; }

        [XmlAttribute]
        public string StandardName { get; set; }


        [XmlAttribute]
        public string CustomName { get; set; }

        [XmlAttribute]
        public string Desc { get; set; }
    }



    [System.Serializable]
    [XmlType(TypeName = "RepXpath")]
    public class RepXpath
    {
        [XmlAttribute]
        public string XpathAddress { get; set; }

        [XmlAttribute]
        public string Name { get; set; }
    }

    /// <summary>
    /// Its property names match ExcelReportModel, which lets JSON cloning turn each row into that
    /// model.
    /// </summary>
    [System.Serializable]
    [XmlType(TypeName = "ReportTemplateReport")]
    public class ReportTemplateReport
    {

        [XmlAttribute]
        public string DataSourceName { get; set; }


        [XmlAttribute]
        public string FieldName { get; set; }

        [XmlAttribute]
        public string Operator { get; set; }

        [XmlAttribute]
        public string Value { get; set; }


    }


    [System.Serializable]
    [XmlType(TypeName = "ReportTemplate")]
    public class ReportTemplate
    {
        [XmlAttribute]
        public string Guid { get; set; }
        [XmlAttribute]
        public string Name { get; set; }

        [XmlAttribute]
        public bool IsEnable { get; set; }

        [XmlAttribute]
        public int Type { get; set; }

        /// <summary>
        /// A DateTime attribute is written in the XML Schema dateTime format.
        /// </summary>
        [XmlAttribute]
        public System.DateTime CreateTime { get; set; }

        [XmlAttribute]
        public string GroupBySql { get; set; }
        [XmlAttribute]
        public string FileNameRule { get; set; }
        /// <summary>
        /// The SQL text is held in an attribute, so XmlSerializer escapes quotes, ampersands and
        /// angle brackets in it.
        /// </summary>
        [XmlAttribute]
        public string Sql { get; set; }

        [XmlAttribute]
        public string ExportFileFormat { get; set; }

        [XmlArray("ReportTemplateReports")]
        [XmlArrayItem("ReportTemplateReport")]
        public List<ReportTemplateReport> ReportTemplateReports { get; set; }


    }


}
