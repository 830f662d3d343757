/*
 * Plays a randomly chosen board intro: every tile starts displaced and is tweened by iTween to its
 * layout centre, then OnFinishBoardIntro is raised after a computed total time. The owner must
 * assign Tiles, Layout, ScreenW and ScreenH before AnimateTiles is called. Each setup step moves
 * tiles relative to their current local positions, and each animate step reads its target centres
 * from Layout. Every variant pairs a setup that offsets the tiles with an animate step that
 * staggers their start by row and column. Update then counts the stored duration down frame by
 * frame.
 */
using UnityEngine;
using BoardKit;
using DrawingKit;

public class BoardAnimator : MonoBehaviour {

	public int animationIndex;
	public event OnFinishBoardIntro OnFinishBoardIntro;
	public AudioSource introAudio, tapAudio;
	
	private int animationCount = 15;
	/// <summary>
	/// A negative value means no intro is running. Update counts down only while the value is zero
	/// or above and raises the event on the frame it drops to zero or below, after which it stays
	/// negative.
	/// </summary>
	private float animationDuration = -1f;

	public Board<Block> Tiles { get; set; }
	public BoardLayout Layout { get; set; }
	public float ScreenW { get; set; }
	public float ScreenH { get; set; }
	
	
	void Start () {
	}
	
	void Update () {
		if(animationDuration >= 0f) {
			animationDuration -= Time.deltaTime;
			if(animationDuration <= 0f && OnFinishBoardIntro != null) {
				OnFinishBoardIntro();
			}
		}
	}
	
	public void AnimateTiles() {
		introAudio.PlayDelayed(0.3f);
		// Integer Random.Range excludes the upper bound, so an index from 0 to 14 is drawn. From
		// case 1 onward, cases come in pairs that share a setup and differ only in column delay, 0
		// or 0.2 s per column.
		animationIndex = Random.Range(0, animationCount);
		
		switch(animationIndex) {
			case 0:
				SetupTilesPreAnimation1();
				Animate1();
				break;
			case 1:
				SetupTilesPreAnimation2(1f);
				Animate2(0);
				break;
			case 2:
				SetupTilesPreAnimation2(1f);
				Animate2(0.2f);
				break;
			case 3:
				SetupTilesPreAnimation2(-1);
				Animate2(0);
				break;
			case 4:
				SetupTilesPreAnimation2(-1);
				Animate2(0.2f);
				break;
			case 5:
				SetupTilesPreAnimation3(1f);
				Animate3(0);
				break;
			case 6:
				SetupTilesPreAnimation3(1f);
				Animate3(0.2f);
				break;
			case 7:
				SetupTilesPreAnimation3(-1);
				Animate3(0);
				break;
			case 8:
				SetupTilesPreAnimation3(-1);
				Animate3(0.2f);
				break;
			case 9:
				SetupTilesPreAnimation3(1f, true);
				Animate3(0);
				break;
			case 10:
				SetupTilesPreAnimation3(1f, true);
				Animate3(0.2f);
				break;
			case 11:
				SetupTilesPreAnimation3(-1f, true);
				Animate3(0);
				break;
			case 12:
				SetupTilesPreAnimation3(-1f, true);
				Animate3(0.2f);
				break;
			case 13:
				SetupTilesPreAnimation4();
				Animate3(0);
				break;
			case 14:
				SetupTilesPreAnimation4();
				Animate3(0.2f);
				break;
			default:
				SetupTilesPreAnimation1();
				Animate1();
				break;
		}
	}
	
	/* ============================================================
	 * ANIMATION 1 
	 * ============================================================ */
	
	void SetupTilesPreAnimation1() {
		Tiles.EnumerateObjects(delegate (Block obj, int row, int col, ref bool shouldStop) 
		{
			Transform tf = obj.GameObject.transform;
			// Lifts each tile a full screen height above its resting spot, so it drops in from
			// above.
			tf.localPosition = new Vector3(tf.localPosition.x, tf.localPosition.y + ScreenH, tf.localPosition.z);
		});
	}
	
