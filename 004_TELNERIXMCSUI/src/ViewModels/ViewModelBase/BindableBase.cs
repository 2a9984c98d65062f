/*
 * Implements INotifyPropertyChanged: UpdateProperty assigns and raises only on change, while
 * OnPropertyChanged raises by name or from a property lambda.
 */
using System;
using System.ComponentModel;
using System.Linq.Expressions;
using System.Runtime.CompilerServices;

namespace TELNERIX.MCS.UI.ViewModels.ViewModelBase
{
    #region 属性变更通知
    public abstract class BindableBase : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        protected bool UpdateProperty<T>(ref T propertyValue, T newValue, [CallerMemberName] string propertyName = "")
        {
            // Static Equals handles nulls, so setting an equal value, null to null included,
            // returns false and raises nothing.
            if (Equals(propertyValue, newValue))
                return false;
            propertyValue = newValue;
            OnPropertyChanged(propertyName);
            return true;
        }

        protected void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        protected void OnPropertyChanged<T>(Expression<Func<T>> propertyExpression)
        {
            // Only a plain member access such as () => Name works; any other lambda body fails the
            // cast.
            this.OnPropertyChanged(((MemberExpression)propertyExpression.Body).Member.Name);
          }
    }
    #endregion
}
