/*
 * Shows the player's balance in yuan and offers two buttons: one switches to the normal withdraw
 * view, the other simply closes this popup.
 */
using System.Text;
using UnityEngine;
using UnityEngine.UI;

public class PopNewUserWithDraw : MonoBehaviour
{

    public Text money;

    private void Start()
    {
        StringBuilder sb = new StringBuilder();
        // The balance is scaled by 0.0001, so 10000 units display as 1. It is read once in Start
        // and does not refresh later.
        sb.AppendFormat("当前账户余额:<color=#FA6D32>{0}</color>元",MPlayerDataManager.GetInstance().UserGoldNumber* 0.0001f);
        money.text = sb.ToString();
    }

    /// <summary>
    /// 正常提现
    /// </summary>
    public void Brn_ShowNormalTx()
    {
        MUIViewManager.GetInstance().Hide_Current_UIView(UI_Enum.POP, UI_Effect_Enum.NORMAL);
        MUIViewManager.GetInstance().Show_UIView(UIViewName.WithDraw, UI_Enum.POP, UI_Effect_Enum.NORMAL);
    }

    /// <summary>
    /// 关闭
    /// </summary>
    public void Btn_HideView()
    {
        MUIViewManager.GetInstance().Hide_Current_UIView(UI_Enum.POP, UI_Effect_Enum.NORMAL);
    }
}