	void Animate1() {
		float time = 2f;
		Tiles.EnumerateObjects(delegate (Block obj, int row, int col, ref bool shouldStop) 
		{
			// Later rows and columns wait longer, so the tiles cascade diagonally; for example,
			// row 2, col 3 starts after 0.4 + 0.75 = 1.15 s.
			float delay = (row*0.2f) + (col * 0.25f);
			// Target depth grows by 20 per row, so tiles in later rows get a larger z.
			Vector3 tfPos = new Vector3(Layout.CenterForCoord(new Coord(row, col)).x, Layout.CenterForCoord(new Coord(row, col)).y, row*20f);
			iTween.MoveTo(obj.GameObject, iTween.Hash("position", tfPos, "islocal", true, "time", time, "delay", delay, "easetype", iTween.EaseType.easeOutBounce));
		});
		
		// Covers the longest delay plus the tween time, with slack. For 6 rows and 4 columns it is
		// 0.2 + 2 + 1.2 + 1.0 = 4.4 s, while the last tile (row 5, col 3) ends at 1.75 + 2 = 3.75
		// s.
		animationDuration = 0.2f + time + Tiles.Rows*0.2f + Tiles.Columns*0.25f;
	}
	
	/* ============================================================
	 * ANIMATION 2
	 * ============================================================ */
	
	void SetupTilesPreAnimation2(float sign = 1f) {
		Tiles.EnumerateObjects(delegate (Block obj, int row, int col, ref bool shouldStop) 
		{
			Transform tf = obj.GameObject.transform;
			// Mathf.Sign turns any non-negative sign into 1 and a negative one into -1, so the
			// tile moves one screen height up or down. Both x and the shifted y are then doubled,
			// which spreads the tiles outward as well as off screen.
			tf.localPosition = new Vector3(tf.localPosition.x *2f, (tf.localPosition.y + Mathf.Sign(sign) * ScreenH)*2f, tf.localPosition.z);
		});
	}
	
	void Animate2(float colDelay = 0f) {
		float time = 2f;
		
		Tiles.EnumerateObjects(delegate (Block obj, int row, int col, ref bool shouldStop) 
		{
			// With colDelay 0 a whole row starts together, and only rows are staggered.
			float delay = (row*0.2f) + (col * colDelay);
			Vector3 tfPos = new Vector3(Layout.CenterForCoord(new Coord(row, col)).x, Layout.CenterForCoord(new Coord(row, col)).y, row*20f);
			iTween.MoveTo(obj.GameObject, iTween.Hash("position", tfPos, "islocal", true, "time", time, "delay", delay, "easetype", iTween.EaseType.easeOutCubic));
		});
		
		animationDuration = 0.2f + time + Tiles.Rows*0.2f + Tiles.Columns*colDelay;
	}
	
	/* ============================================================
	 * ANIMATION 3
	 * ============================================================ */
	
	void SetupTilesPreAnimation3(float sign = 1f, bool alternate = false) {
		Tiles.EnumerateObjects(delegate (Block obj, int row, int col, ref bool shouldStop) 
		{
			Transform tf = obj.GameObject.transform;
			// When alternate is set, even rows take the opposite side; with sign 1, row 0 enters
			// from the left and row 1 from the right.
			float alternateSign = alternate && row % 2 == 0 ? -1 : 1;
			
			// Shifts each tile a screen width sideways, then doubles x so the tile sits well clear
			// of the visible area.
			float x = (tf.localPosition.x + (alternateSign*Mathf.Sign(sign)) * ScreenW) * 2f;
			float y = tf.localPosition.y;
			float z = tf.localPosition.z;
		
			tf.localPosition = new Vector3(x, y, z);
			
		});
	}
	
	void Animate3(float colDelay = 0f) {
		float time = 2f;
		
		Tiles.EnumerateObjects(delegate (Block obj, int row, int col, ref bool shouldStop) 
		{
			float delay = (row*0.2f) + (col * colDelay);
			// Unlike Animate1 and Animate2, depth here grows by 20 per column.
			Vector3 tfPos = new Vector3(Layout.CenterForCoord(new Coord(row, col)).x, Layout.CenterForCoord(new Coord(row, col)).y, col*20f);
			iTween.MoveTo(obj.GameObject, iTween.Hash("position", tfPos, "islocal", true, "time", time, "delay", delay, "easetype", iTween.EaseType.easeOutBack));
		});
		
		animationDuration = 0.2f + time + Tiles.Rows*0.2f + Tiles.Columns*colDelay;
	}
	
	/* ============================================================
	 * ANIMATION 4
	 * ============================================================ */
	
	void SetupTilesPreAnimation4() {
		Tiles.EnumerateObjects(delegate (Block obj, int row, int col, ref bool shouldStop) 
		{
			Transform tf = obj.GameObject.transform;
			
			float x = 0;
			float y = 0;
			// Every tile is stacked at the board origin, with depth rising by 10 per step of row +
			// col; cases 13 and 14 then spread them outward with Animate3.
			float z = (row+col)*10f;
		
			tf.localPosition = new Vector3(x, y, z);
			
		});
	}
	
}
