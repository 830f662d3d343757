/*
 * Lays out the settings screen at start-up, converting fixed UI-pixel sizes to the actual screen
 * width, and binds the saved settings to its sliders and multi-state buttons. Start runs the
 * layout steps in a chain: the camera fixes the screen size, the title row places the sliders, and
 * the sliders place the button rows. Then it caches the controls and fills them from Settings.
 * Each frame, Update shows one of the two mode rows depending on whether the two block types
 * match. The back button writes the controls back to Settings and returns to the main menu.
 */
using UnityEngine;

public class SetupNodeLayout : MonoBehaviour
{
    /// <summary>
    /// Multiplying a UI-pixel size by screenW * uiRatio gives screen units; on a 640-pixel-wide
    /// screen the factor is 2, so a 40-unit button becomes 80 pixels tall.
    /// </summary>
    const float uiRatio = 0.003125f; // in respect to the width of the screen
    const float particleUIRatio = 0.0013020834f; // in respect to the width of the screen
    const float particleRatio = 0.01953125f; // in respect to the width of the screen

    const float horizMargin = 20; // in final UI pixels
    const float vertMargin = 10; // in final UI pixels
    
    const float sliderHeight = 30; // in final UI pixels
    const float buttonHeight = 40; // in final UI pixels

    public Transform title;
    
    public Transform cherryBlossoms;
    public Transform cherryPetals;

    public Transform backButton;

    public Transform musicGroup;
    public Transform sfxGroup;

    public Transform block1Group;
    public Transform block2Group;

    public Transform mode1Group;
    public Transform mode2Group;

    public Transform difficultyGroup;
    public Transform boardSizeGroup;

    public AudioSource tapAudio;

    // Transient
    Settings settings;
    float screenW;
    float screenH;
    SliderBehavior musicSlider;
    SliderBehavior sfxSlider;
    MultiStateButtonBehavior block1Btn;
    MultiStateButtonBehavior block2Btn;
    MultiStateButtonBehavior mode1Btn;
    MultiStateButtonBehavior mode2Btn;
    MultiStateButtonBehavior difficultyBtn;
    MultiStateButtonBehavior boardSizeBtn;

	// Use this for initialization
	void Start ()
    {
        // Order matters: AdjustCamera sets screenW and screenH for every layout step,
        // UpdateSlidersLayout reads the title's position, UpdateButtonsLayout reads sfxGroup's
        // position, and LoadSettings needs the controls cached by SetupInternalComponents.
        AdjustCamera();
        UpdateParticlesLayout();
        UpdateTitleLayout();
        UpdateSlidersLayout();
        UpdateButtonsLayout();
        SetupInternalComponents();
        LoadSettings();
	}

    // Update is called once per frame
    void Update ()
    {
        // Both mode rows sit at the same position. The first is shown when the block types differ,
        // the second when they are the same, and SaveSettings reads only the visible one.
        if (block1Btn != null && block2Btn != null)
        {
            bool isSameType = (block1Btn.selectedOption == block2Btn.selectedOption);
            mode1Group.gameObject.SetActive(!isSameType);
            mode2Group.gameObject.SetActive(isSameType);
        }
	}
    
    public void SetParticlesActive(bool active)
    {
        cherryPetals.gameObject.SetActive(active);
        cherryBlossoms.gameObject.SetActive(active);
    }

    private void AdjustCamera()
    {
        Camera cam = Camera.main;
        // Half the screen height as the orthographic size makes one world unit one pixel, with the
        // origin at the screen centre; all positions below depend on this.
        cam.orthographicSize = Screen.height * 0.5f;
        screenW = cam.pixelWidth;
        screenH = cam.pixelHeight;
    }

