// Stand-in for DevExpress editors (BaseEdit, TextEdit, MemoEdit, DateEdit, SpinEdit, ImageEdit, ComboBoxEdit, CheckEdit, edit settings): plain WPF controls inside, EditValue kept as a DependencyProperty.
using System;
using System.Collections;
using System.ComponentModel;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media;

namespace DevExpress.Xpf.Editors
{
    public delegate void EditValueChangedEventHandler(object sender, EditValueChangedEventArgs e);

    public delegate void OpenPopupEventHandler(object sender, OpenPopupEventArgs e);

    /// <summary>
    /// Carries no data in this stub, unlike DevExpress, whose EditValueChangedEventArgs gives
    /// OldValue and NewValue.
    /// </summary>
    public class EditValueChangedEventArgs : RoutedEventArgs
    {
    }

    public class OpenPopupEventArgs : RoutedEventArgs
    {
        public bool Cancel { get; set; }
    }

    public enum MaskType
    {
        DateTime,
        DateTimeAdvancingCaret
    }

    /// <summary>
    /// Base of the editors: holds EditValue (two-way by default, so {Binding} writes back) and shows one plain WPF control.
    /// </summary>
    public class BaseEdit : Control
    {
        public static readonly DependencyProperty EditValueProperty = DependencyProperty.Register(
            "EditValue", typeof(object), typeof(BaseEdit),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, OnEditValuePropertyChanged));

        /// <summary>
        /// Only editors whose control comes from CreateTextBox take this setting; the DatePicker of
        /// DateEdit and the ComboBox of the drop-down editors stay editable, whereas a DevExpress
        /// editor heeds IsReadOnly.
        /// </summary>
        public static readonly DependencyProperty IsReadOnlyProperty = DependencyProperty.Register(
            "IsReadOnly", typeof(bool), typeof(BaseEdit), new FrameworkPropertyMetadata(false));

        private UIElement _editCore;

        /// <summary>True while the editor copies a value between EditValue and its inner control.</summary>
        protected bool Syncing;

        public object EditValue
        {
            get { return GetValue(EditValueProperty); }
            set { SetValue(EditValueProperty, value); }
        }

        public bool IsReadOnly
        {
            get { return (bool)GetValue(IsReadOnlyProperty); }
            set { SetValue(IsReadOnlyProperty, value); }
        }

        public event EditValueChangedEventHandler EditValueChanged;

        /// <summary>The plain WPF control that shows the value.</summary>
        protected UIElement EditCore
        {
            get { return _editCore; }
            set
            {
                if (_editCore != null)
                {
                    RemoveVisualChild(_editCore);
                    RemoveLogicalChild(_editCore);
                }
                _editCore = value;
                if (_editCore != null)
                {
                    AddLogicalChild(_editCore);
                    AddVisualChild(_editCore);
                }
                InvalidateMeasure();
            }
        }

        protected override int VisualChildrenCount
        {
            get { return _editCore == null ? 0 : 1; }
        }

        protected override Visual GetVisualChild(int index)
        {
            return _editCore;
        }

        protected override IEnumerator LogicalChildren
        {
            get { return (_editCore == null ? new object[0] : new object[] { _editCore }).GetEnumerator(); }
        }

        protected override Size MeasureOverride(Size constraint)
        {
            if (_editCore == null)
            {
                return new Size();
            }
            _editCore.Measure(constraint);
            return _editCore.DesiredSize;
        }

        protected override Size ArrangeOverride(Size arrangeBounds)
        {
            _editCore?.Arrange(new Rect(arrangeBounds));
            return arrangeBounds;
        }

        /// <summary>Called when EditValue changes, before EditValueChanged is raised: shows the value in the inner control.</summary>
        protected virtual void OnEditValueChanged(object oldValue, object newValue)
        {
        }

        /// <summary>A TextBox whose text and EditValue follow each other.</summary>
        protected TextBox CreateTextBox()
        {
            var textBox = new TextBox();
            textBox.SetBinding(TextBox.IsReadOnlyProperty, new Binding("IsReadOnly") { Source = this });
            textBox.SetBinding(Control.BackgroundProperty, new Binding("Background") { Source = this, TargetNullValue = Brushes.White });
            textBox.SetBinding(Control.VerticalContentAlignmentProperty, new Binding("VerticalContentAlignment") { Source = this });
            textBox.TextChanged += (sender, e) =>
            {
                if (!Syncing && !Equals(Convert.ToString(EditValue, CultureInfo.CurrentCulture), textBox.Text))
                {
                    SetFromEditor(ParseText(textBox.Text));
                }
            };
            return textBox;
        }

