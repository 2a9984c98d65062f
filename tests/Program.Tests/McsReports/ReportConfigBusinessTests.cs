/*
 * Checks that ReportConfigBusiness reads the shipped MCS report configuration both as a standard
 * config and as the screen's ReportModel list, and writes either form back with the same XML apart
 * from namespace declarations. It also checks that CreateReportConfigForReportManger, run on a
 * folder without the files, makes the template directory, an empty config and a new template, and
 * leaves an existing config untouched. xUnit builds a new instance for each test, so
 * McsReportFiles.Clear runs before and after every test. The "McsDb" collection stops these tests
 * from running in parallel with others in that collection.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using TELNERIX.MCS.UI.BLL;
using TELNERIX.MCS.UI.ViewModels.ViewModel.ReportControlModel;
using Xunit;

namespace Program.Tests.McsReports
{
    /// <summary>
    /// MCS report configuration (M6, M7, M8) at the paths ReportFilePath gives: the shipped ReportConfig.xml read in both
    /// forms and written back, and the first-run creation of what the report screens need.
    /// </summary>
    [Collection("McsDb")]
    public class ReportConfigBusinessTests : IDisposable
    {
        public ReportConfigBusinessTests()
        {
            McsReportFiles.Clear();
        }

        public void Dispose()
        {
            McsReportFiles.Clear();
        }

        /// <summary>The XML without its namespace declarations (their order differs between .NET and Mono); read as text, as XDocument.Load takes a URI.</summary>
        private static string Normalized(string path)
        {
            var doc = XDocument.Parse(File.ReadAllText(path));
            // Declarations are removed from every element, not only the root, so the shipped file
            // and the file written back compare as the same text.
            doc.Descendants().Attributes().Where(a => a.IsNamespaceDeclaration).Remove();
            return doc.Root.ToString();
        }

        [Fact]
        public void ShippedConfig_ReadInBothForms_IsSavedBackUnchanged()
        {
            McsReportFiles.InstallShippedConfig();
            // Taken before any save, so each later comparison is against the shipped text and not
            // against an earlier save.
            string expected = Normalized(McsReportFiles.ShippedConfig);

            var standard = ReportConfigBusiness.GetStandardConfig(ReportFilePath.DefaultReportConfigPath);
            var config = Assert.Single(standard.Configs);
            Assert.True(config.IsEnabled);
            Assert.Equal(McsReportFiles.ReportId, config.Id);
            Assert.Equal("OneFile", config.ExportWay);
            // The SQL begins with a comment line ended by CRLF, so this checks that the line
            // ending survives the read.
            Assert.StartsWith("/*订单*/\r\nSelect ", config.Sql);
            Assert.Equal("OrderNo", Assert.Single(config.Params).ParamCode);
            string msg = "";
            // msg is passed by ref and, on failure, carries the reason, which becomes the
            // assertion message.
            Assert.True(ReportConfigBusiness.SaveStandardConfig(standard, ref msg), msg);
            Assert.Equal(expected, Normalized(ReportFilePath.DefaultReportConfigPath));

            List<ReportModel> models = ReportConfigBusiness.GetReportModelConfig(ReportFilePath.DefaultReportConfigPath);
            var model = Assert.Single(models);
            Assert.True(model.IsEnabled);
            // Compared as one tuple, so a failure shows all four values together.
            Assert.Equal(("订单列表", "Order", "OneFile", config.Sql), (model.Name, model.Type, model.ExportWay, model.SQL));
            var param = Assert.Single(model.ParamterModelList);
            Assert.Equal(("a01281ed6c014cb694d95c047fff0a1e", "订单号", "OrderNo", "SingleText", "N", " And o.OrderNo='{OrderNo}'", "None", "Enable", "N", 1),
                (param.Id, param.ParamName, param.ParamCode, param.ParamType, param.ParamRequired, param.ParamSql, param.ParamSourceType, param.ParamState, param.ParamIsOneKeyExport, param.ParamOrder));
            Assert.True(ReportConfigBusiness.SaveReportModelConfig(models, ref msg), msg);
            Assert.Equal(expected, Normalized(ReportFilePath.DefaultReportConfigPath));
            // msg has been reused for two saves and is still empty, so a successful save leaves it
            // empty.
            Assert.Equal("", msg);

            // an edit made on the screen is what is read back
            models[0].IsEnabled = false;
            models[0].ParamterModelList[0].DefaultValue = "DD001";
            Assert.True(ReportConfigBusiness.SaveReportModelConfig(models, ref msg), msg);
            // Read again from the file rather than from the edited list, so the values must have
            // been written.
            var reread = ReportConfigBusiness.GetReportModelConfig(ReportFilePath.DefaultReportConfigPath).Single();
            Assert.Equal((false, "DD001"), (reread.IsEnabled, reread.ParamterModelList[0].DefaultValue));
        }

        [Fact]
        public void CreateReportConfigForReportManger_OnAFolderWithoutTheFiles_MakesThem_AndKeepsWhatIsThere()
        {
            string msg = "";
            // The constructor has cleared the folder, so this is the first-run case.
            Assert.True(ReportConfigBusiness.CreateReportConfigForReportManger(ref msg), msg);
            Assert.Equal("", msg);
            Assert.True(Directory.Exists(ReportFilePath.DefaultReportTemplateDir));
            Assert.Empty(ReportConfigBusiness.GetReportModelConfig(ReportFilePath.DefaultReportConfigPath));
            Assert.Empty(ReportConfigBusiness.GetStandardConfig(ReportFilePath.DefaultReportConfigPath).Configs);
            var report = new FastReport.Report();
            // Both texts are parsed and printed again, so only differences in content, not in
            // whitespace, fail the comparison.
            report.Load(ReportFilePath.DefaultNewTemplatePath);
            Assert.Equal(XDocument.Parse(File.ReadAllText(McsReportFiles.ShippedNewTemplate)).ToString(), XDocument.Parse(report.ReportText).ToString());

            McsReportFiles.InstallShippedConfig();
            // A second call with a config already present must keep that file's text exactly as
            // installed.
            Assert.True(ReportConfigBusiness.CreateReportConfigForReportManger(ref msg), msg);
            Assert.Equal(File.ReadAllText(McsReportFiles.ShippedConfig), File.ReadAllText(ReportFilePath.DefaultReportConfigPath));

            // a missing config is read as no reports; one that cannot be made is said in msg
            McsReportFiles.Clear();
            Assert.Empty(ReportConfigBusiness.GetReportModelConfig(ReportFilePath.DefaultReportConfigPath));
            // A directory at the config file's path makes the file impossible to create, so the
            // call must return false and explain why in msg.
            Directory.CreateDirectory(ReportFilePath.DefaultReportConfigPath);
            Assert.False(ReportConfigBusiness.CreateReportConfigForReportManger(ref msg));
            Assert.Contains("创建报表配置文件失败", msg);
        }
    }
}
