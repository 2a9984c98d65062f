/*
 * Splits a report DataSet into one DataSet per distinct production line found in the panel rows
 * stored under the report guid, so that labels can be printed line by line. Tables with a
 * ProductionLine column are filtered to each line's rows. Tables without that column are copied
 * unchanged into every per-line set. When no line is found, or no table carries the column, the
 * input DataSet is returned alone in a one-element list.
 */
using TELNERIX.MCS.REPORT.UI.Entity;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;

namespace TELNERIX.MCS.REPORT.UI.Bll
{
    public class LineFileGroupBll
    {
        /// <summary>
        /// 标签进行产线分开打印
        /// </summary>
        /// <param name="reportGuid"></param>
        /// <param name="reportTemplate"></param>
        /// <param name="ds"></param>
        /// <returns></returns>
        public static List<DataSet> getLineReportData(string reportGuid, ReportTemplate reportTemplate,DataSet ds)
        {

            if (ds == null || ds.Tables == null || ds.Tables.Count <= 0)
            {
                return new List<DataSet>();
            }

            //查询有产线的
            DataTable dataTable = SQLiteHelper.SelectDataTable("select  ProductionLine from panel where reportguid=@reportGuid group by ProductionLine",new SQLiteParameter[] { new SQLiteParameter("@reportGuid", reportGuid) });

            // Only the first distinct value is tested, so a blank first value leaves the data
            // unsplit.
            if (dataTable == null || dataTable.Rows.Count<=0|| string.IsNullOrWhiteSpace(dataTable.Rows[0]["ProductionLine"].ToString()))
            {
                return new List<DataSet> { ds };
            }

            DataSet lineDataSet=new DataSet();
            DataSet commonDataSet=new DataSet();
            foreach (DataTable dataTable1 in ds.Tables)
            {

                List<string> list = new List<string>();
               
                for (var i = 0; i < dataTable1.Columns.Count; i++)
                {
                    list.Add(dataTable1.Columns[i].ColumnName);
                }

                if (list.Contains("ProductionLine"))
                {
                    // Copies are needed because a DataTable can belong to only one DataSet at a
                    // time.
                    lineDataSet.Tables.Add(dataTable1.Copy());
                }
                else
                {
                    commonDataSet.Tables.Add(dataTable1.Copy());
                }

            }


            if (lineDataSet.Tables != null && lineDataSet.Tables.Count>0)
            {
                List<DataSet> list=new List<DataSet>();
                for (int i = 0; i < dataTable.Rows.Count; i++)
                {
                    DataSet ds1 = commonDataSet.Copy();

                    string name = dataTable.Rows[i]["ProductionLine"].ToString();
                 
                    for (var ii = 0; ii <lineDataSet.Tables.Count; ii++)
                    {
                        var newTable = lineDataSet.Tables[ii];
                        // The line value is embedded in a DataTable filter expression with single
                        // quotes doubled.
                        DataRow[] dataRows1 = newTable.Select("  ProductionLine = '"+name.Replace("'", "''")+"'");


                        // A table with no rows for this line is left out of that line's set rather
                        // than added empty.
                        if (dataRows1.Length!=0)
                        {
                            // Clone takes the schema without rows, and the matching rows are then
                            // added by value through ItemArray.
                            var lineTable = newTable.Clone();
                            foreach (DataRow dataRow in dataRows1)
                            {
                                lineTable.Rows.Add(dataRow.ItemArray);
                            }
                            ds1.Tables.Add(lineTable.Copy());
                        }
                    }


                    list.Add(ds1);


                }


              return list;
            }

            return new List<DataSet> { ds };
        }

    }
}
