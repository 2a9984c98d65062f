// Stand-in for FastReport's exports (FastReport is not served by any registry). Written from the callers
// in this repo: nothing is rendered from the template; each export writes the data registered with the
// report (its tables, one after another) in its own format, so a report's result can be checked from its input.
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml;

namespace FastReport.Export
{
    /// <summary>
    /// 导出基类（替身）。
    /// </summary>
    public abstract class ExportBase
    {
        /// <summary>Writes the report's tables to the stream; the stream stays open.</summary>
        protected internal abstract void Write(IReadOnlyList<DataTable> tables, Stream stream);

        /// <summary>A cell value as text: empty for null/DBNull, invariant culture otherwise.</summary>
        protected static string FormatValue(object value)
        {
            if (value == null || value == DBNull.Value) return string.Empty;
            if (value is DateTime date) return date.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
            return Convert.ToString(value, CultureInfo.InvariantCulture);
        }

        /// <summary>Whether a cell value is a number (written as a number cell).</summary>
        protected static bool IsNumber(object value)
        {
            switch (value)
            {
                case byte _: case sbyte _: case short _: case ushort _: case int _: case uint _:
                case long _: case ulong _: case float _: case double _: case decimal _:
                    return true;
                default:
                    return false;
            }
        }
    }
}

namespace FastReport.Export.Csv
{
    /// <summary>
    /// CSV 导出（替身）：每个表先写列名行，再每行一行数据，各表依次写出。
    /// </summary>
    public class CSVExport : ExportBase
    {
        public string Separator { get; set; } = ";";
        /// <summary>
        /// Ignored by this stub; in FastReport, DataOnly limits the CSV to data band rows, leaving
        /// titles and headers out.
        /// </summary>
        public bool DataOnly { get; set; }
        public Encoding Encoding { get; set; } = Encoding.UTF8;

        protected internal override void Write(IReadOnlyList<DataTable> tables, Stream stream)
        {
            string separator = Separator ?? string.Empty;
            using (var writer = new StreamWriter(stream, Encoding ?? Encoding.UTF8, 4096, true))
            {
                writer.NewLine = "\r\n";
                foreach (DataTable table in tables)
                {
                    var fields = new List<string>();
                    foreach (DataColumn column in table.Columns)
                    {
                        fields.Add(Quote(column.ColumnName, separator));
                    }
                    writer.WriteLine(string.Join(separator, fields));
                    foreach (DataRow row in table.Rows)
                    {
                        if (row.RowState == DataRowState.Deleted) continue;
                        fields.Clear();
                        foreach (DataColumn column in table.Columns)
                        {
                            fields.Add(Quote(FormatValue(row[column]), separator));
                        }
                        writer.WriteLine(string.Join(separator, fields));
                    }
                }
            }
        }

        private static string Quote(string field, string separator)
        {
            bool needs = field.IndexOf('"') >= 0 || field.IndexOf('\r') >= 0 || field.IndexOf('\n') >= 0
                || (separator.Length > 0 && field.Contains(separator));
            return needs ? "\"" + field.Replace("\"", "\"\"") + "\"" : field;
        }
    }
}

namespace FastReport.Export.Xml
{
    /// <summary>
    /// XML 导出（替身）：Excel 2003 XML（SpreadsheetML），每个表一个工作表，首行列名，其后每行数据；数值为 Number，其余为 String。
    /// </summary>
    public class XMLExport : ExportBase
    {
        private const string Ss = "urn:schemas-microsoft-com:office:spreadsheet";

        public bool DataOnly { get; set; }
        /// <summary>
        /// Ignored here along with DataOnly; in FastReport, Wysiwyg keeps the previewed layout and
        /// PageBreaks carries the report's page breaks into the output.
        /// </summary>
        public bool Wysiwyg { get; set; }
        public bool PageBreaks { get; set; }

