/*
 * Attaches a string key to a DevExpress GridControl and uses it to store and restore the grid's
 * column order. Setting a non-blank key hooks the grid's Loaded event. On the first load, the
 * handler captures the header texts, replays any mapping saved in GridControlSettingManager, and
 * gives each column a VisibleIndex listener that recomputes the mapping and stores it under the
 * same key. Unloaded detaches the listeners so that the next Loaded can attach them again.
 */
using DevExpress.Xpf.Grid;
using TELNERIX.MCS.Common;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace TELNERIX.MCS.UI.Common
{
    class GridControlDependencyProperty
    {
        public static readonly DependencyProperty GridControlNameProperty = DependencyProperty.RegisterAttached("GridControlName", typeof(string), typeof(GridControl), new FrameworkPropertyMetadata(""));


        /// <summary>
        /// Holds the header texts captured when a grid loads, keyed by grid key, so columns are
        /// matched by header text. Grids sharing a key share one entry, and each load overwrites
        /// it.
        /// </summary>
        private static Dictionary<string, List<string>> _dicOldColumns = new Dictionary<string, List<string>>();

        public static string GetGridControlName(DependencyObject dpo)
        {
            return (string)dpo.GetValue(GridControlNameProperty);
        }

        /// <summary>
        /// The wiring lives in this setter and not in a property-changed callback, so a plain
        /// SetValue call stores the key without hooking any events.
        /// </summary>
        public static void SetGridControlName(DependencyObject dpo, string value)
        {
            dpo.SetValue(GridControlNameProperty, value);
            if (dpo is GridControl && !string.IsNullOrWhiteSpace(value))
            {
                GridControl gridControl = dpo as GridControl;

                bool loaded = false;
                EventHandler visibleIndexChanged = null;
                // The loaded flag keeps a second Loaded event without an Unloaded in between from
                // registering the listeners twice.
                gridControl.Loaded += (object sender1, RoutedEventArgs e1) =>
                {
                    if (!loaded)
                    {
                        loaded = true;
                        _dicOldColumns[value] = gridControl.Columns.Select(t => t.Header?.ToString() ?? "").ToList();

                        Dictionary<int, int> savedDisplayIndexes = GridControlSettingManager.Instance.Get(value);//在表格界面已更改的值 ,显示索引和ID,比如visibleIndexes保存到数据库

                        if (savedDisplayIndexes.Count > 0)
                        {
                            // The saved dictionary maps an original column index to a display
                            // position, and this loop fills slots in display order. Example: {2:0,
                            // 0:1, 1:2} over columns A, B, C gives [C, A, B], which MoveColumnTo
                            // then replays.
                            var gridColumns = new GridColumn[gridControl.Columns.Count];
                            foreach (var item in savedDisplayIndexes)
                            {
                                gridColumns[item.Value] = gridControl.Columns[item.Key];
                            }

                            int idx = 0;
                            foreach (var item in gridColumns)
                            {
                                gridControl.View.MoveColumnTo(item, idx++);//处理排序后显示清除
                            }
                        }

                        var dpd = System.ComponentModel.DependencyPropertyDescriptor.FromProperty(BaseColumn.VisibleIndexProperty, typeof(GridColumn));

                        foreach (var column in gridControl.Columns)
                        {
                            dpd.AddValueChanged(column, visibleIndexChanged = (object sender, EventArgs e) =>
                            {
                                // Posting the work at Background priority lets pending
                                // higher-priority dispatcher work finish first, so VisibleColumns
                                // is read after the grid has applied the move.
                                gridControl.Dispatcher.BeginInvoke(new Action(() =>
                                {
                                    var oldList = _dicOldColumns[value];
                                    var newGridColumnList = (gridControl.View as TableView).VisibleColumns.Select(t => t.Header?.ToString()).Where(t => !string.IsNullOrWhiteSpace(t)).ToList();
                                    int cur = 0;
                                    Dictionary<int, int> displayIndexes = new Dictionary<int, int>();//需要保存的备用的值

                                    // For each original position i that still has a visible
                                    // header, the next header in the current visible order is
                                    // taken and its original index is mapped to i. Hidden or
                                    // blank-header positions map to themselves. Example: headers
                                    // A, B, C shown as C, A, B give {2:0, 0:1, 1:2}.
                                    for (int i = 0; i < oldList.Count; i++)
                                    {
                                        if (newGridColumnList.Contains(oldList[i]))
                                        {
                                            var columnHeader = newGridColumnList[cur++];
                                            int index = oldList.IndexOf(columnHeader);
                                            displayIndexes.Add(index, i);
                                        }
                                        else
                                        {
                                            displayIndexes.Add(i, i);
                                        }
                                    }
                                    GridControlSettingManager.Instance.AddOrUpdate(value, displayIndexes);

                                }), System.Windows.Threading.DispatcherPriority.Background);
                            });
                        }

                    }
                };
                gridControl.Unloaded += (object sender2, RoutedEventArgs e2) =>
                {
                    if (loaded)
                    {
                        loaded = false;
                        var dpd = System.ComponentModel.DependencyPropertyDescriptor.FromProperty(BaseColumn.VisibleIndexProperty, typeof(GridColumn));
                        //各列登记的是同一闭包的同一方法，按相等移除，再次加载时重新登记
                        foreach (var column in gridControl.Columns)
                        {
                            dpd.RemoveValueChanged(column, visibleIndexChanged);
                        }
                    }
                };
            }
        }
    }
}