        /// <summary>The EditValue for a text typed in a text box.</summary>
        protected virtual object ParseText(string text)
        {
            return text;
        }

        /// <summary>Sets EditValue from the inner control without writing it back to that control.</summary>
        protected void SetFromEditor(object value)
        {
            Syncing = true;
            try
            {
                EditValue = value;
            }
            finally
            {
                Syncing = false;
            }
        }

        /// <summary>Shows a value in the inner control without taking it back into EditValue.</summary>
        protected void ShowInEditor(Action show)
        {
            if (Syncing)
            {
                return;
            }
            Syncing = true;
            try
            {
                show();
            }
            finally
            {
                Syncing = false;
            }
        }

        private static void OnEditValuePropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var edit = (BaseEdit)d;
            edit.OnEditValueChanged(e.OldValue, e.NewValue);
            edit.EditValueChanged?.Invoke(edit, new EditValueChangedEventArgs());
        }
    }

    public class TextEdit : BaseEdit
    {
        private readonly TextBox _textBox;

        public TextEdit()
        {
            _textBox = CreateTextBox();
            EditCore = _textBox;
        }

        public string Text
        {
            get { return _textBox.Text; }
            set { _textBox.Text = value; }
        }

        /// <summary>
        /// Only stored: an empty editor shows no NullText here, whereas DevExpress shows it as a
        /// prompt when the value is null.
        /// </summary>
        public string NullText { get; set; }

        public TextWrapping TextWrapping
        {
            get { return _textBox.TextWrapping; }
            set { _textBox.TextWrapping = value; }
        }

        public bool AcceptsReturn
        {
            get { return _textBox.AcceptsReturn; }
            set { _textBox.AcceptsReturn = value; }
        }

        public ScrollBarVisibility VerticalScrollBarVisibility
        {
            get { return _textBox.VerticalScrollBarVisibility; }
            set { _textBox.VerticalScrollBarVisibility = value; }
        }

        protected override void OnEditValueChanged(object oldValue, object newValue)
        {
            ShowInEditor(() => _textBox.Text = Convert.ToString(newValue, CultureInfo.CurrentCulture));
        }
    }

    /// <summary>
    /// A text box with a "..." button: the button raises DefaultButtonClick, then PopupOpening and (unless cancelled) PopupOpened.
    /// </summary>
    public class MemoEdit : BaseEdit
    {
        private readonly TextBox _textBox;

        public MemoEdit()
        {
            _textBox = CreateTextBox();
            _textBox.AcceptsReturn = true;
            _textBox.TextWrapping = TextWrapping.Wrap;
            var button = new Button { Content = "...", MinWidth = 20 };
            button.Click += (sender, e) =>
            {
                DefaultButtonClick?.Invoke(this, new RoutedEventArgs());
                var args = new OpenPopupEventArgs();
                PopupOpening?.Invoke(this, args);
                // PopupOpened is raised, but no popup opens in this stub, unlike DevExpress, whose
                // MemoEdit drops down a larger text area.
                if (!args.Cancel)
                {
                    PopupOpened?.Invoke(this, new RoutedEventArgs());
                }
            };
            var panel = new DockPanel();
            DockPanel.SetDock(button, Dock.Right);
            panel.Children.Add(button);
            panel.Children.Add(_textBox);
            EditCore = panel;
        }

        /// <summary>Kept only: the "..." button stays, since DefaultButtonClick is the way to edit the value.</summary>
        public bool ShowIcon { get; set; } = true;

        public string NullText { get; set; }

        public event RoutedEventHandler DefaultButtonClick;

        public event OpenPopupEventHandler PopupOpening;

        public event RoutedEventHandler PopupOpened;

        protected override void OnEditValueChanged(object oldValue, object newValue)
        {
            ShowInEditor(() => _textBox.Text = Convert.ToString(newValue, CultureInfo.CurrentCulture));
        }
    }

    /// <summary>
    /// A DatePicker; EditValue is the picked DateTime (a date string given as EditValue is shown when it parses).
    /// </summary>
    public class DateEdit : BaseEdit
    {
        private readonly DatePicker _datePicker;

        public DateEdit()
        {
            _datePicker = new DatePicker();
            _datePicker.SelectedDateChanged += (sender, e) =>
            {
                if (!Syncing)
                {
                    SetFromEditor(_datePicker.SelectedDate);
                }
            };
            _datePicker.CalendarOpened += (sender, e) => PopupOpened?.Invoke(this, new RoutedEventArgs());
            EditCore = _datePicker;
        }

        /// <summary>
        /// The display format, Mask and MaskType are only stored; the DatePicker shows dates in its
        /// own format, not as DevExpress would with these settings.
        /// </summary>
        public string DisplayFormatString { get; set; }

        public string Mask { get; set; }

        public MaskType MaskType { get; set; }

        public bool MaskUseAsDisplayFormat { get; set; }

        /// <summary>
        /// Any StyleSettings still give a plain DatePicker, so a navigator-with-time-picker setting
        /// adds no time part here, unlike DevExpress.
        /// </summary>
        public BaseEditStyleSettings StyleSettings { get; set; }

        public event RoutedEventHandler PopupOpened;

        protected override void OnEditValueChanged(object oldValue, object newValue)
        {
            ShowInEditor(() =>
            {
                DateTime date;
                if (newValue is DateTime dateTime)
                {
                    _datePicker.SelectedDate = dateTime;
                }
                else if (newValue != null && DateTime.TryParse(newValue.ToString(), out date))
                {
                    _datePicker.SelectedDate = date;
                }
                else
                {
                    _datePicker.SelectedDate = null;
                }
            });
        }
    }

    /// <summary>
    /// A text box for numbers: typed text becomes a decimal (IsFloatValue) or an int when it parses.
    /// </summary>
    public class SpinEdit : BaseEdit
    {
        private readonly TextBox _textBox;

        /// <summary>
        /// A plain text box with no spin buttons, whereas the DevExpress SpinEdit also steps the
        /// value up and down.
        /// </summary>
        public SpinEdit()
        {
            _textBox = CreateTextBox();
            EditCore = _textBox;
        }

        public bool IsFloatValue { get; set; } = true;

        protected override object ParseText(string text)
        {
            if (IsFloatValue)
            {
                decimal number;
                return decimal.TryParse(text, out number) ? (object)number : text;
            }
            int integer;
            return int.TryParse(text, out integer) ? (object)integer : text;
        }

        protected override void OnEditValueChanged(object oldValue, object newValue)
        {
            ShowInEditor(() => _textBox.Text = Convert.ToString(newValue, CultureInfo.CurrentCulture));
        }
    }

    /// <summary>
    /// A small clickable frame (no image is loaded); MouseDown and ToolTip come from WPF.
    /// </summary>
    public class ImageEdit : BaseEdit
    {
        public ImageEdit()
        {
            EditCore = new Border { Background = Brushes.Transparent, BorderBrush = Brushes.Gray, BorderThickness = new Thickness(1) };
        }

        public bool ShowMenu { get; set; }
    }

    /// <summary>
    /// Base of the drop-down editors: a ComboBox over ItemsSource (a DataTable is shown through its DefaultView),
    /// DisplayMember/ValueMember as its display and value paths, EditValue as its selected value.
    /// With a multi-select StyleSettings EditValue is a list of values.
    /// </summary>
    public class LookUpEditBase : BaseEdit
    {
        public static readonly DependencyProperty ItemsSourceProperty = DependencyProperty.Register(
            "ItemsSource", typeof(object), typeof(LookUpEditBase), new FrameworkPropertyMetadata(null, OnItemsSourcePropertyChanged));

        private readonly ComboBox _comboBox;

        public LookUpEditBase()
        {
            _comboBox = new ComboBox();
            _comboBox.SelectionChanged += (sender, e) =>
            {
                if (!Syncing)
                {
                    object value = string.IsNullOrEmpty(ValueMember) ? _comboBox.SelectedItem : _comboBox.SelectedValue;
                    // The multi-select list holds only the one picked value, since this ComboBox
                    // selects one item at a time, whereas the DevExpress checked combo box keeps
                    // every checked value.
                    SetFromEditor(IsMultiSelect ? new System.Collections.Generic.List<object> { value } : value);
                }
                SelectedIndexChanged?.Invoke(this, new RoutedEventArgs());
            };
            _comboBox.DropDownOpened += (sender, e) => PopupOpened?.Invoke(this, new RoutedEventArgs());
            EditCore = _comboBox;
        }

        public object ItemsSource
        {
            get { return GetValue(ItemsSourceProperty); }
            set { SetValue(ItemsSourceProperty, value); }
        }

        public string DisplayMember
        {
            get { return _comboBox.DisplayMemberPath; }
            set { _comboBox.DisplayMemberPath = value; }
        }

        public string ValueMember
        {
            get { return _comboBox.SelectedValuePath; }
            set
            {
                _comboBox.SelectedValuePath = value;
                OnEditValueChanged(null, EditValue);
            }
        }

        public bool IsTextEditable
        {
            get { return _comboBox.IsEditable; }
            set { _comboBox.IsEditable = value; }
        }

        public string SeparatorString { get; set; }

        public bool MaskUseAsDisplayFormat { get; set; }

        public BaseEditStyleSettings StyleSettings { get; set; }

        public event RoutedEventHandler SelectedIndexChanged;

        public event RoutedEventHandler PopupOpened;

        private bool IsMultiSelect
        {
            get { return StyleSettings is IMultiSelectStyleSettings; }
        }

        protected override void OnEditValueChanged(object oldValue, object newValue)
        {
            // A list EditValue is not shown in the ComboBox here, whereas DevExpress checks each
            // value in the list; SeparatorString is likewise only stored.
            if (newValue is IList && !(newValue is string))
            {
                return;
            }
            ShowInEditor(() =>
            {
                if (string.IsNullOrEmpty(ValueMember))
                {
                    _comboBox.SelectedItem = newValue;
                }
                else
                {
                    _comboBox.SelectedValue = newValue;
                }
            });
        }

        private static void OnItemsSourcePropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var edit = (LookUpEditBase)d;
            edit.ShowInEditor(() => edit._comboBox.ItemsSource = ToEnumerable(e.NewValue));
            edit.OnEditValueChanged(null, edit.EditValue);
        }

        /// <summary>The list a data source shows: a DataTable (IListSource) through its list, an IEnumerable as it is.</summary>
        internal static IEnumerable ToEnumerable(object source)
        {
            var listSource = source as IListSource;
            if (listSource != null)
            {
                return listSource.GetList();
            }
            return source as IEnumerable;
        }
    }

    public class ComboBoxEdit : LookUpEditBase
    {
    }

    /// <summary>
    /// Derives from CheckBox here, so it has IsChecked but no EditValue or EditValueChanged, unlike
    /// the DevExpress CheckEdit, which has EditValue.
    /// </summary>
    public class CheckEdit : CheckBox
    {
    }

    /// <summary>Marks the style settings under which a drop-down editor's EditValue is a list.</summary>
    internal interface IMultiSelectStyleSettings
    {
    }

    public class BaseEditStyleSettings : DependencyObject
    {
    }

    public class DateEditPickerStyleSettings : BaseEditStyleSettings
    {
    }

    public class DateEditNavigatorWithTimePickerStyleSettings : BaseEditStyleSettings
    {
    }

    public class CheckedComboBoxStyleSettings : BaseEditStyleSettings, IMultiSelectStyleSettings
    {
    }

    /// <summary>
    /// Base of the settings a grid column or bar item uses to edit its value. A FrameworkContentElement,
    /// so that {Binding} on its properties finds the DataContext of the element that holds it.
    /// </summary>
    public class BaseEditSettings : FrameworkContentElement
    {
    }

    public class CheckEditSettings : BaseEditSettings
    {
    }

    public class DateEditSettings : BaseEditSettings
    {
        public string DisplayFormat { get; set; }
    }

    public class ComboBoxEditSettings : BaseEditSettings
    {
        public static readonly DependencyProperty ItemsSourceProperty = DependencyProperty.Register(
            "ItemsSource", typeof(object), typeof(ComboBoxEditSettings), new FrameworkPropertyMetadata(null));

        public object ItemsSource
        {
            get { return GetValue(ItemsSourceProperty); }
            set { SetValue(ItemsSourceProperty, value); }
        }

        public string DisplayMember { get; set; }

        public string ValueMember { get; set; }

        public bool IsTextEditable { get; set; } = true;
    }
}
