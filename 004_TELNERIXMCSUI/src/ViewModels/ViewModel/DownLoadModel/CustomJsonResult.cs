/*
 * Pairs a list of T with an int total; ReturnList starts null.
 */
using System.Collections.Generic;

namespace TELNERIX.MCS.UI.ViewModels.ViewModel.DownLoadModel
{
    public class CustomJsonResult<T>
    {
        public List<T> ReturnList { get; set; }
        public int TotalResult { get; set; }
    }
}
