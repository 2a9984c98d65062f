// Stand-in for FastReport's Report class and its environment settings (FastReport is not served by any
// registry). Written from the callers in this repo: it renders nothing. It keeps the loaded .frx template
// (path and text) and the data registered for it; Export writes that data in the export's format.
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Text;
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

        /// <summary>The tables registered with RegisterData, in order.</summary>
        public IReadOnlyList<DataTable> RegisteredTables => registeredTables;

        /// <summary>True after Prepare succeeded, until the next Load/Clear/RegisterData.</summary>
        public bool IsPrepared { get; private set; }

        /// <summary>Preview control the report shows in (shows nothing here).</summary>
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

        /// <summary>Loads a report template from a stream (its text is kept, no file name).</summary>
        public void Load(Stream stream)
        {
            if (stream == null) throw new ArgumentNullException(nameof(stream));
            string text;
            using (var reader = new StreamReader(stream, Encoding.UTF8, true, 1024, true))
            {
                text = reader.ReadToEnd();
            }
            Clear();
            ReportText = text;
        }

        /// <summary>Drops the loaded template and the registered data.</summary>
        public void Clear()
        {
            FileName = null;
            ReportText = null;
            registeredTables.Clear();
            IsPrepared = false;
        }

        /// <summary>Registers a data set: its tables replace the data registered before.</summary>
        public void RegisterData(DataSet data)
        {
            registeredTables.Clear();
            IsPrepared = false;
            if (data == null) return;
            foreach (DataTable table in data.Tables)
            {
                registeredTables.Add(table);
            }
        }

        /// <summary>Registers a data set under a name (the name is not used).</summary>
        public void RegisterData(DataSet data, string name)
        {
            RegisterData(data);
        }

        /// <summary>Registers one table under a name; a table of the same name is replaced.</summary>
        public void RegisterData(DataTable data, string name)
        {
            if (data == null) return;
            IsPrepared = false;
            if (!string.IsNullOrEmpty(name) && data.TableName != name)
            {
                data = data.Copy();
                data.TableName = name;
            }
            int index = registeredTables.FindIndex(t => t.TableName == data.TableName);
            if (index >= 0) registeredTables[index] = data;
            else registeredTables.Add(data);
        }

        /// <summary>Prepares the report; true when a template is loaded.</summary>
        public bool Prepare()
        {
            IsPrepared = ReportText != null;
            return IsPrepared;
        }

        /// <summary>Prepares the report (the append flag is not used).</summary>
        public bool Prepare(bool append)
        {
            return Prepare();
        }

        /// <summary>Opens the designer: nothing is shown; the loaded report is saved back to its file.</summary>
        public bool Design(bool modal)
        {
            if (ReportText == null || string.IsNullOrEmpty(FileName)) return false;
            Save(FileName);
            return true;
        }

        /// <summary>Opens the designer (modal).</summary>
        public bool Design()
        {
            return Design(true);
        }

        /// <summary>Saves the loaded report text to a file.</summary>
        public void Save(string fileName)
        {
            File.WriteAllText(fileName, ReportText ?? string.Empty, new UTF8Encoding(false));
        }

        /// <summary>Shows the report: nothing is shown.</summary>
        public void Show()
        {
        }

        /// <summary>Shows the report: nothing is shown.</summary>
        public void Show(bool modal)
        {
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

        public void Dispose()
        {
            Clear();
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
