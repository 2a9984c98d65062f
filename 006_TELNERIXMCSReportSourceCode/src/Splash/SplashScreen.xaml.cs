using System.Windows;

namespace TELNERIX.MCS.Report.Splash
{
    /// <summary>
    /// SplashScreen.xaml 的交互逻辑
    /// </summary>
    public partial class SplashScreen : Window
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public SplashScreen()
        {
            // Loads the XAML markup; named elements exist only after this call.
            InitializeComponent();
        }
    }
}
