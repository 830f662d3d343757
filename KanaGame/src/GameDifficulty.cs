/// <summary>
/// GameDifficulty is an enum that tells us which kind of difficulty we are seing in the game.
/// </summary>

public enum GameDifficulty
{
    /// <summary>
    /// Numbers fall as difficulty rises, so Easy holds the largest value.
    /// </summary>
    Easy = 3,
    Medium = 2,
    Hard = 1
}
