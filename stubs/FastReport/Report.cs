// Stand-in for FastReport's Report class and its environment settings (FastReport is not served by any
// registry). Written from the callers in this repo: it renders nothing. It keeps the loaded .frx template
// (path and text) and the data registered for it; Export writes that data in the export's format.
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Text;
using System.Windows.Forms;
using FastReport.Export;
using FastReport.Preview;

namespace FastReport
{
    /// <summary>
    /// 报表（替身）：加载 .frx 模板，登记数据源，导出所登记的数据。
    /// </summary>
    public class Report : IDisposable
    {
        private readonly List<DataTable> registeredTables = new List<DataTable>();

        /// <summary>Path of the loaded .frx file (null when nothing is loaded).</summary>
        public string FileName { get; private set; }

        /// <summary>Text (XML) of the loaded .frx file (null when nothing is loaded).</summary>
        public string ReportText { get; private set; }

        /// <summary>Preview control Show puts the report's tables in.</summary>
        public PreviewControl Preview { get; set; }

        /// <summary>
        /// Loads a report template. A missing file throws, as a real load does.
        /// Loading starts afresh: earlier registered data is dropped.
        /// </summary>
        public void Load(string fileName)
        {
            if (fileName == null) throw new ArgumentNullException(nameof(fileName));
            string text = File.ReadAllText(fileName);
            Clear();
            FileName = fileName;
            ReportText = text;
        }

        /// <summary>Drops the loaded template and the registered data.</summary>
        public void Clear()
        {
            FileName = null;
            ReportText = null;
            registeredTables.Clear();
        }

        /// <summary>Releases the report: drops the loaded template and the registered data.</summary>
        public void Dispose()
        {
            Clear();
        }

        /// <summary>Registers a data set: its tables replace the data registered before.</summary>
        public void RegisterData(DataSet data)
        {
            registeredTables.Clear();
            if (data == null) return;
            foreach (DataTable table in data.Tables)
            {
                registeredTables.Add(table);
            }
        }

        /// <summary>Prepares the report; true when a template is loaded.</summary>
        public bool Prepare()
        {
            return ReportText != null;
        }

        /// <summary>Opens the designer: nothing is shown; the loaded report is saved back to its file.</summary>
        public bool Design(bool modal)
        {
            if (ReportText == null || string.IsNullOrEmpty(FileName)) return false;
            File.WriteAllText(FileName, ReportText, new UTF8Encoding(false));
            return true;
        }

        /// <summary>
        /// Shows the report: the registered tables as read-only grids, one tab per table named after it,
        /// in Preview when one is set, otherwise in a window of its own. The template is not rendered.
        /// </summary>
        public void Show()
        {
            var tabs = new TabControl { Dock = DockStyle.Fill };
            foreach (DataTable table in registeredTables)
            {
                var page = new TabPage(table.TableName);
                page.Controls.Add(new DataGridView { Dock = DockStyle.Fill, DataSource = table, ReadOnly = true, AllowUserToAddRows = false, AllowUserToDeleteRows = false });
                tabs.TabPages.Add(page);
            }
            if (Preview == null)
            {
                var form = new Form { Text = Path.GetFileNameWithoutExtension(FileName), Width = 1000, Height = 700 };
                form.Controls.Add(tabs);
                form.Show();
                return;
            }
            while (Preview.Controls.Count > 0)
            {
                Preview.Controls[0].Dispose();
            }
            Preview.Controls.Add(tabs);
        }

        /// <summary>Writes the registered data to a file in the export's format (the file is created or overwritten).</summary>
        public void Export(ExportBase export, string fileName)
        {
            if (export == null) throw new ArgumentNullException(nameof(export));
            if (fileName == null) throw new ArgumentNullException(nameof(fileName));
            using (var stream = new FileStream(fileName, FileMode.Create, FileAccess.Write))
            {
                Export(export, stream);
            }
        }

        /// <summary>Writes the registered data to a stream in the export's format; the stream stays open.</summary>
        public void Export(ExportBase export, Stream stream)
        {
            if (export == null) throw new ArgumentNullException(nameof(export));
            if (stream == null) throw new ArgumentNullException(nameof(stream));
            export.Write(registeredTables, stream);
            stream.Flush();
        }
    }

    /// <summary>
    /// 报表运行环境设置（替身）。
    /// </summary>
    public class EnvironmentSettings
    {
        public ReportSettings ReportSettings { get; } = new ReportSettings();
    }

    /// <summary>
    /// 报表设置（替身）：只保存所设的值。
    /// </summary>
    public class ReportSettings
    {
        /// <summary>
        /// Read nowhere here; in FastReport it decides whether a progress window appears while a
        /// report is prepared.
        /// </summary>
        public bool ShowProgress { get; set; } = true;
    }
}

// Namespaces that callers import without using a member from them. A namespace exists in an assembly
// only through its types, so each holds one internal placeholder type.
namespace FastReport.Data
{
    internal static class NamespacePlaceholder
    {
    }
}

namespace FastReport.Design
{
    internal static class NamespacePlaceholder
    {
    }
}

namespace FastReport.Design.StandardDesigner
{
    internal static class NamespacePlaceholder
    {
    }
}
