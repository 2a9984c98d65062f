// Stand-in for DevExpress's layout-control GroupBox: the WPF GroupBox (Header and Content).
namespace DevExpress.Xpf.LayoutControl
{
    public class GroupBox : System.Windows.Controls.GroupBox
    {
    }
}
