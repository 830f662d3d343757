/*
 * A plain integer pair used by Board, where x is the row and y the column, with a Euclidean
 * distance and a debug string.
 */
using System;

namespace BoardKit
{
	/// <summary>
	/// A rectangular coordinate (x,y).
	/// </summary>
	public struct Coord
    {
		#region Fields 
        public int x;
        public int y;
		#endregion

		#region Constructors 
		public Coord(int x, int y) {
            this.x = x;
            this.y = y;
        }
		#endregion

		#region Methods 
        public double DistanceTo(Coord c) {
            // For example, (0,0) to (3,4) gives 5.
            return System.Math.Sqrt(System.Math.Pow(x - c.x, 2) + System.Math.Pow((y - c.y), 2));
        }
        public override string ToString() {
            return string.Format("C[x:{0} y:{1}]", this.x, this.y);
        }
		#endregion
	}
}
