/*
 * Runs the OfficeTool console program by calling its non-public static Main through reflection,
 * passing an input workbook and an output directory. An .xlsx input must come out as an .xls with
 * the same base name, and an .xls as an .xlsx, each holding the same cells and date format. Fewer
 * than two arguments must write nothing, and a missing or unreadable input must set
 * Environment.ExitCode to 1. The unreadable case also checks that the tool releases its file
 * handle. Each test works in new temporary directories.
 */
using System;
using System.IO;
using System.Reflection;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using NPOI.XSSF.UserModel;
using Xunit;

namespace Program.Tests.OfficeTool
{
    /// <summary>O1: OfficeTool IN OUTDIR, through its own Program.Main.</summary>
    public class OfficeToolTests
    {
        /// <summary>
        /// Main is found as a non-public static method, and the string array is wrapped as the
        /// single element of the object array so it binds to Main's one parameter. An exception
        /// thrown inside Main comes back wrapped in a TargetInvocationException and fails the test.
        /// </summary>
        private static void RunMain(params string[] args)
        {
            var main = Assembly.Load("OfficeTool").GetType("TELNERIX.PROD.OfficeTool.Program")
                .GetMethod("Main", BindingFlags.Static | BindingFlags.NonPublic);
            main.Invoke(null, new object[] { args });
        }

        private static string NewDir()
        {
            // The "N" format gives 32 hex digits without hyphens, so every call gets a new
            // directory and no test sees another's files.
            var dir = Path.Combine(Path.GetTempPath(), "officetool_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            return dir;
        }

        /// <summary>
        /// Writes a sheet "Orders" with a text cell and a numeric cell carrying a date format, so
        /// the conversion must keep cell styles as well as values.
        /// </summary>
        private static void WriteBook(IWorkbook book, string path)
        {
            var sheet = book.CreateSheet("Orders");
            var row = sheet.CreateRow(0);
            row.CreateCell(0).SetCellValue("OrderNo");
            row.CreateCell(1).SetCellValue(42.5);
            row.GetCell(1).CellStyle = book.CreateCellStyle();
            row.GetCell(1).CellStyle.DataFormat = book.CreateDataFormat().GetFormat("yyyy-mm-dd");
            using (var fs = new FileStream(path, FileMode.Create, FileAccess.Write)) book.Write(fs);
        }

        private static void AssertCells(string path, Type bookType)
        {
            using (var fs = File.OpenRead(path))
            {
                // WorkbookFactory picks the format from the file's content, so the IsType check
                // proves the real output format, not just its extension.
                var book = WorkbookFactory.Create(fs);
                Assert.IsType(bookType, book);
                var sheet = book.GetSheet("Orders");
                Assert.Equal("OrderNo", sheet.GetRow(0).GetCell(0).StringCellValue);
                Assert.Equal(42.5, sheet.GetRow(0).GetCell(1).NumericCellValue);
                Assert.Equal("yyyy-mm-dd", sheet.GetRow(0).GetCell(1).CellStyle.GetDataFormatString());
            }
        }

        [Fact]
        public void Xlsx_GivesXlsWithSameCells_AndXlsGivesXlsx()
        {
            var dir = NewDir();
            var outDir = NewDir();
            WriteBook(new XSSFWorkbook(), Path.Combine(dir, "book.xlsx"));
            WriteBook(new HSSFWorkbook(), Path.Combine(dir, "old.xls"));

            // Each output lands in outDir under the input's name with the other extension:
            // book.xlsx becomes book.xls, and old.xls becomes old.xlsx.
            RunMain(Path.Combine(dir, "book.xlsx"), outDir);
            RunMain(Path.Combine(dir, "old.xls"), outDir);

            AssertCells(Path.Combine(outDir, "book.xls"), typeof(HSSFWorkbook));
            AssertCells(Path.Combine(outDir, "old.xlsx"), typeof(XSSFWorkbook));
        }

        [Fact]
        public void FewerThanTwoArguments_WritesNothing()
        {
            var dir = NewDir();
            WriteBook(new XSSFWorkbook(), Path.Combine(dir, "book.xlsx"));
            // With only one argument, the input file must still be the directory's only file.
            RunMain(Path.Combine(dir, "book.xlsx"));
            Assert.Single(Directory.GetFiles(dir));
        }

        [Fact]
        public void MissingInput_WritesNothing_AndExitsWithError()
        {
            var outDir = NewDir();
            try
            {
                // The missing input is named inside the empty outDir, so any output would show up
                // in the Empty check.
                RunMain(Path.Combine(outDir, "missing.xlsx"), outDir);
                Assert.Equal(1, Environment.ExitCode);
                Assert.Empty(Directory.GetFiles(outDir));
            }
            finally
            {
                // ExitCode is process-wide, so it is reset to keep later tests and the test host
                // from seeing 1.
                Environment.ExitCode = 0;
            }
        }

        [Fact]
        public void UnreadableInput_ExitsWithError_AndLeavesInputClosed()
        {
            var dir = NewDir();
            var input = Path.Combine(dir, "notes.xlsx");
            File.WriteAllText(input, "not a workbook");
            try
            {
                RunMain(input, dir);
                Assert.Equal(1, Environment.ExitCode);
                // Opening with FileShare.None throws an IOException if the tool still holds the
                // file, so this line is the check that the input was closed.
                using (new FileStream(input, FileMode.Open, FileAccess.ReadWrite, FileShare.None)) { }
            }
            finally
            {
                Environment.ExitCode = 0;
            }
        }
    }
}
