/*
 * Pumps the current thread's WPF dispatcher until the work queued ahead of Background priority has
 * run, so a splash window can repaint while the UI thread is busy.
 */
using System.Windows.Threading;

namespace TELNERIX.MCS.Report.Splash
{
    /// <summary>
    /// 界面线程辅助
    /// </summary>
    public static class DispatcherHelper
    {
        #region Methods

        /// <summary>
        /// 处理当前界面线程中排队的消息（让启动画面及时刷新）
        /// </summary>
        public static void DoEvents()
        {
            DispatcherFrame frame = new DispatcherFrame();
            // The Background-priority callback runs only after higher-priority items such as
            // rendering, and it then ends the nested frame that PushFrame entered.
            Dispatcher.CurrentDispatcher.BeginInvoke(DispatcherPriority.Background, new DispatcherOperationCallback(ExitFrame), frame);
            Dispatcher.PushFrame(frame);
        }

        private static object ExitFrame(object frame)
        {
            ((DispatcherFrame)frame).Continue = false;
            return null;
        }

        #endregion Methods
    }
}
