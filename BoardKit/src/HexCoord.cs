/*
 * A simple value holding a row and a column; ToString formats it as "HC[r:row c:col]" for
 * debugging, and it has no other behaviour.
 */
namespace BoardKit
{
	/// <summary>
	/// A hexagnal coordinate (row, col).
	/// </summary>
	public struct HexCoord
    {
		#region Fields 
        public int row;
        public int col;
		#endregion

		#region Constructors 
		public HexCoord(int row, int col) {
            this.row = row;
            this.col = col;
        }
		#endregion

		#region Methods 
        public override string ToString() {
            return string.Format("HC[r:{0} c:{1}]", this.row, this.col);
        }
		#endregion
	}
}
