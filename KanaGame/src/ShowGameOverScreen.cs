/// <summary>
/// 伝達見せたゲームオーバーの画面。
/// </summary>
public delegate void OnShowGameOverScreen();
