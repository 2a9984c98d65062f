/*
 * Converts cabinet, panel, sliding-door, hardware, order and board objects into SQLite INSERT and
 * DELETE text, and reads board IDs back from PanelOffset through SQLiteHelper. Before building an
 * INSERT, each Create…Sql method asks SQLiteHelper.Exists whether a matching row is already
 * stored. It builds the INSERT only when no match is reported, and returns an ArrayList that is
 * either empty or holds statement strings for the caller to execute. Parent builders merge the
 * lists of child builders: CreateCabinetSql calls CreateSlidingSql, CreatePanelSql calls
 * CreateEdgeSql and CreateMachiningSql, and CreateMachiningSql calls CreateLineSql, so each
 * parent's own INSERT comes after its children's. Text taken from the entities goes through
 * ToSqlText before being placed in single quotes, while most numeric fields are written unquoted.
 * GetSubPanel and SetOrderModel prepare entities for these builders.
 */
using TELNERIX.MCS.Entity;
using TELNERIX.MCS.Entity.XML;
using TELNERIX.MCS.UI.ViewModels.ViewModel.DownLoadModel;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;

namespace TELNERIX.MCS.UI.Common
{
    /// <summary>
    /// SQL通信行
    /// </summary>
    public class SQLCommandText
    {
        /// <summary>
        /// 转义SQL文本中的单引号
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        private static string ToSqlText(object value)
        {
            // SQL escapes a single quote inside a quoted literal by doubling it, so a value such
            // as it's becomes it''s and the surrounding '{0}' pattern stays balanced. A null value
            // becomes an empty string, so a null field is stored as the text '' rather than SQL
            // NULL. Any non-null object, including numbers, bools and enums, is converted with
            // ToString before the quotes are doubled.
            return value == null ? "" : value.ToString().Replace("'", "''");
        }

        /// <summary>
        /// 通过订单号或者批次号查询板材ID
        /// </summary>
        /// <param name="str"></param>
        /// <param name="type">0：订单号 1：批次号</param>
        /// <returns></returns>
        public static string GetBoardIDListByOrderNoOrBatchNo(string str, int type = 0)
        {
            // Each ID is appended with a trailing comma, and the extra comma is trimmed once at
            // the end rather than being tested inside the loop.
            StringBuilder st = new StringBuilder();
            // The order-number query is the default, so any type other than 1, not only 0,
            // searches by OrderNo. DISTINCT keeps a board that holds several panels from being
            // listed more than once. The search value is passed through ToSqlText, so a quote in
            // an order or batch number does not break the literal.
            string text = string.Format("select distinct b.BoardID from PanelOffset b where b.OrderNo='{0}';", ToSqlText(str));
            // Only type 1 switches to the BatchNo filter; the two queries differ only in the
            // column they compare.
            if (type == 1)
            {
                text = string.Format("select distinct b.BoardID from PanelOffset b  where b.BatchNo='{0}';", ToSqlText(str));
            }
            // Only the first table of the returned DataSet is read, because the text holds a
            // single SELECT.
            DataTable dt = SQLiteHelper.Query(text).Tables[0];
            if (dt.Rows.Count > 0)
            {
                foreach (DataRow dr in dt.Rows)
                {
                    // A DBNull BoardID converts to an empty string when concatenated, which would
                    // leave an empty entry between two commas in the result.
                    st.Append(dr["BoardID"] + ",");
                }
            }
            // Example: rows B1 and B2 build the text "B1,B2,", and cutting off the last character
            // returns "B1,B2".
            string result = st.ToString();
            if (result.Length > 0)
            {
                return result.Substring(0, result.Length - 1);
            }
            // When no rows match, the builder stays empty, so the caller gets an empty string and
            // never null.
            return "";
        }

        /// <summary>
        /// 通过板件ID查询柜体
        /// </summary>
        /// <param name="cabinets"></param>
        /// <param name="panelID"></param>
        /// <returns></returns>
        public static Cabinet GetCabinetByPanelID(List<Cabinet> cabinets, string panelID)
        {
            // Walks the cabinets in list order and returns the first one whose own Panels list
            // holds a panel with exactly this ID. The comparison is ordinal and case-sensitive.
            // Only the direct Panels of each cabinet are searched, so a sub-panel nested inside
            // another panel is not found. A null cabinets list, or a cabinet whose Panels is null,
            // throws NullReferenceException.
            foreach (var item in cabinets)
            {
                foreach (var pel in item.Panels)
                {
                    if (pel.ID == panelID)
                    {
                        return item;
                    }
                }
            }
            // Reached when no cabinet matches or the list is empty, so callers must be ready for
            // null.
            return null;
        }

        /// <summary>
        /// 获取子板
        /// </summary>
        /// <param name="list"></param>
        /// <param name="panel"></param>
        /// <returns></returns>
        public static bool GetSubPanel(List<PanelEntity> list, PanelEntity panel)
        {
            // Flattens a panel tree into list level by level within each branch: all direct
            // children of a panel are appended as one block before any of their own children. For
            // a panel A with children B and C, where B has child D, the list gains B, C and then
            // D. A itself is never added. panel.Panels must not be null, because its Count is read
            // first.
            if (panel.Panels.Count > 0)
            {
                // The children are added before they are stamped by the loop below, but they are
                // the same objects, so the entries in list show the updated ParentID, IsSubBoard
                // and DoorDirection once the call returns.
                list.AddRange(panel.Panels);
                // Each child is stamped before the recursive call. This lets DoorDirection travel
                // down every level: a grandchild copies it from its parent, which has already
                // copied it from the top panel.
                panel.Panels.ForEach(p =>
                {
                    // For leaf children this ParentID does not last. The recursive call below
                    // reaches the else branch for a panel with no Panels and overwrites ParentID
                    // with that panel's ParentPanelID. Only children that have sub-panels of their
                    // own keep the parent's ID.
                    p.ParentID = panel.ID;
                    // The value 2 marks the panel as a sub-board. CreatePanelSql later writes this
                    // IsSubBoard value into the IsSubPanel column.
                    p.IsSubBoard = 2;
                    p.DoorDirection = panel.DoorDirection;
                    // The recursion stops at panels whose Panels list is empty. The return value
                    // of the inner calls is not used.
                    GetSubPanel(list, p);
                });
                // True tells the caller that list received at least one entry. On this path the
                // top-level panel's own ParentID is left unchanged.
                return true;
            }
            else
            {
                // A panel with no children takes ParentPanelID as its ParentID, whether it is the
                // top-level call or a leaf reached by recursion. This replaces any value set by
                // its parent's loop.
                panel.ParentID = panel.ParentPanelID;
                // False means nothing was added to list for this panel.
                return false;
            }
        }

