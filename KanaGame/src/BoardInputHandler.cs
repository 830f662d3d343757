/*
 * Wires the in-game pause and hint buttons and reacts to pause-screen and game-over events by
 * sliding three sibling nodes sideways with iTween. The game node rests at x 0, the pause node is
 * parked two screen widths to the left and the game-over node two widths to the right. Showing
 * either screen moves it to 0 and pushes the game node two widths to the right. Start subscribes
 * every handler and caches the layouts and controllers, so it must run before any click. Hint
 * presses are rate-limited by a countdown that Update lowers every frame.
 */
using UnityEngine;
using System;

/// <summary>
/// Handles input coming from the user: tapping buttons and
/// updates the view accordingly.
/// </summary>
public class BoardInputHandler : MonoBehaviour
{
    public GameObject pauseButton;
    public GameObject hintButton;
    public GameObject pauseNode;
    public GameObject gameNode;
    public GameObject gameOverNode;
    public AudioSource tapAudio;
    public AudioSource tapFailAudio;
    public AudioSource gameOverAudio;
    
    private GameOverLayout gameOverLayout;
    private PauseNodeLayout pauseNodeLayout;
    private BoardController boardController;
    private GameController gameController;
    private float duration = 0.3f;
    private float hintCooldown = 5.0f;
    /// <summary>
    /// Seconds left before another hint is allowed. It starts negative so the first hint is
    /// accepted at once. It keeps falling while idle, which does no harm because only its sign is
    /// checked.
    /// </summary>
    private float hintTime = -1.0f;
    
    // Use this for initialization
    void Start()
    {
        pauseButton.GetComponent<ButtonBehavior>().OnClick += OnPauseButtonClick;
        hintButton.GetComponent<ButtonBehavior>().OnClick += OnHintButtonClick;
        gameOverLayout = gameOverNode.GetComponentInChildren<GameOverLayout>();
        pauseNodeLayout = pauseNode.GetComponentInChildren<PauseNodeLayout>();
        pauseNodeLayout.OnShowGameScreen += this.OnShowGameScreen;
        boardController = gameObject.GetComponent<BoardController>();
        boardController.OnShowGameOverScreen += this.OnShowGameOverScreen;
        gameController = gameObject.GetComponent<GameController>();
        // UpdateNodes calls into pauseNodeLayout and gameOverLayout, so it has to follow the
        // lookups above.
        UpdateNodes();
    }
    
    // Update is called once per frame
    void Update()
    {
        hintTime -= Time.deltaTime;
    }
    
    void UpdateNodes()
    {
        gameNode.transform.localPosition = new Vector3(0, 0, 0);
        pauseNode.transform.localPosition = new Vector3(-2 * Screen.width, 0, 0);        
        // Particles on a parked node stay off until that node slides in.
        pauseNodeLayout.SetParticlesActive(false);

        gameOverNode.transform.localPosition = new Vector3(2 * Screen.width, 0, 0);
        gameOverLayout.SetParticlesActive(false);
    }
    
    // Event Handlers
    
    protected void OnPauseButtonClick(GameObject sender, EventArgs e)
    {
        // After game over the pause button only plays the failure sound.
        if (boardController.IsGameOver)
        {
            tapFailAudio.Play();
            return;
        }
        
        tapAudio.Play();
        pauseNodeLayout.SetParticlesActive(true);
        
        iTween.MoveTo(pauseNode, new Vector3(0, 0, 0), duration);
        iTween.MoveTo(gameNode, new Vector3(2 * Screen.width, 0, 0), duration);
    }
    
    protected void OnHintButtonClick(GameObject sender, EventArgs e)
    {
        // With hintCooldown 5, a hint at t=0 sets hintTime to 5. Presses until about t=5 fail, and
        // after that the countdown reaches 0 or below and the next press is accepted.
        if (boardController.IsGameOver || hintTime > 0)
        {
            tapFailAudio.Play();
            return;
        }
        
        tapAudio.Play();
        hintTime = hintCooldown;
        gameController.ShowNextHint();
    }
    
    protected void OnShowGameOverScreen()
    {
        gameOverAudio.Play();
        gameOverLayout.SetParticlesActive(true);
        // The game-over node slides in from the right while the game node slides off to the right,
        // using the same 0.3 s duration.
        iTween.MoveTo(gameOverNode, new Vector3(0, 0, 0), duration);
        iTween.MoveTo(gameNode, new Vector3(2 * Screen.width, 0, 0), duration);
    }
    
    protected void OnShowGameScreen()
    {
        // Undoes OnPauseButtonClick by moving the game node back to 0 and the pause node back to
        // its parked spot. Particles are switched off at once, not after the tween.
        iTween.MoveTo(gameNode, new Vector3(0, 0, 0), duration);
        iTween.MoveTo(pauseNode, new Vector3(-2 * Screen.width, 0, 0), duration);
        pauseNodeLayout.SetParticlesActive(false);
    }
}
