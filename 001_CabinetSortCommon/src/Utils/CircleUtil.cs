/*
 * Computes the center and radius of an arc from its two endpoints and a bulge value. The bulge
 * magnitude fixes the included angle as four times its arctangent. Its sign, together with whether
 * that angle exceeds π, picks which side of the chord the center lies on. The result is an
 * ArcParam that also echoes the endpoints.
 */
using System;

namespace TELNERIX.MCS.Common.Utils
{
    public class CircleUtil
    {
        /// <summary>
        /// 允许误差
        /// </summary>
        public const double Resolution = 0.000001;

        public static ArcParam GetArc(double StartX, double StartY, double EndX, double EndY, double Bugle)
        {

            ArcParam arcParam = new ArcParam { StartX = StartX, StartY = StartY, EndX = EndX, EndY = EndY };
            // Included angle in radians: bulge 1 gives 4·atan(1) = π, a half circle, and bulge 0
            // gives 0, which is rejected next.
            double hudu = 4 * Math.Atan(Math.Abs(Bugle));
            if (-Resolution < hudu && hudu < Resolution)
            {
                throw new Exception("弧度不能等于0");
            }

            double a = Math.Sqrt(Math.Pow(StartX - EndX, 2) + Math.Pow(StartY - EndY, 2));
            // Chord length a, then radius as half the chord over the sine of half the angle: chord
            // 2 with angle π gives r = 1 / sin(π/2) = 1. Coincident endpoints give r = 0 and throw
            // below.
            double r = (0.5 * a) / Math.Sin(0.5 * hudu);
            if (-Resolution < r && r < Resolution)
            {
                throw new Exception("半径必须大于0");
            }

            // 弧形的直线区域的中点
            var mx = (StartX + EndX) * 0.5;
            var my = (StartY + EndY) * 0.5;
            // A bulge of 1 is a half circle, so the center is the chord midpoint: (0,0) to (2,0)
            // gives center (1,0) and radius 1.
            if (-Resolution < Bugle - 1 && Bugle - 1 < Resolution)
            {
                arcParam.CenterX = mx;
                arcParam.CenterY = my;
                arcParam.Radiu = r;
                return arcParam;
            }
            // 已知起点和终点来确定方向b，, 即顺时针方向为b-正，逆时针为负
            var b = Math.Acos((EndX - StartX) / Math.Sqrt(Math.Pow(EndX - StartX, 2) + Math.Pow(EndY - StartY, 2)));
            var t = EndY - StartY;
            if (t < 0)
            {
                b = 2 * Math.PI - b; // false是0-pi，true时是pi-2pi      
            }

            // lambda is the direction from the chord midpoint toward the center, a quarter turn
            // either way from the chord. Which way depends on the bulge sign and whether the arc
            // spans more than π. It is then wrapped back into the range 0 to 2π.
            double lambda = 0;
            if (Bugle > 0 && hudu < (1 * Math.PI)) lambda = (b + 0.5 * Math.PI);
            if ((Bugle < 0 && hudu < (1 * Math.PI)) || (Bugle > 0 && (hudu > (1 * Math.PI)))) lambda = (b - 0.5 * Math.PI);
            if ((Bugle < 0 && (hudu > (1 * Math.PI)))) lambda = (b + 0.5 * Math.PI);
            if (lambda < 0)
            {
                lambda = lambda + 2 * Math.PI;
            }

            if (lambda > 2 * Math.PI)
            {
                lambda = lambda - 2 * Math.PI;
            }
            // Distance from the midpoint to the center along the perpendicular, by Pythagoras with
            // half the chord: r = 5 and a = 8 give s = 3.
            var s = Math.Sqrt(r * r - a * a * 0.25);

            double x, y;
            // Directions lying on an axis within Resolution place the center directly. This also
            // keeps horizontal and vertical chords out of the slope division in the final branch.
            if (-Resolution < lambda - 0 && lambda - 0 < Resolution)
            {
                x = mx + s;
                y = my;
            }
            else if (-Resolution < lambda - 0.5 * Math.PI && lambda - 0.5 * Math.PI < Resolution)
            {
                x = mx;
                y = my + s;
            }
            else if (-Resolution < lambda - (1 * Math.PI) && lambda - (1 * Math.PI) < Resolution)
            {
                x = mx - s;
                y = my;
            }
            else if (-Resolution < lambda - 1.5 * Math.PI && lambda - 1.5 * Math.PI < Resolution)
            {
                x = mx;
                y = my - s;
            }
            else
            {
                // The perpendicular's slope sets the step lengths, and the quadrant of lambda sets
                // their signs.
                var ks = (EndY - StartY) / (EndX - StartX);
                var k1 = -1 / ks;
                var c = Math.Atan(k1);
                var stepX = Math.Abs(Math.Cos(c) * s);
                var stepY = Math.Abs(Math.Sin(c) * s);
                if (lambda > 0.5 * Math.PI && lambda < 1 * Math.PI)
                {
                    stepX = -stepX;
                }
                else if (lambda > 1 * Math.PI && lambda < 1.5 * Math.PI)
                {
                    stepX = -stepX;
                    stepY = -stepY;
                }
                else if (lambda > 1.5 * Math.PI && lambda < 2 * Math.PI)
                {
                    stepY = -stepY;
                }

                x = mx + stepX;
                y = my + stepY;
            }
            arcParam.CenterX = x;
            arcParam.CenterY = y;
            arcParam.Radiu = r;
            return arcParam;
        }
    }

    /// <summary>
    /// Output of GetArc: the input endpoints plus the computed center and radius.
    /// </summary>
    public class ArcParam
    {
        public double CenterX { get; set; }

        public double CenterY { get; set; }

        public double Radiu { get; set; }

        public double StartX { get; set; }

        public double StartY { get; set; }

        public double EndX { get; set; }

        public double EndY { get; set; }
    }
}
