/*
 * Float counterpart of Coord: it holds an x and y pair with the same Euclidean distance and the
 * same "C[x:.. y:..]" debug string.
 */
using System;

namespace BoardKit
{
	/// <summary>
	/// A rectangular cooridnate (x,y) with x and y being floats.
	/// </summary>
	public struct CoordF
    {
		#region Fields 
        public float x;
        public float y;
		#endregion

		#region Constructors 
		public CoordF(float x, float y) {
            this.x = x;
            this.y = y;
        }
		#endregion

		#region Methods 
        public double DistanceTo(CoordF c) {
            // The float differences are widened to double before squaring and taking the root.
            return System.Math.Sqrt(System.Math.Pow(x - c.x, 2) + System.Math.Pow((y - c.y), 2));
        }
        public override string ToString() {
            return string.Format("C[x:{0} y:{1}]", this.x, this.y);
        }
		#endregion
	}
}
