/*
 * Checks the import, the order download and the database helper against the shared SQLite file.
 * The tests cover table counts and stored values after the sample import, refusal of a repeated
 * import, rollback of a failing transaction, and listing orders from a temp folder and saving one.
 * The last test makes sure a new database with no schema script fails and still closes its
 * connection. Most tests start from ImportSampleOrder, and the download test empties the database
 * instead. The schema test swaps SQLiteHelper's static connection string, schema path and private
 * flag, and restores them in finally so later tests use the normal database again.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using System.IO;
using System.Linq;
using System.Reflection;
using TELNERIX.MCS.Common.Utils;
using TELNERIX.MCS.Common.Utils.Extension;
using TELNERIX.MCS.Entity.XML;
using TELNERIX.MCS.UI.Common;
using TELNERIX.MCS.UI.ViewModels.ViewModel.DownLoadModel;
using Xunit;
using static Program.Tests.Mcs.McsImport;

namespace Program.Tests.Mcs
{
    /// <summary>M1/M4 import (MainWindow.InitialFiles) and M2 download (DownLoadControl) through SQLCommandText and SQLiteHelper.</summary>
    [Collection("McsDb")]
    public class McsImportTests
    {
        /// <summary>
        /// The order of these names matches the expected counts asserted after the import.
        /// </summary>
        private static readonly string[] Tables = { "OrderInfo", "Cabinet", "Panel", "Edge", "Metal", "Part", "BoardInfo", "PanelOffset" };

        private static DataRow Row(string sql)
        {
            // Takes the first row and throws if the query returns none.
            return SQLiteHelper.Query(sql).Tables[0].Rows[0];
        }

        [Fact]
        public void Import_OrderAndNesting_FillsTheTables_AndDelAllDataEmptiesThem()
        {
            ImportSampleOrder();

            // For example, Edge gets 4 rows and PanelOffset 3 from the sample order and nesting
            // files.
            Assert.Equal(new[] { 1, 2, 3, 4, 3, 2, 2, 3 }, Tables.Select(t => Count(t)).ToArray());
            var order = Row("select * from OrderInfo");
            // Compared as object arrays because DataRow values come back as objects.
            Assert.Equal(new object[] { OrderNo, BatchNo, "张三", "测试订单" }, new[] { order["OrderNo"], order["BatchNo"], order["Customer"], order["OrderName"] });
            // The doubled quote matches the apostrophe in the stored cabinet name, showing the
            // import kept it intact.
            Assert.Equal(1, Count("Cabinet", "Name='O''Brien 地柜' and Length=800"));
            // Edge thicknesses are compared as the text values '2' and '0.8'.
            Assert.Equal(1, Count("Panel", "Id='P1' and EdgeThickThickness='2' and EdgeThinThickness='0.8'"));
            Assert.Equal(1, Count("Metal", "Id='H1-1' and ParentID='H1' and Category='Hardware'"));
            Assert.Equal(1, Count("Part", "ID='PT1-1' and ParentID='PT1' and SubLevel=1"));
            var board1 = Row("select AutoID, BoardIndex from BoardInfo where BoardID='BRD-1'");
            // The first of two boards is numbered "1-2".
            Assert.Equal("1-2", board1["BoardIndex"]);
            // Offsets are linked through the board's generated AutoID, not through its BoardID
            // text.
            Assert.Equal(2, Count("PanelOffset", $"BoardID='{board1["AutoID"]}' and OrderNo='{OrderNo}'"));
            // Panel X9 matches no cabinet, so BuildSql emits no offset for it.
            Assert.Equal(0, Count("PanelOffset", "PanelID='X9'"));

            SQLiteHelper.ExecuteSqlTran(SQLCommandText.DelAllData());
            Assert.All(Tables, t => Assert.Equal(0, Count(t)));
        }

        [Fact]
        public void Import_SameOrderAgain_IsRefusedThroughExists()
        {
            ImportSampleOrder();

            // With every row present, each builder returns nothing, so the import is refused and
            // the panel count stays at three.
            Assert.Empty(BuildSql(OrderXml, OrderMcs));
            Assert.False(Import(OrderXml, OrderMcs));
            Assert.Equal(3, Count("Panel"));
        }

        [Fact]
        public void Import_FailingStatement_RollsBackAndKeepsTheOldData()
        {
            ImportSampleOrder();
            var sql = new ArrayList();
            sql.AddRange(SQLCommandText.DelAllData());
            // The failing insert comes after the delete statements in the same transaction.
            sql.Add("INSERT INTO NoSuchTable(AutoID) VALUES ('1');");

            // Only some exception is required, whatever its type; rollback must then restore the
            // deleted order and panels.
            Assert.ThrowsAny<Exception>(() => SQLiteHelper.ExecuteSqlTran(sql));
            Assert.Equal(1, Count("OrderInfo"));
            Assert.Equal(3, Count("Panel"));
        }

        [Fact]
        public void DownLoad_OrdersUnderTemp_ListedAndSavedAsOrderInfo_Once()
        {
            SQLiteHelper.ExecuteSqlTran(SQLCommandText.DelAllData());
            // The order XML is copied under a folder named after the order, with overwrite, so
            // reruns do not fail on an existing file.
            string folderPath = AppDomain.CurrentDomain.BaseDirectory + @"temp";
            Directory.CreateDirectory(Path.Combine(folderPath, OrderNo));
            File.Copy(OrderXml, Path.Combine(folderPath, OrderNo, "MCS-T001.xml"), true);

            // DownLoadControl.Loading: the first cabinet of every xml under temp's folders, cloned to a SaleOrderModel
            var orders = new List<SaleOrderModel>();
            // Every subfolder is searched recursively; the first cabinet of each XML stands for
            // its order, and an order seen before is not listed again.
            foreach (var dir in Directory.EnumerateDirectories(folderPath))
                foreach (var xmlPath in Directory.GetFiles(dir, "*.xml", SearchOption.AllDirectories))
                {
                    var list = xmlPath.XmlToObject<List<Cabinet>>("Root");
                    if (list.Count > 0 && !orders.Exists(o => o.OrderNo == list[0].OrderNo))
                        orders.Add(list[0].CloneByJson<SaleOrderModel>());
                }
            var listed = orders.Single(o => o.OrderNo == OrderNo);
            var cabinet = CommonUtil.XmlToObject<List<Cabinet>>(OrderXml, "Root")[0];
            // SetOrderModel gives the order fields that the JSON clone below must reproduce field
            // for field.
            var set = SQLCommandText.SetOrderModel(cabinet);
            Assert.Equal(new[] { OrderNo, BatchNo, "张三", "2024-05-01", "2024/05/20", "李四", "电话" },
                new[] { set.OrderNo, set.BatchNo, set.Customer, set.OrderDate, set.DeliveryDate, set.contactRealName, set.contactWay });
            Assert.Equal(new[] { set.OrderNo, set.BatchNo, set.Customer, set.OrderDate, set.DeliveryDate, set.contactRealName, set.contactWay },
                new[] { listed.OrderNo, listed.BatchNo, listed.Customer, listed.OrderDate, listed.DeliveryDate, listed.contactRealName, listed.contactWay });

            // Saving the listed model fills contact and address columns taken from the cabinet
            // clone.
            SQLiteHelper.ExecuteSqlTran(SQLCommandText.CreateOrderSql(listed, Guid.NewGuid().ToString("N")));
            var row = Row("select * from OrderInfo");
            Assert.Equal(new object[] { OrderNo, BatchNo, "李四", "上海市" }, new[] { row["OrderNo"], row["BatchNo"], row["ContactRealName"], row["Address"] });
            // Once the order exists, CreateOrderSql returns no statements for the same order
            // number.
            Assert.Empty(SQLCommandText.CreateOrderSql(set, Guid.NewGuid().ToString("N")));
        }

        [Fact]
        public void NewDatabase_WithoutItsSchemaScript_FailsAndClosesTheConnection()
        {
            // The private flag is read by reflection, and its value is kept so finally can restore
            // it.
            var schemaChecked = typeof(SQLiteHelper).GetField("_schemaChecked", BindingFlags.NonPublic | BindingFlags.Static);
            object wasChecked = schemaChecked.GetValue(null);
            string conString = SQLiteHelper.conString, schemaPath = SQLiteHelper.schemaPath;
            string dbFile = Path.Combine(Path.GetTempPath(), "mcs_" + Guid.NewGuid().ToString("N") + ".db");
            var opened = new List<object>();
            var closed = new List<object>();
            // Changed is a static event, so connections opened by other code are filtered out by
            // connection string; only closes of connections recorded as opened are kept.
            SQLiteConnectionEventHandler onChanged = (s, e) =>
            {
                if (e.EventType == SQLiteConnectionEventType.Opened && ((SQLiteConnection)s).ConnectionString == "Data Source=" + dbFile)
                    opened.Add(s);
                else if (e.EventType == SQLiteConnectionEventType.Closed && opened.Contains(s))
                    closed.Add(s);
            };
            SQLiteConnection.Changed += onChanged;
            try
            {
                // A fresh database file with a schema script that does not exist; clearing the
                // flag makes the next call check the schema.
                SQLiteHelper.conString = "Data Source=" + dbFile;
                SQLiteHelper.schemaPath = dbFile + ".sql";
                schemaChecked.SetValue(null, false);

                // The missing script surfaces as FileNotFoundException, yet exactly one connection
                // was opened on that file and it must be closed.
                Assert.Throws<FileNotFoundException>(() => SQLiteHelper.Query("select 1"));
                Assert.Contains(Assert.Single(opened), closed);
            }
            finally
            {
                // Unhooking the handler and restoring the statics keeps the rest of the collection
                // on the normal database; the temp file is deleted last.
                SQLiteConnection.Changed -= onChanged;
                SQLiteHelper.conString = conString;
                SQLiteHelper.schemaPath = schemaPath;
                schemaChecked.SetValue(null, wasChecked);
                File.Delete(dbFile);
            }
        }
    }
}
