/*
 * Loads an order XML or board XML document, stamps its elements with generated relation GUIDs, and
 * loads each element matched by configured XPaths into SQLite as one row per element, with one
 * column per attribute. The read entry points first call an Append method that edits the document
 * in place. They then turn matched nodes into INSERT text and collect attribute names that the
 * field configuration lacks. Any such columns are added to the tables in one transaction, the
 * names are written back to the configuration file, and the inserts run in a second transaction.
 * The XPath configuration's Name serves both as the table name and as the field Type filter, so
 * the configuration, the table schema and the inserted columns all stay keyed by that one string.
 */
using Newtonsoft.Json;
using TELNERIX.MCS.REPORT.UI.Common;
using TELNERIX.MCS.REPORT.UI.Entity;
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.IO;
using System.Linq;
using System.Xml;

namespace TELNERIX.MCS.REPORT.UI.Bll
{
    /// <summary>
    /// Stateless helpers; every method works only on its arguments, the document it is given and
    /// the database reached through SQLiteHelper.
    /// </summary>
    public static class XmlConvertBll
    {
        /// <summary>
        /// Returns true only when schema changes, configuration save and the insert transaction all
        /// get through; on failure it appends text to msg (never clears it) and returns false. Some
        /// early returns (null configuration objects) add no text at all.
        /// </summary>
        public static bool ReadXml(string xmlPath, string guid, ref string msg)
        {
            XmlDocument doc = new XmlDocument();
            // There is no existence check before this call, so a missing or malformed file makes
            // XmlDocument.Load throw out of this method rather than returning false.
            doc.Load(xmlPath);
            // The document is edited in place and the return value is not needed; the GUID
            // attributes must exist before the XPath pass below so that they become columns and
            // values in the generated INSERTs.
            AppendRelationIdToXml(doc, guid);
            // A null XPath configuration ends the method with false and leaves msg unchanged.
            ReportXpathConfigureXml xpathConfig = ReportConfigBll.GetXpathConfig();
            if (xpathConfig == null)
            {
                return false;
            }
            if (xpathConfig.RepXpaths == null || xpathConfig.RepXpaths.Count <= 0)
            {
                msg += "没有配置读取xml的xpath";
                return false;
            }
            // Field configuration is what decides whether an attribute counts as a known column;
            // it is also the object rewritten and saved further down.
            ReportConfigureXml config = ReportConfigBll.GetConfig();
            if (config == null)
            {
                return false;
            }
            // Both dictionaries are keyed by the XPath entry's Name, which is also the table name;
            // Dictionary.Add throws if two configured entries share a Name and both match nodes.
            Dictionary<string, List<string>> dicSql = new Dictionary<string, List<string>>();
            Dictionary<string, List<string>> diNotExistsFields = new Dictionary<string, List<string>>();
            //匹配不到的字段
            List<string> notExistsFields = new List<string>();

            // XPath entries are handled in configuration order, and that order is kept for the
            // later schema and insert passes.
            foreach (RepXpath itemXpath in xpathConfig.RepXpaths)
            {
                // Entries that match nothing are skipped entirely, so their tables are neither
                // altered nor written to.
                XmlNodeList nodeList = doc.SelectNodes(itemXpath.XpathAddress);
                if (nodeList != null && nodeList.Count > 0)
                {
                    // Only fields whose Type equals this entry's Name are treated as existing
                    // columns for this table.
                    List<Field> nodeFields = config.Fields.Where(x => x.Type == itemXpath.Name).ToList();
                    // One list per XPath entry, shared across all its nodes, so a new attribute
                    // that appears on many nodes is recorded once.
                    List<string> itemNotExistsFields = new List<string>();
                    List<string> itemSqlList = new List<string>();
                    foreach (var item in nodeList)
                    {
                        // notExistsFields is handed in as GetInsertSql's msg list and gathers "
                        // key=value " text for every non-blank attribute across all entries.
                        var insertSql = GetInsertSql((XmlNode)item, itemXpath.Name, nodeFields, itemNotExistsFields, ref notExistsFields);
                        itemSqlList.Add(insertSql);
                    }
                    //需要修改表结构的
                    if (itemNotExistsFields.Count > 0)
                    {
                        // Entered only when at least one attribute name was missing from the field
                        // configuration for this table.
                        diNotExistsFields.Add(itemXpath.Name, itemNotExistsFields);
                    }
                    //需要插入数据的
                    if (itemSqlList.Count > 0)
                    {
                        dicSql.Add(itemXpath.Name, itemSqlList);
                    }
                }
            }
            //修改表结构
            if (diNotExistsFields.Count > 0)
            {
                // Schema changes for all tables share one transaction, so a failure on any table
                // rolls back columns already added to earlier tables in this pass.
                SQLiteHelper sQLiteHelper = new SQLiteHelper();
                try
                {
                    sQLiteHelper.BeginTransaction();
                    foreach (var item in diNotExistsFields)
                    {
                        var tableName = item.Key;
                        // The configuration may lack a field that the table already has; this
                        // check against real columns stops ALTER TABLE from adding a duplicate
                        // column. List.Contains is case-sensitive here, unlike the
                        // case-insensitive test in GetInsertSql.
                        List<string> tableColumns = DataTableBll.getTableColumns(tableName);
                        var itemFields = item.Value.ToList();
                        List<string> notExistTableColumns = new List<string>();
                        foreach (var itemFieldStr in itemFields)
                        {
                            if (!tableColumns.Contains(itemFieldStr))
                            {
                                notExistTableColumns.Add(itemFieldStr);
                            }
                        }
                        //修改表结构
                        if (!UpdateTableField(tableName, notExistTableColumns, sQLiteHelper, ref msg))
                        {
                            // A false result from UpdateTableField has already logged and appended
                            // the SQLite error text to msg; this adds a general failure message
                            // after it.
                            sQLiteHelper.Rollback(true);
                            msg += "更新表结构失败";
                            return false;
                        }
                    }
                    // Commit happens before the configuration file is touched, so the file only
                    // gains fields once their columns are in the database.
                    sQLiteHelper.Commit(true);
                }
                catch (Exception ex)
                {
                    // Exceptions such as a failing column query land here; the whole schema
                    // transaction is rolled back and no inserts run.
                    sQLiteHelper.Rollback(true);
                    msg += "更新表结构失败：" + ex.Message;
                    LogUtil.WriteLog(msg);
                    return false;
                }
            }

            //修改配置文件
            if (diNotExistsFields.Count > 0)
            {
                // Every missing name is added to the configuration, including names the table
                // already had, so config and table come back in line. Example: config lacks Depth,
                // table has Depth; no ALTER runs, but Depth is still added to config.
                foreach (var item in diNotExistsFields)
                {
                    var tableName = item.Key;
                    var itemFields = item.Value.ToList();
                    if (config.Fields == null)
                    {
                        config.Fields = new List<Field>();
                    }
                    foreach (var itemFieldStr in itemFields)
                    {
                        Field addField = new Field();
                        addField.Type = tableName;
                        addField.FieldName = itemFieldStr;
                        config.Fields.Add(addField);
                    }
                    // The full configuration is saved once per table inside this loop. A failure
                    // returns false after the schema was already committed, and no data is
                    // inserted.
                    var saveMsg = ReportConfigBll.SaveConfig(config);
                    if (!string.IsNullOrEmpty(saveMsg))
                    {
                        msg += "保存配置文件失败：" + saveMsg;
                        return false;
                    }
                }
            }

            // Inserts run only after the schema is in place, because the INSERT text names the new
            // columns.
            SQLiteHelper sqLiteHelper = new SQLiteHelper();
            try
            {
                //开启事务
                sqLiteHelper.BeginTransaction();
                // Tables are written in the order their XPath entries matched, and rows within a
                // table follow document order.
                foreach (var item in dicSql)
                {
                    var list = item.Value.ToList();
                    foreach (var sqlStr in list)
                    {
                        try
                        {
                            // Each statement has its own catch. A failing row is logged with its
                            // SQL and skipped, and the remaining rows still commit. The outer
                            // catch is left only for failures from the transaction calls
                            // themselves.
                            sqLiteHelper.ExecuteSQL(sqlStr);
                        }
                        catch (Exception)
                        {
                            LogUtil.WriteLog("插入数据失败:sql语句为 " + sqlStr);
                        }
                    }
                }
                sqLiteHelper.Commit(true);
            }
            catch (Exception ex)
            {
                msg += string.Format("插入数据失败：{0}", ex);
                LogUtil.WriteLog(msg);
                sqLiteHelper.Rollback(true);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Same pipeline as ReadXml, with three differences: it checks the path before loading, it
        /// annotates BoardInfo elements through AppendRelationIdToMcs, and any insert failure rolls
        /// back the whole insert batch.
        /// </summary>
        public static bool ReadMcs(string mcsPath, string guid, ref string msg)
        {
            // A missing file returns false with a message instead of letting XmlDocument.Load
            // throw.
            if (!File.Exists(mcsPath))
            {
                msg += "文件不存在";
                return false;
            }
            XmlDocument doc = new XmlDocument();
            doc.Load(mcsPath);

            // Mutates the loaded document so that BoardInfo and PanelOffset rows carry ReportGuid,
            // BoardGuid and the other link columns.
            AppendRelationIdToMcs(doc, guid);
            ReportXpathConfigureXml xpathConfig = ReportConfigBll.GetXpathConfig();
            if (xpathConfig == null)
            {
                return false;
            }
            if (xpathConfig.RepXpaths == null || xpathConfig.RepXpaths.Count <= 0)
            {
                msg += "没有配置读取xml的xpath";
                return false;
            }
            ReportConfigureXml config = ReportConfigBll.GetConfig();
            if (config == null)
            {
                return false;
            }
            Dictionary<string, List<string>> dicSql = new Dictionary<string, List<string>>();
            Dictionary<string, List<string>> diNotExistsFields = new Dictionary<string, List<string>>();
            //匹配不到的字段
            List<string> notExistsFields = new List<string>();

            foreach (RepXpath itemXpath in xpathConfig.RepXpaths)
            {
                XmlNodeList nodeList = doc.SelectNodes(itemXpath.XpathAddress);
                if (nodeList != null && nodeList.Count > 0)
                {
                    // Same per-table field filtering as in ReadXml; attribute names absent here
                    // become schema and configuration additions.
                    List<Field> nodeFields = config.Fields.Where(x => x.Type == itemXpath.Name).ToList();
                    List<string> itemNotExistsFields = new List<string>();
                    List<string> itemSqlList = new List<string>();
                    foreach (var item in nodeList)
                    {
                        var insertSql = GetInsertSql((XmlNode)item, itemXpath.Name, nodeFields, itemNotExistsFields, ref notExistsFields);
                        itemSqlList.Add(insertSql);
                    }
                    //需要修改表结构的
                    if (itemNotExistsFields.Count > 0)
                    {
                        diNotExistsFields.Add(itemXpath.Name, itemNotExistsFields);
                    }
                    //需要插入数据的
                    if (itemSqlList.Count > 0)
                    {
                        dicSql.Add(itemXpath.Name, itemSqlList);
                    }
                }
            }
            //修改表结构
            if (diNotExistsFields.Count > 0)
            {
                SQLiteHelper sQLiteHelper = new SQLiteHelper();
                try
                {
                    sQLiteHelper.BeginTransaction();
                    foreach (var item in diNotExistsFields)
                    {
                        var tableName = item.Key;
                        var itemFields = item.Value.ToList();
                        // Real table columns are read so that only names the table truly lacks are
                        // passed to ALTER TABLE.
                        List<string> tableColumns = DataTableBll.getTableColumns(tableName);
                        List<string> notExistTableColumns = new List<string>();
                        foreach (var itemFieldStr in itemFields)
                        {
                            if (!tableColumns.Contains(itemFieldStr))
                            {
                                notExistTableColumns.Add(itemFieldStr);
                            }
                        }
                        //修改表结构
                        if (!UpdateTableField(tableName, notExistTableColumns, sQLiteHelper, ref msg))
                        {
                            sQLiteHelper.Rollback(true);
                            msg += "更新表结构失败";
                            return false;
                        }
                    }
                    sQLiteHelper.Commit(true);
                }
                catch (Exception ex)
                {
                    sQLiteHelper.Rollback(true);
                    msg += "更新表结构失败：" + ex.Message;
                    LogUtil.WriteLog(msg);
                    return false;
                }
            }

            //修改配置文件
            if (diNotExistsFields.Count > 0)
            {
                foreach (var item in diNotExistsFields)
                {
                    var tableName = item.Key;
                    var itemFields = item.Value.ToList();
                    if (config.Fields == null)
                    {
                        config.Fields = new List<Field>();
                    }
                    foreach (var itemFieldStr in itemFields)
                    {
                        Field addField = new Field();
                        addField.Type = tableName;
                        addField.FieldName = itemFieldStr;
                        config.Fields.Add(addField);
                    }
                    // As in ReadXml, the configuration is saved once per table, and a failed save
                    // stops before any inserts.
                    var saveMsg = ReportConfigBll.SaveConfig(config);
                    if (!string.IsNullOrEmpty(saveMsg))
                    {
                        msg += "保存配置文件失败：" + saveMsg;
                        return false;
                    }
                }
            }

            SQLiteHelper sqLiteHelper = new SQLiteHelper();
            try
            {
                //开启事务
                sqLiteHelper.BeginTransaction();
                foreach (var item in dicSql)
                {
                    var list = item.Value.ToList();
                    foreach (var sqlStr in list)
                    {
                        // There is no per-statement catch here. The first failing insert jumps to
                        // the outer catch, which rolls back every row of this run across all
                        // tables.
                        sqLiteHelper.ExecuteSQL(sqlStr);
                    }
                }
                sqLiteHelper.Commit(true);
            }
            catch (Exception ex)
            {
                msg += "插入数据失败：" + ex.Message;
                LogUtil.WriteLog(msg);
                sqLiteHelper.Rollback(true);
                return false;
            }
            return true;
        }
        /// <summary>
        /// 更新表结构
        /// </summary>
        public static bool UpdateTableField(string tableName, List<string> tableColumns, SQLiteHelper sqLiteHelper, ref string msg)
        {
            // An empty table name returns false without touching msg or the database; callers then
            // roll back and report a failure.
            if (string.IsNullOrEmpty(tableName))
            {
                return false;
            }

            //查询当前表是否存在
            string type = "table";
            // Checks sqlite_master for a table of this name; the name goes in through a parameter,
            // while the type literal is built into the text.
            var existSql = "SELECT count(*) FROM sqlite_master WHERE type=\"" + type + "\" AND name = @name";

            // This existence query uses the static SQLiteHelper.ExecuteScalar, not the instance
            // passed in, so it does not go through the caller's transaction object. If the result
            // cannot be parsed, TryParse leaves ret at 0 and the table is treated as missing.
            int.TryParse(SQLiteHelper.ExecuteScalar(existSql, new SQLiteParameter[] { new SQLiteParameter("@name", tableName) }).ToString(), out var ret);

            List<string> alterColumnSqlList = new List<string>();
            string createSql = string.Empty;
            // Missing table: one CREATE with all given columns. Existing table: one ALTER per
            // column. Example: Panel absent with columns [Name, Width] gives a single CREATE;
            // Panel present gives two ALTER statements.
            if (ret <= 0)
            {
                createSql = GetCreateSql(tableName, tableColumns);
            }
            else
            {
                alterColumnSqlList = getUpdateTableColumnSql(tableName, tableColumns);
            }
            try
            {
                // Statements run on the caller's helper, so they take part in the caller's
                // transaction and are rolled back with it.
                if (!string.IsNullOrEmpty(createSql))
                {
                    sqLiteHelper.ExecuteScalar(createSql);
                }
                foreach (var item in alterColumnSqlList)
                {
                    sqLiteHelper.ExecuteSQL(item);
                }
            }
            catch (Exception ex)
            {
                // The error text is appended to msg and logged, then false tells the caller to
                // roll back.
                msg += ex.Message;
                LogUtil.WriteLog(msg);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Builds one ALTER TABLE ... ADD statement per name, in list order, each column typed
        /// Text. Example: ("Panel", [Depth]) gives "ALTER TABLE Panel ADD `Depth` Text;". Only the
        /// column name is backquoted, not the table name.
        /// </summary>
        private static List<string> getUpdateTableColumnSql(string tableName, List<string> fields)
        {
            List<string> sqlItemList = new List<string>();
            foreach (var itemString in fields)
            {
                string itemField = string.Format("ALTER TABLE {0} ADD `{1}` Text;", tableName, itemString);
                sqlItemList.Add(itemField);
            }
            return sqlItemList;
        }

        /// <summary>
        /// Builds a CREATE TABLE in which every column is TEXT and the names are backquoted. Names
        /// are trimmed, and empty names are skipped.
        /// </summary>
        private static string GetCreateSql(string tableName, List<string> tableColumns)
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            sb.Append(string.Format("CREATE TABLE `{0}`(", tableName));
            List<string> sameColum = new List<string>();

            for (int i = 0; i < tableColumns.Count; i++)
            {
                // Duplicates are found case-insensitively after trimming. Example: [Name, " name
                // ", Width] keeps Name, skips " name " because "name" is already listed, keeps
                // Width, and gives "CREATE TABLE `Panel`(`Name` TEXT,`Width` TEXT);".
                if (!string.IsNullOrEmpty(tableColumns[i]) && !sameColum.Contains(tableColumns[i].Trim().ToLower()))
                {
                    sameColum.Add(tableColumns[i].Trim().ToLower());
                    sb.Append(string.Format("`{0}` TEXT,", tableColumns[i].Trim()));
                }
            }

            // Drops the trailing comma left by the last column before the closing parenthesis is
            // added.
            sb.Remove(sb.Length - 1, 1);
            sb.Append(");");

            return sb.ToString();
        }

        /// <summary>
        /// Turns one element into an INSERT whose columns are its attributes in document order and
        /// whose values are the raw attribute text. Along the way it records attribute names
        /// unknown to both fields and notExistsFields. Example: &lt;Panel Name="A" Width="6"/&gt;
        /// with table Panel gives INSERT INTO Panel(Name,Width)VALUES("A","6");
        /// </summary>
        private static string GetInsertSql(XmlNode xmlNode, string tableName, List<Field> fields, List<string> notExistsFields, ref List<string> msg)
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            System.Text.StringBuilder sbColumns = new System.Text.StringBuilder();

            sb.Append(string.Format("INSERT INTO {0}(", tableName));
            sbColumns.Append(")VALUES(");
            for (int i = 0; i < xmlNode.Attributes.Count; i++)
            {
                var attributesKey = xmlNode.Attributes[i].Name.Trim();
                var attributesKeyLower = xmlNode.Attributes[i].Name.Trim().ToLower();
                //栏位是否存在
                if (!fields.Exists(x => x.FieldName.ToLower() == attributesKeyLower) && !notExistsFields.Exists(x => x.ToLower() == attributesKeyLower))
                {
                    // Both checks are case-insensitive, so Width and width count as one new field;
                    // the spelling seen first is the one stored and later used for ALTER and
                    // config.
                    notExistsFields.Add(attributesKey);
                }

                var attributesValue = xmlNode.Attributes[i].Value;
                if (!string.IsNullOrWhiteSpace(attributesValue))
                {
                    // Only non-blank values are recorded in the shared msg list, in the form "
                    // key=value ".
                    msg.Add(string.Format(" {0}={1} ", attributesKey, attributesValue));
                }
                sb.Append(string.Format("{0},", attributesKey));
                // Each value is wrapped in double quotes, and any double quote inside it is
                // replaced by the text &quot; before wrapping, so the quote characters around the
                // value stay balanced.
                sbColumns.Append(string.Format("\"{0}\",", attributesValue.Replace("\"", "&quot;")));
            }

            // Both builders end with a trailing comma from the loop; removing one character from
            // each lets the column list and value list be joined.
            sb.Remove(sb.Length - 1, 1);
            sbColumns.Remove(sbColumns.Length - 1, 1);

            sb.Append(sbColumns);
            sb.Append(");");

            return sb.ToString();
        }

        /// <summary>
        /// Adds link attributes to the whole order document. Cabinets get an OrderGuid shared per
        /// OrderNo, a new CabinetGuid and the caller's ReportGuid, and their child elements inherit
        /// these keys. Tables and baselines are then linked by OrderNo. All GUIDs use format "N",
        /// so they are 32 hex digits with no hyphens.
        /// </summary>
        public static XmlDocument AppendRelationIdToXml(XmlDocument xml, string guid)
        {
            //key是OrderNo，value是guid

            Dictionary<string, string> dicOrderNo = new Dictionary<string, string>();
            // The // path finds Cabinet elements at any depth. With no cabinets, the table pass is
            // skipped and the baseline pass still runs, giving each baseLine a fresh OrderGuid.
            XmlNodeList XmlNodes = xml.SelectNodes("//Cabinet");
            if (XmlNodes != null && XmlNodes.Count > 0)
            {
                foreach (XmlNode xmlNodeItem in XmlNodes)
                {
                    XmlElement xmlElementItem = (XmlElement)xmlNodeItem;
                    string orderNo = xmlElementItem.GetAttribute("OrderNo");
                    if (!string.IsNullOrWhiteSpace(orderNo))
                    {
                        // First pass: each distinct non-blank OrderNo gets one GUID, so all
                        // cabinets of the same order share an OrderGuid. GetAttribute returns an
                        // empty string for a missing attribute, so cabinets without OrderNo are
                        // left out here.
                        if (dicOrderNo.Keys.Count(x => x == orderNo) <= 0)
                        {
                            dicOrderNo.Add(orderNo, Guid.NewGuid().ToString("N"));
                        }
                    }
                }
                // Records, per OrderNo, the OrderGuid of the first cabinet with that number, blank
                // included. It is filled during this loop and read by SetRecursionRelationforTable
                // after the loop. Example: OrderNo A, A, "", "" gives A→g1 and ""→g2, where g2 is
                // the first blank cabinet's own GUID.
                Dictionary<string, string> dicTableGuid = new Dictionary<string, string>();
                foreach (XmlNode xmlNodeItem in XmlNodes)
                {
                    XmlElement xmlElementItem = (XmlElement)xmlNodeItem;
                    string orderNo = xmlElementItem.GetAttribute("OrderNo");
                    string tempOrderNo = dicOrderNo.Keys.FirstOrDefault(x => x == orderNo);
                    string orderGuid;
                    // A match happens only for a non-blank OrderNo, because the first pass never
                    // adds blank keys.
                    if (tempOrderNo != null)
                    {
                        dicOrderNo.TryGetValue(tempOrderNo, out orderGuid);
                    }
                    else
                    {
                        // Each cabinet without an OrderNo gets its own OrderGuid, so blank
                        // cabinets are not grouped with one another.
                        orderGuid = Guid.NewGuid().ToString("N");
                    }
                    if (!dicTableGuid.ContainsKey(orderNo))
                    {
                        dicTableGuid.Add(orderNo, orderGuid);
                    }

                    string cabinetGuid = Guid.NewGuid().ToString("N");
                    // Generated keys are set before LabelInfo and ProduceValues are merged;
                    // AddLabelInfo only adds absent names, so these keys and any existing
                    // attributes win over label or produce values with the same name.
                    xmlElementItem.SetAttribute("OrderGuid", orderGuid);
                    xmlElementItem.SetAttribute("CabinetGuid", cabinetGuid);
                    xmlElementItem.SetAttribute("ReportGuid", guid);
                    xmlElementItem.SetAttribute("ReportGuidCreateTime", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
                    var labelNode = xmlNodeItem.SelectSingleNode("LabelInfo");
                    // LabelInfo is merged before ProduceValues, so when both hold the same
                    // attribute name, the LabelInfo value is the one kept on the cabinet.
                    AddLabelInfo(xml, xmlNodeItem, labelNode);

                    var produceValuesNode = xmlNodeItem.SelectSingleNode("ProduceValues");
                    // Only the cabinet's own ProduceValues child is merged; it receives no GUID
                    // attributes here, unlike panel ProduceValues elements.
                    AddProduceValuesInfo(xml, xmlNodeItem, produceValuesNode);

                    XmlNodeList metalNodes = xmlNodeItem.SelectNodes("Metals/Metal");
                    if (metalNodes != null && metalNodes.Count > 0)
                    {
                        foreach (XmlNode metalNode in metalNodes)
                        {
                            string metalGuid = Guid.NewGuid().ToString("N");

                            XmlElement xmlElementMetal = (XmlElement)metalNode;
                            xmlElementMetal.SetAttribute("OrderGuid", orderGuid);
                            xmlElementMetal.SetAttribute("CabinetGuid", cabinetGuid);
                            xmlElementMetal.SetAttribute("MetalGuid", metalGuid);
                            xmlElementMetal.SetAttribute("ReportGuid", guid);
                            var labelNodeMetal = metalNode.SelectSingleNode("LabelInfo");
                            AddLabelInfo(xml, metalNode, labelNodeMetal);
                        }
                    }

                    // Direct Hardwares/Hardware children only. Passing -1 makes their LevelGuid
                    // "0" after the increment inside.
                    SetRecursionRelationforHardware(xml, xmlNodeItem, orderGuid, cabinetGuid, "0", -1, guid, "Hardwares/Hardware");
                    // The panel tree starts with parent "0" and level -1, so top panels get
                    // ParentGuid "0" and LevelGuid "0".
                    SetRecursionRelationforPanel(xml, xmlNodeItem, orderGuid, cabinetGuid, "0", -1, guid);

                    SetRecursionRelationforExtendBom(xml, xmlNodeItem, orderGuid, cabinetGuid, guid);

                    // Sliding elements that are direct children of the cabinet. Each gets its own
                    // SlidingGuid, and its doors, rails and bumpers carry it.
                    XmlNodeList slidingNodes = xmlNodeItem.SelectNodes("Sliding");
                    if (slidingNodes != null && slidingNodes.Count > 0)
                    {
                        foreach (XmlNode slidingNode in slidingNodes)
                        {
                            string slidingGuid = Guid.NewGuid().ToString("N");
                            XmlElement xmlElementsliding = (XmlElement)slidingNode;
                            // imgData and specialValue are removed here and on several children,
                            // so they never become columns or insert values.
                            xmlElementsliding.RemoveAttribute("imgData");
                            xmlElementsliding.RemoveAttribute("specialValue");
                            xmlElementsliding.SetAttribute("OrderGuid", orderGuid);
                            xmlElementsliding.SetAttribute("CabinetGuid", cabinetGuid);
                            xmlElementsliding.SetAttribute("SlidingGuid", slidingGuid);
                            xmlElementsliding.SetAttribute("ReportGuid", guid);

                            XmlNodeList slidingDoorNodes = slidingNode.SelectNodes("SlidingDoor");

                            // Declared outside the door loop, so after the loop it holds the last
                            // door's GUID. Rails and bumpers are stamped with that value, or with
                            // an empty string when the sliding has no SlidingDoor. Example: doors
                            // d1 and d2 mean every Rail gets SlidingDoorGuid d2.
                            string slidingDoorGuid = string.Empty;
                            if (slidingDoorNodes != null && slidingDoorNodes.Count > 0)
                            {
                                foreach (XmlNode slidingDoorNode in slidingDoorNodes)
                                {
                                    slidingDoorGuid = Guid.NewGuid().ToString("N");
                                    XmlElement xmlElementslidingDoor = (XmlElement)slidingDoorNode;
                                    xmlElementslidingDoor.RemoveAttribute("specialValue");
                                    xmlElementslidingDoor.SetAttribute("OrderGuid", orderGuid);
                                    xmlElementslidingDoor.SetAttribute("CabinetGuid", cabinetGuid);
                                    xmlElementslidingDoor.SetAttribute("SlidingGuid", slidingGuid);
                                    xmlElementslidingDoor.SetAttribute("SlidingDoorGuid", slidingDoorGuid);
                                    xmlElementslidingDoor.SetAttribute("ReportGuid", guid);

                                    //Accessory Mullion UpTransom DownTransom MiddleTrabecula
                                    XmlNodeList AccessoryNodes = slidingDoorNode.SelectNodes("Accessory | DoorCode | Mullion | UpTransom | DownTransom | MiddleTrabecula");
                                    // The union path gathers the six listed part kinds under one
                                    // door. Each gets its own SlidingDoorPartGuid, plus the
                                    // sliding and door GUIDs of its parents.
                                    if (AccessoryNodes != null && AccessoryNodes.Count > 0)
                                    {
                                        foreach (XmlNode AccessoryNode in AccessoryNodes)
                                        {
                                            string AccessoryGuid = Guid.NewGuid().ToString("N");
                                            XmlElement xmlElementAccessory = (XmlElement)AccessoryNode;
                                            xmlElementAccessory.RemoveAttribute("specialValue");
                                            xmlElementAccessory.SetAttribute("OrderGuid", orderGuid);
                                            xmlElementAccessory.SetAttribute("CabinetGuid", cabinetGuid);
                                            xmlElementAccessory.SetAttribute("SlidingGuid", slidingGuid);
                                            xmlElementAccessory.SetAttribute("SlidingDoorGuid", slidingDoorGuid);
                                            xmlElementAccessory.SetAttribute("SlidingDoorPartGuid", AccessoryGuid);
                                            xmlElementAccessory.SetAttribute("ReportGuid", guid);

                                        }

                                    }
                                }
                            }
                            XmlNodeList RailNodes = slidingNode.SelectNodes("Rail");
                            if (RailNodes != null && RailNodes.Count > 0)
                            {
                                foreach (XmlNode RailNode in RailNodes)
                                {
                                    string RailGuid = Guid.NewGuid().ToString("N");
                                    XmlElement xmlElementRail = (XmlElement)RailNode;
                                    // Rails and bumpers share the SlidingDoorPartGuid column with
                                    // door parts but get their own GUID for it.
                                    xmlElementRail.SetAttribute("SlidingDoorGuid", slidingDoorGuid);
                                    xmlElementRail.RemoveAttribute("specialValue");
                                    xmlElementRail.SetAttribute("OrderGuid", orderGuid);
                                    xmlElementRail.SetAttribute("CabinetGuid", cabinetGuid);
                                    xmlElementRail.SetAttribute("SlidingGuid", slidingGuid);
                                    xmlElementRail.SetAttribute("SlidingDoorPartGuid", RailGuid);
                                    xmlElementRail.SetAttribute("ReportGuid", guid);
                                }
                            }

                            XmlNodeList BumperNodes = slidingNode.SelectNodes("Bumper");
                            if (BumperNodes != null && BumperNodes.Count > 0)
                            {
                                foreach (XmlNode BumperNode in BumperNodes)
                                {
                                    string BumperGuid = Guid.NewGuid().ToString("N");
                                    XmlElement xmlElementBumper = (XmlElement)BumperNode;
                                    xmlElementBumper.SetAttribute("SlidingDoorGuid", slidingDoorGuid);
                                    xmlElementBumper.RemoveAttribute("specialValue");
                                    xmlElementBumper.SetAttribute("OrderGuid", orderGuid);
                                    xmlElementBumper.SetAttribute("CabinetGuid", cabinetGuid);
                                    xmlElementBumper.SetAttribute("SlidingGuid", slidingGuid);
                                    xmlElementBumper.SetAttribute("SlidingDoorPartGuid", BumperGuid);
                                    xmlElementBumper.SetAttribute("ReportGuid", guid);
                                }
                            }
                        }
                    }

                    // Parts are stamped last for each cabinet, and the table pass runs only after
                    // all cabinets are done, because it needs dicTableGuid to be complete.
                    SetRecursionRelationforPart(xmlNodeItem, orderGuid, cabinetGuid, guid);
                }

                //再次遍历修改table关联关系
                SetRecursionRelationforTable(xml, dicTableGuid, guid);
            }
            //设置基线关联关系
            XmlNodeList baselineNodeList = xml.SelectNodes("//baseLine");
            // Baselines reuse dicOrderNo, the first-pass map, rather than dicTableGuid. A blank or
            // unknown OrderNo gets one fresh GUID per baseLine, shared by all its lines.
            if (baselineNodeList != null && baselineNodeList.Count > 0)
            {
                foreach (XmlNode xmlNodeItem in baselineNodeList)
                {
                    XmlElement xmlElementItem = (XmlElement)xmlNodeItem;
                    string orderNo = xmlElementItem.GetAttribute("OrderNo");
                    // If the lookup matches a non-blank OrderNo, the baseline lines share the
                    // cabinets' OrderGuid for that order.
                    string tempOrderNo = dicOrderNo.Keys.FirstOrDefault(x => x == orderNo);
                    string orderGuid;
                    if (tempOrderNo != null)
                    {
                        dicOrderNo.TryGetValue(tempOrderNo, out orderGuid);
                    }
                    else
                    {
                        orderGuid = Guid.NewGuid().ToString("N");
                    }

                    XmlNodeList lineNodeList = xmlNodeItem.SelectNodes("lines/Line");
                    if (lineNodeList != null && lineNodeList.Count > 0)
                    {
                        foreach (XmlNode xmlLineNode in lineNodeList)
                        {
                            // Each Line gets its own BaselineGuid; the baseLine element itself
                            // receives no attributes.
                            string baselineGuid = Guid.NewGuid().ToString("N");
                            XmlElement xmlElementLine = (XmlElement)xmlLineNode;
                            xmlElementLine.SetAttribute("OrderGuid", orderGuid);
                            xmlElementLine.SetAttribute("BaselineGuid", baselineGuid);
                            xmlElementLine.SetAttribute("ReportGuid", guid);
                            // bool.ToString gives "True" or "False". The test is case-sensitive,
                            // so "cg" in the order number gives "False".
                            xmlElementLine.SetAttribute("IsCG", orderNo.Contains("CG").ToString());
                        }
                    }
                }
            }

            return xml;
        }


        /// <summary>
        /// Stamps each BoardInfo (found at any depth) and its PanelOffset descendants with the
        /// report GUID, a shared BoardGuid and a creation time, then merges the board's LabelInfo
        /// attributes onto it.
        /// </summary>
        public static XmlDocument AppendRelationIdToMcs(XmlDocument mcs, string guid)
        {
            XmlNodeList XmlNodes = mcs.SelectNodes("//BoardInfo");
            if (XmlNodes != null && XmlNodes.Count > 0)
            {
                foreach (XmlNode xmlNodeItem in XmlNodes)
                {
                    string boardGuid = Guid.NewGuid().ToString("N");
                    XmlElement xmlElementItem = (XmlElement)xmlNodeItem;
                    // Index is renamed to RP_Index. A missing Index yields an empty RP_Index,
                    // because GetAttribute returns an empty string. If LabelInfo holds an Index
                    // attribute, it can be added back later, since Index is absent by then.
                    string index = xmlElementItem.GetAttribute("Index");
                    xmlElementItem.RemoveAttribute("Index");
                    xmlElementItem.SetAttribute("RP_Index", index);
                    xmlElementItem.SetAttribute("ReportGuid", guid);
                    xmlElementItem.SetAttribute("BoardGuid", boardGuid);
                    xmlElementItem.SetAttribute("ReportGuidCreateTime", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
                    // The // after PanelList reaches PanelOffset elements at any depth under it,
                    // each with its own PanelOffsetGuid.
                    XmlNodeList xmlPanelNodes = xmlNodeItem.SelectNodes("PanelList//PanelOffset");
                    if (xmlPanelNodes != null && xmlPanelNodes.Count > 0)
                    {
                        foreach (XmlNode xmlPanel in xmlPanelNodes)
                        {
                            string panelOffsetGuid = Guid.NewGuid().ToString("N");

                            XmlElement xmlElementPanel = (XmlElement)xmlPanel;
                            xmlElementPanel.SetAttribute("ReportGuid", guid);
                            xmlElementPanel.SetAttribute("BoardGuid", boardGuid);
                            xmlElementPanel.SetAttribute("PanelOffsetGuid", panelOffsetGuid);
                            // DateTime.Now is read again for each element, so time stamps within
                            // one board can differ when a second boundary passes.
                            xmlElementPanel.SetAttribute("ReportGuidCreateTime", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));

                        }
                    }


                    var labelNode = xmlNodeItem.SelectSingleNode("LabelInfo");
                    // Merged after the GUIDs and RP_Index are set, so label attributes cannot
                    // replace them.
                    AddLabelInfo(mcs, xmlNodeItem, labelNode);

                }

            }
            return mcs;
        }

        /// <summary>
        /// Copies attributes from labelNode onto xmlNode when xmlNode lacks that name; names and
        /// values are trimmed. Existing attributes on xmlNode are never overwritten.
        /// </summary>
        public static void AddLabelInfo(XmlDocument xDoc, XmlNode xmlNode, XmlNode labelNode)
        {
            // A missing or attribute-less source node means nothing to copy.
            if (labelNode?.Attributes == null || labelNode.Attributes.Count <= 0)
            {
                return;
            }
            // The target needs at least one attribute already. Callers stamp GUIDs first, so this
            // holds for every call here.
            if (xmlNode?.Attributes == null || xmlNode.Attributes.Count <= 0)
            {
                return;
            }

            for (int i = 0; i < labelNode.Attributes.Count; i++)
            {
                string attributesKey = labelNode.Attributes[i].Name.Trim();
                // The lookup matches the name exactly, so the target keeps its own value for any
                // attribute it already has.
                if (xmlNode.Attributes[attributesKey] == null)
                {
                    string attributesValue = labelNode.Attributes[i].Value.Trim();
                    XmlAttribute xmlAttribute = xDoc.CreateAttribute(attributesKey);
                    xmlAttribute.Value = attributesValue;
                    xmlNode.Attributes.Append(xmlAttribute);
                }
            }
        }
        /// <summary>
        /// Same merge as AddLabelInfo, applied to a ProduceValues child: target attributes win, and
        /// copied names and values are trimmed.
        /// </summary>
        public static void AddProduceValuesInfo(XmlDocument xDoc, XmlNode xmlNode, XmlNode produceValuesNode)
        {
            if (produceValuesNode?.Attributes == null || produceValuesNode.Attributes.Count <= 0)
            {
                return;
            }
            if (xmlNode?.Attributes == null || xmlNode.Attributes.Count <= 0)
            {
                return;
            }

            for (int i = 0; i < produceValuesNode.Attributes.Count; i++)
            {
                string attributesKey = produceValuesNode.Attributes[i].Name.Trim();
                if (xmlNode.Attributes[attributesKey] == null)
                {
                    string attributesValue = produceValuesNode.Attributes[i].Value.Trim();
                    XmlAttribute xmlAttribute = xDoc.CreateAttribute(attributesKey);
                    xmlAttribute.Value = attributesValue;
                    xmlNode.Attributes.Append(xmlAttribute);
                }
            }
        }

        /// <summary>
        /// Walks Panels/Panel recursively. Each panel gets a new PanelGuid, ParentGuid set to the
        /// enclosing panel's PanelGuid (or "0" at the top), and LevelGuid giving its depth. Edge,
        /// Handle and ProduceValues children carry the panel's GUID.
        /// </summary>
        private static void SetRecursionRelationforPanel(XmlDocument xml, XmlNode XmlNodeItem, string OrderGuid, string CabinetGuid, string ParentGuid, int LevelGuid, string reportGuid)
        {
            XmlNodeList XmlPanelNodes = XmlNodeItem.SelectNodes("Panels/Panel");
            if (XmlPanelNodes != null && XmlPanelNodes.Count > 0)
            {
                // Incremented once per level rather than per panel, so siblings share a level.
                // Example: from -1, top panels get 0 and panels nested one level deeper get 1.
                LevelGuid++;
                foreach (XmlNode xmlNodeItem in XmlPanelNodes)
                {
                    string panelGuid = Guid.NewGuid().ToString("N");

                    XmlElement xmlElementItem = (XmlElement)xmlNodeItem;
                    xmlElementItem.SetAttribute("OrderGuid", OrderGuid);
                    xmlElementItem.SetAttribute("CabinetGuid", CabinetGuid);
                    xmlElementItem.SetAttribute("PanelGuid", panelGuid);
                    // Panel rows form a tree through ParentGuid → PanelGuid links, with "0"
                    // marking the roots.
                    xmlElementItem.SetAttribute("ParentGuid", ParentGuid);
                    xmlElementItem.SetAttribute("LevelGuid", LevelGuid.ToString());
                    xmlElementItem.SetAttribute("ReportGuid", reportGuid);
                    var labelNode = xmlNodeItem.SelectSingleNode("LabelInfo");
                    AddLabelInfo(xml, xmlNodeItem, labelNode);

                    // ProduceValues is merged onto the panel before it is stamped below, so its
                    // generated GUID attributes are not copied onto the panel.
                    var produceValuesNode = xmlNodeItem.SelectSingleNode("ProduceValues");
                    AddProduceValuesInfo(xml, xmlNodeItem, produceValuesNode);

                    XmlNodeList EdgeGroupNodes = xmlNodeItem.SelectNodes("EdgeGroup/Edge");
                    if (EdgeGroupNodes != null && EdgeGroupNodes.Count > 0)
                    {
                        foreach (XmlNode EdgeGroupNode in EdgeGroupNodes)
                        {
                            string EdgeGroupGuid = Guid.NewGuid().ToString("N");

                            XmlElement xmlElementEdgeGroup = (XmlElement)EdgeGroupNode;
                            xmlElementEdgeGroup.SetAttribute("OrderGuid", OrderGuid);
                            xmlElementEdgeGroup.SetAttribute("CabinetGuid", CabinetGuid);
                            xmlElementEdgeGroup.SetAttribute("PanelGuid", panelGuid);
                            xmlElementEdgeGroup.SetAttribute("EdgeGuid", EdgeGroupGuid);
                            xmlElementEdgeGroup.SetAttribute("ReportGuid", reportGuid);
                        }
                    }

                    XmlNodeList HandleNodes = xmlNodeItem.SelectNodes("Handles/Handle");
                    if (HandleNodes != null && HandleNodes.Count > 0)
                    {
                        foreach (XmlNode HandleNode in HandleNodes)
                        {
                            string HandleGuid = Guid.NewGuid().ToString("N");

                            XmlElement xmlElementHandle = (XmlElement)HandleNode;
                            xmlElementHandle.SetAttribute("OrderGuid", OrderGuid);
                            xmlElementHandle.SetAttribute("CabinetGuid", CabinetGuid);
                            xmlElementHandle.SetAttribute("PanelGuid", panelGuid);
                            xmlElementHandle.SetAttribute("HandleGuid", HandleGuid);
                            xmlElementHandle.SetAttribute("ReportGuid", reportGuid);
                        }
                    }

                    // Only direct ProduceValues children. Each gets its own ProduceValuesGuid
                    // linking it to this panel.
                    XmlNodeList produceNodes = xmlNodeItem.SelectNodes("ProduceValues");
                    if (produceNodes != null && produceNodes.Count > 0)
                    {
                        foreach (XmlNode produceVal in produceNodes)
                        {
                            string produceValGuid = Guid.NewGuid().ToString("N");

                            XmlElement xmlElementProduceVal = (XmlElement)produceVal;
                            xmlElementProduceVal.SetAttribute("OrderGuid", OrderGuid);
                            xmlElementProduceVal.SetAttribute("CabinetGuid", CabinetGuid);
                            xmlElementProduceVal.SetAttribute("PanelGuid", panelGuid);
                            xmlElementProduceVal.SetAttribute("ProduceValuesGuid", produceValGuid);
                            xmlElementProduceVal.SetAttribute("ReportGuid", reportGuid);
                        }
                    }

                    // Recursion is limited only by how deeply panels are nested in the document;
                    // the child level starts from this panel's level.
                    SetRecursionRelationforPanel(xml, xmlNodeItem, OrderGuid, CabinetGuid, panelGuid, LevelGuid, reportGuid);

                }
            }

        }
        /// <summary>
        /// Stamps direct Part children with order, cabinet and report GUIDs plus a new PartGuid,
        /// then descends into nested Part elements. Nested parts carry the same order and cabinet
        /// keys, but nothing here links them to their parent part.
        /// </summary>
        private static void SetRecursionRelationforPart(XmlNode XmlNodeItem, string OrderGuid, string CabinetGuid, string ReportGuid)
        {
            XmlNodeList xmlItemNodes = XmlNodeItem.SelectNodes("Part");
            if (xmlItemNodes != null && xmlItemNodes.Count > 0)
            {
                foreach (XmlNode xmlNodeItem in xmlItemNodes)
                {
                    string partGuid = Guid.NewGuid().ToString("N");

                    XmlElement xmlElementItem = (XmlElement)xmlNodeItem;
                    xmlElementItem.SetAttribute("OrderGuid", OrderGuid);
                    xmlElementItem.SetAttribute("CabinetGuid", CabinetGuid);
                    xmlElementItem.SetAttribute("PartGuid", partGuid);
                    xmlElementItem.SetAttribute("ReportGuid", ReportGuid);
                    XmlNode valuesNode = xmlElementItem.SelectSingleNode("Values");
                    // Only a Values child that has at least one attribute gets link keys, so an
                    // empty Values element stays without columns.
                    if (valuesNode != null && valuesNode.Attributes.Count > 0)
                    {
                        XmlElement xmlElementValues = (XmlElement)valuesNode;

                        string valuesGuid = Guid.NewGuid().ToString("N");
                        xmlElementValues.SetAttribute("OrderGuid", OrderGuid);
                        xmlElementValues.SetAttribute("CabinetGuid", CabinetGuid);
                        xmlElementValues.SetAttribute("PartGuid", partGuid);
                        xmlElementValues.SetAttribute("PartValueGuid", valuesGuid);
                        xmlElementValues.SetAttribute("ReportGuid", ReportGuid);
                    }
                    // The recursive call selects the same Part children again itself; this check
                    // only avoids a call when there are none.
                    XmlNodeList subPartNodeList = xmlNodeItem.SelectNodes("Part");
                    if (subPartNodeList != null && subPartNodeList.Count > 0)
                    {
                        SetRecursionRelationforPart(xmlNodeItem, OrderGuid, CabinetGuid, ReportGuid);
                    }
                }
            }
        }
        /// <summary>
        /// Links every tables element to an order through its OrderNo, using the first cabinet's
        /// OrderGuid for that number (blank included). Each TableBoard's Table and water bars get
        /// the same new TableGuid.
        /// </summary>
        private static void SetRecursionRelationforTable(XmlDocument xml, Dictionary<string, string> dicOrderNo, string reportGuid)
        {
            XmlNodeList tableNodeList = xml.SelectNodes("//tables");
            if (tableNodeList != null && tableNodeList.Count > 0)
            {
                foreach (XmlNode xmlNodeItem in tableNodeList)
                {
                    string tableOrderNo = ((XmlElement)xmlNodeItem).GetAttribute("OrderNo");
                    // A blank or missing OrderNo is normalised to "", so tables without OrderNo
                    // pick up the GUID recorded for the first cabinet with a blank OrderNo.
                    if (string.IsNullOrWhiteSpace(tableOrderNo))
                    {
                        tableOrderNo = "";
                    }
                    string tableOrderGuid = "";
                    // An OrderNo that matches no cabinet leaves OrderGuid as an empty string
                    // rather than a new GUID.
                    if (dicOrderNo.ContainsKey(tableOrderNo))
                    {
                        tableOrderGuid = dicOrderNo[tableOrderNo];
                    }
                    XmlNodeList tableBoardNodeList = xmlNodeItem.SelectNodes("table/TableBoard");
                    if (tableBoardNodeList != null && tableBoardNodeList.Count > 0)
                    {
                        foreach (XmlNode xmlTableNodeItem in tableBoardNodeList)
                        {
                            // The Table child, not the TableBoard itself, carries TableGuid. Front
                            // and back water bars reuse that value so their rows join back to the
                            // table.
                            XmlNode tableNode = xmlTableNodeItem.SelectSingleNode("Table");
                            string tableGuid = Guid.NewGuid().ToString("N");
                            XmlElement xmlElementTable = (XmlElement)tableNode;
                            xmlElementTable.SetAttribute("OrderGuid", tableOrderGuid);
                            xmlElementTable.SetAttribute("OrderNo", tableOrderNo);
                            xmlElementTable.SetAttribute("TableGuid", tableGuid);
                            xmlElementTable.SetAttribute("ReportGuid", reportGuid);
                            // Water bars are optional; each present one also gets its own GUID,
                            // OrderNo and OrderGuid.
                            XmlNode FrontWaterbarNode = xmlTableNodeItem.SelectSingleNode("FrontWaterbar");
                            if (FrontWaterbarNode != null)
                            {
                                string frontWaterbarGuid = Guid.NewGuid().ToString("N");

                                XmlElement xmlElementFrontWaterbar = (XmlElement)FrontWaterbarNode;
                                xmlElementFrontWaterbar.SetAttribute("OrderGuid", tableOrderGuid);
                                xmlElementFrontWaterbar.SetAttribute("OrderNo", tableOrderNo);
                                xmlElementFrontWaterbar.SetAttribute("ReportGuid", reportGuid);
                                xmlElementFrontWaterbar.SetAttribute("FrontWaterbarGuid", frontWaterbarGuid);
                                xmlElementFrontWaterbar.SetAttribute("TableGuid", tableGuid);
                            }
                            XmlNode BackWaterbarNode = xmlTableNodeItem.SelectSingleNode("BackWaterbar");
                            if (BackWaterbarNode != null)
                            {
                                string BackWaterbarGuid = Guid.NewGuid().ToString("N");

                                XmlElement xmlElementBackWaterbar = (XmlElement)BackWaterbarNode;
                                xmlElementBackWaterbar.SetAttribute("OrderGuid", tableOrderGuid);
                                xmlElementBackWaterbar.SetAttribute("OrderNo", tableOrderNo);
                                xmlElementBackWaterbar.SetAttribute("ReportGuid", reportGuid);
                                xmlElementBackWaterbar.SetAttribute("TableGuid", tableGuid);
                                xmlElementBackWaterbar.SetAttribute("BackWaterbarGuid", BackWaterbarGuid);
                            }
                        }
                    }

                }
            }

        }
        /// <summary>
        /// Stamps the nodes matched by selectNodes, one level only, with order, cabinet, report and
        /// new hardware GUIDs, then merges each node's LabelInfo. LevelGuid is the passed value
        /// plus one; the ParentGuid argument is not written to any attribute.
        /// </summary>
        private static void SetRecursionRelationforHardware(XmlDocument xml, XmlNode XmlNodeItem, string OrderGuid, string CabinetGuid, string ParentGuid, int LevelGuid, string reportGuid, string selectNodes)
        {
            XmlNodeList XmlHardwareNodes = XmlNodeItem.SelectNodes(selectNodes);
            if (XmlHardwareNodes != null && XmlHardwareNodes.Count > 0)
            {
                // Incremented once before the loop, so every matched hardware node gets the same
                // level.
                LevelGuid++;
                foreach (XmlNode xmlNodeItem in XmlHardwareNodes)
                {
                    string HardwareGuid = Guid.NewGuid().ToString("N");

                    XmlElement xmlElementItem = (XmlElement)xmlNodeItem;
                    xmlElementItem.SetAttribute("OrderGuid", OrderGuid);
                    xmlElementItem.SetAttribute("CabinetGuid", CabinetGuid);
                    xmlElementItem.SetAttribute("HardwareGuid", HardwareGuid);
                    xmlElementItem.SetAttribute("ReportGuid", reportGuid);
                    xmlElementItem.SetAttribute("LevelGuid", LevelGuid.ToString());
                    XmlNode labelNode = xmlNodeItem.SelectSingleNode("LabelInfo");
                    AddLabelInfo(xml, xmlNodeItem, labelNode);
                }
            }
        }
        /// <summary>
        /// Stamps each ExtendBom found under ExtendBomLists/ExtendBomList with order, cabinet and
        /// report GUIDs and its own ExtendBomGuid.
        /// </summary>
        private static void SetRecursionRelationforExtendBom(XmlDocument xml, XmlNode XmlNodeItem, string OrderGuid, string CabinetGuid, string reportGuid)
        {
            XmlNodeList ExtendBomNodes = XmlNodeItem.SelectNodes("ExtendBomLists/ExtendBomList/ExtendBom");
            if (ExtendBomNodes != null && ExtendBomNodes.Count > 0)
            {
                foreach (XmlNode xmlNodeItem in ExtendBomNodes)
                {

                    string ExtendBomGuid = Guid.NewGuid().ToString("N");

                    XmlElement xmlElementItem = (XmlElement)xmlNodeItem;
                    xmlElementItem.SetAttribute("OrderGuid", OrderGuid);
                    xmlElementItem.SetAttribute("CabinetGuid", CabinetGuid);
                    xmlElementItem.SetAttribute("ExtendBomGuid", ExtendBomGuid);
                    xmlElementItem.SetAttribute("ReportGuid", reportGuid);
                    // The label merge runs after the GUIDs are set, so the target already has
                    // attributes and the merge is not skipped.
                    XmlNode labelNode = xmlElementItem.SelectSingleNode("LabelInfo");
                    AddLabelInfo(xml, xmlNodeItem, labelNode);

                }
            }

        }


    }
}
