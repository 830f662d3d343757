/// <summary>
/// 伝達見せたポーズの画面。
/// </summary>
public delegate void OnShowPauseScreen();
