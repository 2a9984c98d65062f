using System;
using System.IO;
using TELNERIX.MCS.Common.Utils;
using Xunit;

namespace Program.Tests.Common
{
    /// <summary>C2: FileUtil (and the report tool's copy of it).</summary>
    public class FileUtilTests
    {
        [Fact]
        public void WriteFile_IntoMissingFolder_Throws()
        {
            var path = Path.Combine(Path.GetTempPath(), "fileutil_" + Guid.NewGuid().ToString("N"), "a.txt");
            Assert.Throws<DirectoryNotFoundException>(() => FileUtil.WriteFile(path, "内容"));
            Assert.Throws<DirectoryNotFoundException>(() => TELNERIX.MCS.REPORT.UI.Common.FileUtil.WriteFile(path, "内容"));
        }
    }
}
