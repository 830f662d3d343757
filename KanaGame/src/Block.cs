/*
 * Holds the state of one board tile: its visibility, face-up and selection flags, its scene
 * object, and the text and game type it shows.
 */
using System;
using UnityEngine;

public class Block
{
    public Block()
    {
        IsVisible = true;
        IsFaceUp = false;
        IsSelected = false;
        GameObject = null;
    	// An Index of -1 marks an unassigned block, so IsValid stays false until a real index is
    	// set.
    	Index = -1;
        String = string.Empty;
        Type = GameType.Hiragana;
    }
    
    public bool IsVisible { get; set; }
    public bool IsFaceUp { get; set; }
    public bool IsSelected { get; set; }
    
    public GameObject GameObject { get; set; }
	public int Index { get; set; }
    public string String { get; set; }
    public GameType Type { get; set; }
    
    public bool IsValid
    {
    	get {
    		return Index >= 0;
    	}
    }
}
