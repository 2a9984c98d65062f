/*
 * Stateless 2D geometry helpers on WPF Point and Vector, plus one overload on System.Drawing
 * PointF. Lines are Line values holding a, b and c of a·x + b·y + c = 0, and circles are Circle
 * values with center (a, b) and radius r. Arcs are described by a bulge value whose arctangent
 * times four is the included angle: CountBugle turns degrees into that value, and GetArc turns it
 * back into a center and radius. Normalize, Distance, Dot and CrossProduct feed the larger
 * methods, and RESOLUTION is GetArc's tolerance.
 */
using System;
using System.Collections.Generic;
using System.Drawing;//使用System.Drawing.PointF前要先加载该空间
using System.Windows;
using Point = System.Windows.Point;

namespace TELNERIX.MCS.Common.Utils
{
    public class MathUtil
    {
        public const double RESOLUTION = 0.000001;//精度

        /// <summary>
        /// 根据鼠标坐标差值获取两坐标距离
        /// </summary>
        /// <param name="startPoint">开始点坐标</param>
        /// <param name="endPoint">结束点坐标</param>
        /// <returns></returns>
        public static double GetDistance(Point startPoint , Point endPoint)
        {
            // Euclidean distance; (0,0) and (3,4) give 5.
            double distanceXY = 0;

            double x = Math.Abs(endPoint.X - startPoint.X);
            double y = Math.Abs(endPoint.Y - startPoint.Y);

            distanceXY = Math.Sqrt(x * x + y * y);

            return distanceXY;
        }

