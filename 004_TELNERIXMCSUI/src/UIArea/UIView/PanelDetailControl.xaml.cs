/*
 * Shows up to 100 rows from the Panel table in the view model's PanelModels list, with an optional
 * filter. The filter has two parts: a category list from SelectItemList and a value list that
 * SelectList rebuilds whenever the category changes. Changing the category resets the chosen value
 * to key 0, the "all" entry. The search button turns a chosen order number into a WHERE condition
 * and reloads; other categories reload without a filter. The constructor depends on the markup
 * setting DataContext to a PanelDetailModel during InitializeComponent.
 */
using TELNERIX.MCS.Common.Utils.Extension;
using TELNERIX.MCS.UI.Common;
using TELNERIX.MCS.UI.ViewModels.ViewModel.PanelDetailControlModel;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows;

namespace TELNERIX.MCS.UI.UIArea.UIView
{
    /// <summary>
    /// PanelDetailControl.xaml 的交互逻辑
    /// </summary>
    public partial class PanelDetailControl : IBaseControl
    {
        /// <summary>
        /// The constructor replaces this instance with the DataContext object.
        /// </summary>
        public readonly PanelDetailModel _panelDetailModel = new PanelDetailModel();
        public PanelDetailControl()
        {
            this.InitializeComponent();
            _panelDetailModel = (PanelDetailModel)DataContext;
            _panelDetailModel.SelectItemList = SelectItemList();
            LoadData("");
        }
        private void LoadData(string sqlWhere)
        {
            // Clearing the existing list stops a reload from adding to the previous results.
            if (_panelDetailModel.PanelModels == null)
                _panelDetailModel.PanelModels = new List<MetalModel>();
            else
                _panelDetailModel.PanelModels.Clear();
            // "Where 1=1" lets an optional condition always be added with " And "; for example, "
            // OrderNo='A1'" gives "... Where 1=1  And  OrderNo='A1'".
            string sqlText = "Select * from Panel Where 1=1 ";
            if (!string.IsNullOrWhiteSpace(sqlWhere))
                sqlText += " And " + sqlWhere;
            var total = 0;
            // Asks for one page using the paging arguments 0 and 100; total is filled by reference
            // but never read here.
            var dt = SQLiteHelper.GetDataTableForPager(sqlText, 0, 100, ref total);
            if (dt.Rows.Count > 0)
            {
                _panelDetailModel.PanelModels.AddRange(dt.ToObject<MetalModel>().ToList());
            }
        }
        private Dictionary<int, string> SelectList(int type)
        {
            Dictionary<int, string> items = new Dictionary<int, string>();
            // Key 0 means no filter, so real entries are numbered from 1.
            items.Add(0, "全部");
            switch (type)
            {
                case 0:
                    DataTable OrderInfoTable = SQLiteHelper.Query("Select AutoID,OrderNo from OrderInfo order by OrderDate desc").Tables[0];
                    if (OrderInfoTable.Rows.Count > 0)
                    {
                        // Keys are positions 1..n in the query's order, not AutoID values.
                        var index = 1;
                        foreach (DataRow row in OrderInfoTable.Rows)
                        {
                            items.Add(index, row["OrderNo"].ToString());
                            index++;
                        }
                    }
                    break;
                case 1:
                    DataTable Cabinet = SQLiteHelper.Query("Select AutoID,Name from Cabinet order by AddDate desc").Tables[0];
                    if (Cabinet.Rows.Count > 0)
                    {
                        var index = 1;
                        foreach (DataRow row in Cabinet.Rows)
                        {
                            items.Add(index, row["Name"].ToString());
                            index++;
                        }
                    }
                    break;
                case 2:
                    DataTable Material = SQLiteHelper.Query("Select AutoID,BasicMaterial,Material,Thickness from Panel group by BasicMaterial,Material,Thickness").Tables[0];
                    if (Material.Rows.Count > 0)
                    {
                        var index = 1;
                        foreach (DataRow row in Material.Rows)
                        {
                            // The three columns are joined with no separator between them.
                            items.Add(index, row["BasicMaterial"].ToString() + row["Material"].ToString() + row["Thickness"].ToString());
                            index++;
                        }
                    }
                    break;
                case 3:
                    // Type 3 has a fixed yes/no pair instead of values from a query.
                    items.Add(1, "是");
                    items.Add(2, "否");
                    break;
                default:
                    break;
            }
            return items;
        }
        private Dictionary<int, string> SelectItemList()
        {
            Dictionary<int, string> items = new Dictionary<int, string>();
            items.Add(0, "订单");
            items.Add(1, "柜体");
            items.Add(2, "板厚+材质");
            items.Add(3, "是否异型");
            return items;
        }
        private string GetItemNameByIndex(int index)
        {
            // Picks a value by its position when the dictionary is enumerated; because keys were
            // added 0,1,2… in order, ItemIndex 2 gives the second order number.
            var values = _panelDetailModel.SelectList.Values;
            return values.ElementAt(index);
        }
        public override void InitailData(object[] objs) { }

        private void searchBtn_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e)
        {
            var sqlWhere = "";
            // Only type 0 builds a condition; every other type reloads all rows.
            var type = _panelDetailModel.ItemType;
            switch (type)
            {
                case 0:
                    if (_panelDetailModel.ItemIndex > 0)
                        sqlWhere = $" OrderNo='{GetItemNameByIndex(_panelDetailModel.ItemIndex).Replace("'", "''")}'";
                    break;
                default:
                    break;
            }
            LoadData(sqlWhere);
        }

        private void ListControl_EndSorting(object sender, RoutedEventArgs e)
        {

        }

        private void BarEditItem_EditValueChanged(object sender, RoutedEventArgs e)
        {
            var type = _panelDetailModel.ItemType;
            if (_panelDetailModel.SelectList == null)
                _panelDetailModel.SelectList = new Dictionary<int, string>();
            else
                _panelDetailModel.SelectList.Clear();
            // Rebuilds the value list for the chosen category; setting ItemIndex to 0 then selects
            // the "all" entry.
            _panelDetailModel.SelectList = SelectList(type);
            _panelDetailModel.ItemIndex = 0;
        }
    }
}
