/// <summary>
/// The layer a UIManager window belongs to. FULL windows go under FULLSCREEN_VIEW, the others under
/// the Canvas; ClouseAllWindows hides the windows of one layer together.
/// </summary>
public enum UI_Layer
{
    _FullScreen,
    FULL,
    _A_Tips,
    _B_Tips,
    _AB_Tips,
    _Barrage,
}