        /// <summary>
        /// 判断点 是否在线范围内,线的范围
        /// </summary>
        /// <param name="pf">点</param>
        /// <param name="p1">线开始点</param>
        /// <param name="p2">线结束点</param>
        /// <param name="range">允许误差</param>
        /// <returns></returns>
        public static bool GetPointIsInLine(PointF pf, PointF p1, PointF p2, double range)
        {
            //pf到线1的向量
            double a = (p2.X - p1.X) * (pf.X - p1.X) + (p2.Y - p1.Y) * (pf.Y - p1.Y);
            //如果小于0 说明不在线的范围内
            if (a <= 0)
                return false;
            //线的长度
            double d = (p2.X - p1.X) * (p2.X - p1.X) + (p2.Y - p1.Y) * (p2.Y - p1.Y);
            //相当于被点投影到线上，但是不限制到线，大于d说明是在线外
            if (a >= d)
                return false;
            //计算pf到p1所在直线的垂线上的点d
            double k = a / d;
            // k is the projection parameter of pf on p1→p2, strictly between 0 and 1 after the two
            // checks. The endpoints themselves and a zero-length line (where a is 0) therefore
            // return false. Example: p1 (0,0), p2 (10,0) and pf (5,0.5) give a 50, d 100, k 0.5,
            // foot (5,0) and distance 0.5, which is true for range 1.
            double px = p1.X + (p2.X - p1.X) * k;
            double py = p1.Y + (p2.Y - p1.Y) * k;
            //计算pf到pd的直线距离，然后与轮廓面允许的误差相比，如果小于误差，则认为点在线上
            var distance = Math.Sqrt((pf.X - px) * (pf.X - px) + (py - pf.Y) * (py - pf.Y));

            return distance <= range;
        }
        /// <summary>
        /// Same test as the PointF overload, in double precision and with a small default
        /// tolerance.
        /// </summary>
        public static bool GetPointIsInLine(Point pf, Point p1, Point p2, double range= 0.00001)
        {
            //pf到线1的向量
            var a = (p2.X - p1.X) * (pf.X - p1.X) + (p2.Y - p1.Y) * (pf.Y - p1.Y);
            //如果小于0 说明不在线的范围内
            if (a <= 0)
                return false;
            //线的长度
            var d = (p2.X - p1.X) * (p2.X - p1.X) + (p2.Y - p1.Y) * (p2.Y - p1.Y);
            //相当于被点投影到线上，但是不限制到线，大于d说明是在线外
            if (a >= d)
                return false;
            //计算pf到p1所在直线的垂线上的点d
            var k = a / d;
            var px = p1.X + (p2.X - p1.X) * k;
            var py = p1.Y + (p2.Y - p1.Y) * k;
            //计算pf到pd的直线距离，然后与轮廓面允许的误差相比，如果小于误差，则认为点在线上
            var distance = Math.Sqrt((pf.X - px) * (pf.X - px) + (py - pf.Y) * (py - pf.Y));

            return distance <= range;
        }
        /// <summary>
        /// //平面解析几何，点到线段距离 ：pt1为线段上的端点坐标，pt2为线段上的另外一点坐标，pt3为直线外一点，返回点到线段的距离
        /// </summary>
        /// <param name="pt1"></param>
        /// <param name="pt2"></param>
        /// <param name="pt3"></param>
        /// <returns></returns>
        public static double GetMinDistance(Point pt1, Point pt2, Point pt3)
        {
            // t is the projection parameter of pt3 on pt1→pt2. Outside 0..1 the distance to the
            // nearer endpoint is returned; otherwise the perpendicular distance to the line.
            // Example: pt1 (0,0), pt2 (4,0) and pt3 (2,3) give t 0.5, slope 0, intercept 0 and
            // distance 3. A near-vertical segment is handled on its own because the slope form
            // divides by the X difference.
            double dis;
            //投影落在线段外时，返回点到较近端点的距离
            var t = ((pt3.X - pt1.X) * (pt2.X - pt1.X) + (pt3.Y - pt1.Y) * (pt2.Y - pt1.Y)) / ((pt2.X - pt1.X) * (pt2.X - pt1.X) + (pt2.Y - pt1.Y) * (pt2.Y - pt1.Y));
            if (t < 0)
                return (pt3 - pt1).Length;
            if (t > 1)
                return (pt3 - pt2).Length;
            //首先检查直线是否垂直。如果是，就直接返回点到直线的水平距离
            if (Math.Abs(pt1.X - pt2.X) < 1e-10)
            {
                dis = Math.Abs(pt3.X - pt1.X);
                return dis;
            }
            //建立点斜式方程    
            double a = (pt2.Y - pt1.Y) / (pt2.X - pt1.X);
            double b = (pt2.X * pt1.Y - pt1.X * pt2.Y) / (pt2.X - pt1.X);
            //点到直线距离
            dis = Math.Abs(a * pt3.X - pt3.Y + b) / Math.Sqrt(a * a + 1);
            return dis;

        }
        /// <summary>
        /// 点到直线投影。代入直线方程Ax+By+C=0
        /// </summary>
        /// <param name="pLine">直线上点</param>
        /// <param name="k">直线斜率，</param>
        /// <param name="pOut">线外一点</param>
        /// <param name="pProject">垂线于直线的交点</param>
        public static void GetProjectivePoint(Point pLine, double k, Point pOut, ref Point pProject)
        {
            // Foot of the perpendicular from pOut to the line through pLine with slope k; a slope
            // cannot describe a vertical line. Near-zero k takes the horizontal case; otherwise
            // the line and its normal of slope -1/k are solved together. The results pass through
            // float, so they keep only single precision. pProject is written through ref because
            // Point is a struct.
            if (Math.Abs(k) < 1e-10)
            {
                pProject.X = pOut.X;
                pProject.Y = pLine.Y;
            }
            else
            {
                //垂线的斜率为 -1/k
                pProject.X = (float)((k * pLine.X + pOut.X / k + pOut.Y - pLine.Y) / (1 / k + k));
                pProject.Y = (float)(-1 / k * (pProject.X - pOut.X) + pOut.Y);
            }
        }
        /// <summary>
        /// 射线法  判断是否在图形内
        /// 利用水平的射线方向与所有的多边形的边进行求交。若交点的数量是奇数，则该点在多边形内部；若交点的数量是偶数，则该点在多边形的外部。
        /// </summary>
        /// <param name="checkPoint">检查点</param>
        /// <param name="polygonPoints">多边形的顶点</param>
        /// <returns></returns>
        public static bool IsInPolygon(Point checkPoint, List<Point> polygonPoints)
        {
            // Ray casting toward +X. Each edge (j, i) flips inside when it crosses the point's
            // horizontal line to the right of the point, starting with the closing edge from the
            // last vertex to the first. An empty list gives false.
            bool inside = false;
            int count = polygonPoints.Count;
            for (int i = 0, j = count - 1; i < count; j = i, i++)
            {
                //多边形的点的坐标
                Point ptI = polygonPoints[i];
                // The two branches cover an edge going up and an edge going down, and the
                // half-open Y test counts a shared vertex once. Both inequalities mean the
                // crossing X is greater than checkPoint.X; the second is reversed because ptJ.Y -
                // ptI.Y is negative there. Example: the square (0,0),(4,0),(4,4),(0,4) and point
                // (2,2) flip only on the edge at x 4, giving true.
                Point ptJ = polygonPoints[j];

                //点的射线走向在两点的之间
                if (checkPoint.Y < ptJ.Y)
                {
                    //点在两线段的中间
                    if (ptI.Y <= checkPoint.Y)
                    {
                        //根据y的线性比值，推出两个相邻点的x值 小于这个点 点在内部

                        if ((checkPoint.Y - ptI.Y) * (ptJ.X - ptI.X) > (checkPoint.X - ptI.X) * (ptJ.Y - ptI.Y))
                        {
                            inside = !inside;
                        }
                    }
                }
                else if (checkPoint.Y < ptI.Y)
                {
                    if ((checkPoint.Y - ptI.Y) * (ptJ.X - ptI.X) < (checkPoint.X - ptI.X) * (ptJ.Y - ptI.Y))
                    {
                        inside = !inside;
                    }
                }
            }
            return inside;
        }
        /// <summary>
        /// 求斜线上两点坐标，a b m为斜线上x轴上最小的点，r 两点距离为r
        /// </summary>
        /// <param name="a">点a</param>
        /// <param name="b">点b</param>
        /// <param name="m">点m</param>
        /// <param name="r">距离</param>
        /// <returns></returns>
        public static List<Point> GetSE(Point a, Point b, Point m, double r)
        {
            // Holds GetPoint(a, m, r) and then GetPoint(b, m, r), in that order.
            Point s = GetPoint(a, m, r);
            Point e = GetPoint(b, m, r);
            List<Point> list = new List<Point>();
            list.Add(s);
            list.Add(e);
            return list;
        }

