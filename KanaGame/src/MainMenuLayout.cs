/*
 * Lays out the main menu with the same camera-relative sizing as the other menu screens, then
 * makes sure one music player lasts across scenes. Start runs AdjustCamera first because the
 * particle, title and button steps read the pixel size it stores. SetupMusic either creates the
 * player from a prefab or reuses the one already carried over, reapplying the saved music volume
 * in that case. The play and settings buttons load other scenes by name.
 */
using UnityEngine;
using System;

/// <summary>
/// Layout for the main menu
/// </summary>
public class MainMenuLayout : MonoBehaviour
{
    public Transform playButton;
    public Transform settingsButton;
    public Transform title;
    public Transform cherryBlossoms;
    public Transform cherryPetals;
    public AudioSource tapAudio;
    public GameObject musicPlayerPrefab;
    
    private float screenW;
    private float screenH;
    private GameObject musicPlayer;
    private float uiRatio       = 0.0013020834f;
    private float particleRatio = 0.01953125f;
    
    void Awake()
    {
    }
    
    // Use this for initialization
    void Start()
    {
        AdjustCamera();
        UpdateParticlesLayout();
        UpdateTitleLayout();
        UpdateButtonsLayout();
        SetupMusic();
        playButton.GetComponent<ButtonBehavior>().OnClick += this.OnPlayButtonClicked;
        settingsButton.GetComponent<ButtonBehavior>().OnClick += this.OnSettingsButtonClicked;
    }
    
    // PRIVATE
    
    private void AdjustCamera()
    {
        Camera cam         = Camera.main;
        // Half the screen height as orthographic size gives one world unit per vertical pixel.
        // Every menu layout sets this same value.
        cam.orthographicSize = Screen.height / 2.0f;
        screenW            = cam.pixelWidth;
        screenH            = cam.pixelHeight;
    }
    
    private void UpdateParticlesLayout()
    {
        // The emitters sit at plus and minus a quarter width, half the height up and 400 units
        // deep. On a 1024x768 camera that is x = ±256, y = 384.
        float x =  screenW * 0.25f;
        float y =  screenH * 0.50f;
        float z =  400f;
        
        Vector3 scale = new Vector3(1.0f, 1.0f, 1.0f);

        cherryBlossoms.transform.localPosition = new Vector3(x, y, z);
        cherryBlossoms.transform.localScale    = scale * uiRatio * screenW;

        ParticleSystem blossom = cherryBlossoms.GetComponent<ParticleSystem>();
        // 768 pixels wide gives a particle startSize of 15.
        blossom.startSize      = screenW * particleRatio;
        
        cherryPetals.transform.localPosition = new Vector3(-x, y, z);
        cherryPetals.transform.localScale    = scale * uiRatio * screenW;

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
        
        playButton.position = new Vector3(x, y, z);
        // The negative x and y components flip the button on both axes. On a 768-wide camera the
        // scale is (-200, -200, 200).
        playButton.localScale = new Vector3(-200.0f, -200.0f, 200.0f) * screenW * uiRatio;
        settingsButton.position = new Vector3(x, y2, z);
        settingsButton.localScale = new Vector3(-200.0f, -200.0f, 200.0f) * screenW * uiRatio;
    }
    
    private void SetupMusic()
    {        
        // The tag search finds a player kept from an earlier scene, because the one created below
        // is marked to survive scene loads.
        GameObject[] musics = GameObject.FindGameObjectsWithTag("MusicPlayer");
    
	if(musics.Length == 0)
        {
            // On the first visit the prefab is created at the origin and kept across loads. Its
            // volume is not set here.
            musicPlayer = Instantiate(musicPlayerPrefab, new Vector3(0.0f, 0.0f, 0.0f), Quaternion.identity) as GameObject;
            DontDestroyOnLoad(musicPlayer);
        }
        else
        {
            // On later visits the first tagged player is reused. Only its first child AudioSource
            // gets the saved music volume, so a changed setting takes effect on return.
            musicPlayer = musics[0];
            AudioSource audio = musicPlayer.GetComponentInChildren<AudioSource>();
            audio.volume = Settings.LoadSettings().Music;
        }       
    }
    
    // Event handlers
    private void OnPlayButtonClicked(GameObject obj, EventArgs args)
    {
        tapAudio.Play();
        Application.LoadLevel("GamePlay");
    }
    
    private void OnSettingsButtonClicked(GameObject obj, EventArgs args)
    {
        tapAudio.Play();
        // Scene names must match scenes in the build settings.
        Application.LoadLevel("SetupMenu");
    }
}
