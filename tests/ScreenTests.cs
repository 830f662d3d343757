using System.Linq;
using UnityEngine;
using Xunit;

public class ScreenTests
{
    [Fact]
    public void MainMenuLeadsToBothScreensAndKeepsOneMusicPlayer()
    {
        // Music is saved at 0.4 so the music player's volume can be checked after coming back to
        // the menu.
        Stage.Start("MainMenu", new Settings { Music = 0.4f });
        string screen = Engine.Look();
        Assert.Contains("PlayButton/Text (240, 400) \"Play\"", screen);
        Assert.Contains("SettingsButton/Text (240, 200) \"Settings\"", screen);
        // The title shows kana text.
        Assert.Contains("\"か\"", screen);

        // (240, 200) is the Settings button listed above, and (240, 400) is the Play button.
        Engine.Click(240, 200);
        Assert.Contains("scene: SetupMenu", Stage.Printed());
        Stage.Tap(Stage.Named("SetupMenu/BackButton"));
        Engine.Click(240, 400);
        Assert.Contains("scene: GamePlay", Stage.Printed());

        Stage.Tap(Stage.Named("PauseNode/HomeButton"));
        // Going home from the pause panel leaves a single object tagged MusicPlayer, still at
        // volume 0.4.
        Assert.Single(GameObject.FindGameObjectsWithTag("MusicPlayer"));
        Assert.Contains("audio MusicPlayer(Clone)/Music: volume 0.4", Engine.Look());
    }

    [Fact]
    public void SetupMenuShowsTurnsAndSavesTheSettings()
    {
        // Each row shows its setting in the right column at its own height: block 1 at 560, face
        // at 410, difficulty at 335, board size at 260.
        Stage.Start("SetupMenu", new Settings { GameType1 = GameType.Katakana, IsFaceUp = false, Difficulty = GameDifficulty.Hard, BoardType = GameBoardType.Large });
        string screen = Engine.Look();
        Assert.Contains("(330, 560) \"Katakana\"", screen);
        Assert.Contains("(330, 410) \"Face Down\"", screen);
        Assert.Contains("(330, 335) \"Hard\"", screen);
        Assert.Contains("(330, 260) \"Large\"", screen);

        // Block 2 turns from Romaji to Hiragana, then to Katakana: the same script as block 1.
        Engine.Click(330, 485);
        // Each click is followed by a one-second wait so the row can turn before the next look.
        Engine.Wait(1f);
        Assert.Contains("(330, 485) \"Hiragana\"", Engine.Look());
        Engine.Click(330, 485);
        Engine.Wait(1f);
        // With one script in both blocks, the row at 410 belongs to Mode2Group and reads Match,
        // and Mode1Group is gone; the next click on that row sets Match 3, which is what gets
        // saved.
        Assert.Contains("Mode2Group/Text (90, 410) \"Match\"", Engine.Look());
        Assert.DoesNotContain("Mode1Group", Engine.Look());
        Engine.Click(330, 410);
        Engine.Wait(1f);

        // The music slider spans 195 .. 435 on screen.
        Engine.Click(375, 688);
        Stage.Tap(Stage.Named("SetupMenu/BackButton"));
        Assert.Contains("scene: MainMenu", Stage.Printed());

        Settings saved = Settings.LoadSettings();
        Assert.Equal(0.75f, saved.Music, 2);
        Assert.Equal(GameType.Katakana, saved.GameType2);
        Assert.Equal(MatchType.Match3, saved.MatchType);
        // IsFaceUp stays false, as it started, even though the row showing it is hidden.
        Assert.False(saved.IsFaceUp);
        Assert.Equal(GameDifficulty.Hard, saved.Difficulty);

        Engine.Click(240, 200);
        // Reopened, the menu shows the knob where it was clicked and the row reading Match 3.
        Assert.Contains("Slider/Knob (375, 688)", Engine.Look());
        Assert.Contains("(330, 410) \"Match 3\"", Engine.Look());
    }

    [Fact]
    public void SetupMenuSavesOnlyTheModeRowInPlay()
    {
        // Different scripts: the face row counts and only pairs match.
        Stage.Start("SetupMenu", new Settings { GameType2 = GameType.Hiragana, MatchType = MatchType.Match4 });
        // Block 2 goes from Hiragana to Katakana and so no longer matches block 1; the row at 410
        // becomes the face row, and the click there turns it face down.
        Engine.Click(330, 485);
        Engine.Wait(1f);
        Engine.Click(330, 410);
        Engine.Wait(1f);
        Stage.Tap(Stage.Named("SetupMenu/BackButton"));
        Settings saved = Settings.LoadSettings();
        Assert.Equal(GameType.Katakana, saved.GameType2);
        // Only pairs match across different scripts, so the stored Match4 is saved as Match2.
        Assert.Equal(MatchType.Match2, saved.MatchType);
        Assert.False(saved.IsFaceUp);

        // The same script: the match row counts and the tiles are face down.
        Stage.Start("SetupMenu", new Settings { GameType2 = GameType.Hiragana, MatchType = MatchType.Match4 });
        // Leaving at once saves Match4 unchanged.
        Stage.Tap(Stage.Named("SetupMenu/BackButton"));
        saved = Settings.LoadSettings();
        Assert.Equal(MatchType.Match4, saved.MatchType);
        Assert.False(saved.IsFaceUp);
    }

