using UnityEngine;

/// <summary>
/// Settings view: its account-deletion button opens Pop_ZhuXiao as a queued pop-up, which its
/// cancel closes as the current view.
/// </summary>
public class FullSetView : MonoBehaviour
{
    public void OnBtnZhuXiao()
    {
        MUIViewManager.GetInstance().Show_UIView(UIViewName.ZhuXiao, UI_Enum.POP, UI_Effect_Enum.NORMAL);
    }
}
