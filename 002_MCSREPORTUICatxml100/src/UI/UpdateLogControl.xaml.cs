/*
 * Code-behind that fills its data context with update log entries.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using DevExpress.Mvvm.Native;
using TELNERIX.MCS.REPORT.UI.Model.UpdateLogModel;

namespace TELNERIX.MCS.REPORT.UI.UI
{
    /// <summary>
    /// UpdateLogControl.xaml 的交互逻辑
    /// </summary>
    public partial class UpdateLogControl : UserControl
    {

        private readonly UpdateLogModelSetting _updateLogModelSetting;
        public UpdateLogControl()
        {
            InitializeComponent();
            // DataContext must be an UpdateLogModelSetting once InitializeComponent returns. Any
            // other type throws InvalidCastException, and null makes SettingContent fail.
            _updateLogModelSetting = (UpdateLogModelSetting)DataContext;
            SettingContent();
        }

        private void SettingContent()
        {
            var updateLogModelList = new List<UpdateLogModel>
            {
             
            };
            // Assigning the result raises UpdateLogModelList, so bound controls pick up the new
            // list.
            _updateLogModelSetting.UpdateLogModelList = updateLogModelList.ToObservableCollection();
        }
    }
}
