/*
 * Reads the sample file of two cabinets through both XML helpers, saves it, reads it back and
 * checks the same values each time. It then covers how the helpers handle a missing or broken
 * file, an unwritable path and nothing to save. Further tests cover CommonUtil's resource stream
 * and character conversion, and AsyncInvokingHelper, whose handler exception must be posted to the
 * caller's SynchronizationContext. Temporary files get GUID names, so tests do not collide on a
 * file.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using TELNERIX.MCS.Common.Utils;
using TELNERIX.MCS.Common.Utils.Extension;
using TELNERIX.MCS.Entity;
using TELNERIX.MCS.Entity.XML;
using Xunit;

namespace Program.Tests.Common
{
    /// <summary>C2: XmlExtension / CommonUtil read a Root of Cabinets and save it back; CommonUtil's other helpers, AsyncInvokingHelper.</summary>
    public class XmlHelperTests
    {
        /// <summary>
        /// Read from the output folder under Common/Data; AssertSample holds the values it must
        /// yield.
        /// </summary>
        private static readonly string Sample = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Common", "Data", "Cabinets.xml");

        internal static string TempFile(string ext) => Path.Combine(Path.GetTempPath(), "c2_" + Guid.NewGuid().ToString("N") + ext);

        private static void AssertSample(List<Cabinet> cabinets)
        {
            Assert.Equal(2, cabinets.Count);
            var a = cabinets[0];
            Assert.Equal(new[] { "地柜A", "C1", "SO-001" }, new[] { a.Name, a.Id, a.OrderNo });
            Assert.Equal(new[] { 800, 560.5, 720 }, new[] { a.Length, a.Width, a.Height });
            Assert.Equal(2, a.OrderCount);
            // DeliveryDate is kept as a string; the expected text is built from the date with the
            // yyyy/MM/dd pattern.
            Assert.Equal(new DateTime(2024, 3, 15).ToString("yyyy/MM/dd"), a.DeliveryDate);
            Assert.Equal(new[] { "左侧板", "背板" }, new[] { a.Panels[0].Name, a.Panels[1].Name });
            Assert.Equal(9, a.Panels[1].Thickness);
            Assert.Equal(2, a.Panels[1].PartQty);
            Assert.Equal("吊柜B", cabinets[1].Name);
            Assert.Equal(330, cabinets[1].Width);
            Assert.Empty(cabinets[1].Panels);
        }

        [Fact]
        public void XmlExtension_ReadsRoot_SavesAndReadsBackSameValues()
        {
            // "Root" names the XML root element whose Cabinet children make up the list.
            var cabinets = XmlExtension.XmlToObject<List<Cabinet>>(Sample, "Root");
            AssertSample(cabinets);

            var saved = TempFile(".xml");
            XmlExtension.ObjectToXmlAndSave(cabinets, saved, "Root");
            // Reading the saved file must give the same values, so anything the writer drops or
            // reformats shows up in AssertSample.
            AssertSample(XmlExtension.XmlToObject<List<Cabinet>>(saved, "Root"));
        }

        [Fact]
        public void CommonUtil_ReadsRoot_SavesAndReadsBackSameValues()
        {
            var cabinets = CommonUtil.XmlToObject<List<Cabinet>>(Sample, "Root");
            AssertSample(cabinets);

            var saved = TempFile(".xml");
            var msg = "";
            Assert.True(CommonUtil.ObjectToXmlAndSave(cabinets, saved, ref msg, "Root"));
            AssertSample(CommonUtil.XmlToObject<List<Cabinet>>(saved, "Root"));
        }

        [Fact]
        public void BadDeliveryDate_ReadsAsGiven_AndBoardWithoutPanelList_CountsNoPanels()
        {
            var file = TempFile(".xml");
            // A DeliveryDate that is not a date is kept verbatim instead of failing the read.
            File.WriteAllText(file, "<Root><Cabinet Name=\"x\" DeliveryDate=\"待定\" /></Root>");
            Assert.Equal("待定", CommonUtil.XmlToObject<List<Cabinet>>(file, "Root")[0].DeliveryDate);

            // A BoardInfo with no panel list counts 0 instead of throwing.
            Assert.Equal(0, new BoardInfo().PanelCounts);
        }

        [Fact]
        public void XmlToObject_MissingFile_GivesEmptyObject()
        {
            var missing = TempFile(".xml");
            // Neither helper throws on a missing file; each returns an empty list.
            Assert.Empty(XmlExtension.XmlToObject<List<Cabinet>>(missing, "Root"));
            Assert.Empty(CommonUtil.XmlToObject<List<Cabinet>>(missing, "Root"));
        }

        [Fact]
        public void XmlToObject_BrokenFile_GivesEmptyObject_AndXmlExtensionLogsExportError()
        {
            var broken = TempFile(".xml");
            // The Cabinet element is never closed, so the XML cannot be parsed.
            File.WriteAllText(broken, "<Root><Cabinet Name=\"x\"></Root>");

            Assert.Empty(CommonUtil.XmlToObject<List<Cabinet>>(broken, "Root"));
            Assert.Empty(XmlExtension.XmlToObject<List<Cabinet>>(broken, "Root"));
            // Beyond returning an empty list, XmlExtension writes the broken file's path to the
            // error log, read here through LogUtilTests.
            Assert.Contains(broken, LogUtilTests.ReadLog("Logerror.log"));
        }

        [Fact]
        public void CommonUtil_ObjectToXmlAndSave_UnwritablePath_ReturnsFalseWithMessage()
        {
            var msg = "";
            // Neither the GUID folder nor its child exists, so the save must return false and put
            // a non-empty message into msg.
            var path = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"), "no-such-dir", "x.xml");
            Assert.False(CommonUtil.ObjectToXmlAndSave(new List<Cabinet>(), path, ref msg, "Root"));
            Assert.False(string.IsNullOrEmpty(msg));
        }

        [Fact]
        public void CommonUtil_ObjectToXmlAndSave_NothingToSave_ReturnsFalse()
        {
            var msg = "";
            var path = TempFile(".xml");
            // A null object saves nothing and creates no file.
            Assert.False(CommonUtil.ObjectToXmlAndSave(null, path, ref msg, "Root"));
            Assert.False(File.Exists(path));
            // An empty path is refused as well.
            Assert.False(CommonUtil.ObjectToXmlAndSave(new List<Cabinet>(), "", ref msg, "Root"));
        }

        [Fact]
        public void CommonUtil_GetManifestResource_EachCallGetsItsOwnStream()
        {
            // The rd.xml resource of the xunit.core assembly serves as a known resource; disposing
            // the first stream and then reading a second one's length shows that each call opens a
            // new stream.
            var name = typeof(FactAttribute).Assembly.GetName().Name + ".rd.xml"; // xunit.core's one resource
            var first = CommonUtil.GetManifestResource(name);
            var length = first.Length;
            first.Dispose();
            using (var second = CommonUtil.GetManifestResource(name))
                Assert.Equal(length, second.Length);
        }

        [Fact]
        public void CommonUtil_Gb2312ToUtf16_KeepsCharactersOutsideGb2312()
        {
            // The emoji lies outside GB2312, yet the conversion must keep it unchanged along with
            // the other characters.
            Assert.Equal("柜体😀", CommonUtil.Gb2312ToUtf16("柜体😀"));
        }

        /// <summary>
        /// Runs each posted callback at once on the posting thread, keeps any exception it throws
        /// and sets Completed, so the test can wait for the post and inspect the failure.
        /// </summary>
        private class FailureCatchingContext : SynchronizationContext
        {
            public readonly ManualResetEventSlim Completed = new ManualResetEventSlim();
            public Exception Failure;
            public override void Post(SendOrPostCallback d, object state)
            {
                try { d(state); }
                catch (Exception ex) { Failure = ex; }
                Completed.Set();
            }
        }

        [Fact]
        public void AsyncTaskCall_HandlerThrows_FailureReachesTheCallersThread()
        {
            // The context must be current when AsyncTaskCall runs for the failure to be posted to
            // it; restoring the previous one in finally keeps later tests on this thread
            // unaffected.
            var previous = SynchronizationContext.Current;
            var context = new FailureCatchingContext();
            SynchronizationContext.SetSynchronizationContext(context);
            try
            {
                AsyncInvokingHelper.Instance.AsyncTaskCall(() => throw new InvalidOperationException("导入失败"));
            }
            finally
            {
                SynchronizationContext.SetSynchronizationContext(previous);
            }
            // Waits up to 10 seconds for the post.
            Assert.True(context.Completed.Wait(10000));
            // The handler's exception arrives wrapped, so its InnerException must be the original
            // InvalidOperationException with its message.
            Assert.Equal("导入失败", Assert.IsType<InvalidOperationException>(context.Failure?.InnerException).Message);
        }
    }
}