        /// <summary>
        /// 构建滑轨王SQL语句
        /// </summary>
        /// <param name="cab"></param>
        /// <param name="sliding"></param>
        /// <param name="autoid"></param>
        /// <returns></returns>
        public static ArrayList CreateSlidingSql(Cabinet cab, SlidingEntity sliding, string autoid)
        {
            // All INSERTs for one sliding assembly are joined into a single string, so the
            // returned list has either one element or none.
            ArrayList list = new ArrayList();
            StringBuilder strSql = new StringBuilder();
            // The duplicate check keys on the order number, the sliding entity's uid and the
            // cabinet uid. When a row exists, the whole assembly is skipped, children included.
            // The check reads the database as it is at this moment, so statements still waiting in
            // lists returned earlier are not seen.
            bool exists = SQLiteHelper.Exists(string.Format(" select count(*) from [Sliding] where OrderNo='{0}' And uid='{1}' And CabinetID='{2}'", ToSqlText(cab.OrderNo), ToSqlText(sliding.uid), ToSqlText(cab.uid)));
            if (!exists)
            {
                // The root row is level 0. Its AutoID is the autoid passed in, and every level-1
                // row below uses that value as its ParentID. The tree is therefore linked through
                // AutoID values, while the uid column keeps each entity's own uid.
                strSql.Append("INSERT INTO Sliding(");
                strSql.Append("AutoID,");
                strSql.Append("CabinetID,");
                strSql.Append("OrderNo,");
                strSql.Append("BatchNo,");
                strSql.Append("uid,");
                strSql.Append("type,");
                strSql.Append("LevelID,");
                strSql.Append("ParentID,");
                strSql.Append("name,");
                strSql.Append("partNumber,");
                strSql.Append("subType,");
                strSql.Append("classType,");
                strSql.Append("isQuote,");
                strSql.Append("series,");
                strSql.Append("width,");
                strSql.Append("depth,");
                strSql.Append("height,");
                strSql.Append("materialName,");
                strSql.Append("specialValue,");
                strSql.Append("imgData,");
                strSql.Append("materialCategoryName)");
                strSql.Append(" VALUES (");
                // The root's AutoID is the caller's autoid. CreateCabinetSql supplies it as a
                // fresh GUID for each sliding entity.
                strSql.AppendFormat("'{0}',", ToSqlText(autoid));
                strSql.AppendFormat("'{0}',", ToSqlText(cab.uid));
                strSql.AppendFormat("'{0}',", ToSqlText(cab.OrderNo));
                strSql.AppendFormat("'{0}',", ToSqlText(cab.BatchNo));
                strSql.AppendFormat("'{0}',", ToSqlText(sliding.uid));
                strSql.AppendFormat("'{0}',", ToSqlText(sliding.type));
                // LevelID 0 together with the empty ParentID on the next line marks the top of the
                // tree.
                strSql.AppendFormat("{0},", 0);
                strSql.AppendFormat("'{0}',", "");
                strSql.AppendFormat("'{0}',", ToSqlText(sliding.name));
                strSql.AppendFormat("'{0}',", ToSqlText(sliding.partNumber));
                strSql.AppendFormat("'{0}',", ToSqlText(sliding.subType));
                strSql.AppendFormat("'{0}',", ToSqlText(sliding.classType));
                strSql.AppendFormat("'{0}',", ToSqlText(sliding.isQuote));
                strSql.AppendFormat("'{0}',", ToSqlText(sliding.series));
                // width, depth and height are written without quotes, so they reach the database
                // as numbers in whatever form their ToString produces.
                strSql.AppendFormat("{0},", sliding.width);
                strSql.AppendFormat("{0},", sliding.depth);
                strSql.AppendFormat("{0},", sliding.height);
                strSql.AppendFormat("'{0}',", ToSqlText(sliding.materialName));
                strSql.AppendFormat("'{0}',", ToSqlText(sliding.specialValue));
                // Only the root row carries imgData; none of the child INSERTs below list that
                // column.
                strSql.AppendFormat("'{0}',", ToSqlText(sliding.imgData));
                strSql.AppendFormat("'{0}'", ToSqlText(sliding.materialCategoryName));
                strSql.Append(");");

                // Rails are level 1 under the root. Each rail gets a fresh 32-character
                // hexadecimal GUID (format N, no hyphens) as its AutoID. Nothing is nested under a
                // rail, so that GUID is not used as a parent. A null RailEntitys collection makes
                // this foreach throw; the same holds for every child collection below.
                foreach (var item in sliding.RailEntitys)
                {
                    string uid = Guid.NewGuid().ToString("N");

                    strSql.Append("INSERT INTO Sliding(");
                    strSql.Append("AutoID,");
                    strSql.Append("CabinetID,");
                    strSql.Append("OrderNo,");
                    strSql.Append("BatchNo,");
                    strSql.Append("uid,");
                    strSql.Append("type,");
                    strSql.Append("LevelID,");
                    strSql.Append("ParentID,");
                    strSql.Append("name,");
                    strSql.Append("partNumber,");
                    strSql.Append("subType,");
                    strSql.Append("classType,");
                    strSql.Append("isQuote,");
                    strSql.Append("series,");
                    strSql.Append("width,");
                    strSql.Append("depth,");
                    strSql.Append("height,");
                    strSql.Append("materialName,");
                    strSql.Append("specialValue,");
                    strSql.Append("materialCategoryName)");
                    strSql.Append(" VALUES (");
                    strSql.AppendFormat("'{0}',", uid);
                    strSql.AppendFormat("'{0}',", ToSqlText(cab.uid));
                    strSql.AppendFormat("'{0}',", ToSqlText(cab.OrderNo));
                    strSql.AppendFormat("'{0}',", ToSqlText(cab.BatchNo));
                    strSql.AppendFormat("'{0}',", ToSqlText(item.uid));
                    strSql.AppendFormat("'{0}',", ToSqlText(item.type));
                    // Level 1 together with ParentID set to the root's autoid on the next line
                    // ties the rail to this assembly.
                    strSql.AppendFormat("{0},", 1);
                    strSql.AppendFormat("'{0}',", ToSqlText(autoid));
                    strSql.AppendFormat("'{0}',", ToSqlText(item.name));
                    strSql.AppendFormat("'{0}',", ToSqlText(item.partNumber));
                    strSql.AppendFormat("'{0}',", ToSqlText(item.subType));
                    strSql.AppendFormat("'{0}',", ToSqlText(item.classType));
                    strSql.AppendFormat("'{0}',", ToSqlText(item.isQuote));
                    strSql.AppendFormat("'{0}',", ToSqlText(item.series));
                    strSql.AppendFormat("{0},", item.width);
                    strSql.AppendFormat("{0},", item.depth);
                    strSql.AppendFormat("{0},", item.height);
                    strSql.AppendFormat("'{0}',", ToSqlText(item.materialName));
                    strSql.AppendFormat("'{0}',", ToSqlText(item.specialValue));
                    strSql.AppendFormat("'{0}'", ToSqlText(item.materialCategoryName));
                    strSql.Append(");");
                }

                // Bumpers are also level 1 under the root. Their column list differs from the
                // rails': it has no series or specialValue column and adds materialId.
                foreach (var item in sliding.BumperEntitys)
                {
                    string uid = Guid.NewGuid().ToString("N");

                    strSql.Append("INSERT INTO Sliding(");
                    strSql.Append("AutoID,");
                    strSql.Append("CabinetID,");
                    strSql.Append("OrderNo,");
                    strSql.Append("BatchNo,");
                    strSql.Append("uid,");
                    strSql.Append("type,");
                    strSql.Append("LevelID,");
                    strSql.Append("ParentID,");
                    strSql.Append("name,");
                    strSql.Append("partNumber,");
                    strSql.Append("subType,");
                    strSql.Append("classType,");
                    strSql.Append("isQuote,");
                    strSql.Append("width,");
                    strSql.Append("depth,");
                    strSql.Append("height,");
                    strSql.Append("materialName,");
                    strSql.Append("materialCategoryName,");
                    strSql.Append("materialId)");
                    strSql.Append(" VALUES (");
                    strSql.AppendFormat("'{0}',", uid);
                    strSql.AppendFormat("'{0}',", ToSqlText(cab.uid));
                    strSql.AppendFormat("'{0}',", ToSqlText(cab.OrderNo));
                    strSql.AppendFormat("'{0}',", ToSqlText(cab.BatchNo));
                    strSql.AppendFormat("'{0}',", ToSqlText(item.uid));
                    strSql.AppendFormat("'{0}',", ToSqlText(item.type));
                    // Bumpers use the same parent link as rails: level 1 and the root's autoid.
                    strSql.AppendFormat("{0},", 1);
                    strSql.AppendFormat("'{0}',", ToSqlText(autoid));
                    strSql.AppendFormat("'{0}',", ToSqlText(item.name));
                    strSql.AppendFormat("'{0}',", ToSqlText(item.partNumber));
                    strSql.AppendFormat("'{0}',", ToSqlText(item.subType));
                    strSql.AppendFormat("'{0}',", ToSqlText(item.classType));
                    strSql.AppendFormat("'{0}',", ToSqlText(item.isQuote));
                    strSql.AppendFormat("{0},", item.width);
                    strSql.AppendFormat("{0},", item.depth);
                    strSql.AppendFormat("{0},", item.height);
                    strSql.AppendFormat("'{0}',", ToSqlText(item.materialName));
                    strSql.AppendFormat("'{0}',", ToSqlText(item.materialCategoryName));
                    strSql.AppendFormat("'{0}'", ToSqlText(item.materialId));
                    strSql.Append(");");
                }

                // Sliding doors are level 1 under the root. The GUID generated here is kept in uid
                // because it becomes the ParentID of every door code, down transom, middle
                // trabecula, mullion and up transom row written inside this loop.
                foreach (var item in sliding.SlidingDoors)
                {
                    string uid = Guid.NewGuid().ToString("N");
                    strSql.Append("INSERT INTO Sliding(");
                    strSql.Append("AutoID,");
                    strSql.Append("CabinetID,");
                    strSql.Append("OrderNo,");
                    strSql.Append("BatchNo,");
                    strSql.Append("uid,");
                    strSql.Append("type,");
                    strSql.Append("LevelID,");
                    strSql.Append("ParentID,");
                    strSql.Append("name,");
                    strSql.Append("partNumber,");
                    strSql.Append("subType,");
                    strSql.Append("classType,");
                    strSql.Append("isQuote,");
                    strSql.Append("series,");
                    strSql.Append("width,");
                    strSql.Append("depth,");
                    strSql.Append("height,");
                    strSql.Append("materialName,");
                    strSql.Append("materialCategoryName,");
                    // Door rows are the first to add Grain, alongside specialValue and materialId.
                    strSql.Append("Grain,");
                    strSql.Append("specialValue,");
                    strSql.Append("materialId)");
                    strSql.Append(" VALUES (");
                    strSql.AppendFormat("'{0}',", uid);
                    strSql.AppendFormat("'{0}',", ToSqlText(cab.uid));
                    strSql.AppendFormat("'{0}',", ToSqlText(cab.OrderNo));
                    strSql.AppendFormat("'{0}',", ToSqlText(cab.BatchNo));
                    strSql.AppendFormat("'{0}',", ToSqlText(item.uid));
                    strSql.AppendFormat("'{0}',", ToSqlText(item.type));
                    // The door sits at level 1 under the root's autoid, like rails and bumpers.
                    strSql.AppendFormat("{0},", 1);
                    strSql.AppendFormat("'{0}',", ToSqlText(autoid));
                    strSql.AppendFormat("'{0}',", ToSqlText(item.name));
                    strSql.AppendFormat("'{0}',", ToSqlText(item.partNumber));
                    strSql.AppendFormat("'{0}',", ToSqlText(item.subType));
                    strSql.AppendFormat("'{0}',", ToSqlText(item.classType));
                    strSql.AppendFormat("'{0}',", ToSqlText(item.isQuote));
                    strSql.AppendFormat("'{0}',", ToSqlText(item.series));
                    strSql.AppendFormat("{0},", item.width);
                    strSql.AppendFormat("{0},", item.depth);
                    strSql.AppendFormat("{0},", item.height);
                    strSql.AppendFormat("'{0}',", ToSqlText(item.materialName));
                    strSql.AppendFormat("'{0}',", ToSqlText(item.materialCategoryName));
                    strSql.AppendFormat("'{0}',", ToSqlText(item.Grain));
                    strSql.AppendFormat("'{0}',", ToSqlText(item.specialValue));
                    strSql.AppendFormat("'{0}'", ToSqlText(item.materialId));
                    strSql.Append(");");

                    // Door codes are level 2 beneath this door. Each code's GUID is kept in duid
                    // so its cabinet boards can point to it.
                    foreach (var dce in item.DoorCodeEntitys)
                    {
                        string duid = Guid.NewGuid().ToString("N");

                        strSql.Append("INSERT INTO Sliding(");
                        strSql.Append("AutoID,");
                        strSql.Append("CabinetID,");
                        strSql.Append("OrderNo,");
                        strSql.Append("BatchNo,");
                        strSql.Append("uid,");
                        strSql.Append("type,");
                        strSql.Append("LevelID,");
                        strSql.Append("ParentID,");
                        strSql.Append("name,");
                        strSql.Append("partNumber,");
                        strSql.Append("subType,");
                        strSql.Append("classType,");
                        strSql.Append("isQuote,");
                        strSql.Append("series,");
                        strSql.Append("width,");
                        strSql.Append("depth,");
                        strSql.Append("height,");
                        strSql.Append("materialName,");
                        strSql.Append("materialCategoryName,");
                        strSql.Append("Grain,");
                        strSql.Append("specialValue,");
                        strSql.Append("materialId)");
                        strSql.Append(" VALUES (");
                        strSql.AppendFormat("'{0}',", duid);
                        strSql.AppendFormat("'{0}',", ToSqlText(cab.uid));
                        strSql.AppendFormat("'{0}',", ToSqlText(cab.OrderNo));
                        strSql.AppendFormat("'{0}',", ToSqlText(cab.BatchNo));
                        strSql.AppendFormat("'{0}',", ToSqlText(dce.uid));
                        strSql.AppendFormat("'{0}',", ToSqlText(dce.type));
                        // Level 2, with ParentID on the next line set to the door's generated uid,
                        // not to the door entity's own uid.
                        strSql.AppendFormat("{0},", 2);
                        strSql.AppendFormat("'{0}',", uid);
                        strSql.AppendFormat("'{0}',", ToSqlText(dce.name));
                        strSql.AppendFormat("'{0}',", ToSqlText(dce.partNumber));
                        strSql.AppendFormat("'{0}',", ToSqlText(dce.subType));
                        strSql.AppendFormat("'{0}',", ToSqlText(dce.classType));
                        strSql.AppendFormat("'{0}',", ToSqlText(dce.isQuote));
                        strSql.AppendFormat("'{0}',", ToSqlText(dce.series));
                        strSql.AppendFormat("{0},", dce.width);
                        strSql.AppendFormat("{0},", dce.depth);
                        strSql.AppendFormat("{0},", dce.height);
                        strSql.AppendFormat("'{0}',", ToSqlText(dce.materialName));
                        strSql.AppendFormat("'{0}',", ToSqlText(dce.materialCategoryName));
                        strSql.AppendFormat("'{0}',", ToSqlText(dce.Grain));
                        strSql.AppendFormat("'{0}',", ToSqlText(dce.specialValue));
                        strSql.AppendFormat("'{0}'", ToSqlText(dce.materialId));
                        strSql.Append(");");

                        // Cabinet boards are level 3, the deepest level written, and are parented
                        // to their door code's duid.
                        foreach (var cbe in dce.CabinetBoards)
                        {
                            string buid = Guid.NewGuid().ToString("N");

                            strSql.Append("INSERT INTO Sliding(");
                            strSql.Append("AutoID,");
                            strSql.Append("CabinetID,");
                            strSql.Append("OrderNo,");
                            strSql.Append("BatchNo,");
                            strSql.Append("uid,");
                            strSql.Append("type,");
                            strSql.Append("LevelID,");
                            strSql.Append("ParentID,");
                            strSql.Append("name,");
                            strSql.Append("partNumber,");
                            strSql.Append("subType,");
                            strSql.Append("classType,");
                            strSql.Append("isQuote,");
                            strSql.Append("series,");
                            strSql.Append("width,");
                            strSql.Append("depth,");
                            strSql.Append("height,");
                            strSql.Append("materialName,");
                            strSql.Append("materialCategoryName,");
                            strSql.Append("Grain,");
                            strSql.Append("specialValue,");
                            strSql.Append("materialId)");
                            strSql.Append(" VALUES (");
                            strSql.AppendFormat("'{0}',", buid);
                            strSql.AppendFormat("'{0}',", ToSqlText(cab.uid));
                            strSql.AppendFormat("'{0}',", ToSqlText(cab.OrderNo));
                            strSql.AppendFormat("'{0}',", ToSqlText(cab.BatchNo));
                            strSql.AppendFormat("'{0}',", ToSqlText(cbe.uid));
                            strSql.AppendFormat("'{0}',", ToSqlText(cbe.type));
                            // Level 3 rows point to the generated duid of the door code that
                            // contains them.
                            strSql.AppendFormat("{0},", 3);
                            strSql.AppendFormat("'{0}',", duid);
                            strSql.AppendFormat("'{0}',", ToSqlText(cbe.name));
                            strSql.AppendFormat("'{0}',", ToSqlText(cbe.partNumber));
                            strSql.AppendFormat("'{0}',", ToSqlText(cbe.subType));
                            strSql.AppendFormat("'{0}',", ToSqlText(cbe.classType));
                            strSql.AppendFormat("'{0}',", ToSqlText(cbe.isQuote));
                            strSql.AppendFormat("'{0}',", ToSqlText(cbe.series));
                            strSql.AppendFormat("{0},", cbe.width);
                            strSql.AppendFormat("{0},", cbe.depth);
                            strSql.AppendFormat("{0},", cbe.height);
                            strSql.AppendFormat("'{0}',", ToSqlText(cbe.materialName));
                            strSql.AppendFormat("'{0}',", ToSqlText(cbe.materialCategoryName));
                            strSql.AppendFormat("'{0}',", ToSqlText(cbe.Grain));
                            strSql.AppendFormat("'{0}',", ToSqlText(cbe.specialValue));
                            strSql.AppendFormat("'{0}'", ToSqlText(cbe.materialId));
                            strSql.Append(");");
                        }
                    }

                    // Down transoms become level-2 rows parented to the door's generated uid,
                    // beside the door codes rather than under them. They carry specialValue and
                    // materialId but no Grain column. Their GUID, uid1, is not used as a parent.
                    foreach (var dte in item.DownTransomEntitys)
                    {
                        string uid1 = Guid.NewGuid().ToString("N");

                        strSql.Append("INSERT INTO Sliding(");
                        strSql.Append("AutoID,");
                        strSql.Append("CabinetID,");
                        strSql.Append("OrderNo,");
                        strSql.Append("BatchNo,");
                        strSql.Append("uid,");
                        strSql.Append("type,");
                        strSql.Append("LevelID,");
                        strSql.Append("ParentID,");
                        strSql.Append("name,");
                        strSql.Append("partNumber,");
                        strSql.Append("subType,");
                        strSql.Append("classType,");
                        strSql.Append("isQuote,");
                        strSql.Append("series,");
                        strSql.Append("width,");
                        strSql.Append("depth,");
                        strSql.Append("height,");
                        strSql.Append("materialName,");
                        strSql.Append("materialCategoryName,");
                        strSql.Append("specialValue,");
                        strSql.Append("materialId)");
                        strSql.Append(" VALUES (");
                        strSql.AppendFormat("'{0}',", uid1);
                        strSql.AppendFormat("'{0}',", ToSqlText(cab.uid));
                        strSql.AppendFormat("'{0}',", ToSqlText(cab.OrderNo));
                        strSql.AppendFormat("'{0}',", ToSqlText(cab.BatchNo));
                        strSql.AppendFormat("'{0}',", ToSqlText(dte.uid));
                        strSql.AppendFormat("'{0}',", ToSqlText(dte.type));
                        // Parent is the door's uid from the enclosing loop, the same parent the
                        // door codes use.
                        strSql.AppendFormat("{0},", 2);
                        strSql.AppendFormat("'{0}',", uid);
                        strSql.AppendFormat("'{0}',", ToSqlText(dte.name));
                        strSql.AppendFormat("'{0}',", ToSqlText(dte.partNumber));
                        strSql.AppendFormat("'{0}',", ToSqlText(dte.subType));
                        strSql.AppendFormat("'{0}',", ToSqlText(dte.classType));
                        strSql.AppendFormat("'{0}',", ToSqlText(dte.isQuote));
                        strSql.AppendFormat("'{0}',", ToSqlText(dte.series));
                        strSql.AppendFormat("{0},", dte.width);
                        strSql.AppendFormat("{0},", dte.depth);
                        strSql.AppendFormat("{0},", dte.height);
                        strSql.AppendFormat("'{0}',", ToSqlText(dte.materialName));
                        strSql.AppendFormat("'{0}',", ToSqlText(dte.materialCategoryName));
                        strSql.AppendFormat("'{0}',", ToSqlText(dte.specialValue));
                        strSql.AppendFormat("'{0}'", ToSqlText(dte.materialId));
                        strSql.Append(");");
                    }

                    // Middle trabeculae use the same level-2 row shape and parent as the down
                    // transoms; only the source collection differs.
                    foreach (var mte in item.MiddleTrabeculaEntitys)
                    {
                        string uid1 = Guid.NewGuid().ToString("N");

                        strSql.Append("INSERT INTO Sliding(");
                        strSql.Append("AutoID,");
                        strSql.Append("CabinetID,");
                        strSql.Append("OrderNo,");
                        strSql.Append("BatchNo,");
                        strSql.Append("uid,");
                        strSql.Append("type,");
                        strSql.Append("LevelID,");
                        strSql.Append("ParentID,");
                        strSql.Append("name,");
                        strSql.Append("partNumber,");
                        strSql.Append("subType,");
                        strSql.Append("classType,");
                        strSql.Append("isQuote,");
                        strSql.Append("series,");
                        strSql.Append("width,");
                        strSql.Append("depth,");
                        strSql.Append("height,");
                        strSql.Append("materialName,");
                        strSql.Append("materialCategoryName,");
                        strSql.Append("specialValue,");
                        strSql.Append("materialId)");
                        strSql.Append(" VALUES (");
                        strSql.AppendFormat("'{0}',", uid1);
                        strSql.AppendFormat("'{0}',", ToSqlText(cab.uid));
                        strSql.AppendFormat("'{0}',", ToSqlText(cab.OrderNo));
                        strSql.AppendFormat("'{0}',", ToSqlText(cab.BatchNo));
                        strSql.AppendFormat("'{0}',", ToSqlText(mte.uid));
                        strSql.AppendFormat("'{0}',", ToSqlText(mte.type));
                        // Level 2 under the door's generated uid.
                        strSql.AppendFormat("{0},", 2);
                        strSql.AppendFormat("'{0}',", uid);
                        strSql.AppendFormat("'{0}',", ToSqlText(mte.name));
                        strSql.AppendFormat("'{0}',", ToSqlText(mte.partNumber));
                        strSql.AppendFormat("'{0}',", ToSqlText(mte.subType));
                        strSql.AppendFormat("'{0}',", ToSqlText(mte.classType));
                        strSql.AppendFormat("'{0}',", ToSqlText(mte.isQuote));
                        strSql.AppendFormat("'{0}',", ToSqlText(mte.series));
                        strSql.AppendFormat("{0},", mte.width);
                        strSql.AppendFormat("{0},", mte.depth);
                        strSql.AppendFormat("{0},", mte.height);
                        strSql.AppendFormat("'{0}',", ToSqlText(mte.materialName));
                        strSql.AppendFormat("'{0}',", ToSqlText(mte.materialCategoryName));
                        strSql.AppendFormat("'{0}',", ToSqlText(mte.specialValue));
                        strSql.AppendFormat("'{0}'", ToSqlText(mte.materialId));
                        strSql.Append(");");
                    }

                    // Mullions also become level-2 rows under the door, with the same columns as
                    // the transoms.
                    foreach (var me in item.MullionEntitys)
                    {
                        string uid1 = Guid.NewGuid().ToString("N");

                        strSql.Append("INSERT INTO Sliding(");
                        strSql.Append("AutoID,");
                        strSql.Append("CabinetID,");
                        strSql.Append("OrderNo,");
                        strSql.Append("BatchNo,");
                        strSql.Append("uid,");
                        strSql.Append("type,");
                        strSql.Append("LevelID,");
                        strSql.Append("ParentID,");
                        strSql.Append("name,");
                        strSql.Append("partNumber,");
                        strSql.Append("subType,");
                        strSql.Append("classType,");
                        strSql.Append("isQuote,");
                        strSql.Append("series,");
                        strSql.Append("width,");
                        strSql.Append("depth,");
                        strSql.Append("height,");
                        strSql.Append("materialName,");
                        strSql.Append("materialCategoryName,");
                        strSql.Append("specialValue,");
                        strSql.Append("materialId)");
                        strSql.Append(" VALUES (");
                        strSql.AppendFormat("'{0}',", uid1);
                        strSql.AppendFormat("'{0}',", ToSqlText(cab.uid));
                        strSql.AppendFormat("'{0}',", ToSqlText(cab.OrderNo));
                        strSql.AppendFormat("'{0}',", ToSqlText(cab.BatchNo));
                        strSql.AppendFormat("'{0}',", ToSqlText(me.uid));
                        strSql.AppendFormat("'{0}',", ToSqlText(me.type));
                        // Level 2 under the door's generated uid.
                        strSql.AppendFormat("{0},", 2);
                        strSql.AppendFormat("'{0}',", uid);
                        strSql.AppendFormat("'{0}',", ToSqlText(me.name));
                        strSql.AppendFormat("'{0}',", ToSqlText(me.partNumber));
                        strSql.AppendFormat("'{0}',", ToSqlText(me.subType));
                        strSql.AppendFormat("'{0}',", ToSqlText(me.classType));
                        strSql.AppendFormat("'{0}',", ToSqlText(me.isQuote));
                        strSql.AppendFormat("'{0}',", ToSqlText(me.series));
                        strSql.AppendFormat("{0},", me.width);
                        strSql.AppendFormat("{0},", me.depth);
                        strSql.AppendFormat("{0},", me.height);
                        strSql.AppendFormat("'{0}',", ToSqlText(me.materialName));
                        strSql.AppendFormat("'{0}',", ToSqlText(me.materialCategoryName));
                        strSql.AppendFormat("'{0}',", ToSqlText(me.specialValue));
                        strSql.AppendFormat("'{0}'", ToSqlText(me.materialId));
                        strSql.Append(");");
                    }

                    // Up transoms are the last level-2 group for each door and follow the same
                    // pattern.
                    foreach (var ute in item.UpTransomEntitys)
                    {
                        string uid1 = Guid.NewGuid().ToString("N");

                        strSql.Append("INSERT INTO Sliding(");
                        strSql.Append("AutoID,");
                        strSql.Append("CabinetID,");
                        strSql.Append("OrderNo,");
                        strSql.Append("BatchNo,");
                        strSql.Append("uid,");
                        strSql.Append("type,");
                        strSql.Append("LevelID,");
                        strSql.Append("ParentID,");
                        strSql.Append("name,");
                        strSql.Append("partNumber,");
                        strSql.Append("subType,");
                        strSql.Append("classType,");
                        strSql.Append("isQuote,");
                        strSql.Append("series,");
                        strSql.Append("width,");
                        strSql.Append("depth,");
                        strSql.Append("height,");
                        strSql.Append("materialName,");
                        strSql.Append("materialCategoryName,");
                        strSql.Append("specialValue,");
                        strSql.Append("materialId)");
                        strSql.Append(" VALUES (");
                        strSql.AppendFormat("'{0}',", uid1);
                        strSql.AppendFormat("'{0}',", ToSqlText(cab.uid));
                        strSql.AppendFormat("'{0}',", ToSqlText(cab.OrderNo));
                        strSql.AppendFormat("'{0}',", ToSqlText(cab.BatchNo));
                        strSql.AppendFormat("'{0}',", ToSqlText(ute.uid));
                        strSql.AppendFormat("'{0}',", ToSqlText(ute.type));
                        // Level 2 under the door's generated uid.
                        strSql.AppendFormat("{0},", 2);
                        strSql.AppendFormat("'{0}',", uid);
                        strSql.AppendFormat("'{0}',", ToSqlText(ute.name));
                        strSql.AppendFormat("'{0}',", ToSqlText(ute.partNumber));
                        strSql.AppendFormat("'{0}',", ToSqlText(ute.subType));
                        strSql.AppendFormat("'{0}',", ToSqlText(ute.classType));
                        strSql.AppendFormat("'{0}',", ToSqlText(ute.isQuote));
                        strSql.AppendFormat("'{0}',", ToSqlText(ute.series));
                        strSql.AppendFormat("{0},", ute.width);
                        strSql.AppendFormat("{0},", ute.depth);
                        strSql.AppendFormat("{0},", ute.height);
                        strSql.AppendFormat("'{0}',", ToSqlText(ute.materialName));
                        strSql.AppendFormat("'{0}',", ToSqlText(ute.materialCategoryName));
                        strSql.AppendFormat("'{0}',", ToSqlText(ute.specialValue));
                        strSql.AppendFormat("'{0}'", ToSqlText(ute.materialId));
                        strSql.Append(");");
                    }
                }
            }

            // The builder is empty only when the existence check found a row. An existing assembly
            // therefore yields an empty list rather than a list holding an empty string.
            if (strSql.ToString() != "")
                list.Add(strSql.ToString());
            return list;
        }

