/*
 * Lets the user edit a key-value parameter source as a grid of 2 to 10 text columns, with the real
 * column names kept as editable grid headers. The source travels in ParamSource as "KeyPair:"
 * followed by the Base64 of the table's UTF-8 JSON. On load that string is decoded into the shared
 * table. The add and remove buttons then change that same table in place. Confirm checks the
 * headers, writes them back as column names and encodes the result, while Clear returns an empty
 * source. Both buttons close the dialog with DialogResult true.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using DevExpress.Xpf.Grid;
using TELNERIX.MCS.Common.Utils;
using TELNERIX.MCS.Common.Utils.Extension;

namespace TELNERIX.MCS.UI.UIArea.UIView
{
    /// <summary>
    /// EditKeyPairSource.xaml 的交互逻辑
    /// </summary>
    public partial class EditKeyPairSource : Window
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
        public EditKeyPairSource()
        {
            InitializeComponent();
        }

        #region 窗体加载事件
        /// <summary>
        /// 窗体加载事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void EditKeyPairSource_Loaded(object sender, RoutedEventArgs e)
        {
            // Only a value with the "KeyPair:" prefix is decoded, and anything else, including
            // null, starts a new blank table.
            if (!string.IsNullOrWhiteSpace(ParamSource) && ParamSource.StartsWith("KeyPair:"))
            {
                // Removes the 8 characters of "KeyPair:", leaving only the Base64 text.
                string strBaseJson = ParamSource.Remove(0, 8);
                string strJson = Encoding.UTF8.GetString(Convert.FromBase64String(strBaseJson));
                dt = strJson.ToTable();
                // Each decoded column's real name moves into the grid header at the same index,
                // and that grid column is shown. The table column is then renamed column1, column2
                // and so on. For example, a table with columns "Code" and "Name" gets headers
                // "Code" and "Name" over table columns column1 and column2. This matches the names
                // that btnAddColumn_Click gives to new columns.
                for (int i = 0; i < dt.Columns.Count; i++)
                {
                    GridTemplate.Columns[i].Header = dt.Columns[i].ColumnName;
                    GridTemplate.Columns[i].Visible = true;
                    dt.Columns[i].ColumnName = "column" + (i + 1).ToString();

                }
            }
            else
            {
                // A new source starts with the two columns that btnDeleteColumn_Click refuses to
                // remove, plus one empty row to type into.
                dt.Columns.Add(new DataColumn("column1", typeof(string)));
                dt.Columns.Add(new DataColumn("column2", typeof(string)));
                DataRow dr = dt.NewRow();
                dt.Rows.Add(dr);
            }
            GridTemplate.ItemsSource = dt;

        }
        #endregion

        #region 新增列点击事件
        /// <summary>
        /// 新增列点击事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnAddColumn_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // More than 9 columns means 10 already exist, the largest number allowed.
                if (dt.Columns.Count > 9)
                {
                    MessageDxUtil.ShowTips("最多可创建10列，不能再加列！");
                    return;
                }
                // The current count is both the index of the grid column to show and the base of
                // the new name. With 3 columns, this adds "column4" and shows grid column 3.
                int count = dt.Columns.Count;
                string columnName = "column" + (count + 1).ToString();
                dt.Columns.Add(new DataColumn(columnName, typeof(string)));
                GridTemplate.Columns[count].Visible = true;
                // The table is assigned to the grid again after every structural change so the
                // grid picks up the new layout.
                GridTemplate.ItemsSource = dt;
            }
            catch (Exception ex)
            {
                MessageDxUtil.ShowTips("程序异常：" + ex.Message);
            }
        }
        #endregion

        #region 删除列点击事件
        /// <summary>
        /// 删除列点击事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnDeleteColumn_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // At least two columns always remain, matching the minimum that confirm requires.
                if (dt.Columns.Count > 2)
                {
                    // Only the last column is removed, and the grid column at the same index is
                    // hidden. This keeps visible grid columns and table columns lined up by
                    // position.
                    int index = dt.Columns.Count - 1;
                    dt.Columns.RemoveAt(index);
                    GridTemplate.Columns[index].Visible = false;
                    GridTemplate.ItemsSource = dt;
                }
                else
                {
                    MessageDxUtil.ShowTips("默认列不允许删除！");
                }
            }
            catch (Exception ex)
            {
                MessageDxUtil.ShowTips("程序异常：" + ex.Message);
            }
        }
        #endregion

        #region 新增行点击事件
        /// <summary>
        /// 新增行点击事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnAddRow_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                DataRow dr = dt.NewRow();
                dt.Rows.Add(dr);
                GridTemplate.ItemsSource = dt;
            }
            catch (Exception ex)
            {
                MessageDxUtil.ShowTips("程序异常：" + ex.Message);
            }
        }
        #endregion

        #region 删除行点击事件
        /// <summary>
        /// 删除行点击事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnDeleteRow_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Rows are removed from the end, one per click.
                if (dt.Rows.Count > 0)
                {
                    dt.Rows.RemoveAt(dt.Rows.Count - 1);
                    GridTemplate.ItemsSource = dt;
                }
                else
                {
                    MessageDxUtil.ShowTips("没有行数据可删除！");
                }
            }
            catch (Exception ex)
            {
                MessageDxUtil.ShowTips("程序异常：" + ex.Message);
            }
        }
        #endregion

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
                // An empty string with DialogResult true tells the caller to clear the source, not
                // that the dialog was cancelled.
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
                if (dt == null || dt.Columns == null)
                {
                    MessageDxUtil.ShowTips("表格数据格式有误！");
                    return;
                }
                if (dt.Columns.Count < 2)
                {
                    MessageDxUtil.ShowTips("表格数据少于2列！");
                    return;
                }
                // Each visible header must be non-null, non-blank and different from every header
                // before it; Take(i) compares only the earlier columns. With headers "A", "B",
                // "A", the check fails at index 2.
                for (int i = 0; i < dt.Columns.Count; i++)
                {
                    if (GridTemplate.Columns[i].Header == null)
                    {
                        MessageDxUtil.ShowTips("表格列名不能为空！");
                        return;
                    }
                    if (string.IsNullOrWhiteSpace(GridTemplate.Columns[i].Header.ToString()))
                    {
                        MessageDxUtil.ShowTips("表格列名不能为空！");
                        return;
                    }
                    if (GridTemplate.Columns.Take(i).Any(c => c.Header.ToString() == GridTemplate.Columns[i].Header.ToString()))
                    {
                        MessageDxUtil.ShowTips("表格列名不能重复！");
                        return;
                    }
                }

                // The headers typed by the user become the table's column names, so the JSON
                // carries the real names rather than column1, column2 and so on.
                for (int i = 0; i < dt.Columns.Count; i++)
                {
                    dt.Columns[i].ColumnName = GridTemplate.Columns[i].Header.ToString();
                }
                string strJson = dt.ToJson();
                // Produces the same "KeyPair:" plus Base64 form that EditKeyPairSource_Loaded
                // decodes.
                ParamSource = "KeyPair:" + Convert.ToBase64String(Encoding.UTF8.GetBytes(strJson));
                this.DialogResult = true;
                this.Close();
            }
            catch (Exception ex)
            {
                MessageDxUtil.ShowTips("程序异常：" + ex.Message);
            }
        }
        #endregion
    }
}
