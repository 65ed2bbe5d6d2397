/*
 * Broadcasts MNewUserHint and closes the current pop-up when its button is clicked.
 */
using UnityEngine;

public class PopNewUserHint : MonoBehaviour
{
    /// <summary>
    /// 引导
    /// </summary>
    public void BtnOnClick()
    {
        MEventControl.MNewUserHint.BroadCastEvent();
        MUIViewManager.GetInstance().Hide_Current_UIView(UI_Enum.POP, UI_Effect_Enum.NORMAL);
    }
}
