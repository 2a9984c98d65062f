/*
 * Report configuration for the reporting screens, in two forms. The first is a set of plain
 * classes (ReportConfig, Config, Params) shaped by XmlSerializer attributes, which map the report
 * config XML to objects. ReportFilePath works out, once per process, the fixed locations of the
 * current and default config folders, templates and files under the application base directory.
 * ReportModel and ParamterModel are the bindable forms of one report and one report parameter.
 * Their constructors use reflection to set every writable string property to empty, and a few
 * getters fill in defaults when read. ReportSettingModel holds the state of the settings editor:
 * the report list, the parameter fields being edited and the option lists for its combo boxes.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Xml;
using System.Xml.Serialization;
using TELNERIX.MCS.UI.Common;
using static TELNERIX.MCS.UI.Common.EnumConvertUtil;

namespace TELNERIX.MCS.UI.ViewModels.ViewModel.ReportControlModel
{
    /// <summary>
    /// 配置文件对象
    /// </summary>
    [XmlType(TypeName = "ReportConfig")]
    public class ReportConfig
    {
        /// <summary>
        /// XmlElement on a list maps each item to a repeated &lt;Config&gt; element directly under
        /// &lt;ReportConfig&gt;, with no wrapping list element.
        /// </summary>
        [XmlElement("Config")]
        public List<Config> Configs { get; set; }
    }

    [XmlType(TypeName = "Config")]
    public class Config
    {
        /// <summary>
        /// A bool attribute uses XML boolean text such as "true" or "false". Other text makes
        /// deserialization fail.
        /// </summary>
        [XmlAttribute]
        public bool IsEnabled { get; set; }
        [XmlAttribute]
        public string Id { get; set; }
        [XmlAttribute]
        public string Name { get; set; }
        [XmlAttribute]
        public string Type { get; set; }
        /// <summary>
        /// ExportWay has no XmlAttribute, so XmlSerializer maps it to a child element named
        /// ExportWay rather than an attribute like the properties around it.
        /// </summary>
        public string ExportWay { get; set; }
        [XmlAttribute]
        public string Sql { get; set; }
        /// <summary>
        /// Params entries appear as repeated &lt;Params&gt; child elements of each &lt;Config&gt;,
        /// again with no wrapping element.
        /// </summary>
        [XmlElement("Params")]
        public List<Params> Params { get; set; }
    }

    [XmlType(TypeName = "Params")]
    public class Params
    {
        [XmlAttribute]
        public string Id { get; set; }  //报表参数ID
        [XmlAttribute]
        public string ParamName { get; set; } //参数名称
        [XmlAttribute]
        public string ParamCode { get; set; } //参数代码
        [XmlAttribute]
        public string ParamType { get; set; } //参数类型
        [XmlAttribute]
        public string ParamRequired { get; set; }  //是否必须
        [XmlAttribute]
        public string ParamSql { get; set; } //参数sql
        [XmlAttribute]
        public string ParamSourceType { get; set; } //参数来源类型：1.无来源 2.sql数据源 3.静态数据源
        [XmlAttribute]
        public string ParamSource { get; set; }  //参数来源
        [XmlAttribute]
        public string DefaultValue { get; set; }  //默认值

        /// <summary>
        /// ParamOrder is an int attribute: its text must be an integer or deserialization fails.
        /// When the attribute is absent, it stays 0.
        /// </summary>
        [XmlAttribute]
        public int ParamOrder { get; set; } //参数排序
        [XmlAttribute]
        public string DesignValue { get; set; } //设计值
        [XmlAttribute]
        public string ParamState { get; set; } //参数状态；1.有效，2.无效，3.禁用
        [XmlAttribute]
        public string ParamIsOneKeyExport { get; set; } //参数是否一键生成1.是，0.否
        [XmlAttribute]
        public string ParamOneKeyExportSource { get; set; } //参数一键生成来源
    }

    /// <summary>
    /// Path constants for the current and default report configuration. Each path is computed once,
    /// when the type is first used, and never changes afterwards.
    /// </summary>
    public static class ReportFilePath
    {
        //系统报表目录
        private static readonly string baseDir = System.AppDomain.CurrentDomain.BaseDirectory;

        public static string BaseDir
        {
            get
            {
                return baseDir;
            }
        }

        /// <summary>
        /// Static readonly initializers run in the order they are written. This line reads BaseDir,
        /// so it works only because baseDir is assigned above it. If the order were swapped, the
        /// prefix would still be null and the path would reduce to the bare suffix.
        /// </summary>
        private static readonly string currentConfigDir = BaseDir + @"CurrentConfig";

        public static string CurrentConfigDir
        {
            get
            {
                return currentConfigDir;
            }
        }

        private static readonly string defaultConfigDir = BaseDir + @"DefaultConfig";

        public static string DefaultConfigDir
        {
            get
            {
                return defaultConfigDir;
            }
        }

        /// <summary>
        /// Separators inside these literals are fixed backslashes, so the paths follow the Windows
        /// layout.
        /// </summary>
        private static readonly string currentReportConfigDir = BaseDir + @"CurrentConfig\ReportConfig";

        public static string CurrentReportConfigDir
        {
            get
            {
                return currentReportConfigDir;
            }
        }

        private static readonly string defaultReportConfigDir = BaseDir + @"DefaultConfig\ReportConfig";

        public static string DefaultReportConfigDir
        {
            get
            {
                return defaultReportConfigDir;
            }
        }

        private static readonly string currentReportTemplateDir = BaseDir + @"CurrentConfig\ReportConfig\ReportTemplate";
        public static string CurrentReportTemplateDir
        {
            get
            {
                return currentReportTemplateDir;
            }
        }

        private static readonly string defaultReportTemplateDir = BaseDir + @"DefaultConfig\ReportConfig\ReportTemplate";

        public static string DefaultReportTemplateDir
        {
            get
            {
                return defaultReportTemplateDir;
            }
        }

        /// <summary>
        /// This depends on currentReportConfigDir being assigned above it. With a base directory of
        /// "D:\App\", it gives "D:\App\CurrentConfig\ReportConfig\ReportConfig.xml".
        /// </summary>
        private static readonly string currentReportConfigPath = currentReportConfigDir + @"\ReportConfig.xml";

        public static string CurrentReportConfigPath
        {
            get
            {
                return currentReportConfigPath;
            }
        }

        private static readonly string defaultReportConfigPath = defaultReportConfigDir + @"\ReportConfig.xml";

        public static string DefaultReportConfigPath
        {
            get
            {
                return defaultReportConfigPath;
            }
        }

        /// <summary>
        /// The language file and the new-template file sit in the same ReportConfig folder as
        /// ReportConfig.xml, in both the current and the default tree.
        /// </summary>
        private static readonly string currentReportLanguagePath = currentReportConfigDir + @"\Chinese(Simplified).frl";

        public static string CurrentReportLanguagePath
        {
            get
            {
                return currentReportLanguagePath;
            }
        }

        private static readonly string defaultReportLanguagePath = defaultReportConfigDir + @"\Chinese(Simplified).frl";

        public static string DefaultReportLanguagePath
        {
            get
            {
                return defaultReportLanguagePath;
            }
        }

        private static readonly string currentNewTemplatePath = currentReportConfigDir + @"\NewTemplate.frx";

        public static string CurrentNewTemplatePath
        {
            get
            {
                return currentNewTemplatePath;
            }
        }

        private static readonly string defaultNewTemplatePath = defaultReportConfigDir + @"\NewTemplate.frx";

        public static string DefaultNewTemplatePath
        {
            get
            {
                return defaultNewTemplatePath;
            }
        }

        /// <summary>
        /// Only the current tree has a version file path. There is no default counterpart in this
        /// class.
        /// </summary>
        private static readonly string currentReportConfigVersionPath = currentReportConfigDir + @"\ConfigVersion.txt";

        public static string CurrentReportConfigVersionPath
        {
            get
            {
                return currentReportConfigVersionPath;
            }
        }
    }

    /// <summary>
    /// 报表实体类
    /// </summary>
    public class ReportModel : BaseModel
    {
        /// <summary>
        /// Fields of ReportModel follow one rule: each setter stores the value and always raises a
        /// notification, with no comparison to the old value.
        /// </summary>
        private string _id;
        public string Id
        {
            get { return _id; }
            set
            {
                _id = value;
                OnPropertyChanged("Id");
            }
        }

        private string _name;
        public string Name
        {
            get { return _name; }
            set
            {
                _name = value;
                OnPropertyChanged("Name");
            }
        }
        private string _type;
        public string Type
        {
            get
            {
                // Null, empty or whitespace-only text is replaced on read by the name of
                // ReportTypeEnum.Order. The replacement is written into the field without raising
                // PropertyChanged, so bindings find out only when they next read the value.
                if (string.IsNullOrWhiteSpace(_type))
                {
                    _type = ReportTypeEnum.Order.ToString();
                }
                return _type;
            }
            set
            {
                _type = value;
                OnPropertyChanged("Type");
            }
        }

        private string _exportWay;

        /// <summary>
        /// 导出方式 OneFile，OneBoard
        /// </summary>
        public string ExportWay
        {
            get
            {
                // This works the same way as Type: a blank value becomes the name of
                // ReportExportWayEnum.OneFile on first read, silently.
                if (string.IsNullOrWhiteSpace(_exportWay))
                {
                    _exportWay = ReportExportWayEnum.OneFile.ToString();
                }
                return _exportWay;
            }
            set
            {
                _exportWay = value;
                OnPropertyChanged("ExportWay");
            }
        }

        private bool _isSelect;
        public bool IsSelect
        {
            get { return _isSelect; }
            set
            {
                _isSelect = value;
                OnPropertyChanged("IsSelect");
            }
        }

        private string _sql;
        public string SQL
        {
            get
            {
                return _sql;
            }
            set
            {
                _sql = value;
                OnPropertyChanged("SQL");
            }
        }

        private string _changeSql;
        public string ChangeSql
        {
            get
            {
                return _changeSql;
            }
            set
            {
                _changeSql = value;
                OnPropertyChanged("ChangeSql");
            }
        }
        /// <summary>
        /// Not initialized: ParamterModelList is null until a caller assigns a collection. The
        /// reflection constructor also leaves it null, because it only touches string properties.
        /// </summary>
        private ObservableCollection<ParamterModel> _paramtermodellist;


        private bool _checkAll;

        public bool CheckAll
        {
            get { return _checkAll; }
            set
            {
                _checkAll = value;
                OnPropertyChanged("CheckAll");
            }
        }
        public ReportModel()
        {
            // GetType() returns the runtime type, so a derived class's public string properties
            // are reset as well.
            var pros = this.GetType().GetProperties();
            foreach (var item in pros)
            {
                // Only string properties are touched. Bool flags stay false and the collection
                // stays null.
                if (item.PropertyType == typeof(string))
                {
                    if (item.CanWrite)
                    {
                        // The value goes through each setter, so OnPropertyChanged runs, although
                        // no handler can be subscribed yet. Type and ExportWay receive "" here and
                        // then switch to their defaults on first read. Read-only string properties
                        // are skipped by the CanWrite check.
                        item.SetValue(this, string.Empty, null);
                    }
                }
            }
        }

        private bool _isEnabled;

        public bool IsEnabled
        {
            get { return _isEnabled; }
            set
            {
                _isEnabled = value;
                OnPropertyChanged("IsEnabled");
            }
        }

        public ObservableCollection<ParamterModel> ParamterModelList
        {
            get
            {
                return _paramtermodellist;
            }
            set
            {
                _paramtermodellist = value;
                OnPropertyChanged("ParamterModelList");
            }
        }
    }

    public class ParamterModel : BaseModel
    {
        private string _id;


        /// <summary>
        /// Reading Id never returns blank text: a missing id is created on demand.
        /// </summary>
        public string Id
        {
            get
            {
                if (string.IsNullOrWhiteSpace(_id))
                {
                    // Format "N" gives 32 hex digits with no hyphens. The value is stored, so
                    // repeated reads return the same id until Id is set to blank text again.
                    _id = System.Guid.NewGuid().ToString("N");
                }
                return _id;
            }
            set
            {
                _id = value;
                OnPropertyChanged("Id");
            }
        }
        private string _paramname;
        public string ParamName
        {
            get { return _paramname; }
            set
            {
                _paramname = value;
                OnPropertyChanged("ParamName");
            }
        }

        private string _paramcode;
        public string ParamCode
        {
            get { return _paramcode; }
            set
            {
                _paramcode = value;
                OnPropertyChanged("ParamCode");
            }
        }

        private string _paramtype;
        public string ParamType
        {
            get { return _paramtype; }
            set
            {
                _paramtype = value;
                OnPropertyChanged("ParamType");
            }
        }
        private string _paramrequired;
        public string ParamRequired
        {
            get { return _paramrequired; }
            set
            {
                _paramrequired = value;
                OnPropertyChanged("ParamRequired");
            }
        }
        private string _paramsql;
        public string ParamSql
        {
            get { return _paramsql; }
            set
            {
                _paramsql = value;
                OnPropertyChanged("ParamSql");
            }
        }

        private string _paramsourcetype;

        public string ParamSourceType
        {
            get { return _paramsourcetype; }
            set
            {
                _paramsourcetype = value;
                OnPropertyChanged("ParamSourceType");
            }
        }

        private string _paramsource;
        public string ParamSource
        {
            get { return _paramsource; }
            set
            {
                _paramsource = value;
                OnPropertyChanged("ParamSource");
            }
        }
        private string _defaultvalue;
        public string DefaultValue
        {
            get { return _defaultvalue; }
            set
            {
                _defaultvalue = value;
                OnPropertyChanged("DefaultValue");
            }
        }
        /// <summary>
        /// ParamOrder is an int and starts at 0. The reflection constructor does not change it.
        /// </summary>
        private int _paramorder;
        public int ParamOrder
        {
            get { return _paramorder; }
            set
            {
                _paramorder = value;
                OnPropertyChanged("ParamOrder");
            }
        }
        private bool _isSelected;
        public bool IsSelected
        {
            get { return _isSelected; }
            set
            {
                _isSelected = value;
                OnPropertyChanged("IsSelected");
            }
        }
        private bool _checkAll;
        public bool CheckAll
        {
            get { return _checkAll; }
            set
            {
                _checkAll = value;
                OnPropertyChanged("CheckAll");
            }
        }

        private string _designvalue;
        public string DesignValue
        {
            get { return _designvalue; }
            set
            {
                _designvalue = value;
                OnPropertyChanged("DesignValue");
            }
        }

        private string _paramstate;
        public string ParamState
        {
            get { return _paramstate; }
            set
            {
                _paramstate = value;
                OnPropertyChanged("ParamState");
            }
        }


        private string _paramisonekeyexport;
        public string ParamIsOneKeyExport
        {
            get { return _paramisonekeyexport; }
            set
            {
                _paramisonekeyexport = value;
                OnPropertyChanged("ParamIsOneKeyExport");
            }
        }

        private string _paramonekeyexportsource;
        public string ParamOneKeyExportSource
        {
            get { return _paramonekeyexportsource; }
            set
            {
                _paramonekeyexportsource = value;
                OnPropertyChanged("ParamOneKeyExportSource");
            }
        }

        /// <summary>
        /// As in ReportModel, each writable string property is set to empty. For Id this empties
        /// _id, so every new instance creates its own GUID the first time Id is read.
        /// </summary>
        public ParamterModel()
        {
            var pros = this.GetType().GetProperties();
            foreach (var item in pros)
            {
                if (item.PropertyType == typeof(string))
                {
                    if (item.CanWrite)
                    {
                        item.SetValue(this, string.Empty, null);
                    }
                }
            }
        }
    }



    /// <summary>
    /// Editor state for the report settings screen. It holds the report list, a search text, one
    /// set of Parameter fields being edited and the option lists bound to its combo boxes. Every
    /// setter notifies unconditionally.
    /// </summary>
    public class ReportSettingModel : BaseModel
    {
        private ObservableCollection<ReportModel> _reportModelList;
        public ObservableCollection<ReportModel> ReportModelList
        {
            get
            {
                return _reportModelList;
            }
            set
            {
                this._reportModelList = value;
                OnPropertyChanged("ReportModelList");
            }
        }

        private string _sql;
        public string SQL
        {
            get
            {
                return this._sql;
            }
            set
            {
                this._sql = value;
                OnPropertyChanged("SQL");
            }
        }
        private bool _checkAll;

        public bool CheckAll
        {
            get
            {
                return this._checkAll;
            }
            set
            {
                this._checkAll = value;
                OnPropertyChanged("CheckAll");
            }
        }
        private string _searchName;
        public string SearchName
        {
            get { return this._searchName; }
            set
            {
                this._searchName = value;
                OnPropertyChanged("SearchName");
            }
        }

        /// <summary>
        /// 参数模型
        /// </summary>
        private string _parametercode;
        /// <summary>
        /// These Parameter properties hold the same kinds of values as ParamterModel's, but under
        /// different names, and ParamterModel's ParamOrder corresponds to ParameterSort here.
        /// Copying between the two has to be done member by member.
        /// </summary>
        public string ParameterCode
        {
            get { return _parametercode; }
            set
            {
                _parametercode = value;
                OnPropertyChanged("ParameterCode");
            }
        }

        private string _parameterName;
        public string ParameterName
        {
            get { return this._parameterName; }
            set
            {
                this._parameterName = value;
                OnPropertyChanged("ParameterName");
            }
        }

        private string _parameterType;
        public string ParameterType
        {
            get { return _parameterType; }
            set
            {
                _parameterType = value;
                OnPropertyChanged("ParameterType");
            }
        }
        private string _parameterRequired;
        public string ParameterRequired
        {
            get { return _parameterRequired; }
            set
            {
                _parameterRequired = value;
                OnPropertyChanged("ParameterRequired");
            }
        }
        private string _parameterSql;
        public string ParameterSql
        {
            get { return this._parameterSql; }
            set
            {
                _parameterSql = value;
                OnPropertyChanged("ParameterSql");
            }
        }

        private string _parametersourcetype;

        public string ParameterSourceType
        {
            get { return _parametersourcetype; }
            set
            {
                _parametersourcetype = value;
                OnPropertyChanged("ParameterSourceType");
            }
        }

        private string _parametersource;
        public string ParameterSource
        {
            get { return _parametersource; }
            set
            {
                _parametersource = value;
                OnPropertyChanged("ParameterSource");
            }
        }

        private string _parameterDefaultValue;
        public string ParameterDefaultValue
        {
            get { return _parameterDefaultValue; }
            set
            {
                _parameterDefaultValue = value;
                OnPropertyChanged("ParameterDefaultValue");
            }
        }

        private string _parameterDesignValue;
        public string ParameterDesignValue
        {
            get { return _parameterDesignValue; }
            set
            {
                _parameterDesignValue = value;
                OnPropertyChanged("ParameterDesignValue");
            }
        }

        private string _parameterState;
        public string ParameterState
        {
            get { return _parameterState; }
            set
            {
                _parameterState = value;
                OnPropertyChanged("ParameterState");
            }
        }
        private int _parameterSort;
        public int ParameterSort
        {
            get { return _parameterSort; }
            set
            {
                _parameterSort = value;
                OnPropertyChanged("ParameterSort");
            }
        }
        private string _parameterIsOneKeyExport;
        public string ParameterIsOneKeyExport
        {
            get { return _parameterIsOneKeyExport; }
            set
            {
                _parameterIsOneKeyExport = value;
                OnPropertyChanged("ParameterIsOneKeyExport");
            }
        }
        private string _parameterOneKeyExportSource;
        public string ParameterOneKeyExportSource
        {
            get { return _parameterOneKeyExportSource; }
            set
            {
                _parameterOneKeyExportSource = value;
                OnPropertyChanged("ParameterOneKeyExportSource");
            }
        }

        /// <summary>
        /// The backing fields are protected, so a derived class can assign them directly. Doing so
        /// skips the notifying setters and leaves bound views unrefreshed. Every list starts null
        /// until it is filled.
        /// </summary>
        protected ObservableCollection<EnumSelectItem> _ParameterTypeCombox;
        protected ObservableCollection<EnumSelectItem> _ParameterRequiredCombox;
        protected ObservableCollection<ParamterModel> _paramtermodelList;
        protected ObservableCollection<EnumSelectItem> _ParameterSourceTypeCombox;
        protected ObservableCollection<EnumSelectItem> _ParameterStateCombox;
        protected ObservableCollection<EnumSelectItem> _ReportTypeCombox;
        protected ObservableCollection<EnumSelectItem> _ReportExportWayCombox;
        protected ObservableCollection<EnumSelectItem> _IsOneKeyExportCombox;
        protected ObservableCollection<EnumSelectItem> _OneKeyExportSourceCombox;
        public ObservableCollection<EnumSelectItem> ParameterTypeCombox
        {
            get { return _ParameterTypeCombox; }
            set
            {
                _ParameterTypeCombox = value;
                OnPropertyChanged("ParameterTypeCombox");
            }
        }

        public ObservableCollection<EnumSelectItem> ParameterRequiredCombox
        {
            get { return _ParameterRequiredCombox; }
            set
            {
                _ParameterRequiredCombox = value;
                OnPropertyChanged("ParameterRequiredCombox");
            }
        }

        /// <summary>
        /// This list is separate from the one on each ReportModel. Assigning one does not change
        /// the other.
        /// </summary>
        public ObservableCollection<ParamterModel> ParamterModelList
        {
            get { return _paramtermodelList; }
            set
            {
                _paramtermodelList = value;
                OnPropertyChanged("ParamterModelList");
            }
        }

        public ObservableCollection<EnumSelectItem> ParameterSourceTypeCombox
        {
            get { return _ParameterSourceTypeCombox; }
            set
            {
                _ParameterSourceTypeCombox = value;
                OnPropertyChanged("ParameterSourceTypeCombox");
            }
        }

        public ObservableCollection<EnumSelectItem> ParameterStateCombox
        {
            get { return _ParameterStateCombox; }
            set
            {
                _ParameterStateCombox = value;
                OnPropertyChanged("ParameterStateCombox");
            }
        }

        public ObservableCollection<EnumSelectItem> ReportTypeCombox
        {
            get { return _ReportTypeCombox; }
            set
            {
                _ReportTypeCombox = value;
                OnPropertyChanged("ReportTypeCombox");
            }
        }

        public ObservableCollection<EnumSelectItem> ReportExportWayCombox
        {
            get { return _ReportExportWayCombox; }
            set
            {
                _ReportExportWayCombox = value;
                OnPropertyChanged("ReportExportWayCombox");
            }
        }

        public ObservableCollection<EnumSelectItem> IsOneKeyExportCombox
        {
            get { return _IsOneKeyExportCombox; }
            set
            {
                _IsOneKeyExportCombox = value;
                OnPropertyChanged("IsOneKeyExportCombox");
            }
        }

        public ObservableCollection<EnumSelectItem> OneKeyExportSourceCombox
        {
            get { return _OneKeyExportSourceCombox; }
            set
            {
                _OneKeyExportSourceCombox = value;
                OnPropertyChanged("OneKeyExportSourceCombox");
            }
        }
    }
}
