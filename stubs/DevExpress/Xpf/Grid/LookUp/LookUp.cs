// Stand-in for DevExpress's LookUpEdit and its multi-select style settings: the ComboBox-based editor of the editors stand-in.
using System.Windows;
using System.Windows.Controls;
using DevExpress.Xpf.Editors;

namespace DevExpress.Xpf.Grid.LookUp
{
    public class LookUpEdit : LookUpEditBase
    {
        public LookUpEdit()
        {
            SelectedIndexChanged += (sender, e) => PopupContentSelectionChanged?.Invoke(this, e);
        }

        /// <summary>
        /// Stored but read by nothing here, unlike DevExpress, where these flags change typing and
        /// popup behaviour.
        /// </summary>
        public bool AutoComplete { get; set; }

        public bool ImmediatePopup { get; set; }

        public bool IncrementalFiltering { get; set; }

        public bool IsPopupAutoWidth { get; set; } = true;

        public double PopupMaxWidth { get; set; } = double.PositiveInfinity;

        public ControlTemplate PopupContentTemplate { get; set; }

        public bool AutoPopulateColumns { get; set; }

        public event RoutedEventHandler PopupContentSelectionChanged;
    }

    public class MultiSelectLookUpEditStyleSettings : BaseEditStyleSettings, IMultiSelectStyleSettings
    {
    }
}
