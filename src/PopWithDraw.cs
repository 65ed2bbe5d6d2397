/*
 * Withdrawal popup. Enabling it requests the tier list, and the reply comes back through
 * `MWithDrawList` to `OnSetTXView`. That method rebuilds one button per tier under the A or B
 * parent, chosen by `videoShow`, and preselects the first tier with rest count left. Taps come
 * back through `MWithDrawMoneyBtnTouch` to `ChangeBtnStatus`, which stores `currentId` and
 * `currentMid`. `Btn_WithDraw` sends those, and the result arrives in `TxCallBack`. Which view is
 * active decides the parent that button creation, selection and the rule popup use, so the view
 * must be set before buttons are made.
 */
using System.Collections.Generic;
using DG.Tweening;
using LitJson;
using UnityEngine;
using UnityEngine.UI;

public class PopWithDraw : MonoBehaviour
{
    /// <summary>
    /// Index of the selected tier button among the active parent's children; withdrawing is sent
    /// only while it is above -1.
    /// </summary>
    private List<GameObject> txBtnList = new List<GameObject>();
    private int currentId = -1;
    /// <summary>
    /// Id of the selected tier, taken from its button and sent with the withdrawal request.
    /// </summary>
    private string currentMid = "";
    /// <summary>
    /// Index of the first tier that still has rest count, found when the list is built.
    /// </summary>
    private int currentCanTx = -1;

    /// <summary>
    /// 要生成的物体
    /// </summary>
    [Tooltip("要生成的物体")] public GameObject insGame;

    /// <summary>
    /// 生成的物体的父节点
    /// </summary>
    [Tooltip("A类用户--新的-生成的物体的父节点")] public GameObject NewinsFather;

    /// <summary>
    /// 生成的物体的父节点
    /// </summary>
    [Tooltip("B类用户--老的-生成的物体的父节点")] public GameObject insFather;

    /// <summary>
    /// A类用户的界面
    /// </summary>
    public GameObject New_ABgView;

    /// <summary>
    /// B类用户的界面
    /// </summary>
    public GameObject Old_BBgView;

    /// <summary>
    /// 每日可提额度的UI
    /// </summary>
    public GameObject AUserNoraml;

    /// <summary>
    /// 每日可提额度的UI
    /// </summary>
    public GameObject AUserCanTx;

    /// <summary>
    /// A类用户的视频币
    /// </summary>
    [Tooltip("A类用户的视频币")] public Text VideoCurrencyText;

    public Text VideoCurrencyTextTwo;
    /// <summary>
    /// 当前的红包券数量
    /// </summary>
    [Tooltip("当前的红包券数量")] public Text MoneyTxt;

    /// <summary>
    /// 大概可以换多少RMB
    /// </summary>
    [Tooltip("大概可以换多少RMB")] public Text AboutMoneyTxt;
    /// <summary>
    /// Subscribing here, before `OnEnable` sends the list request, lets the first reply be
    /// received. Both views start hidden until a reply chooses one.
    /// </summary>
    private void Awake()
    {
        MEventControl.MWithDrawMoneyBtnTouch.Subscribe(ChangeBtnStatus);
        MEventControl.H_GetTheMoney.Subscribe(TxCallBack);
        
        currentId = 0;
        MEventControl.MWithDrawList.Subscribe(OnSetTXView);
        
        New_ABgView.SetActive(false);
        Old_BBgView.SetActive(false);
    }

