/*
 * Runs the report business layer under its screens, using the shipped report configuration and
 * template over two orders imported from a report sample file. xUnit builds a new instance per
 * test. The constructor wipes and reinstalls the report files, clears the database, imports both
 * orders and loads the one enabled report model; Dispose removes the report files and the temp
 * folder. Tests cover building the prepared SQL from parameters, querying data sets named by SQL
 * comments, exporting SpreadsheetML .xls files per order, exporting .xlsx read back with NPOI, and
 * deleting and recreating the template. The second order number contains an apostrophe, so each
 * path that puts it into SQL must double it.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using NPOI.XSSF.UserModel;
using Program.Tests.Mcs;
using TELNERIX.MCS.UI.BLL;
using TELNERIX.MCS.UI.Common;
using TELNERIX.MCS.UI.ViewModels.ViewModel.ReportControlModel;
using Xunit;

namespace Program.Tests.McsReports
{
    /// <summary>
    /// MCS reports below their screens (M6 ReportControl/PreviewReport, M7 ReportSettingControl, M8 BatchExport and
    /// ProcessExportReportWindow): the shipped report "订单列表" over two imported orders, called as those callers call it.
    /// </summary>
    [Collection("McsDb")]
    public class ReportBusinessTests : IDisposable
    {
        private const string Order1 = "MCS-R001";
        /// <summary>
        /// The apostrophe here tests quote doubling wherever the value is put into SQL.
        /// </summary>
        private const string Order2 = "MCS-R'02";

        /// <summary>Both orders as the shipped SQL orders them (by OrderNo: "'" sorts before "0").</summary>
        private static readonly string[] Both = { Order2, Order1 };
        /// <summary>
        /// Each test instance gets its own temp folder.
        /// </summary>
        private readonly string _tempDir = Path.Combine(Path.GetTempPath(), "mcsreports_" + Guid.NewGuid().ToString("N"));
        private readonly ReportModel _model;

        public ReportBusinessTests()
        {
            McsReportFiles.Clear();
            McsReportFiles.InstallShipped();
            SQLiteHelper.ExecuteSqlTran(SQLCommandText.DelAllData());
            Assert.True(McsImport.Import(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "McsReports", "Data", "MCS-R.xml")));
            // Single fails if the shipped configuration has no enabled report or more than one.
            _model = ReportConfigBusiness.GetReportModelConfig(ReportFilePath.DefaultReportConfigPath).Single(r => r.IsEnabled);
            Directory.CreateDirectory(_tempDir);
        }

        public void Dispose()
        {
            McsReportFiles.Clear();
            if (Directory.Exists(_tempDir)) Directory.Delete(_tempDir, true);
        }

        /// <summary>
        /// The first parameter is the one whose code fills the {OrderNo} placeholder; tests change
        /// it on this instance's model only.
        /// </summary>
        private ParamterModel Param => _model.ParamterModelList.First();

        private static Dictionary<string, string> Values(string orderNo) => new Dictionary<string, string> { ["OrderNo"] = orderNo };

        /// <summary>
        /// Reads OrderNo from the table that the SQL comment names 订单.
        /// </summary>
        private static string[] OrderNos(DataSet ds) => ds.Tables["订单"].Rows.Cast<DataRow>().Select(r => r["OrderNo"].ToString()).ToArray();

        /// <summary>The order numbers in a file ReportExport wrote (.xls: SpreadsheetML, the 订单 worksheet's OrderNo column).</summary>
        private static string[] ExportedOrderNos(string file)
        {
            XNamespace ss = "urn:schemas-microsoft-com:office:spreadsheet";
            // The workbook is SpreadsheetML XML, so the 订单 worksheet's rows are read as lists of
            // cell texts.
            var rows = XDocument.Load(file).Root.Elements(ss + "Worksheet").Single(w => (string)w.Attribute(ss + "Name") == "订单")
                .Descendants(ss + "Row").Select(r => r.Elements(ss + "Cell").Select(c => c.Value).ToList()).ToList();
            // The first row is the header; its OrderNo position picks the column, and a missing
            // header would make the index -1 and throw.
            return rows.Skip(1).Select(r => r[rows[0].IndexOf("OrderNo")]).ToArray();
        }

        private FastReport.Report LoadedReport()
        {
            string msg = "";
            var report = new FastReport.Report();
            // msg becomes the assertion message when loading fails.
            Assert.True(ReportBusiness.LoadReportTemplate(report, _model.Id, false, ref msg), msg);
            // The loaded report text must be the template file's content unchanged.
            Assert.Equal(File.ReadAllText(McsReportFiles.TemplatePath(_model.Id)), report.ReportText);
            return report;
        }

        // M7: SQL检查 (CheckSqlControl shows GetPrepareSql)
        [Fact]
        public void GetPrepareSql_PutsTheEnabledParametersDesignValueIntoTheSql()
        {
            string msg = "";
            // An enabled parameter with a design value replaces {OrderNo} with its ParamSql, quote
            // doubled: " And o.OrderNo='MCS-R''02'".
            Param.DesignValue = Order2;
            Assert.Equal(_model.SQL.Replace("{OrderNo}", " And o.OrderNo='MCS-R''02'"), ReportBusiness.GetPrepareSql(_model, ref msg));
            // An empty design value removes the placeholder, leaving the query unfiltered.
            Param.DesignValue = "";
            Assert.Equal(_model.SQL.Replace("{OrderNo}", ""), ReportBusiness.GetPrepareSql(_model, ref msg));
            Param.DesignValue = Order1;
            // A disabled parameter removes the placeholder even though it has a value.
            Param.ParamState = ParamStateEnum.Disable.ToString();
            Assert.Equal(_model.SQL.Replace("{OrderNo}", ""), ReportBusiness.GetPrepareSql(_model, ref msg));
            Assert.Equal("", msg);

            // A null model yields an empty string and a message asking for a report.
            Assert.Equal("", ReportBusiness.GetPrepareSql(null, ref msg));
            Assert.Contains("请选择报表", msg);
        }

        // M6/M8: PreviewReport and BatchQueryControl query with the values read from their editors
        [Fact]
        public void GetDataSource_NamesTheTableByItsComment_AndFiltersByTheParameterValue()
        {
            string msg = "";
            var ds = ReportBusiness.GetDataSource(_model, Values(Order1), ref msg);
            // The table name comes from the comment in front of the statement.
            Assert.Equal("订单", ds.Tables.Cast<DataTable>().Single().TableName);
            Assert.Equal(new[] { Order1 }, OrderNos(ds));
            Assert.Equal(new[] { Order2 }, OrderNos(ReportBusiness.GetDataSource(_model, Values(Order2), ref msg)));
            // An empty value drops the filter, so both orders return in the SQL's order.
            Assert.Equal(Both, OrderNos(ReportBusiness.GetDataSource(_model, Values(""), ref msg)));
            Assert.Equal("", msg);

            // a multi-line parameter: one value per line or comma, for "in ('{OrderNo}')"
            Param.ParamType = ParamTypeEnum.MutiText.ToString();
            // For a multi-line parameter the value is split into the IN list.
            Param.ParamSql = " And o.OrderNo in ('{OrderNo}')";
            Assert.Equal(Both, OrderNos(ReportBusiness.GetDataSource(_model, Values(Order1 + "\r\n" + Order2), ref msg)));
            // A full-width comma also separates values; MCS-X matches nothing, so only the second
            // order returns.
            Assert.Equal(new[] { Order2 }, OrderNos(ReportBusiness.GetDataSource(_model, Values("MCS-X，" + Order2), ref msg)));

            // one table per commented statement
            _model.SQL = "/*订单*/Select * from OrderInfo o where 1=1 {OrderNo};\r\n/*柜体*/Select * from Cabinet order by OrderNo;";
            // Each commented statement gives its own table; the Cabinet query has no placeholder,
            // so both cabinets return while the order filter keeps one row.
            ds = ReportBusiness.GetDataSource(_model, Values(Order1), ref msg);
            Assert.Equal(new[] { "订单", "柜体" }, ds.Tables.Cast<DataTable>().Select(t => t.TableName));
            Assert.Equal((1, 2), (ds.Tables["订单"].Rows.Count, ds.Tables["柜体"].Rows.Count));
            Assert.Equal("", msg);
        }

        [Theory]
        [InlineData("Select * from OrderInfo;", "请设置SQL的表名")]
        [InlineData("/*订单*/Select * from OrderInfo;/*订单*/Select * from Cabinet;", "表【订单】已存在")]
        [InlineData("/*订单*/Select * from NoSuchTable;", "表【订单】SQL执行失败")]
        [InlineData("  ", "SQL为空")]
        public void GetDataSource_OfABadSql_IsNullWithItsMessage(string sql, string error)
        {
            string msg = "";
            _model.SQL = sql;
            // For each bad SQL the data set is null and msg says why: no table name comment, a
            // repeated name, a failing statement, or blank SQL.
            Assert.Null(ReportBusiness.GetDataSource(_model, Values(""), ref msg));
            Assert.Contains(error, msg);
        }

        // M1 batch export: ProcessExportReportWindow loads the template, replaces {OrderNo} and exports to SAVEDIR/名称_订单号.xls
        [Fact]
        public void ReportExport_WithTheOrderNoReplacement_WritesTheFileOfThatOrdersRows()
        {
            var report = LoadedReport();
            foreach (var orderNo in new[] { Order1, Order2 })
            {
                // The file name is folder/reportname_orderno.xls, as the batch export builds it.
                string msg = "", file = string.Format("{0}/{1}_{2}.xls", _tempDir, _model.Name, orderNo);
                // The caller doubles quotes itself before the order number goes into the SQL.
                string sql = _model.SQL.Replace("{OrderNo}", " And o.OrderNo='" + orderNo.Replace("'", "''") + "'");
                Assert.True(ReportBusiness.ReportExport(report, _model, file, sql, ref msg), msg);
                Assert.Equal(new[] { orderNo }, ExportedOrderNos(file));
            }

            // one file: {OrderNo} removed; the other enabled parameters take their default values
            string oneMsg = "", oneFile = _tempDir + "/one/" + _model.Name + ".xls";
            // With the placeholder removed, the file holds both orders.
            Assert.True(ReportBusiness.ReportExport(report, _model, oneFile, _model.SQL.Replace("{OrderNo}", ""), ref oneMsg), oneMsg);
            Assert.Equal(Both, ExportedOrderNos(oneFile));
            _model.SQL = _model.SQL.Replace("{OrderNo}", "{OrderNo}{Customer}");
            // ReportExport applies the default value of an enabled parameter that the caller did
            // not replace; only the second order has this customer.
            _model.ParamterModelList.Add(new ParamterModel { ParamCode = "Customer", ParamType = "SingleText", ParamSql = " And o.Customer='{Customer}'", DefaultValue = "O'Brien" });
            Assert.True(ReportBusiness.ReportExport(report, _model, oneFile, _model.SQL.Replace("{OrderNo}", ""), ref oneMsg), oneMsg);
            Assert.Equal(new[] { Order2 }, ExportedOrderNos(oneFile));

            // no rows: nothing written, said in msg; the export folder is made all the same (BatchExport opens it)
            string noneMsg = "", noneFile = _tempDir + "/none/none.xls";
            // No rows still returns true: no file is written, but the folder is created and msg
            // reports no data.
            Assert.True(ReportBusiness.ReportExport(report, _model, noneFile, _model.SQL.Replace("{OrderNo}", " And o.OrderNo='X'"), ref noneMsg));
            Assert.False(File.Exists(noneFile));
            Assert.True(Directory.Exists(_tempDir + "/none"));
            Assert.Contains("没有数据", noneMsg);
        }

        // M6 导出 / M8 批量导出: GetDataSource then ExportExcel2007 into the chosen folder
        [Fact]
        public void ExportExcel2007_WritesReportNameXlsx_WithTheQueriedRows()
        {
            var report = LoadedReport();
            string msg = "", saveDir = Path.Combine(_tempDir, "批量导出");
            var ds = ReportBusiness.GetDataSource(_model, Values(Order2), ref msg);
            // The workbook is saved in saveDir under the report's name.
            Assert.True(ReportBusiness.ExportExcel2007(report, _model.Id, _model.Name, saveDir, ref msg, ds), msg);
            using (var stream = File.OpenRead(Path.Combine(saveDir, _model.Name + ".xlsx")))
            {
                var sheet = new XSSFWorkbook(stream).GetSheet("订单");
                // LastRowNum is zero-based, so 1 means a header row plus one data row.
                Assert.Equal(1, sheet.LastRowNum);
                Assert.Equal("OrderNo", sheet.GetRow(0).GetCell(0).StringCellValue);
                Assert.Equal(Order2, sheet.GetRow(1).GetCell(0).StringCellValue);
            }
        }

        // M7 删除模板 / 设计; a missing template
        [Fact]
        public void DeleteReportTemplate_RemovesIt_ThenItIsReportedMissing_AndDesignStartsItFromTheNewTemplate()
        {
            var report = LoadedReport();
            string msg = "", template = McsReportFiles.TemplatePath(_model.Id);
            Assert.True(ReportBusiness.DeleteReportTemplate(_model.Id, ref msg), msg);
            Assert.False(File.Exists(template));
            // Deleting a template that is already gone still succeeds with no message.
            Assert.True(ReportBusiness.DeleteReportTemplate(_model.Id, ref msg), msg);
            Assert.Equal("", msg);

            // Loading, exporting and Excel export each fail with a missing-template message once
            // the file is gone.
            Assert.False(ReportBusiness.LoadReportTemplate(new FastReport.Report(), _model.Id, false, ref msg));
            Assert.Contains("报表模板不存在", msg);
            msg = "";
            Assert.False(ReportBusiness.ReportExport(report, _model, _tempDir + "/a.xls", _model.SQL.Replace("{OrderNo}", ""), ref msg));
            Assert.Contains("模板不存在", msg);
            msg = "";
            Assert.False(ReportBusiness.ExportExcel2007(report, _model.Id, _model.Name, _tempDir, ref msg, ReportBusiness.GetDataSource(_model, Values(""), ref msg)));
            Assert.Contains("模板不存在", msg);

            msg = "";
            // Designing a report without a template starts it from a copy of the new-template
            // file.
            Assert.True(ReportBusiness.ReportDesign(_model, ref msg), msg);
            Assert.Equal("", msg);
            Assert.Equal(File.ReadAllText(ReportFilePath.DefaultNewTemplatePath), File.ReadAllText(template));
        }
    }
}
