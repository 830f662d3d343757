using UnityEngine;

/// <summary>
/// Builds each scene as its scene file would hold it: objects, components and public fields,
/// prefabs, placeholder materials, and colliders on what can be tapped. Objects are made in the
/// order in which their scripts start.
/// </summary>
public static class Scenes
{
    public static void Register()
    {
        Engine.Scenes["MainMenu"] = MainMenu;
        Engine.Scenes["SetupMenu"] = SetupMenu;
        Engine.Scenes["GamePlay"] = GamePlay;
        Engine.Scenes["Splash"] = Splash;
        Engine.Scenes["SettingsGUI"] = SettingsGUI;
    }

    static void MainMenu()
    {
        GameObject root = new GameObject("MainMenu");
        MainMenuLayout layout = root.AddComponent<MainMenuLayout>();
        // Sounds is made before the buttons and title, so its audio setup script starts ahead of
        // the scripts that play its sources.
        Transform sounds = Sounds(root.transform);
        layout.tapAudio = Audio("Tap", sounds);
        layout.playButton = Button("PlayButton", root.transform, "Play");
        layout.settingsButton = Button("SettingsButton", root.transform, "Settings");
        layout.title = Title(root.transform, Audio("Punch", sounds));
        layout.cherryBlossoms = Particles("CherryBlossoms", root.transform);
        layout.cherryPetals = Particles("CherryPetals", root.transform);

        // Built as a root object, not under MainMenu, and turned into a prefab; the layout holds
        // only the prefab.
        GameObject musicPlayer = new GameObject("MusicPlayer");
        musicPlayer.tag = "MusicPlayer";
        // isMusic sets this audio setup apart from the Sounds nodes, which keep the default value.
        musicPlayer.AddComponent<AudioSetupBehavior>().isMusic = true;
        Audio("Music", musicPlayer.transform);
        Engine.MakePrefab(musicPlayer);
        layout.musicPlayerPrefab = musicPlayer;
    }

    static void SetupMenu()
    {
        GameObject root = new GameObject("SetupMenu");
        SetupNodeLayout layout = root.AddComponent<SetupNodeLayout>();
        Transform sounds = Sounds(root.transform);
        layout.tapAudio = Audio("Tap", sounds);
        layout.title = Label("Title", root.transform, "Settings", 20f);
        layout.cherryBlossoms = Particles("CherryBlossoms", root.transform);
        layout.cherryPetals = Particles("CherryPetals", root.transform);
        layout.backButton = Button("BackButton", root.transform, "Back");
        // All groups share the scene's one Tap source.
        layout.musicGroup = SliderGroup("MusicGroup", root.transform, "Music", layout.tapAudio);
        layout.sfxGroup = SliderGroup("SfxGroup", root.transform, "SFX", layout.tapAudio);
        // Options are listed in the order the button turns through them.
        layout.block1Group = OptionGroup("Block1Group", root.transform, "Block 1", layout.tapAudio, "Hiragana", "Katakana");
        layout.block2Group = OptionGroup("Block2Group", root.transform, "Block 2", layout.tapAudio, "Hiragana", "Katakana", "Romaji");
        layout.mode1Group = OptionGroup("Mode1Group", root.transform, "Tiles", layout.tapAudio, "Face Up", "Face Down");
        layout.mode2Group = OptionGroup("Mode2Group", root.transform, "Match", layout.tapAudio, "Match 2", "Match 3", "Match 4");
        layout.difficultyGroup = OptionGroup("DifficultyGroup", root.transform, "Difficulty", layout.tapAudio, "Easy", "Normal", "Hard");
        layout.boardSizeGroup = OptionGroup("BoardSizeGroup", root.transform, "Board Size", layout.tapAudio, "Small", "Medium", "Large");
    }

