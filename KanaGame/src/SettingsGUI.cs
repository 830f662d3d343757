/*
 * Draws a scrollable settings screen with Unity's immediate-mode GUI and keeps it in step with a
 * stored Settings object. Start sizes the orthographic camera to the screen in pixels, places two
 * particle emitters from that size, then loads the settings into int and float fields. The sliders
 * and selection grids edit those fields directly. Each OnGUI pass rebuilds the layout from them
 * and, if any control changed, writes them back and saves; the DONE button also saves before
 * loading the main menu scene.
 */
using UnityEngine;

using BoardKit;
using DrawingKit;
using Rect = UnityEngine.Rect;

public class SettingsGUI : MonoBehaviour {
	public Transform cherryBlossoms;
	public Transform cherryPetals;
	
	public GUIStyle titleLabelStyle;
	public GUIStyle sectionLabelStyle;
	public GUIStyle labelStyle;
	
	public Font font;

	/// <summary>
	/// Camera pixel size captured once in AdjustCamera; every position, margin and font size below
	/// is scaled from it, so AdjustCamera must run before UpdateParticlesLayout.
	/// </summary>
	private float screenW, screenH;
 	
	private float        uiRatioM1 = 0.02f;      // margin1 ratio
	private float        uiRatioM2 = 0.04f;      // margin2 ratio	
	/// <summary>
	/// Multiplied by screen width; at a width of 768, the emitter scale comes to about 1.0 and the
	/// particle start size to 15.
	/// </summary>
	private float        particleUIRatio = 0.0013020834f;
	private float        particleRatio = 0.01953125f;
	
	/// <summary>
	/// These are grid indices, not enum values; LoadSettings and SaveSettings convert with fixed
	/// offsets that must stay matched.
	/// </summary>
	private int gameType1;
	private int gameType2;
	private int tileDisplay;
	private int matchCount;
	private int difficulty;
	private int boardSize;
	
	private float musicValue = 0.25f;
	private float sfxValue = 0.25f;
	
	private Vector2 scrollViewVector = Vector2.zero;

	private Settings settings;

	public string longString = "This is a long-ish string";
 	
	void Start() {
		AdjustCamera();
		UpdateParticlesLayout ();
		LoadSettings();
	}
	
 	void Update () {
	}
	
	void OnGUI() {
		SetupArea();
	}	
	
	void AdjustCamera() {
		Camera mainCamera = Camera.main;
		// Half the pixel height as orthographic size makes one world unit one pixel, so the
		// emitter positions below can be given in pixels.
		mainCamera.orthographicSize = Screen.height * 0.5f;
		screenW = mainCamera.pixelWidth;
		screenH = mainCamera.pixelHeight;
	}
	
	void UpdateParticlesLayout () {
		// The emitters sit a quarter of the width either side of centre, on the top edge.
		float dx = screenW * 0.25f;
		float dy = screenH * 0.5f;
		
		float z = 400;
		Vector3 vectorOneValue = new Vector3 (1.0f, 1.0f, 1.0f);
		
		cherryBlossoms.transform.localPosition = new Vector3 (dx, dy, z);
		cherryBlossoms.transform.localScale = vectorOneValue * particleUIRatio * screenW;
		
		ParticleSystem particles = cherryBlossoms.GetComponent<ParticleSystem>();
		particles.startSize = screenW * particleRatio;
		
		cherryPetals.transform.localPosition = new Vector3 (-dx, dy, z);
		cherryPetals.transform.localScale = vectorOneValue * particleUIRatio * screenW;
		
		particles = cherryPetals.GetComponent<ParticleSystem>();
		particles.startSize = screenW * particleRatio;
	}
	