    private void Start()
    {
        // Handles the WeChat bind result started by `Btn_WithDraw`. On success it stores the head
        // image and nickname and sets `IsBingVx` to 1, so later withdrawals skip binding. It then
        // broadcasts a view refresh. On failure it shows the message and calls `Register`.
        MEventControl.MBindTwo.AddEventHandler(DoVxBindTwo);
    }
    private void DoVxBindTwo(string obj)
    {
        Debug.Log("mmmmmm绑定回调了" + obj);
        RootObject root = JsonMapper.ToObject<RootObject>(obj);
        if (root.code == 0)
        {
            MPlayerDataManager.GetInstance().UserHeadUrl = root.data.wechat.headimgurl;
            MPlayerDataManager.GetInstance().UserName = root.data.wechat.nickname;
            PlayerPrefs.SetInt("isBingYk", 0);
            PlayerPrefs.SetInt("IsBingVx", 1);
            MEventControl.MRefeshView.BroadCastEvent();
        }
        else
        {
            GTips._instance.ShowInfo(root.msg);
            MNetManager.GetInstance().Register();
        }
    }
    //设置提现界面信息
    private void OnSetTXView(string obj)
    {
        //removeOldView
        for (int m = 0; m < insFather.transform.childCount; m++)
        {
            // `Destroy` only takes effect at the end of the frame.
            Destroy(insFather.transform.GetChild(m).gameObject);
        }
        
        for (int m = 0; m < NewinsFather.transform.childCount; m++)
        {
            Destroy(NewinsFather.transform.GetChild(m).gameObject);
        }
        // The old buttons go at frame end; detached now, the new ones take the indexes ChangeBtnStatus reads.
        insFather.transform.DetachChildren();
        NewinsFather.transform.DetachChildren();

        // A null or empty reply only clears the buttons; the views and texts keep their last
        // state.
        if (obj != null && obj != string.Empty)
        {
            RootObject root = JsonMapper.ToObject<RootObject>(obj);
            if (root.code == 0)
            {
                onSetMoneyText(root.data.coin);
                // The view must be activated before `InsBtnAndSetBtn` and `ChangeBtnStatus`, since
                // both choose their parent from `New_ABgView.activeSelf`.
                if (root.data.videoShow)
                {
                    //是新审核的用户
                    New_ABgView.SetActive(true);
                    Old_BBgView.SetActive(false);
                    VideoCurrencyText.text = root.data.userCurrency.ToString();
                }
                else
                {
                    //老用户
                    New_ABgView.SetActive(false);
                    Old_BBgView.SetActive(true);
                }
                
                InsBtnAndSetBtn(root.data.dataList);
                // Example: rest counts [0, 0, 2] select tier 2 and set `currentCanTx` to 2.
                for (int i = 0; i < root.data.dataList.Count; i++)
                {
                    if (root.data.dataList[i].restCount > 0)
                    {
                        ChangeBtnStatus(i);
                        currentCanTx = i;
                        break;
                    }
                }
                // With every tier used up no tier is chosen, and the status is left as it is.
                if (root.data.videoShow && currentCanTx >= 0)
                {

                    // The tier reward string is scaled by 10000 to the coin unit (the same scale
                    // `onSetMoneyText` divides by). For a reward of "0.3", 3000 is compared with
                    // the coin. Coin 5000 shows `AUserNoraml`; coin 2000 shows `AUserCanTx`.
                    if (float.Parse(NewinsFather.transform.GetChild(currentCanTx)
                            .GetComponent<WithDrawAmountOfChoose>().ReturReward()) * 10000 < root.data.coin)
                    {
                        AUserNoraml.SetActive(true);
                        AUserCanTx.SetActive(false);
                    }
                    else
                    {
                        AUserNoraml.SetActive(false);
                        AUserCanTx.SetActive(true);
                    }
                }
            }
            else
            {
                GTips._instance.ShowInfo(root.msg);
            }

        }
    }

    private void OnEnable()
    {
        MNetManager.GetInstance().WithDraw_List();
    }

    /// <summary>
    /// `Page` is requested first, whatever the reply. A code of 0 shows the tip and closes the
    /// popup; any other code shows the server message and leaves the popup open.
    /// </summary>
    private void TxCallBack(string obj)
    {
        MNetManager.GetInstance().Page();

        if (obj != null && obj != string.Empty)
        {
            RootObject root = JsonMapper.ToObject<RootObject>(obj);
            if (root.code == 0)
            {
                GTips._instance.ShowInfo("已提交成功，最快30秒到账，请注意查收。");
                MUIViewManager.GetInstance().Hide_Current_UIView(UI_Enum.POP, UI_Effect_Enum.NORMAL);
            }
            else
            {
                GTips._instance.ShowInfo(root.msg);
            }
        }
    }

    //设置现金
    private void onSetMoneyText(float money)
    {
        // Example: 12345 shows "12345" and "约1.23元", because 12345 × 0.0001 = 1.2345, which is
        // rounded to two places.
        MoneyTxt.text = money.ToString();
        AboutMoneyTxt.text = string.Format("约{0}元", (money *0.0001f).ToString("f2"));
        MPlayerDataManager.GetInstance().UserGoldNumber = money;
    }

