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

            if (dataTable == null || dataTable.Rows.Count<=0|| string.IsNullOrWhiteSpace(dataTable.Rows[0]["ProductionLine"].ToString()))
            {
                return new List<DataSet> { ds };
            }

            DataSet dataSet1=new DataSet();
            DataSet dataSet2=new DataSet();
            foreach (DataTable dataTable1 in ds.Tables)
            {

                List<string> list = new List<string>();
               
                for (var i = 0; i < dataTable1.Columns.Count; i++)
                {
                    list.Add(dataTable1.Columns[i].ColumnName);
                }

                if (list.Contains("ProductionLine"))
                {
                    dataSet1.Tables.Add(dataTable1.Copy());
                }
                else
                {
                    dataSet2.Tables.Add(dataTable1.Copy());
                }

            }


            if (dataSet1.Tables != null && dataSet1.Tables.Count>0)
            {
                List<DataSet> list=new List<DataSet>();
                for (int i = 0; i < dataTable.Rows.Count; i++)
                {
                    DataSet ds1 = dataSet2.Copy();

                    string name = dataTable.Rows[i]["ProductionLine"].ToString();
                 
                    for (var ii = 0; ii <dataSet1.Tables.Count; ii++)
                    {
                        var newTable = dataSet1.Tables[ii];
                        DataRow[] dataRows1 = newTable.Select("  ProductionLine = '"+name.Replace("'", "''")+"'");


                        if (dataRows1.Length!=0)
                        {
                            var dataTable12 = newTable.Clone();
                            foreach (DataRow dataRow in dataRows1)
                            {
                                dataTable12.Rows.Add(dataRow.ItemArray);
                            }
                            ds1.Tables.Add(dataTable12.Copy());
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
