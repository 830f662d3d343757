/*
 * Builds and runs the board screen. It sizes an orthographic camera to pixel units, derives tile
 * size and row count from the screen size and saved settings, creates the tiles, and wires the
 * animators and GameController to them. The order of calls in Start matters, because each step
 * reads fields the previous one filled: tileSize before the panel layout, layout before tile
 * placement and BoardAnimator, and TileAnimator before GameController. Taps are ignored until the
 * intro reports it has finished. After that, each tap is mapped to a board coordinate and passed
 * to GameController, whose score and game-over events update the labels and run the fireworks.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

using BoardKit;
using DrawingKit;
using Rect = UnityEngine.Rect;

public class BoardController : MonoBehaviour
{
	public event OnShowGameOverScreen OnShowGameOverScreen;
	
	// the rest setup in the editor
	public Transform tilePrefab;
	public Material[] materials;
	public GameObject pauseButton, hintButton, scoreLabel, turnsLabel, scoreValue, turnsValue;
	public GameObject fireworks;
	public AudioSource fireworksAudio;
	
	/// <summary>
	/// Panel sizes are fractions of screen width; buttonsPanelRatio is the height of the top strip
	/// that is removed from the play area.
	/// </summary>
	private float buttonRatio = 0.125f;
	private float buttonMarginRatio = 0.015625f;
	private float buttonsPanelRatio = 0.15625f;	
	private float fireworksRatio = 0.003125f;
	/// <summary>
	/// Gap between tiles, and at the outer edges, as a fraction of tile size.
	/// </summary>
	private float spacingRatio = 0.2f;
	
	// the rest initialized at Start()
	private float tileScale, tileSize;
	private BoardLayout layout;
	private int rows, cols, matchCount;
	/// <summary>
	/// isInitialized stays false until HideOffScreenTiles runs at the end of the board intro, and
	/// it gates tap handling.
	/// </summary>
	private bool isFaceUp, isInitialized;
	
	private float screenH, screenW;
	private Rect gameRect;
	
	private Settings settings;
	
	private BoardAnimator boardAnimator;
	private TileAnimator tileAnimator;
	private GameController gameController;
	
	public Board<Block> Tiles;
	public bool IsGameOver;

	void Start ()
	{
		AdjustCamera();
		LayoutUpperPanel();
		GenerateTiles();
		SetupBoardAnimator();
		SetupTileAnimator();
		SetupGameController();
		SetupFireworks();
		// The intro runs last, after every component has its tiles and layout; IsGameOver is reset
		// afterwards.
		boardAnimator.AnimateTiles();
		IsGameOver = false;
	}
	
	void Update ()
	{
	}

	void OnMouseUpAsButton ()
	{
		if (!isInitialized)
			return;
		
		BoxCollider boxCollider = gameObject.GetComponent<BoxCollider>();

		// The mouse position in pixels is turned into world space and then into this object's
		// local space, the frame the layout is centred in, so CoordAtPoint can map it directly.
		Vector3 tapPosition = Input.mousePosition;
		tapPosition = Camera.main.ScreenToWorldPoint(tapPosition);
		tapPosition = boxCollider.transform.InverseTransformPoint(tapPosition);
		
		Coord coord = layout.CoordAtPoint(new PointF(tapPosition.x, tapPosition.y));
		Block tile = Tiles[coord];
		
		if (tile == null || !tile.IsValid)
			return;

		// render selection
		gameController.AddCoord(coord);
	}
	
	void AdjustCamera()
	{
		Camera cam = Camera.main;
		// Using half the screen height as the orthographic size makes one world unit equal one
		// pixel, with the origin at screen centre; all later pixel maths relies on this.
		cam.orthographicSize = Screen.height * 0.5f;
		
		screenW = cam.pixelWidth;
		screenH = cam.pixelHeight;
		
		gameRect = GetGameRect();

		settings = Settings.LoadSettings();
		
		// Settings enums are cast to integers: MatchType gives the number of selected tiles
		// GameController treats as a full set, and BoardType gives the column count.
		matchCount = (int)settings.MatchType;
		isFaceUp = settings.IsFaceUp;
		cols = (int)settings.BoardType;
		
		tileSize = GetTileSize();

		// Rows depend on tileSize, so GetTileSize must run first.
		rows = GetRowsCount();	
	
		// The game rect is the screen minus the top panel, so its centre lies below the screen
		// centre and the board is shifted down by half the panel height.
		transform.position = new Vector3(gameRect.center.x, gameRect.center.y, 0);
	}

	float GetTileSize ()
	{
		// Fits cols tiles plus cols + 1 gaps of 0.2 tile across the width; for 640 pixels and 4
		// columns this gives 640 / (4 + 5 * 0.2) = 128.
		return screenW / (cols + (cols + 1) * spacingRatio);
	}
	
	int GetRowsCount ()
	{
		// Counts the rows that fit in the game height after one leading gap, each row taking a
		// tile plus a gap, and truncates. For a 640 by 960 screen the height is 960 - 100 = 860,
		// giving (860 - 25.6) / 153.6 = 5.43, so 5 rows.
		return (int)((gameRect.height - tileSize * spacingRatio) / (tileSize * (1 + spacingRatio)));
	}
	
	Rect GetGameRect ()
	{
		float gameH = screenH - screenW * buttonsPanelRatio;
		// Starts at the bottom-left corner of the screen in world units, spans the full width, and
		// stops below the button panel.
		return new Rect(-screenW * 0.5f, -screenH * 0.5f, screenW, gameH);
	}
	
	void SetupLayout ()
	{
		float tileSpacing = tileSize * spacingRatio;
		layout = new BoardLayout(rows, cols, tileSize, tileSize);
		layout.SetSpacing(tileSpacing, tileSpacing);
		layout.CenterPoint = new PointF(0, 0);

		RectF bounds = layout.Frame;
		BoxCollider boxCollider = gameObject.GetComponent<BoxCollider>();
		// The collider is sized to the layout's frame, so mouse events only arrive for taps over
		// the tile area.
		boxCollider.size = new Vector3(bounds.w, bounds.h, 1);
	}

	void LayoutUpperPanel ()
	{
		MeshRenderer pauseMR = pauseButton.GetComponent<MeshRenderer>();
		
		// This scale makes the pause button's half width equal half of buttonRatio times the
		// screen width. It is measured from the pause button alone and applied to every button and
		// label.
		float buttonScale = 0.5f * buttonRatio * screenW / pauseMR.bounds.extents.x;
		
		LayoutPanelButtons(buttonScale);

		LayoutPanelLabels(buttonScale);
	}

	void LayoutPanelButtons(float scale)
	{
		float w = screenW * 0.5f;
		float h = screenH * 0.5f;
		float spacedTileSize = spacingRatio * tileSize;
		float buttonSize = 0.5f * buttonRatio * screenW;
		// Distance from the top edge to a button centre: the margin plus half a button.
		float buttonEdge = (buttonMarginRatio + 0.5f * buttonRatio) * screenW;
		// Buttons sit one tile gap in from the side edges, with their centres half a button
		// further in.
		float leftX = spacedTileSize + buttonSize - w;
		float rightX = w - spacedTileSize - buttonSize;
		float posY = h - buttonEdge;

		pauseButton.transform.localPosition = new Vector3(leftX, posY, 0);
		pauseButton.transform.localScale *= scale;
		pauseButton.GetComponent<ButtonBehavior>().UpdateLayout();
		
		hintButton.transform.localPosition = new Vector3(rightX, posY, 0);
		hintButton.transform.localScale *= scale;
		hintButton.GetComponent<ButtonBehavior>().UpdateLayout();
	}

	void LayoutPanelLabels(float scale)
	{
		float h = screenH * 0.5f;
		
		float posYLabel = h - screenW * buttonMarginRatio;
		float posYValue = h - screenW * (buttonsPanelRatio - buttonMarginRatio);
		// Label columns sit a quarter of the width left after removing two panel-ratio strips,
		// mirrored about the centre; for 640 pixels that is ±110.
		float posXRight = 0.25f * screenW * (1 - 2 * buttonsPanelRatio);
		float posXLeft = -posXRight;
		
		scoreLabel.transform.localPosition = new Vector3(posXLeft, posYLabel, 0);
		scoreLabel.transform.localScale *= scale;
		
		turnsLabel.transform.localPosition = new Vector3(posXRight, posYLabel, 0);
		turnsLabel.transform.localScale *= scale;
		
		scoreValue.transform.localPosition = new Vector3(posXLeft, posYValue, 0);
		scoreValue.transform.localScale *= scale;
		
		turnsValue.transform.localPosition = new Vector3(posXRight, posYValue, 0);
		turnsValue.transform.localScale *= scale;
	}

	void GenerateTiles ()
	{
		Tiles = new KanaFactory(rows, cols).GenerateRandomKana();
		
		// Materials are stored in back/front pairs. A random pair index is drawn with an exclusive
		// upper bound, so an unpaired last material is never chosen.
		int matIdx = UnityEngine.Random.Range (0, materials.Length / 2);
		Material frontMat = materials[2*matIdx + 1];
		Material backMat = materials[2*matIdx];
		Material[] mats = {backMat, frontMat};
		
		// The layout must exist before the tiles are placed, since their positions come from its
		// tile centres.
		SetupLayout();
		
		BlockFactory blockFactory = gameObject.GetComponent<BlockFactory>();
		blockFactory.Prefab = tilePrefab;
		blockFactory.Parent = transform;
		
		for (int row = 0; row < rows; row++) {
			for (int col = 0; col < cols; col++) {
				PointF pf = layout.CenterForCoord(new Coord(row, col));
				Vector3 v = new Vector3(pf.x, pf.y, 0);
				
				blockFactory.AddTileGameObject(Tiles[row, col], v, tileSize, mats);
			}
		}
		
		// This second pass runs only after every tile object has been created.
		for (int row = 0; row < rows; row++) {
			for (int col = 0; col < cols; col++) {
				blockFactory.AdjustRomajiScale(Tiles[row, col]);
				
				// In face-down mode each tile is turned about the y axis to show its back.
				if (!isFaceUp)
					Tiles[row, col].GameObject.transform.rotation = Quaternion.Euler(0, 180.1f, 0);
			}
		}
	}

	void SetupTileAnimator ()
	{
		tileAnimator = gameObject.GetComponent<TileAnimator>();
		tileAnimator.ScreenW = screenW;
		tileAnimator.ScreenH = screenH;
		tileAnimator.TileSize = tileSize;
		
		tileAnimator.Tiles = Tiles;
		tileAnimator.IsFaceUp = isFaceUp;
		
		// The scale is read from the first tile after BlockFactory has created it, so the board
		// needs at least one row and one column.
		tileAnimator.DefaultTileScale = Tiles[0, 0].GameObject.transform.localScale;
	}
	
	void SetupBoardAnimator ()
	{
		boardAnimator = gameObject.GetComponent<BoardAnimator>();
		boardAnimator.Tiles = Tiles;
		boardAnimator.Layout = layout;
		boardAnimator.ScreenW = screenW;
		boardAnimator.ScreenH = screenH;
		
		// HideOffScreenTiles is called when the intro ends, and that is also what enables taps.
		boardAnimator.OnFinishBoardIntro += new OnFinishBoardIntro(HideOffScreenTiles);
	}
	
	void SetupGameController ()
	{
		gameController = gameObject.GetComponent<GameController>();
		gameController.Tiles = Tiles;
		gameController.MatchCount = matchCount;
		gameController.IsFaceUp = isFaceUp;
		gameController.tileAnimator = tileAnimator;
		
		// When both configured game types are equal, matched tiles need equal strings; otherwise
		// they need different ones.
		gameController.ShouldMatchStrings = settings.GameType1 == settings.GameType2;

		gameController.OnScore += DisplayScore;
		gameController.OnGameOver += ShowGameOverScreenCtr;
	}
	
	void SetupFireworks ()
	{
		ParticleEmitter pEmitter = fireworks.GetComponent<ParticleEmitter>();
		
		pEmitter.enabled = false;
		pEmitter.emit = false;
		
		// Every size, energy and velocity is scaled by screenW * fireworksRatio, that is screenW /
		// 320, so a 640-pixel screen doubles them; minSize becomes 150, for example.
		pEmitter.minSize = 75f * screenW * fireworksRatio;
		pEmitter.maxSize = 100f * screenW * fireworksRatio;
		pEmitter.minEnergy = 0.15f * screenW * fireworksRatio;
		pEmitter.maxEnergy = 2f * screenW * fireworksRatio;
		pEmitter.localVelocity = new Vector3(0, 50, 0) * screenW * fireworksRatio;
		pEmitter.rndVelocity = new Vector3(200, 200, 200) * screenW * fireworksRatio;
	}
	
	void StartFireworks()
	{
		fireworks.SetActive(true);
		ParticleEmitter pEmitter = fireworks.GetComponent<ParticleEmitter>();
		
		pEmitter.enabled = true;
		pEmitter.emit = true;
		
		fireworksAudio.Play();
	}
	
	void StopFireworks()
	{
		fireworks.SetActive(false);
		ParticleEmitter pEmitter = fireworks.GetComponent<ParticleEmitter>();
		
		pEmitter.enabled = false;
		pEmitter.emit = false;
	}
	
	IEnumerator ShowGameOverScreen ()
	{
		// Fires twice, two seconds apart, giving four seconds of fireworks before the game-over
		// screen event is raised.
		for (int i = 0; i < 2; i++) {
			StartFireworks();
			yield return new WaitForSeconds(2f);
		}
		
		StopFireworks();
		
		if (OnShowGameOverScreen != null)
			OnShowGameOverScreen();
		
	}
	
	void DisplayScore (int score, int totalScore, int turns)
	{
		scoreValue.GetComponent<DynamicText>().SetText(totalScore.ToString());
		turnsValue.GetComponent<DynamicText>().SetText(turns.ToString());
	}
	
	void ShowGameOverScreenCtr ()
	{
		IsGameOver = true;
		// The coroutine is started by name, so renaming ShowGameOverScreen breaks this call
		// without a compile error.
		StartCoroutine("ShowGameOverScreen");
	}
	
	void HideOffScreenTiles()
	{
		isInitialized = true;
		Tiles.EnumerateObjects(delegate(Block obj, int row, int col, ref bool shouldStop) {
			// Blocks that are present but not valid stay in place during the intro and are
			// dismissed at once when it ends.
			if(obj != null && !obj.IsValid)
				tileAnimator.DismissTile(obj.GameObject, 0f);
		});
	}
	
}
