/*
 * Abstract WPF UserControl base; every subclass must implement InitailData(object[]).
 */
using TELNERIX.MCS.UI.ViewModels.ViewModelBase;

namespace TELNERIX.MCS.UI.UIArea
{
    public abstract class IBaseControl : System.Windows.Controls.UserControl
    {
        public abstract void InitailData(object[] objs);
    }
}
