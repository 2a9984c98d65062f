// Stand-in for DevExpress's accordion: a ListBox of items; selecting an item raises its Selected event.
using System.Windows.Controls;

namespace DevExpress.Xpf.Accordion
{
    public class AccordionControl : ListBox
    {
    }

    public class AccordionItem : ListBoxItem
    {
        public object Header
        {
            get { return Content; }
            set { Content = value; }
        }
    }
}
