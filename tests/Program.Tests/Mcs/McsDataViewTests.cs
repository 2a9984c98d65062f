/*
 * Replays the SQL that the order and board data screens run, against the sample order that
 * McsImport loads. It checks the batch and order lists, the detail queries for one batch or order,
 * the two delete paths, the pager helper, and property-change notification on three view models.
 * Each database test starts with ImportSampleOrder, which empties and reloads the shared database.
 * The counts asserted here (two cabinets, three panels, two boards) therefore come from that one
 * sample. The McsDb collection keeps these tests from running alongside others that use the same
 * database file.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using TELNERIX.MCS.Common.Utils.Extension;
using TELNERIX.MCS.UI.Common;
using TELNERIX.MCS.UI.ViewModels.ViewModel.DownLoadModel;
using TELNERIX.MCS.UI.ViewModels.ViewModel.PanelDetailControlModel;
using TELNERIX.MCS.UI.ViewModels.WindowViewModels.MainWindow;
using Xunit;
using static Program.Tests.Mcs.McsImport;

namespace Program.Tests.Mcs
{
    /// <summary>M5: the SQL of ImportDataDetailControl and PanelDetailControl (WPF code-behind), run on the imported order.</summary>
    [Collection("McsDb")]
    public class McsDataViewTests
    {
        /// <summary>
        /// Counts the rows of the first table the query returns, so the SQL must yield at least one
        /// result table.
        /// </summary>
        private static int Rows(string sql)
        {
            return SQLiteHelper.Query(sql).Tables[0].Rows.Count;
        }

        [Fact]
        public void DataView_BatchAndOrderLists_AndTheSelectedBatchOrOrderDetails()
        {
            // The sample holds exactly one order in one batch, which is what the single-row
            // assertions below rely on.
            ImportSampleOrder();

            foreach (var groupBy in new[] { "BatchNo", "OrderNo" })
            {
                // Grouping by either column collapses to one row, and Assert.Single fails if a
                // second order or batch ever appears in the data.
                var list = SQLiteHelper.Query("Select * from OrderInfo Group by " + groupBy + " order by AddDate desc").Tables[0].ToObject<SaleOrderModel>();
                Assert.Equal(OrderNo, Assert.Single(list).OrderNo);
                Assert.Equal(BatchNo, list[0].BatchNo);
            }
            // PanelDetailControl.SelectList: orders, cabinets, thickness + material
            Assert.Equal(1, Rows("Select AutoID,OrderNo from OrderInfo order by OrderDate desc"));
            // Two cabinets come from the sample XML.
            Assert.Equal(2, Rows("Select AutoID,Name from Cabinet order by AddDate desc"));
            // All three panels share base material, material and thickness, so the grouping leaves
            // a single combination.
            Assert.Equal(1, Rows("Select AutoID,BasicMaterial,Material,Thickness from Panel group by BasicMaterial,Material,Thickness"));
            // The same filter fragment is tried for the batch and for the order; with one of each,
            // both must select the same rows.
            foreach (var strWhere in new[] { $" AND BatchNo='{BatchNo}'", $" AND OrderNo='{OrderNo}'" })
            {
                var cabinets = SQLiteHelper.Query($"Select * from Cabinet Where 1=1 {strWhere} order by AddDate desc").Tables[0].ToObject<CabinetModel>();
                // Widths are sorted before comparing, so rows inserted in one transaction with
                // equal AddDate cannot make the order flaky.
                Assert.Equal(new[] { 560.0, 320.0 }, cabinets.Select(c => c.Width).OrderByDescending(w => w));
                Assert.Equal(3, Rows($"Select * from Panel Where 1=1 {strWhere} order by AddDate desc"));
                Assert.Equal(3, Rows($"Select * from Metal Where 1=1 {strWhere} order by AddDate desc"));
                // The sample brings no rows to these three tables, so each filtered query returns
                // zero.
                foreach (var table in new[] { "Sliding", "Tables", "baseLine" })
                    Assert.Equal(0, Rows($" Select * from {table} Where 1=1 {strWhere} order by AddDate desc"));
                // Qualifies the column with the PanelOffset alias: " AND OrderNo='MCS-T001'"
                // becomes " AND p.OrderNo='MCS-T001'".
                string strwherePanel = strWhere.Replace(" AND ", " AND p.");
                // PanelOffset.BoardID holds BoardInfo's AutoID, so the subquery reaches the two
                // boards that carry panels of this order.
                Assert.Equal(2, Rows($" Select b.* from BoardInfo b where b.AutoID in(select p.BoardID from PanelOffset p where 1=1 {strwherePanel})"));
            }
        }

        [Fact]
        public void DataView_DeleteOrder_RemovesTheOrderAndAllItsBoards()
        {
            ImportSampleOrder();
            // ImportDataDetailControl.ItemDel_ItemClick, order branch
            var sqlStringList = new ArrayList();
            // Every table keyed by OrderNo gets a delete by order number; BoardInfo is handled
            // separately through its AutoID list.
            foreach (var table in new[] { "Cabinet", "Edge", "Handle", "Line", "Machining", "Metal", "OrderInfo", "Panel", "Part", "Sliding", "Tables", "baseLine" })
                sqlStringList.Add($"delete  from {table} where 1=1 AND OrderNo='{OrderNo}';");
            // The board IDs are looked up before the transaction runs, while the order's rows
            // still exist.
            string boardids = SQLCommandText.GetBoardIDListByOrderNoOrBatchNo(OrderNo);
            Assert.Equal(2, boardids.Split(',').Length);
            // Doubles any quote and then turns each comma into "','", so "a,b" becomes IN
            // ('a','b').
            sqlStringList.Add(string.Format("delete  from BoardInfo where 1=1 AND AutoID in ('{0}');", boardids.Replace("'", "''").Replace(",", "','")));
            sqlStringList.Add($"delete  from PanelOffset where 1=1 AND OrderNo='{OrderNo}';");

            // All statements run in one transaction, so a failure in any of them leaves every
            // table untouched.
            SQLiteHelper.ExecuteSqlTran(sqlStringList);

            Assert.All(new[] { "OrderInfo", "Cabinet", "Panel", "Edge", "Metal", "Part", "BoardInfo", "PanelOffset" }, t => Assert.Equal(0, Count(t)));
        }

        [Fact]
        public void DataView_DeleteBoard_RemovesTheBoardAndItsOffsetsOnly()
        {
            ImportSampleOrder();
            // This is the generated AutoID of board BRD-1, the key that PanelOffset.BoardID refers
            // to.
            var autoId = SQLiteHelper.Query("select AutoID from BoardInfo where BoardID='BRD-1'").Tables[0].Rows[0][0];
            // ImportDataDetailControl.ItemBoardDel_ItemClick
            SQLiteHelper.ExecuteSqlTran(new ArrayList { $"delete  from BoardInfo where 1=1 AND AutoID='{autoId}';delete  from PanelOffset where 1=1 AND BoardID='{autoId}';" });

            Assert.Equal(1, Count("BoardInfo"));
            // P3's offset sits on the other board, so it survives the delete, and the Panel table
            // is not touched at all.
            Assert.Equal(1, Count("PanelOffset", "PanelID='P3'"));
            Assert.Equal(3, Count("Panel"));
        }

        [Theory]
        [InlineData(typeof(PartModel))]
        [InlineData(typeof(MainModel))]
        [InlineData(typeof(SaleOrderModel))]
        public void ViewModels_EverySetterNotifiesItsOwnName(Type type)
        {
            // Activator needs a public parameterless constructor, and the cast throws if the type
            // does not raise PropertyChanged.
            var model = (INotifyPropertyChanged)Activator.CreateInstance(type);
            var raised = new List<string>();
            model.PropertyChanged += (s, e) => raised.Add(e.PropertyName);
            var props = type.GetProperties().Where(p => p.CanWrite).ToList();

            // Each writable property gets today's date if it is a DateTime, otherwise 2 converted
            // to its type (a string property gets "2"); non-convertible types would throw here.
            props.ForEach(p => p.SetValue(model, p.PropertyType == typeof(DateTime) ? DateTime.Today : Convert.ChangeType(2, p.PropertyType)));

            // The raised names must match the writable properties one for one and in the same
            // order, so a missing, extra or misnamed notification fails.
            Assert.Equal(props.Select(p => p.Name), raised);
        }

        [Fact]
        public void GetDataTableForPager_GivesThePageAndTheTotal()
        {
            ImportSampleOrder();
            int total = 0;

            // Page index 0 with size 2 returns two rows, while total reports all three panels.
            Assert.Equal(2, SQLiteHelper.GetDataTableForPager("Select * from Panel Where 1=1 ", 0, 2, ref total).Rows.Count);
            Assert.Equal(3, total);
            // Page 1 of size 2 over three names leaves only the last name in sort order; a
            // trailing semicolon in the query is accepted.
            var lastPage = SQLiteHelper.GetDataTableForPager("select Name from Panel order by Name;", 1, 2, ref total);
            Assert.Equal(3, total);
            Assert.Equal("顶板", Assert.Single(lastPage.Rows.Cast<System.Data.DataRow>())["Name"]);
        }
    }
}
