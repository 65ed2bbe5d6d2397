/// <summary>
/// Where MUIViewManager puts a view: POPUP_VIEW (queued pop-ups) or FULLSCREEN_VIEW.
/// </summary>
public enum UI_Enum
{
    POP,
    FULLSCREEN,
}

/// <summary>
/// How MUIViewManager shows and hides a view.
/// </summary>
public enum UI_Effect_Enum
{
    NORMAL,
    SCALE_EFFECT,
    SHRINK_EFFECT,
    OTHER,
}
