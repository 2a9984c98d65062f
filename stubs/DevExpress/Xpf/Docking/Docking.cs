// Stand-in for DevExpress docking (DockLayoutManager, layout groups, layout and document panels): a tree of plain WPF content controls.
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using DevExpress.Xpf.Docking.Base;

namespace DevExpress.Xpf.Docking.Base
{
    public delegate void ItemCancelEventHandler(object sender, ItemCancelEventArgs e);

    public class ItemCancelEventArgs : CancelEventArgs
    {
    }
}

namespace DevExpress.Xpf.Docking
{
    /// <summary>
    /// Shows its LayoutRoot. GetItems() returns LayoutRoot and every item under it.
    /// </summary>
    [ContentProperty("LayoutRoot")]
    public class DockLayoutManager : ContentControl
    {
        private LayoutGroup _layoutRoot;

        public LayoutGroup LayoutRoot
        {
            get { return _layoutRoot; }
            set
            {
                if (_layoutRoot != null)
                {
                    _layoutRoot.Manager = null;
                }
                _layoutRoot = value;
                if (_layoutRoot != null)
                {
                    _layoutRoot.Manager = this;
                }
                Content = value;
            }
        }

        public event ItemCancelEventHandler DockItemActivating;

        public BaseLayoutItem[] GetItems()
        {
            var items = new List<BaseLayoutItem>();
            if (_layoutRoot != null)
            {
                items.Add(_layoutRoot);
                _layoutRoot.CollectItems(items);
            }
            return items.ToArray();
        }

        /// <summary>Raises DockItemActivating; false when a handler cancels.</summary>
        internal bool OnItemActivating(BaseLayoutItem item)
        {
            // These args name no item in this stub, so a handler cannot tell which item is being
            // activated; the DevExpress ItemCancelEventArgs carries the Item.
            var args = new ItemCancelEventArgs();
            DockItemActivating?.Invoke(this, args);
            return !args.Cancel;
        }
    }

    /// <summary>
    /// An item of the layout: Caption, IsActive (activating an item deactivates the other items of its group), Closed.
    /// </summary>
    public abstract class BaseLayoutItem : ContentControl
    {
        private bool _isActive;
        private bool _closed;

        public object Caption { get; set; }

        /// <summary>
        /// AllowClose, AllowFloat and AllowDock are only stored: this stub offers no close button
        /// and no floating or docking by drag, which DevExpress controls through these flags.
        /// </summary>
        public bool AllowClose { get; set; } = true;

        public bool AllowFloat { get; set; } = true;

        public bool AllowDock { get; set; } = true;

        public GridLength ItemWidth { get; set; } = new GridLength(1, GridUnitType.Star);

        public bool IsActive
        {
            get { return _isActive; }
            set
            {
                if (value == _isActive)
                {
                    return;
                }
                if (value)
                {
                    var manager = FindManager();
                    if (manager != null && !manager.OnItemActivating(this))
                    {
                        return;
                    }
                }
                _isActive = value;
                if (value)
                {
                    Group?.OnItemActivated(this);
                }
            }
        }

        /// <summary>True once the item is closed: it stays in its group, hidden and inactive.</summary>
        public bool Closed
        {
            get { return _closed; }
            set
            {
                _closed = value;
                if (value)
                {
                    IsActive = false;
                }
                Group?.OnItemClosedChanged(this);
            }
        }

        public bool IsClosed
        {
            get { return _closed; }
        }

        internal LayoutGroup Group { get; set; }

        private DockLayoutManager FindManager()
        {
            LayoutGroup group = this as LayoutGroup ?? Group;
            while (group != null && group.Group != null)
            {
                group = group.Group;
            }
            return group?.Manager;
        }
    }

    public class LayoutPanel : BaseLayoutItem
    {
    }

    public class DocumentPanel : LayoutPanel
    {
        /// <summary>
        /// Only stored; this stub shows no context menu on the document's tab.
        /// </summary>
        public bool AllowContextMenu { get; set; } = true;
    }

    /// <summary>
    /// Holds layout items (its Items), laid out in a row (Orientation Horizontal, each item ItemWidth wide) or a column.
    /// </summary>
    [ContentProperty("Items")]
    public class LayoutGroup : BaseLayoutItem
    {
        public LayoutGroup()
        {
            Items = new ObservableCollection<BaseLayoutItem>();
            Items.CollectionChanged += OnItemsChanged;
        }

        public ObservableCollection<BaseLayoutItem> Items { get; }

