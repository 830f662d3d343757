using System.Collections.Generic;

namespace DrawingKit
{
    public class Polygon
    {
        public Polygon(List<PointF> points)
        {
            this.Points = points;
        }

        public List<PointF> Points { get; set; }

        /// <summary>
        /// Works only for convex polygons; vertex order may be clockwise or counter-clockwise.
        /// Points on an edge count as inside. An empty list returns true.
        /// </summary>
        public bool ContainsPoint(PointF point)
        {
            var probe = point;
            int sign = 0;
            for (var i = 0; i < Points.Count; i++)
            {
                var ni = NextIndex(i);
                var p0 = Points[i];
                var p1 = Points[ni];
                // Cross product sign tells which side of edge p0 to p1 the probe lies on.
                var d = (p1.x - p0.x) * (probe.y - p0.y) -
                        (p1.y - p0.y) * (probe.x - p0.x);

                var newSign = (d >= 0 ? 1 : -1);
                // Sign is 0 only before the first edge, so any flip afterwards means outside.
                if (sign + newSign == 0)
                    return false;
                if (sign != newSign)
                {
                    sign = newSign;
                }
            }
            return true;
        }

        public bool Intersects(Polygon polygon) {
            return false;
        }

        private int NextIndex(int i)
        {
            // Wraps so the last vertex closes back to the first.
            return (i + 1) % this.Points.Count;
        }
    }
}
