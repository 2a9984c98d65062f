using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Newtonsoft.Json;
using NPOI.XSSF.UserModel;
using TELNERIX.MCS.REPORT.UI.Bll;
using TELNERIX.MCS.REPORT.UI.Common;
using TELNERIX.MCS.REPORT.UI.Entity;
using TELNERIX.MCS.REPORT.UI.Model.ReportManagerModel;
using TELNERIX.MCS.REPORT.UI.Model.ReportModel;
using Xunit;

namespace Program.Tests.ReportTool
{
    /// <summary>
    /// Report tool (002/006) below its screens: each test starts from a fresh install (the shipped ReportConfigureXml.xml,
    /// no Report.db, the shipped XPath config) at the paths the code's own fields give, and removes what it made.
    /// </summary>
    [Collection("ReportDb")]
    public class ReportToolTests : IDisposable
    {
        private const string ReportName = "柜体清单";
        private static readonly string Base = AppDomain.CurrentDomain.BaseDirectory;
        /// <summary>
        /// Takes the file path by cutting the "Data Source=" prefix, so it needs conString to start
        /// with that text and end with the path. For example, "Data Source=Report.db" gives
        /// "Report.db".
        /// </summary>
        private static readonly string DbFile = SQLiteHelper.conString.Substring("Data Source=".Length);
        private static readonly string ShippedXpath = Path.Combine(Base, "ReportConfig", "ReportXpathConfigureXml.xml");
        private static readonly string ShippedConfig = Path.Combine(Base, "ReportConfig", "ReportConfigureXml.xml");
        /// <summary>
        /// Per instance, so each test has its own scratch folder for generated inputs and exports.
        /// </summary>
        private readonly string _tempDir = Path.Combine(Path.GetTempPath(), "reporttool_" + Guid.NewGuid().ToString("N"));

        public ReportToolTests()
        {
            // Dispose runs first to remove what an interrupted earlier run may have left.
            // File.Delete does not throw for an absent file, and the directory deletes are guarded
            // by Exists.
            Dispose();
            Directory.CreateDirectory(_tempDir);
            // If the code's own path is the shipped file itself, copying would mean copying the
            // file onto itself, so the copy is skipped.
            if (!SamePath(ShippedXpath, ReportConfigBll.xPath)) File.Copy(ShippedXpath, ReportConfigBll.xPath, true);
            if (!SamePath(ShippedConfig, ReportConfigBll.path)) File.Copy(ShippedConfig, ReportConfigBll.path, true);
        }

        public void Dispose()
        {
            // Clearing the cached configs makes the next GetConfig read from disk instead of
            // returning an object left by the previous test.
            ReportConfigBll.reportConfig = null;
            ReportConfigBll.reportXpathConfig = null;
            File.Delete(DbFile);
            if (!SamePath(ShippedXpath, ReportConfigBll.xPath)) File.Delete(ReportConfigBll.xPath);
            if (!SamePath(ShippedConfig, ReportConfigBll.path)) File.Delete(ReportConfigBll.path);
            // The config directory is removed only when it is not the shipped ReportConfig folder,
            // so the shipped files stay in place.
            if (!SamePath(ReportConfigBll.dir, Path.Combine(Base, "ReportConfig")) && Directory.Exists(ReportConfigBll.dir)) Directory.Delete(ReportConfigBll.dir, true);
            foreach (var dir in new[] { ReportManagerBll.ReportTemplateDir, _tempDir }) if (Directory.Exists(dir)) Directory.Delete(dir, true);
        }

        /// <summary>
        /// Trailing separators are trimmed so that "dir/" and "dir" match; the comparison is an
        /// exact, case-sensitive string match of the full paths.
        /// </summary>
        private static bool SamePath(string a, string b) => Path.GetFullPath(a).TrimEnd('/', '\\') == Path.GetFullPath(b).TrimEnd('/', '\\');

        private static string Data(string name) => Path.Combine(Base, "ReportTool", "Data", name);

        private static DataTable Rows(string sql) => SQLiteHelper.SelectDataTable(sql, null);

        /// <summary>
        /// Each import gets a new guid, so rows from two imports into the same database can be told
        /// apart by ReportGuid. The file name is resolved under the Data folder; a full path passed
        /// in is returned unchanged by Path.Combine.
        /// </summary>
        private static string Import(string file = "order.xml")
        {
            string msg = "", guid = Guid.NewGuid().ToString("N");
            Assert.True(XmlConvertBll.ReadXml(Data(file), guid, ref msg), msg);
            return guid;
        }

