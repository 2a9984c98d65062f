/*
 * Code-behind of the example window; its constructor only builds the window from its XAML by
 * calling InitializeComponent.
 */
using System.Windows;

namespace ChinaMapExample
{
    /// <summary>
    /// 示例窗口：点“加载”画出省，点省画出市，点市画出县区
    /// </summary>
    public partial class MainWindow : Window
    {
        public MainWindow()
        {
            InitializeComponent();
        }
    }
}
