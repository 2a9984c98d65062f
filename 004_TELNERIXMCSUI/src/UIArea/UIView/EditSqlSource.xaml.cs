/*
 * Lets the user enter a SQL query as a parameter source and check it against the local SQLite
 * data. The source is stored in ParamSource as "Sql:" followed by the Base64 of the SQL text's
 * UTF-8 bytes. On load, the SQL is decoded into the text box and Pager_OnPageGetList is registered
 * as the pager's page callback. That callback runs the text box SQL one page at a time into the
 * grid, which the query button starts through the pager. Confirm runs the whole query once to
 * check that it returns at least two columns, then stores only the SQL text.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;

using TELNERIX.MCS.UI.Common;
using DevExpress.Xpf.Grid;
using TELNERIX.MCS.Common.Utils;

namespace TELNERIX.MCS.UI.UIArea.UIView
{
    /// <summary>
    /// EditSqlSource.xaml 的交互逻辑
    /// </summary>
    public partial class EditSqlSource : Window
    {
        /// <summary>
        /// 参数数据源
        /// </summary>
        public string ParamSource { get; set; }

        /// <summary>
        /// GridControl动态数据源
        /// </summary>
        DataTable dt = new DataTable();

        /// <summary>
        /// 构造函数，初始化参数数据源窗口
        /// </summary>
        public EditSqlSource()
        {
            InitializeComponent();
        }

        #region 窗体加载事件
        /// <summary>
        /// 窗体加载事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void EditSqlSource_Loaded(object sender, RoutedEventArgs e)
        {
            // Only a value with the "Sql:" prefix is decoded; any other value leaves the text box
            // empty.
            if (!string.IsNullOrWhiteSpace(ParamSource) && ParamSource.StartsWith("Sql:"))
            {
                // Removes the 4 characters of "Sql:", leaving only the Base64 text.
                string strBaseSql = ParamSource.Remove(0, 4);
                txtSQL.Text = Encoding.UTF8.GetString(Convert.FromBase64String(strBaseSql));
            }
            else
            {
                txtSQL.Text = "";
            }
            // The pager calls this handler to fetch each page, so paging only works after the
            // window has loaded.
            Pager.OnPageGetList += new TELNERIX.SMART.MES.Control.Pagination.PaginationControl.BackToCallback(Pager_OnPageGetList);


        }
        #endregion

        /// <summary>
        /// 分页加载数据
        /// </summary>
        /// <param name="PageIndex">当前页数</param>
        /// <param name="PageSize">每页数据条数</param>
        /// <param name="TotalQty">数据总量</param>
        private void Pager_OnPageGetList(int PageIndex, int PageSize, ref int TotalQty)
        {
            try
            {
                // The SQL is read again on every page request, so edits made after a query apply
                // to the next page fetched.
                string sql = txtSQL.Text;
                if (!string.IsNullOrWhiteSpace(sql))
                {
                    // The helper fills TotalQty through the ref parameter for the pager's total.
                    // The dt field is overwritten before the checks below, even when the result is
                    // then rejected.
                    dt = SQLiteHelper.GetDataTableForPager(sql, PageIndex, PageSize, ref TotalQty);
                    if (dt == null)
                    {
                        MessageDxUtil.ShowTips("SQL执行返回数据为空！");
                        return;
                    }
                    // A result with fewer than 2 columns is reported and not shown in the grid,
                    // because a parameter source needs at least two columns.
                    if (dt.Columns.Count<2)
                    {
                        MessageDxUtil.ShowTips("SQL数据少于2列，不满足参数数据源规则！");
                        return;
                    }
                    GridTemplate.ItemsSource = dt;
                }
            }
            catch (Exception ex)
            {
                MessageDxUtil.ShowError(ex.Message);
            }


        }
        #region 清空按钮点击事件
        /// <summary>
        /// 清空按钮点击事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnClear_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                ParamSource = "";
                this.DialogResult = true;
                this.Close();
            }
            catch (Exception ex)
            {
                MessageDxUtil.ShowTips("程序异常：" + ex.Message);
            }
        }
        #endregion

        #region 确认按钮点击事件
        /// <summary>
        /// 确认按钮点击事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnConfirm_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                string strSql = txtSQL.Text;
                // Blank SQL is accepted and stored as an empty source, the same result Clear
                // gives.
                if (string.IsNullOrWhiteSpace(strSql))
                {
                    ParamSource = "";
                }
                else
                {
                    // Runs the complete query once as a check. Any SQL error is caught below, and
                    // the window stays open.
                    DataTable temp = SQLiteHelper.Query(strSql).Tables[0];
                    if (temp == null || temp.Columns == null)
                    {
                        MessageDxUtil.ShowTips("SQL获取数据有误！");
                        return;
                    }
                    if (temp.Columns.Count < 2)
                    {
                        MessageDxUtil.ShowTips("SQL获取数据少于2列！");
                        return;
                    }
                    // Only the SQL text is stored, not the rows it returned.
                    ParamSource = "Sql:" + Convert.ToBase64String(Encoding.UTF8.GetBytes(strSql));
                }
                this.DialogResult = true;
                this.Close();
            }
            catch (Exception ex)
            {
                MessageDxUtil.ShowTips("程序异常：" + ex.Message);
            }
        }
        /// <summary>
        /// 点击查询验证SQL正确性
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnQuery_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                string strSql = txtSQL.Text;
                // Blank SQL is rejected here, before the pager would call the page handler, which
                // would otherwise do nothing.
                if (string.IsNullOrWhiteSpace(strSql))
                {
                    MessageDxUtil.ShowTips("SQL不能为空，请填写SQL！");
                    return;
                }
                //执行分页查询
               Pager.QueryData();
         
            }
            catch (Exception ex)
            {
                MessageDxUtil.ShowTips("程序异常：" + ex.Message);
            }
        }

        #endregion
    }
}
