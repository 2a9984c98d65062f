/*
 * Plain data record for one log entry of an API call, with order and delivery identifiers and an
 * outcome; it has no base class and raises no change notifications.
 */
using TELNERIX.MCS.UI.ViewModels.ViewModelBase;
using System;

namespace TELNERIX.MCS.UI.ViewModels.ViewModel.DownLoadModel
{
    public class ApiLogModel
    {
        public string api_log_id { get; set; }
        /// <summary>
        /// Nullable, so an entry may carry no time.
        /// </summary>
        public DateTime? api_log_time { get; set; }
        public string api_name { get; set; }
        public string sale_order_id { get; set; }
        public string sale_order_code { get; set; }
        public bool is_success { get; set; }
        public string api_message { get; set; }
        public string factory_id { get; set; }
        public string account { get; set; }
        public string delivery_order_id { get; set; }
        public string delivery_order_code { get; set; }
        public bool is_select { get; set; }
    }
}
