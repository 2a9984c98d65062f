using System.Collections.Generic;

namespace Telnerix.Smart.Entity.Sys.ChinaMap
{
	/// <summary>
	/// 省（china.json 中的一个 Feature）
	/// </summary>
	public class Province
	{
		/// <summary>
		/// Feature 类型
		/// </summary>
		public string Type { get; set; }

		/// <summary>
		/// 下级（市）数量
		/// </summary>
		public int ChildNum { get; set; }

		/// <summary>
		/// 省编号，对应 geometryProvince/{Id}.json
		/// </summary>
		public int Id { get; set; }

		/// <summary>
		/// 大小
		/// </summary>
		public int Size { get; set; }

		/// <summary>
		/// 省名
		/// </summary>
		public string Name { get; set; }

		/// <summary>
		/// 名称显示的中心点
		/// </summary>
		public PointX Cp { get; set; }

		/// <summary>
		/// 边界线，每条为一个闭合的点序列
		/// </summary>
		public List<List<PointX>> Borderlines { get; set; } = new List<List<PointX>>();
	}
}
