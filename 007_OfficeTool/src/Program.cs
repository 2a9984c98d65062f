/*
 * Converts an Excel workbook between the binary .xls and XML .xlsx formats. The input is read with
 * the reader that matches its extension. Each sheet and each stored row and cell is copied into a
 * new workbook of the other format, which is written to the output directory under the input's
 * base name. Any exception prints its message to standard error and sets exit code 1.
 */
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using NPOI.XSSF.UserModel;
using System;
using System.Collections.Generic;
using System.IO;

namespace TELNERIX.PROD.OfficeTool
{
    class Program
    {
        static void Main(string[] args)
        {
            try
            {
                // Expects the input file path and then the output directory; with fewer arguments
                // it returns with no output and exit code 0.
                if (args.Length < 2) return;
                IWorkbook book = null;
                string path = args[0];
                string outputPath = args[1];
                string extName = "";
                using (var fs = new FileStream(path, FileMode.Open, FileAccess.Read))
                {
                    // ".xlsx" is tested first because ".xls" also matches inside ".xlsx" names.
                    // extName holds the target extension, which is the opposite of the input's.
                    if (path.IndexOf(".xlsx") > 0)
                    {
                        book = new XSSFWorkbook(fs);
                        extName = ".xls";
                    }
                    else if (path.IndexOf(".xls") > 0)
                    {
                        book = new HSSFWorkbook(fs);
                        extName = ".xlsx";
                    }
                }

                //按目标格式另建工作簿，逐格复制值、公式和数字格式
                IWorkbook outBook = extName == ".xls" ? (IWorkbook)new HSSFWorkbook() : new XSSFWorkbook();
                // Cells with the same number-format string share one style here instead of getting
                // a style each. Only the number format is carried over, not fonts or fills.
                var styles = new Dictionary<string, ICellStyle>();
                for (int i = 0; i < book.NumberOfSheets; i++)
                {
                    var sheet = book.GetSheetAt(i);
                    var outSheet = outBook.CreateSheet(sheet.SheetName);
                    foreach (IRow row in sheet)
                    {
                        // Row and column indexes are reused, so gaps between rows and cells keep
                        // their positions.
                        var outRow = outSheet.CreateRow(row.RowNum);
                        foreach (ICell cell in row)
                        {
                            var outCell = outRow.CreateCell(cell.ColumnIndex);
                            var format = cell.CellStyle.GetDataFormatString();
                            if (!styles.ContainsKey(format))
                            {
                                styles[format] = outBook.CreateCellStyle();
                                styles[format].DataFormat = outBook.CreateDataFormat().GetFormat(format);
                            }
                            outCell.CellStyle = styles[format];
                            switch (cell.CellType)
                            {
                                case CellType.Numeric: outCell.SetCellValue(cell.NumericCellValue); break;
                                case CellType.String: outCell.SetCellValue(cell.StringCellValue); break;
                                case CellType.Boolean: outCell.SetCellValue(cell.BooleanCellValue); break;
                                // Only the formula text is copied, so the target keeps no cached
                                // result.
                                case CellType.Formula: outCell.SetCellFormula(cell.CellFormula); break;
                                case CellType.Error: outCell.SetCellErrorValue(cell.ErrorCellValue); break;
                            }
                        }
                    }
                }
                book = outBook;

                // For example, input "data/report.xlsx" with output "out" gives "out/report.xls".
                var outFs = new FileStream(outputPath + "/" + Path.GetFileNameWithoutExtension(path) + extName, FileMode.Create, FileAccess.Write);
                book.Write(outFs);
                outFs.Close();
            }
            catch (Exception e)
            {
                Console.Error.WriteLine(e.Message);
                Environment.ExitCode = 1;
            }
        }
    }
}
