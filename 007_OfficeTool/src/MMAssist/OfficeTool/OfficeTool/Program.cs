using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using NPOI.XSSF.UserModel;
using System;
using System.IO;

namespace TELNERIX.PROD.OfficeTool
{
    class Program
    {
        static void Main(string[] args)
        {
            try
            {
                if (args.Length < 2) return;
                IWorkbook book = null;
                string path = args[0];
                string outputPath = args[1];
                string extName = "";
                var fs = new FileStream(path, FileMode.Open, FileAccess.Read);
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

                var outFs = new FileStream(outputPath + "/" + Path.GetFileNameWithoutExtension(path) + extName, FileMode.Create, FileAccess.Write);
                book.Write(outFs);
                outFs.Close();
            }
            catch (Exception e)
            {

            }

            new XSSFWorkbook();
        }
    }
}
