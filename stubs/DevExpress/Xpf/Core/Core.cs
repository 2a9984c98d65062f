// Stand-in for DevExpress core controls (SimpleButton, DXBorder, DXTabControl, DXTabItem): plain WPF controls.
using System.Windows.Controls;

namespace DevExpress.Xpf.Core
{
    public class SimpleButton : Button
    {
        public bool? IsChecked { get; set; }
    }

    public class DXBorder : Border
    {
    }

    public class DXTabControl : TabControl
    {
    }

    public class DXTabItem : TabItem
    {
    }
}