    private void UpdateParticlesLayout()
    {
        // Places the emitters at the top edge, a quarter of the width left and right of centre,
        // with z 400 putting them behind the UI at z 0.
        float particleX = screenW * 0.25f;
        float particleY = screenH * 0.5f;
        float particleZ = 400;
        Vector3 particleScale = new Vector3(1, 1, 1);

        cherryBlossoms.transform.localPosition = new Vector3(particleX, particleY, particleZ);
        cherryBlossoms.transform.localScale = particleScale * particleUIRatio * screenW;
        ParticleSystem ps1 = cherryBlossoms.GetComponent<ParticleSystem>();
        ps1.startSize = screenW * particleRatio;

        cherryPetals.transform.localPosition = new Vector3(-particleX, particleY, particleZ);
        cherryPetals.transform.localScale = particleScale * particleUIRatio * screenW;
        ParticleSystem ps2 = cherryPetals.GetComponent<ParticleSystem>();
        ps2.startSize = screenW * particleRatio;
    }

    private void UpdateTitleLayout()
    {
        // The title is centred half a button height below the top margin. At 640×960, the scale is
        // 2 and titleY = 480 − 2·(10 + 20) = 420.
        float titleX = screenW * uiRatio * buttonHeight * 0.5f;
        float titleY = 0.5f * screenH - screenW * uiRatio * (vertMargin + buttonHeight * 0.5f);
        float titleZ = 0;
        title.localPosition = new Vector3(titleX, titleY, titleZ);
        title.localScale = new Vector3(1, 1, 1) * screenW * uiRatio;

        // Puts the back button a margin plus half a button from the left edge, on the title's row;
        // at width 640 this gives −320 + 2·40 = −240.
        titleX = -0.5f * screenW + screenW * uiRatio * (horizMargin + buttonHeight * 0.5f);
        backButton.localPosition = new Vector3(titleX, titleY, titleZ);
        backButton.localScale = new Vector3(-1, -1, 1) * buttonHeight * screenW * uiRatio;

        ButtonBehavior backBehaviour = backButton.GetComponent<ButtonBehavior>();
        backBehaviour.OnClick += new ButtonClicked(OnBackButtonClicked);
    }

    private void UpdateSlidersLayout()
    {
        // Each row steps down by the margin plus half of both neighbours' heights, so the gap
        // between row edges is always vertMargin. Music ends up 2·(10 + 35) = 90 pixels below the
        // title at width 640.
        float musicY = title.localPosition.y - screenW * uiRatio *
            (vertMargin + 0.5f * (buttonHeight + sliderHeight));
        musicGroup.localPosition = new Vector3(0, musicY, 0);
        // Slider to slider, the step is one slider height plus the margin, 40 UI pixels.
        float sfxY = musicY - screenW * uiRatio * (vertMargin + sliderHeight);
        sfxGroup.localPosition = new Vector3(0, sfxY, 0);

        musicGroup.localScale = new Vector3(1, 1, 1) * screenW * uiRatio;
        sfxGroup.localScale = new Vector3(1, 1, 1) * screenW * uiRatio;
    }

    private void UpdateButtonsLayout()
    {
        // The first button row is placed under the sfx slider using the same half-height rule.
        float y = sfxGroup.localPosition.y - screenW * uiRatio *
            (vertMargin + 0.5f * (buttonHeight + sliderHeight));

        block1Group.localPosition = new Vector3(0, y, 0);
        block2Group.localPosition = new Vector3(0, y - screenW * uiRatio * 
            (vertMargin + buttonHeight), 0);
        mode1Group.localPosition = new Vector3(0, y - screenW * uiRatio * 
            (2 * vertMargin + 2 * buttonHeight), 0);
        mode2Group.localPosition = new Vector3(0, y - screenW * uiRatio * 
            (2 * vertMargin + 2 * buttonHeight), 0);
        // Rows below block1 step by vertMargin + buttonHeight, 50 UI pixels each; the mode slot
        // counts as one row because its two groups overlap.
        difficultyGroup.localPosition = new Vector3(0, y - screenW * uiRatio * 
            (3 * vertMargin + 3 * buttonHeight), 0);
        boardSizeGroup.localPosition = new Vector3(0, y - screenW * uiRatio * 
            (4 * vertMargin + 4 * buttonHeight), 0);

        block1Group.localScale = new Vector3(1, 1, 1) * screenW * uiRatio;
        block2Group.localScale = new Vector3(1, 1, 1) * screenW * uiRatio;
        mode1Group.localScale = new Vector3(1, 1, 1) * screenW * uiRatio;
        mode2Group.localScale = new Vector3(1, 1, 1) * screenW * uiRatio;
        difficultyGroup.localScale = new Vector3(1, 1, 1) * screenW * uiRatio;
        boardSizeGroup.localScale = new Vector3(1, 1, 1) * screenW * uiRatio;
    }

