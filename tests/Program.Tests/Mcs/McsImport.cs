/*
 * Rebuilds, without the WPF window, the SQL that the import produces from an order XML and a
 * nesting .mcs file, and runs it against the shared SQLite database. BuildSql first parses every
 * file by extension. It then emits, per order: the order row, then for each cabinet its metals,
 * its hardware with child hardware, its panels (sub-panels first) with their handles, and its
 * parts with child parts. After that come the boards with their panel offsets, the table boards
 * and the base lines. Import puts DelAllData in front and runs everything in one transaction.
 * ImportSampleOrder clears the database first and loads the fixed sample whose numbers are exposed
 * here.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using TELNERIX.MCS.Common.Utils;
using TELNERIX.MCS.Common.Utils.Extension;
using TELNERIX.MCS.Entity;
using TELNERIX.MCS.Entity.XML;
using TELNERIX.MCS.UI.Common;
using Xunit;

namespace Program.Tests.Mcs
{
    /// <summary>Tests that share the MCS database (MCS.db beside the test assembly) run one after another.</summary>
    [CollectionDefinition("McsDb")]
    public class McsDbCollection { }

    /// <summary>
    /// The import that MainWindow.InitialFiles runs (a WPF window, so not callable here), replayed on
    /// the same SQLCommandText builders in the same order, and SQLiteHelper underneath.
    /// </summary>
    public static class McsImport
    {
        /// <summary>
        /// The sample files are copied beside the test assembly under Mcs/Data.
        /// </summary>
        public static readonly string DataDir = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Mcs", "Data");
        public static readonly string OrderXml = Path.Combine(DataDir, "MCS-T001.xml");
        public static readonly string OrderMcs = Path.Combine(DataDir, "MCS-T001.mcs");
        /// <summary>
        /// These must equal the order and batch numbers written inside the sample XML, because the
        /// tests compare stored rows against them.
        /// </summary>
        public const string OrderNo = "MCS-T001";
        public const string BatchNo = "B-T01";

        /// <summary>The SQL InitialFiles builds for the files (without its leading DelAllData).</summary>
        public static ArrayList BuildSql(params string[] filePath)
        {
            // Files are all parsed before any SQL is built, so board offsets can resolve panels to
            // cabinets whatever order the paths come in.
            var boardInfos = new List<BoardInfo>();
            var cabinets = new List<Cabinet>();
            var tableList = new List<tables>();
            var baseLineList = new List<BaseLine>();
            foreach (var pathName in filePath)
            {
                // The extension is taken from the last dot and compared case-insensitively; any
                // other extension is read as order XML, and a path with no dot makes Substring
                // throw.
                if (".mcs" == pathName.Substring(pathName.LastIndexOf(".")).ToLower())
                    boardInfos.AddRange(CommonUtil.XmlToObject<List<BoardInfo>>(pathName, "Nesting"));
                else
                {
                    // The same Root element is read three ways: as cabinets, as table boards and
                    // as base lines.
                    cabinets.AddRange(CommonUtil.XmlToObject<List<Cabinet>>(pathName, "Root"));
                    tableList.AddRange(XmlExtension.XmlToObject<List<tables>>(pathName, "Root"));
                    baseLineList.AddRange(XmlExtension.XmlToObject<List<BaseLine>>(pathName, "Root"));
                }
            }
            var sql = new ArrayList();
            // Produces one order row per distinct OrderNo, built from the first cabinet of that
            // group.
            foreach (var r in cabinets.GroupBy(c => c.OrderNo))
            {
                var cabinetlist = r.ToList();
                // The Create...Sql builders add nothing for a row that already exists, which is
                // how re-importing the same files yields an empty list.
                sql.AddRange(SQLCommandText.CreateOrderSql(SQLCommandText.SetOrderModel(cabinetlist[0]), NewId()));
                foreach (var cabinet in cabinetlist)
                {
                    sql.AddRange(SQLCommandText.CreateCabinetSql(cabinet, NewId()));
                    foreach (var metal in cabinet.Metals)
                        sql.AddRange(SQLCommandText.CreateMetalSql(metal, cabinet, NewId(), "0", "Metal"));
                    foreach (var hardware in cabinet.Hardwares)
                    {
                        // The JSON clone's Id becomes the ParentID of each child hardware below;
                        // for example, a child H1-1 gets ParentID H1 and category Hardware.
                        var hardwareNew = hardware.CloneByJson<MetalEntity>();
                        sql.AddRange(SQLCommandText.CreateMetalSql(hardwareNew, cabinet, NewId(), "0", "Hardware"));
                        foreach (var hardwares in hardware.Hardwares)
                            sql.AddRange(SQLCommandText.CreateMetalSql(hardwares.CloneByJson<MetalEntity>(), cabinet, NewId(), hardwareNew.Id, "Hardware"));
                    }
                    foreach (var panel in cabinet.Panels)
                    {
                        var subPlates = new List<PanelEntity>();
                        // GetSubPanel fills subPlates when the panel splits; IsSubBoard is set
                        // before the parent's insert is built, so the flag reaches its row.
                        if (SQLCommandText.GetSubPanel(subPlates, panel))
                        {
                            panel.IsSubBoard = 1;
                            foreach (var subPlate in subPlates)
                                sql.AddRange(SQLCommandText.CreatePanelSql(subPlate, cabinet, NewId()));
                        }
                        sql.AddRange(SQLCommandText.CreatePanelSql(panel, cabinet, NewId()));
                        // Some panels carry no handle list at all, so null is skipped.
                        if (panel.HandleEntityList != null)
                            foreach (var handle in panel.HandleEntityList)
                                sql.AddRange(SQLCommandText.CreateHandleSql(handle, panel, cabinet, NewId()));
                    }
                    foreach (var dining in cabinet.PartEntitys)
                    {
                        // Top-level parts get level 0 and an empty parent; their children get
                        // level 1 and the parent's ID.
                        dining.SubLevel = 0;
                        sql.AddRange(SQLCommandText.CreatePartSql(cabinet, dining, NewId(), ""));
                        foreach (var dining2 in dining.PartChildEntitys)
                        {
                            dining2.SubLevel = 1;
                            sql.AddRange(SQLCommandText.CreatePartSql(cabinet, dining2, NewId(), dining.ID));
                        }
                    }
                }
            }
            foreach (var boardInfo in boardInfos)
            {
                // This generated key becomes the board's AutoID and each of its offsets' BoardID;
                // passing the board count gives the first of two boards BoardIndex "1-2".
                string boardId = NewId();
                sql.AddRange(SQLCommandText.CreateBoardInfoSql(boardInfo, boardId, boardInfos.Count));
                foreach (var po in boardInfo.PanelList)
                {
                    // An offset whose panel belongs to no imported cabinet is dropped, as happens
                    // to panel X9 in the sample.
                    var cabinet = SQLCommandText.GetCabinetByPanelID(cabinets, po.PanelID);
                    if (cabinet != null)
                        sql.AddRange(SQLCommandText.CreatePanelOffsetSql(po, cabinet, NewId(), boardId));
                }
            }
            // Table entries with no list or no board are skipped through the null checks.
            tableList.ForEach(t => t.table?.ForEach(tb =>
            {
                if (tb.TableBoard?.Table != null)
                    sql.AddRange(SQLCommandText.CreateTablesSql(tb.TableBoard.Table, NewId()));
            }));
            foreach (var baseLine in baseLineList)
                foreach (var lines in baseLine.LinesEntitys)
                    sql.AddRange(SQLCommandText.CreatebaseLineSql(lines, NewId()));
            return sql;
        }

        /// <summary>
        /// Runs the import as InitialFiles does: refused (false, nothing run) when every row already exists,
        /// else DelAllData and the inserts in one SQLiteHelper.ExecuteSqlTran.
        /// </summary>
        public static bool Import(params string[] files)
        {
            // An empty list means every row already exists; false is returned and the database is
            // left as it was.
            var sql = BuildSql(files);
            if (sql.Count == 0)
                return false;
            var all = new ArrayList();
            // The delete statements share the transaction with the inserts, so a failing insert
            // also rolls back the wipe.
            all.AddRange(SQLCommandText.DelAllData());
            all.AddRange(sql);
            SQLiteHelper.ExecuteSqlTran(all);
            return true;
        }

        /// <summary>Empties the database and imports the hand-made order and nesting files.</summary>
        public static void ImportSampleOrder()
        {
            // Clearing first keeps the exists-checks from refusing the sample, and the assertion
            // fails the test if the import was refused anyway.
            SQLiteHelper.ExecuteSqlTran(SQLCommandText.DelAllData());
            Assert.True(Import(OrderXml, OrderMcs));
        }

        /// <summary>
        /// Table and condition are pasted into the SQL as given, so callers double their own
        /// quotes.
        /// </summary>
        public static int Count(string table, string where = "1=1")
        {
            return Convert.ToInt32(SQLiteHelper.Query($"select count(*) from {table} where {where}").Tables[0].Rows[0][0]);
        }

        private static string NewId()
        {
            // The "N" format gives 32 hex digits with no hyphens.
            return Guid.NewGuid().ToString("N");
        }
    }
}
