using System.ComponentModel;

namespace TELNERIX.MCS.UI.Common
{
    /// <summary>
    /// 参数是否必须枚举
    /// </summary>
    public enum ParamRequiredEnum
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