        /// <summary>
        /// 清除所有订单数据
        /// </summary>
        public static ArrayList DelAllData()
        {
            // Returns one string that deletes every row from fourteen tables, including BoardInfo
            // and PanelOffset as well as order, cabinet and panel data. No WHERE clause limits it
            // to one order.
            ArrayList list = new ArrayList();
            StringBuilder strSql = new StringBuilder();
            // The table order in this text has no parent-first or child-first pattern; the text
            // assumes no table constraint blocks any of these deletes.
            strSql.Append("Delete From BoardInfo;");
            strSql.Append("Delete From Cabinet;");
            strSql.Append("Delete From Edge;");
            strSql.Append("Delete From Handle;");
            strSql.Append("Delete From Line;");
            strSql.Append("Delete From Machining;");
            strSql.Append("Delete From Metal;");
            strSql.Append("Delete From OrderInfo;");
            strSql.Append("Delete From Panel;");
            strSql.Append("Delete From PanelOffset;");
            strSql.Append("Delete From Part;");
            strSql.Append("Delete From Sliding;");
            strSql.Append("Delete From Tables;");
            strSql.Append("Delete From baseLine;");

            // The builder always holds the DELETE text here, so the list always has exactly one
            // element. The check only follows the pattern of the other builders.
            if (strSql.ToString() != "")
                list.Add(strSql.ToString());
            return list;
        }