    /// <summary>
    /// The pause and game over nodes come first: their layouts place their buttons while the
    /// nodes are still at the origin, before BoardInputHandler parks them off screen.
    /// </summary>
    static void GamePlay()
    {
        GameObject pauseNode = new GameObject("PauseNode");
        PauseNodeLayout pause = pauseNode.AddComponent<PauseNodeLayout>();
        Transform pauseSounds = Sounds(pauseNode.transform);
        pause.tapAudio = Audio("Tap", pauseSounds);
        pause.playButton = Button("PlayButton", pauseNode.transform, "Play");
        pause.homeButton = Button("HomeButton", pauseNode.transform, "Home");
        pause.title = Label("Title", pauseNode.transform, "Pause", 100f);
        pause.cherryBlossoms = Particles("CherryBlossoms", pauseNode.transform);
        pause.cherryPetals = Particles("CherryPetals", pauseNode.transform);

        GameObject gameOverNode = new GameObject("GameOverNode");
        GameOverLayout gameOver = gameOverNode.AddComponent<GameOverLayout>();
        Transform gameOverSounds = Sounds(gameOverNode.transform);
        gameOver.tapAudio = Audio("Tap", gameOverSounds);
        gameOver.replayButton = Button("ReplayButton", gameOverNode.transform, "Replay");
        gameOver.homeButton = Button("HomeButton", gameOverNode.transform, "Home");
        gameOver.title = Label("Title", gameOverNode.transform, "Game Over", 60f);
        gameOver.cherryBlossoms = Particles("CherryBlossoms", gameOverNode.transform);
        gameOver.cherryPetals = Particles("CherryPetals", gameOverNode.transform);

        GameObject gameNode = new GameObject("GameNode");
        Transform sounds = Sounds(gameNode.transform);
        GameObject board = Child("Board", gameNode.transform);
        BoardController controller = board.AddComponent<BoardController>();
        board.AddComponent<BlockFactory>();
        BoardAnimator boardAnimator = board.AddComponent<BoardAnimator>();
        TileAnimator tileAnimator = board.AddComponent<TileAnimator>();
        board.AddComponent<GameController>();
        BoardInputHandler input = board.AddComponent<BoardInputHandler>();
        board.AddComponent<BoxCollider>();

        controller.tilePrefab = CardPrefab();
        // Placeholder materials known by name only: a back and then a front for each of two sets.
        controller.materials = new Material[] { Material("Back1"), Material("Front1"), Material("Back2"), Material("Front2") };
        controller.pauseButton = Button("PauseButton", gameNode.transform, "Pause").gameObject;
        controller.hintButton = Button("HintButton", gameNode.transform, "Hint").gameObject;
        controller.scoreLabel = Text("ScoreLabel", gameNode.transform, "Score", 0.3f);
        controller.turnsLabel = Text("TurnsLabel", gameNode.transform, "Turns", 0.3f);
        controller.scoreValue = Text("ScoreValue", gameNode.transform, "0", 0.3f);
        controller.turnsValue = Text("TurnsValue", gameNode.transform, "0", 0.3f);
        controller.fireworks = Child("Fireworks", gameNode.transform);
        controller.fireworks.AddComponent<ParticleEmitter>();
        controller.fireworks.AddComponent<MeshRenderer>();
        // Left inactive when the scene loads; the controller keeps the reference to show it.
        controller.fireworks.SetActive(false);
        controller.fireworksAudio = Audio("Fireworks", sounds);

        boardAnimator.introAudio = Audio("Intro", sounds);
        boardAnimator.tapAudio = Audio("Tap", sounds);
        tileAnimator.shakeAudio = Audio("Shake", sounds);
        tileAnimator.turnAudio = Audio("Turn", sounds);
        tileAnimator.wiggleAudio = Audio("Wiggle", sounds);
        tileAnimator.dismissAudio = Audio("Dismiss", sounds);

        // These are the controller's objects, not new buttons, so both scripts see one pause
        // button and one hint button.
        input.pauseButton = controller.pauseButton;
        input.hintButton = controller.hintButton;
        input.pauseNode = pauseNode;
        input.gameNode = gameNode;
        input.gameOverNode = gameOverNode;
        // Reuses the board animator's Tap source rather than adding a second Tap node under
        // Sounds.
        input.tapAudio = boardAnimator.tapAudio;
        input.tapFailAudio = Audio("TapFail", sounds);
        input.gameOverAudio = Audio("GameOver", sounds);
    }

