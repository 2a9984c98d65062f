/*
 * Starts the WPF report program in one of several modes chosen by the command-line arguments,
 * after making sure the embedded XAML resource dictionaries exist on disk and are merged into the
 * application. Main logs the call and then picks one of these modes: a restart, background report
 * generation, background preview-image export, or a normal start with arguments. With no
 * arguments, it runs a single-instance check that brings an already running copy to the front
 * instead of starting a second one. Each start path shows the splash, builds a Program that shuts
 * down when its main window closes, extracts and merges the .xaml files, shows a window and runs
 * the message loop.
 */
using TELNERIX.MCS.REPORT.UI;
using TELNERIX.MCS.REPORT.UI.Common;
using TELNERIX.MCS.Report.Splash;
using System;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows;

namespace TELNERIX.MCS.Report
{
    /// <summary>
    /// Program is itself the WPF Application subclass, so each start path creates one instance of
    /// it and calls Run on it.
    /// </summary>
    public class Program : Application
    {
        /// <summary>
        /// Win32 show command for ShowWindowAsync; 1 is SW_SHOWNORMAL, which activates the window
        /// and restores it if it is minimized or maximized.
        /// </summary>
        private const int WsShownormal = 1;

        /// <summary>
        /// Native calls used only by HandleRunningInstance to restore and raise the other process's
        /// main window.
        /// </summary>
        [DllImport("User32.dll")]
        private static extern bool ShowWindowAsync(IntPtr hWnd, int cmdShow);

        [DllImport("User32.dll")]
        private static extern bool SetForegroundWindow(IntPtr hWnd);

        /// <summary>
        /// STAThread is required because WPF windows, including the splash, must be created on a
        /// single-threaded apartment thread.
        /// </summary>
        [STAThread]
        public static void Main(string[] arg)
        {
            try
            {
                LogUtil.WriteLog(string.Format("调用Main方法，arg长度{0}", arg.Length));
                // Arguments pick the mode: {"1", x} runs report generation and {"2", x} runs image
                // export, while {"1"} alone fails the length check and falls through to a normal
                // start that passes {"1"} to MainWindow.
                if (arg.Length > 0)
                {
                    //重启  0首个参数是"ReStart"
                    if (arg[0].Equals("ReStart", StringComparison.OrdinalIgnoreCase))
                    {
                        LogUtil.WriteLog("重启");
                        StartApp();
                    }
                    else if (arg[0].Equals("1") && arg.Length > 1)
                    {
                        LogUtil.WriteLog("调用后台生成报表数据");
                        StartReportApp(arg);
                    }
                    else if (arg[0].Equals("2") && arg.Length > 1)
                    {
                        LogUtil.WriteLog("调用后台生成报表预览图片");
                        StartExportImage(arg);
                    }
                    else
                    {
                        LogUtil.WriteLog("正常启动");
                        StartApp(arg);
                    }
                }
                else
                {
                    // Only a start with no arguments enforces one running copy; when another is
                    // found, this process raises it and returns from Main without creating an
                    // Application.
                    var instance = GetRunningInstance();
                    if (instance == null) //没有其他进程被启动
                    {
                        StartApp();
                    }
                    else
                    {
                        HandleRunningInstance(instance); //有进程被启动
                    }
                }
            }
            catch (Exception ex)
            {
                LogUtil.WriteErrorLog("Main", ex);
                LogUtil.WriteLog("Main错误：" + ex.ToString());
            }
        }