	void LoadSettings() {
		settings = Settings.LoadSettings();
		
		musicValue = settings.Music;
		sfxValue = settings.Sfx;
		gameType1 = (int)settings.GameType1;
		gameType2 = (int)settings.GameType2;
		// Index 0 is the "Face Up" grid entry, index 1 "Face Down".
		tileDisplay = (settings.IsFaceUp) ? 0 : 1;
		// Offsets turn enum values into indices; for example, a match value of 2 gives index 0, a
		// difficulty of 3 gives index 0 because that scale is reversed, and a board value of 4
		// gives index 0.
		matchCount = (int)settings.MatchType - 2;
		difficulty = 3 - (int)settings.Difficulty;
		boardSize = (int)settings.BoardType - 4;
	}
	
	void SaveSettings() {
		settings.Music = musicValue;
		settings.Sfx = sfxValue;
		settings.GameType1 = (GameType)gameType1;
		settings.GameType2 = (GameType)gameType2;
		// Exact inverse of the mappings in LoadSettings.
		settings.IsFaceUp = tileDisplay == 0;
		settings.MatchType = (MatchType)(matchCount + 2);
		settings.Difficulty = (GameDifficulty)(3 - difficulty);
		settings.BoardType = (GameBoardType)(boardSize + 4);
		
		settings.SaveSettings();
	}
	
	void SetupTitle() {
		GUILayout.Label("Settings");
	}

	void SetupArea() {
		float margin1 = screenW * uiRatioM1;
		float margin2 = screenW * uiRatioM2;

		// create a box as a background
		Rect bgQuad = new Rect(margin1, margin1, screenW - (margin1 * 2.0f), screenH - (margin1 * 2.0f));
		GUI.Box(bgQuad, string.Empty);
		
		// The layout area is inset by the larger margin so it sits inside the background box.
		GUILayout.BeginArea(new Rect(margin2, margin2, screenW - (margin2 * 2.0f), screenH - (margin2 * 2.0f)));
		
		GUILayoutOption widthOption = GUILayout.Width(screenW - (margin2 * 2.0f));
		GUILayoutOption heightOption = GUILayout.Height(screenH - (margin2 * 2.0f));
		scrollViewVector = GUILayout.BeginScrollView(scrollViewVector, widthOption, heightOption);
		
		GUILayout.BeginVertical();
		
		SetupTitle();
		SetupSliders();
		// Styles change the shared GUI.skin, so order matters: the section style is set after the
		// sliders so the following section labels use it.
		SetSectionTitleStyle();
		SetButtonsStyle();
		SetupKanaMatchingSection();
		SetupTileDisplaySection();
		SetupMatchCountSection();
		SetupDifficultySection();
		SetupBoardSizeSection();
		SetupDoneButton();

		GUILayout.EndVertical();	

		GUILayout.EndScrollView();
		
		GUILayout.EndArea();
		
		// GUI.changed is set when any control changed its value during this pass, so each edit is
		// saved at once, not only on DONE.
		if(GUI.changed) {
			SaveSettings();
		}
	}
	
	void SetupMusicSection() {
		SetSliderLabelStyle ();

		GUILayout.BeginVertical();
		GUILayout.Label("Music");
		
		GUILayout.BeginHorizontal();
		GUILayout.FlexibleSpace();
		musicValue = GUILayout.HorizontalSlider(musicValue, 0.0f, 1.0f, GUILayout.Width(screenW * 0.35f));
		GUILayout.FlexibleSpace();
		GUILayout.EndHorizontal();

		GUILayout.EndVertical();		
	}

	void SetupSFXSection() {
		SetSliderLabelStyle ();
			
		GUILayout.BeginVertical();
		GUILayout.Label("SFX");
		
		GUILayout.BeginHorizontal();
		GUILayout.FlexibleSpace();
		sfxValue = GUILayout.HorizontalSlider(sfxValue, 0.0f, 1.0f, GUILayout.Width(screenW * 0.35f));
		GUILayout.FlexibleSpace();
		GUILayout.EndHorizontal();

		GUILayout.EndVertical();
	}
	
	void SetupSliders() {
		GUILayout.BeginHorizontal();
		SetupMusicSection();
		SetupSFXSection();
		GUILayout.EndHorizontal();
	}

