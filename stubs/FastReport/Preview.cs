// Stand-in for FastReport's preview control (FastReport is not served by any registry): a plain
// WinForms control, hosted in a WindowsFormsHost by the callers; Report.Show puts the report's tables in it.
namespace FastReport.Preview
{
    /// <summary>
    /// 报表预览控件（替身）：显示 Report.Show 放入的表格。
    /// </summary>
    public class PreviewControl : System.Windows.Forms.Control
    {
    }
}
