using System.Collections.Generic;
using UnityEngine;

using BoardKit;

/// <summary>
/// Fills a board with sets of kana from the saved settings: the difficulty picks the part of the
/// table in play, and the tiles of a set show one kana in GameType1 and GameType2 in turn.
/// </summary>
public class KanaFactory
{
    /// <summary>
    /// One row a kana, its columns in GameType order: hiragana, katakana, Hepburn romaji. The 46
    /// basic kana come first, then the 25 voiced ones, then the 33 contracted ones.
    /// </summary>
    private static readonly string[,] kana =
    {
        {"あ", "ア", "a"}, {"い", "イ", "i"}, {"う", "ウ", "u"}, {"え", "エ", "e"}, {"お", "オ", "o"},
        {"か", "カ", "ka"}, {"き", "キ", "ki"}, {"く", "ク", "ku"}, {"け", "ケ", "ke"}, {"こ", "コ", "ko"},
        {"さ", "サ", "sa"}, {"し", "シ", "shi"}, {"す", "ス", "su"}, {"せ", "セ", "se"}, {"そ", "ソ", "so"},
        {"た", "タ", "ta"}, {"ち", "チ", "chi"}, {"つ", "ツ", "tsu"}, {"て", "テ", "te"}, {"と", "ト", "to"},
        {"な", "ナ", "na"}, {"に", "ニ", "ni"}, {"ぬ", "ヌ", "nu"}, {"ね", "ネ", "ne"}, {"の", "ノ", "no"},
        {"は", "ハ", "ha"}, {"ひ", "ヒ", "hi"}, {"ふ", "フ", "fu"}, {"へ", "ヘ", "he"}, {"ほ", "ホ", "ho"},
        {"ま", "マ", "ma"}, {"み", "ミ", "mi"}, {"む", "ム", "mu"}, {"め", "メ", "me"}, {"も", "モ", "mo"},
        {"や", "ヤ", "ya"}, {"ゆ", "ユ", "yu"}, {"よ", "ヨ", "yo"},
        {"ら", "ラ", "ra"}, {"り", "リ", "ri"}, {"る", "ル", "ru"}, {"れ", "レ", "re"}, {"ろ", "ロ", "ro"},
        {"わ", "ワ", "wa"}, {"を", "ヲ", "wo"}, {"ん", "ン", "n"},

        {"が", "ガ", "ga"}, {"ぎ", "ギ", "gi"}, {"ぐ", "グ", "gu"}, {"げ", "ゲ", "ge"}, {"ご", "ゴ", "go"},
        {"ざ", "ザ", "za"}, {"じ", "ジ", "ji"}, {"ず", "ズ", "zu"}, {"ぜ", "ゼ", "ze"}, {"ぞ", "ゾ", "zo"},
        {"だ", "ダ", "da"}, {"ぢ", "ヂ", "ji"}, {"づ", "ヅ", "zu"}, {"で", "デ", "de"}, {"ど", "ド", "do"},
        {"ば", "バ", "ba"}, {"び", "ビ", "bi"}, {"ぶ", "ブ", "bu"}, {"べ", "ベ", "be"}, {"ぼ", "ボ", "bo"},
        {"ぱ", "パ", "pa"}, {"ぴ", "ピ", "pi"}, {"ぷ", "プ", "pu"}, {"ぺ", "ペ", "pe"}, {"ぽ", "ポ", "po"},

        {"きゃ", "キャ", "kya"}, {"きゅ", "キュ", "kyu"}, {"きょ", "キョ", "kyo"},
        {"しゃ", "シャ", "sha"}, {"しゅ", "シュ", "shu"}, {"しょ", "ショ", "sho"},
        {"ちゃ", "チャ", "cha"}, {"ちゅ", "チュ", "chu"}, {"ちょ", "チョ", "cho"},
        {"にゃ", "ニャ", "nya"}, {"にゅ", "ニュ", "nyu"}, {"にょ", "ニョ", "nyo"},
        {"ひゃ", "ヒャ", "hya"}, {"ひゅ", "ヒュ", "hyu"}, {"ひょ", "ヒョ", "hyo"},
        {"みゃ", "ミャ", "mya"}, {"みゅ", "ミュ", "myu"}, {"みょ", "ミョ", "myo"},
        {"りゃ", "リャ", "rya"}, {"りゅ", "リュ", "ryu"}, {"りょ", "リョ", "ryo"},
        {"ぎゃ", "ギャ", "gya"}, {"ぎゅ", "ギュ", "gyu"}, {"ぎょ", "ギョ", "gyo"},
        {"じゃ", "ジャ", "ja"}, {"じゅ", "ジュ", "ju"}, {"じょ", "ジョ", "jo"},
        {"びゃ", "ビャ", "bya"}, {"びゅ", "ビュ", "byu"}, {"びょ", "ビョ", "byo"},
        {"ぴゃ", "ピャ", "pya"}, {"ぴゅ", "ピュ", "pyu"}, {"ぴょ", "ピョ", "pyo"}
    };

