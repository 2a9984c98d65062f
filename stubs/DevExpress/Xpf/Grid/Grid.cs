// Stand-in for DevExpress grid controls (GridControl, GridColumn, TableView, TreeListControl): GridControl shows its rows in a plain WPF DataGrid.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Markup;
using DevExpress.Xpf.Bars;
using DevExpress.Xpf.Editors;

namespace DevExpress.Xpf.Grid
{
    public delegate void CurrentItemChangedEventHandler(object sender, CurrentItemChangedEventArgs e);

    public class CurrentItemChangedEventArgs : RoutedEventArgs
    {
        public CurrentItemChangedEventArgs(object newItem, object oldItem)
        {
            NewItem = newItem;
            OldItem = oldItem;
        }

        public object NewItem { get; }

        public object OldItem { get; }
    }

    public enum AutoGenerateColumnsMode
    {
        None,
        AddNew
    }

    public static class DXGridDataController
    {
        /// <summary>
        /// In this stub this is a plain stored flag that affects nothing, unlike DevExpress, where
        /// setting it turns off the grid's threading-problem checks.
        /// </summary>
        public static bool DisableThreadingProblemsDetection { get; set; }
    }

    /// <summary>
    /// Base of the columns: Header and VisibleIndex. A FrameworkContentElement held as a logical child of its grid,
    /// so that {Binding} on a column finds the grid's DataContext.
    /// </summary>
    public class BaseColumn : FrameworkContentElement
    {
        public static readonly DependencyProperty HeaderProperty = DependencyProperty.Register(
            "Header", typeof(object), typeof(BaseColumn), new FrameworkPropertyMetadata(null));

        public static readonly DependencyProperty VisibleIndexProperty = DependencyProperty.Register(
            "VisibleIndex", typeof(int), typeof(BaseColumn), new FrameworkPropertyMetadata(-1));

        public object Header
        {
            get { return GetValue(HeaderProperty); }
            set { SetValue(HeaderProperty, value); }
        }

        public int VisibleIndex
        {
            get { return (int)GetValue(VisibleIndexProperty); }
            set { SetValue(VisibleIndexProperty, value); }
        }
    }

    public class GridColumn : BaseColumn
    {
        public static readonly DependencyProperty VisibleProperty = DependencyProperty.Register(
            "Visible", typeof(bool), typeof(GridColumn), new FrameworkPropertyMetadata(true));

        public static readonly DependencyProperty ReadOnlyProperty = DependencyProperty.Register(
            "ReadOnly", typeof(bool), typeof(GridColumn), new FrameworkPropertyMetadata(false));

        public static readonly DependencyProperty HeaderTemplateProperty = DependencyProperty.Register(
            "HeaderTemplate", typeof(DataTemplate), typeof(GridColumn), new FrameworkPropertyMetadata(null));

        private BaseEditSettings _editSettings;

        public string FieldName { get; set; }

        public double Width { get; set; } = double.NaN;

        public bool Visible
        {
            get { return (bool)GetValue(VisibleProperty); }
            set { SetValue(VisibleProperty, value); }
        }

        public bool ReadOnly
        {
            get { return (bool)GetValue(ReadOnlyProperty); }
            set { SetValue(ReadOnlyProperty, value); }
        }

        public DataTemplate HeaderTemplate
        {
            get { return (DataTemplate)GetValue(HeaderTemplateProperty); }
            set { SetValue(HeaderTemplateProperty, value); }
        }

        public bool AllowEditing { get; set; } = true;

        public bool AllowSorting { get; set; } = true;

        public BaseEditSettings EditSettings
        {
            get { return _editSettings; }
            set
            {
                if (_editSettings != null)
                {
                    RemoveLogicalChild(_editSettings);
                }
                _editSettings = value;
                if (_editSettings != null)
                {
                    AddLogicalChild(_editSettings);
                }
            }
        }
    }

    public class TreeListColumn : BaseColumn
    {
    }

    /// <summary>
    /// A grid's view: display options, the row context-menu items and the column order.
    /// </summary>
    public class TableView : FrameworkContentElement
    {
        public TableView()
        {
            RowCellMenuCustomizations = new ObservableCollection<FrameworkElement>();
        }

        internal GridControl Grid { get; set; }

        /// <summary>
        /// In this stub AutoWidth, ShowGroupPanel and AllowColumnMoving are only stored and nothing
        /// reads them. The DataGrid never stretches columns to fit, never shows a group panel and
        /// always lets columns be dragged, unlike DevExpress, where these options take effect.
        /// </summary>
        public bool AutoWidth { get; set; }

        public bool ShowGroupPanel { get; set; } = true;

