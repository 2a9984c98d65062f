using System.Collections.Generic;

namespace Telnerix.Smart.Entity.Sys.ChinaMap
{
	/// <summary>
	/// 县区（geometryCouties/{市编号}00.json 中的一个 Feature）
	/// </summary>
	public class County
	{
		/// <summary>
		/// Feature 类型
		/// </summary>
		public string Type { get; set; }

		/// <summary>
		/// 县区编号
		/// </summary>
		public int Id { get; set; }

		/// <summary>
		/// 县区名
		/// </summary>
		public string Name { get; set; }

		/// <summary>
		/// 边界线，每条为一个闭合的点序列
		/// </summary>
		public List<List<PointX>> Borderlines { get; set; } = new List<List<PointX>>();
	}
}