        protected internal override void Write(IReadOnlyList<DataTable> tables, Stream stream)
        {
            var names = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
            var settings = new XmlWriterSettings { Encoding = new UTF8Encoding(false), Indent = true, CloseOutput = false };
            using (XmlWriter writer = XmlWriter.Create(stream, settings))
            {
                writer.WriteStartDocument();
                writer.WriteProcessingInstruction("mso-application", "progid=\"Excel.Sheet\"");
                writer.WriteStartElement("Workbook", Ss);
                writer.WriteAttributeString("xmlns", "ss", null, Ss);
                foreach (DataTable table in tables)
                {
                    writer.WriteStartElement("Worksheet");
                    writer.WriteAttributeString("ss", "Name", Ss, OoXML.Excel2007Export.UniqueSheetName(table.TableName, names));
                    writer.WriteStartElement("Table");
                    WriteRow(writer, table.Columns.Cast<DataColumn>().Select(c => (object)c.ColumnName));
                    foreach (DataRow row in table.Rows)
                    {
                        if (row.RowState != DataRowState.Deleted) WriteRow(writer, row.ItemArray);
                    }
                    writer.WriteEndElement();
                    writer.WriteEndElement();
                }
                writer.WriteEndElement();
            }
        }

        private static void WriteRow(XmlWriter writer, IEnumerable<object> values)
        {
            writer.WriteStartElement("Row");
            foreach (object value in values)
            {
                writer.WriteStartElement("Cell");
                writer.WriteStartElement("Data");
                writer.WriteAttributeString("ss", "Type", Ss, IsNumber(value) ? "Number" : "String");
                writer.WriteString(FormatValue(value));
                writer.WriteEndElement();
                writer.WriteEndElement();
            }
            writer.WriteEndElement();
        }
    }
}

namespace FastReport.Export.OoXML
{
    using NPOI.SS.UserModel;
    using NPOI.SS.Util;
    using NPOI.XSSF.UserModel;

    /// <summary>
    /// Excel 2007 (xlsx) 导出（替身，NPOI）：每个表一个工作表，首行列名，其后每行数据。
    /// </summary>
    public class Excel2007Export : ExportBase
    {
        public bool DataOnly { get; set; }
        /// <summary>
        /// Likewise ignored by this stub, though FastReport's Excel 2007 export honours all three.
        /// </summary>
        public bool Wysiwyg { get; set; }
        public bool PageBreaks { get; set; }

        protected internal override void Write(IReadOnlyList<DataTable> tables, Stream stream)
        {
            var workbook = new XSSFWorkbook();
            var names = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
            foreach (DataTable table in tables)
            {
                ISheet sheet = workbook.CreateSheet(UniqueSheetName(table.TableName, names));
                IRow header = sheet.CreateRow(0);
                for (int c = 0; c < table.Columns.Count; c++)
                {
                    header.CreateCell(c).SetCellValue(table.Columns[c].ColumnName);
                }
                int r = 1;
                foreach (DataRow row in table.Rows)
                {
                    if (row.RowState == DataRowState.Deleted) continue;
                    IRow sheetRow = sheet.CreateRow(r++);
                    for (int c = 0; c < table.Columns.Count; c++)
                    {
                        SetCell(sheetRow.CreateCell(c), row[c]);
                    }
                }
            }
            if (workbook.NumberOfSheets == 0)
            {
                workbook.CreateSheet("Sheet1");
            }
            workbook.Write(stream, true);
        }

        internal static string UniqueSheetName(string tableName, HashSet<string> names)
        {
            string baseName = WorkbookUtil.CreateSafeSheetName(string.IsNullOrWhiteSpace(tableName) ? "Sheet" : tableName);
            string name = baseName;
            for (int i = 2; names.Contains(name); i++)
            {
                string suffix = "(" + i + ")";
                name = (baseName.Length + suffix.Length > 31 ? baseName.Substring(0, 31 - suffix.Length) : baseName) + suffix;
            }
            names.Add(name);
            return name;
        }

