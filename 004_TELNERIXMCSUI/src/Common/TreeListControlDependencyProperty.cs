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
        private static Dictionary<string, List<string>> _dicOldColumns = new Dictionary<string, List<string>>();

        public static string GetTreeListControlName(DependencyObject dpo)
        {
            return (string)dpo.GetValue(TreeListControlNameProperty);
        }

        public static void SetTreeListControlName(DependencyObject dpo, string value)
        {
            dpo.SetValue(TreeListControlNameProperty, value);
            if (dpo is DevExpress.Xpf.Grid.TreeListControl && !string.IsNullOrWhiteSpace(value))
            {
                var tl = dpo as DevExpress.Xpf.Grid.TreeListControl;
                bool loaded = false;
                tl.Loaded += (sender1, e1) =>
                {
                    if (!loaded)
                    {
                        loaded = true;
                        _dicOldColumns[value] = tl.Columns.Select(t => t.Header?.ToString() ?? "").ToList();
                        var dic = TELNERIX.MCS.Common.GridControlSettingManager.Instance.Get(value);
                        if (dic.Count > 0)
                        {
                            var cc = new DevExpress.Xpf.Grid.TreeListColumn[tl.Columns.Count];
                            foreach (var it in dic)
                            {
                                cc[it.Value] = tl.Columns[it.Key];
                            }
                            int index2 = 0;
                            foreach (var it in cc)
                            {
                                tl.View.MoveColumnTo(it, index2++);
                            }
                        }
                        var ss = System.ComponentModel.DependencyPropertyDescriptor.FromProperty(DevExpress.Xpf.Grid.
                            GridColumn.VisibleIndexProperty, typeof(DevExpress.Xpf.Grid.GridColumn));
                        foreach (var it in tl.Columns)
                        {
                            ss.AddValueChanged(it, (sender, e) =>
                            {
                                tl.Dispatcher.BeginInvoke(new Action(() =>
                                {
                                    var oldColumns = _dicOldColumns[value];
                                    var dd = new Dictionary<int, int>();
                                    var newColumns = tl.View.VisibleColumns.Select(t => t.Header?.ToString())
                                        .Where(t => !string.IsNullOrWhiteSpace(t)).ToList();

                                    for (int i1 = 0, i2 = 0; i2 < oldColumns.Count; i2++)
                                        if (newColumns.Contains(oldColumns[i2]))
                                        {
                                            //因为 repositoryItem 为grid控件共享，Header 方式无法获得列的顺序。使用 oldcolumns 中保留的原始顺序列
                                            string jj = newColumns[i1++];
                                            int cc = oldColumns.IndexOf(jj);
                                            dd.Add(cc, i2);
                                        }
                                        else
                                            dd.Add(i2, i2);
                                    TELNERIX.MCS.Common.GridControlSettingManager.Instance.AddOrUpdate(value, dd);
                                }), System.Windows.Threading.DispatcherPriority.Background);
                            });
                        }

                    }
                };
            }
        }
    }
}