        /// <summary>
        /// Runs the background report-generation window; Main always passes the array, so the null
        /// default is not used from there.
        /// </summary>
        private static void StartReportApp(string[] arg = null)
        {
            Splasher.Splash = new TELNERIX.MCS.Report.Splash.SplashScreen();
            Splasher.ShowSplash();
            // OnMainWindowClose makes Run return once the assigned MainWindow closes, even if
            // other windows remain open.
            var application = new Program { ShutdownMode = ShutdownMode.OnMainWindowClose };
            var executingAssembly = Assembly.Load("TELNERIX.MCS.Report");

            // Embedded .xaml dictionaries are copied into a Resources folder under the program's
            // base directory and loaded from there.
            string resourcesPath = AppDomain.CurrentDomain.BaseDirectory + "Resources";
            if (!System.IO.Directory.Exists(resourcesPath))
            {
                System.IO.Directory.CreateDirectory(resourcesPath);
            }

            foreach (var manifestResourceName in executingAssembly.GetManifestResourceNames())
            {
                // Only names with this prefix and a .xaml suffix qualify; stripping the prefix
                // gives the file name, e.g. TELNERIX.MCS.Report.g.resources.Styles.xaml becomes
                // Resources\Styles.xaml.
                if (manifestResourceName.EndsWith(".xaml")
                    && manifestResourceName.StartsWith("TELNERIX.MCS.Report.g.resources."))
                {
                    var fileName = resourcesPath + "\\" + manifestResourceName.Replace("TELNERIX.MCS.Report.g.resources.", "");
                    // An existing file is never overwritten, so a copy already on disk is what
                    // gets loaded rather than the embedded version.
                    if (!System.IO.File.Exists(fileName))
                    {
                        var resourceStream = executingAssembly.GetManifestResourceStream(manifestResourceName);
                        if (resourceStream != null)
                        {
                            byte[] filecontent = new byte[resourceStream.Length];
                            resourceStream.Read(filecontent, 0, filecontent.Length);
                            resourceStream.Seek(0, System.IO.SeekOrigin.Begin);
                            System.IO.FileStream fs = new System.IO.FileStream(fileName, System.IO.FileMode.Create);
                            System.IO.BinaryWriter writer = new System.IO.BinaryWriter(fs);
                            writer.Write(filecontent);

                            writer.Close();
                            fs.Close();
                        }
                    }
                    // Files are merged in manifest order, and a key defined in several merged
                    // dictionaries resolves to the one added last; merging precedes window
                    // construction so the window's resource lookups find these entries.
                    ResourceDictionary resourceDictionary = new ResourceDictionary()
                    {
                        Source = new Uri(fileName, UriKind.RelativeOrAbsolute)
                    };
                    application.Resources.MergedDictionaries.Add(resourceDictionary);
                }
            }

            // The splash closes only after the window is shown, and Run then blocks until that
            // window closes.
            ProcessExportReportWin win;
            if (arg == null)
            {
                win = new ProcessExportReportWin();
            }
            else
            {
                win = new ProcessExportReportWin(arg);
            }
            application.MainWindow = win;
            win.Show();
            Splasher.CloseSplash();
            application.Run();
        }

        /// <summary>
        /// Normal interactive start with the same resource setup; after Run returns,
        /// Environment.Exit(0) ends the process even if other threads are still running.
        /// </summary>
        private static void StartApp(string[] arg = null)
        {
            Splasher.Splash = new TELNERIX.MCS.Report.Splash.SplashScreen();
            Splasher.ShowSplash();
            var application = new Program { ShutdownMode = ShutdownMode.OnMainWindowClose };
            var executingAssembly = Assembly.Load("TELNERIX.MCS.Report");

            string resourcesPath = AppDomain.CurrentDomain.BaseDirectory + "Resources";

            if (!System.IO.Directory.Exists(resourcesPath))
            {
                System.IO.Directory.CreateDirectory(resourcesPath);
            }
            foreach (var manifestResourceName in executingAssembly.GetManifestResourceNames())
            {
                if (manifestResourceName.EndsWith(".xaml")
                    && manifestResourceName.StartsWith("TELNERIX.MCS.Report.g.resources."))
                {
                    var fileName = resourcesPath + "\\" + manifestResourceName.Replace("TELNERIX.MCS.Report.g.resources.", "");
                    if (!System.IO.File.Exists(fileName))
                    {
                        var resourceStream = executingAssembly.GetManifestResourceStream(manifestResourceName);
                        if (resourceStream != null)
                        {
                            byte[] filecontent = new byte[resourceStream.Length];
                            resourceStream.Read(filecontent, 0, filecontent.Length);
                            resourceStream.Seek(0, System.IO.SeekOrigin.Begin);
                            System.IO.FileStream fs = new System.IO.FileStream(fileName, System.IO.FileMode.Create);
                            System.IO.BinaryWriter writer = new System.IO.BinaryWriter(fs);
                            writer.Write(filecontent);

                            writer.Close();
                            fs.Close();
                        }
                    }
                    ResourceDictionary resourceDictionary = new ResourceDictionary()
                    {
                        Source = new Uri(fileName, UriKind.RelativeOrAbsolute)
                    };
                    application.Resources.MergedDictionaries.Add(resourceDictionary);
                }
            }
            // A null arg comes from the restart and no-argument paths; otherwise the full argument
            // array is passed on.
            MainWindow win;
            if (arg == null)
            {
                win = new MainWindow();
            }
            else
            {
                win = new MainWindow(arg);
            }
            application.MainWindow = win;
            win.Show();
            Splasher.CloseSplash();
            application.Run();
            Environment.Exit(0);
        }

