// Stand-in for FastReport's resource/locale utilities (FastReport is not served by any registry):
// LoadLocale only checks that the locale file is there.
using System.IO;

namespace FastReport.Utils
{
    /// <summary>
    /// 资源（替身）：检查语言文件是否存在。
    /// </summary>
    public static class Res
    {
        /// <summary>Loads a locale file; a missing file throws.</summary>
        public static void LoadLocale(string fileName)
        {
            if (!File.Exists(fileName))
            {
                throw new FileNotFoundException("Locale file not found.", fileName);
            }
        }
    }
}
