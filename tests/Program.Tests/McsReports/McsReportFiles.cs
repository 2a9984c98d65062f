using System;
using System.IO;
using System.Linq;
using TELNERIX.MCS.UI.ViewModels.ViewModel.ReportControlModel;

namespace Program.Tests.McsReports
{
    /// <summary>
    /// The report files of the MCS program at the paths ReportFilePath gives (on Linux their backslashes are part of the
    /// file names in the output folder), and the shipped ones as the build copies them (DefaultConfig/ReportConfig/…).
    /// </summary>
    internal static class McsReportFiles
    {
        /// <summary>Id of the report in the shipped ReportConfig.xml (its template is ReportTemplate\Id.frx).</summary>
        public const string ReportId = "9acf6197e8964876a8a8767f1acc28ac";

        private static readonly string Shipped = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "DefaultConfig", "ReportConfig");
        public static readonly string ShippedConfig = Path.Combine(Shipped, "ReportConfig.xml");
        public static readonly string ShippedNewTemplate = Path.Combine(Shipped, "NewTemplate.frx");
        private static readonly string ShippedTemplate = Path.Combine(Shipped, "ReportTemplate", ReportId + ".frx");

        /// <summary>The shipped files' content, read before any test removes files (on Windows the paths are the same).</summary>
        private static readonly byte[] ShippedConfigBytes;
        private static readonly byte[] ShippedNewTemplateBytes;
        private static readonly byte[] ShippedTemplateBytes;

        /// <summary>
        /// The bytes are read once, before any test runs Clear. On Windows the program paths are
        /// the shipped paths, so Clear deletes the shipped files too, and these copies are what
        /// gets reinstalled.
        /// </summary>
        static McsReportFiles()
        {
            ShippedConfigBytes = File.ReadAllBytes(ShippedConfig);
            ShippedNewTemplateBytes = File.ReadAllBytes(ShippedNewTemplate);
            ShippedTemplateBytes = File.ReadAllBytes(ShippedTemplate);
        }

        /// <summary>Path of a report's template, as ReportBusiness and ReportSettingControl build it.</summary>
        public static string TemplatePath(string reportId) => ReportFilePath.DefaultReportTemplateDir + "\\" + reportId + ".frx";

        /// <summary>Removes the config, the new-template file and the templates (a fresh install).</summary>
        public static void Clear()
        {
            // Each path may be a folder as well as a file. A test creates a folder at the config
            // path, so both cases are removed.
            foreach (var path in new[] { ReportFilePath.DefaultReportConfigPath, ReportFilePath.DefaultNewTemplatePath, TemplatePath(ReportId) })
            {
                if (Directory.Exists(path)) Directory.Delete(path, true);
                if (File.Exists(path)) File.Delete(path);
            }
            // On Linux the backslash is part of the file name, so templates are loose files whose
            // names start with the template dir and "\". Deleting the folder below would not
            // remove them.
            foreach (var file in Directory.GetFiles(AppDomain.CurrentDomain.BaseDirectory).Where(f => f.StartsWith(ReportFilePath.DefaultReportTemplateDir + "\\") && f.EndsWith(".frx")))
            {
                File.Delete(file);
            }
            if (Directory.Exists(ReportFilePath.DefaultReportTemplateDir)) Directory.Delete(ReportFilePath.DefaultReportTemplateDir, true);
            if (Directory.Exists(ReportFilePath.DefaultReportConfigDir)) Directory.Delete(ReportFilePath.DefaultReportConfigDir, true);
        }

        /// <summary>Puts the shipped ReportConfig.xml where the program reads it.</summary>
        public static void InstallShippedConfig()
        {
            // WriteAllBytes does not create folders, so the folder is made first.
            Directory.CreateDirectory(ReportFilePath.DefaultReportConfigDir);
            File.WriteAllBytes(ReportFilePath.DefaultReportConfigPath, ShippedConfigBytes);
        }

        /// <summary>The shipped install: config, new-template file and the shipped report's template.</summary>
        public static void InstallShipped()
        {
            InstallShippedConfig();
            File.WriteAllBytes(ReportFilePath.DefaultNewTemplatePath, ShippedNewTemplateBytes);
            // Same for the template folder.
            Directory.CreateDirectory(ReportFilePath.DefaultReportTemplateDir);
            File.WriteAllBytes(TemplatePath(ReportId), ShippedTemplateBytes);
        }
    }
}
