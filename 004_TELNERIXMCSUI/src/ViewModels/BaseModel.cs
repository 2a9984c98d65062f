/*
 * Base for the models below: it raises PropertyChanged with the given property name, and does
 * nothing when no handler is subscribed.
 */
namespace TELNERIX.MCS.UI.ViewModels
{
    /// <summary>
    /// 所有model的基类
    /// </summary>
    public class BaseModel : System.ComponentModel.INotifyPropertyChanged
    {
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged = null;
        protected virtual void OnPropertyChanged(string propName)
        {
            this.PropertyChanged?.Invoke(this, new System.ComponentModel.PropertyChangedEventArgs(propName));
        }
    }
}
