/*
 * Provides SQLite access to the application's Report.db in two styles. The static methods each
 * open their own connection, run one statement, log the SQL text, and on a statement failure log
 * it and return null or 0 instead of throwing. An instance instead shares one lazily created
 * connection and the current transaction across its methods. The calling order is
 * BeginTransaction, then any ExecuteSQL, ExecuteScalar, getDTfromSQL or ExecuteSQLqty calls, then
 * Commit or Rollback. The instance methods do not catch exceptions.
 */
using TELNERIX.MCS.REPORT.UI.Common;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using System.Linq;
using System.Windows.Forms;

namespace TELNERIX.MCS.REPORT.UI.Bll
{
    public class SQLiteHelper
    {
        /// <summary>
        /// Database file under the application base folder, used by both the static and the
        /// instance methods.
        /// </summary>
        public static string conString = "Data Source=" + AppDomain.CurrentDomain.BaseDirectory + "\\sqliteDB\\Report.db";
        /// <summary>
        /// Per-instance lock guarding the lazy creation of _conn.
        /// </summary>
        private object _lock = new object();
        SQLiteConnection _conn;
        SQLiteTransaction _Transaction;
        SQLiteCommand _Command;
        SQLiteDataAdapter _DataAdapter;


        /// <summary>
        /// Returns the query result as one table, or null if filling fails. An error opening the
        /// connection is not caught and propagates to the caller.
        /// </summary>
        public static DataTable SelectDataTable(string sql, params SQLiteParameter[] parameters)
        {
            using (SQLiteConnection conn = new SQLiteConnection(conString))
            {

                conn.Open();
                using (SQLiteCommand command = new SQLiteCommand(sql, conn))
                {
                    LogUtil.WriteLog(command.CommandText);
                    if (parameters != null && parameters.Length > 0)
                    {
                        command.Parameters.AddRange(parameters);
                    }
                    var adapter = new SQLiteDataAdapter(command);
                    DataTable dbSchema = new DataTable();
                    try
                    {
                        // 填充数据表
                        adapter.Fill(dbSchema);
                        return dbSchema;
                    }
                    catch (Exception ex)
                    {
                        LogUtil.WriteLog(ex.Message);
                        return null;
                    }

                }
            }
        }

        /// <summary>
        /// Same pattern as SelectDataTable, but fills a DataSet so a multi-statement query can
        /// yield several tables.
        /// </summary>
        public static DataSet SelectDataSet(string sql, params SQLiteParameter[] parameters)
        {
            using (SQLiteConnection conn = new SQLiteConnection(conString))
            {
                conn.Open();
                using (SQLiteCommand command = new SQLiteCommand(sql, conn))
                {
                    if (parameters != null && parameters.Length > 0)
                    {
                        command.Parameters.AddRange(parameters);
                    }
                    var adapter = new SQLiteDataAdapter(command);
                    DataSet dataSet = new DataSet();
                    try
                    {
                        LogUtil.WriteLog(command.CommandText);
                        // 填充数据
                        adapter.Fill(dataSet);
                        return dataSet;
                    }
                    catch (Exception ex)
                    {
                        LogUtil.WriteLog(ex.Message);
                        return null;
                    }

                }
            }
        }

        /// <summary>
        /// Returns the affected row count. A failed statement is logged and returns 0, which cannot
        /// be told apart from a statement that changed no rows.
        /// </summary>
        public static int ExecuteNonQuery(string sql, params SQLiteParameter[] parameters)
        {
            using (SQLiteConnection conn = new SQLiteConnection(conString))
            {
                conn.Open();
                using (var command = new SQLiteCommand(sql, conn))
                {

                    if (parameters != null && parameters.Length > 0)
                    {
                        command.Parameters.AddRange(parameters);
                    }
                    try
                    {
                        LogUtil.WriteLog(command.CommandText);
                        return command.ExecuteNonQuery();
                    }
                    catch (Exception ex)
                    {
                        LogUtil.WriteLog(ex.Message);
                        return 0;
                    }
                }
            }

        }

        /// <summary>
        /// A failed query is logged and returns the boxed integer 0. A query with no result row
        /// returns whatever the provider gives for that case.
        /// </summary>
        public static object ExecuteScalar(string sql, params SQLiteParameter[] parameters)
        {
            using (SQLiteConnection conn = new SQLiteConnection(conString))
            {
                conn.Open();
                using (var command = new SQLiteCommand(sql, conn))
                {

                    if (parameters != null && parameters.Length > 0)
                    {
                        command.Parameters.AddRange(parameters);
                    }
                    try
                    {
                        LogUtil.WriteLog(command.CommandText);
                        return command.ExecuteScalar();
                    }
                    catch (Exception ex)
                    {
                        LogUtil.WriteLog(ex.Message);
                        return 0;
                    }
                }
            }

        }