    private void SetupInternalComponents()
    {
        // Each group component exposes its inner control object, and the behaviour on that object
        // is cached for loading and saving.
        musicSlider = musicGroup.GetComponent<SliderGroupBehavior>().slider.GetComponent<SliderBehavior>();
        sfxSlider = sfxGroup.GetComponent<SliderGroupBehavior>().slider.GetComponent<SliderBehavior>();
        block1Btn = block1Group.GetComponent<MultiStateButtonGroupBehavior>().button.GetComponent<MultiStateButtonBehavior>();
        block2Btn = block2Group.GetComponent<MultiStateButtonGroupBehavior>().button.GetComponent<MultiStateButtonBehavior>();
        mode1Btn = mode1Group.GetComponent<MultiStateButtonGroupBehavior>().button.GetComponent<MultiStateButtonBehavior>();
        mode2Btn = mode2Group.GetComponent<MultiStateButtonGroupBehavior>().button.GetComponent<MultiStateButtonBehavior>();
        difficultyBtn = difficultyGroup.GetComponent<MultiStateButtonGroupBehavior>().button.GetComponent<MultiStateButtonBehavior>();
        boardSizeBtn = boardSizeGroup.GetComponent<MultiStateButtonGroupBehavior>().button.GetComponent<MultiStateButtonBehavior>();
    }

    void LoadSettings()
    {
        settings = Settings.LoadSettings();
        // The enum-to-option mappings here (difficulty reversed as 3 − value, board size minus 4,
        // match type minus 2, face-up as option 0) must stay the exact inverse of SaveSettings.
        musicSlider.crtValue = settings.Music;
        sfxSlider.crtValue = settings.Sfx;
        // Moves the slider knobs to match the loaded values, because setting crtValue alone does
        // not move them.
        musicSlider.UpdateCursor();
        sfxSlider.UpdateCursor();
        block1Btn.selectedOption = (int) settings.GameType1;
        block2Btn.selectedOption = (int) settings.GameType2;
        mode1Btn.selectedOption = (settings.IsFaceUp ? 0 : 1);
        mode2Btn.selectedOption = (int) settings.MatchType - 2;
        difficultyBtn.selectedOption = 3 - (int) settings.Difficulty;
        boardSizeBtn.selectedOption = (int) settings.BoardType - 4;
    }

    void SaveSettings()
    {
        settings.Music = musicSlider.crtValue;
        settings.Sfx = sfxSlider.crtValue;
        settings.GameType1 = (GameType) block1Btn.selectedOption;
        settings.GameType2 = (GameType) block2Btn.selectedOption;
        settings.Difficulty = (GameDifficulty) (3 - difficultyBtn.selectedOption);
        settings.BoardType = (GameBoardType) (boardSizeBtn.selectedOption + 4);

        // When the types differ, the match type is forced to Match2 and face-up comes from mode1.
        // When they match, the match type comes from mode2 and face-up is off. The hidden row's
        // selection is ignored either way.
        if (settings.GameType1 != settings.GameType2)
        {
            settings.MatchType = MatchType.Match2;
            settings.IsFaceUp = mode1Btn.selectedOption == 0;
        }
        else
        {
            settings.MatchType = (MatchType) (mode2Btn.selectedOption + 2);
            settings.IsFaceUp = false;
        }

        settings.SaveSettings();
    }

    private void OnBackButtonClicked(GameObject obj, System.EventArgs args)
    {
        tapAudio.Play();
        // Settings are saved before the scene change, so the main menu loads the edited values.
        SaveSettings();
        Application.LoadLevel("MainMenu");
    }
}
