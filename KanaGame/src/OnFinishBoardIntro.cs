/// <summary>
/// ボードの紹介が終わった伝達。
/// </summary>
public delegate void OnFinishBoardIntro(); 
