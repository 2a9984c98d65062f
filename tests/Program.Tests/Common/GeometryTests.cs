using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using TELNERIX.MCS.Common.Utils;
using Xunit;
using Point = System.Windows.Point;
using Vector = System.Windows.Vector;

namespace Program.Tests.Common
{
    /// <summary>C2: MathUtil and CircleUtil on cases worked out by hand (System.Windows.Point is WindowsBase, which Mono has).</summary>
    public class GeometryTests
    {
        private static Point P(double x, double y) => new Point(x, y);

        /// <summary>
        /// Points are compared to 6 decimal places, so floating-point rounding in the arc and
        /// intersection maths does not fail a case.
        /// </summary>
        private static void AssertPoint(double x, double y, Point actual)
        {
            Assert.Equal(x, actual.X, 6);
            Assert.Equal(y, actual.Y, 6);
        }

        /// <summary>Bulge = tan(included angle / 4), positive = counter-clockwise from start to end.</summary>
        [Theory]
        [InlineData(0, 0, 10, 0, 1, 5, 0, 5)]                                     // half circle: centre is the chord middle
        [InlineData(0, 0, 10, 0, 0.41421356237309503, 5, 5, 7.0710678118654755)]  // 90° ccw, centre straight above the chord
        [InlineData(0, 0, 10, 0, 2.414213562373095, 5, -5, 7.0710678118654755)]  // 270° ccw (bulge > 1), centre below
        [InlineData(0, 0, 10, 0, -2.414213562373095, 5, 5, 7.0710678118654755)]  // 270° cw
        [InlineData(10, 0, 0, 10, 0.41421356237309503, 0, 0, 10)]                // oblique chord, 90° ccw
        [InlineData(10, 0, 0, 10, -0.41421356237309503, 10, 10, 10)]             // oblique chord, 90° cw
        [InlineData(0, 10, 10, 0, 0.41421356237309503, 10, 10, 10)]              // chord direction past 270°: angle wraps over 2π
        public void GetArc_GivesCentreAndRadius(double sx, double sy, double ex, double ey, double bulge, double cx, double cy, double r)
        {
            // Both implementations must give the same centre and radius, and keep the input end
            // points unchanged.
            foreach (var arc in new[] { CircleUtil.GetArc(sx, sy, ex, ey, bulge), MathUtil.GetArc(sx, sy, ex, ey, bulge) })
            {
                Assert.Equal(cx, arc.CenterX, 6);
                Assert.Equal(cy, arc.CenterY, 6);
                // Worked case: chord 10 with bulge tan(22.5°) gives a 90° arc, so r = 5 / sin 45°
                // = 7.0710678, and the centre is 5 from the chord middle.
                Assert.Equal(r, arc.Radiu, 6);
                Assert.Equal(new[] { sx, sy, ex, ey }, new[] { arc.StartX, arc.StartY, arc.EndX, arc.EndY });
            }
        }

        /// <summary>
        /// Bulge 0 describes a straight segment with no finite radius, and start = end gives a zero
        /// chord. Either one must throw.
        /// </summary>
        [Theory]
        [InlineData(10, 0, 0)]  // no bulge: no arc
        [InlineData(0, 0, 0.5)] // start = end: no radius
        public void GetArc_WithoutAngleOrRadius_Throws(double ex, double ey, double bulge)
        {
            Assert.ThrowsAny<Exception>(() => CircleUtil.GetArc(0, 0, ex, ey, bulge));
            Assert.ThrowsAny<Exception>(() => MathUtil.GetArc(0, 0, ex, ey, bulge));
        }

        [Fact]
        public void CountBugle_GivesTheBulgeOfACentreAngle()
        {
            // Bulge = tan(angle / 4): 180° gives tan 45° = 1, and 90° gives tan 22.5° =
            // 0.41421356.
            Assert.Equal(1, MathUtil.CountBugle(180), 9);
            Assert.Equal(0.41421356237309503, MathUtil.CountBugle(90), 9);
        }

        [Theory]
        [InlineData(5, 0, 0.00001, true)]   // on the segment
        [InlineData(5, 0.1, 0.00001, false)] // beside it, out of tolerance
        [InlineData(5, 0.1, 0.2, true)]     // beside it, within tolerance
        [InlineData(-1, 0, 1, false)]       // before the start
        [InlineData(11, 0, 1, false)]       // past the end
        public void GetPointIsInLine_ChecksProjectionAndTolerance(double x, double y, double range, bool expected)
        {
            Assert.Equal(expected, MathUtil.GetPointIsInLine(P(x, y), P(0, 0), P(10, 0), range));
            Assert.Equal(expected, MathUtil.GetPointIsInLine(new PointF((float)x, (float)y), new PointF(0, 0), new PointF(10, 0), range));
        }

        [Theory]
        [InlineData(2, 0, 2, 5, 5, 1, 3)]                  // vertical line
        [InlineData(0, 0, 1, 1, 0, 2, 1.4142135623730951)] // y = x
        [InlineData(0, 0, 10, 0, 13, 4, 5)]                // past pt2: to the end point
        [InlineData(2, 0, 2, 5, 2, -3, 3)]                 // vertical, before pt1
        public void GetMinDistance_IsDistanceToTheSegment(double x1, double y1, double x2, double y2, double px, double py, double expected)
            => Assert.Equal(expected, MathUtil.GetMinDistance(P(x1, y1), P(x2, y2), P(px, py)), 6);

