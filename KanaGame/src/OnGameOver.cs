/// <summary>
/// 伝達のゲームオーバー。
/// </summary>
public delegate void OnGameOver();