        public Orientation Orientation { get; set; } = Orientation.Horizontal;

        internal DockLayoutManager Manager { get; set; }

        public void Add(BaseLayoutItem item)
        {
            Items.Add(item);
        }

        internal void CollectItems(List<BaseLayoutItem> items)
        {
            foreach (var item in Items)
            {
                items.Add(item);
                (item as LayoutGroup)?.CollectItems(items);
            }
        }

        internal void OnItemActivated(BaseLayoutItem activeItem)
        {
            foreach (var item in Items.Where(i => i != activeItem))
            {
                item.IsActive = false;
            }
            ShowActive(activeItem);
        }

        internal void OnItemClosedChanged(BaseLayoutItem item)
        {
            item.Visibility = item.IsClosed ? Visibility.Collapsed : Visibility.Visible;
            if (item.IsClosed)
            {
                var next = Items.LastOrDefault(i => !i.IsClosed && i != item);
                if (next != null)
                {
                    ShowActive(next);
                }
            }
        }

        /// <summary>Shows the items that were added or removed.</summary>
        protected virtual void ShowItems(IEnumerable<BaseLayoutItem> removed, IEnumerable<BaseLayoutItem> added)
        {
            var grid = Content as System.Windows.Controls.Grid ?? new System.Windows.Controls.Grid();
            foreach (var item in removed)
            {
                grid.Children.Remove(item);
            }
            foreach (var item in added)
            {
                grid.Children.Add(item);
            }
            grid.RowDefinitions.Clear();
            grid.ColumnDefinitions.Clear();
            for (int i = 0; i < grid.Children.Count; i++)
            {
                var item = (BaseLayoutItem)grid.Children[i];
                if (Orientation == Orientation.Horizontal)
                {
                    grid.ColumnDefinitions.Add(new ColumnDefinition { Width = item.ItemWidth });
                    System.Windows.Controls.Grid.SetColumn(item, i);
                }
                else
                {
                    grid.RowDefinitions.Add(new RowDefinition());
                    System.Windows.Controls.Grid.SetRow(item, i);
                }
            }
            Content = grid;
        }

        /// <summary>Brings the active item to the front.</summary>
        protected virtual void ShowActive(BaseLayoutItem item)
        {
        }

        private void OnItemsChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            var removed = e.OldItems == null ? new List<BaseLayoutItem>() : e.OldItems.Cast<BaseLayoutItem>().ToList();
            var added = e.NewItems == null ? new List<BaseLayoutItem>() : e.NewItems.Cast<BaseLayoutItem>().ToList();
            foreach (var item in removed)
            {
                item.Group = null;
            }
            foreach (var item in added)
            {
                item.Group = this;
            }
            ShowItems(removed, added);
        }
    }

    /// <summary>
    /// Holds document panels as tabs; the active panel's tab is selected.
    /// </summary>
    public class DocumentGroup : LayoutGroup
    {
        private readonly TabControl _tabControl = new TabControl();

        public DocumentGroup()
        {
            Content = _tabControl;
            _tabControl.SelectionChanged += (sender, e) =>
            {
                if (e.OriginalSource == _tabControl && _tabControl.SelectedItem is TabItem tab && tab.Content is BaseLayoutItem item)
                {
                    item.IsActive = true;
                }
            };
        }

        protected override void ShowItems(IEnumerable<BaseLayoutItem> removed, IEnumerable<BaseLayoutItem> added)
        {
            foreach (var item in removed)
            {
                var tab = FindTab(item);
                if (tab != null)
                {
                    tab.Content = null;
                    _tabControl.Items.Remove(tab);
                }
            }
            foreach (var item in added)
            {
                var tab = new TabItem { Content = item };
                // Caption is a plain property here, so the header takes its value once and does
                // not follow later changes, unlike DevExpress, where Caption is a dependency
                // property.
                tab.SetBinding(HeaderedContentControl.HeaderProperty, new System.Windows.Data.Binding("Caption") { Source = item });
                tab.SetBinding(VisibilityProperty, new System.Windows.Data.Binding("Visibility") { Source = item });
                _tabControl.Items.Add(tab);
            }
        }

        protected override void ShowActive(BaseLayoutItem item)
        {
            var tab = FindTab(item);
            if (tab != null)
            {
                _tabControl.SelectedItem = tab;
            }
        }

        private TabItem FindTab(BaseLayoutItem item)
        {
            return _tabControl.Items.OfType<TabItem>().FirstOrDefault(t => t.Content == item);
        }
    }
}
