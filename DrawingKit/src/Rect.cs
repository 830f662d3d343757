/*
 * Rect is an integer rectangle given by its corner x, y plus width w and height h. The other
 * constructors take the corner as a Point or the size as a Size. MaxX and MaxY give the far edges.
 */
namespace DrawingKit
{
    public struct Rect
    {
        public int x;	/* Rectangle Position X */
		public int y;	/* Rectangle Position Y */
		public int w;	/* Rectangle Bounds Width */
		public int h;	/* Rectangle Bounds Height */

		public Rect(int x, int y, int w, int h) {
			this.x = x;
			this.y = y;
			this.w = w;
			this.h = h;
		}

		public Rect(Point p, Size s) : this (p.x, p.y, s.w, s.h) { }

		public Rect(int x, int y, Size s) : this (x, y, s.w, s.h) { }

		public Rect(Point p, int w, int h) : this (p.x, p.y, w, h) { }

		public Point Center() {
			// Integer division truncates, so x=0, w=5 gives a center x of 2.
			return new Point (x + w / 2, y + h / 2);
		}

		public int MaxX() {
			return x + w;
		}

		public int MaxY() {
			return y + h;
		}

		public bool Contains(Point p) {
			return p.x >= x && p.x <= MaxX () && p.y >= y && p.y <= MaxY ();
		}

		public override string ToString ()
		{
			return string.Format ("R[{0}, {1}, {2}, {3}]", x, y, w, h);
		}
	}


}
