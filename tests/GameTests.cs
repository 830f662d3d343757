using System.Collections.Generic;
using System.Linq;
using BoardKit;
using UnityEngine;
using Xunit;

public class SettingsTests
{
    [Fact]
    public void SavedSettingsLoadBack()
    {
        // Reset starts from fresh engine state, so a save left by an earlier test cannot be read
        // back here.
        Engine.Reset();
        // Every field is set away from the defaults checked in BadDataLoadsTheDefaults, so a load
        // that fell back to defaults would fail here.
        new Settings { Difficulty = GameDifficulty.Hard, BoardType = GameBoardType.Large, MatchType = MatchType.Match4, GameType1 = GameType.Katakana, GameType2 = GameType.Katakana, IsFaceUp = false, Music = 0.1f, Sfx = 0.9f }.SaveSettings();
        Settings loaded = Settings.LoadSettings();
        // Comparing two object arrays checks all eight fields in one assertion, with the floats
        // boxed and compared as floats.
        Assert.Equal(new object[] { GameDifficulty.Hard, GameBoardType.Large, MatchType.Match4, GameType.Katakana, GameType.Katakana, false, 0.1f, 0.9f },
            new object[] { loaded.Difficulty, loaded.BoardType, loaded.MatchType, loaded.GameType1, loaded.GameType2, loaded.IsFaceUp, loaded.Music, loaded.Sfx });
    }

    /// <summary>
    /// Each stored string is one the loader must reject: the first holds characters outside base64,
    /// the last is empty, and the middle one is well-formed base64 text that must still give
    /// defaults.
    /// </summary>
    [Theory]
    [InlineData("not base64!")]
    [InlineData("AwAAAAQAAAA=")]
    [InlineData("")]
    public void BadDataLoadsTheDefaults(string stored)
    {
        Engine.Reset();
        // The string is stored directly under the key, without going through SaveSettings.
        PlayerPrefs.SetString("kSettingsKey", stored);
        Settings loaded = Settings.LoadSettings();
        // These four fields stand for the default set: Easy, Romaji as the second script, face up,
        // and music at 0.25.
        Assert.Equal(GameDifficulty.Easy, loaded.Difficulty);
        Assert.Equal(GameType.Romaji, loaded.GameType2);
        Assert.True(loaded.IsFaceUp);
        Assert.Equal(0.25f, loaded.Music);
    }
}

public class KanaFactoryTests
{
    /// <summary>
    /// Saves first, because the factory's output follows the saved settings; then it returns every
    /// cell's block in enumeration order.
    /// </summary>
    static List<Block> Blocks(Settings saved, int rows, int cols)
    {
        Engine.Reset();
        saved.SaveSettings();
        Board<Block> board = new KanaFactory(rows, cols).GenerateRandomKana();
        List<Block> blocks = new List<Block>();
        board.EnumerateObjects(delegate(Block obj, int row, int col, ref bool stop) { blocks.Add(obj); });
        return blocks;
    }

    [Fact]
    public void TwoScriptsShowOneKanaInBothAcrossEachPair()
    {
        // 6 x 4 gives 24 cells, which is 12 pairs with the default two scripts.
        List<Block> blocks = Blocks(new Settings(), 6, 4);
        Assert.Equal(24, blocks.Count);
        foreach (IGrouping<int, Block> set in blocks.GroupBy(b => b.Index))
        {
            // Sorted by enum order, each set holds exactly one Hiragana tile and one Romaji tile.
            Assert.Equal(new[] { GameType.Hiragana, GameType.Romaji }, set.Select(b => b.Type).OrderBy(t => t));
            Block hiragana = set.First(b => b.Type == GameType.Hiragana);
            Block romaji = set.First(b => b.Type == GameType.Romaji);
            // Hiragana strings start with a character in the block from ぁ to ん; romaji strings are
            // plain lower-case letters only.
            Assert.True(hiragana.String[0] >= 'ぁ' && hiragana.String[0] <= 'ん');
            Assert.True(romaji.String.All(c => c >= 'a' && c <= 'z'));
            // Exactly one tile on the whole board carries this romaji, so no two sets share a
            // kana.
            Assert.Single(blocks, b => b.String == romaji.String);
        }
    }

