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
        private static void RunMain(params string[] args)
        {
            var main = Assembly.Load("OfficeTool").GetType("TELNERIX.PROD.OfficeTool.Program")
                .GetMethod("Main", BindingFlags.Static | BindingFlags.NonPublic);
            main.Invoke(null, new object[] { args });
        }

        private static string NewDir()
        {
            var dir = Path.Combine(Path.GetTempPath(), "officetool_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            return dir;
        }

        private static void WriteBook(IWorkbook book, string path)
        {
            var sheet = book.CreateSheet("Orders");
            var row = sheet.CreateRow(0);
            row.CreateCell(0).SetCellValue("OrderNo");
            row.CreateCell(1).SetCellValue(42.5);
            using (var fs = new FileStream(path, FileMode.Create, FileAccess.Write)) book.Write(fs);
        }

        private static void AssertCells(string path)
        {
            using (var fs = File.OpenRead(path))
            {
                var sheet = WorkbookFactory.Create(fs).GetSheetAt(0);
                Assert.Equal("OrderNo", sheet.GetRow(0).GetCell(0).StringCellValue);
                Assert.Equal(42.5, sheet.GetRow(0).GetCell(1).NumericCellValue);
            }
        }

        [Fact]
        public void Xlsx_GivesXlsWithSameCells_AndXlsGivesXlsx()
        {
            var dir = NewDir();
            var outDir = NewDir();
            WriteBook(new XSSFWorkbook(), Path.Combine(dir, "book.xlsx"));
            WriteBook(new HSSFWorkbook(), Path.Combine(dir, "old.xls"));

            RunMain(Path.Combine(dir, "book.xlsx"), outDir);
            RunMain(Path.Combine(dir, "old.xls"), outDir);

            AssertCells(Path.Combine(outDir, "book.xls"));
            AssertCells(Path.Combine(outDir, "old.xlsx"));
        }

        [Fact]
        public void FewerThanTwoArguments_WritesNothing()
        {
            var dir = NewDir();
            WriteBook(new XSSFWorkbook(), Path.Combine(dir, "book.xlsx"));
            RunMain(Path.Combine(dir, "book.xlsx"));
            Assert.Single(Directory.GetFiles(dir));
        }
    }
}