    static void Splash()
    {
        GameObject root = new GameObject("Splash");
        SplashScreenLayout layout = root.AddComponent<SplashScreenLayout>();
        layout.title = Label("Title", root.transform, "かな", 150f);
        layout.cherryBlossoms = Particles("CherryBlossoms", root.transform);
        layout.cherryPetals = Particles("CherryPetals", root.transform);

        GameObject background = Child("Background", root.transform);
        // z = 100 puts the background behind the title and particles, which stay at z = 0.
        background.transform.localPosition = new Vector3(0f, 0f, 100f);
        background.AddComponent<ScreenshotMaker>();
        // Sized from the screen in pixels when the scene is built, so it covers the whole screen
        // then; a later resize does not change it.
        background.AddComponent<BoxCollider>().size = new Vector3(Screen.width, Screen.height, 1f);
    }

    static void SettingsGUI()
    {
        GameObject root = new GameObject("SettingsGUI");
        SettingsGUI settings = root.AddComponent<SettingsGUI>();
        settings.cherryBlossoms = Particles("CherryBlossoms", root.transform);
        settings.cherryPetals = Particles("CherryPetals", root.transform);
        // Fresh styles and a font, so none of these fields is null; their own fields keep their
        // defaults.
        settings.titleLabelStyle = new GUIStyle();
        settings.sectionLabelStyle = new GUIStyle();
        settings.labelStyle = new GUIStyle();
        settings.font = new Font();
    }

    // Parts

    static GameObject Child(string name, Transform parent)
    {
        GameObject go = new GameObject(name);
        // Setting the parent keeps the world position and scale, so both are reset afterwards: the
        // child sits at the parent's origin and at the parent's scale.
        go.transform.parent = parent;
        go.transform.localPosition = Vector3.zero;
        go.transform.localScale = Vector3.one;
        return go;
    }

    static GameObject Text(string name, Transform parent, string text, float scale)
    {
        GameObject go = Child(name, parent);
        // Replaces Child's unit scale: for example, 0.3 under a parent of scale 1 draws the text
        // at 0.3.
        go.transform.localScale = Vector3.one * scale;
        go.AddComponent<DynamicText>().serializedText = text;
        return go;
    }

    /// <summary>
    /// An empty node that a layout scales, holding a text of the given size.
    /// </summary>
    static Transform Label(string name, Transform parent, string text, float textScale)
    {
        GameObject go = Child(name, parent);
        // The scale stays on the inner text, leaving the outer node at 1 for the layout to scale.
        Text("Text", go.transform, text, textScale);
        return go.transform;
    }

    /// <summary>
    /// A tappable quad with a label; the layouts scale it.
    /// </summary>
    static Transform Button(string name, Transform parent, string label, float textScale = 0.2f)
    {
        GameObject go = Child(name, parent);
        go.AddComponent<MeshRenderer>();
        go.AddComponent<BoxCollider>();
        go.AddComponent<ButtonBehavior>();
        // z = -0.1 keeps the text in front of the button's quad.
        Text("Text", go.transform, label, textScale).transform.localPosition = new Vector3(0f, 0f, -0.1f);
        return go.transform;
    }

    /// <summary>
    /// The title's blocks, one kana each, tagged for TitleBehavior's wobble and punch.
    /// </summary>
    static Transform Title(Transform parent, AudioSource punchAudio)
    {
        GameObject title = Child("Title", parent);
        title.AddComponent<TitleBehavior>().punchAudio = punchAudio;
        // 240 x 120 covers both blocks: two blocks 120 wide, centred at x = -60 and x = 60.
        title.AddComponent<BoxCollider>().size = new Vector3(240f, 120f, 1f);
        string[] blocks = { "か", "な" };
        for (int i = 0; i < blocks.Length; i++)
        {
            GameObject block = Text("Block" + i, title.transform, blocks[i], 100f);
            block.tag = "TitleBlock";
            // Block i is centred at -60 + 120 i, giving -60 for the first block and 60 for the
            // second.
            block.transform.localPosition = new Vector3(-60f + 120f * i, 0f, 0f);
        }
        return title.transform;
    }

    static Transform Particles(string name, Transform parent)
    {
        GameObject go = Child(name, parent);
        go.AddComponent<ParticleSystem>();
        return go.transform;
    }

    static Transform Sounds(Transform parent)
    {
        GameObject go = Child("Sounds", parent);
        go.AddComponent<AudioSetupBehavior>();
        return go.transform;
    }

    static AudioSource Audio(string name, Transform parent)
    {
        return Child(name, parent).AddComponent<AudioSource>();
    }

