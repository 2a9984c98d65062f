// Stand-in for DevExpress namespaces the project imports but uses no type of, and DevExpress.DataProcessing's ForEach.
using System;
using System.Collections.Generic;

namespace DevExpress.Data.Filtering
{
    /// <summary>Only keeps the namespace visible to `using`: no type of it is used.</summary>
    public static class NamespaceMarker
    {
    }
}

namespace DevExpress.Xpf.CodeView
{
    /// <summary>Only keeps the namespace visible to `using`: no type of it is used.</summary>
    public static class NamespaceMarker
    {
    }
}

namespace DevExpress.Xpf.Layout.Core
{
    /// <summary>Only keeps the namespace visible to `using`: no type of it is used.</summary>
    public static class NamespaceMarker
    {
    }
}

namespace DevExpress.DataProcessing
{
    public static class Extensions
    {
        public static void ForEach<T>(this IEnumerable<T> source, Action<T> action)
        {
            foreach (var item in source)
            {
                action(item);
            }
        }
    }
}
