/*
 * New-user reward popup. OnSetReward shows and stores the amount. Btn_GetReward writes it to the
 * player, fires the answer-effect and refresh events, and opens the new-user withdraw view, which
 * reads that balance.
 */
using System.Text;
using UnityEngine;
using UnityEngine.UI;

public class PopNewUserReward : MonoBehaviour
{

    public Text rewardText;

    private float rewardNum;

    // Start is called before the first frame update
    void Start()
    {
        MAudioManager.GetInstance().PlaySound(4);
    }

    /// <summary>
    /// 设置金币
    /// </summary>
    /// <param name="num"></param>
    public void OnSetReward(int num)
    {
        StringBuilder sb = new StringBuilder();
        // Example: 3000 renders as a large "+3000" followed by "红包券".
        sb.AppendFormat("<size=70>+{0}</size>红包券",num);
        rewardText.text = sb.ToString();
        rewardNum = num;
    }

    /// <summary>
    /// 领取
    /// </summary>
    public void Btn_GetReward()
    {
        // Replaces the stored balance with the reward rather than adding to it. This must happen
        // before NewUserWithDraw opens, because that view reads the balance in its Start.
        MPlayerDataManager.GetInstance().UserGoldNumber = rewardNum;
        MUIViewManager.GetInstance().Hide_Current_UIView(UI_Enum.POP, UI_Effect_Enum.NORMAL);
        MEventControl.MShowAnswerRightEffet.BroadCastEvent();
        MEventControl.MRequestNextQuestion.BroadCastEvent();
        MEventControl.MRequestAnswerViewInfo.BroadCastEvent();
        MUIViewManager.GetInstance().Show_UIView(UIViewName.NewUserWithDraw, UI_Enum.POP, UI_Effect_Enum.NORMAL);
    }

}
