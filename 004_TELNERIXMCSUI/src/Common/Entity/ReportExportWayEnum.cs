using System.ComponentModel;

namespace TELNERIX.MCS.UI.Common
{
    /// <summary>
    /// 报工导出
    /// </summary>
    public enum ReportExportWayEnum
    {
        /// <summary>
        /// 多个文件
        /// </summary>
        [Description("多个文件")]
        MultiFile = 0,

        /// <summary>
        /// 一个文件
        /// </summary>
        [Description("一个文件")]
        OneFile = 1,
    }
}