        /// <summary>One template "柜体清单" (guid t1) on the cabinets, saved as the report manager saves it, its .frx where LoadReportTemplate reads it.</summary>
        private static void SetTemplate(string format, string rule, string groupBy, params ReportTemplateReport[] conditions)
        {
            // Every existing template is replaced by this one, and its SQL uses the {ReportGuid}
            // placeholder so only the imported order's cabinets are selected.
            var config = ReportConfigBll.GetConfig();
            config.ReportTemplates = new List<ReportTemplate> { new ReportTemplate { Guid = "t1", Name = ReportName, IsEnable = true, ExportFileFormat = format,
                FileNameRule = rule, GroupBySql = groupBy, Sql = "/*柜体*/SELECT * FROM Cabinet where ReportGuid ={ReportGuid} order by OrderNo",
                ReportTemplateReports = conditions.Length > 0 ? conditions.ToList() : null } };
            Assert.Equal("", ReportConfigBll.SaveConfig(config));
            // Cleared after saving so that ExportExcel reads the template from the written file
            // and not from this in-memory object.
            ReportConfigBll.reportConfig = null;
            Directory.CreateDirectory(ReportManagerBll.ReportTemplateDir);
            // The blank template is copied as t1.frx, matching the template's guid so
            // LoadReportTemplate can find it.
            File.Copy(ReportManagerBll.CopyTemplatePath, ReportManagerBll.ReportTemplateDir + "\\" + "t1.frx", true);
        }

        private static string ReadExport(string file)
        {
            // Files that are not xlsx (csv and xls) are read as plain text, and the tests only
            // search them for cell strings.
            if (!file.EndsWith(".xlsx")) return File.ReadAllText(file);
            using (var stream = File.OpenRead(file))
            {
                var sheet = new XSSFWorkbook(stream).GetSheet("柜体");
                // Rows run from 0 to LastRowNum inclusive, rows that were never created are
                // skipped, and every cell's text is joined with ';' into one string.
                return string.Join(";", Enumerable.Range(0, sheet.LastRowNum + 1).Select(sheet.GetRow).Where(r => r != null).SelectMany(r => r.Cells).Select(c => c.ToString()));
            }
        }

        // R2
        [Fact]
        public void ReadXml_PutsTheOrderRowsInReportDbUnderItsGuid_AndAddsTheNewFieldsToTheConfig()
        {
            var guid = Import();
            // These are the row counts that order.xml yields in each table for one import.
            foreach (var (table, count) in new[] { ("Cabinet", 2), ("Panel", 3), ("Edge", 3), ("Metal", 1), ("Hardware", 1), ("Sliding", 1), ("SlidingDoor", 1), ("SlidingDoorPart", 3) })
            {
                Assert.Equal(count, Rows($"select * from {table} where ReportGuid='{guid}'").Rows.Count);
            }
            // The row for '拉手条' must point through ParentGuid to the PanelGuid of '左侧板', so nested
            // XML elements keep their parent link.
            Assert.Equal(Rows("select PanelGuid from Panel where Name='左侧板'").Rows[0][0], Rows("select ParentGuid from Panel where Name='拉手条'").Rows[0][0]);
            Assert.False(Rows("select * from Sliding").Columns.Contains("imgData"));
            // RefreshConfig reads the file again, so the Edge Thickness field must have been saved
            // to disk by the import.
            Assert.Contains(ReportConfigBll.RefreshConfig().Fields, f => f.Type == "Edge" && f.FieldName == "Thickness");
            Assert.Equal(guid, ReportManagerBll.GetLastGuid());
        }

        [Fact]
        public void ReadXml_OfANewAttribute_AddsItsColumnToTheExistingTable()
        {
            Import();
            // The first import has already created Cabinet without a Color column, so this second
            // import must add the column to the existing table.
            File.WriteAllText(Path.Combine(_tempDir, "new.xml"), "<Root><Cabinet Name=\"吊柜\" OrderNo=\"DD003\" Color=\"白\" /></Root>");
            var guid = Import(Path.Combine(_tempDir, "new.xml"));
            Assert.Equal("白", Rows($"select Color from Cabinet where ReportGuid='{guid}'").Rows[0][0]);
            Assert.Contains(ReportConfigBll.GetConfig().Fields, f => f.Type == "Cabinet" && f.FieldName == "Color");
        }

