namespace BoardKit
{
	/// <summary>
	/// A step from a board cell; the values index Board.NeighbourCoord's offset table, so None
	/// stays put and N is one row up (row - 1).
	/// </summary>
	public enum Direction
	{
		None,
		N,
		NE,
		E,
		SE,
		S,
		SW,
		W,
		NW
	}
}
