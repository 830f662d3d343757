namespace BoardKit
{
	/// <summary>
	/// Holds coordinates to a rack piece.
	/// 
	/// A rackpiece sits outside of the board on each of the 4 sides.
	/// </summary>
	public struct RackCoord
    {
        /// <summary>
        /// Names the side of the board that the piece sits beside.
        /// </summary>
        public Rack rack;
        public int x;
        /// <summary>
        /// Distance outward from the board, starting at 0 next to the board.
        /// </summary>
        public int line;
        public RackCoord(Rack rack, int x, int line) {
            this.rack = rack;
            this.x = x;
            this.line = line;
        }
        public override string ToString() {
            return string.Format("RC[r:{0} x:{1} l:{2}]", this.rack, this.x, this.line);
        }
    }
}
