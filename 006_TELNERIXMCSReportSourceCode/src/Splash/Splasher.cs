/*
 * Holds one shared splash window that callers assign to Splash and then show and close. Both calls
 * do nothing while no window is set.
 */
using System.Windows;

namespace TELNERIX.MCS.Report.Splash
{
    /// <summary>
    /// 启动画面：显示与关闭 Splash 窗口
    /// </summary>
    public static class Splasher
    {
        #region Splash Property

        private static Window _splash;

        /// <summary>
        /// 启动画面窗口
        /// </summary>
        public static Window Splash
        {
            get { return _splash; }
            set { _splash = value; }
        }

        #endregion Splash Property

        #region Methods

        /// <summary>
        /// 显示启动画面
        /// </summary>
        public static void ShowSplash()
        {
            if (_splash != null)
            {
                _splash.Show();
            }
        }

        /// <summary>
        /// 关闭启动画面
        /// </summary>
        public static void CloseSplash()
        {
            if (_splash != null)
            {
                _splash.Close();
                // Clearing the field makes a second CloseSplash do nothing, and a new window must
                // be assigned before ShowSplash shows anything again.
                _splash = null;
            }
        }

        #endregion Methods
    }
}