        /// <summary>
        /// 顶点坐标到其它坐标单位化的向量，求半径为r的点
        /// </summary>
        /// <param name="a">点a</param>
        /// <param name="m">点m</param>
        /// <param name="r">半径长度</param>
        /// <returns></returns>
        public static Point GetPoint(Point a, Point m, double r)
        {
            // The direction from m to a is scaled to length r, and m is not added back, so the
            // result is an offset. a (3,4), m (0,0) and r 10 give (6,8). a equal to m gives NaN
            // through Normalize.
            Vector v = Point.Subtract(a, m);
            v = Normalize(v, r);
            Point p = new Point(v.X, v.Y);
            return p;
        }

        /// <summary>
        /// 根据起点坐标和终点坐标、弧度获取圆弧中心点坐标和半径
        /// </summary>
        /// <param name="StartX">起点X</param>
        /// <param name="StartY">起点Y</param>
        /// <param name="EndX">终点X</param>
        /// <param name="EndY">终点Y</param>
        /// <param name="Bugle">圆弧的弧度</param>
        public static ArcParam GetArc(double StartX, double StartY, double EndX, double EndY, double Bugle)
        {
            // The included angle is 4·atan(|Bugle|), and the radius is half the chord over the
            // sine of half that angle. The center lies on the chord's perpendicular bisector, √(R²
            // − chord²/4) from the midpoint. The side is chosen by the sign of Bugle and by
            // whether the angle is below π.
            ArcParam Param = new ArcParam();
            Param.StartX = StartX;
            Param.StartY = StartY;
            Param.EndX = EndX;
            Param.EndY = EndY;

            //计算目标夹角
            double angle = 4 * Math.Atan(Math.Abs(Bugle));

            // Zero bulge is a straight segment and is rejected. A zero-length chord gives a zero
            // radius, which is rejected below.
            if (-MathUtil.RESOLUTION < angle && angle < MathUtil.RESOLUTION) throw new Exception("弧度不能等于0");

            //计算目标半径
            double Edge = Math.Sqrt(Math.Pow((StartX - EndX), 2) + Math.Pow((StartY - EndY), 2));
            double Radiu = 0.5 * Edge / Math.Sin(0.5 * angle);

            if (-MathUtil.RESOLUTION < Radiu && Radiu < MathUtil.RESOLUTION) throw new Exception("半径必须大于0");

            //定义目标的圆心坐标
            double TheCenterX;
            double TheCenterY;

            //计算弧线的中点坐标
            double CenterX = 0.5 * (StartX + EndX);
            double CenterY = 0.5 * (StartY + EndY);

            //当弧度位1的时候，该圆弧会是以两点距离为直径的圆
            if (-MathUtil.RESOLUTION < Bugle - 1 && Bugle - 1 < MathUtil.RESOLUTION)
            {
                // Bulge 1 is a half circle: start (0,0) and end (2,0) give angle π, radius 1 and
                // center (1,0) at the chord midpoint. Only +1 takes this shortcut.
                Param.CenterX = CenterX;
                Param.CenterY = CenterY;
                Param.Radiu = Radiu;
                return Param;
            }

            //反余弦函数得出来的范围在0到π之间的，超过的角度的话，需要手动调整
            double Angle1 = Math.Acos((EndX - StartX) / Math.Sqrt(Math.Pow((EndX - StartX), 2) + Math.Pow((EndY - StartY), 2)));
            // Angle1 is the chord direction from start to end, in 0..2π. Acos covers only 0..π, so
            // a chord with a negative Y step is mirrored to 2π minus the angle.
            double Angle2 = EndY - StartY;
            if (Angle2 < 0)
                Angle1 = 2 * Math.PI - Angle1;

            //动态的角度位计算圆心坐标的线段反方向与X轴的正方向的夹角
            //弧度的长度*半径就是弧度的长度
            double MyAngle = 0;

            //弧度为正，就是往顺时针方向凸出的弧形
            if (Bugle > 0 && angle < Math.PI || (Bugle < 0 && angle > Math.PI))
                MyAngle = Angle1 + Math.PI / 2;

            //弧度小于0，就是往逆时针方向凸出的弧形
            if (Bugle < 0 && angle < Math.PI || (Bugle > 0 && angle > Math.PI))
                MyAngle = Angle1 - Math.PI / 2;

            // MyAngle is the direction from the chord midpoint to the center: the chord direction
            // turned by ±90° and brought back into 0..2π.
            if (MyAngle < 0)
                MyAngle = MyAngle + 2 * Math.PI;

            if (MyAngle > 2 * Math.PI)
                MyAngle = MyAngle - 2 * Math.PI;

            //直角边
            double Result = Math.Sqrt(Radiu * Radiu - Edge * Edge / 4);

            //圆心不是两个坐标的中心点，就不涉及到除以0的分母问题，下面四个判断的计算结果是一样的
            if (-MathUtil.RESOLUTION < MyAngle - 0 && MyAngle - 0 < MathUtil.RESOLUTION)
            {
                // Axis-aligned directions move the midpoint straight along X or Y by Result,
                // without the slope arithmetic of the general case.
                TheCenterX = CenterX + Result;
                TheCenterY = CenterY;
            }
            else if (-MathUtil.RESOLUTION < MyAngle - Math.PI / 2 && MyAngle - Math.PI / 2 < MathUtil.RESOLUTION)
            {
                TheCenterX = CenterX;
                TheCenterY = CenterY + Result;
            }
            else if (-MathUtil.RESOLUTION < MyAngle - Math.PI && MyAngle - Math.PI < MathUtil.RESOLUTION)
            {
                TheCenterX = CenterX - Result;
                TheCenterY = CenterY;

            }
            else if (-MathUtil.RESOLUTION < MyAngle - 3 * Math.PI / 2 && MyAngle - 3 * Math.PI / 2 < MathUtil.RESOLUTION)
            {
                TheCenterX = CenterX;
                TheCenterY = CenterY - Result;
            }
            else
            {
                //需要将斜线按照x轴旋转90度，变成垂直线，之后计算在y轴上移动直角边长度就能找到园点，再按照反方向将线条转回来就可以得到园心
                //X轴的正方向和圆心的夹角
                double Angle3 = (Param.EndY - Param.StartY) / (Param.EndX - Param.StartX);

                //两条线段的夹角
                double Angle4 = -1 / Angle3;

                //Math.PI是180度，Math.PI/2是90度,这里实现线段角度的旋转
                double m = Math.Atan(Angle4);

                // Width and Height are the unsigned X and Y parts of a step of length Result
                // perpendicular to the chord; the quadrant of MyAngle then sets their signs.
                // Example: start (0,0), end (2,2) and Bugle tan(π/8) give angle π/2, radius 2,
                // Angle1 π/4 and MyAngle 3π/4. Result is √2, so Width and Height are 1; the second
                // quadrant negates Width, and the center is (0,2), 2 away from both ends.
                double Width = Math.Abs(Math.Cos(m) * Result);

                double Height = Math.Abs(Math.Sin(m) * Result);

                if (MyAngle > Math.PI / 2 && MyAngle < Math.PI)
                {
                    Width = -Width;    // 线段方向与 x 轴夹角大于90度,小于180度,所以相应的x和y坐标都应该往相反方向移动
                }
                else if (MyAngle > Math.PI && MyAngle < 3 * Math.PI / 2)
                {
                    Width = -Width;    // 线段方向与 x 轴夹角大于180度,小于270度,所以相应的x和y坐标都应该往相反方向移动
                    Height = -Height;
                }
                else if (MyAngle > 3 * Math.PI / 2 && MyAngle < 2 * Math.PI)
                {
                    Height = -Height;   // 线段方向与 x 轴夹角大于270度,小于360度,所以相应的y坐标都应该往相反方向移动
                }

                TheCenterX = CenterX + Width;
                TheCenterY = CenterY + Height;

            }

            Param.CenterX = TheCenterX;
            Param.CenterY = TheCenterY;
            Param.Radiu = Radiu;

            return Param;
        }

