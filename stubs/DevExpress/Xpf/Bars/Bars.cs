// Stand-in for DevExpress bars (BarManager, Bar, BarButtonItem, BarEditItem, BarContainerControl): a DockPanel with tool bars of plain WPF buttons.
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using DevExpress.Xpf.Editors;

namespace DevExpress.Xpf.Bars
{
    public delegate void ItemClickEventHandler(object sender, ItemClickEventArgs e);

    /// <summary>
    /// Carries no data in this stub, unlike DevExpress, whose ItemClickEventArgs also gives the
    /// clicked Item and its Link.
    /// </summary>
    public class ItemClickEventArgs : RoutedEventArgs
    {
    }

    public enum BarContainerType
    {
        Top
    }

    public enum GlyphSize
    {
        Small
    }

    public enum BarItemDisplayMode
    {
        ContentAndGlyph
    }

    public class BarDockInfo
    {
        public BarContainerType ContainerType { get; set; }
    }

    /// <summary>
    /// Holds Bars docked on top of its content (the last child, which fills the rest).
    /// </summary>
    public class BarManager : DockPanel
    {
        public BarManager()
        {
            Bars = new ObservableCollection<Bar>();
            Bars.CollectionChanged += OnBarsChanged;
        }

        public ObservableCollection<Bar> Bars { get; }

        private void OnBarsChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.OldItems != null)
            {
                foreach (Bar bar in e.OldItems)
                {
                    Children.Remove(bar);
                }
            }
            if (e.NewItems != null)
            {
                foreach (Bar bar in e.NewItems)
                {
                    // Every bar is docked on top whatever its DockInfo says, whereas DevExpress
                    // puts a bar in the container its DockInfo names.
                    SetDock(bar, Dock.Top);
                    Children.Insert(Bars.IndexOf(bar), bar);
                }
            }
        }
    }

    /// <summary>
    /// A row of bar items (its Items, laid out horizontally).
    /// </summary>
    public class Bar : ItemsControl
    {
        private static readonly ItemsPanelTemplate HorizontalPanel = CreateHorizontalPanel();

        public Bar()
        {
            ItemsPanel = HorizontalPanel;
        }

        public string Caption { get; set; }

        /// <summary>
        /// IsMainMenu, UseWholeRow and the customization flags are only stored and change nothing
        /// in how this stub shows the bar, unlike DevExpress, where they shape the bar and its
        /// menus.
        /// </summary>
        public bool IsMainMenu { get; set; }

        public GlyphSize GlyphSize { get; set; }

        public bool UseWholeRow { get; set; }

        public bool AllowCustomizationMenu { get; set; } = true;

        public bool AllowQuickCustomization { get; set; } = true;

        public BarDockInfo DockInfo { get; set; }

        internal static ItemsPanelTemplate CreateHorizontalPanel()
        {
            var panel = new FrameworkElementFactory(typeof(StackPanel));
            panel.SetValue(StackPanel.OrientationProperty, Orientation.Horizontal);
            var template = new ItemsPanelTemplate(panel);
            template.Seal();
            return template;
        }
    }

    /// <summary>
    /// A button in a bar or ribbon group; a click raises ItemClick.
    /// </summary>
    public class BarButtonItem : Button
    {
        public BarItemDisplayMode BarItemDisplayMode { get; set; }

        public event ItemClickEventHandler ItemClick;

        /// <summary>Raises ItemClick, as a click on the item does.</summary>
        internal void PerformClick()
        {
            ItemClick?.Invoke(this, new ItemClickEventArgs());
        }

        protected override void OnClick()
        {
            base.OnClick();
            PerformClick();
        }
    }

    /// <summary>
    /// An editor in a bar: a ComboBox made from ComboBoxEditSettings, its selected value two-way with EditValue.
    /// </summary>
    public class BarEditItem : ContentControl
    {
        public static readonly DependencyProperty EditValueProperty = DependencyProperty.Register(
            "EditValue", typeof(object), typeof(BarEditItem),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, OnEditValuePropertyChanged));

        private BaseEditSettings _editSettings;

        public object EditValue
        {
            get { return GetValue(EditValueProperty); }
            set { SetValue(EditValueProperty, value); }
        }

        public double EditWidth
        {
            // Sets the width of the whole item here, not only of its editor part as EditWidth does
            // in DevExpress.
            get { return Width; }
            set { Width = value; }
        }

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
                Content = CreateEditor(_editSettings);
            }
        }

        public event RoutedEventHandler EditValueChanged;

        private FrameworkElement CreateEditor(BaseEditSettings settings)
        {
            var comboSettings = settings as ComboBoxEditSettings;
            // Settings other than ComboBoxEditSettings, such as CheckEditSettings or
            // DateEditSettings, get a plain TextBox here, while DevExpress shows the editor those
            // settings describe.
            if (comboSettings == null)
            {
                var textBox = new TextBox();
                textBox.SetBinding(TextBox.TextProperty, new Binding("EditValue") { Source = this, Mode = BindingMode.TwoWay });
                return textBox;
            }
            var comboBox = new ComboBox
            {
                DisplayMemberPath = comboSettings.DisplayMember,
                SelectedValuePath = comboSettings.ValueMember,
                IsEditable = comboSettings.IsTextEditable
            };
            comboBox.SetBinding(ItemsControl.ItemsSourceProperty,
                new Binding("ItemsSource") { Source = comboSettings, Converter = new ListSourceConverter() });
            comboBox.SetBinding(Selector.SelectedValueProperty, new Binding("EditValue") { Source = this, Mode = BindingMode.TwoWay });
            return comboBox;
        }

        private static void OnEditValuePropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var item = (BarEditItem)d;
            item.EditValueChanged?.Invoke(item, new RoutedEventArgs());
        }

        private class ListSourceConverter : IValueConverter
        {
            public object Convert(object value, System.Type targetType, object parameter, System.Globalization.CultureInfo culture)
            {
                return LookUpEditBase.ToEnumerable(value);
            }

            public object ConvertBack(object value, System.Type targetType, object parameter, System.Globalization.CultureInfo culture)
            {
                return value;
            }
        }
    }

    /// <summary>
    /// Holds a Bar where the layout puts it.
    /// </summary>
    public class BarContainerControl : ContentControl
    {
    }
}
