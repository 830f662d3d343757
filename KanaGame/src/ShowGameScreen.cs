/// <summary>
/// ゲームスクリーンを見せる伝達。
/// </summary>
public delegate void OnShowGameScreen();
