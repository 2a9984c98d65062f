/*
 * Checks two FileUtil classes, the common one and the one under the report UI namespace, on the
 * same inputs. Writing into a folder that does not exist throws. File sizes switch from bytes to
 * kilobytes at 1024. A missing file, and an empty or null name, give false answers instead of
 * exceptions.
 */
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
            // A fresh GUID folder under the temp path is never created, so the write has no
            // directory to land in, and both classes must raise DirectoryNotFoundException.
            var path = Path.Combine(Path.GetTempPath(), "fileutil_" + Guid.NewGuid().ToString("N"), "a.txt");
            Assert.Throws<DirectoryNotFoundException>(() => FileUtil.WriteFile(path, "内容"));
            Assert.Throws<DirectoryNotFoundException>(() => TELNERIX.MCS.REPORT.UI.Common.FileUtil.WriteFile(path, "内容"));
        }

        [Theory]
        [InlineData(1000, "1000byte")]
        [InlineData(1024, "1KB")]
        public void GetFileSize_SwitchesUnitAt1024(int bytes, string expected)
        {
            var path = Path.Combine(Path.GetTempPath(), "fileutil_" + Guid.NewGuid().ToString("N") + ".bin");
            File.WriteAllBytes(path, new byte[bytes]);
            // The comma is replaced by a dot so that a culture writing decimals with a comma gives
            // the same text; 1000 bytes stays in bytes, while 1024 becomes exactly 1KB.
            Assert.Equal(expected, FileUtil.GetFileSize(path).Replace(',', '.'));
            Assert.Equal(expected, TELNERIX.MCS.REPORT.UI.Common.FileUtil.GetFileSize(path).Replace(',', '.'));
        }

        [Fact]
        public void MissingFileIsNotOccupied_AndEmptyNameIsNotValid()
        {
            // The GUID name ensures no such file exists, so the occupied check must answer false
            // instead of failing on the missing file.
            Assert.False(FileUtil.IsFileOccupied(Path.Combine(Path.GetTempPath(), "fileutil_" + Guid.NewGuid().ToString("N") + ".txt")));
            Assert.True(FileUtil.IsFileNameValid("门板清单"));
            Assert.False(FileUtil.IsFileNameValid(""));
            Assert.False(FileUtil.IsFileNameValid(null));
            Assert.False(TELNERIX.MCS.REPORT.UI.Common.FileUtil.IsFileNameValid(""));
        }
    }
}