        /// <summary>
        /// 两直线交点
        /// </summary>
        /// <param name="lineA"></param>
        /// <param name="lineB"></param>
        /// <returns></returns>
        public static Point LineLineIntersection(Line lineA, Line lineB)
        {
            //若线a是垂线
            double x, y;
            // When b is zero, line A is x = −c/a and y comes from line B, which then must not be
            // vertical. Otherwise A's y is substituted into B, leaving m·x + n = 0. Example: x − y
            // = 0 and x + y − 2 = 0 give m 2, n −2 and the point (1,1). Parallel lines make m
            // zero, and the double division yields infinity or NaN.
            if (lineA.b == 0)
            {
                x = -lineA.c / lineA.a;
                y = (-lineB.a * x - lineB.c) / lineB.b;
            }
            else
            {
                double m = lineB.a - lineB.b * lineA.a / lineA.b;
                double n = -(lineB.b * lineA.c) / lineA.b + lineB.c;
                x = -n / m;
                y = (-lineA.a * x - lineA.c) / lineA.b;
            }
            return new Point(x, y);
        }

        /// <summary>
        /// 两个相交的圆的交点
        /// </summary>
        /// <param name="circleA"></param>
        /// <param name="circleB"></param>
        /// <returns></returns>
        public static List<Point> CircleCircleIntersection(Circle circleA, Circle circleB)
        {
            // 二个点集
            // 两个圆圆心的横坐标距离
            double dx = circleB.a - circleA.a;
            // 两个圆圆心的纵坐标距离
            double dy = circleB.b - circleA.b;
            // 两个圆的圆心距离
            double dis = Math.Pow(dx, 2) + Math.Pow(dy, 2);
            // dis is the squared center distance and d the distance itself. Concentric, separate
            // or nested circles return null; touching circles give the same point twice.
            double d = Math.Sqrt(dis);
            // (x-a1)*(x-a1) + (y-b1)*(y-b1) = R1*R1
            // (x-a2)*(x-a2) + (y-b2)*(y-b2) = R2*R2
            // 通过割圆术，二圆相交的方程，两圆的交点
            // delta = (R1*R1 - R2*R2 + d*d)/(2*d)
            //如果d=0
            if (d == 0)
            {
                return null;
            }
            //如果d>R1+R2
            if (d > circleA.r + circleB.r)
            {
                return null;
            }
            // if d < Math.Abs(R1-R2),俩圆交集重合
            if (d < Math.Abs(circleA.r - circleB.r))
            {
                return null;
            }

            // delta is the distance from A's center to the common chord along the center line,
            // (p_x, p_y) is the chord midpoint, and chui is half the chord. The results step from
            // the midpoint both ways along the perpendicular. Example: A (0,0) r 5 and B (6,0) r 5
            // give delta 3, midpoint (3,0), chui 4 and the points (3,4) and (3,−4).
            double delta = (Math.Pow(circleA.r, 2) - Math.Pow(circleB.r, 2) + dis) / (2 * d);
            // kouji = delta/d
            double kouji = delta / d;
            // xp = x1 + (x2-x1)*delta/d
            double p_x = circleA.a + (dx) * kouji;
            // yp = y1 + (y2-y1)*delta/d
            double p_y = circleA.b + (dy) * kouji;
            // deltah = sqrt(R1*R1 - delta*delta)
            double chui = Math.Sqrt(Math.Pow(circleA.r, 2) - Math.Pow(delta, 2));
            // kouji2 = deltah/d
            double kouji2 = chui / d;
            // x = xp-(y2-y1)*(deltah/d)
            double x1 = p_x - (dy * kouji2);
            // y = yp+(x2-x1)*(deltah/d)
            double y1 = p_y + (dx * kouji2);
            // x = xp+(y2-y1)*(deltah/d)
            double x2 = p_x + (dy * kouji2);
            // y = yp-(x2-x1)*(deltah/d)
            double y2 = p_y - (dx * kouji2);

            List<Point> pList = new List<Point>();
            pList.Add(new Point(x1, y1));
            pList.Add(new Point(x2, y2));
            return pList;
        }

