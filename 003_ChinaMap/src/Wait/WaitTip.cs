using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Threading;

namespace TELNERIX.SMART.MES.Control.Wait
{
	/// <summary>
	/// 等待提示：在宿主面板上盖一层提示文字，可从后台线程调用 Show/Close。
	/// 须在界面线程上创建（构造时记下界面线程的 Dispatcher，UIElementCollection 本身没有 Dispatcher）。
	/// </summary>
	public class WaitTip
	{
		/// <summary>
		/// 宿主面板的子元素集合
		/// </summary>
		private readonly UIElementCollection _host;

		/// <summary>
		/// 宿主所在界面线程的 Dispatcher
		/// </summary>
		private readonly Dispatcher _dispatcher;

		/// <summary>
		/// 是否显示遮罩（半透明底色盖住整个宿主并挡住鼠标操作）
		/// </summary>
		private readonly bool _showMask;

		/// <summary>
		/// 提示层
		/// </summary>
		private Grid _tipGrid;

		/// <summary>
		/// 提示文字
		/// </summary>
		private TextBlock _tipText;

		/// <summary>
		/// 构造函数（界面线程上调用）
		/// </summary>
		/// <param name="host">宿主面板的 Children</param>
		/// <param name="showMask">true：半透明遮罩盖住宿主并挡住操作；false：只显示提示框</param>
		public WaitTip(UIElementCollection host, bool showMask)
		{
			_host = host;
			_showMask = showMask;
			// The dispatcher of the creating thread is captured here, and Show and Close always
			// marshal to it.
			_dispatcher = Dispatcher.CurrentDispatcher;
		}

		/// <summary>
		/// 显示提示，返回时提示已画到界面上
		/// </summary>
		/// <param name="message">提示文字</param>
		public void Show(string message)
		{
			// Invoke blocks until the work is done. A repeated Show reuses the existing layer and
			// only changes the text.
			_dispatcher.Invoke(() =>
			{
				if (_tipGrid == null)
				{
					_tipGrid = CreateTipGrid();
					_host.Add(_tipGrid);
				}
				_tipText.Text = message;
			});
			//等界面线程处理完布局和绘制（优先级高于 Background）再返回，免得后续的耗时工作抢在提示绘制之前
			_dispatcher.Invoke(() => { }, DispatcherPriority.Background);
		}

		/// <summary>
		/// 关闭提示
		/// </summary>
		public void Close()
		{
			// Close without a prior Show, or a second Close, does nothing. Both fields are cleared
			// so the next Show builds a new layer.
			_dispatcher.Invoke(() =>
			{
				if (_tipGrid != null)
				{
					_host.Remove(_tipGrid);
					_tipGrid = null;
					_tipText = null;
				}
			});
		}

		/// <summary>
		/// 创建提示层：居中的提示框，跨满宿主 Grid 的所有行列
		/// </summary>
		private Grid CreateTipGrid()
		{
			_tipText = new TextBlock()
			{
				Foreground = Brushes.White,
				FontSize = 14,
				TextWrapping = TextWrapping.Wrap
			};
			var border = new Border()
			{
				Background = new SolidColorBrush(Color.FromArgb(0xCC, 0x33, 0x33, 0x33)),
				CornerRadius = new CornerRadius(4),
				Padding = new Thickness(20, 12, 20, 12),
				HorizontalAlignment = HorizontalAlignment.Center,
				VerticalAlignment = VerticalAlignment.Center,
				Child = _tipText
			};
			var grid = new Grid()
			{
				Background = _showMask ? new SolidColorBrush(Color.FromArgb(0x66, 0xFF, 0xFF, 0xFF)) : null,
				IsHitTestVisible = _showMask
			};
			grid.Children.Add(border);
			//Grid 会把超出的跨度截到实际行列数
			Grid.SetRowSpan(grid, 100);
			Grid.SetColumnSpan(grid, 100);
			// The highest ZIndex keeps the layer above every sibling, whatever order they were
			// added in.
			Panel.SetZIndex(grid, int.MaxValue);
			return grid;
		}
	}
}
