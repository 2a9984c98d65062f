/*
 * Declares a WPF user control that its UserControl attribute registers with a display caption, a
 * menu path and as an option entry. It holds handlers for toolbar item clicks, grid sorting and a
 * select-all checkbox.
 */
using DevExpress.Xpf.Grid;
using TELNERIX.MCS.Common;
using TELNERIX.MCS.Entity;
using TELNERIX.MCS.UI.UIEntity;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Media3D;
using System.Windows.Threading;

namespace TELNERIX.MCS.UI.UIArea.UIView
{
	/// <summary>
	/// AiMesDownLoadControl.xaml 的交互逻辑
	/// </summary>
	[UserControl("AiMes订单下载", "数据中心.数据.AiMes下载", isOptionEntry: true)]
	public partial class AiMesDownLoadControl : IBaseControl
	{
		public AiMesDownLoadControl()
		{
			// InitializeComponent builds the XAML-defined elements, so it must run before any
			// named element is used.
			this.InitializeComponent();
		}

		public override void InitailData(params object[] objs)
		{

		}

		private void searchBtn_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e)
		{

		}

		private void downLoadBtn_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e)
		{

		}

		private void downImportBtn_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e)
		{

		}


		private void ListControl_EndSorting(object sender, RoutedEventArgs e)
		{

		}

		/// <summary>
		/// WPF raises Checked and Unchecked as separate events, so select-all needs both handlers
		/// to cover each state change.
		/// </summary>
		private void chkSelectAll_Checked(object sender, RoutedEventArgs e)
		{

		}

		private void chkSelectAll_Unchecked(object sender, RoutedEventArgs e)
		{

		}
	}
}
