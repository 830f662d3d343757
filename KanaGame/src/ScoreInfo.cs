/*
 * Fixed point values: using a hint costs 50, and each answer earns a base 50 plus a bonus that
 * grows with the streak.
 */
using UnityEngine;

public static class ScoreInfo
{
    public static int GetHintScore()
    {
    	return -50;
    }
    
    public static int GetBaseScore()
    {
    	return 50;
    }
    
    /// <summary>
    /// The bonus is ten times the streak's triangular number, so each extra streak step adds ten
    /// more than the last.
    /// </summary>
    public static int GetScore(int streakCount)
    {
    	int baseScore = GetBaseScore();
    	// Streaks of 0, 1, 2 and 3 score 50, 60, 80 and 110.
    	int score = baseScore + 5 * streakCount * (streakCount + 1);
    	return score;
    }
}
