using System.ComponentModel;

namespace TELNERIX.MCS.UI.Common
{
    /// <summary>
    /// 参数一键生成来源枚举
    /// </summary>
    public enum OneKeyExportSourceEnum
    {
        /// <summary>
        /// 订单号
        /// </summary>
        [Description("订单号")]
        OrderNo,

        /// <summary>
        /// 批次号
        /// </summary>
        [Description("批次号")]
        BatchNo,
    }
}
