/// <summary>
/// GameBoardType is an enum that tells us which kind of board we are going to play. The only param now is their size.
/// </summary>

public enum GameBoardType
{
	/// <summary>
	/// The underlying integer is the board size, so casting gives it.
	/// </summary>
	Small = 4,
	Medium = 5,
	Large = 6
}