        /// <summary>
        /// createApp leaves the splash showing, so it is closed here only after the export window
        /// is shown; unlike StartApp, no Environment.Exit follows Run.
        /// </summary>
        private static void StartExportImage(string[] arg)
        {
            var application = createApp();
            application.MainWindow = new ProcessExportReportImageWin(arg);
            application.MainWindow.Show();
            Splasher.CloseSplash();
            application.Run();
        }

        /// <summary>
        /// 获取已经启动的进程
        /// </summary>
        /// <returns></returns>
        private static System.Diagnostics.Process GetRunningInstance()
        {
            // Matches processes with the same name, a different Id and the same executable path,
            // with forward slashes in the location turned into backslashes for the comparison with
            // MainModule.FileName; it returns the first match or null.
            var current = System.Diagnostics.Process.GetCurrentProcess();
            return
                (from process in System.Diagnostics.Process.GetProcessesByName(current.ProcessName)
                 where process.Id != current.Id
                 where System.Reflection.Assembly.GetExecutingAssembly().Location.Replace("/", "\\")
                       == process.MainModule.FileName
                 select process).FirstOrDefault();
        }


        /// <summary>
        /// 处理已经启动的进程，将已经启动的进程置前并显示
        /// </summary>
        /// <param name="instance"></param>
        private static void HandleRunningInstance(System.Diagnostics.Process instance)
        {
            // Restores the other window first, then asks Windows to bring it to the foreground.
            ShowWindowAsync(instance.MainWindowHandle, WsShownormal);
            SetForegroundWindow(instance.MainWindowHandle);
        }

        /// <summary>
        /// Repeats the splash, application and resource setup of the other start paths, but returns
        /// without a window or Run, leaving the splash open for the caller to close.
        /// </summary>
        private static Program createApp()
        {
            Splasher.Splash = new TELNERIX.MCS.Report.Splash.SplashScreen();
            Splasher.ShowSplash();
            var application = new Program { ShutdownMode = ShutdownMode.OnMainWindowClose };
            var executingAssembly = Assembly.Load("TELNERIX.MCS.Report");

            string resourcesPath = AppDomain.CurrentDomain.BaseDirectory + "Resources";

            if (!System.IO.Directory.Exists(resourcesPath))
            {
                System.IO.Directory.CreateDirectory(resourcesPath);
            }
            foreach (var manifestResourceName in executingAssembly.GetManifestResourceNames())
            {
                if (manifestResourceName.EndsWith(".xaml")
                    && manifestResourceName.StartsWith("TELNERIX.MCS.Report.g.resources."))
                {
                    var fileName = resourcesPath + "\\" + manifestResourceName.Replace("TELNERIX.MCS.Report.g.resources.", "");
                    if (!System.IO.File.Exists(fileName))
                    {
                        var resourceStream = executingAssembly.GetManifestResourceStream(manifestResourceName);
                        if (resourceStream != null)
                        {
                            byte[] filecontent = new byte[resourceStream.Length];
                            resourceStream.Read(filecontent, 0, filecontent.Length);
                            resourceStream.Seek(0, System.IO.SeekOrigin.Begin);
                            System.IO.FileStream fs = new System.IO.FileStream(fileName, System.IO.FileMode.Create);
                            System.IO.BinaryWriter writer = new System.IO.BinaryWriter(fs);
                            writer.Write(filecontent);

                            writer.Close();
                            fs.Close();
                        }
                    }
                    ResourceDictionary resourceDictionary = new ResourceDictionary()
                    {
                        Source = new Uri(fileName, UriKind.RelativeOrAbsolute)
                    };
                    application.Resources.MergedDictionaries.Add(resourceDictionary);
                }
            }
            return application;
        }
    }
}
