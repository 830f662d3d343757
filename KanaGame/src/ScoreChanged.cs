/// <summary>
/// 分数が変わった伝達
/// score は、ブロックが一緒にマッチした後でもらった分数、
/// totalScore は、ゲームからのプレイヤーの合計スコア、
/// turns は、プレイヤーの合計のターン
/// </summary>
public delegate void ScoreDidChange(int score, int totalScore, int turns);
