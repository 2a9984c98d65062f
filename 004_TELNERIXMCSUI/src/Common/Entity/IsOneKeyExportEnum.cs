using System.ComponentModel;

namespace TELNERIX.MCS.UI.Common
{
    /// <summary>
    /// 参数是否一键生成枚举
    /// </summary>
    public enum IsOneKeyExportEnum
    {
        /// <summary>
        /// 是
        /// </summary>
        [Description("是")]
        Y,

        /// <summary>
        /// 否
        /// </summary>
        [Description("否")]
        N,
    }
}
