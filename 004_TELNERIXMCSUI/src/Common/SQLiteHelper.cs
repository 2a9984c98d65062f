/*
 * Runs SQL text against the SQLite file MCS.db in the program directory, opening a new connection
 * for each call and disposing it when the call returns. Every public method goes through
 * OpenConnection, which runs the MCS.sql script when the database has no tables, and does this
 * check until it has passed once in the process. Query and the pager log the failing SQL before
 * rethrowing. The transaction method rolls back and logs the failing statement. Exists neither
 * logs nor catches.
 */
using TELNERIX.MCS.Common.Utils;
using System;
using System.Collections;
using System.Data;
using System.Data.SQLite;
using System.IO;

namespace TELNERIX.MCS.UI.Common
{
    /// <summary>
    /// SQLite数据库操作类，数据库为程序目录下的MCS.db
    /// </summary>
    public static class SQLiteHelper
    {
        /// <summary>
        /// 数据库文件
        /// </summary>
        public static string dbPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "MCS.db");

        /// <summary>
        /// 建表脚本，数据库中没有表时执行
        /// </summary>
        public static string schemaPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "MCS.sql");

        /// <summary>
        /// Built once from dbPath when the class is initialised, so assigning dbPath later does not
        /// change where connections point; to use another file, conString itself must be changed.
        /// </summary>
        public static string conString = "Data Source=" + dbPath;

        private static readonly object _lock = new object();

        /// <summary>
        /// Set under _lock once the table check has passed, so concurrent first calls run the
        /// schema script at most once per process.
        /// </summary>
        private static bool _schemaChecked = false;

        #region 创建连接
        /// <summary>
        /// 打开连接，新数据库先执行建表脚本
        /// </summary>
        private static SQLiteConnection OpenConnection()
        {
            SQLiteConnection conn = new SQLiteConnection(conString);
            conn.Open();
            try
            {
                lock (_lock)
                {
                    if (!_schemaChecked)
                    {
                        // Any table at all counts as an existing schema. Only a database with
                        // none, such as a newly created empty file, gets the whole script sent as
                        // one command.
                        using (SQLiteCommand command = new SQLiteCommand("select count(*) from sqlite_master where type='table'", conn))
                        {
                            if (Convert.ToInt32(command.ExecuteScalar()) == 0)
                            {
                                LogUtil.WriteLog("新建数据库：" + dbPath);
                                command.CommandText = File.ReadAllText(schemaPath);
                                command.ExecuteNonQuery();
                            }
                        }
                        // Reached whether or not the script ran. If the count or the script
                        // throws, the flag stays false and the next call checks again.
                        _schemaChecked = true;
                    }
                }
            }
            catch
            {
                // On failure the caller never receives the connection, so it is closed here before
                // the exception goes on.
                conn.Dispose();
                throw;
            }
            return conn;
        }
        #endregion

        #region 查询
        /// <summary>
        /// 执行查询语句，返回DataSet
        /// </summary>
        /// <param name="sql">查询语句</param>
        public static DataSet Query(string sql)
        {
            using (SQLiteConnection conn = OpenConnection())
            {
                DataSet dataSet = new DataSet();
                try
                {
                    SQLiteDataAdapter adapter = new SQLiteDataAdapter(sql, conn);
                    // The result table is named ds, so callers can read it as Tables["ds"] or
                    // Tables[0].
                    adapter.Fill(dataSet, "ds");
                    return dataSet;
                }
                catch (Exception ex)
                {
                    LogUtil.WriteLog(sql, ex);
                    throw;
                }
            }
        }

        /// <summary>
        /// 执行select count(*)语句，判断记录是否存在
        /// </summary>
        /// <param name="sql">计数语句</param>
        public static bool Exists(string sql)
        {
            using (SQLiteConnection conn = OpenConnection())
            {
                using (SQLiteCommand command = new SQLiteCommand(sql, conn))
                {
                    object obj = command.ExecuteScalar();
                    // A null or DBNull result gives false, and any positive number gives true: a
                    // count of 3 returns true and 0 returns false.
                    return obj != null && obj != DBNull.Value && Convert.ToInt64(obj) > 0;
                }
            }
        }

        /// <summary>
        /// 分页查询
        /// </summary>
        /// <param name="sql">查询语句</param>
        /// <param name="pageIndex">页码，从0开始</param>
        /// <param name="pageSize">每页条数</param>
        /// <param name="total">返回总条数</param>
        public static DataTable GetDataTableForPager(string sql, int pageIndex, int pageSize, ref int total)
        {
            // Trailing semicolons are removed so the text can sit inside a subquery: "select *
            // from t;" becomes select count(*) from (select * from t), and the same text goes into
            // the page query below.
            string text = sql.Trim().TrimEnd(';');
            using (SQLiteConnection conn = OpenConnection())
            {
                try
                {
                    using (SQLiteCommand command = new SQLiteCommand("select count(*) from (" + text + ")", conn))
                    {
                        // total is written before the page query runs, so it holds the count even
                        // if that query then fails.
                        total = Convert.ToInt32(command.ExecuteScalar());
                    }
                    DataTable dataTable = new DataTable();
                    // Pages start at 0: pageIndex 2 with pageSize 20 gives limit 20 offset 40,
                    // which is rows 41 to 60. The count and the page are two separate statements
                    // outside any transaction.
                    string pageSql = string.Format("select * from ({0}) limit {1} offset {2}", text, pageSize, pageIndex * pageSize);
                    SQLiteDataAdapter adapter = new SQLiteDataAdapter(pageSql, conn);
                    adapter.Fill(dataTable);
                    return dataTable;
                }
                catch (Exception ex)
                {
                    LogUtil.WriteLog(sql, ex);
                    throw;
                }
            }
        }
        #endregion

        #region 事务执行
        /// <summary>
        /// 在一个事务中执行多条SQL语句，出错时回滚并抛出异常
        /// </summary>
        /// <param name="sqlList">SQL语句列表</param>
        public static void ExecuteSqlTran(ArrayList sqlList)
        {
            using (SQLiteConnection conn = OpenConnection())
            {
                using (SQLiteTransaction transaction = conn.BeginTransaction())
                {
                    // Holds the statement being run, so the log names the one that failed.
                    string sql = string.Empty;
                    try
                    {
                        foreach (object item in sqlList)
                        {
                            sql = item == null ? string.Empty : item.ToString();
                            // Null and blank entries are skipped, and an empty list commits an
                            // empty transaction.
                            if (string.IsNullOrWhiteSpace(sql))
                                continue;
                            using (SQLiteCommand command = new SQLiteCommand(sql, conn, transaction))
                            {
                                command.ExecuteNonQuery();
                            }
                        }
                        transaction.Commit();
                    }
                    catch (Exception ex)
                    {
                        // Rollback undoes every statement already run in this call before the
                        // error is logged and rethrown.
                        transaction.Rollback();
                        LogUtil.WriteLog(sql, ex);
                        throw;
                    }
                }
            }
        }
        #endregion
    }
}