    static Material Material(string name)
    {
        Material material = new Material();
        material.name = name;
        return material;
    }

    /// <summary>
    /// A tile: a unit quad named Tile and a text named Text, as BlockFactory finds them.
    /// </summary>
    static Transform CardPrefab()
    {
        GameObject card = new GameObject("Card");
        Child("Tile", card.transform).AddComponent<MeshRenderer>();
        // The text starts empty and sits at z = -0.1, in front of the tile.
        Text("Text", card.transform, string.Empty, 0.4f).transform.localPosition = new Vector3(0f, 0f, -0.1f);
        Engine.MakePrefab(card);
        return card.transform;
    }

    /// <summary>
    /// A label, and a slider whose knob sits in front of its bar; the units are UI pixels.
    /// </summary>
    static Transform SliderGroup(string name, Transform parent, string label, AudioSource tapAudio)
    {
        GameObject group = Child(name, parent);
        SliderGroupBehavior behaviour = group.AddComponent<SliderGroupBehavior>();
        behaviour.text = Text("Text", group.transform, label, 16f);
        behaviour.text.transform.localPosition = new Vector3(-110f, 0f, 0f);

        GameObject sliderObject = Child("Slider", group.transform);
        sliderObject.transform.localPosition = new Vector3(50f, 0f, 0f);
        // 160 wide to match the bar, and 30 high so the tap area is taller than the 4-pixel bar.
        sliderObject.AddComponent<BoxCollider>().size = new Vector3(160f, 30f, 1f);
        SliderBehavior slider = sliderObject.AddComponent<SliderBehavior>();
        slider.tapAudio = tapAudio;
        slider.bar = Child("Bar", sliderObject.transform);
        slider.bar.AddComponent<MeshRenderer>();
        // The bar spans 160 centred on the slider: from x = -30 to 130 in group units.
        slider.bar.transform.localScale = new Vector3(160f, 4f, 1f);
        slider.button = Child("Knob", sliderObject.transform);
        slider.button.transform.localPosition = new Vector3(0f, 0f, -1f);
        slider.button.transform.localScale = new Vector3(20f, 20f, 1f);
        slider.button.AddComponent<MeshRenderer>();
        slider.button.AddComponent<BoxCollider>();
        slider.button.AddComponent<SliderButtonBehavior>();
        behaviour.slider = sliderObject;
        return group.transform;
    }

    /// <summary>
    /// A label, and a button that turns to its next option: its back text is turned away until
    /// the button turns over.
    /// </summary>
    static Transform OptionGroup(string name, Transform parent, string label, AudioSource tapAudio, params string[] options)
    {
        GameObject group = Child(name, parent);
        MultiStateButtonGroupBehavior behaviour = group.AddComponent<MultiStateButtonGroupBehavior>();
        behaviour.text = Text("Text", group.transform, label, 16f);
        behaviour.text.transform.localPosition = new Vector3(-100f, 0f, 0f);

        GameObject buttonObject = Child("Button", group.transform);
        buttonObject.transform.localPosition = new Vector3(60f, 0f, 0f);
        // Children inherit this scale: a text at 0.12 ends up 14.4 wide by 4.8 high in group
        // units.
        buttonObject.transform.localScale = new Vector3(120f, 40f, 1f);
        // With its default unit size, the collider covers the button's 120 x 40.
        buttonObject.AddComponent<BoxCollider>();
        MultiStateButtonBehavior button = buttonObject.AddComponent<MultiStateButtonBehavior>();
        button.options = options;
        button.tapAudio = tapAudio;
        button.tile = Child("Tile", buttonObject.transform);
        button.tile.AddComponent<MeshRenderer>();
        button.frontText = Text("FrontText", buttonObject.transform, string.Empty, 0.12f);
        button.frontText.transform.localPosition = new Vector3(0f, 0f, -0.1f);
        button.backText = Text("BackText", buttonObject.transform, string.Empty, 0.12f);
        // Behind the tile at z = 0.1, opposite the front text at -0.1.
        button.backText.transform.localPosition = new Vector3(0f, 0f, 0.1f);
        button.backText.transform.localRotation = Quaternion.Euler(180f, 0f, 0f);
        behaviour.button = buttonObject;
        return group.transform;
    }
}