        /// <summary>
        /// 创建baseLine的sql
        /// </summary>
        /// <param name="bline"></param>
        /// <param name="autoid"></param>
        /// <returns></returns>
        public static ArrayList CreatebaseLineSql(LinesEntity bline, string autoid)
        {
            ArrayList list = new ArrayList();
            StringBuilder strSql = new StringBuilder();
            // A line counts as already stored when the same order has a line with this name.
            // CabinetUid is not part of the check, so when two cabinets in one order use the same
            // line name, only the first line is stored.
            bool exists = SQLiteHelper.Exists(string.Format(" select count(*) from [baseLine] where OrderNo='{0}' And Name='{1}'", ToSqlText(bline.OrderNo), ToSqlText(bline.name)));
            if (!exists)
            {

                // Every value in this INSERT goes through ToSqlText and is quoted, including
                // width, depth, height and standardLength, so the database receives them as text
                // literals.
                strSql.Append("INSERT INTO baseLine(");
                strSql.Append("AutoID,");
                strSql.Append("type,");
                strSql.Append("name,");
                strSql.Append("CabinetNo,");
                strSql.Append("CabinetPanelNo,");
                strSql.Append("PositionNumber,");
                strSql.Append("materialId,");
                strSql.Append("classType,");
                strSql.Append("isQuote,");
                strSql.Append("width,");
                strSql.Append("depth,");
                strSql.Append("height,");
                strSql.Append("partNumber,");
                strSql.Append("materialName,");
                strSql.Append("materialCategoryName,");
                strSql.Append("standardLength,");
                strSql.Append("specialValue,");
                strSql.Append("FXFA,");
                strSql.Append("CabinetUid,");
                strSql.Append("OrderNo)");
                strSql.Append(" VALUES (");
                strSql.AppendFormat("'{0}',", ToSqlText(autoid));
                strSql.AppendFormat("'{0}',", ToSqlText(bline.type));
                strSql.AppendFormat("'{0}',", ToSqlText(bline.name));
                strSql.AppendFormat("'{0}',", ToSqlText(bline.CabinetNo));
                strSql.AppendFormat("'{0}',", ToSqlText(bline.CabinetPanelNo));
                strSql.AppendFormat("'{0}',", ToSqlText(bline.PositionNumber));
                strSql.AppendFormat("'{0}',", ToSqlText(bline.materialId));
                strSql.AppendFormat("'{0}',", ToSqlText(bline.classType));
                strSql.AppendFormat("'{0}',", ToSqlText(bline.isQuote));
                strSql.AppendFormat("'{0}',", ToSqlText(bline.width));
                strSql.AppendFormat("'{0}',", ToSqlText(bline.depth));
                strSql.AppendFormat("'{0}',", ToSqlText(bline.height));
                strSql.AppendFormat("'{0}',", ToSqlText(bline.partNumber));
                strSql.AppendFormat("'{0}',", ToSqlText(bline.materialName));
                strSql.AppendFormat("'{0}',", ToSqlText(bline.materialCategoryName));
                strSql.AppendFormat("'{0}',", ToSqlText(bline.standardLength));
                strSql.AppendFormat("'{0}',", ToSqlText(bline.specialValue));
                strSql.AppendFormat("'{0}',", ToSqlText(bline.FXFA));
                strSql.AppendFormat("'{0}',", ToSqlText(bline.CabinetUid));
                // OrderNo is the last column. Together with name, it is what the existence check
                // above matches on.
                strSql.AppendFormat("'{0}'", ToSqlText(bline.OrderNo));
                strSql.Append(");");
            }
            if (strSql.ToString() != "")
                list.Add(strSql.ToString());
            return list;
        }
        /// <summary>
        /// 创建HandleSql语句
        /// </summary>
        /// <param name="he"></param>
        /// <param name="pe"></param>
        /// <param name="cab"></param>
        /// <param name="autoid"></param>
        /// <returns></returns>
        public static ArrayList CreateHandleSql(HandleEntity he, PanelEntity pe, Cabinet cab, string autoid)
        {
            ArrayList list = new ArrayList();
            StringBuilder strSql = new StringBuilder();
            // The key is batch, order, cabinet uid and panel uid, not the handle's own id or uid.
            // A panel therefore gets at most one Handle row, and any further handle for the same
            // panel is skipped.
            bool exists = SQLiteHelper.Exists(string.Format(" select count(*) from [Handle] where BatchNo='{0}' And OrderNo='{1}' And CabinetID='{2}' And PanelID='{3}'", ToSqlText(cab.BatchNo), ToSqlText(cab.OrderNo), ToSqlText(cab.uid), ToSqlText(pe.uid)));
            if (!exists)
            {
                strSql.Append("INSERT INTO Handle(");
                strSql.Append("AutoID,");
                strSql.Append("type,");
                strSql.Append("name,");
                strSql.Append("id,");
                strSql.Append("uid,");
                strSql.Append("handleDirection,");
                strSql.Append("partNumber,");
                strSql.Append("PanelID,");
                strSql.Append("CabinetID,");
                strSql.Append("BatchNo,");
                strSql.Append("OrderNo)");
                strSql.Append(" VALUES (");
                strSql.AppendFormat("'{0}',", ToSqlText(autoid));
                strSql.AppendFormat("'{0}',", ToSqlText(he.type));
                strSql.AppendFormat("'{0}',", ToSqlText(he.name));
                strSql.AppendFormat("'{0}',", ToSqlText(he.id));
                strSql.AppendFormat("'{0}',", ToSqlText(he.uid));
                strSql.AppendFormat("'{0}',", ToSqlText(he.handleDirection));
                strSql.AppendFormat("'{0}',", ToSqlText(he.partNumber));
                // PanelID is the panel's uid, the same value the check above compares.
                strSql.AppendFormat("'{0}',", ToSqlText(pe.uid));
                // CabinetID takes cab.Uid when cab.uid is null, empty or whitespace; otherwise it
                // takes cab.uid.
                strSql.AppendFormat("'{0}',", ToSqlText(string.IsNullOrWhiteSpace(cab.uid) ? cab.Uid : cab.uid));
                strSql.AppendFormat("'{0}',", ToSqlText(cab.BatchNo));
                strSql.AppendFormat("'{0}'", ToSqlText(cab.OrderNo));
                strSql.Append(");");
            }
            if (strSql.ToString() != "")
                list.Add(strSql.ToString());
            return list;
        }