    [Fact]
    public void SettingsGuiSavesEachChangeAndLeavesOnDone()
    {
        // SettingsGUI is drawn with immediate-mode controls, which Look lists by index with their
        // range or options and their current value.
        Stage.Start("SettingsGUI", new Settings { Sfx = 0.5f, Difficulty = GameDifficulty.Medium, BoardType = GameBoardType.Medium });
        string screen = Engine.Look();
        Assert.Contains("[5] HorizontalSlider 0..1 = 0.5", screen);
        // Medium difficulty is labelled Normal.
        Assert.Contains("[13] SelectionGrid Easy|Normal|Hard = 1 (Normal)", screen);
        Assert.Contains("[15] SelectionGrid Small|Medium|Large = 1 (Medium)", screen);

        // SetGui puts a value into a control, and the next Frame runs the GUI code, which saves
        // the change at once.
        Engine.SetGui(13, "2");
        Engine.Frame();
        Assert.Equal(GameDifficulty.Hard, Settings.LoadSettings().Difficulty);

        // Control 16 leaves for MainMenu; the board type saved stays Medium.
        Engine.SetGui(16, "x");
        Engine.Frame();
        Assert.Contains("scene: MainMenu", Stage.Printed());
        Assert.Equal(GameBoardType.Medium, Settings.LoadSettings().BoardType);
    }

    [Fact]
    public void SettingsGuiForcesFaceDownOrMatchTwoByTheScripts()
    {
        Stage.Start("SettingsGUI", new Settings { GameType2 = GameType.Hiragana, MatchType = MatchType.Match3 });
        // With the same script in both blocks, control 11 is the match grid, and no face option is
        // shown.
        Assert.Contains("[11] SelectionGrid Match 2|Match 3|Match 4 = 1 (Match 3)", Engine.Look());
        Assert.DoesNotContain("Face Up", Engine.Look());
        // Changing another control also saves, and IsFaceUp is saved as false.
        Engine.SetGui(3, "0.5");
        Engine.Frame();
        Assert.False(Settings.LoadSettings().IsFaceUp);

        // After option 2 is chosen in control 9, the match type is saved as Match2, and control 11
        // becomes the face grid, showing Face Down.
        Engine.SetGui(9, "2");
        Engine.Frame();
        Settings saved = Settings.LoadSettings();
        Assert.Equal(MatchType.Match2, saved.MatchType);
        Assert.Contains("[11] SelectionGrid Face Up|Face Down = 1 (Face Down)", Engine.Look());
    }

    [Fact]
    public void PauseSlidesInAndOut()
    {
        Stage.Start("GamePlay");
        Engine.Wait(5f);
        // (49, 763) is the pause button; half a second lets the pause panel slide in, with its
        // play button at the centre.
        Engine.Click(49, 763);
        Engine.Wait(0.5f);
        Assert.Contains("PauseNode/PlayButton (240, 400)", Engine.Look());
        Assert.DoesNotContain("PauseButton", Engine.Look());

        // Play slides the panel out and brings the pause button back.
        Engine.Click(240, 400);
        Engine.Wait(0.5f);
        Assert.Contains("GameNode/PauseButton (49, 763)", Engine.Look());
        Assert.DoesNotContain("PauseNode", Engine.Look());

        Engine.Click(49, 763);
        Engine.Wait(0.5f);
        // (240, 200) on the pause panel leads to MainMenu.
        Engine.Click(240, 200);
        Assert.Contains("scene: MainMenu", Stage.Printed());
    }

    [Fact]
    public void SplashAndScreenshotMakerCaptureTheScreen()
    {
        Stage.Start("Splash");
        // Starting Splash logs a screenshot named splash_scr.png; a click at (100, 100) logs
        // scr.png.
        Assert.Contains("screenshot: splash_scr.png", Stage.Printed());
        Engine.Click(100, 100);
        Assert.Contains("screenshot: scr.png", Stage.Printed());
    }

    [Fact]
    public void TitleWobblesAndPunchesWhenClicked()
    {
        Stage.Start("MainMenu");
        GameObject block = Stage.Named("Title/Block0");
        Engine.Wait(5.5f);
        // After 5.5 seconds the title block has turned about y.
        Assert.NotEqual(0f, block.transform.localRotation.eulerAngles.y);

        Engine.Wait(4f);
        // The rest position is read four seconds later.
        Vector3 rest = block.transform.localPosition;
        Stage.Printed();
        Engine.Click(203, 600);
        // A click on the block plays Punch; half a second in, the block has moved more than 10
        // units left in local x.
        Assert.StartsWith("sound: Punch", Stage.Printed());
        Engine.Wait(0.5f);
        Assert.True(block.transform.localPosition.x < rest.x - 10f);
        Engine.Click(203, 600);
        // A second click during the punch starts nothing and logs nothing.
        Assert.Equal(string.Empty, Stage.Printed());
        Engine.Wait(2f);
        // Two seconds later, x is back at rest to within two decimals.
        Assert.Equal(rest.x, block.transform.localPosition.x, 2);
    }

    [Fact]
    public void ButtonsShrinkWhilePressedAndClickOnRelease()
    {
        Stage.Start("MainMenu", new Settings { Sfx = 0.6f });
        Transform button = Stage.Named("MainMenu/PlayButton").transform;
        Vector3 size = button.localScale;
        Engine.Press(240, 400);
        Engine.Wait(0.5f);
        // While held, the button shrinks to 75% of its size.
        Assert.Equal(size.x * 0.75f, button.localScale.x, 2);

        Engine.Release();
        // The release plays Tap at the saved effects volume of 0.6; the scene change follows on
        // the next frame.
        Assert.Contains("sound: Tap (volume 0.6)", Stage.Printed());
        Engine.Frame();
        Assert.Contains("scene: GamePlay", Stage.Printed());
    }
}