        [Fact]
        public void ReadMcs_PutsTheBoardsAndTheirPanelsInReportDb()
        {
            string msg = "";
            Assert.True(XmlConvertBll.ReadMcs(Data("board.mcs"), "g1", ref msg), msg);
            var boards = Rows("select * from BoardInfo where ReportGuid='g1' order by RP_Index");
            Assert.Equal(new object[] { "B1", "B2" }, boards.Rows.Cast<DataRow>().Select(r => r["BoardID"]));
            // The boards are ordered by RP_Index, and no column named Index may exist in the
            // table.
            Assert.False(boards.Columns.Contains("Index"));
            // The first board's two PanelOffset rows are found through its BoardGuid.
            Assert.Equal(2, Rows($"select * from PanelOffset where BoardGuid='{boards.Rows[0]["BoardGuid"]}'").Rows.Count);
        }

        [Fact]
        public void ReadMcs_OfAMissingFile_IsFalseWithItsMessage()
        {
            string msg = "";
            Assert.False(XmlConvertBll.ReadMcs(Data("missing.mcs"), "g1", ref msg));
            Assert.Contains("文件不存在", msg);
        }

        // R3/R4
        [Fact]
        public void ReportConfig_SavedIsReadBack_AndExportedConfigIsReadFromItsPath()
        {
            var config = new ReportConfigureXml
            {
                IsStandardNameReadOnly = false,
                Fields = new List<Field> { new Field { Type = "Cabinet", FieldName = "OrderNo", CustomName = "订单号" } },
                ReportTemplates = new List<ReportTemplate> { new ReportTemplate { Guid = "t1", Name = ReportName, IsEnable = true, CreateTime = new DateTime(2024, 1, 2, 3, 4, 5),
                    ReportTemplateReports = new List<ReportTemplateReport> { new ReportTemplateReport { DataSourceName = "柜体", FieldName = "OrderNo", Operator = "=", Value = "DD001" } } } },
            };
            Assert.Equal("", ReportConfigBll.SaveConfig(config));
            var read = ReportConfigBll.RefreshConfig();
            Assert.NotSame(config, read);
            // Compared through Json.NET, so every serialized property, including the nested
            // condition, must come back equal.
            Assert.Equal(JsonConvert.SerializeObject(config), JsonConvert.SerializeObject(read));
            // After RefreshConfig, GetConfig returns that same cached instance.
            Assert.Same(read, ReportConfigBll.GetConfig());

            var exported = Path.Combine(_tempDir, "ReportConfigureXml.xml");
            Assert.Equal("", ReportConfigBll.SaveConfigByPath(config, exported));
            Assert.Equal(JsonConvert.SerializeObject(config), JsonConvert.SerializeObject(ReportConfigBll.GetConfigByPath(exported)));
            // A path with no file gives null, not an empty config.
            Assert.Null(ReportConfigBll.GetConfigByPath(Path.Combine(_tempDir, "none.xml")));
        }

        [Fact]
        public void AddReportTemplate_CopiesTheBlankTemplate_DeleteRemovesIt()
        {
            string msg = "", file = ReportManagerBll.ReportTemplateDir + "//" + "t2.frx";
            Assert.True(ReportManagerBll.AddReportTemplate("t2", ref msg), msg);
            Assert.Equal(File.ReadAllText(ReportManagerBll.CopyTemplatePath), File.ReadAllText(file));
            // Adding the same guid again must fail and fill msg.
            Assert.False(ReportManagerBll.AddReportTemplate("t2", ref msg));
            Assert.NotEmpty(msg);
            Assert.True(ReportManagerBll.DeleteReportTemplate("t2", ref msg));
            Assert.False(File.Exists(file));
            // Deleting a template that no longer exists still reports success.
            Assert.True(ReportManagerBll.DeleteReportTemplate("t2", ref msg));
        }

        // R4/R7
        [Theory]
        [InlineData("xlsx")]
        [InlineData("xls")]
        [InlineData("csv")]
        public void ExportExcel_WritesTheFileItsRuleNames_WithTheImportedRows(string format)
        {
            var guid = Import();
            // The rule "OrderNo+{ReportName}" joins the order number and the report name, so the
            // file for DD001 is named "DD001" + ReportName + "." + format.
            SetTemplate(format, "OrderNo+{ReportName}", null);
            string msg = "", saveDir = Path.Combine(_tempDir, "out");
            Assert.True(ReportManagerBll.ExportExcel(ReportName, guid, "t1", saveDir, ref msg), msg);
            var text = ReadExport(saveDir + "\\" + "DD001" + ReportName + "." + format);
            Assert.Contains("地柜", text);
            Assert.Contains("衣柜", text);
        }

