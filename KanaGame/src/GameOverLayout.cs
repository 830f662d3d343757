/*
 * Lays out the game-over screen from the main camera's pixel size and sends its two buttons to
 * scene loads. Start first sets the orthographic size and stores the camera's pixel width and
 * height, which every later layout step reads, so AdjustCamera must run first. All sizes scale by
 * screenW times uiRatio: a 768-pixel-wide camera gives a factor of 1.0 and a 1536-pixel one gives
 * 2.0. BoardInputHandler turns the particles on or off through SetParticlesActive as it slides
 * this screen in or out.
 */
using UnityEngine;
using System;

/// <summary>
/// Layout for the GameOver screen
/// </summary>
public class GameOverLayout : MonoBehaviour
{
    public Transform replayButton;
    public Transform homeButton;
    public Transform title;
    public Transform cherryBlossoms;
    public Transform cherryPetals;
    public AudioSource tapAudio;
    
    private float screenW;
    private float screenH;
    private float uiRatio       = 0.0013020834f;
    private float particleRatio = 0.01953125f;
    
    // Use this for initialization
    void Start()
    {
        AdjustCamera();
        UpdateParticlesLayout();
        UpdateTitleLayout();
        UpdateButtonsLayout();
        
        replayButton.GetComponent<ButtonBehavior>().OnClick += this.OnReplayButtonClicked;
        homeButton.GetComponent<ButtonBehavior>().OnClick += this.OnHomeButtonClicked;
    }
    
    // Update is called once per frame
    void Update()
    {

    }
    
    // PUBLIC
    public void SetParticlesActive(bool active)
    {
        cherryPetals.gameObject.SetActive(active);
        cherryBlossoms.gameObject.SetActive(active);
    }
    
    // PRIVATE
    
    private void AdjustCamera()
    {
        Camera cam         = Camera.main;
        // An orthographic size of half the screen height makes the view exactly Screen.height
        // world units tall, so one unit matches one pixel vertically.
        cam.orthographicSize = Screen.height / 2.0f;
        screenW            = cam.pixelWidth;
        screenH            = cam.pixelHeight;
    }
    
    private void UpdateParticlesLayout()
    {
        // The emitters sit a quarter width either side of centre, half the height up and 400 units
        // deep. For a 1024x768 camera that gives (256, 384, 400) and (-256, 384, 400).
        float x =  screenW * 0.25f;
        float y =  screenH * 0.50f;
        float z =  400f;
        
        Vector3 scale = new Vector3(1.0f, 1.0f, 1.0f);

        cherryBlossoms.transform.localPosition = new Vector3(x, y, z);
        cherryBlossoms.transform.localScale    = scale * uiRatio * screenW;

        ParticleSystem blossom = cherryBlossoms.GetComponent<ParticleSystem>();
        // startSize follows the screen width: 768 pixels gives 15 and 1536 gives 30.
        blossom.startSize      = screenW * particleRatio;
        
        cherryPetals.transform.localPosition = new Vector3(-x, y, z);
        cherryPetals.transform.localScale    = scale * uiRatio * screenW;

        // The blossom variable is reused here for the second emitter.
        blossom           = cherryPetals.GetComponent<ParticleSystem>();
        blossom.startSize = screenW * particleRatio;
    }
    
    private void UpdateTitleLayout()
    {
        float x = 0f;
        float y = screenH * 0.25f;
        float z = 0f;
        
        title.localPosition = new Vector3(x, y, z);
        title.localScale = new Vector3(1.0f, 1.0f, 1.0f) * screenW * uiRatio;
    }
    
    private void UpdateButtonsLayout()
    {
        float x = 0f;
        float y = 0f;
        float y2 = -screenH * 0.25f;
        float z = 0f;
        
        // Buttons are placed by world position, unlike the title, which is placed by local
        // position. The replay button goes at the centre and the home button a quarter of the
        // height below it.
        replayButton.position = new Vector3(x, y, z);
        // The negative x and y components flip the button on both axes. Its size is 200 times the
        // width factor.
        replayButton.localScale = new Vector3(-200.0f, -200.0f, 200.0f) * screenW * uiRatio;
        homeButton.position = new Vector3(x, y2, z);
        homeButton.localScale = new Vector3(-200.0f, -200.0f, 200.0f) * screenW * uiRatio;
    }
    
    // Event handlers
    private void OnReplayButtonClicked(GameObject obj, EventArgs args)
    {
        tapAudio.Play();
        // Scene names are passed as strings and must match scenes in the build settings.
        Application.LoadLevel("GamePlay");
    }
    
    private void OnHomeButtonClicked(GameObject obj, EventArgs args)
    {
        tapAudio.Play();
        Application.LoadLevel("MainMenu");
    }
    
    
}