    private const int basicCount = 46;
    private const int voicedCount = 25;

    private int rows, cols;
    private Settings settings;

    public KanaFactory(int rows, int cols)
    {
        this.rows = rows;
        this.cols = cols;
        settings = Settings.LoadSettings();
    }

    /// <summary>
    /// Every cell gets a Block: rows * cols / MatchType sets of one kana each, then invalid blocks
    /// (Index -1) in the cells left over, all shuffled.
    /// </summary>
    public Board<Block> GenerateRandomKana()
    {
        int matchCount = (int)settings.MatchType;
        List<Block> blocks = new List<Block>();
        List<int> unused = new List<int>();
        List<string> shown = new List<string>();

        for (int set = 0; set < rows * cols / matchCount; set++)
        {
            if (unused.Count == 0)
                unused = PoolIndices();
            int index = PickKana(unused, shown);
            unused.Remove(index);

            for (int i = 0; i < matchCount; i++)
            {
                Block block = new Block();
                block.Index = index;
                block.Type = (i % 2 == 0) ? settings.GameType1 : settings.GameType2;
                block.String = kana[index, (int)block.Type];
                shown.Add(block.String);
                blocks.Add(block);
            }
        }

        while (blocks.Count < rows * cols)
            blocks.Add(new Block());

        // Fisher-Yates: each cell swaps with one at or before it.
        for (int i = blocks.Count - 1; i > 0; i--)
        {
            int j = Random.Range(0, i + 1);
            Block block = blocks[i];
            blocks[i] = blocks[j];
            blocks[j] = block;
        }

        Board<Block> board = new Board<Block>(rows, cols);
        for (int i = 0; i < blocks.Count; i++)
            board[i / cols, i % cols] = blocks[i];
        return board;
    }

    /// <summary>
    /// Easy plays the basic kana, Medium adds the voiced ones and Hard the contracted ones.
    /// </summary>
    private List<int> PoolIndices()
    {
        int count = kana.GetLength(0);
        if (settings.Difficulty == GameDifficulty.Easy)
            count = basicCount;
        else if (settings.Difficulty == GameDifficulty.Medium)
            count = basicCount + voicedCount;

        List<int> indices = new List<int>();
        for (int i = 0; i < count; i++)
            indices.Add(i);
        return indices;
    }

    /// <summary>
    /// Prefers a kana whose strings are not on the board yet, so that two kana that share a
    /// romaji (ji, zu) never stand as two sets that look alike.
    /// </summary>
    private int PickKana(List<int> unused, List<string> shown)
    {
        List<int> fresh = unused.FindAll(delegate(int index) {
            return !shown.Contains(kana[index, (int)settings.GameType1]) &&
                !shown.Contains(kana[index, (int)settings.GameType2]);
        });
        List<int> candidates = fresh.Count > 0 ? fresh : unused;
        return candidates[Random.Range(0, candidates.Count)];
    }
}
