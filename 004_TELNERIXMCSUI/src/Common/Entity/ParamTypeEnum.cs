using System.ComponentModel;

namespace TELNERIX.MCS.UI.Common
{
    /// <summary>
    /// 参数类型枚举
    /// </summary>
    public enum ParamTypeEnum
    {
        /// <summary>
        /// 单行文本
        /// </summary>
        [Description("单行文本")]
        SingleText,

        /// <summary>
        /// 多行文本
        /// </summary>
        [Description("多行文本")]
        MutiText,

        /// <summary>
        /// 单选下拉
        /// </summary>
        [Description("单选下拉")]
        SingleDropDown,

        /// <summary>
        /// 多选下拉
        /// </summary>
        [Description("多选下拉")]
        MutiDropDown,

        /// <summary>
        /// 单选查找
        /// </summary>
        [Description("单选查找")]
        SingleLookUp,

        /// <summary>
        /// 多选查找
        /// </summary>
        [Description("多选查找")]
        MutiLookUp,

        /// <summary>
        /// 日期选择
        /// </summary>
        [Description("日期选择")]
        DateSelect,

        /// <summary>
        /// 时间选择
        /// </summary>
        [Description("时间选择")]
        TimeSelect,
    }
}