    [Fact]
    public void OneScriptShowsTheSameStringOnEveryTileOfASet()
    {
        // With one script in both blocks and Match3, the 24 cells make 8 sets of three identical
        // Katakana tiles.
        List<Block> blocks = Blocks(new Settings { GameType1 = GameType.Katakana, GameType2 = GameType.Katakana, MatchType = MatchType.Match3 }, 6, 4);
        foreach (IGrouping<int, Block> set in blocks.GroupBy(b => b.Index))
        {
            Assert.Equal(3, set.Count());
            Assert.Single(set.Select(b => b.String).Distinct());
            Assert.All(set, b => Assert.Equal(GameType.Katakana, b.Type));
        }
        // The first character of every string lies in the katakana block from ァ to ン.
        Assert.All(blocks, b => Assert.InRange(b.String[0], 'ァ', 'ン'));
    }

    [Fact]
    public void CellsLeftOverGetInvalidBlocks()
    {
        // Match4 takes effect here, so 9 cells hold two sets of four (8 tiles), and the ninth cell
        // gets the single invalid block.
        List<Block> blocks = Blocks(new Settings { GameType2 = GameType.Hiragana, MatchType = MatchType.Match4 }, 3, 3);
        Assert.Equal(9, blocks.Count);
        Assert.Single(blocks, b => !b.IsValid);
        Assert.Equal(2, blocks.Where(b => b.IsValid).Select(b => b.Index).Distinct().Count());
    }

    [Fact]
    public void DifficultyPicksThePoolAndEachKanaComesOnceWhileItLasts()
    {
        // 112 pairs use up even the whole table of 104 kana.
        string[] easy = Blocks(new Settings { Difficulty = GameDifficulty.Easy }, 16, 14).Select(b => b.String).ToArray();
        string[] medium = Blocks(new Settings { Difficulty = GameDifficulty.Medium }, 16, 14).Select(b => b.String).ToArray();
        List<Block> hard = Blocks(new Settings { Difficulty = GameDifficulty.Hard }, 16, 14);
        // Easy leaves out voiced kana such as ga but has n; Medium adds ga but not combined kana
        // such as kya; Hard has both kya and pyo.
        Assert.DoesNotContain("ga", easy);
        Assert.Contains("n", easy);
        Assert.Contains("ga", medium);
        Assert.DoesNotContain("kya", medium);
        Assert.Contains("kya", hard.Select(b => b.String));
        Assert.Contains("pyo", hard.Select(b => b.String));
        // All 104 kana appear among the 112 pairs, so the pool is used up before any kana repeats.
        Assert.Equal(104, hard.Select(b => b.Index).Distinct().Count());
    }
}

public class GameTests
{
    /// <summary>
    /// Starts GamePlay with these settings and returns the live board held by BoardController, so
    /// later checks see matches as they happen.
    /// </summary>
    static Board<Block> StartGame(Settings saved)
    {
        Stage.Start("GamePlay", saved);
        return Stage.Find<BoardController>().Tiles;
    }

    /// <summary>
    /// Keeps only non-null, valid blocks; matched tiles and spare cells drop out, which lets SetOf
    /// count what is left of a set.
    /// </summary>
    static List<Block> Valid(Board<Block> tiles)
    {
        List<Block> blocks = new List<Block>();
        tiles.EnumerateObjects(delegate(Block obj, int row, int col, ref bool stop) {
            if (obj != null && obj.IsValid)
                blocks.Add(obj);
        });
        return blocks;
    }

    static List<Block> SetOf(Board<Block> tiles, int index)
    {
        return Valid(tiles).Where(b => b.Index == index).ToList();
    }

    /// <summary>
    /// Reads the text rendered by a label under GameNode, such as ScoreValue or TurnsValue.
    /// </summary>
    static string Label(string name)
    {
        return Stage.Named("GameNode/" + name).GetComponent<Renderer>().text;
    }