        /// <summary>
        /// 创建Tables的sql
        /// </summary>
        /// <param name="tb"></param>
        /// <param name="autoid"></param>
        /// <returns></returns>
        public static ArrayList CreateTablesSql(TELNERIX.MCS.Entity.XML.Table tb, string autoid)
        {
            ArrayList list = new ArrayList();
            StringBuilder strSql = new StringBuilder();
            // A table counts as stored when the order already has a table with this name; no
            // cabinet is involved in the key.
            bool exists = SQLiteHelper.Exists(string.Format(" select count(*) from [Tables] where OrderNo='{0}' And name='{1}'", ToSqlText(tb.OrderNo), ToSqlText(tb.name)));
            if (!exists)
            {
                strSql.Append("INSERT INTO Tables(");
                strSql.Append("AutoID,");
                strSql.Append("type,");
                strSql.Append("name,");
                strSql.Append("classType,");
                strSql.Append("isQuote,");
                strSql.Append("width,");
                strSql.Append("depth,");
                strSql.Append("partNumber,");
                strSql.Append("D1,");
                strSql.Append("realWidth,");
                strSql.Append("realDepth,");
                strSql.Append("height,");
                strSql.Append("basinType,");
                strSql.Append("materialId,");
                strSql.Append("materialName,");
                strSql.Append("materialCategoryName,");
                strSql.Append("OrderNo)");
                strSql.Append(" VALUES (");
                strSql.AppendFormat("'{0}',", ToSqlText(autoid));
                strSql.AppendFormat("'{0}',", ToSqlText(tb.type));
                strSql.AppendFormat("'{0}',", ToSqlText(tb.name));
                strSql.AppendFormat("'{0}',", ToSqlText(tb.classType));
                // isQuote is a bool on this entity and is stored as an unquoted 1 or 0. Other
                // builders pass their isQuote through ToSqlText as quoted text.
                strSql.AppendFormat("{0},", tb.isQuote ? 1 : 0);
                // width, depth, realWidth, realDepth and height are the unquoted numbers in this
                // row. D1 and basinType go in as quoted text.
                strSql.AppendFormat("{0},", tb.width);
                strSql.AppendFormat("{0},", tb.depth);
                strSql.AppendFormat("'{0}',", ToSqlText(tb.partNumber));
                strSql.AppendFormat("'{0}',", ToSqlText(tb.D1));
                strSql.AppendFormat("{0},", tb.realWidth);
                strSql.AppendFormat("{0},", tb.realDepth);
                strSql.AppendFormat("{0},", tb.height);
                strSql.AppendFormat("'{0}',", ToSqlText(tb.basinType));
                strSql.AppendFormat("'{0}',", ToSqlText(tb.materialId));
                strSql.AppendFormat("'{0}',", ToSqlText(tb.materialName));
                strSql.AppendFormat("'{0}',", ToSqlText(tb.materialCategoryName));
                strSql.AppendFormat("'{0}'", ToSqlText(tb.OrderNo));
                strSql.Append(");");
            }
            if (strSql.ToString() != "")
                list.Add(strSql.ToString());
            return list;
        }

        /// <summary>
        /// 创建零件SQL语句
        /// </summary>
        /// <param name="cab"></param>
        /// <param name="part"></param>
        /// <param name="autoid"></param>
        /// <param name="parentid"></param>
        /// <returns></returns>
        public static ArrayList CreatePartSql(Cabinet cab, PartEntity part, string autoid, string parentid)
        {
            // Order and batch numbers come from the cabinet, not from the part, so every part row
            // is tied to the cabinet passed in.
            string orderno = cab.OrderNo;
            string batchno = cab.BatchNo;
            ArrayList list = new ArrayList();
            StringBuilder strSql = new StringBuilder();
            // The key is order, batch, cabinet uid and the part's ID. The part's UID column is
            // stored but not checked.
            bool exists = SQLiteHelper.Exists(string.Format(" select count(*) from [Part] where OrderNo='{0}' and BatchNo='{1}' AND CabinetID='{2}' And ID='{3}'", ToSqlText(orderno), ToSqlText(batchno), ToSqlText(cab.uid), ToSqlText(part.ID)));
            if (!exists)
            {
                strSql.Append("INSERT INTO Part(");
                strSql.Append("AutoID,");
                strSql.Append("ID,");
                strSql.Append("type,");
                strSql.Append("name,");
                strSql.Append("materialId,");
                strSql.Append("BasicMaterial,");
                strSql.Append("subType,");
                strSql.Append("Material,");
                strSql.Append("PartNumber,");
                strSql.Append("SubLevel,");
                strSql.Append("W,");
                strSql.Append("D,");
                strSql.Append("H,");
                strSql.Append("PX,");
                strSql.Append("PY,");
                strSql.Append("PZ,");
                strSql.Append("RX,");
                strSql.Append("RY,");
                strSql.Append("RZ,");
                strSql.Append("BLM,");
                strSql.Append("BRM,");
                strSql.Append("BUM,");
                strSql.Append("BDM,");
                strSql.Append("BFM,");
                strSql.Append("BBM,");
                strSql.Append("CabinetID,");
                strSql.Append("OrderNo,");
                strSql.Append("BatchNo,");
                strSql.Append("UID,");
                strSql.Append("ParentID)");
                strSql.Append(" VALUES (");
                strSql.AppendFormat("'{0}',", ToSqlText(autoid));
                strSql.AppendFormat("'{0}',", ToSqlText(part.ID));
                strSql.AppendFormat("'{0}',", ToSqlText(part.type));
                strSql.AppendFormat("'{0}',", ToSqlText(part.name));
                strSql.AppendFormat("'{0}',", ToSqlText(part.materialId));
                strSql.AppendFormat("'{0}',", ToSqlText(part.BasicMaterial));
                strSql.AppendFormat("'{0}',", ToSqlText(part.subType));
                strSql.AppendFormat("'{0}',", ToSqlText(part.Material));
                strSql.AppendFormat("'{0}',", ToSqlText(part.PartNumber));
                // SubLevel and all fifteen geometry values are written unquoted. part.ValuesEntity
                // must be non-null, or these lines throw NullReferenceException before any list is
                // returned.
                strSql.AppendFormat("{0},", part.SubLevel);
                strSql.AppendFormat("{0},", part.ValuesEntity.W);
                strSql.AppendFormat("{0},", part.ValuesEntity.D);
                strSql.AppendFormat("{0},", part.ValuesEntity.H);
                strSql.AppendFormat("{0},", part.ValuesEntity.PX);
                strSql.AppendFormat("{0},", part.ValuesEntity.PY);
                strSql.AppendFormat("{0},", part.ValuesEntity.PZ);
                strSql.AppendFormat("{0},", part.ValuesEntity.RX);
                strSql.AppendFormat("{0},", part.ValuesEntity.RY);
                strSql.AppendFormat("{0},", part.ValuesEntity.RZ);
                strSql.AppendFormat("{0},", part.ValuesEntity.BLM);
                strSql.AppendFormat("{0},", part.ValuesEntity.BRM);
                strSql.AppendFormat("{0},", part.ValuesEntity.BUM);
                strSql.AppendFormat("{0},", part.ValuesEntity.BDM);
                strSql.AppendFormat("{0},", part.ValuesEntity.BFM);
                strSql.AppendFormat("{0},", part.ValuesEntity.BBM);
                // CabinetID here is cab.uid with no fallback to Uid.
                strSql.AppendFormat("'{0}',", ToSqlText(cab.uid));
                strSql.AppendFormat("'{0}',", ToSqlText(orderno));
                strSql.AppendFormat("'{0}',", ToSqlText(batchno));
                strSql.AppendFormat("'{0}',", ToSqlText(part.UID));
                // ParentID is whatever the caller passes; this method does not take it from the
                // part.
                strSql.AppendFormat("'{0}'", ToSqlText(parentid));
                strSql.Append(");");
            }
            if (strSql.ToString() != "")
                list.Add(strSql.ToString());
            return list;
        }

        /// <summary>
        /// 创建板材SQL语句
        /// </summary>
        /// <param name="pe"></param>
        /// <param name="cab"></param>
        /// <param name="autoid"></param>
        /// <returns></returns>
        public static ArrayList CreatePanelSql(PanelEntity pe, Cabinet cab, string autoid)
        {
            // Order and batch numbers come from the cabinet and are reused by every edge,
            // machining and line row built for this panel.
            string orderno = cab.OrderNo;
            string batchno = cab.BatchNo;
            // cabuid prefers cab.uid and falls back to cab.Uid when uid is blank. The same value
            // is used both in the existence check and in the CabinetID column.
            string cabuid = (string.IsNullOrWhiteSpace(cab.uid) ? cab.Uid : cab.uid);

            ArrayList list = new ArrayList();
            StringBuilder strSql = new StringBuilder();
            // The key is panel uid, order, batch and cabinet. When a panel is already stored, its
            // edges and machining are skipped as well, because their loops sit inside this branch.
            bool exists = SQLiteHelper.Exists(string.Format(" select count(*) from Panel where uid='{0}' and OrderNo='{1}' and BatchNo='{2}' and CabinetID='{3}'", ToSqlText(pe.uid), ToSqlText(orderno), ToSqlText(batchno), ToSqlText(cabuid)));
            if (!exists)
            {
                // Each value below has a comment naming its column. priceP is parsed with
                // int.Parse: a blank priceP becomes 0, while non-numeric text, or a decimal such
                // as 12.5, throws FormatException and no list is returned. isOutsourcing is
                // written as '1' or '0'. IsSubPanel receives IsSubBoard, which GetSubPanel sets to
                // 2 for sub-boards.
                strSql.Append("INSERT INTO Panel(");
                strSql.Append("AutoID,");
                strSql.Append("uid,");
                strSql.Append("Id,");
                strSql.Append("ActualLength,");
                strSql.Append("ActualWidth,");
                strSql.Append("BasicMaterial,");
                strSql.Append("CabinetPanelNo,");
                strSql.Append("Category,");
                strSql.Append("CraftMark,");
                strSql.Append("DoorDirection,");
                strSql.Append("EdgeThickThickness,");
                strSql.Append("EdgeThinThickness,");
                strSql.Append("Grain,");
                strSql.Append("IsAccurate,");
                strSql.Append("IsProduce,");
                strSql.Append("Length,");
                strSql.Append("Material,");
                strSql.Append("Name,");
                strSql.Append("PartNumber,");
                strSql.Append("Thickness,");
                strSql.Append("Width,");
                strSql.Append("edgeMaterial,");
                strSql.Append("isOutsourcing,");
                strSql.Append("priceP,");
                strSql.Append("CabinetID,");
                strSql.Append("OrderNo,");
                strSql.Append("ParentID,");
                strSql.Append("IsSubPanel,");
                strSql.Append("thickLength,");
                strSql.Append("thinLength,");
                strSql.Append("BatchNo)");
                strSql.Append(" VALUES (");
                //自动编号
                strSql.AppendFormat("'{0}',", ToSqlText(autoid));
                //uid
                strSql.AppendFormat("'{0}',", ToSqlText(string.IsNullOrWhiteSpace(pe.uid) ? pe.Uid : pe.uid));
                //ID
                strSql.AppendFormat("'{0}',", ToSqlText(pe.ID));
                //ActualLength
                strSql.AppendFormat("{0},", pe.ActualLength);
                //ActualWidth
                strSql.AppendFormat("{0},", pe.ActualWidth);
                //BasicMaterial
                strSql.AppendFormat("'{0}',", ToSqlText(pe.BasicMaterial));
                //CabinetPanelNo
                strSql.AppendFormat("'{0}',", ToSqlText(pe.CabinetPanelNo));
                //Category
                strSql.AppendFormat("'{0}',", ToSqlText(pe.Category));
                //CraftMark
                strSql.AppendFormat("'{0}',", ToSqlText(pe.CraftMark));
                //DoorDirection
                strSql.AppendFormat("'{0}',", ToSqlText(pe.DoorDirection));
                //EdgeThickThickness
                strSql.AppendFormat("'{0}',", ToSqlText(pe.EdgeThickThickness));
                //EdgeThinThickness
                strSql.AppendFormat("'{0}',", ToSqlText(pe.EdgeThinThickness));
                //Grain
                strSql.AppendFormat("'{0}',", ToSqlText(pe.Grain));
                //IsAccurate
                strSql.AppendFormat("'{0}',", ToSqlText(pe.IsAccurate));
                //IsProduce
                strSql.AppendFormat("'{0}',", ToSqlText(pe.IsProduce));
                //Length
                strSql.AppendFormat("{0},", pe.Length);
                //Material
                strSql.AppendFormat("'{0}',", ToSqlText(pe.Material));
                //Name
                strSql.AppendFormat("'{0}',", ToSqlText(pe.Name));
                //PartNumber
                strSql.AppendFormat("'{0}',", ToSqlText(pe.PartNumber));
                //Thickness
                strSql.AppendFormat("{0},", pe.Thickness);
                //Width
                strSql.AppendFormat("{0},", pe.Width);
                //edgeMaterial
                strSql.AppendFormat("'{0}',", ToSqlText(pe.edgeMaterial));
                //isOutsourcing
                strSql.AppendFormat("'{0}',", pe.isOutsourcing ? 1 : 0);
                //priceP
                strSql.AppendFormat("{0},", string.IsNullOrWhiteSpace(pe.priceP) ? 0 : int.Parse(pe.priceP));
                //CabinetID
                strSql.AppendFormat("'{0}',", ToSqlText(cabuid));
                //OrderNo
                strSql.AppendFormat("'{0}',", ToSqlText(orderno));
                //ParentID
                strSql.AppendFormat("'{0}',", ToSqlText(pe.ParentID));
                //IsSubPanel
                strSql.AppendFormat("{0},", pe.IsSubBoard);
                //thickLength
                strSql.AppendFormat("{0},", pe.thickLength);
                //thinLength
                strSql.AppendFormat("{0},", pe.thinLength);
                //BatchNo
                strSql.AppendFormat("'{0}'", ToSqlText(batchno));
                // The panel's own INSERT is complete here, but it is added to list only at the
                // end, after the edge and machining statements.
                strSql.Append(");");

                // Each edge gets a new GUID as its AutoID, and CreateEdgeSql runs its own
                // existence check for each edge. A null EdgeEntityList or Machines collection
                // makes its foreach throw.
                foreach (var item in pe.EdgeEntityList)
                {
                    string uid = Guid.NewGuid().ToString("N");
                    // The edge builders receive the same cabinet, so the edge rows share this
                    // panel's order and batch numbers.
                    list.AddRange(CreateEdgeSql(pe, cab, item, uid));
                }

                // Each machining operation also gets a new GUID. CreateMachiningSql returns its
                // lines' INSERTs ahead of its own, so children stay ahead of parents in the list.
                foreach (var item in pe.Machines)
                {
                    string uid = Guid.NewGuid().ToString("N");
                    list.AddRange(CreateMachiningSql(pe, cab, item, uid));
                }
            }
            // Example: a new panel with two edges and one machining that has one line gives the
            // list edge, edge, line, machining, panel.
            if (strSql.ToString() != "")
                list.Add(strSql.ToString());
            return list;
        }