        /// <summary>
        /// 直线和圆形求交汇点
        /// 考虑斜率等于正负无穷大的情况，可能不是很优雅，但是已经很大程度上解决了精度和稳定的问题
        /// </summary>
        /// <param name="line"></param>
        /// <param name="circle"></param>
        /// <returns></returns>
        public static List<Point> LineCircleIntersection(Line line, Circle circle)
        {
            // Values within 0.001 of zero are treated as zero below, so a nearly tangent line
            // returns one point twice instead of null.
            var error = 0.001;
            // 精度
            double x1;
            double x2;
            // 两交点的横坐标
            double y1;
            double y2;
            // 两交点的纵坐标
            // 直线为水平状态
            if (line.a == 0)
            {
                // 假定y1 = y2，若不相等，就可以求出这个特殊的y
                y1 = -line.c / line.b;
                // With a zero the line is y = −c/b, and x follows directly from the circle
                // equation; a negative r² − (y − b)² means no intersection.
                y2 = y1;
                // 求出在这种情况下的(x1-x)
                var mome1 = Math.Pow(circle.r, 2) - Math.Pow(y1 - circle.b, 2);
                // 精度上原比的情况
                if (Math.Abs(mome1) < error)
                    mome1 = 0;
                // 交点不存在
                if (mome1 < 0)
                    return null;
                // 获取算术值
                var mome2 = Math.Sqrt(mome1);
                // 获取左侧的相交点的坐标
                x1 = circle.a - mome2;
                // 获取右侧的相交点的坐标
                x2 = circle.a + mome2;
            }
            else
            {
                // Otherwise x = (−b·y − c)/a is put into the circle equation. Dividing by b²/a² +
                // 1 gives y² + p·y + q = 0, with mome3 becoming p and mome4 becoming q.
                var mome1 = Math.Pow(line.a, 2);
                // a//(c**2) + b**2//(a**2) + 1
                var mome2 = Math.Pow(line.b, 2) / mome1 + 1;
                // 2*b*c//(a**2) + 2*x*b//a - 2*y
                var mome3 = 2 * line.b * line.c / mome1 + 2 * circle.a * line.b / line.a - 2 * circle.b;
                // c**2//(a**2) + 2*x*c//a + x**2 + y**2 - r**2
                var mome4 = Math.Pow(line.c, 2) / mome1 + 2 * circle.a * line.c / line.a + Math.Pow(circle.a, 2) + Math.Pow(circle.b, 2) - Math.Pow(circle.r, 2);

                mome3 /= mome2;
                mome4 /= mome2;

                // 根据根的公式，求出y的值(半数)
                var mome5 = mome3 / 2;

                var mome6 = Math.Pow(mome5, 2);
                mome4 -= mome6;
                // 调整精度
                if (Math.Abs(mome4) < error)
                    mome4 = 0;
                // 不存在
                if (mome4 > 0)
                    return null;
                // mome4 now holds q − p²/4, the negated quarter discriminant. Example: x − 3 = 0
                // (a 1, b 0, c −3) against center (0,0) r 5 gives p 0 and q −16, so y is ±4 and
                // the points are (3,4) and (3,−4).
                var mome8 = Math.Sqrt(-mome4);
                y1 = mome8 - mome5;
                y2 = -mome8 - mome5;


                x1 = (-line.b * y1 - line.c) / line.a;
                x2 = (-line.b * y2 - line.c) / line.a;
            }
            // 返回交点
            List<Point> pList = new List<Point>();
            pList.Add(new Point(x1, y1));
            pList.Add(new Point(x2, y2));
            return pList;
        }
        /// <summary>
        /// 计算弧线与弧度
        /// 已知条件是圆弧的两个端点和圆弧上弧上的任意一个点。
        /// 已知端点A和端点B，圆弧上任意一个点M，我们可以计算弧度。
        /// pa,pb为端点a，端点b，m为圆弧上弧上任意一个点,返回圆心角的弧度值
        /// </summary>
        /// <param name="pa"></param>
        /// <param name="pb"></param>
        /// <param name="m"></param>
        /// <returns></returns>
        public static double CircleArclToArcAngle(Point pa, Point pb, Point m)
        {
            double bowLength = Distance(pa, pb);//弧长
            double lengthPaOrPm = Distance(pa, m);//弦长
            // The ratio must be at most 1 for Asin, otherwise the result is NaN; the method
            // returns the tangent of half the angle. Example: pa (0,0), pb (2,0) and m (1,1) give
            // 1/√2, θ π/4 and tan(π/8) ≈ 0.414.
            double midLineLength = bowLength * 0.5 / lengthPaOrPm;
            double theta = Math.Asin(midLineLength);
            double arcAngle = Math.Tan(theta * 0.5);//圆心角的一半
            return arcAngle;
        }
        /// <summary>
        /// 根据端点坐标和弧度求圆心坐标
        /// </summary>
        /// <param name="pa">端点a</param>
        /// <param name="pb">端点b</param>
        /// <param name="arcAngle">圆心角的一半的弧度</param>
        /// <returns></returns>
        public static Point CircleArclToCentre(Point pa, Point pb, double arcAngle)
        {
            // arcAngle is read as a bulge with θ = 2·atan(arcAngle). The center lies on the
            // chord's perpendicular at signed distance −(chord/2)/tan θ from the midpoint, with
            // the sign carried through Normalize. Example: pa (0,0), pb (2,0) and 0.414 give θ π/4
            // and disX −1; (0,−2) scales to (0,1), so the center is (1,1), √2 from both ends.
            double bowLength = Distance(pa, pb);
            double theta = Math.Atan(arcAngle);
            theta *= 2;//2倍是为了第二个正切
            var disM = Math.Tan(theta);
            var disX = -(bowLength * 0.5) / disM;
            Vector yv = Point.Subtract(pa, pb);
            //将得到的向量x,y坐标对调，得到垂直弦的向量
            var temp = yv.X;
            yv.X = -yv.Y;
            yv.Y = temp;
            yv = Normalize(yv, disX);//将向量标准化为标量为dis的向量，dis长度是计算出来的.
            yv.X += (pa.X + pb.X) * 0.5;//根据弦的中点=（pa+pb）/2，得出为y坐标中增加弦中点的坐标
            yv.Y += (pa.Y + pb.Y) * 0.5;//根据弦的中点=（pa+pb）/2，得出为y坐标中增加弦中点的坐标
            return new Point(yv.X, yv.Y);
        }
        public static double Distance(Point pa, Point pb)
        {
            var disSquare = Math.Pow(pa.X - pb.X, 2) + Math.Pow(pa.Y - pb.Y, 2);
            return Math.Sqrt(disSquare);
        }
        /// <summary>
        /// 向量单位化
        /// </summary>
        /// <param name="p"></param>
        /// <param name="dis"></param>
        /// <returns></returns>
        public static Vector Normalize(Vector p, double dis = 1)
        {
            // Scales p to length dis. A negative dis also reverses p, and a zero vector gives NaN
            // parts.
            var length = p.Length;
            return new Vector(p.X * (dis / length), p.Y * (dis / length));
        }
        /// <summary>
        /// 点到直线的距离
        /// </summary>
        /// <param name="point"></param>
        /// <param name="line"></param>
        /// <returns></returns>
        public static double PointLineDis(Point point, Line line)
        {
            // Signed distance: the sign shows the side of the line relative to the normal (a, b).
            // The line x − 3 = 0 and the point (0,0) give −3.
            var mome1 = Math.Sqrt(Math.Pow(line.a, 2) + Math.Pow(line.b, 2));
            var mome2 = line.a * point.X + line.b * point.Y + line.c;
            return mome2 / mome1;
        }

