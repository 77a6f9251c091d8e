/// <summary>
/// 图标载入成功的回调（ExGLoader、__GuiManager.LoadIcon）
/// </summary>
public delegate void LoadCompleteCallback(FairyGUI.NTexture texture, string url);

/// <summary>
/// 图标载入失败的回调
/// </summary>
public delegate void LoadErrorCallback(string url);