        /// <summary>
        /// Empties every listed table, one statement and one connection at a time. Because
        /// ExecuteNonQuery logs and swallows statement errors, a failing table does not stop the
        /// rest. VACUUM runs last to shrink the file after the deletes. Table is quoted in
        /// backticks because it is an SQL keyword.
        /// </summary>
        public static void clearTable()
        {
            try
            {
                var list = new List<string>() {
                  " delete from BackWaterbar;",
                 "delete from BaseLine;",
                  "delete from BoardInfo;",
                 "delete from Cabinet;",
                  "delete from Edge;",
                 "delete from ExtendBom;",
                  "delete from FrontWaterbar;",
                 "delete from Handle;",
                  "delete from Hardware;",
                 "delete from Metal;",
                  "delete from Panel;",
                 "delete from PanelOffset;",
                  "delete from Part;",
                 "delete from PartValues;",
                  "delete from ProduceValues;",
                 "delete from Sliding;",
                  "delete from SlidingDoor;",
                 "delete from SlidingDoorPart;",
                  "delete from `Table`;",
                 "delete from TableBoard;",
                 "VACUUM;"
                };


                foreach (var item in list)
                {
                    SQLiteHelper.ExecuteNonQuery(item);
                }
            }
            catch (Exception)
            {

                throw;
            }
        }
        #region 创建连接
        /// <summary>
        /// 创建连接
        /// </summary>
        public SQLiteConnection Conn
        {
            // Double-checked creation: the second null test inside the lock stops two threads from
            // both creating a connection. The connection is created closed; only BeginTransaction
            // opens it.
            get
            {
                if (null == _conn)
                {
                    lock (_lock)
                    {
                        if (null == _conn)
                        {
                            _conn = new SQLiteConnection(conString);
                        }
                    }
                }
                return _conn;
            }
        }
        #endregion

        #region 启用事务
        /// <summary>
        /// 启用事务
        /// </summary>

        public void BeginTransaction()
        {
            if (this.Conn.State == ConnectionState.Closed)
            {
                this.Conn.Open();
            }
            // Stores the transaction so the command methods below attach to it. Calling this again
            // replaces the stored transaction with a new one.
            this._Transaction = this.Conn.BeginTransaction();
        }
        #endregion

        #region 执行SQL语句
        /// <summary>
        /// 执行SQL语句
        /// </summary>
        public void ExecuteSQL(string SQL)
        {
            // Every command method creates a new command on the shared connection and attaches
            // _Transaction, which is null unless BeginTransaction ran first.
            this._Command = this.Conn.CreateCommand();
            this._Command.Transaction = this._Transaction;
            this._Command.CommandType = CommandType.Text;
            this._Command.CommandText = SQL;
            this._Command.ExecuteNonQuery();
        }
        /// <summary>
        /// 执行SQL语句
        /// </summary>
        /// <param name="SQL">SQL语句</param>
        public object ExecuteScalar(string SQL)
        {
            this._Command = this.Conn.CreateCommand();
            this._Command.Transaction = this._Transaction;
            this._Command.CommandType = CommandType.Text;
            this._Command.CommandText = SQL;
            return this._Command.ExecuteScalar();
        }
        #endregion

        #region 获取数据表
        /// <summary>
        /// 获取数据表
        /// </summary>
        public DataTable getDTfromSQL(string SQL)
        {
            DataTable Result = new DataTable();
            this._Command = this.Conn.CreateCommand();
            this._Command.Transaction = this._Transaction;
            this._Command.CommandType = CommandType.Text;
            this._Command.CommandText = SQL;
            // The adapter uses the same connection and transaction, so the query sees uncommitted
            // changes made earlier in this transaction.
            this._DataAdapter = new SQLiteDataAdapter(_Command);
            this._DataAdapter.Fill(Result);
            return Result;
        }
        #endregion

        #region 执行SQL,返回受影响行数
        /// <summary>
        /// 执行SQL语句,返回受影响行数
        /// </summary>
        public int ExecuteSQLqty(string SQL)
        {
            this._Command = this.Conn.CreateCommand();
            this._Command.Transaction = this._Transaction;
            this._Command.CommandType = CommandType.Text;
            this._Command.CommandText = SQL;
            return this._Command.ExecuteNonQuery();
        }
        #endregion

        #region 提交事务
        /// <summary>
        /// 提交事务
        /// </summary>
        /// <param name="isCloseConn"></param>
        public void Commit(bool isCloseConn = true)
        {
            // Must follow BeginTransaction, since _Transaction is used without a null check. By
            // default the connection is closed afterwards; pass false to keep using it.
            this._Transaction.Commit();
            if (isCloseConn)
            {
                this.Conn.Close();
            }
        }
        #endregion

        #region 关闭连接
        /// <summary>
        /// 关闭连接
        /// </summary>
        public void CloseConn()
        {
            if (Conn.State == ConnectionState.Open)
            {
                this.Conn.Close();
            }
        }
        #endregion

        #region 回滚(事务修改的数据还原)
        /// <summary>
        /// 回滚(事务修改的数据还原)
        /// </summary>
        /// <param name="isCloseConn">回滚后是否关闭连接</param>
        public void Rollback(bool isCloseConn = true)
        {
            // Rolls back only while the connection is open; on a closed connection the call does
            // nothing.
            if (Conn.State == ConnectionState.Open)
            {
                this._Transaction.Rollback();
                if (isCloseConn)
                {
                    this.Conn.Close();
                }
            }
        }
        #endregion

    }
}
