/*
 * Chooses the first window from the command-line arguments, makes it the application's main window
 * and runs the WPF message loop until that window closes.
 */
using TELNERIX.MCS.Common.Utils;
using TELNERIX.MCS.UI.UIArea.UIWindow;
using System;
using System.Windows;

namespace TELNERIX.MCS.UI
{
    public class Program : Application
    {
        /// <summary>
        /// 程序入口：无参数打开主窗体；"1 保存目录 文件|文件" 后台导入并导出报表；其他参数作为导入文件
        /// </summary>
        [STAThread]
        public static void Main(string[] arg)
        {
            try
            {
                LogUtil.WriteLog(string.Format("调用Main方法，arg长度{0}", arg.Length));
                var application = new Program { ShutdownMode = ShutdownMode.OnMainWindowClose };
                Window win;
                // Background export needs "1" plus at least one more argument. A lone "1", like
                // any other arguments, opens the main window with them.
                if (arg.Length > 1 && arg[0].Equals("1"))
                {
                    LogUtil.WriteLog("调用后台生成报表数据");
                    win = new ProcessExportReportWindow(arg);
                }
                else if (arg.Length > 0)
                {
                    win = new MainWindow(arg);
                }
                else
                {
                    win = new MainWindow();
                }
                application.MainWindow = win;
                win.Show();
                application.Run();
            }
            catch (Exception ex)
            {
                // Any exception that escapes startup or Run is only logged, and Main then returns.
                LogUtil.WriteLog("Main错误：" + ex.Message, ex);
            }
        }
    }
}
