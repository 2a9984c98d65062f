/*
 * Base view model that listens to its own PropertyChanged and runs three overridable setup hooks
 * during construction.
 */
using System.ComponentModel;


namespace TELNERIX.MCS.UI.ViewModels.ViewModelBase
{
    public abstract class ViewModelBase : BindableBase
    {
        public ViewModelBase()
        {
            this.PropertyChanged += OnPropertyChangedHandle;
            // Virtual calls from the base constructor run overrides before the derived constructor
            // body, so they must not rely on it.
            this.InitPrivilege();
            this.InitCommands();
            this.RegisterEvents();
        }

        ~ViewModelBase()
        {
            this.Dispose();
        }

        protected virtual void InitPrivilege()
        {
        }

        protected virtual void InitCommands()
        {
        }

        protected virtual void RegisterEvents()
        {
        }

        protected virtual void OnPropertyChangedHandle(object sender, PropertyChangedEventArgs e)
        {
        }

        public virtual void Dispose()
        {
            this.PropertyChanged -= this.OnPropertyChangedHandle;
        }
    }
}
