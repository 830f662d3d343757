/*
 * RectF mirrors Rect with float fields and the same corner-plus-size rules. Its ToString uses the
 * same R[...] prefix as Rect, so printed text does not tell the two apart.
 */
namespace DrawingKit
{
    public struct RectF
    {
        public float x;    /* Rectangle Position X */
        public float y;    /* Rectangle Position Y */
        public float w;    /* Rectangle Bounds Width */
        public float h;    /* Rectangle Bounds Height */

        public RectF(float x, float y, float w, float h)
        {
            this.x = x;
            this.y = y;
            this.w = w;
            this.h = h;
        }

        public RectF(PointF p, SizeF s) : this(p.x, p.y, s.w, s.h) { }

        public RectF(float x, float y, SizeF s) : this(x, y, s.w, s.h) { }

        public RectF(PointF p, float w, float h) : this(p.x, p.y, w, h) { }

        public PointF Center()
        {
            // Unlike Rect, nothing is truncated, so x=0, w=5 gives a center x of 2.5.
            return new PointF(x + w * 0.5f, y + h * 0.5f);
        }

        public float MaxX()
        {
            return x + w;
        }

        public float MaxY()
        {
            return y + h;
        }

        public bool Contains(PointF p)
        {
            // Points on the edges count as inside. A NaN coordinate makes every comparison false,
            // so such a point is never contained.
            return p.x >= x && p.x <= MaxX() && p.y >= y && p.y <= MaxY();
        }

        public override string ToString()
        {
            return string.Format("R[{0}, {1}, {2}, {3}]", x, y, w, h);
        }
    }
}
