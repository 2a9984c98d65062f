// Stand-in for FastReport's preview control (FastReport is not served by any registry): a plain
// WinForms control, hosted in a WindowsFormsHost by the callers; it shows nothing.
namespace FastReport.Preview
{
    /// <summary>
    /// 报表预览控件（替身）：不显示任何内容。
    /// </summary>
    public class PreviewControl : System.Windows.Forms.Control
    {
    }
}
