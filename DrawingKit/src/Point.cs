/*
 * Point and PointF are mutable value types holding integer and float coordinates in public fields.
 * Each measures straight-line distance to another point of its own kind and prints itself as P[x,
 * y] or PF[x, y].
 */
using System;

namespace DrawingKit
{
    public struct Point
    {
        public int x;
        public int y;

        public Point(int x, int y)
        {
            this.x = x;
            this.y = y;
        }

        /// <summary>
        /// Euclidean distance computed in double: (0,0) to (3,4) gives 5.
        /// </summary>
        public double DistanceTo(Point p)
        {
            return Math.Sqrt(Math.Pow(this.x - p.x, 2) +
                Math.Pow(this.y - p.y, 2));
        }

        public override string ToString()
        {
            return string.Format("P[{0}, {1}]", x, y);
        }

    }

    public struct PointF
    {
        public float x;
        public float y;

        public PointF(float x, float y)
        {
            this.x = x;
            this.y = y;
        }

        public double DistanceTo(PointF p)
        {
            return Math.Sqrt(Math.Pow(this.x - p.x, 2) +
                Math.Pow(this.y - p.y, 2));
        }

        public override string ToString()
        {
            return string.Format("PF[{0}, {1}]", x, y);
        }
    }
}
