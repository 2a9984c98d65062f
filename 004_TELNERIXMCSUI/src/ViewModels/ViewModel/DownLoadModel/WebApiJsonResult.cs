/*
 * Four plain string properties, Status, Json and two messages, with no change notification.
 */
namespace TELNERIX.MCS.UI.ViewModels.ViewModel.DownLoadModel
{
    public class WebApiJsonResult
    {
        public string Status { get; set; }
        public string Json { get; set; }
        public string ErrorMessage { get; set; }
        public string InfoMessage { get; set; }
    }
}
