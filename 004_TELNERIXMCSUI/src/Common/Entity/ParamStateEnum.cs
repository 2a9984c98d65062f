using System.ComponentModel;

namespace TELNERIX.MCS.UI.Common
{
    /// <summary>
    /// 参数状态枚举
    /// </summary>
    public enum ParamStateEnum
    {
        /// <summary>
        /// 启用
        /// </summary>
        [Description("启用")]
        Enable,

        /// <summary>
        /// 禁用
        /// </summary>
        [Description("禁用")]
        Disable,
    }
}
