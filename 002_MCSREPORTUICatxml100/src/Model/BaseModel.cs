/*
 * Base for the view models: derived setters call OnPropertyChanged with the property name, so
 * bound WPF controls refresh.
 */
using System.ComponentModel;

namespace TELNERIX.MCS.REPORT.UI.Model
{
    public class BaseModel:INotifyPropertyChanged
    {

        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual void OnPropertyChanged(string propName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propName));
        }
    }
}
