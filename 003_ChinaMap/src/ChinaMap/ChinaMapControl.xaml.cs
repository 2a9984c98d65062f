/*
 * Draws a clickable, three-level map on MainCanvas from GeoJSON feature collections stored as
 * embedded assembly resources. Button_Click loads the top-level file, a click on a province loads
 * that province's city file, and a click on a city loads its county file. Each step turns features
 * into entity objects, rescales their coordinates in place to fit the canvas, clears the canvas,
 * and draws one Path and one label per feature. Paths are named "name{Id}" and labels
 * "TextBlock{Id}". The hover and click handlers strip "name" from a Path's name to get the Id,
 * then use it to find the matching label or the next data file.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Telnerix.Smart.Entity.Sys.ChinaMap;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Shapes;
using Path = System.Windows.Shapes.Path;

namespace TELNERIX.SMART.MES.Control.ChinaMap
{
	/// <summary>
	/// ChinaMapControl.xaml 的交互逻辑
	/// </summary>
	public partial class ChinaMapControl : UserControl
	{
		public ChinaMapControl()
		{
			InitializeComponent();
		}

		#region path
		/// <summary>
		/// Builds one closed figure per border ring of the city. Each figure starts at the ring's
		/// last point and adds a line to every point in order, and IsClosed joins the end back to
		/// the start. The points must already be in canvas coordinates, because callers rescale the
		/// City's PointX objects before calling this. An empty ring would make Last throw.
		/// </summary>
		private Path GetCityPath(City city)
		{
			Path path = new Path();
			PathGeometry pathGeometry = new PathGeometry();
			PathFigureCollection pfc = new PathFigureCollection();
			foreach (var subLine in city.Borderlines)
			{
				var start = subLine.Last();
				PathFigure pf = new PathFigure()
				{
					IsClosed = true,
					StartPoint = new System.Windows.Point(start.X, start.Y)
				};
				PathSegmentCollection psc = new PathSegmentCollection();
				foreach (var point in subLine)
				{
					LineSegment m = new LineSegment(new System.Windows.Point(point.X, point.Y), true);
					psc.Add(m);
				}
				pf.Segments = psc;
				pfc.Add(pf);
			}
			pathGeometry.Figures = pfc;

			path.Data = pathGeometry;
			path.Stroke = new SolidColorBrush(System.Windows.Media.Colors.DarkBlue);
			path.StrokeThickness = 1;
			path.Fill = new SolidColorBrush(System.Windows.Media.Colors.Gray) { Opacity = 0.2 };
			return path;
		}

		/// <summary>
		/// Reads the city file for one province from the geometryProvince resource folder, where
		/// name is a file name such as "13.json". It returns an empty list when the resource is
		/// missing or has no "features" array. A feature whose geometry is neither Polygon nor
		/// MultiPolygon is still added, but with no borderlines.
		/// </summary>
		private List<City> GetCities(string name)
		{
			var cities = new List<City>();
			var location = $"{nameof(TELNERIX)}.{nameof(SMART)}.{nameof(MES)}.{nameof(Control)}.{nameof(ChinaMap)}.{"mapdata"}.{"geometryProvince"}.{name}";
			var json = GetResource(location);
			if (!string.IsNullOrEmpty(json))
			{
				var js = JsonConvert.DeserializeObject(json);
				var jOb = (JObject)js;
				var features = jOb["features"] as JArray;
				if (features != null)
				{
					foreach (var fis in features)
					{
						var city = new City()
						{
							Type = fis["type"].ToString()
						};
						var pro = fis["properties"];
						city.ChildNum = (int)(pro["childNum"]);
						city.Id = (int)(pro["id"]);
						city.Name = (string)(pro["name"]);
						// The "cp" property is a coordinate array: its first element becomes X and
						// its last becomes Y. The province and city click handlers later map this
						// point with the same transform as the borders and use it to place the
						// label.
						var cpCoor = (JArray)pro["cp"];
						city.Cp = new PointX()
						{
							X = (double)cpCoor.First,
							Y = (double)cpCoor.Last
						};
						var geometry = fis["geometry"];
						var type = geometry["type"].ToString();
						var coor = (JArray)geometry["coordinates"];
						if (type == "Polygon")
						{
							var lines = new List<PointX>();
							// Only the first ring of a Polygon (its outer boundary) is read; any
							// further rings in the coordinates array are not drawn.
							var first = (JArray)coor.First;
							foreach (var poArr in first)
							{
								var point = new PointX()
								{
									X = (double)poArr.First,
									Y = (double)poArr.Last
								};
								lines.Add(point);
							}
							city.Borderlines.Add(lines);
						}
						else if (type == "MultiPolygon")
						{
							foreach (var item in coor)
							{
								// A MultiPolygon is an array of polygons, and each one contributes
								// only its first ring as a separate borderline.
								var co = (JArray)((JArray)item).First;
								var lines = new List<PointX>();
								foreach (var a in co)
								{
									var point = new PointX()
									{
										X = (double)(a).First,
										Y = (double)(a).Last
									};
									lines.Add(point);
								}
								city.Borderlines.Add(lines);
							}
						}
						cities.Add(city);
					}
				}
			}
			return cities;
		}

		/// <summary>
		/// Drills from a city into its counties. It rescales the county outlines to fill the
		/// canvas, replaces everything on the canvas with county paths and labels, and attaches
		/// only hover handlers, so counties are the last level.
		/// </summary>
		private void Path_CityMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
		{
			if (sender is Path path)
			{
				// The city Id is taken from the Path name and given an "00.json" suffix. For
				// example, the path "name1301" loads "130100.json" from the geometryCouties
				// folder.
				var name = path.Name.Replace("name", "") + "00.json";
				var counties = this.GetCounties(name);
				if (counties.Count > 0)
				{
					// The bounds come from every border point of every county, so the whole set of
					// counties is fitted as one picture.
					var points = counties.SelectMany(z => z.Borderlines.SelectMany(t => t)).ToList();
					var maxX = points.Max(z => z.X);
					var minX = points.Min(z => z.X);
					var maxY = points.Max(z => z.Y);
					var minY = points.Min(z => z.Y);
					var showWidth = maxX - minX;
					var showHeight = maxY - minY;
					// One scale factor is used for both axes to keep the shape's proportions, and
					// the leftover space on the other axis is split evenly to centre it. For
					// example, on an 800×600 canvas with bounds 40 wide and 20 high, scaleX = 20
					// and scaleY = 30, so scale = 20, addX = 0 and addY = (600 − 400) / 2 = 100.
					var scaleX = this.MainCanvas.ActualWidth / showWidth;
					var scaleY = this.MainCanvas.ActualHeight / showHeight;
					var scale = Math.Min(scaleX, scaleY);
					var addX = (this.MainCanvas.ActualWidth - showWidth * scale) / 2;
					var addY = (this.MainCanvas.ActualHeight - showHeight * scale) / 2;
					// PointX is changed in place, so this rewrites the coordinates held in each
					// county's Borderlines, which GetCountyPath then reads. The data is reloaded
					// from the resource on every click, so points are never transformed twice.
					foreach (var z in points)
					{
						z.X = (z.X - minX) * scale + addX;
						z.Y = (z.Y - minY) * scale + addY;
					}
					// Clearing the canvas removes the previous level's paths and labels. This
					// keeps the Ids that GetUiElementByName searches for unique among the current
					// children.
					this.MainCanvas.Children.Clear();
					foreach (var county in counties)
					{
						var countyPath = this.GetCountyPath(county);
						countyPath.Name = $"name{county.Id}";
						countyPath.ToolTip = county.Name;
						countyPath.MouseEnter += this.Path_CountyMouseEnter;
						countyPath.MouseLeave += this.Path_CountyMouseLeave;
						this.MainCanvas.Children.Add(countyPath);
						// Counties carry no centre point, so each label is anchored at the middle
						// of that county's already-transformed bounding box. For example, X from
						// 100 to 300 puts the label at 200.
						points = county.Borderlines.SelectMany(t => t).ToList();
						maxX = points.Max(z => z.X);
						minX = points.Min(z => z.X);
						maxY = points.Max(z => z.Y);
						minY = points.Min(z => z.Y);
						var cp = new PointX()
						{
							X = maxX / 2 + minX / 2,
							Y = maxY / 2 + minY / 2
						};
						var textBlock = this.GetNameTextBlock(county.Name, cp);
						textBlock.Name = $"TextBlock{county.Id}";
						this.MainCanvas.Children.Add(textBlock);
					}
				}
			}
		}

		/// <summary>
		/// Restores a city's normal grey fill and its label's default black colour and 12-point
		/// size. It mirrors Path_CityMouseEnter.
		/// </summary>
		private void Path_CityMouseLeave(object sender, MouseEventArgs e)
		{
			if (sender is Path path)
			{
				path.Fill = new SolidColorBrush(System.Windows.Media.Colors.Gray) { Opacity = 0.2 };
				// The label is found by swapping the Path's "name" prefix for "TextBlock", so
				// "name13" looks up "TextBlock13". If no such label exists, only the fill changes.
				var tbName = "TextBlock" + path.Name.Replace("name", "");
				if (this.GetUiElementByName(tbName) is TextBlock tb)
				{
					tb.Foreground = new SolidColorBrush(System.Windows.Media.Colors.Black);
					tb.FontSize = 12;
				}
			}
		}

		/// <summary>
		/// Highlights the hovered city with a translucent red fill and enlarges its label to 14
		/// points in crimson.
		/// </summary>
		private void Path_CityMouseEnter(object sender, MouseEventArgs e)
		{
			if (sender is Path path)
			{
				path.Fill = new SolidColorBrush(System.Windows.Media.Colors.Red) { Opacity = 0.2 };
				var tbName = "TextBlock" + path.Name.Replace("name", "");
				if (this.GetUiElementByName(tbName) is TextBlock tb)
				{
					tb.Foreground = new SolidColorBrush(System.Windows.Media.Colors.Crimson);
					tb.FontSize = 14;
				}
			}
		}
		#endregion

		/// <summary>
		/// Draws the top level: it loads every province, fits them all into the canvas with the
		/// same scale-and-centre mapping used at the lower levels, and wires up hover and click
		/// handlers on each province path.
		/// </summary>
		private void Button_Click(object sender, RoutedEventArgs e)
		{
			//读取所有的省
			#region 转换坐标
			var provinces = this.GetProvinces();
			var points = provinces.SelectMany(z => z.Borderlines.SelectMany(t => t)).ToList();
			var maxX = points.Max(z => z.X);
			var minX = points.Min(z => z.X);
			var maxY = points.Max(z => z.Y);
			var minY = points.Min(z => z.Y);
			var showWidth = maxX - minX;
			var showHeight = maxY - minY;
			var scaleX = this.MainCanvas.ActualWidth / showWidth;
			var scaleY = this.MainCanvas.ActualHeight / showHeight;
			var scale = Math.Min(scaleX, scaleY);
			var addX = (this.MainCanvas.ActualWidth - showWidth * scale) / 2;
			var addY = (this.MainCanvas.ActualHeight - showHeight * scale) / 2;
			var cps = provinces.Select(z => z.Cp).ToList();
			// The centre points are appended only after the bounds are computed. They are moved by
			// the same mapping as the borders, so labels line up with the shapes, but they cannot
			// widen the fitted area.
			points.AddRange(cps);
			foreach (var z in points)
			{
				// Y keeps the direction of the source data, so a larger source Y gives a larger
				// Canvas.Top.
				z.X = (z.X - minX) * scale + addX;
				z.Y = (z.Y - minY) * scale + addY;
			}
			#endregion
			this.MainCanvas.Children.Clear();
			foreach (var province in provinces)
			{
				var provincePath = this.GetProvincePath(province);
				provincePath.Name = $"name{province.Id}";
				provincePath.ToolTip = province.Name;
				provincePath.MouseEnter += this.Path_ProvinceMouseEnter;
				provincePath.MouseLeave += this.Path_ProvinceMouseLeave;
				provincePath.MouseLeftButtonDown += this.Path_ProvinceMouseLeftButtonDown;
				this.MainCanvas.Children.Add(provincePath);
				var textBlock = this.GetNameTextBlock(province.Name, province.Cp);
				textBlock.Name = $"TextBlock{province.Id}";
				this.MainCanvas.Children.Add(textBlock);
			}
		}

		#region method

		/// <summary>
		/// Creates a label whose Canvas.Left and Canvas.Top are bound to the TextBlock's own
		/// ActualWidth and ActualHeight through MultiBindingConvert. Both converters receive the
		/// centre coordinate as BaseNum, so the position is recomputed once the text has been
		/// measured.
		/// </summary>
		private TextBlock GetNameTextBlock(string name, PointX cp)
		{
			var textBlock = new TextBlock()
			{
				Text = name
			};

			var bindX = new MultiBinding()
			{
				Mode = BindingMode.OneWay
			};
			var bindA = new Binding("ActualWidth")
			{
				Source = textBlock
			};
			bindX.Bindings.Add(bindA);
			var mbc = new MultiBindingConvert()
			{
				BaseNum = cp.X
			};
			bindX.Converter = mbc;
			textBlock.SetBinding(Canvas.LeftProperty, bindX);

			var bindY = new MultiBinding()
			{
				Mode = BindingMode.OneWay
			};
			var bindH = new Binding("ActualHeight")
			{
				Source = textBlock
			};
			bindY.Bindings.Add(bindH);
			// The Y converter is the only one with NeedAdd set, so the horizontal and vertical
			// positions are converted differently from their sizes.
			mbc = new MultiBindingConvert()
			{
				BaseNum = cp.Y,
				NeedAdd = true
			};
			bindY.Converter = mbc;
			textBlock.SetBinding(Canvas.TopProperty, bindY);
			// Flips the text vertically around its top-left corner, since RenderTransformOrigin is
			// left at its default.
			textBlock.RenderTransform = new ScaleTransform(1, -1);

			textBlock.Foreground = new SolidColorBrush(System.Windows.Media.Colors.Black);
			textBlock.FontSize = 12;
			return textBlock;
		}

		/// <summary>
		/// Looks up an embedded resource by name and returns its full text, or an empty string when
		/// no resource or stream is found. The name is compared case-insensitively, so the
		/// lower-case folder names used in the location strings still match. The first matching
		/// resource wins.
		/// </summary>
		private string GetResource(string location)
		{
			var assembly = Assembly.GetAssembly(this.GetType());
			var resource = assembly.GetManifestResourceNames().FirstOrDefault(z => z.ToLower() == location.ToLower());
			if (resource != null)
			{
				var stream = assembly.GetManifestResourceStream(resource);
				if (stream != null)
				{
					using (var sr = new StreamReader(stream))
					{
						return sr.ReadToEnd();
					}
				}
			}

			return "";
		}

		/// <summary>
		/// Makes a 10×10 orange dot centred on the given point, by offsetting its Canvas.Left and
		/// Canvas.Top by half its size.
		/// </summary>
		private Shape GetCpShape(PointX cityCp)
		{
			var ellipse = new Ellipse()
			{
				Width = 10,
				Height = 10,
			};
			ellipse.Fill = new SolidColorBrush(System.Windows.Media.Colors.DarkOrange) { Opacity = 0.8 };
			ellipse.StrokeThickness = 0.5;
			ellipse.Stroke = new SolidColorBrush(System.Windows.Media.Colors.Red);
			ellipse.SetValue(Canvas.LeftProperty, cityCp.X - 5);
			ellipse.SetValue(Canvas.TopProperty, cityCp.Y - 5);
			return ellipse;
		}

		/// <summary>
		/// Searches the current canvas children in order and returns the first FrameworkElement
		/// whose Name matches, ignoring case, or null if none does.
		/// </summary>
		private UIElement GetUiElementByName(string name)
		{
			return this.MainCanvas.Children.Cast<UIElement>().Where(z => z is FrameworkElement)
				.Cast<FrameworkElement>().FirstOrDefault(z => z.Name.ToLower() == name.ToLower());
		}

		/// <summary>
		/// Parses a county file from the geometryCouties folder in the same way GetCities parses
		/// city files. It reads only id and name, so counties have no centre point or child count.
		/// It returns an empty list when the resource is missing, which makes the city click
		/// handler do nothing.
		/// </summary>
		private List<County> GetCounties(string name)
		{
			var counties = new List<County>();
			var location = $"{nameof(TELNERIX)}.{nameof(SMART)}.{nameof(MES)}.{nameof(Control)}.{nameof(ChinaMap)}.{"mapdata"}.{"geometryCouties"}.{name}";
			var json = GetResource(location);
			if (!string.IsNullOrEmpty(json))
			{
				var js = JsonConvert.DeserializeObject(json);
				var jOb = (JObject)js;
				var features = jOb["features"] as JArray;
				if (features != null)
				{
					foreach (var fis in features)
					{
						var county = new County()
						{
							Type = fis["type"].ToString()
						};
						var pro = fis["properties"];
						county.Id = (int)(pro["id"]);
						county.Name = (string)(pro["name"]);
						var geometry = fis["geometry"];
						var type = geometry["type"].ToString();
						var coor = (JArray)geometry["coordinates"];
						if (type == "Polygon")
						{
							var lines = new List<PointX>();
							var first = (JArray)coor.First;
							foreach (var poArr in first)
							{
								var point = new PointX()
								{
									X = (double)poArr.First,
									Y = (double)poArr.Last
								};
								lines.Add(point);
							}
							county.Borderlines.Add(lines);
						}
						else if (type == "MultiPolygon")
						{
							foreach (var item in coor)
							{
								var co = (JArray)((JArray)item).First;
								var lines = new List<PointX>();
								foreach (var a in co)
								{
									var point = new PointX()
									{
										X = (double)(a).First,
										Y = (double)(a).Last
									};
									lines.Add(point);
								}
								county.Borderlines.Add(lines);
							}
						}
						counties.Add(county);
					}
				}
			}
			return counties;
		}

		/// <summary>
		/// Builds a county outline in the same way GetCityPath does: one closed figure per ring,
		/// starting from the ring's last point, with the same stroke and the translucent grey fill
		/// that the county hover handlers toggle.
		/// </summary>
		private Path GetCountyPath(County county)
		{
			Path path = new Path();
			PathGeometry pathGeometry = new PathGeometry();
			PathFigureCollection pfc = new PathFigureCollection();
			foreach (var subLine in county.Borderlines)
			{
				var start = subLine.Last();
				PathFigure pf = new PathFigure()
				{
					IsClosed = true,
					StartPoint = new System.Windows.Point(start.X, start.Y)
				};
				PathSegmentCollection psc = new PathSegmentCollection();
				foreach (var point in subLine)
				{
					LineSegment m = new LineSegment(new System.Windows.Point(point.X, point.Y), true);
					psc.Add(m);
				}
				pf.Segments = psc;
				pfc.Add(pf);
			}
			pathGeometry.Figures = pfc;

			path.Data = pathGeometry;
			path.Stroke = new SolidColorBrush(System.Windows.Media.Colors.DarkBlue);
			path.StrokeThickness = 1;
			path.Fill = new SolidColorBrush(System.Windows.Media.Colors.Gray) { Opacity = 0.2 };
			return path;
		}

		/// <summary>
		/// Highlights the hovered county and its label. The label is found through the shared
		/// "name"/"TextBlock" naming pattern.
		/// </summary>
		private void Path_CountyMouseEnter(object sender, MouseEventArgs e)
		{
			if (sender is Path path)
			{
				path.Fill = new SolidColorBrush(System.Windows.Media.Colors.Red) { Opacity = 0.2 };
				var tbName = "TextBlock" + path.Name.Replace("name", "");
				if (this.GetUiElementByName(tbName) is TextBlock tb)
				{
					tb.Foreground = new SolidColorBrush(System.Windows.Media.Colors.Crimson);
					tb.FontSize = 14;
				}
			}
		}

		/// <summary>
		/// Returns a county and its label to the grey, black, 12-point defaults set when they were
		/// drawn.
		/// </summary>
		private void Path_CountyMouseLeave(object sender, MouseEventArgs e)
		{
			if (sender is Path path)
			{
				path.Fill = new SolidColorBrush(System.Windows.Media.Colors.Gray) { Opacity = 0.2 };
				var tbName = "TextBlock" + path.Name.Replace("name", "");
				if (this.GetUiElementByName(tbName) is TextBlock tb)
				{
					tb.Foreground = new SolidColorBrush(System.Windows.Media.Colors.Black);
					tb.FontSize = 12;
				}
			}
		}


		/// <summary>
		/// Drills from a province into its cities. The file name is the province Id plus ".json";
		/// for example, "name13" loads "13.json" from geometryProvince.
		/// </summary>
		private void Path_ProvinceMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
		{
			if (sender is Path path)
			{
				var name = path.Name.Replace("name", "") + ".json";
				var cities = this.GetCities(name);
				// Returning early when no cities are found leaves the current map in place. It
				// also ensures the Max and Min calls below never run on an empty sequence.
				if (cities.Count == 0) return;
				#region 转换坐标
				var points = cities.SelectMany(z => z.Borderlines.SelectMany(t => t)).ToList();
				var maxX = points.Max(z => z.X);
				var minX = points.Min(z => z.X);
				var maxY = points.Max(z => z.Y);
				var minY = points.Min(z => z.Y);
				var showWidth = maxX - minX;
				var showHeight = maxY - minY;
				var scaleX = this.MainCanvas.ActualWidth / showWidth;
				var scaleY = this.MainCanvas.ActualHeight / showHeight;
				var scale = Math.Min(scaleX, scaleY);
				var addX = (this.MainCanvas.ActualWidth - showWidth * scale) / 2;
				var addY = (this.MainCanvas.ActualHeight - showHeight * scale) / 2;
				// As at the top level, the city centre points are transformed with the borders but
				// are not part of the bounds.
				var cps = cities.Select(z => z.Cp).ToList();
				points.AddRange(cps);
				foreach (var z in points)
				{
					z.X = (z.X - minX) * scale + addX;
					z.Y = (z.Y - minY) * scale + addY;
				}
				#endregion
				this.MainCanvas.Children.Clear();
				foreach (var city in cities)
				{
					var cityPath = this.GetCityPath(city);
					cityPath.Name = $"name{city.Id}";
					cityPath.ToolTip = city.Name;
					cityPath.MouseEnter += this.Path_CityMouseEnter;
					cityPath.MouseLeave += this.Path_CityMouseLeave;
					// City paths get a click handler as well as hover handlers, which allows one
					// more level of drill-down into counties.
					cityPath.MouseLeftButtonDown += this.Path_CityMouseLeftButtonDown;
					this.MainCanvas.Children.Add(cityPath);
					var textBlock = this.GetNameTextBlock(city.Name, city.Cp);
					textBlock.Name = $"TextBlock{city.Id}";
					this.MainCanvas.Children.Add(textBlock);
				}
			}
		}

		/// <summary>
		/// Parses china.json from the mapdata root into provinces. It reads the same properties as
		/// GetCities plus "size", and keeps only the first ring of each polygon.
		/// </summary>
		private List<Province> GetProvinces()
		{
			var provinces = new List<Province>();
			var location = $"{nameof(TELNERIX)}.{nameof(SMART)}.{nameof(MES)}.{nameof(Control)}.{nameof(ChinaMap)}.{"mapdata"}.{"china.json"}";
			var json = GetResource(location);
			var js = JsonConvert.DeserializeObject(json);
			var jOb = (JObject)js;
			var features = jOb["features"] as JArray;
			if (features != null)
			{
				foreach (var fis in features)
				{
					var province = new Province()
					{
						Type = fis["type"].ToString()
					};
					var pro = fis["properties"];
					province.ChildNum = (int)(pro["childNum"]);
					province.Id = (int)(pro["id"]);
					province.Size = (int)(pro["size"]);
					province.Name = (string)(pro["name"]);
					var cpCoor = (JArray)pro["cp"];
					province.Cp = new PointX()
					{
						X = (double)cpCoor.First,
						Y = (double)cpCoor.Last
					};
					var geometry = fis["geometry"];
					var type = geometry["type"].ToString();
					var coor = (JArray)geometry["coordinates"];
					if (type == "Polygon")
					{
						var lines = new List<PointX>();
						var first = (JArray)coor.First;
						foreach (var poArr in first)
						{
							var point = new PointX()
							{
								X = (double)poArr.First,
								Y = (double)poArr.Last
							};
							lines.Add(point);
						}
						province.Borderlines.Add(lines);
					}
					else if (type == "MultiPolygon")
					{
						foreach (var item in coor)
						{
							var co = (JArray)((JArray)item).First;
							var lines = new List<PointX>();
							foreach (var a in co)
							{
								var point = new PointX()
								{
									X = (double)(a).First,
									Y = (double)(a).Last
								};
								lines.Add(point);
							}
							province.Borderlines.Add(lines);
						}
					}
					provinces.Add(province);
				}
			}
			return provinces;
		}

		/// <summary>
		/// Builds a province outline in the same way as the city and county builders: one closed
		/// figure per ring, starting from the ring's last point, with a dark blue stroke and a
		/// translucent grey fill.
		/// </summary>
		private Path GetProvincePath(Province province)
		{
			Path path = new Path();
			PathGeometry pathGeometry = new PathGeometry();
			PathFigureCollection pfc = new PathFigureCollection();
			foreach (var subLine in province.Borderlines)
			{
				var start = subLine.Last();
				PathFigure pf = new PathFigure()
				{
					IsClosed = true,
					StartPoint = new System.Windows.Point(start.X, start.Y)
				};
				PathSegmentCollection psc = new PathSegmentCollection();
				foreach (var point in subLine)
				{
					LineSegment m = new LineSegment(new System.Windows.Point(point.X, point.Y), true);
					psc.Add(m);
				}
				pf.Segments = psc;
				pfc.Add(pf);
			}
			pathGeometry.Figures = pfc;

			path.Data = pathGeometry;
			path.Stroke = new SolidColorBrush(System.Windows.Media.Colors.DarkBlue);
			path.StrokeThickness = 1;
			path.Fill = new SolidColorBrush(System.Windows.Media.Colors.Gray) { Opacity = 0.2 };
			return path;
		}

		/// <summary>
		/// Restores a province's normal fill and its label's default style after the pointer
		/// leaves.
		/// </summary>
		private void Path_ProvinceMouseLeave(object sender, MouseEventArgs e)
		{
			if (sender is Path path)
			{
				path.Fill = new SolidColorBrush(System.Windows.Media.Colors.Gray) { Opacity = 0.2 };
				var tbName = "TextBlock" + path.Name.Replace("name", "");
				if (this.GetUiElementByName(tbName) is TextBlock tb)
				{
					tb.Foreground = new SolidColorBrush(System.Windows.Media.Colors.Black);
					tb.FontSize = 12;
				}
			}
		}

		/// <summary>
		/// Highlights the hovered province with a red fill and a larger crimson label.
		/// </summary>
		private void Path_ProvinceMouseEnter(object sender, MouseEventArgs e)
		{
			if (sender is Path path)
			{
				path.Fill = new SolidColorBrush(System.Windows.Media.Colors.Red) { Opacity = 0.2 };
				var tbName = "TextBlock" + path.Name.Replace("name", "");
				if (this.GetUiElementByName(tbName) is TextBlock tb)
				{
					tb.Foreground = new SolidColorBrush(System.Windows.Media.Colors.Crimson);
					tb.FontSize = 14;
				}
			}
		}

		#endregion
	}
}