    [Fact]
    public void MatchesScoreInStreaksAndEveryTapIsATurn()
    {
        Board<Block> tiles = StartGame(new Settings());
        List<Block> first = SetOf(tiles, tiles[0, 0].Index);
        // This tap comes before the intro has ended: the tile stays unselected and no turn is
        // counted.
        Stage.Tap(first[0].GameObject);
        Assert.False(first[0].IsSelected);
        Assert.Equal("0", Label("TurnsValue"));
        // Five seconds covers the intro; taps from here on count.
        Engine.Wait(5f);

        List<int> sets = Valid(tiles).Select(b => b.Index).Distinct().ToList();
        foreach (Block block in SetOf(tiles, sets[0]))
            Stage.Tap(block.GameObject);
        // The first matched set scores 50; the second, in the same streak, adds 60 for 110.
        Assert.Equal("50", Label("ScoreValue"));
        foreach (Block block in SetOf(tiles, sets[1]))
            Stage.Tap(block.GameObject);
        Assert.Equal("110", Label("ScoreValue"));
        // Four taps have been made, and each one is a turn.
        Assert.Equal("4", Label("TurnsValue"));

        // A wrong pair turns back and ends the streak: the next pair scores 50 again.
        Block a = SetOf(tiles, sets[2])[0];
        Block b = SetOf(tiles, sets[3])[0];
        // a and b come from different sets, so together they make a wrong pair.
        Stage.Tap(a.GameObject);
        Stage.Tap(b.GameObject);
        Assert.False(a.IsSelected || b.IsSelected);
        // Both tiles of set 2 are still on the board.
        Assert.Equal(2, SetOf(tiles, sets[2]).Count);
        // Once the shake is over, both tiles stand upright again.
        Engine.Wait(1f);
        foreach (Block tile in new[] { a, b })
        {
            Vector3 angles = tile.GameObject.transform.localRotation.eulerAngles;
            // eulerAngles run from 0 to 360, so this range accepts angles from 0 up to 2 degrees.
            Assert.All(new[] { angles.x, angles.y, angles.z }, angle => Assert.InRange(angle, -2f, 2f));
        }
        foreach (Block block in SetOf(tiles, sets[2]))
            Stage.Tap(block.GameObject);
        // The streak was broken, so this set scores 50 again: 110 + 50 = 160. Turns are 4 + 2 + 2
        // = 8.
        Assert.Equal("160", Label("ScoreValue"));
        Assert.Equal("8", Label("TurnsValue"));

        // A second tap on a selected tile takes it out again, and counts a turn.
        Stage.Tap(b.GameObject);
        Stage.Tap(b.GameObject);
        Assert.False(b.IsSelected);
        // Both taps count: 8 + 2 = 10.
        Assert.Equal("10", Label("TurnsValue"));
    }

    [Fact]
    public void IntroLaysTheTilesOutAndTapsInTheGapsDoNothing()
    {
        Board<Block> tiles = StartGame(new Settings());
        Engine.Wait(5f);
        // The intro has brought the tiles to the cells of a 6 x 4 grid.
        List<Vector3> places = Valid(tiles).Select(b => Engine.ScreenPoint(b.GameObject)).ToList();
        // Rounded screen positions give 4 distinct columns and 6 distinct rows for the default
        // board.
        Assert.Equal(4, places.Select(p => System.Math.Round(p.x)).Distinct().Count());
        Assert.Equal(6, places.Select(p => System.Math.Round(p.y)).Distinct().Count());

        Vector3 p = Engine.ScreenPoint(tiles[0, 0].GameObject);
        Vector3 q = Engine.ScreenPoint(tiles[0, 1].GameObject);
        // Clicks at the midpoint between two neighbouring tiles of row 0.
        Engine.Click((p.x + q.x) * 0.5f, p.y);
        Assert.Equal("0", Label("TurnsValue"));
        // With the intro sound taken out, no other sound line may appear: a tap in a gap plays
        // nothing, not even a fail sound.
        Assert.DoesNotContain("sound:", Stage.Printed().Replace("sound: Intro", ""));
    }

    [Fact]
    public void HintShakesASetCostsScoreAndCoolsDown()
    {
        Board<Block> tiles = StartGame(new Settings());
        Engine.Wait(5f);
        // Empties the log, so the checks below see only output from the hint.
        Stage.Printed();

        // At no score the hint costs nothing: the score never goes below zero.
        Engine.Click(431, 763);
        // The click at (431, 763) works the hint: it plays Shake.
        Assert.Contains("sound: Shake", Stage.Printed());
        Assert.Equal(0, Stage.Find<GameController>().Score);
        // A tile that is shaking carries an iTween component, since each non-looping tween is a
        // component destroyed when it finishes. Two shaken tiles sharing one index make one full
        // pair.
        List<GameObject> shaken = Valid(tiles).Select(b => b.GameObject).Where(g => g.GetComponents<iTween>().Length > 0).ToList();
        Assert.Equal(2, shaken.Count);
        Assert.Single(Valid(tiles).Where(b => shaken.Contains(b.GameObject)).Select(b => b.Index).Distinct());

        Engine.Wait(1f);
        Engine.Click(431, 763);
        // Clicked again a second later, the hint is cooling down and answers with TapFail.
        Assert.StartsWith("sound: TapFail", Stage.Printed());
        Engine.Wait(5f);
        Engine.Click(431, 763);
        // Five more seconds and the hint works again.
        Assert.Contains("sound: Shake", Stage.Printed());
    }