        /// <summary>
        /// 创建Machining中的Line
        /// </summary>
        /// <param name="pe"></param>
        /// <param name="mac"></param>
        /// <param name="line"></param>
        /// <param name="autoid"></param>
        /// <returns></returns>
        public static ArrayList CreateLineSql(PanelEntity pe, Cabinet cab, MachiningEntity mac, LineEntity line, string autoid)
        {
            // Order and batch come from the cabinet, while the panel and machining supply the keys
            // that link the line to them.
            string orderno = cab.OrderNo;
            string batchno = cab.BatchNo;
            ArrayList list = new ArrayList();
            StringBuilder strSql = new StringBuilder();
            // A line is identified by its LineID within one order, batch, panel uid and machining
            // ID.
            bool exists = SQLiteHelper.Exists(string.Format(" select count(*) from Line where LineID='{0}' and OrderNo='{1}' and BatchNo='{2}' and PanelID='{3}' And MachiningID='{4}'", ToSqlText(line.LineID), ToSqlText(orderno), ToSqlText(batchno), ToSqlText(pe.uid), ToSqlText(mac.ID)));
            if (!exists)
            {
                strSql.Append("INSERT INTO Line(");
                strSql.Append("AutoID,");
                strSql.Append("LineID,");
                strSql.Append("Angle,");
                strSql.Append("EndX,");
                strSql.Append("EndY,");
                strSql.Append("Thickness,");
                strSql.Append("MachiningID,");
                strSql.Append("PanelID,");
                strSql.Append("OrderNo,");
                strSql.Append("BatchNo)");
                // Angle, EndX and Thickness are written unquoted. PanelID prefers pe.uid and falls
                // back to pe.Uid when uid is blank.
                strSql.Append(" VALUES (");
                //自动编号
                strSql.AppendFormat("'{0}',", ToSqlText(autoid));
                //LineID
                strSql.AppendFormat("'{0}',", ToSqlText(line.LineID));
                //Angle
                strSql.AppendFormat("{0},", line.Angle);
                //EndX
                strSql.AppendFormat("{0},", line.EndX);
                //EndY
                strSql.AppendFormat("'{0}',", ToSqlText(line.EndY));
                //Thickness
                strSql.AppendFormat("{0},", line.Thickness);
                //MachiningID
                strSql.AppendFormat("'{0}',", ToSqlText(mac.ID));
                //PanelID
                strSql.AppendFormat("'{0}',", ToSqlText(string.IsNullOrWhiteSpace(pe.uid) ? pe.Uid : pe.uid));
                //OrderNo
                strSql.AppendFormat("'{0}',", ToSqlText(orderno));
                //BatchNo
                strSql.AppendFormat("'{0}'", ToSqlText(batchno));
                strSql.Append(");");
            }
            if (strSql.ToString() != "")
                list.Add(strSql.ToString());
            // Returns an empty list when the line already exists, or a list with one INSERT.
            return list;
        }

        /// <summary>
        /// 创建Machining的SQL语句
        /// </summary>
        /// <param name="pe"></param>
        /// <param name="mac"></param>
        /// <param name="autoid"></param>
        /// <returns></returns>
        public static ArrayList CreateMachiningSql(PanelEntity pe, Cabinet cab, MachiningEntity mac, string autoid)
        {
            // Order and batch come from the cabinet and are passed on to every line this machining
            // produces.
            string orderno = cab.OrderNo;
            string batchno = cab.BatchNo;

            ArrayList list = new ArrayList();
            StringBuilder strSql = new StringBuilder();
            // The key is the machining ID within order, batch and panel uid.
            bool exists = SQLiteHelper.Exists(string.Format(" select count(*) from Machining where ID='{0}' and OrderNo='{1}' and BatchNo='{2}' and PanelID='{3}'", ToSqlText(mac.ID), ToSqlText(orderno), ToSqlText(batchno), ToSqlText(pe.uid)));
            if (!exists)
            {
                strSql.Append("INSERT INTO Machining(");
                strSql.Append("AutoID,");
                strSql.Append("ID,");
                strSql.Append("Depth,");
                strSql.Append("Diameter,");
                strSql.Append("Face,");
                strSql.Append("HoleType,");
                strSql.Append("IsGenCode,");
                strSql.Append("Type,");
                strSql.Append("X,");
                strSql.Append("Y,");
                strSql.Append("Z,");
                strSql.Append("PanelID,");
                strSql.Append("ToolName,");
                strSql.Append("Width,");
                strSql.Append("OrderNo,");
                strSql.Append("BatchNo)");
                // Depth, Diameter, IsGenCode, Type, X, Y, Z and Width are written unquoted. Face,
                // HoleType and ToolName go in as quoted text. PanelID uses the same uid-then-Uid
                // fallback as the other panel children.
                strSql.Append(" VALUES (");
                //自动编号
                strSql.AppendFormat("'{0}',", ToSqlText(autoid));
                //ID
                strSql.AppendFormat("'{0}',", ToSqlText(mac.ID));
                //Depth
                strSql.AppendFormat("{0},", mac.Depth);
                //Diameter
                strSql.AppendFormat("{0},", mac.Diameter);
                //Face
                strSql.AppendFormat("'{0}',", ToSqlText(mac.Face));
                //HoleType
                strSql.AppendFormat("'{0}',", ToSqlText(mac.HoleType));
                //IsGenCode
                strSql.AppendFormat("{0},", mac.IsGenCode);
                //Type
                strSql.AppendFormat("{0},", mac.Type);
                //X
                strSql.AppendFormat("{0},", mac.X);
                //Y
                strSql.AppendFormat("{0},", mac.Y);
                //Z
                strSql.AppendFormat("{0},", mac.Z);
                //PanelID
                strSql.AppendFormat("'{0}',", ToSqlText(string.IsNullOrWhiteSpace(pe.uid) ? pe.Uid : pe.uid));
                //ToolName
                strSql.AppendFormat("'{0}',", ToSqlText(mac.ToolName));
                //Width
                strSql.AppendFormat("{0},", mac.Width);
                //OrderNo
                strSql.AppendFormat("'{0}',", ToSqlText(orderno));
                //BatchNo
                strSql.AppendFormat("'{0}'", ToSqlText(batchno));
                strSql.Append(");");


                // Lines are built only for a new machining row. Each line gets a new GUID as its
                // AutoID, and CreateLineSql checks each one against existing rows. A null Lines
                // collection makes this foreach throw.
                foreach (var item in mac.Lines)
                {
                    string uid = Guid.NewGuid().ToString("N");
                    list.AddRange(CreateLineSql(pe, cab, mac, item, uid));
                }

            }
            // The machining INSERT is added after its lines' statements, following the
            // children-first order used throughout.
            if (strSql.ToString() != "")
                list.Add(strSql.ToString());
            return list;
        }

