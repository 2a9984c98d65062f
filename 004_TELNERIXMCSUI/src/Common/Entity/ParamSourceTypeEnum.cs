using System.ComponentModel;

namespace TELNERIX.MCS.UI.Common
{
    /// <summary>
    /// 参数来源类型枚举
    /// </summary>
    public enum ParamSourceTypeEnum
    {
        /// <summary>
        /// 无来源
        /// </summary>
        [Description("无来源")]
        None,

        /// <summary>
        /// SQL数据源
        /// </summary>
        [Description("SQL数据源")]
        SqlSource,

        /// <summary>
        /// 静态数据源
        /// </summary>
        [Description("静态数据源")]
        KeyPair,
    }
}