    [Fact]
    public void HintTakesFiftyFromTheScore()
    {
        Board<Block> tiles = StartGame(new Settings());
        Engine.Wait(5f);
        List<int> sets = Valid(tiles).Select(b => b.Index).Distinct().ToList();
        foreach (int set in sets.Take(2))
        {
            foreach (Block block in SetOf(tiles, set))
                Stage.Tap(block.GameObject);
        }
        Engine.Click(431, 763);
        // 50 + 60 = 110 from two sets, minus the 50 the hint costs, leaves 60, both on the label
        // and in GameController.Score.
        Assert.Equal("60", Label("ScoreValue"));
        Assert.Equal(60, Stage.Find<GameController>().Score);
    }

    [Fact]
    public void FaceDownTilesShowTheirTextOnlyWhenTurnedAndMatchInThrees()
    {
        // Hiragana in both blocks makes one script, so Match3 takes effect, and the tiles start
        // face down.
        Board<Block> tiles = StartGame(new Settings { GameType2 = GameType.Hiragana, MatchType = MatchType.Match3, IsFaceUp = false });
        Engine.Wait(5f);
        // After the intro, no card text line shows a quoted string: face-down tiles show no text.
        Assert.DoesNotContain(Engine.Look().Split('\n'), line => line.StartsWith("Card(Clone)/Text") && line.Contains("\""));

        List<Block> set = SetOf(tiles, tiles[1, 1].Index);
        Assert.Equal(3, set.Count);
        Stage.Tap(set[0].GameObject);
        // 1.5 seconds lets the tile turn over before its text is looked for.
        Engine.Wait(1.5f);
        Assert.Contains("\"" + set[0].String + "\"", Engine.Look());
        Stage.Tap(set[1].GameObject);
        // Two of the three are selected, so the set is not yet matched; the third tap completes
        // it, and its blocks turn invalid.
        Assert.True(set[1].IsValid);
        Stage.Tap(set[2].GameObject);
        Assert.False(set[2].IsValid);
        Assert.Equal("50", Label("ScoreValue"));
    }

    [Fact]
    public void SpareCellsFallAwayAfterTheIntro()
    {
        // A medium board has 7 rows of 5: 17 pairs and one spare cell.
        Board<Block> tiles = StartGame(new Settings { BoardType = GameBoardType.Medium });
        Assert.Equal(34, Valid(tiles).Count);
        // Romaji wider than 70% of a tile shrink every romaji text alike; hiragana keep their size.
        Assert.True(Valid(tiles).First(b => b.Type == GameType.Romaji).GameObject.transform.FindChild("Text").localScale.x < 0.4f * 0.9f);
        Assert.Equal(0.4f, Valid(tiles).First(b => b.Type == GameType.Hiragana).GameObject.transform.FindChild("Text").localScale.x, 3);
        // Eight seconds covers the intro and the spare cell falling away; after that, only the 34
        // tiles remain as non-null objects.
        Engine.Wait(8f);
        int cells = 0;
        tiles.EnumerateObjects(delegate(Block obj, int row, int col, ref bool stop) { if (obj != null) cells++; });
        Assert.Equal(34, cells);
    }

    /// <summary>
    /// Waits out the intro, then taps every tile of every set. The index list is copied first,
    /// because each match changes what Valid returns.
    /// </summary>
    static void ClearBoard(Board<Block> tiles)
    {
        Engine.Wait(5f);
        foreach (int set in Valid(tiles).Select(b => b.Index).Distinct().ToList())
        {
            foreach (Block block in SetOf(tiles, set))
                Stage.Tap(block.GameObject);
        }
    }

    [Fact]
    public void ClearingTheBoardEndsTheGameWithFireworksAndItsScreen()
    {
        ClearBoard(StartGame(new Settings()));
        Assert.True(Stage.Find<BoardController>().IsGameOver);
        Assert.Contains("sound: Fireworks", Stage.Printed());
        Assert.True(Stage.Named("GameNode/Fireworks").activeSelf);

        // A hint click during the fireworks is refused with TapFail.
        Engine.Click(431, 763);
        Assert.StartsWith("sound: TapFail", Stage.Printed());
        // Once the fireworks end, the game-over screen shows, with its replay button at the screen
        // centre.
        Engine.Wait(5f);
        Assert.False(Stage.Named("GameNode/Fireworks").activeSelf);
        Assert.Contains("sound: GameOver", Stage.Printed());
        Assert.Contains("GameOverNode/ReplayButton (240, 400)", Engine.Look());
        // Replay loads GamePlay again; the second cleared board is left through the button at
        // (240, 200), which loads MainMenu.
        Engine.Click(240, 400);
        Assert.Contains("scene: GamePlay", Stage.Printed());

        ClearBoard(Stage.Find<BoardController>().Tiles);
        Engine.Wait(5f);
        Engine.Click(240, 200);
        Assert.Contains("scene: MainMenu", Stage.Printed());
    }
}
