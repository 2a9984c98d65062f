/*
 * Wraps log4net with three named loggers configured from log4net.config in the application base
 * directory. log4net watches that file and reloads it when it changes. Besides plain info, error
 * and export-error writes, it records numbered error codes raised through ErrorLog and keeps a
 * stack of timing entries. BeginLog pushes a name with the current time, and EndLog pops back to
 * the latest entry with that name, logging the elapsed time only when it exceeds one second. All
 * of this state is static and shared by every caller.
 */
using System;
using System.Collections.Generic;
using log4net;
using log4net.Config;
using System.IO;

namespace TELNERIX.MCS.Common.Utils
{
    public class LogUtil
    {
        static readonly ILog LogInfo;
        static readonly ILog LogError;
        static readonly ILog LogExportError;

        /// <summary>
        /// Timing entries pushed by BeginLog, newest last.
        /// </summary>
        static List<FunctionData> FunctionStack;

        /// <summary>
        /// Maps codes 1 to 7 to messages; ErrorLog ignores any other code.
        /// </summary>
        static Dictionary<int, string> ErrorDictionary;
        /// <summary>
        /// Every accepted code is appended, and nothing in this class clears the list.
        /// GetErrorStack returns this same list, not a copy.
        /// </summary>
        static List<int> ErrorStack;


        static LogUtil()
        {
            FunctionStack = new List<FunctionData>();
            ErrorDictionary = new Dictionary<int, string> {
                    { 1, "柜体不存在" },
                    { 2, "板件不存在" },
                    { 3, "板件长宽 <= 0" },
                    { 4, "板件厚度 <= 0" },
                    { 5, "XML文件Part节点不存在" },
                    { 6, "XML文件Part节点为空" },
                    { 7, "板件未找到对应的Part节点" },
            };
            ErrorStack = new List<int>();
            var fileInfo = new FileInfo(AppDomain.CurrentDomain.BaseDirectory + "log4net.config");
            XmlConfigurator.ConfigureAndWatch(fileInfo);
            LogInfo = LogManager.GetLogger("Loginfo");
            LogError = LogManager.GetLogger("Logerror");
            LogExportError = LogManager.GetLogger("ExportError");
            FunctionStack.Clear();
        }

        /// <summary>
        /// 导出错误记录
        /// </summary>
        /// <param name="info"></param>
        /// <param name="se"></param>
        /// <returns></returns>
        public static void WriteExportError(string info, Exception se)
        {
            if (LogExportError.IsErrorEnabled)
            {
                LogExportError.Error(info, se);
            }
        }

        /// <summary>
        /// 写入Log
        /// </summary>
        /// <param name="info"></param>
        /// <returns></returns>

        public static void WriteLog(string info)
        {
            if (LogInfo.IsInfoEnabled)
            {
                LogInfo.Info(info);
            }
        }

        public static void WriteLog(string info, Exception se)
        {
            if (LogError.IsErrorEnabled)
            {
                LogError.Error(info, se);
            }
        }

        public static void ErrorLog(int ErrorCode, string remarks)
        {
            if (ErrorDictionary.ContainsKey(ErrorCode))
            {
                ErrorStack.Add(ErrorCode);
                string errorMessage = ErrorDictionary[ErrorCode];
                if (LogError.IsErrorEnabled && !string.IsNullOrEmpty(errorMessage))
                {
                    // Written as "__", the message, ": " and the remarks.
                    LogError.Error("__" + errorMessage + ":  " + remarks);
                }
            }
        }

        public static List<int> GetErrorStack()
        {
            return ErrorStack;
        }


        /// <summary>
        /// 记录一个函数的开始执行时间
        /// </summary>
        /// <param name="functionName">函数名</param>
        public static void BeginLog(string functionName)
        {
            FunctionData Data = new FunctionData(functionName, DateTime.Now);
            FunctionStack.Add(Data);
        }


        public static void EndLog(string functionName, string info = "")
        {
            try
            {
                DateTime AccessTime = DateTime.Now;
                DateTime ResponseTime = DateTime.Now;


                // Searches from the newest entry for the latest one with this name, then removes
                // it together with everything pushed after it, so unmatched nested BeginLog
                // entries are discarded. With no match, AccessTime stays at the current time, the
                // elapsed time is near zero and nothing is logged.
                int count = FunctionStack.Count - 1;
                while (count >= 0)
                {
                    if (FunctionStack[count].FunctionName == functionName)
                    {
                        AccessTime = FunctionStack[count].AccessTime;
                        FunctionStack.RemoveRange(count, FunctionStack.Count - count);
                        break;
                    }
                    count--;
                }



                TimeSpan ts1 = new TimeSpan(AccessTime.Ticks);
                TimeSpan ts2 = new TimeSpan(ResponseTime.Ticks);
                TimeSpan interValTime = ts2.Subtract(ts1).Duration();


                double msec = interValTime.TotalMilliseconds;


                // Only calls slower than 1000 ms are written: 1234.5 ms logs as "1234.50__Name:
                // start end", followed by info on a new line.
                if (msec > 1000)
                {
                    if (LogInfo.IsInfoEnabled)
                    {
                        LogInfo.Info(msec.ToString("0.00") + "__" + functionName + ":  " +
                                     AccessTime.ToString("yyyy-MM-dd HH:mm:ss:fff") + "   " +
                                     ResponseTime.ToString("yyyy-MM-dd HH:mm:ss:fff") + " \n    " + info);
                    }

                }
            }
            catch (Exception)
            {

            }
        }

    }


    /// <summary>
    /// One BeginLog entry: the function name and the time it started.
    /// </summary>
    public class FunctionData
    {
        public FunctionData(string name, DateTime time)
        {
            this.FunctionName = name;
            this.AccessTime = time;
        }


        public string FunctionName { get; set; }

        public DateTime AccessTime { get; set; }
    }
}
