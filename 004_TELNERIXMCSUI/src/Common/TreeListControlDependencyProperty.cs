/*
 * Persists the user's column order for a DevExpress tree list under the name given by an attached
 * string property. On the first Loaded event it records the original headers in a static
 * dictionary and reapplies any order saved in the settings manager. It then subscribes to
 * VisibleIndex changes on every column; each change queues a background dispatcher task that
 * rebuilds an original-index to display-position map and stores it under the same name. Unloaded
 * removes those handlers, and the loaded flag lets a later Loaded subscribe them again.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Threading;

namespace TELNERIX.MCS.UI.Common
{
    class TreeListControlDependencyProperty
    {
        public static readonly DependencyProperty TreeListControlNameProperty =
           DependencyProperty.RegisterAttached("TreeListControlName", typeof(string), typeof(DevExpress.Xpf.Grid.TreeListControl), new FrameworkPropertyMetadata(""));
        /// <summary>
        /// Keyed by the attached name, it holds headers in original column order as captured at
        /// load, with null headers stored as empty strings.
        /// </summary>
        private static Dictionary<string, List<string>> _dicOldColumns = new Dictionary<string, List<string>>();

        public static string GetTreeListControlName(DependencyObject dpo)
        {
            return (string)dpo.GetValue(TreeListControlNameProperty);
        }

        public static void SetTreeListControlName(DependencyObject dpo, string value)
        {
            dpo.SetValue(TreeListControlNameProperty, value);
            // Only a tree list with a non-blank name gets the handlers; any other object just
            // stores the value.
            if (dpo is DevExpress.Xpf.Grid.TreeListControl && !string.IsNullOrWhiteSpace(value))
            {
                var treeList = dpo as DevExpress.Xpf.Grid.TreeListControl;
                // Shared by both closures so that repeated Loaded events do nothing until Unloaded
                // has reset it.
                bool loaded = false;
                // Holds the delegate assigned in the column loop, which Unloaded passes to the
                // removal call.
                EventHandler visibleIndexChanged = null;
                treeList.Loaded += (sender1, e1) =>
                {
                    if (!loaded)
                    {
                        loaded = true;
                        _dicOldColumns[value] = treeList.Columns.Select(t => t.Header?.ToString() ?? "").ToList();
                        var savedDisplayIndexes = TELNERIX.MCS.Common.GridControlSettingManager.Instance.Get(value);
                        if (savedDisplayIndexes.Count > 0)
                        {
                            // Indexed by display position: each saved pair maps an original column
                            // index to its target slot, so {2:0} puts column 2 first.
                            var treeListColumns = new DevExpress.Xpf.Grid.TreeListColumn[treeList.Columns.Count];
                            foreach (var item in savedDisplayIndexes)
                            {
                                treeListColumns[item.Value] = treeList.Columns[item.Key];
                            }
                            int idx = 0;
                            foreach (var item in treeListColumns)
                            {
                                // Moving columns in ascending slot order leaves each one at its
                                // saved position.
                                treeList.View.MoveColumnTo(item, idx++);
                            }
                        }
                        var dpd = System.ComponentModel.DependencyPropertyDescriptor.FromProperty(DevExpress.Xpf.Grid.
                            GridColumn.VisibleIndexProperty, typeof(DevExpress.Xpf.Grid.GridColumn));
                        foreach (var column in treeList.Columns)
                        {
                            dpd.AddValueChanged(column, visibleIndexChanged = (sender, e) =>
                            {
                                // Background priority defers the read until VisibleColumns
                                // reflects the move.
                                treeList.Dispatcher.BeginInvoke(new Action(() =>
                                {
                                    var oldColumns = _dicOldColumns[value];
                                    var displayIndexes = new Dictionary<int, int>();
                                    // Columns with blank headers are dropped, so they are not
                                    // counted among the visible positions.
                                    var newColumns = treeList.View.VisibleColumns.Select(t => t.Header?.ToString())
                                        .Where(t => !string.IsNullOrWhiteSpace(t)).ToList();

                                    // Worked example: old [A,B,C] and visible [C,A,B] give {2:0,
                                    // 0:1, 1:2}, because slot i2 takes the next visible header and
                                    // records that header's original index; a hidden original
                                    // column keeps i2→i2.
                                    for (int i1 = 0, i2 = 0; i2 < oldColumns.Count; i2++)
                                        if (newColumns.Contains(oldColumns[i2]))
                                        {
                                            //因为 repositoryItem 为grid控件共享，Header 方式无法获得列的顺序。使用 oldcolumns 中保留的原始顺序列
                                            string columnHeader = newColumns[i1++];
                                            int index = oldColumns.IndexOf(columnHeader);
                                            displayIndexes.Add(index, i2);
                                        }
                                        else
                                            displayIndexes.Add(i2, i2);
                                    // Overwrites the stored map for this name, which the next
                                    // Loaded reads back.
                                    TELNERIX.MCS.Common.GridControlSettingManager.Instance.AddOrUpdate(value, displayIndexes);
                                }), System.Windows.Threading.DispatcherPriority.Background);
                            });
                        }

                    }
                };
                treeList.Unloaded += (sender2, e2) =>
                {
                    if (loaded)
                    {
                        loaded = false;
                        var dpd = System.ComponentModel.DependencyPropertyDescriptor.FromProperty(DevExpress.Xpf.Grid.
                            GridColumn.VisibleIndexProperty, typeof(DevExpress.Xpf.Grid.GridColumn));
                        //各列登记的是同一闭包的同一方法，按相等移除，再次加载时重新登记
                        foreach (var column in treeList.Columns)
                        {
                            dpd.RemoveValueChanged(column, visibleIndexChanged);
                        }
                    }
                };
            }
        }
    }
}
