namespace BoardKit
{
	/// <summary>
	/// The side of the board that a rack piece sits beside; N through W are consecutive, as
	/// RackedBoard.EnumerateAllRackObjects loops over them.
	/// </summary>
	public enum Rack
	{
		N,
		E,
		S,
		W,
		None
	}
}