        public bool AllowEditing { get; set; } = true;

        public bool AllowSorting { get; set; } = true;

        public bool AllowColumnMoving { get; set; } = true;

        /// <summary>Bar items shown as the rows' context menu.</summary>
        public ObservableCollection<FrameworkElement> RowCellMenuCustomizations { get; }

        /// <summary>The visible columns in their display order.</summary>
        public IEnumerable<GridColumn> VisibleColumns
        {
            get { return Grid == null ? Enumerable.Empty<GridColumn>() : ColumnOrder.Visible(Grid.Columns); }
        }

        public void MoveColumnTo(GridColumn column, int index)
        {
            if (Grid != null)
            {
                ColumnOrder.Move(Grid.Columns, column, index);
            }
        }
    }

    public class OneClickSelectionView : TableView
    {
    }

    public class TreeListView : FrameworkContentElement
    {
        internal TreeListControl TreeList { get; set; }

        public IEnumerable<TreeListColumn> VisibleColumns
        {
            get { return TreeList == null ? Enumerable.Empty<TreeListColumn>() : ColumnOrder.Visible(TreeList.Columns); }
        }

        public void MoveColumnTo(TreeListColumn column, int index)
        {
            if (TreeList != null)
            {
                ColumnOrder.Move(TreeList.Columns, column, index);
            }
        }
    }

    /// <summary>The display order of columns, kept in their VisibleIndex.</summary>
    internal static class ColumnOrder
    {
        public static IEnumerable<T> Visible<T>(IList<T> columns) where T : BaseColumn
        {
            return columns
                .Where(c => !(c is GridColumn gridColumn) || gridColumn.Visible)
                .Select((c, i) => new { Column = c, Order = c.VisibleIndex < 0 ? i : c.VisibleIndex, Position = i })
                .OrderBy(x => x.Order).ThenBy(x => x.Position)
                .Select(x => x.Column)
                .ToList();
        }

        public static void Move<T>(IList<T> columns, T column, int index) where T : BaseColumn
        {
            if (column == null)
            {
                return;
            }
            var order = Visible(columns).ToList();
            order.Remove(column);
            order.Insert(Math.Max(0, Math.Min(index, order.Count)), column);
            for (int i = 0; i < order.Count; i++)
            {
                order[i].VisibleIndex = i;
            }
        }
    }

    /// <summary>
    /// The header element type that header templates look up as their ancestor: it holds a column's header,
    /// shown through the column's HeaderTemplate, and its DataContext is the GridColumn.
    /// </summary>
    public class GridColumnHeader : ContentControl
    {
    }

    /// <summary>
    /// A grid: ItemsSource (any list, or a DataTable), Columns, View, CurrentItem and SelectedItem,
    /// shown through a plain WPF DataGrid. Selecting a row sets CurrentItem, which raises CurrentItemChanged.
    /// </summary>
    [ContentProperty("Columns")]
    public class GridControl : ContentControl
    {
        public static readonly DependencyProperty ItemsSourceProperty = DependencyProperty.Register(
            "ItemsSource", typeof(object), typeof(GridControl), new FrameworkPropertyMetadata(null, OnItemsSourcePropertyChanged));

        public static readonly DependencyProperty CurrentItemProperty = DependencyProperty.Register(
            "CurrentItem", typeof(object), typeof(GridControl),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, OnCurrentItemPropertyChanged));

