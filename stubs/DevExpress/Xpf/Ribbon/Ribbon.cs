// Stand-in for DevExpress ribbon (DXRibbonWindow, RibbonControl, page category, pages, page groups): a plain Window and a TabControl of pages.
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Markup;
using DevExpress.Xpf.Bars;

namespace DevExpress.Xpf.Ribbon
{
    public delegate void RibbonPropertyChangedEventHandler(object sender, RibbonPropertyChangedEventArgs e);

    public class RibbonPropertyChangedEventArgs : RoutedEventArgs
    {
        public RibbonPropertyChangedEventArgs(object oldValue, object newValue)
        {
            OldValue = oldValue;
            NewValue = newValue;
        }

        public object OldValue { get; }

        public object NewValue { get; }
    }

    /// <summary>
    /// An empty Window here, whereas DevExpress's DXRibbonWindow merges the ribbon into the
    /// window's title bar.
    /// </summary>
    public class DXRibbonWindow : Window
    {
    }

    /// <summary>
    /// Shows its page categories; when the selected page of one changes it raises SelectedPageChanged.
    /// </summary>
    [ContentProperty("Categories")]
    public class RibbonControl : ContentControl
    {
        private readonly StackPanel _panel = new StackPanel();

        public RibbonControl()
        {
            Categories = new ObservableCollection<RibbonDefaultPageCategory>();
            Categories.CollectionChanged += OnCategoriesChanged;
            Content = _panel;
            AddHandler(Selector.SelectionChangedEvent, new SelectionChangedEventHandler(OnSelectionChanged));
        }

        public ObservableCollection<RibbonDefaultPageCategory> Categories { get; }

        public event RibbonPropertyChangedEventHandler SelectedPageChanged;

        private void OnCategoriesChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.OldItems != null)
            {
                foreach (RibbonDefaultPageCategory category in e.OldItems)
                {
                    _panel.Children.Remove(category);
                }
            }
            if (e.NewItems != null)
            {
                foreach (RibbonDefaultPageCategory category in e.NewItems)
                {
                    _panel.Children.Add(category);
                }
            }
        }

        private void OnSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (e.OriginalSource is RibbonDefaultPageCategory)
            {
                object oldPage = e.RemovedItems.OfType<RibbonPage>().FirstOrDefault();
                object newPage = e.AddedItems.OfType<RibbonPage>().FirstOrDefault();
                SelectedPageChanged?.Invoke(this, new RibbonPropertyChangedEventArgs(oldPage, newPage));
            }
        }
    }

    /// <summary>
    /// The pages (its Items, shown as tabs).
    /// </summary>
    public class RibbonDefaultPageCategory : TabControl
    {
        public IEnumerable<RibbonPage> Pages
        {
            get { return Items.OfType<RibbonPage>().ToList(); }
        }

        /// <summary>The pages that are shown (not collapsed).</summary>
        public IEnumerable<RibbonPage> ActualPages
        {
            get { return Items.OfType<RibbonPage>().Where(p => p.Visibility != Visibility.Collapsed).ToList(); }
        }
    }

    /// <summary>
    /// A tab whose Groups are its logical children (each group's Parent is the page), shown side by side.
    /// </summary>
    [ContentProperty("Groups")]
    public class RibbonPage : TabItem
    {
        public RibbonPage()
        {
            Groups = new ObservableCollection<RibbonPageGroup>();
            Groups.CollectionChanged += OnGroupsChanged;
            Content = new ItemsControl { ItemsSource = Groups, ItemsPanel = Bar.CreateHorizontalPanel() };
        }

        public object Caption
        {
            get { return Header; }
            set { Header = value; }
        }

        public ObservableCollection<RibbonPageGroup> Groups { get; }

        protected override IEnumerator LogicalChildren
        {
            get
            {
                var children = new List<object>();
                if (Content != null)
                {
                    children.Add(Content);
                }
                children.AddRange(Groups);
                return children.GetEnumerator();
            }
        }

        private void OnGroupsChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.OldItems != null)
            {
                foreach (RibbonPageGroup group in e.OldItems)
                {
                    RemoveLogicalChild(group);
                }
            }
            if (e.NewItems != null)
            {
                foreach (RibbonPageGroup group in e.NewItems)
                {
                    AddLogicalChild(group);
                }
            }
        }
    }

    /// <summary>
    /// A group of bar items (its Items; each item's Parent is the group), laid out horizontally.
    /// </summary>
    public class RibbonPageGroup : ItemsControl
    {
        public RibbonPageGroup()
        {
            ItemsPanel = Bar.CreateHorizontalPanel();
        }

        /// <summary>
        /// Only stored here; DevExpress draws the group caption beneath the group's items.
        /// </summary>
        public string Caption { get; set; }
    }
}
