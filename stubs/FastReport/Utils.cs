// Stand-in for FastReport's resource/locale utilities (FastReport is not served by any registry):
// LoadLocale only remembers the locale file it was given.
using System.IO;

namespace FastReport.Utils
{
    /// <summary>
    /// 资源（替身）：记录所加载的语言文件。
    /// </summary>
    public static class Res
    {
        /// <summary>Path of the last locale file loaded (null when none).</summary>
        public static string LocaleFile { get; private set; }

        /// <summary>Loads a locale file; a missing file throws.</summary>
        public static void LoadLocale(string fileName)
        {
            if (!File.Exists(fileName))
            {
                throw new FileNotFoundException("Locale file not found.", fileName);
            }
            LocaleFile = fileName;
        }
    }
}
