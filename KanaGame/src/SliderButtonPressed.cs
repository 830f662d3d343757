/// <summary>
/// スライダーボタンが押されるの伝達。
/// </summary>
public delegate void OnSliderButtonPressed();