        /// <summary>
        /// A 10×10 square with its upper-right 5×5 corner cut out. The area is 100 − 25 = 75.
        /// </summary>
        private static readonly List<Point> LShape = new List<Point> { P(0, 0), P(10, 0), P(10, 5), P(5, 5), P(5, 10), P(0, 10) };

        [Theory]
        [InlineData(2, 7, true)]
        [InlineData(7, 2, true)]
        [InlineData(7, 7, false)]  // in the notch of the L
        [InlineData(15, 2, false)]
        public void IsInPolygon_RayCasting(double x, double y, bool expected)
            => Assert.Equal(expected, MathUtil.IsInPolygon(P(x, y), LShape));

        [Fact]
        public void PolygonArea_OfConcaveShape_EitherWinding()
        {
            Assert.Equal(75, MathUtil.PolygonArea(LShape), 9);
            // Reversing the vertices flips the winding and the sign of the raw shoelace sum. The
            // expected area is still 75.
            Assert.Equal(75, MathUtil.PolygonArea(Enumerable.Reverse(LShape).ToList()), 9);
        }

        /// <summary>
        /// Line is a·x + b·y + c = 0. (1,0,-2) is x = 2, which meets x + y = 6 at (2,4). (1,-1,0)
        /// is y = x, which meets it at (3,3).
        /// </summary>
        [Theory]
        [InlineData(1, 0, -2, 2, 4)] // line A vertical x = 2
        [InlineData(1, -1, 0, 3, 3)] // line A y = x
        public void LineLineIntersection_WithXPlusYEquals6(double a, double b, double c, double x, double y)
        {
            var lineA = new Line { a = a, b = b, c = c };
            AssertPoint(x, y, MathUtil.LineLineIntersection(lineA, new Line { a = 1, b = 1, c = -6 }));
        }

        [Fact]
        public void CircleCircleIntersection_TwoPoints()
        {
            // Two radius-5 circles 8 apart meet on x = 4 at y = ±√(25−16) = ±3. The point with
            // positive y comes first.
            var points = MathUtil.CircleCircleIntersection(new Circle(0, 0, 5), new Circle(8, 0, 5));
            AssertPoint(4, 3, points[0]);
            AssertPoint(4, -3, points[1]);
        }

        [Theory]
        [InlineData(0, 0, 5)] // same centre
        [InlineData(20, 0, 5)] // apart
        [InlineData(1, 0, 1)] // one inside the other
        public void CircleCircleIntersection_NoCrossing_GivesNull(double a, double b, double r)
            => Assert.Null(MathUtil.CircleCircleIntersection(new Circle(0, 0, 5), new Circle(a, b, r)));

        /// <summary>
        /// Circle (x−2)² + (y−1)² = 25. At y = 4, (x−2)² = 16 gives x = −2 and 6. At x = 5, (y−1)²
        /// = 16 gives y = 5 and −3. The tangent x = 7 gives (7,1) twice.
        /// </summary>
        [Theory]
        [InlineData(0, 1, -4, -2, 4, 6, 4)]   // horizontal y = 4
        [InlineData(1, 0, -5, 5, 5, 5, -3)]   // vertical x = 5
        [InlineData(1, 0, -7, 7, 1, 7, 1)]    // tangent x = 7
        public void LineCircleIntersection_WithCircleAt2_1Radius5(double a, double b, double c, double x1, double y1, double x2, double y2)
        {
            var points = MathUtil.LineCircleIntersection(new Line { a = a, b = b, c = c }, new Circle(2, 1, 5));
            AssertPoint(x1, y1, points[0]);
            AssertPoint(x2, y2, points[1]);
        }

        [Theory]
        [InlineData(0, 1, -7)] // horizontal y = 7, above the circle
        [InlineData(1, 0, -8)] // vertical x = 8, right of it
        public void LineCircleIntersection_Missing_GivesNull(double a, double b, double c)
            => Assert.Null(MathUtil.LineCircleIntersection(new Line { a = a, b = b, c = c }, new Circle(2, 1, 5)));

        [Fact]
        public void CircleArclToCentre_PositiveBulgeIsCounterClockwise()
        {
            // chord (-4,3)-(4,3) on the circle of radius 5 around (0,0): bulge 0.5 = tan(atan(4/3)/2)
            AssertPoint(0, 6, MathUtil.CircleArclToCentre(P(-4, 3), P(4, 3), 0.5));
            // A negative bulge mirrors the centre across the chord y = 3, from (0,6) to (0,0).
            // Both are 5 from (±4,3).
            AssertPoint(0, 0, MathUtil.CircleArclToCentre(P(-4, 3), P(4, 3), -0.5));
        }

        [Theory]
        [InlineData(0, 1, Math.PI / 2)]
        [InlineData(0, -1, 3 * Math.PI / 2)]
        public void BumpAngle_MeasuresCounterClockwiseFromA(double bx, double by, double expected)
            => Assert.Equal(expected, MathUtil.BumpAngle(new Vector(1, 0), new Vector(bx, by)), 9);

        [Theory]
        [InlineData(1, 1.001, true)]           // nearly the same slope
        [InlineData(0, 0.01, false)]           // 0.57° apart, over the 0.1° default
        [InlineData(1e6, -1e6, true)]          // both nearly vertical, across ±π/2
        public void LineKEqualError_ComparesSlopeAngles(double k1, double k2, bool expected)
            => Assert.Equal(expected, MathUtil.LineKEqualError(k1, k2));
    }
}
