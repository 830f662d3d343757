namespace BoardKit
{
	/// <summary>
	/// Holds coordinates to a hex rack piece.
	/// 
	/// A rackpiece sits outside of the board on each of the 6 sides.
	/// </summary>
	public struct HexRackCoord
    {
		#region Fields 
        /// <summary>
        /// Names the side of the board that the piece sits beside.
        /// </summary>
        public Rack rack;
        public int x;
        /// <summary>
        /// The rack-line of the rack piece at (x,line).
        /// The value 0, is the first rack line AWAY from the board.
        /// E.g so that the result is the number of pieces away from the board it is.
        /// </summary>
        public int line; 
		#endregion

		#region Constructors 
		public HexRackCoord(Rack rack, int x, int line) {
            this.rack = rack;
            this.x = x;
            this.line = line;
        }
		#endregion

		#region Methods 
        public override string ToString() {
            return string.Format("HRC[r:{0} x:{1} l:{2}]", this.rack, this.x, this.line);
        }
		#endregion
	}
}