        /// <summary>
        /// 求两平面向量的夹角
        /// </summary>
        /// <param name="_pointA">向量A</param>
        /// <param name="_pointB">向量B</param>
        /// <returns></returns>
        public static double CosAngle(Vector _pointA, Vector _pointB)
        {
            // Dot is not divided by the lengths, so this is the angle only for unit vectors. The
            // clamp keeps rounding just past ±1 inside the domain of Acos, and the result is in
            // 0..π radians.
            double mome = Dot(_pointA, _pointB);
            if (mome > 1)
            {
                mome = 1;
            }
            else if (mome < -1)
            {
                mome = -1;
            }
            mome = Math.Acos(mome);
            return mome;
        }
        /// <summary>
        /// 点积
        /// </summary>
        /// <param name="_pointA"></param>
        /// <param name="_pointB"></param>
        /// <returns></returns>
        public static double Dot(Vector _pointA, Vector _pointB)
        {
            return _pointA.X * _pointB.X + _pointA.Y * _pointB.Y;
        }
        /// <summary>
        /// 求两个向量之间的夹角
        /// </summary>
        /// <param name="subA"></param>
        /// <param name="subB"></param>
        /// <returns></returns>

        public static double BumpAngle(Vector subA, Vector subB)
        {
            // Extends the 0..π angle to 0..2π by turn direction: A (1,0) with B (0,1) gives π/2,
            // and with B (0,−1) gives 3π/2. A zero cross product takes the second branch, so equal
            // directions give 2π.
            var angle = CosAngle(subA, subB);
            if (CrossProduct(subA, subB) > 0)
            {
                return angle;
            }
            else
                return 2 * Math.PI - angle;
        }
        /// <summary>
        /// Counterclockwise rotation by rotate radians in a Y-up frame; (1,0) rotated by π/2 gives
        /// about (0,1).
        /// </summary>
        public static Vector GetRotateAngle(Vector point, double rotate)
        {
            var mome1 = Math.Sin(rotate);
            var mome2 = Math.Cos(rotate);
            double x = point.X;
            double y = point.Y;
            var x1 = x * mome2 - y * mome1;
            var y1 = x * mome1 + y * mome2;
            return new Vector(x1, y1);
        }
        /// <summary>
        /// 求向量积
        /// </summary>
        /// <param name="a"></param>
        /// <param name="b"></param>
        /// <returns></returns>
        public static double CrossProduct(Vector a, Vector b)
        {
            // Z part of the 3D cross product; it is positive when b is counterclockwise from a in
            // a Y-up frame.
            return a.X * b.Y - a.Y * b.X;
        }

