using System;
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
            int sign = 0;
            for (var i = 0; i < Points.Count; i++)
            {
                var p0 = Points[i];
                var p1 = Points[NextIndex(i)];
                // Cross product sign tells which side of edge p0 to p1 the point lies on.
                var d = (p1.x - p0.x) * (point.y - p0.y) -
                        (p1.y - p0.y) * (point.x - p0.x);
                // A point on the edge's line is on neither side, so it tells nothing.
                if (d == 0)
                    continue;

                var newSign = (d >= 0 ? 1 : -1);
                // Sign is 0 only until an edge has a side, so any flip afterwards means outside.
                if (sign + newSign == 0)
                    return false;
                if (sign != newSign)
                {
                    sign = newSign;
                }
            }
            return true;
        }

        /// <summary>
        /// Works only for convex polygons: they are apart when an edge of either one separates
        /// them, so touching counts as intersecting, as a point on an edge counts as inside.
        /// </summary>
        public bool Intersects(Polygon polygon) {
            return !HasSeparatingEdge(this, polygon) && !HasSeparatingEdge(polygon, this);
        }

        private static bool HasSeparatingEdge(Polygon edges, Polygon other)
        {
            for (var i = 0; i < edges.Points.Count; i++)
            {
                var p0 = edges.Points[i];
                var p1 = edges.Points[edges.NextIndex(i)];
                // The edge's normal is the axis that both polygons are projected onto.
                var axis = new PointF(p0.y - p1.y, p1.x - p0.x);
                float min0, max0, min1, max1;
                edges.Project(axis, out min0, out max0);
                other.Project(axis, out min1, out max1);
                if (max0 < min1 || max1 < min0)
                    return true;
            }
            return false;
        }

        private void Project(PointF axis, out float min, out float max)
        {
            min = float.MaxValue;
            max = float.MinValue;
            foreach (var p in Points)
            {
                var d = p.x * axis.x + p.y * axis.y;
                min = Math.Min(min, d);
                max = Math.Max(max, d);
            }
        }

        private int NextIndex(int i)
        {
            // Wraps so the last vertex closes back to the first.
            return (i + 1) % this.Points.Count;
        }
    }
}