        /// <summary>
        /// 创建EdgeSql语句
        /// </summary>
        /// <param name="pe"></param>
        /// <param name="cab"></param>
        /// <param name="edge"></param>
        /// <param name="autoid"></param>
        /// <returns></returns>
        public static ArrayList CreateEdgeSql(PanelEntity pe, Cabinet cab, EdgeEntity edge, string autoid)
        {
            string orderno = cab.OrderNo;
            string batchno = cab.BatchNo;

            ArrayList list = new ArrayList();
            StringBuilder strSql = new StringBuilder();

            // An edge is matched on LindID (the column name as it stands) within order, batch and
            // panel uid.
            bool exists = SQLiteHelper.Exists(string.Format(" select count(*) from Edge where LindID='{0}' and OrderNo='{1}' and BatchNo='{2}' and PanelID='{3}'", ToSqlText(edge.LindID), ToSqlText(orderno), ToSqlText(batchno), ToSqlText(pe.uid)));
            if (!exists)
            {

                strSql.Append("INSERT INTO Edge(");
                strSql.Append("AutoID,");
                strSql.Append("LindID,");
                strSql.Append("CentralAngle,");
                strSql.Append("EdgeType,");
                strSql.Append("Face,");
                strSql.Append("Length,");
                strSql.Append("Pre_Milling,");
                strSql.Append("Thickness,");
                strSql.Append("X,");
                strSql.Append("Y,");
                strSql.Append("PanelID,");
                strSql.Append("OrderNo,");
                strSql.Append("BatchNo)");
                // CentralAngle, EdgeType, Face and Pre_Milling go in as quoted text. Length,
                // Thickness, X and Y are written unquoted.
                strSql.Append(" VALUES (");
                //AutoID
                strSql.AppendFormat("'{0}',", ToSqlText(autoid));
                //LindID
                strSql.AppendFormat("'{0}',", ToSqlText(edge.LindID));
                //CentralAngle
                strSql.AppendFormat("'{0}',", ToSqlText(edge.CentralAngle));
                //EdgeType
                strSql.AppendFormat("'{0}',", ToSqlText(edge.EdgeType));
                //Face
                strSql.AppendFormat("'{0}',", ToSqlText(edge.Face));
                //Length
                strSql.AppendFormat("{0},", edge.Length);
                //Pre_Milling
                strSql.AppendFormat("'{0}',", ToSqlText(edge.Pre_Milling));
                //Thickness
                strSql.AppendFormat("{0},", edge.Thickness);
                //X
                strSql.AppendFormat("{0},", edge.X);
                //Y
                strSql.AppendFormat("{0},", edge.Y);
                //PanelID
                strSql.AppendFormat("'{0}',", ToSqlText(string.IsNullOrWhiteSpace(pe.uid) ? pe.Uid : pe.uid));
                //OrderNo
                strSql.AppendFormat("'{0}',", ToSqlText(orderno));
                //BatchNo
                strSql.AppendFormat("'{0}'", ToSqlText(batchno));
                strSql.Append(");");
            }
            if (strSql.ToString() != "")
                list.Add(strSql.ToString());
            // The list holds one INSERT for a new edge and is empty otherwise.
            return list;
        }

        /// <summary>
        /// 创建cabinetSql语句
        /// </summary>
        /// <param name="cab"></param>
        /// <param name="autoid"></param>
        /// <returns></returns>
        public static ArrayList CreateCabinetSql(Cabinet cab, string autoid)
        {
            // Order and batch numbers are read once and used both in the existence check and in
            // the inserted row.
            string orderno = cab.OrderNo;
            string batchno = cab.BatchNo;
            ArrayList list = new ArrayList();
            StringBuilder strSql = new StringBuilder();
            // The key is order, batch and cabinet uid. When the cabinet exists, its sliding
            // assemblies are not processed either, because their loop is inside this branch.
            bool exists = SQLiteHelper.Exists(string.Format(" select count(*) from [Cabinet] where OrderNo='{0}' and BatchNo='{1}' AND uid='{2}'", ToSqlText(orderno), ToSqlText(batchno), ToSqlText(cab.uid)));
            if (!exists)
            {
                strSql.Append("INSERT INTO Cabinet(");
                strSql.Append("AutoID,");
                strSql.Append("uid,");
                strSql.Append("Id,");
                strSql.Append("BasicMaterial,");
                strSql.Append("BatchNo,");
                strSql.Append("CabinetNo,");
                strSql.Append("CabinetType,");
                strSql.Append("CraftMark,");
                strSql.Append("CustomAddress,");
                strSql.Append("Customer,");
                strSql.Append("DeliveryDate,");
                strSql.Append("DisOrderNickName,");
                strSql.Append("DiyOrderNo,");
                strSql.Append("Height,");
                strSql.Append("ItemNo,");
                strSql.Append("Length,");
                strSql.Append("Material,");
                strSql.Append("Name,");
                strSql.Append("OrderDate,");
                strSql.Append("OrderName,");
                strSql.Append("OrderNo,");
                strSql.Append("PartNumber,");
                strSql.Append("RoomName,");
                strSql.Append("ShopName,");
                strSql.Append("SignUserNickName,");
                strSql.Append("Tel,");
                strSql.Append("Width,");
                strSql.Append("contactAddress,");
                strSql.Append("contactRealName,");
                strSql.Append("contactWay)");
                // Height, Length and Width are the only unquoted values. Dates such as
                // DeliveryDate and OrderDate are written as quoted text through ToSqlText.
                strSql.Append(" VALUES (");
                strSql.AppendFormat("'{0}',", ToSqlText(autoid));
                // The uid column takes cab.uid, or cab.Uid when uid is null, empty or whitespace.
                strSql.AppendFormat("'{0}',", ToSqlText(string.IsNullOrWhiteSpace(cab.uid) ? cab.Uid : cab.uid));
                strSql.AppendFormat("'{0}',", ToSqlText(cab.Id));
                //BasicMaterial
                strSql.AppendFormat("'{0}',", ToSqlText(cab.BasicMaterial));
                //BatchNo
                strSql.AppendFormat("'{0}',", ToSqlText(cab.BatchNo));
                //CabinetNo
                strSql.AppendFormat("'{0}',", ToSqlText(cab.CabinetNo));
                //CabinetType
                strSql.AppendFormat("'{0}',", ToSqlText(cab.CabinetType));
                //CraftMark
                strSql.AppendFormat("'{0}',", ToSqlText(cab.CraftMark));
                //CustomAddress
                strSql.AppendFormat("'{0}',", ToSqlText(cab.CustomAddress));
                //Customer
                strSql.AppendFormat("'{0}',", ToSqlText(cab.Customer));
                //DeliveryDate
                strSql.AppendFormat("'{0}',", ToSqlText(cab.DeliveryDate));
                //DisOrderNickName
                strSql.AppendFormat("'{0}',", ToSqlText(cab.DisOrderNickName));
                //DiyOrderNo
                strSql.AppendFormat("'{0}',", ToSqlText(cab.DiyOrderNo));
                //Height
                strSql.AppendFormat("{0},", cab.Height);
                //ItemNo
                strSql.AppendFormat("'{0}',", ToSqlText(cab.ItemNo));
                //Length
                strSql.AppendFormat("{0},", cab.Length);
                //Material
                strSql.AppendFormat("'{0}',", ToSqlText(cab.Material));
                //Name
                strSql.AppendFormat("'{0}',", ToSqlText(cab.Name));
                //OrderDate
                strSql.AppendFormat("'{0}',", ToSqlText(cab.OrderDate));
                //OrderName
                strSql.AppendFormat("'{0}',", ToSqlText(cab.OrderName));
                //OrderNo
                strSql.AppendFormat("'{0}',", ToSqlText(cab.OrderNo));
                //PartNumber
                strSql.AppendFormat("'{0}',", ToSqlText(cab.PartNumber));
                //RoomName
                strSql.AppendFormat("'{0}',", ToSqlText(cab.RoomName));
                //ShopName
                strSql.AppendFormat("'{0}',", ToSqlText(cab.ShopName));
                //SignUserNickName
                strSql.AppendFormat("'{0}',", ToSqlText(cab.SignUserNickName));
                //Tel
                strSql.AppendFormat("'{0}',", ToSqlText(cab.Tel));
                //Width
                strSql.AppendFormat("{0},", cab.Width);
                //contactAddress
                strSql.AppendFormat("'{0}',", ToSqlText(cab.contactAddress));
                //contactRealName
                strSql.AppendFormat("'{0}',", ToSqlText(cab.contactRealName));
                //contactWay
                strSql.AppendFormat("'{0}'", ToSqlText(cab.contactWay));
                // This method writes no panel, part, metal or handle rows; the only children it
                // adds are sliding assemblies.
                strSql.Append(");");

                //创建滑轨王
                foreach (var item in cab.SlidingEntitys)
                {
                    // Each sliding assembly gets a GUID that becomes its root AutoID and the
                    // ParentID of its level-1 rows. All sliding statements come before the cabinet
                    // INSERT in the returned list. A null SlidingEntitys collection makes this
                    // foreach throw.
                    string uid = Guid.NewGuid().ToString("N");
                    list.AddRange(CreateSlidingSql(cab, item, uid));
                }
            }
            if (strSql.ToString() != "")
                list.Add(strSql.ToString());
            return list;
        }

        /// <summary>
        /// 创建订单数据
        /// </summary>
        /// <param name="model"></param>
        /// <param name="autoID"></param>
        /// <returns></returns>
        public static ArrayList CreateOrderSql(SaleOrderModel model, string autoID)
        {
            ArrayList list = new ArrayList();
            StringBuilder strSql = new StringBuilder();
            // An order row is unique per pair of OrderNo and BatchNo, so one order number can hold
            // several batches.
            bool exists = SQLiteHelper.Exists(string.Format(" select count(*)  from OrderInfo where OrderNo='{0}'and BatchNo='{1}'", ToSqlText(model.OrderNo), ToSqlText(model.BatchNo)));
            if (!exists)
            {
                strSql.Append("INSERT INTO OrderInfo(");
                strSql.Append("AutoID,");
                strSql.Append("OrderName,");
                strSql.Append("OrderNo,");
                strSql.Append("DiyOrderNo,");
                strSql.Append("Customer,");
                strSql.Append("Tel,");
                strSql.Append("OrderDate,");
                strSql.Append("DisOrderNickName,");
                strSql.Append("CraftMark,");
                strSql.Append("CustomAddress,");
                strSql.Append("ContactAddress,");
                strSql.Append("ContactWay,");
                strSql.Append("Address,");
                strSql.Append("ContactRealName,");
                strSql.Append("DeliveryDate,");
                strSql.Append("Comment,");
                strSql.Append("BatchNo");
                // Every value that follows is quoted text, including OrderDate and DeliveryDate.
                strSql.Append(" ) VALUES (");
                strSql.AppendFormat("'{0}',", ToSqlText(autoID));            //AutoID
                strSql.AppendFormat("'{0}',", ToSqlText(model.OrderName));   //OrderName
                strSql.AppendFormat("'{0}',", ToSqlText(model.OrderNo));     //OrderNo
                strSql.AppendFormat("'{0}',", ToSqlText(model.DiyOrderNo));  //DiyOrderNo
                strSql.AppendFormat("'{0}',", ToSqlText(model.Customer));    //Customer
                strSql.AppendFormat("'{0}',", ToSqlText(model.Tel));    //Tel
                strSql.AppendFormat("'{0}',", ToSqlText(model.OrderDate));    //OrderDate
                strSql.AppendFormat("'{0}',", ToSqlText(model.DisOrderNickName));  //DisOrderNickName
                strSql.AppendFormat("'{0}',", ToSqlText(model.CraftMark));  //CraftMark
                strSql.AppendFormat("'{0}',", ToSqlText(model.CustomAddress));  //CustomAddress
                strSql.AppendFormat("'{0}',", ToSqlText(model.contactAddress));  //ContactAddress
                strSql.AppendFormat("'{0}',", ToSqlText(model.contactWay));  //contactWay
                strSql.AppendFormat("'{0}',", ToSqlText(model.Address));  //Address
                strSql.AppendFormat("'{0}',", ToSqlText(model.contactRealName));  //contactRealName
                strSql.AppendFormat("'{0}',", ToSqlText(model.DeliveryDate));  //DeliveryDate
                strSql.AppendFormat("'{0}',", ToSqlText(model.Comment));  //Comment
                strSql.AppendFormat("'{0}'", ToSqlText(model.BatchNo));   //BatchNo
                strSql.Append(");");
            }
            if (strSql.ToString() != "")
                list.Add(strSql.ToString());
            // The list is empty when the order and batch pair already exists.
            return list;
        }

