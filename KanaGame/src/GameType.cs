/// <summary>
/// GameTypeのクラスはマッチさせる所のタイプを説明します。
/// value = 0:hiragana 1:katakana 2:romaji 3:漢字
/// </summary>
public enum GameType { Hiragana, Katakana, Romaji, Kanji }
