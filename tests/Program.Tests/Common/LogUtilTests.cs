/*
 * Drives LogUtil and reads back the files that log4net writes under log/ in the output folder, as
 * set by the log4net.config that the module initializer places. The files are shared by all tests.
 * Each message therefore carries a GUID, so that text from other writes cannot match it.
 */
using System;
using System.IO;
using TELNERIX.MCS.Common.Utils;
using Xunit;

namespace Program.Tests.Common
{
    /// <summary>C2: LogUtil configures log4net from log4net.config beside the program and writes its files.</summary>
    public class LogUtilTests
    {
        /// <summary>Reads a log file of the test log4net.config (log/ in the output folder).</summary>
        internal static string ReadLog(string name)
        {
            var path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "log", name);
            // A file not yet created reads as empty, so a Contains assert fails as an assertion
            // and not as an IO error.
            if (!File.Exists(path)) return "";
            // The share flags let the file be read while log4net still holds it open for writing.
            using (var fs = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.ReadWrite | FileShare.Delete))
            using (var reader = new StreamReader(fs))
                return reader.ReadToEnd();
        }

        [Fact]
        public void WriteLog_InfoAndError_GoToTheirFiles()
        {
            var info = "info-" + Guid.NewGuid();
            var error = "error-" + Guid.NewGuid();
            LogUtil.WriteLog(info);
            // A message logged with an exception must go only to the error file, together with the
            // exception's own message.
            LogUtil.WriteLog(error, new InvalidOperationException("boom-" + error));

            Assert.Contains(info, ReadLog("Loginfo.log"));
            Assert.DoesNotContain(error, ReadLog("Loginfo.log"));
            Assert.Contains(error, ReadLog("Logerror.log"));
            Assert.Contains("boom-" + error, ReadLog("Logerror.log"));
        }

        [Fact]
        public void ErrorLog_KnownCodeWritesItsTextAndStacks_UnknownCodeIsIgnored()
        {
            var known = "known-" + Guid.NewGuid();
            var unknown = "unknown-" + Guid.NewGuid();
            // Code 2 maps to a fixed text written before the given message and is recorded on the
            // error stack; code 99 has no entry, so nothing is logged or recorded for it.
            LogUtil.ErrorLog(2, known);
            LogUtil.ErrorLog(99, unknown);

            var log = ReadLog("Logerror.log");
            Assert.Contains("__板件不存在:  " + known, log);
            Assert.DoesNotContain(unknown, log);
            Assert.Contains(2, LogUtil.GetErrorStack());
            Assert.DoesNotContain(99, LogUtil.GetErrorStack());
        }
    }
}
