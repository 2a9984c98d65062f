using System.Windows;
using System.Windows.Controls;

namespace TELNERIX.SMART.MES.Control.Pagination
{
	/// <summary>
	/// PaginationControl.xaml 的交互逻辑：分页控件，翻页时通过 OnPageGetList 回调取数据
	/// </summary>
	public partial class PaginationControl : UserControl
	{
		/// <summary>
		/// 取一页数据的回调
		/// </summary>
		/// <param name="pageIndex">页码，从 0 开始</param>
		/// <param name="pageSize">每页数据条数</param>
		/// <param name="totalQty">回调填入数据总量</param>
		public delegate void BackToCallback(int pageIndex, int pageSize, ref int totalQty);

		/// <summary>
		/// 翻页时取数据
		/// </summary>
		public event BackToCallback OnPageGetList;

		/// <summary>
		/// 每页数据条数
		/// </summary>
		public int PageSize { get; set; } = 20;

		/// <summary>
		/// 当前页码，从 0 开始
		/// </summary>
		public int PageIndex { get; private set; }

		/// <summary>
		/// 数据总量
		/// </summary>
		public int TotalQty { get; private set; }

		/// <summary>
		/// 总页数
		/// </summary>
		public int PageCount
		{
			// Rounds up: 45 rows at 20 per page give (45 + 19) / 20 = 3 pages. No rows give 0, and
			// a PageSize of 0 or less also gives 0, so nothing divides by zero.
			get { return PageSize > 0 ? (TotalQty + PageSize - 1) / PageSize : 0; }
		}

		/// <summary>
		/// 构造函数
		/// </summary>
		public PaginationControl()
		{
			InitializeComponent();
			// Runs before any query, so the text shows page 0 of 0 and every button starts
			// disabled.
			RefreshPageInfo();
		}

		/// <summary>
		/// 从第一页开始查询
		/// </summary>
		public void QueryData()
		{
			GetPage(0);
		}

		#region 翻页
		/// <summary>
		/// 取第 pageIndex 页（从 0 开始）并刷新页码显示
		/// </summary>
		/// <param name="pageIndex">页码</param>
		private void GetPage(int pageIndex)
		{
			if (OnPageGetList == null)
			{
				return;
			}
			int totalQty = 0;
			// The callback must set totalQty; if it leaves 0, the control shows 0 pages and
			// disables all buttons.
			OnPageGetList(pageIndex, PageSize, ref totalQty);
			// State changes only after the callback returns, so if it throws, the previous page
			// stays shown.
			PageIndex = pageIndex;
			TotalQty = totalQty;
			RefreshPageInfo();
		}

		/// <summary>
		/// 刷新页码文字和按钮状态
		/// </summary>
		private void RefreshPageInfo()
		{
			int pageCount = PageCount;
			// Page numbers are shown 1-based, but with no data the text shows 0 rather than 1.
			int current = pageCount == 0 ? 0 : PageIndex + 1;
			txtPageInfo.Text = $"第 {current} / {pageCount} 页，共 {TotalQty} 条";
			btnFirst.IsEnabled = PageIndex > 0;
			btnPrevious.IsEnabled = PageIndex > 0;
			btnNext.IsEnabled = PageIndex < pageCount - 1;
			btnLast.IsEnabled = PageIndex < pageCount - 1;
		}

		/// <summary>
		/// 首页
		/// </summary>
		private void btnFirst_Click(object sender, RoutedEventArgs e)
		{
			GetPage(0);
		}

		/// <summary>
		/// 上一页
		/// </summary>
		private void btnPrevious_Click(object sender, RoutedEventArgs e)
		{
			if (PageIndex > 0)
			{
				GetPage(PageIndex - 1);
			}
		}

		/// <summary>
		/// 下一页
		/// </summary>
		private void btnNext_Click(object sender, RoutedEventArgs e)
		{
			if (PageIndex < PageCount - 1)
			{
				GetPage(PageIndex + 1);
			}
		}

		/// <summary>
		/// 末页
		/// </summary>
		private void btnLast_Click(object sender, RoutedEventArgs e)
		{
			if (PageCount > 0)
			{
				GetPage(PageCount - 1);
			}
		}
		#endregion
	}
}