        [Fact]
        public void ExportExcel_GroupedByOrder_WritesOneFilePerOrder()
        {
            var guid = Import();
            // Grouping by OrderNo gives one data set per order, and the rule "OrderNo" names their
            // files DD001.csv and DD002.csv.
            SetTemplate("csv", "OrderNo", "OrderNo");
            string msg = "", saveDir = Path.Combine(_tempDir, "out");
            Assert.True(ReportManagerBll.ExportExcel(ReportName, guid, "t1", saveDir, ref msg), msg);
            var first = File.ReadAllText(saveDir + "\\" + "DD001.csv");
            Assert.Contains("地柜", first);
            Assert.DoesNotContain("衣柜", first);
            Assert.Contains("衣柜", File.ReadAllText(saveDir + "\\" + "DD002.csv"));
        }

        /// <summary>An order whose first cabinet has no OrderNo: a database null in the compared field.</summary>
        private const string NullOrderNo = "<Root><Cabinet Name=\"吊柜\" /><Cabinet Name=\"地柜\" OrderNo=\"DD003\" /></Root>";

        /// <summary>
        /// With order.xml, the orders are DD001 and DD002: "=" DD002 and EndsWith "02" match, and
        /// StartsWith "XX" matches nothing. In the NullOrderNo rows, the first cabinet's OrderNo is
        /// a database null, and a match on DD003 must still be found. An empty rule names the file
        /// ReportName + ".csv".
        /// </summary>
        [Theory]
        [InlineData("=", "DD002", true)]
        [InlineData("Contains", "D00", true)]
        [InlineData("StartsWith", "XX", false)]
        [InlineData("EndsWith", "02", true)]
        [InlineData("Contains", "D00", true, NullOrderNo)]
        [InlineData("StartsWith", "DD", true, NullOrderNo)]
        [InlineData("EndsWith", "03", true, NullOrderNo)]
        public void ExportExcel_WritesOnlyWhenAConditionMatchesARow(string op, string value, bool written, string order = null)
        {
            if (order != null) File.WriteAllText(Path.Combine(_tempDir, "order.xml"), order);
            var guid = Import(order == null ? "order.xml" : Path.Combine(_tempDir, "order.xml"));
            SetTemplate("csv", "", null, new ReportTemplateReport { DataSourceName = "柜体", FieldName = "OrderNo", Operator = op, Value = value });
            string msg = "", saveDir = Path.Combine(_tempDir, "out");
            Assert.True(ReportManagerBll.ExportExcel(ReportName, guid, "t1", saveDir, ref msg), msg);
            // ExportExcel returns true even when no row matches; the only difference is whether
            // the file exists.
            Assert.Equal(written, File.Exists(saveDir + "\\" + ReportName + ".csv"));
        }

        [Fact]
        public void ExportExcel_WithAConditionSavedAsSaveSavesANewReport_StillFilters()
        {
            var guid = Import();
            var model = new ReportManagerModel { ExcelReportModelList = new ObservableCollection<ExcelReportModel> {
                new ExcelReportModel { DataSourceName = "柜体", FieldName = "OrderNo", Operator = "StartsWith", Value = "XX" } } };
            // CloneToSame turns the screen model into a ReportTemplate. If it left
            // ReportTemplateReports null, the template would have no condition, the file would be
            // written, and the final assertion would fail.
            var saved = model.CloneToSame<ReportTemplate>();    // 保存 of a new report
            SetTemplate("csv", "", null, (saved.ReportTemplateReports ?? new List<ReportTemplateReport>()).ToArray());
            string msg = "", saveDir = Path.Combine(_tempDir, "out");
            Assert.True(ReportManagerBll.ExportExcel(ReportName, guid, "t1", saveDir, ref msg), msg);
            Assert.False(File.Exists(saveDir + "\\" + ReportName + ".csv"));
        }

        // R8
        [Fact]
        public void ExportReportImage_PutsPngBytesInTheStream()
        {
            var guid = Import();
            // GroupBySql is an empty string here, while the other SetTemplate calls pass null or a
            // field name.
            SetTemplate("xlsx", "", "");
            string msg = "";
            var stream = new MemoryStream();
            Assert.True(ReportManagerBll.ExportReportImage(ReportName, guid, "t1", stream, ref msg), msg);
            // These four bytes are the start of the standard PNG file signature.
            Assert.Equal(new byte[] { 0x89, (byte)'P', (byte)'N', (byte)'G' }, stream.ToArray().Take(4));
        }