	void SetupKanaMatchingSection () {
		string[] kanaTypes1 = new string[] {"Hiragana", "Katakana"};
		string[] kanaTypes2 = new string[] {"Hiragana", "Katakana", "Romaji"};
		
		GUILayout.BeginVertical();
		GUILayout.Label("Kana Matching");
		
		GUILayout.BeginHorizontal();
		// Both grids put the same kinds at indices 0 and 1, so equal indices mean the same kind is
		// chosen on both sides.
		gameType1 = GUILayout.SelectionGrid(gameType1, kanaTypes1, 1);
		GUILayout.Label (" & ");
		gameType2 = GUILayout.SelectionGrid(gameType2, kanaTypes2, 1);
		GUILayout.EndHorizontal();
		
		GUILayout.EndVertical();		
	}

	void SetupTileDisplaySection () {
		// When both kinds match, the tile display is forced to face down and its grid is hidden.
		if (gameType1 == gameType2) {
			tileDisplay = 1;
		} else {
			string[] tileDisplayTypes = new string[] {"Face Up", "Face Down"};
			
			GUILayout.BeginVertical();
			GUILayout.Label("Tile Display");	
			tileDisplay = GUILayout.SelectionGrid(tileDisplay, tileDisplayTypes, 2);		
			GUILayout.EndVertical();
		}
	}

	void SetupMatchCountSection () {
		// When the kinds differ, the match count is forced to index 0, which saves as a match
		// value of 2.
		if (gameType1 != gameType2) {
			matchCount = 0;
		} else {
			string[] matchTypes = new string[] {"Match 2", "Match 3", "Match 4"};
			
			GUILayout.BeginVertical();
			GUILayout.Label("Match Count");		
			matchCount = GUILayout.SelectionGrid(matchCount, matchTypes, 3);		
			GUILayout.EndVertical();
		}
	}

	void SetupDifficultySection () {
		string[] difficultyTypes = new string[] {"Easy", "Normal", "Hard"};
		
		GUILayout.BeginVertical();
		GUILayout.Label("Difficulty");		
		difficulty = GUILayout.SelectionGrid(difficulty, difficultyTypes, 3);		
		GUILayout.EndVertical();
	}

	void SetupBoardSizeSection () {
		string[] boardSizeTypes = new string[] {"Small", "Medium", "Large"};
		
		GUILayout.BeginVertical();
		GUILayout.Label("Board Size");		
		boardSize = GUILayout.SelectionGrid(boardSize, boardSizeTypes, 3);		
		GUILayout.EndVertical();
	}

	void SetupDoneButton () {
		GUILayout.Space(10.0f);
		if(GUILayout.Button("DONE!")) {
			SaveSettings();
			Application.LoadLevel("MainMenu");	
		}
	}
	
	void SetTitleStyle() {
		GUI.skin.label.alignment = TextAnchor.MiddleCenter;
		// The font size scales 24 points at a width of 320; a width of 640 gives 48.
		GUI.skin.label.fontSize = (int)(screenW * 24.0f / 320f);
		GUI.skin.label.fontStyle = FontStyle.Bold;
	}

	void SetSliderLabelStyle() {
		GUI.skin.label.alignment = TextAnchor.MiddleCenter;
		GUI.skin.label.fontSize = (int)(screenW * 20.0f / 320f);
		GUI.skin.label.fontStyle = FontStyle.Normal;
	}

	void SetButtonsStyle () {
		GUI.skin.button.fontSize = (int)(screenW * 20.0f / 320.0f);
		GUI.skin.button.fontStyle = FontStyle.Normal;
	}

	void SetSectionTitleStyle() {
		GUI.skin.label.alignment = TextAnchor.MiddleCenter;
		GUI.skin.label.fontSize = (int)(screenW * 20.0f / 320.0f);
		GUI.skin.label.fontStyle = FontStyle.Bold;
	}
}