        /// <summary>
        /// 创建Metal的SQL语句
        /// </summary>
        /// <param name="metal"></param>
        /// <param name="cab"></param>
        /// <param name="autoid"></param>
        /// <param name="parentid"></param>
        /// <param name="category"></param>
        /// <returns></returns>
        public static ArrayList CreateMetalSql(MetalEntity metal, Cabinet cab, string autoid, string parentid, string category)
        {
            // Order and batch come from the cabinet, not from the metal entity.
            string orderno = cab.OrderNo;
            string batchno = cab.BatchNo;

            ArrayList list = new ArrayList();
            StringBuilder strSql = new StringBuilder();
            // Category is part of the key, so the same metal Id in the same cabinet can be stored
            // once per category. The check compares CabinetID with cab.uid.
            bool exists = SQLiteHelper.Exists(string.Format(" select count(*) from Metal where Id='{0}' AND CabinetID='{1}' AND OrderNo='{2}' and BatchNo='{3}' And Category='{4}'", ToSqlText(metal.Id), ToSqlText(cab.uid), ToSqlText(orderno), ToSqlText(batchno), ToSqlText(category)));
            if (!exists)
            {
                strSql.Append("INSERT INTO Metal(");
                strSql.Append("AutoID,");
                strSql.Append("Id,");
                strSql.Append("Name,");
                strSql.Append("CraftMark,");
                strSql.Append("Num,");
                strSql.Append("PartNumber,");
                strSql.Append("Style,");
                strSql.Append("Unit,");
                strSql.Append("height,");
                strSql.Append("length,");
                strSql.Append("subType,");
                strSql.Append("type,");
                strSql.Append("width,");
                strSql.Append("CabinetID,");
                strSql.Append("OrderNo,");
                strSql.Append("ParentID,");
                strSql.Append("Category,");
                strSql.Append("BatchNo)");
                strSql.Append(" VALUES (");
                strSql.AppendFormat("'{0}',", ToSqlText(autoid));                //AutoID
                strSql.AppendFormat("'{0}',", ToSqlText(metal.Id));              //Id
                strSql.AppendFormat("'{0}',", ToSqlText(metal.Name));            //Name
                strSql.AppendFormat("'{0}',", ToSqlText(metal.CraftMark));       //CraftMark
                // Num, height, length and width are the unquoted numeric values in this row.
                strSql.AppendFormat("{0},", metal.Num);               //Num
                strSql.AppendFormat("'{0}',", ToSqlText(metal.PartNumber));       //PartNumber
                strSql.AppendFormat("'{0}',", ToSqlText(metal.Style));           //Style
                strSql.AppendFormat("'{0}',", ToSqlText(metal.Unit));            //Unit
                strSql.AppendFormat("{0},", metal.height);            //height
                strSql.AppendFormat("{0},", metal.length);            //length
                strSql.AppendFormat("'{0}',", ToSqlText(metal.subType));         //subType
                strSql.AppendFormat("'{0}',", ToSqlText(metal.type));            //type
                strSql.AppendFormat("{0},", metal.width);             //width
                // CabinetID prefers cab.uid and falls back to cab.Uid when uid is blank.
                strSql.AppendFormat("'{0}',", ToSqlText(string.IsNullOrWhiteSpace(cab.uid) ? cab.Uid : cab.uid));      //CabinetID
                strSql.AppendFormat("'{0}',", ToSqlText(orderno));               //OrderNo
                // ParentID and Category are the caller's arguments and are stored as given.
                strSql.AppendFormat("'{0}',", ToSqlText(parentid));              //ParentID
                strSql.AppendFormat("'{0}',", ToSqlText(category));              //Category
                strSql.AppendFormat("'{0}'", ToSqlText(batchno));                //BatchNo
                strSql.Append(");");
            }
            if (strSql.ToString() != "")
                list.Add(strSql.ToString());
            return list;
        }

        /// <summary>
        /// 创建序列表SQL语句
        /// </summary>
        /// <param name="board"></param>
        /// <param name="autoid"></param>
        /// <param name="count"></param>
        /// <returns></returns>
        public static ArrayList CreateBoardInfoSql(BoardInfo board, string autoid, int count)
        {
            // count is used only to build the BoardIndex text at the end of the row.
            ArrayList list = new ArrayList();
            StringBuilder strSql = new StringBuilder();
            // A board is matched only on BoardID, across all orders and batches, so the same
            // BoardID from a later order is skipped.
            bool exists = SQLiteHelper.Exists(string.Format(" select count(*) from BoardInfo where BoardID='{0}'", ToSqlText(board.BoardID)));
            if (!exists)
            {
                strSql.Append("INSERT INTO BoardInfo(");
                strSql.Append("AutoID,");
                strSql.Append("BoardID,");
                strSql.Append("TaskIndex,");
                // Index is in brackets because INDEX is an SQL keyword and cannot be used as a
                // bare column name.
                strSql.Append("[Index],");
                strSql.Append("UseRate,");
                strSql.Append("BoardName,");
                strSql.Append("Material,");
                strSql.Append("Length,");
                strSql.Append("Width,");
                strSql.Append("Thickness,");
                strSql.Append("Color,");
                strSql.Append("PartDistane,");
                strSql.Append("PanelCount,");
                strSql.Append("IsCurrent,");
                strSql.Append("BoardIndex)");
                // Index must parse as an integer for its own column; a non-numeric value throws
                // FormatException before any list is returned. PartDistane receives
                // board.Deburing, PanelCount is the number of entries in PanelList, and IsCurrent
                // is always 1.
                strSql.Append(" VALUES (");

                //自动编号
                strSql.AppendFormat("'{0}',", ToSqlText(autoid));
                //BoardID
                strSql.AppendFormat("'{0}',", ToSqlText(board.BoardID));
                //TaskIndex
                strSql.AppendFormat("{0},", board.TaskIndex);
                //Index
                strSql.AppendFormat("{0},", int.Parse(board.Index));
                //UseRate
                strSql.AppendFormat("'{0}',", ToSqlText(board.UseRate));
                //BoardName
                strSql.AppendFormat("'{0}',", ToSqlText(board.BoardName));
                //Material
                strSql.AppendFormat("'{0}',", ToSqlText(board.Material));
                //Length
                strSql.AppendFormat("{0},", board.Length);
                //Width
                strSql.AppendFormat("{0},", board.Width);
                //Thickness
                strSql.AppendFormat("{0},", board.Thickness);
                //Color
                strSql.AppendFormat("'{0}',", ToSqlText(board.Color));
                //PartDistane
                strSql.AppendFormat("{0},", board.Deburing);
                //PanelCount
                strSql.AppendFormat("{0},", board.PanelList.Count);
                //IsCurrent
                strSql.AppendFormat("{0},", 1);
                //BoardIndex
                strSql.AppendFormat("'{0}'", ToSqlText(string.Format("{0}-{1}", board.Index, count)));
                // BoardIndex joins the raw Index text and count with a hyphen. For example, Index
                // "3" and count 12 give '3-12'.
                strSql.Append(");");
            }
            if (strSql.ToString() != "")
                list.Add(strSql.ToString());
            return list;
        }


        /// <summary>
        /// 创建子板偏移表
        /// </summary>
        /// <param name="pe"></param>
        /// <param name="cab"></param>
        /// <param name="autoid"></param>
        /// <param name="boardid"></param>
        /// <returns></returns>
        public static ArrayList CreatePanelOffsetSql(PanelOffset pe, Cabinet cab, string autoid, string boardid)
        {
            ArrayList list = new ArrayList();
            StringBuilder strSql = new StringBuilder();
            // The check matches PanelID, order number and batch number, so a panel is stored at
            // most once per order and batch.
            bool exists = SQLiteHelper.Exists(string.Format(" select count(*) from PanelOffset where PanelID='{0}' and OrderNo='{2}' and BatchNo='{3}'", ToSqlText(pe.PanelID), ToSqlText(boardid), ToSqlText(cab.OrderNo), ToSqlText(cab.BatchNo)));
            if (!exists)
            {
                strSql.Append("INSERT INTO PanelOffset(");
                strSql.Append("AutoID,");
                strSql.Append("PanelID,");
                strSql.Append("PanelName,");
                strSql.Append("CutIndex,");
                strSql.Append("BoardID,");
                strSql.Append("OrderNo,");
                strSql.Append("BatchNo");
                strSql.Append(")");
                // CutIndex is the only unquoted value. BoardID comes from the boardid argument
                // rather than from the offset entity, and GetBoardIDListByOrderNoOrBatchNo reads
                // this column back.
                strSql.Append(" VALUES (");
                //自动编号
                strSql.AppendFormat("'{0}',", ToSqlText(autoid));
                //PanelID
                strSql.AppendFormat("'{0}',", ToSqlText(pe.PanelID));
                //PanelName
                strSql.AppendFormat("'{0}',", ToSqlText(pe.PanelName));
                //CutIndex
                strSql.AppendFormat("{0},", pe.CutIndex);
                //BoardID
                strSql.AppendFormat("'{0}',", ToSqlText(boardid));
                //OrderNo
                strSql.AppendFormat("'{0}',", ToSqlText(cab.OrderNo));
                //BatchNo
                strSql.AppendFormat("'{0}'", ToSqlText(cab.BatchNo));
                strSql.Append(");");
            }
            if (strSql.ToString() != "")
                list.Add(strSql.ToString());
            // Returns one INSERT for a new offset row, or an empty list.
            return list;
        }
        /// <summary>
        /// 获取saleOrderModel模型
        /// </summary>
        /// <param name="cabinet"></param>
        /// <returns></returns>
        public static SaleOrderModel SetOrderModel(Cabinet cabinet)
        {
            // Copies fifteen order-level fields from one cabinet into a new SaleOrderModel, so the
            // order row that CreateOrderSql builds carries that cabinet's order data. Passing a
            // null cabinet throws NullReferenceException on the first read.
            SaleOrderModel ordMod = new SaleOrderModel();
            //1
            ordMod.OrderNo = cabinet.OrderNo;
            //2
            ordMod.OrderName = cabinet.OrderName;
            //3
            ordMod.OrderDate = cabinet.OrderDate;
            //4
            ordMod.Tel = cabinet.Tel;
            //5
            ordMod.CraftMark = cabinet.CraftMark;
            //6
            ordMod.Customer = cabinet.Customer;
            //7
            ordMod.DisOrderNickName = cabinet.DisOrderNickName;
            //8
            ordMod.DiyOrderNo = cabinet.DiyOrderNo;
            //9
            ordMod.Comment = cabinet.Comment;
            //10
            ordMod.contactAddress = cabinet.contactAddress;
            //11
            ordMod.contactRealName = cabinet.contactRealName;
            //12
            ordMod.contactWay = cabinet.contactWay;
            //13
            ordMod.CustomAddress = cabinet.CustomAddress;
            //14
            ordMod.DeliveryDate = cabinet.DeliveryDate;
            //15
            ordMod.BatchNo = cabinet.BatchNo;
            // No database access happens here. Pass the result to CreateOrderSql to get the
            // INSERT.
            return ordMod;
        }
    }
}