        // SqlTableBll, DataTableBll, LineFileGroupBll
        [Theory]
        [InlineData("其他报表", "/*柜体*/SELECT * FROM Cabinet", "找不到报表")]
        [InlineData(ReportName, "SELECT * FROM Cabinet", "请设置sql的表头")]
        [InlineData(ReportName, "/*SELECT * FROM Cabinet*/", "Sql语句不存在")]
        [InlineData(ReportName, "/*柜体*/SELECT * FROM Cabinet;/*柜体*/SELECT * FROM Panel", "表柜体已存在")]
        public void GetReportDataSets_OfABadReportOrSql_IsNullWithItsMessage(string reportName, string sql, string error)
        {
            ReportConfigBll.reportConfig = new ReportConfigureXml { ReportTemplates = new List<ReportTemplate> { new ReportTemplate { Name = ReportName, Sql = sql } } };
            string msg = "";
            Assert.Null(new SqlTableBll().GetReportDataSets(reportName, "g1", ref msg));
            Assert.Contains(error, msg);
        }

        [Fact]
        public void GetReportDataSets_MakesATablePerCommentedSelect_RenamedColumns_ForTheGuidOnly()
        {
            // Two imports put two orders' worth of rows in the database, and the counts below hold
            // only for the second guid.
            Import();
            var guid = Import();
            var config = ReportConfigBll.GetConfig();
            // A CustomName on Cabinet.OrderNo renames that column in the 柜体 table.
            config.Fields.First(f => f.Type == "Cabinet" && f.FieldName == "OrderNo").CustomName = "订单号";
            config.ReportTemplates = new List<ReportTemplate> { new ReportTemplate { Name = ReportName, GroupBySql = "",
                Sql = "/*柜体*/\r\nSELECT * FROM Cabinet where ReportGuid ={ReportGuid};\r\n/*板件*/\r\nSELECT * FROM Panel where ReportGuid ={ReportGuid};" } };
            string msg = "";
            var ds = new SqlTableBll().GetReportDataSets(ReportName, guid, ref msg).Single();
            // Table names come from the comment headers, in the order the statements appear.
            Assert.Equal(new[] { "柜体", "板件" }, ds.Tables.Cast<DataTable>().Select(t => t.TableName));
            Assert.Equal(2, ds.Tables["柜体"].Rows.Count);
            Assert.Equal(3, ds.Tables["板件"].Rows.Count);
            Assert.True(ds.Tables["柜体"].Columns.Contains("订单号"));
        }

        [Fact]
        public void GetReportDataSets_OfASelectWithADivision_KeepsTheWholeSelect()
        {
            var guid = Import();
            // The '/' in Width/2 must not be taken as the start of a comment. The two rows with
            // the computed Half column show the select was kept whole.
            ReportConfigBll.GetConfig().ReportTemplates = new List<ReportTemplate> { new ReportTemplate { Name = ReportName,
                Sql = "/*柜体*/SELECT Width/2 AS Half FROM Cabinet where ReportGuid ={ReportGuid} order by OrderNo" } };
            string msg = "";
            var table = new SqlTableBll().GetReportDataSets(ReportName, guid, ref msg).Single().Tables["柜体"];
            Assert.Equal(new[] { "300", "600" }, table.Rows.Cast<DataRow>().Select(r => r["Half"].ToString()));
        }

        [Theory]
        [InlineData("OrderNo+{Date(yyyyMMdd)}", "DD001{0:yyyyMMdd}", "")]
        [InlineData("{Date(yyyy-MM-dd)}+OrderNo", "{0:yyyy-MM-dd}DD001", "")]
        [InlineData("OrderNo+{Date", ReportName, "日期转换失败")]
        public void CreateReportFileName_OfARuleWithADate_GivesTheDateAndTheFields(string rule, string expected, string error)
        {
            var guid = Import();
            string msg = "";
            var template = new ReportTemplate { Name = ReportName, FileNameRule = rule };
            // The last argument adds a filter so the DD001 order supplies the fields. The unclosed
            // "{Date" rule falls back to the report name and reports a date error.
            Assert.Equal(string.Format(expected, DateTime.Now), new SqlTableBll().CreateReportFileName(ReportName, guid, template, ref msg, " and OrderNo='DD001'"));
            // Contains("") always passes, so msg is really checked only in the failing row.
            Assert.Contains(error, msg);
        }

