/*
 * Stores the game options and persists them in PlayerPrefs as a Base64 string of fixed-order
 * binary fields. SaveSettings writes the eight properties in sequence, and LoadSettings reads them
 * back in that same order. Adding or reordering a field must therefore change both methods
 * together. A missing, empty or unreadable stored value yields the defaults from SetupDefaults.
 */
using System;
using System.IO;
using UnityEngine;

[System.Serializable]
public class Settings
{
	private const string kSettingsKey = "kSettingsKey";
	
	public Settings()
	{
		SetupDefaults();
	}
	
	public static Settings DefaultSettings()
	{
		return new Settings();
	}
	
	public static Settings LoadSettings()
	{
		if (PlayerPrefs.HasKey(kSettingsKey))
		{
			string serialized = PlayerPrefs.GetString(kSettingsKey);
			
			if (serialized != null && serialized != string.Empty)
			{
				// A truncated or malformed string throws during Base64 decoding or a read, and
				// that falls back to defaults instead of returning a partly filled object.
				try
				{
					MemoryStream stream = new MemoryStream(Convert.FromBase64String(serialized));
					BinaryReader reader = new BinaryReader(stream);
					Settings settings = new Settings();
					// Enums are stored as their int values, so renumbering an enum changes what
					// previously saved settings mean.
					settings.Difficulty = (GameDifficulty)reader.ReadInt32();
					settings.BoardType = (GameBoardType)reader.ReadInt32();
					settings.MatchType = (MatchType)reader.ReadInt32();
					settings.GameType1 = (GameType)reader.ReadInt32();
					settings.GameType2 = (GameType)reader.ReadInt32();
					settings.IsFaceUp = reader.ReadBoolean();
					settings.Music = reader.ReadSingle();
					settings.Sfx = reader.ReadSingle();
					return settings;
				}
				catch (Exception)
				{
					return DefaultSettings();
				}
			}
		}
		
		return DefaultSettings();
	}
	
	public void SaveSettings()
	{
		MemoryStream stream = new MemoryStream();
		BinaryWriter writer = new BinaryWriter(stream);
		writer.Write((int)Difficulty);
		writer.Write((int)BoardType);
		writer.Write((int)MatchType);
		writer.Write((int)GameType1);
		writer.Write((int)GameType2);
		writer.Write(IsFaceUp);
		writer.Write(Music);
		writer.Write(Sfx);
		// Flush before ToArray so every buffered byte is in the stream when it is encoded.
		writer.Flush();
    	
    	string serialized = Convert.ToBase64String(stream.ToArray());
    	PlayerPrefs.SetString(kSettingsKey, serialized);
	}
	
	private void SetupDefaults()
	{
		Music = 0.25f;
		Sfx = 0.25f;
		
		Difficulty = GameDifficulty.Easy;
		BoardType = GameBoardType.Small;
        MatchType = MatchType.Match2;
        GameType1 = GameType.Hiragana;
        GameType2 = GameType.Romaji;
    	IsFaceUp = true;
	}
	
	public GameDifficulty Difficulty { get; set; }
    public GameBoardType BoardType { get; set; }
    public MatchType MatchType { get; set; }
    public GameType GameType1 { get; set; }
    public GameType GameType2 { get; set; }
    public bool IsFaceUp { get; set; }
    public float Music { get; set; }
    public float Sfx { get; set; }
}