        private static void SetCell(ICell cell, object value)
        {
            switch (value)
            {
                case null:
                case DBNull _:
                    break;
                case bool b:
                    cell.SetCellValue(b);
                    break;
                case object number when IsNumber(number):
                    cell.SetCellValue(Convert.ToDouble(value, CultureInfo.InvariantCulture));
                    break;
                default:
                    cell.SetCellValue(FormatValue(value));
                    break;
            }
        }
    }
}

namespace FastReport.Export.Image
{
    using System.Drawing;

    /// <summary>
    /// 图片格式（替身）：调用方只用到 Png。
    /// </summary>
    public enum ImageExportFormat
    {
        Png,
    }

    /// <summary>
    /// 图片导出（替身，System.Drawing）：把所登记的表画成一张 PNG（每个表：列名行 + 数据行）。
    /// </summary>
    public class ImageExport : ExportBase
    {
        private const int CellWidth = 120;
        private const int RowHeight = 20;
        private const int MaxWidth = 4000;
        private const int MaxHeight = 8000;

        public ImageExportFormat ImageFormat { get; set; } = ImageExportFormat.Png;
        /// <summary>
        /// Ignored here, so one image is always written, while FastReport with SeparateFiles writes
        /// each exported page to its own image file.
        /// </summary>
        public bool SeparateFiles { get; set; }

        protected internal override void Write(IReadOnlyList<DataTable> tables, Stream stream)
        {
            int columns = 1;
            int rows = 0;
            foreach (DataTable table in tables)
            {
                columns = Math.Max(columns, table.Columns.Count);
                rows += table.Rows.Count + 2; // header row + one blank row after the table
            }
            // The picture is cropped at 4000 by 8000 pixels here, whereas FastReport renders each
            // report page at its own size.
            int width = Math.Min(MaxWidth, columns * CellWidth);
            int height = Math.Min(MaxHeight, Math.Max(1, rows) * RowHeight);

            using (var bitmap = new Bitmap(width, height))
            {
                using (Graphics graphics = Graphics.FromImage(bitmap))
                {
                    graphics.Clear(Color.White);
                    try
                    {
                        Draw(graphics, tables, height);
                    }
                    catch (Exception)
                    {
                        // No fonts (e.g. a bare libgdiplus): the image stays blank but keeps its size.
                    }
                }
                bitmap.Save(stream, System.Drawing.Imaging.ImageFormat.Png);
            }
        }

        private static void Draw(Graphics graphics, IReadOnlyList<DataTable> tables, int height)
        {
            using (var font = new Font(FontFamily.GenericSansSerif, 9f))
            using (var bold = new Font(FontFamily.GenericSansSerif, 9f, FontStyle.Bold))
            {
                int y = 0;
                foreach (DataTable table in tables)
                {
                    if (y >= height) return;
                    for (int c = 0; c < table.Columns.Count; c++)
                    {
                        DrawCell(graphics, table.Columns[c].ColumnName, bold, c, y);
                    }
                    y += RowHeight;
                    foreach (DataRow row in table.Rows)
                    {
                        if (y >= height) return;
                        if (row.RowState == DataRowState.Deleted) continue;
                        for (int c = 0; c < table.Columns.Count; c++)
                        {
                            DrawCell(graphics, FormatValue(row[c]), font, c, y);
                        }
                        y += RowHeight;
                    }
                    y += RowHeight;
                }
            }
        }

        private static void DrawCell(Graphics graphics, string text, Font font, int column, int y)
        {
            var rect = new Rectangle(column * CellWidth, y, CellWidth - 1, RowHeight - 1);
            graphics.DrawRectangle(Pens.Gray, rect);
            graphics.DrawString(text, font, Brushes.Black, new RectangleF(rect.X + 2, rect.Y + 2, rect.Width - 4, rect.Height - 4));
        }
    }
}