        public static readonly DependencyProperty SelectedItemProperty = DependencyProperty.Register(
            "SelectedItem", typeof(object), typeof(GridControl),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));

        private readonly DataGrid _dataGrid;
        private readonly Dictionary<DataGridColumn, GridColumn> _shownColumns = new Dictionary<DataGridColumn, GridColumn>();
        private TableView _view;
        private AutoGenerateColumnsMode _autoGenerateColumns;
        private bool _syncing;

        public GridControl()
        {
            Columns = new ObservableCollection<GridColumn>();
            Columns.CollectionChanged += OnColumnsChanged;
            _dataGrid = new DataGrid
            {
                AutoGenerateColumns = false,
                CanUserAddRows = false,
                CanUserDeleteRows = false,
                SelectionMode = DataGridSelectionMode.Single
            };
            _dataGrid.SelectionChanged += (sender, e) =>
            {
                if (_syncing || e.OriginalSource != _dataGrid)
                {
                    return;
                }
                SelectedItem = _dataGrid.SelectedItem;
                CurrentItem = _dataGrid.SelectedItem;
            };
            ((INotifyCollectionChanged)_dataGrid.Items).CollectionChanged += (sender, e) =>
            {
                if (!_syncing && _dataGrid.SelectedItem == null && _dataGrid.Items.Count > 0)
                {
                    CurrentItem = _dataGrid.Items[0];
                }
            };
            _dataGrid.AutoGeneratingColumn += (sender, e) =>
            {
                e.Cancel = Columns.Any(c => c.FieldName == e.PropertyName);
            };
            _dataGrid.Sorting += (sender, e) =>
                Dispatcher.BeginInvoke(new Action(() => EndSorting?.Invoke(this, new RoutedEventArgs())));
            _dataGrid.ColumnReordered += (sender, e) =>
            {
                foreach (var pair in _shownColumns)
                {
                    pair.Value.VisibleIndex = pair.Key.DisplayIndex;
                }
            };
            Content = _dataGrid;
        }

        public object ItemsSource
        {
            get { return GetValue(ItemsSourceProperty); }
            set { SetValue(ItemsSourceProperty, value); }
        }

        public object CurrentItem
        {
            get { return GetValue(CurrentItemProperty); }
            set { SetValue(CurrentItemProperty, value); }
        }

        public object SelectedItem
        {
            get { return GetValue(SelectedItemProperty); }
            set { SetValue(SelectedItemProperty, value); }
        }

        public ObservableCollection<GridColumn> Columns { get; }

        public TableView View
        {
            get { return _view; }
            set
            {
                if (_view != null)
                {
                    _view.Grid = null;
                    RemoveLogicalChild(_view);
                }
                _view = value;
                if (_view != null)
                {
                    _view.Grid = this;
                    AddLogicalChild(_view);
                    _view.RowCellMenuCustomizations.CollectionChanged += (sender, e) => ShowRowMenu();
                }
                ShowColumns();
                ShowRowMenu();
            }
        }

        public AutoGenerateColumnsMode AutoGenerateColumns
        {
            get { return _autoGenerateColumns; }
            set
            {
                _autoGenerateColumns = value;
                _dataGrid.AutoGenerateColumns = value == AutoGenerateColumnsMode.AddNew;
            }
        }

        public event CurrentItemChangedEventHandler CurrentItemChanged;

        public event RoutedEventHandler EndSorting;

        protected override IEnumerator LogicalChildren
        {
            get
            {
                var children = new List<object> { _dataGrid };
                children.AddRange(Columns);
                if (_view != null)
                {
                    children.Add(_view);
                }
                return children.GetEnumerator();
            }
        }

        /// <summary>The row that has the focus: the current item.</summary>
        public object GetFocusedRow()
        {
            return CurrentItem;
        }

        public void RefreshData()
        {
            _dataGrid.Items.Refresh();
        }

        protected override void OnInitialized(EventArgs e)
        {
            base.OnInitialized(e);
            ShowColumns();
        }

        private void OnColumnsChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.OldItems != null)
            {
                foreach (GridColumn column in e.OldItems)
                {
                    RemoveLogicalChild(column);
                }
            }
            if (e.NewItems != null)
            {
                foreach (GridColumn column in e.NewItems)
                {
                    if (column.Parent == null)
                    {
                        AddLogicalChild(column);
                    }
                }
            }
            ShowColumns();
        }

        /// <summary>Makes the DataGrid columns from Columns (a check box column for CheckEditSettings, a combo box column for ComboBoxEditSettings).</summary>
        private void ShowColumns()
        {
            foreach (var pair in _shownColumns)
            {
                _dataGrid.Columns.Remove(pair.Key);
            }
            _shownColumns.Clear();
            bool viewAllowsEditing = _view == null || _view.AllowEditing;
            bool viewAllowsSorting = _view == null || _view.AllowSorting;
            _dataGrid.IsReadOnly = !viewAllowsEditing;
            foreach (var column in Columns)
            {
                DataGridColumn shown;
                var binding = string.IsNullOrEmpty(column.FieldName)
                    ? null
                    : new Binding(column.FieldName) { Mode = BindingMode.TwoWay, UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged };
                // In this stub only check and combo box edit settings change the column, and any
                // other edit settings give a plain text column. DevExpress instead uses the editor
                // the settings describe.
                if (column.EditSettings is CheckEditSettings || (column.EditSettings == null && IsBoolField(column.FieldName)))
                {
                    shown = new DataGridCheckBoxColumn { Binding = binding };
                }
                else if (column.EditSettings is ComboBoxEditSettings comboSettings)
                {
                    var comboColumn = new DataGridComboBoxColumn
                    {
                        DisplayMemberPath = comboSettings.DisplayMember,
                        SelectedValuePath = comboSettings.ValueMember,
                        SelectedValueBinding = binding
                    };
                    BindingOperations.SetBinding(comboColumn, DataGridComboBoxColumn.ItemsSourceProperty,
                        new Binding("ItemsSource") { Source = comboSettings });
                    shown = comboColumn;
                }
                else
                {
                    shown = new DataGridTextColumn { Binding = binding };
                }
                shown.SortMemberPath = column.FieldName;
                shown.CanUserSort = column.AllowSorting && viewAllowsSorting;
                if (!double.IsNaN(column.Width))
                {
                    shown.Width = new DataGridLength(column.Width);
                }
                var header = new GridColumnHeader { DataContext = column };
                header.SetBinding(ContentProperty, new Binding("Header"));
                header.SetBinding(ContentTemplateProperty, new Binding("HeaderTemplate"));
                shown.Header = header;
                BindingOperations.SetBinding(shown, DataGridColumn.VisibilityProperty,
                    new Binding("Visible") { Source = column, Converter = new BooleanToVisibilityConverter() });
                if (!column.AllowEditing)
                {
                    shown.IsReadOnly = true;
                }
                else
                {
                    BindingOperations.SetBinding(shown, DataGridColumn.IsReadOnlyProperty, new Binding("ReadOnly") { Source = column });
                }
                _dataGrid.Columns.Add(shown);
                _shownColumns.Add(shown, column);
            }
        }

        /// <summary>Whether the rows' field is a bool (or bool?), read off the item properties of the ItemsSource.</summary>
        private bool IsBoolField(string fieldName)
        {
            var property = ((System.ComponentModel.IItemProperties)_dataGrid.Items).ItemProperties?.FirstOrDefault(p => p.Name == fieldName);
            return property != null && (property.PropertyType == typeof(bool) || property.PropertyType == typeof(bool?));
        }

        /// <summary>Shows the view's RowCellMenuCustomizations bar items as the rows' context menu.</summary>
        private void ShowRowMenu()
        {
            if (_view == null || _view.RowCellMenuCustomizations.Count == 0)
            {
                _dataGrid.ContextMenu = null;
                return;
            }
            var menu = new ContextMenu();
            foreach (var item in _view.RowCellMenuCustomizations)
            {
                // Items other than BarButtonItem show only their ToString text in this stub and do
                // nothing when clicked, unlike DevExpress, which shows each bar item as its own
                // kind of menu item.
                var barItem = item as BarButtonItem;
                var menuItem = new MenuItem { Header = barItem != null ? barItem.Content : item.ToString() };
                if (barItem != null)
                {
                    menuItem.Click += (sender, e) => barItem.PerformClick();
                }
                menu.Items.Add(menuItem);
            }
            _dataGrid.ContextMenu = menu;
        }

        private static void OnItemsSourcePropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var grid = (GridControl)d;
            grid._syncing = true;
            try
            {
                grid._dataGrid.ItemsSource = LookUpEditBase.ToEnumerable(e.NewValue);
                grid.ShowColumns();
                grid._dataGrid.SelectedItem = grid.CurrentItem;
            }
            finally
            {
                grid._syncing = false;
            }
            if (grid._dataGrid.SelectedItem == null && grid._dataGrid.Items.Count > 0)
            {
                grid.CurrentItem = grid._dataGrid.Items[0];
            }
            else if (grid._dataGrid.SelectedItem != grid.CurrentItem)
            {
                grid.CurrentItem = grid._dataGrid.SelectedItem;
            }
        }

        private static void OnCurrentItemPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var grid = (GridControl)d;
            if (!grid._syncing && grid._dataGrid.SelectedItem != e.NewValue)
            {
                grid._syncing = true;
                try
                {
                    grid._dataGrid.SelectedItem = e.NewValue;
                    grid.SelectedItem = grid._dataGrid.SelectedItem;
                }
                finally
                {
                    grid._syncing = false;
                }
            }
            grid.CurrentItemChanged?.Invoke(grid, new CurrentItemChangedEventArgs(e.NewValue, e.OldValue));
        }
    }

    /// <summary>
    /// A tree list: only its Columns and View (column order) are used.
    /// </summary>
    public class TreeListControl : Control
    {
        private TreeListView _view;

        /// <summary>
        /// In this stub the tree list is a bare Control with no template and no rows, so it draws
        /// nothing, unlike DevExpress, which shows its data as a tree.
        /// </summary>
        public TreeListControl()
        {
            Columns = new ObservableCollection<TreeListColumn>();
        }

        public ObservableCollection<TreeListColumn> Columns { get; }

        public TreeListView View
        {
            get { return _view; }
            set
            {
                _view = value;
                if (_view != null)
                {
                    _view.TreeList = this;
                }
            }
        }
    }
}
