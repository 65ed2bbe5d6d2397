/*
 * Short-lived popup that shows the coin reward from a reward JSON, fires the follow-up events and
 * hides itself 1.3 s later through Invoke. InitView and HideSelf test the same condition to choose
 * between the normal flow and a one-time guide flow that sets the PlayerPrefs key
 * ISSHowMyViewUserHit to 1: CorrectCount 4 with that key still 0. isshowLqh carries the caller's
 * flag from InitView to HideSelf.
 */
using DG.Tweening;
using LitJson;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 弹窗_奖励获得
/// </summary>
public class PopProGetReward : MonoBehaviour
{

    public Text OneText;
    public Text TwoText;
    public Text ThreeText;

    bool isshowLqh = false;

    void Start()
    {

    }

    void OnEnable()
    {
        // Made the last sibling on each enable so it draws above the other popups under the same
        // parent.
        this.gameObject.transform.SetAsLastSibling();
    }

    public void InitView(string obj,bool showLhqDx = false)
    {
        if (obj != null && obj != string.Empty)
        {
            RootObject roo = JsonMapper.ToObject<RootObject>(obj);
            if (roo.code == 0)
            {
                ThreeText.text = "<size=70>+" + (roo.data.coin_delta * 0.0001f).ToString("f2") + "</size>元";
                // In the normal flow the next question is requested here, unless Model_Singleton's
                // TheMbName is "TaskUI"; in the guide case HideSelf requests it instead.
                if (MPlayerDataManager.GetInstance().CorrectCount != 4 || PlayerPrefs.GetInt("ISSHowMyViewUserHit",0) != 0)
                {
                    if(Singleton<Model_Singleton>.Ins.TheMbName != "TaskUI") {
                        MEventControl.MRequestNextQuestion.BroadCastEvent();
                    }
                    //更新全局信息
                    MEventControl.MRequestAnswerViewInfo.BroadCastEvent();
                    isshowLqh = showLhqDx;
                }
                Invoke("HideSelf",1.3f);

            }
            else
            {
                Debug.Log(roo.msg);
            }
        }

    }
    public void HideSelf()
    {
        Debug.Log("mmmmmm执行了？");
        MUIViewManager.GetInstance().Hide_Current_UIView(UI_Enum.POP, UI_Effect_Enum.NORMAL); // 从屏幕的哪个位置弹窗，那么就从哪个位置隐藏。
        if (MPlayerDataManager.GetInstance().CorrectCount == 4 && PlayerPrefs.GetInt("ISSHowMyViewUserHit",0) == 0)
        {
            //请求下一题
            MEventControl.MRequestNextQuestion.BroadCastEvent();
            MGameManager.isNeedShowNewUserHelp =false;
            PlayerPrefs.SetInt("ISSHowMyViewUserHit",1);
            Singleton<UIManager>.Ins.ClouseAllWindows(UI_Layer._FullScreen);
            MNetManager.GetInstance().Get_GetMoney_Config();
            MNetManager.GetInstance().GetMyInfo_Config();
        }
        else
        {
            //刷新红包位置与金币位置
            MEventControl.MRedPPos.BroadCastEvent(Vector3.zero);
            MEventControl.MGoldIconPos.BroadCastEvent(Vector3.zero);
            //展示特效动画并请求
            MEventControl.MShowAnswerRightEffet.BroadCastEvent();
            if (isshowLqh)
            {
                MEventControl.MSuspendEffet.BroadCastEvent();
            }
        }
    }
}
