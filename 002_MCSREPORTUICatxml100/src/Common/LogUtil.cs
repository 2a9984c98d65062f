/*
 * Logs through two named log4net loggers, one for info and one for errors. The static constructor
 * configures them once from log4net.config in the application folder, and ConfigureAndWatch
 * reloads the settings when that file changes.
 */
using log4net;
using System;
using System.IO;

namespace TELNERIX.MCS.REPORT.UI.Common
{
    public class LogUtil
    {
        private static readonly ILog loginfo = null;
        private static readonly ILog logerror = null;
        static LogUtil()
        {
            log4net.Config.XmlConfigurator.ConfigureAndWatch(new FileInfo(AppDomain.CurrentDomain.BaseDirectory + "log4net.config"));
            loginfo = LogManager.GetLogger("loginfo");
            logerror = LogManager.GetLogger("logerror");
        }

        public static void WriteLog(string info)
        {
            // Messages are dropped when the configuration disables the info level.
            if (loginfo.IsInfoEnabled)
            {
                loginfo.Info(info);
            }
        }

        public static void WriteErrorLog(string info, Exception ex)
        {
            if (logerror.IsErrorEnabled)
            {
                logerror.Error(info, ex);
            }
        }
    }
}
