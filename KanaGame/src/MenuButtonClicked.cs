using System;
using UnityEngine;

/// <summary>
/// ButtonClickedデリゲートは、メニューのクリックしたボタンをわからせるのに使います。
/// </summary>
public delegate void ButtonClicked(GameObject sender, EventArgs e);
