/*
 * Account deletion popup. `OnBtnZhuXIao` sends the logout request, and its reply arrives through
 * `MLogout` in `ZhuXiao`. On success that method clears all saved preferences and the SDK cache,
 * then quits.
 */
using LitJson;
using TGCenterSdk.Api;
using UnityEngine;

public class PopZhuXiao : MonoBehaviour
{
    void Start()
    {
        MEventControl.MLogout.Subscribe(ZhuXiao);
    }

    private void ZhuXiao(string obj)
    {
        if (obj != null && obj != string.Empty)
        {
            RootObject root = JsonMapper.ToObject<RootObject>(obj);
            if (root.code == 0)
            {
                // A code of 0 without `logout` set does nothing, and the popup stays open.
                if (root.data.logout)
                {
                    GTips._instance.ShowInfo("注销成功！！！");
                    PlayerPrefs.DeleteAll();
                    TGCenter.ClearCache();
                    // `Application.Quit` has no effect in the Unity editor.
                    Application.Quit();
                }
            }
            else
            {
                GTips._instance.ShowInfo(root.msg);
            }
        }
    }

    // Update is called once per frame
    void Update()
    {
    }

    public void OnBtnZhuXIao()
    {
        MNetManager.GetInstance().Logout();
    }
    /// <summary>
    /// Closes the popup without sending any request.
    /// </summary>
    public void OnBtnCancle()
    {
        MUIViewManager.GetInstance().Hide_Current_UIView(UI_Enum.POP, UI_Effect_Enum.NORMAL);
    }
}
