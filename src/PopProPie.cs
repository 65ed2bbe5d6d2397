/*
 * Pocket-money popup: Init_View shows the balance in money and coins and the progress toward the
 * 3000-coin, 0.3 withdrawal step. Its buttons either withdraw or go back to answering. Withdrawing
 * needs a bound WeChat account, tracked by the PlayerPrefs key IsBingVx, which DoVxBindTwo sets to
 * 1 when MBindTwo reports success.
 */
using DG.Tweening;
using System;
using System.Collections;
using LitJson;
using UnityEngine;
using UnityEngine.UI;
/// <summary>
/// 弹窗_零花钱
/// </summary>
public class PopProPie : MonoBehaviour
{
    public Text BalanceText;
    public Text CoinsText;
    public Text sliderProgressS;
    
    public  Text CountDownText;
    public Slider Slider3000;
    public Text Slider3000Text;
    
    // 當前餘額
    float money;
    private Coroutine coroutine;
    private RootObject pageRo;
    
    void Start()
    {
        //用户注册了弹窗并绑定了视频回调
        MEventControl.MBindTwo.AddEventHandler(DoVxBindTwo);
    }
    private void OnEnable()
    {
    }
    /// <summary>
    /// The expiry time's ticks are shifted by a fixed offset and scaled by 0.0001 into
    /// milliseconds, and the TimeFormatTools timestamp is subtracted from them. The rest is shown
    /// as HH:mm:ss once per second. At 1000 ms or less the text is cleared and the loop stops the
    /// coroutine stored in the coroutine field.
    /// </summary>
    private IEnumerator updateMainLotteryProgress(DateTime times)
    {
        while (true)
        {
            long currentTimeStamp = times.Ticks;
            double currentT = (currentTimeStamp - 621356256000000000L) * 0.0001;
            //获取服务端时间戳
            double dqTime = TimeFormatTools.GetTimestampForNetManager(2);
            //计算差值--单位=毫
            double sy = currentT - dqTime;
            if (sy <= 1000)
            {
                StopCoroutine(coroutine);
                coroutine = null;
                CountDownText.text  = "";
                break;
            }
            //将时间格式化为时分秒
            CountDownText.text = "(" + new System.DateTime(1970, 1, 1, 0, 0, 0).AddMilliseconds(sy).ToString("HH:mm:ss")+ "后过期)";
            yield return new WaitForSeconds(1.0f);
        }
        yield return null;
    }
    
    /// <summary>
    /// A non-empty pageRoT wins: the balance comes from its pinMoneyCash, and pageRo keeps the
    /// parsed object for OnBtnGoMakeMoney. Otherwise bannerT is the balance and pageRo is cleared.
    /// </summary>
    public void Init_View(string bannerT ,string pageRoT = "")
    {
        if (pageRoT == "")
        {
            balanceMoney = bannerT;
            pageRo = null;
        }
        else
        {
            pageJson = pageRoT;
            pageRo = JsonMapper.ToObject<RootObject>(pageRoT);
            balanceMoney = pageRo.data.pinMoneyCash;
        }

        // Invariant culture makes a "." decimal parse alike on every device locale. Example:
        // "0.12" shows 1200 coins, slider 1200, 1800 coins missing and "40.00%"; 0.3 or more fills
        // the slider at 3000.
        money = float.Parse(balanceMoney, System.Globalization.CultureInfo.InvariantCulture);
        CoinsText.text = (money * 10000f).ToString("f0");
        BalanceText.text = "约" + money.ToString("f2") + "元";
        // Unity's null check lets prefabs without this slider skip the block.
        if (Slider3000)
        {
            if (money >= 0.3f)
            {
                Slider3000Text.text = $"零花钱已到账，消耗3000金币兑换0.3元";
                Slider3000.value = 3000;   
                sliderProgressS.text = "100%";
            }
            else
            {
                Slider3000Text.text = $"3000金币即可提现0.3元,还差{(3000 - money *  10000f ).ToString("f0")}金币";
                Slider3000.value = money * 10000;
                Debug.Log("mmmmmmm进度--"+((money * 10000 )/ 3000f * 100).ToString("f2"));
                sliderProgressS.text = ((money * 10000 )/ 3000f * 100).ToString("f2")+"%";
                Debug.Log("mmmmmmm进度--"+sliderProgressS.text);
            }
        }
    }
    /// <summary>
    /// 留存弹窗--去提现
    /// </summary>
    public void OnBtnGoToTx()
    {
        // GetInt returns 0 for a key never written, so an unbound user starts the binding flow.
        if (PlayerPrefs.GetInt("IsBingVx") == 0)
        {
            //绑定微信--需要跳入子游戏
            int guid = 999;
            UnityToJava.GetInstance().GetVXBangDing(guid);
            Debug.Log("mmmmmm去绑定微信"+guid);
        }
        else
        {
            if (money < 0.3)
            {
                GTips._instance.ShowInfo("您的金额不足,看广告继续赚钱哦~");
            }
            else
            {
                //id、容器、加密key
                MNetManager.GetInstance().MWithDraw_Request("pin_money_0.3", "pinMoney", "3");
            }
        }
    }
    public void OnBtnGoMakeMoney()
    {
        // pageRo is null when Init_View got only a balance string, which sends the click back to
        // the answer view.
        if(pageRo != null && pageRo.data.pinMoneyPop)
        {
            Debug.Log("mmmmmmm:去赚钱走进去了！"+MPlayerDataManager.GetInstance().CorrectCount+"      状态："+PlayerPrefs.GetInt("ISSHowMyViewUserHit",0));
            MUIViewManager.GetInstance().Hide_Current_UIView(UI_Enum.POP, UI_Effect_Enum.NORMAL);
            MUIViewManager.GetInstance().Show_UIView("PoP_Bcorrect", UI_Enum.POP, UI_Effect_Enum.NORMAL).GetComponent<UIBase>().Init();
        }
        else
        {
            MEventControl.MShowAnswerView.BroadCastEvent(0);
            MUIViewManager.GetInstance().Hide_Current_UIView(UI_Enum.POP, UI_Effect_Enum.NORMAL); // 从屏幕的哪个位置弹窗，那么就从哪个位置隐藏。
        }
    }
    
    private string pageJson = "";
    private string balanceMoney = "";
    #region Call Back
    //绑定微信回调
    void DoVxBindTwo(string obj)
    {
        if (!gameObject.activeSelf)
        {
            Debug.Log("mmmmmmPie的绑定回调了"+obj);
            return;
        }
        // On success the avatar and nickname are stored and IsBingVx becomes 1, so the next
        // withdraw click gets past the binding step; on failure the message is shown and Register
        // is called.
        RootObject roo = JsonMapper.ToObject<RootObject>(obj);
        if (roo.code == 0)
        {
            MPlayerDataManager.GetInstance().UserHeadUrl = roo.data.wechat.headimgurl;
            MPlayerDataManager.GetInstance().UserName = roo.data.wechat.nickname;
            PlayerPrefs.SetInt("isBingYk", 0);
            PlayerPrefs.SetInt("IsBingVx", 1);
            GTips._instance.ShowInfo("绑定成功");
            MEventControl.MRefeshView.BroadCastEvent();
            
        } else
        {
            GTips._instance.ShowInfo(roo.msg);
            MNetManager.GetInstance().Register();
        }
    }
    #endregion
}
