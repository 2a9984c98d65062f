using System.ComponentModel;

namespace TELNERIX.MCS.UI.Common
{
    /// <summary>
    /// 报表类型枚举
    /// </summary>
    public enum ReportTypeEnum
    {
        /// <summary>
        /// 订单
        /// </summary>
        [Description("订单")]
        Order,

        /// <summary>
        /// 批次
        /// </summary>
        [Description("批次")]
        Batch,

        /// <summary>
        /// 订单批次
        /// </summary>
        [Description("订单批次")]
        OrderBatch,
    }
}
