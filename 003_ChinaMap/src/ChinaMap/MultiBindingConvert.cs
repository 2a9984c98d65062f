using System;
using System.Globalization;
using System.Windows.Data;

namespace TELNERIX.SMART.MES.Control.ChinaMap
{
	/// <summary>
	/// 名称文字定位：把文字的中心放到中心点 BaseNum 上。
	/// 绑定值为文字的 ActualWidth（Canvas.Left）或 ActualHeight（Canvas.Top）。
	/// 文字做了 ScaleTransform(1, -1) 上下翻转，纵向占 [Top - 高, Top]，所以 Top 取 BaseNum + 高/2（NeedAdd）；
	/// 横向占 [Left, Left + 宽]，Left 取 BaseNum - 宽/2。
	/// </summary>
	public class MultiBindingConvert : IMultiValueConverter
	{
		/// <summary>
		/// 中心点坐标（X 或 Y）
		/// </summary>
		public double BaseNum { get; set; }

		/// <summary>
		/// true：BaseNum 加半个尺寸；false：减半个尺寸
		/// </summary>
		public bool NeedAdd { get; set; }

		/// <summary>
		/// 由文字尺寸算出 Canvas 位置
		/// </summary>
		public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
		{
			// A missing, non-double or NaN size counts as 0, which puts the text's edge on BaseNum
			// instead of its center.
			double size = 0;
			if (values != null && values.Length > 0 && values[0] is double d && !double.IsNaN(d))
			{
				size = d;
			}
			// Example: BaseNum 100 and width 40 give Left 80; with NeedAdd, BaseNum 50 and height
			// 20 give Top 60.
			return NeedAdd ? BaseNum + size / 2 : BaseNum - size / 2;
		}

		/// <summary>
		/// 单向绑定，不支持反向转换
		/// </summary>
		public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
		{
			throw new NotSupportedException();
		}
	}
}
