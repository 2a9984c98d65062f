/*
 * Base progress window with a progress bar and a message label; subclasses override OnLoaded for
 * their work and call the protected helpers, which apply changes through the bar's Dispatcher so
 * background tasks can use them.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using TELNERIX.MCS.REPORT.UI.Common;

namespace TELNERIX.MCS.REPORT.UI
{
    /// <summary>
    /// ProcessWindow.xaml 的交互逻辑
    /// </summary>
    public partial class ProcessWindow : Window
    {
        public ProcessWindow()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The default does no work: it logs completion and closes the window.
        /// </summary>
        public virtual void OnLoaded(object sender, RoutedEventArgs e)
        {
            LogUtil.WriteLog("程序执行完毕");
            Application.Current.Dispatcher.Invoke(new Action(Close));
        }


        protected void setProcessMessage(double i, string str)
        {
            proOptPanel.Dispatcher.Invoke(
                new Action(() =>
                {
                    proOptPanel.Value = i;
                    lblMsg.Content = str;
                }));
        }

        protected void setProcessMessage(string str)
        {
            proOptPanel.Dispatcher.Invoke(
                new Action(() =>
                {
                    lblMsg.Content = str;
                }));
        }

        /// <summary>
        /// Sets the bar's bounds, so later values passed to setProcessMessage are read within this
        /// range.
        /// </summary>
        protected void setProcessRange(double minRange, double maxRange)
        {
            proOptPanel.Dispatcher.Invoke(
                new Action(() =>
                {
                    proOptPanel.Minimum = minRange;
                    proOptPanel.Maximum = maxRange;
                }));
        }
    }
}