        [Fact]
        public void GetReportDataSets_ByProductionLine_SplitsThePanelsPerLine()
        {
            var guid = Import();
            var template = new ReportTemplate { Name = ReportName, GroupBySql = "ProductionLine",
                Sql = "/*柜体*/SELECT * FROM Cabinet where ReportGuid ={ReportGuid};/*板件*/SELECT * FROM Panel where ReportGuid ={ReportGuid} order by ProductionLine" };
            ReportConfigBll.GetConfig().ReportTemplates = new List<ReportTemplate> { template };
            string msg = "";
            var list = new SqlTableBll().GetReportDataSets(ReportName, guid, ref msg);
            // Grouping by ProductionLine gives one data set per line: two L1 panels in the first
            // and one L2 panel in the second. Both data sets keep the two cabinets.
            Assert.Equal(new[] { "L1,L1", "L2" }, list.Select(d => string.Join(",", d.Tables["板件"].Rows.Cast<DataRow>().Select(r => r["ProductionLine"]))));
            Assert.All(list, d => Assert.Equal(2, d.Tables["柜体"].Rows.Count));

            // For a guid with no rows, the given data set comes back as the only element. A null
            // data set gives an empty list.
            Assert.Same(list[0], LineFileGroupBll.getLineReportData("no-such-guid", template, list[0]).Single());
            Assert.Empty(LineFileGroupBll.getLineReportData(guid, template, null));
        }

        // FileNameBll
        [Theory]
        [InlineData("", ReportName, "")]
        [InlineData("OrderNo+{ReportName}", "DD001" + ReportName, "")]
        [InlineData("订单+CabinetNo", "订单C1", "")]
        [InlineData("{Date(yyyyMMdd)}+OrderNo", "TODAYDD001", "")]
        [InlineData("ProductionLine", "L1", "")]
        [InlineData("{Date(%)}", "{Date(%)}", "日期转换失败")]
        [InlineData("{Date}+OrderNo", "{Date}DD001", "日期转换失败")]
        [InlineData("ProductionLine", "L1", "", "产线")]
        public void CreateReportLineGroupFileName_FollowsTheRule(string rule, string expected, string error, string lineName = null)
        {
            // Uses a hand-made DataSet instead of the database. The 柜体 column is named by
            // OrderNo's CustomName, CabinetNo keeps its own name, and the last row renames
            // ProductionLine to "产线". Rule parts are joined by '+'; "订单" is not a field, so it is
            // kept as literal text. A bad {Date...} part is left as written, and msg records the
            // error.
            var template = new ReportTemplate { Name = ReportName, FileNameRule = rule };
            ReportConfigBll.reportConfig = new ReportConfigureXml
            {
                ReportTemplates = new List<ReportTemplate> { template },
                Fields = new List<Field> { new Field { Type = "Cabinet", FieldName = "OrderNo", CustomName = "订单号" }, new Field { Type = "Cabinet", FieldName = "CabinetNo" },
                    new Field { Type = "Panel", FieldName = "ProductionLine", CustomName = lineName } },
            };
            var ds = new DataSet();
            ds.Tables.Add(new DataTable("柜体") { Columns = { "订单号", "CabinetNo" }, Rows = { { "DD001", "C1" } } });
            ds.Tables.Add(new DataTable("板件") { Columns = { lineName ?? "ProductionLine" }, Rows = { { "L1" } } });
            string msg = "";
            // TODAY in an expected name stands for today's date formatted as yyyyMMdd.
            Assert.Equal(expected.Replace("TODAY", DateTime.Now.ToString("yyyyMMdd")), FileNameBll.CreateReportLineGroupFileName(ReportName, "g1", template, ref msg, ds));
            Assert.Contains(error, msg);
        }

        [Fact]
        public void CreateReportLineGroupFileName_OfWhatTheRuleButtonsInsert_GivesOrderNoReportNameAndDate()
        {
            // the Tags of the report manager's 文件名规则 buttons, "\{" unescaped and joined by "+" as BtnCreateFileRule_OnClick does
            var tags = XDocument.Load(Data("ReportManagerControl.xaml")).Descendants().Where(e => (string)e.Attribute("Click") == "BtnCreateFileRule_OnClick")
                .ToDictionary(e => (string)e.Attribute("Content"), e => ((string)e.Attribute("Tag")).Replace("\\{", "{"));
            // Runs the theory above directly, with the three button tags as the rule, and expects
            // DD001, the report name and today's date.
            CreateReportLineGroupFileName_FollowsTheRule(tags["订单号"] + "+" + tags["报表名称"] + "+" + tags["日期"], "DD001" + ReportName + "TODAY", "");
        }
    }
}
