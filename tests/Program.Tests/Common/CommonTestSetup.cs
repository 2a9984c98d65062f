using System;
using System.IO;
using System.Runtime.CompilerServices;

namespace Program.Tests.Common
{
    internal static class CommonTestSetup
    {
        /// <summary>
        /// LogUtil configures log4net once, from AppDomain.BaseDirectory + "log4net.config". The test host under Mono
        /// gives BaseDirectory without a trailing separator, so place the output folder's log4net.config at the path
        /// the code itself builds, before any test can touch LogUtil.
        /// </summary>
        [ModuleInitializer]
        internal static void PlaceLog4NetConfig()
        {
            var codePath = AppDomain.CurrentDomain.BaseDirectory + "log4net.config";
            var shipped = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "log4net.config");
            // When BaseDirectory already ends in a separator, both paths name the same file and
            // nothing is copied.
            if (codePath != shipped && File.Exists(shipped)) File.Copy(shipped, codePath, true);
        }
    }
}

namespace System.Runtime.CompilerServices
{
    /// <summary>
    /// The compiler recognises this attribute by its full name, so this internal declaration makes
    /// [ModuleInitializer] work where the framework does not provide it.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method, Inherited = false)]
    internal sealed class ModuleInitializerAttribute : Attribute { }
}
