using System.Windows;

namespace TELNERIX.MCS.REPORT.UI
{
    /// <summary>
    /// App.xaml 的交互逻辑
    /// </summary>
    public partial class App : Application
    {
    }
}