    //选中某个按钮
    private void ChangeBtnStatus(int obj)
    {
        // `obj` is a tier index; the button is found by the "gears" + index name given in
        // `InsBtnAndSetBtn`. Every other button is reset to sprite 1.
        if (New_ABgView.activeSelf)
        {
            for (int i = 0; i < NewinsFather.transform.childCount; i++)
            {
                if (NewinsFather.transform.GetChild(i).name == "gears" + obj)
                {
                    int p1 = obj - 1;
                    // In the A view a tier can be chosen only once the one before it can no longer
                    // be chosen. Example: a tap on gears2 while gears1 can still be chosen shows
                    // the tip and highlights the `currentCanTx` button instead.
                    if (p1 >= 0&&NewinsFather.transform.GetChild(p1).GetComponent<WithDrawAmountOfChoose>().canChoose)
                    {
                       
                        GTips._instance.ShowInfo("请完成上一挡提现金额");
                        if (currentId > -1)
                        {
                            NewinsFather.transform.GetChild(currentCanTx).GetComponent<WithDrawAmountOfChoose>()
                                .SetSprite(2);
                        }
                    }
                    else
                    {
                        if (NewinsFather.transform.GetChild(i).GetComponent<WithDrawAmountOfChoose>().restCount < 1)
                        {
                            GTips._instance.ShowInfo("该金额已提现,请继续其他金额提现");
                            // Returning here leaves the later buttons' sprites unchanged, and the
                            // previous selection stays in `currentId` and `currentMid`.
                            return;
                        }
                        NewinsFather.transform.GetChild(i).GetComponent<WithDrawAmountOfChoose>().SetSprite(2);
                        currentId = i;
                        currentMid = NewinsFather.transform.GetChild(i).GetComponent<WithDrawAmountOfChoose>().ReturMid();
                        
                        // Shows the amount of video currency the chosen tier needs.
                        VideoCurrencyTextTwo.text = NewinsFather.transform.GetChild(i).GetComponent<WithDrawAmountOfChoose>().NeedCurrency
                            .ToString();
                    }
                }
                else
                {
                    NewinsFather.transform.GetChild(i).GetComponent<WithDrawAmountOfChoose>().SetSprite(1);
                }
            }
        }
        else
        {
            // In the B view any tier can be selected, with no order or rest-count check.
            for (int i = 0; i < insFather.transform.childCount; i++)
            {
                if (insFather.transform.GetChild(i).name == "gears" + obj)
                {
                    insFather.transform.GetChild(i).GetComponent<WithDrawAmountOfChoose>().SetSprite(2);
                    currentId = i;
                    currentMid = insFather.transform.GetChild(i).GetComponent<WithDrawAmountOfChoose>().ReturMid();
                    
                }
                else
                {
                    insFather.transform.GetChild(i).GetComponent<WithDrawAmountOfChoose>().SetSprite(1);
                }
            }
        }
        
        
    }

    //提现记录按钮
    public void Btn_GetWithDrawRecord()
    {
        MUIViewManager.GetInstance().ShowMore_UIView(UIViewName.WithDrawRecord,UI_Enum.POP, UI_Effect_Enum.NORMAL);
    }

    public void Btn_HideView()
    {
        MNetManager.GetInstance().Page();
        MUIViewManager.GetInstance().Hide_Current_UIView(UI_Enum.POP, UI_Effect_Enum.NORMAL);
    }

    //提现
    public void Btn_WithDraw()
    {
        // `GetInt` returns 0 when the key is unset, so binding is asked for until `DoVxBindTwo`
        // stores 1. This path returns without sending a withdrawal.
        if(PlayerPrefs.GetInt("IsBingVx")==0){
            int code = 999;
            UnityToJava.GetInstance().GetVXBangDing(code);
            Debug.Log("mmmmmm去绑定微信"+code);
            return;
        }
        if (currentId > -1)
        {
            MNetManager.GetInstance().MWithDraw_Request(currentMid, "noLimitCoin", "3");
        }
    }

    /// <summary> 
    /// 生成物体并设置数据
    /// </summary>
    private void InsBtnAndSetBtn(List<DataListItem> datas)
    {
        // Buttons are named "gears" + index so `ChangeBtnStatus` and `OnSetTXView` can find them
        // by name and by child index.
        if (New_ABgView.activeSelf)
        {
            for (int i = 0; i < datas.Count; i++)
            {
                GameObject getBtn = Instantiate(insGame, NewinsFather.transform);
                getBtn.GetComponent<WithDrawAmountOfChoose>().SetBtn(i,datas[i]);
                getBtn.name = "gears" + i;
            }
        }
        else
        {
            for (int i = 0; i < datas.Count; i++)
            {
                GameObject getBtn = Instantiate(insGame, insFather.transform);
                getBtn.GetComponent<WithDrawAmountOfChoose>().SetBtn(i,datas[i]);
                getBtn.name = "gears" + i;
            }
        }
       
    }

    /// <summary>
    /// 新规则页面显示
    /// </summary>
    public void ShowRule()
    {
        // The rule popup gets "A" for the new-user view and "B" otherwise.
        if (New_ABgView.activeSelf)
        {
            MUIViewManager.GetInstance().ShowMore_UIView(UIViewName.WithDrawRule,UI_Enum.POP, UI_Effect_Enum.NORMAL).GetComponent<PopWithDrawRule>().ShowRule("A");
        }
        else
        {
            MUIViewManager.GetInstance().ShowMore_UIView(UIViewName.WithDrawRule,UI_Enum.POP, UI_Effect_Enum.NORMAL).GetComponent<PopWithDrawRule>().ShowRule("B");
        }
    }
}
