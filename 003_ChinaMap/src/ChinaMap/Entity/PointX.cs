namespace Telnerix.Smart.Entity.Sys.ChinaMap
{
	/// <summary>
	/// 地图上的点（经度 X，纬度 Y；转换后为画布坐标）
	/// </summary>
	public class PointX
	{
		/// <summary>
		/// X 坐标
		/// </summary>
		public double X { get; set; }

		/// <summary>
		/// Y 坐标
		/// </summary>
		public double Y { get; set; }
	}
}
