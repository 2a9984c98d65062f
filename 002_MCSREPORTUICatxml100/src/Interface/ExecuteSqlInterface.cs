/*
 * Contract for fetching a named report's DataSet by guid, returning a message by reference.
 */
using System.Data;

namespace TELNERIX.MCS.REPORT.UI.Interface
{
    /// <summary>
    /// 执行自定义Sql接口
    /// </summary>
    public interface ExecuteSqlInterface
    {
        DataSet GetReportDataSet(string reportName, string guid, ref string msg);
    }
}
