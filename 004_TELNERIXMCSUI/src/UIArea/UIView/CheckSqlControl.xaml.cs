/*
 * Window that shows the SQL string given to its constructor in txtCheckSQL, set just after
 * InitializeComponent.
 */
using System.Windows;
using System.Windows.Controls;

namespace TELNERIX.MCS.UI.UIArea.UIView
{
    /// <summary>
    /// CheckSqlControl.xaml 的交互逻辑
    /// </summary>
    public partial class CheckSqlControl : Window
    {
        public CheckSqlControl(string txtCheckSql)
        {
            InitializeComponent();
            this.txtCheckSQL.Text = txtCheckSql;
        }
    }
}
