/*
 * Tracks the tiles a player selects, decides when they form a match, and keeps the turn count,
 * score and streak. BoardController feeds each tapped coordinate into AddCoord, which toggles the
 * tile in a selection buffer. AddCoord then either dismisses a match or, once MatchCount tiles are
 * held without one, deselects them all. Every call counts a turn, clamps the score at zero and
 * raises OnScore, then raises OnGameOver once no valid tile remains. GetNextHint searches the
 * board for a valid tile and partners that IsMatch would accept.
 */
using System.Collections.Generic;
using UnityEngine;

using BoardKit;

public class GameController : MonoBehaviour
{
	public event ScoreDidChange OnScore;
	public event OnGameOver OnGameOver;
	
	List<Coord> tileBuffer;
	int streakCount;
	
	public TileAnimator tileAnimator { get; set; }
	
	public Board<Block> Tiles { get; set; }
	public int MatchCount { get; set; }
	public int Turns { get; set; }
	public int Score { get; set; }
	public bool IsFaceUp { get; set; }
	public bool ShouldMatchStrings { get; set; }
	
	
	void Start ()
	{
		tileBuffer = new List<Coord>();
		
		Turns = 0;
		Score = 0;
	}

	public void AddCoord(Coord coord)
	{
		bool bufferCont = false;
		int bufferIdx = 0;
		
		for (int ix = 0; ix < tileBuffer.Count; ix++) {
			// A distance of zero means the coordinate is already selected, so a second tap on it
			// deselects it.
			if (coord.DistanceTo(tileBuffer[ix]) == 0) {
				bufferCont = true;
				bufferIdx = ix;
				break;
			}
		}
		
		Block tile = Tiles[coord];
		tile.IsSelected = !bufferCont;

		if (bufferCont)
			tileBuffer.RemoveAt(bufferIdx);
		else
			tileBuffer.Add(coord);

		tileAnimator.SelectTile(tile, 0);
		
		int score = 0;
		
		//remove match
		if (IsMatch ()) {
			tileAnimator.DismissTilesAtCoords(tileBuffer);
			tileBuffer.Clear();
			
			// The streak used is the one before this match, so the first match in a row scores
			// ScoreInfo.GetScore(0).
			score += ScoreInfo.GetScore(streakCount);
			streakCount++;
		}
		//otherwise clear
		else if (BufferIsFull())
		{
			// A full buffer without a match is cleared and breaks the streak; with MatchCount 2,
			// two differing tiles are deselected together on the second tap.
			tileAnimator.DeselectTilesAtCoords(tileBuffer);
			tileBuffer.Clear();
			
			streakCount = 0;
		}
		
		// Every tap counts as a turn, including one that only deselects a tile.
		Turns++;
		Score = Mathf.Max(0, Score + score);
		
		if (OnScore != null)
			OnScore(score, Score, Turns);
		
		if (OnGameOver != null && HasClearedBoard())
			OnGameOver();
	}
	
	public bool HasClearedBoard ()
	{
		bool isClear = true;
		
		Tiles.EnumerateObjects(delegate (Block obj, int row, int col, ref bool shouldStop) {
			if (obj != null && obj.IsValid) {
				isClear = false;
				shouldStop = true;
			}
		});
		
		return isClear;
	}

	public void ShowNextHint()
	{
		Coord[] hintTiles = GetNextHint();
		
		tileAnimator.ShakeTiles(hintTiles);
		
		// A hint costs score, never below zero, as a match adds it.
		int score = ScoreInfo.GetHintScore();
		Score = Mathf.Max(0, Score + score);
		
		if (OnScore != null)
			OnScore(score, Score, Turns);
	}

	bool BufferIsFull ()
	{
		return tileBuffer.Count >= MatchCount;
	}
	
	bool IsMatch ()
	{
		if (!BufferIsFull())
			return false;
		
		if (MatchCount < 2)
			return false;
		
		bool isMatch = true;
		
		Block t0 = Tiles[tileBuffer[0]];
		
		for (int i = 1; i < tileBuffer.Count; i++) {
			Block t1 = Tiles[tileBuffer[i]];
			
			// Every tile needs the first tile's Index. When strings need not match, each must also
			// differ in String from the first tile, though two of the others may share one.
			if (t0.Index != t1.Index) {
				isMatch = false;
			}
			
			if (!ShouldMatchStrings && t0.String == t1.String) {
				print("SMS: " + ShouldMatchStrings + " strings: " + t0.String + " and " + t1.String);
				isMatch = false;
			}
		}
		
		return isMatch;
	}
	
	Coord[] GetNextHint ()
	{
		if (HasClearedBoard())
			return null;
		
		List<Coord> coords = new List<Coord>();
		
		Tiles.EnumerateObjects(delegate (Block obj, int row, int col, ref bool shouldStop) {
			if (obj != null && obj.IsValid)
				coords.Add(new Coord(row, col));
		});
		
		if (coords.Count == 0)
			return null;
		
		// Integer Random.Range excludes the upper bound, so any valid tile can be chosen as the
		// anchor.
		int idx = Random.Range(0, coords.Count);
		Coord coord = coords[idx];
		Block tile = Tiles[coord];
		
		List<Coord> hintCoords = new List<Coord>();
		hintCoords.Add(coord);
		int count = 1;
		
		Tiles.EnumerateObjects(delegate(Block obj, int row, int col, ref bool shouldStop) {
			if (obj != null) {
				bool sameIndex = obj.Index == tile.Index;
				bool sameString = obj.String == tile.String;
				// Partners must share the anchor's Index and follow the same String rule as
				// IsMatch: equal when ShouldMatchStrings is set, different otherwise.
				bool stringsFit = ShouldMatchStrings && sameString || !ShouldMatchStrings && !sameString;
				bool sameCoord = coord.x == row && coord.y == col;
			
				if (obj.IsValid && !sameCoord && sameIndex && stringsFit) {
					hintCoords.Add(new Coord(row, col));
					count++;
				}
			
				// Scanning stops once the anchor plus its partners reach MatchCount, so fewer
				// coordinates are returned when not enough partners remain.
				if (count >= MatchCount)
					shouldStop = true;
			}
		});
		
		return hintCoords.ToArray();
	}
	
}