        /// <summary>
        /// 生产矩形顶点坐标
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <param name="length"></param>
        /// <param name="width"></param>
        /// <returns></returns>
        public static double[] Vertex(double x, double y, double length, double width)
        {
            // Corners as x, y pairs: A (x,y), B along length on X, C opposite A, D along width on
            // Y. CheckCoincide reads indexes 1 and 5 for the two Y edges, and 0 and 4 for the two
            // X edges.
            double[] array = new double[8];

            //顶点A的坐标
            array[0] = x;
            array[1] = y;

            //顶点B的坐标
            array[2] = x + length;
            array[3] = y;

            //顶点C的坐标
            array[4] = x + length;
            array[5] = y + width;

            //顶点D的坐标
            array[6] = x;
            array[7] = y + width;
            return array;
        }

        /// <summary>
        /// 检验线条的坐标是否在矩形的外部
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <param name="endX"></param>
        /// <param name="endY"></param>
        /// <param name="vertex"></param>
        /// <returns></returns>
        public static bool CheckCoincide(double x, double y, double endX, double endY, double[] vertex)
        {
            // True when the segment is horizontal on the bottom or top edge line, or vertical on
            // the left or right edge line, using exact comparison. The segment's extent is not
            // checked.
            if (y == endY && (y == vertex[1] || y == vertex[5]))
            {
                return true;
            }
            else if (x == endX && (x == vertex[0] || x == vertex[4]))
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// 判断点是否在矩形内
        /// </summary>
        /// <param name="centerX"></param>
        /// <param name="centerY"></param>
        /// <param name="width"></param>
        /// <param name="length"></param>
        /// <returns></returns>
        public static bool CheckIsPointInRectangle(double centerX, double centerY, string width, string length)
        {
            PointF pointF = new PointF((float)centerX, (float)centerY);
            // The rectangle starts at the origin, with length as the X size and width as the Y
            // size, both parsed by float.Parse. The tests are strict, so border points give false:
            // length "10", width "5" and point (10,2) give false.
            RectangleF rec = new RectangleF(0, 0, float.Parse(length), float.Parse(width));
            if (pointF.X > rec.X && pointF.Y > rec.Y && pointF.X < rec.X + rec.Width && pointF.Y < rec.Y + rec.Height)
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// 计算交角
        /// </summary>
        /// <param name="p1">直线上的点</param>
        /// <param name="intersection">点和本杆交点</param>
        /// <param name="p2">与直线1相交的的线段点</param>
        /// <returns></returns>
        public static double CrossingAngle(Point p1, Point intersection, Point p2)
        {
            //都是垂直线段，线段不可能垂直为交点，不处理垂直角度情况
            if ((intersection.X == p1.X && intersection.Y == p2.Y) || (intersection.Y == p1.Y && intersection.X == p2.X))
            {
                return -1;
            }
            // Returns the product of the two slopes, not an angle; −1 means perpendicular. For
            // example, p1 (0,0), intersection (1,1) and p2 (2,0) give slopes 1 and −1. The early
            // −1 covers an axis-aligned right angle, where a slope would divide by zero.
            var k1 = (intersection.Y - p1.Y) / (intersection.X - p1.X);
            var k2 = (intersection.Y - p2.Y) / (intersection.X - p2.X);

            return k1 * k2;
        }
        /// <summary>
        /// Fans triangles out from points[0] and sums their doubled signed areas, which is the
        /// shoelace sum; Abs makes the vertex order irrelevant. A 4 by 4 square adds 16 twice,
        /// giving area 16; fewer than three points give 0.
        /// </summary>
        public static double PolygonArea(List<Point> points)
        {
            double s = 0;
            for (int i = 1; i < points.Count - 1; i++)
            {
                Point a = points[0];
                Point b = points[i];
                Point c = points[i + 1];
                s += (b.X - a.X) * (c.Y - a.Y) - (b.Y - a.Y) * (c.X - a.X);
            }
            return 0.5 * Math.Abs(s);
        }

        /// <summary>
        /// 获取图片中X值
        /// </summary>
        /// <param name="Y">预留</param>
        /// <param name="maxY">图片中的Y最大值</param>
        /// <returns></returns>
        public static double GetImageX(double Y, double maxY)
        {
            // Mirrors a coordinate against a maximum: Y 30 with maxY 100 gives 70.
            return maxY - Y;
        }

        /// <summary>
        /// 获取图片中Y值
        /// </summary>
        /// <param name="X">预留</param>
        /// <param name="maxX">图片中的Y最大值</param>
        /// <returns></returns>
        public static double GetImageY(double X, double maxX)
        {
            return maxX - X;
        }

        /// <summary>
        /// 根据目标圆心角计算弧度
        /// </summary>
        /// <param name="centerAngle">目标圆心角</param>
        /// <returns></returns>
        public static double CountBugle(double centerAngle)
        {
            // Degrees to bulge: a quarter of the angle, converted to radians, then Tan. 180 gives
            // 1 and 90 gives about 0.414, which GetArc turns back through 4·atan.
            return Math.Tan(((centerAngle / 4) / 180)*Math.PI);
        }
        /// <summary>
        /// 判断线条的斜率是否在误差范围内
        /// </summary>
        /// <param name="k1">斜率1</param>
        /// <param name="k2">斜率2</param>
        /// <param name="error">误差</param>
        /// <returns></returns>
        public static bool LineKEqualError(double k1, double k2, double error = 0.0017453292519943296)
        {
            // Compares slope directions through Atan, whose results lie in (−π/2, π/2); error is
            // in radians. The second test accepts a difference near π, where both slopes are
            // nearly vertical with opposite signs, such as 1e6 and −1e6.
            var angle1 = Math.Atan(k1);
            var angle2 = Math.Atan(k2);

            var dif = Math.Abs(angle1 - angle2);

            if (dif < error)
            {
                return true;
            }

            dif = Math.Abs(dif - Math.PI);
            if (dif < error)
            {
                return true;
            }

            return false;
        }


        /// <summary>
        /// 计算线条的斜率
        /// </summary>
        /// <param name="pointA"></param>
        /// <param name="pointB"></param>
        /// <returns></returns>
        public static double LineK(Point pointA, Point pointB)
        {
            // Slope from A to B; equal X values give infinity or NaN.
            return (pointA.Y - pointB.Y) / (pointA.X - pointB.X);
        }
    }
}
