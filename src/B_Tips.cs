/*
 * Shows a reward popup with a hint line, a money amount and a gold amount from Bcorrect_Model, and
 * hides itself 1.3 seconds after Init when the model's JSON payload reports code 0. Init fills the
 * texts and fires follow-up requests. HideSelf runs through Invoke and takes one of two paths: the
 * one-time path at four correct answers while ISSHowMyViewUserHit is 0, or a path that broadcasts
 * the world positions of the money and gold icons together with the effect events. The close
 * button cancels the pending HideSelf, sends the same broadcasts directly, then hides the popup.
 */
using LitJson;
using UnityEngine;
using UnityEngine.UI;



public class B_Tips : UIBase
{

    public override UI_Layer layerType
    {
        get
        {
            return UI_Layer._B_Tips;
        }
    }

    public Text txtOne;
    public Text txtTwo;
    public Text txtThree;

    public Button closebtn;

    public GameObject MoneyIma;

    public GameObject GoldIma;

    public GameObject txtFathDown;

    private bool boo;
    private bool isClouse;
    private float time;

    
    private void OnEnable()
    {
        boo = true;
        time = 0;

        // Init hides this object when the hint is empty, so it is shown again on each enable
        // before a reused popup is filled.
        txtFathDown.SetActive(true);

    }

    private void Start()
    {

       
       
        
      

        closebtn.onClick.AddListener(() => {
            // Closed by hand, so the pending auto-hide must not close the next popup as well.
            CancelInvoke("HideSelf");
            MEventControl.MRequestNextQuestion.BroadCastEvent();
            MEventControl.MRequestAnswerViewInfo.BroadCastEvent();
            MEventControl.MRedPPos.BroadCastEvent(MoneyIma.transform.position);
            MEventControl.MGoldIconPos.BroadCastEvent(GoldIma.transform.position);
            MEventControl.MShowAnswerRightEffet.BroadCastEvent();
            MEventControl.MSuspendEffet.BroadCastEvent();
            MUIViewManager.GetInstance().Hide_Current_UIView(UI_Enum.POP, UI_Effect_Enum.NORMAL);
        });
    }

    private void Update()
    {
    }

    public override void Init()
    {
        Debug.Log("BiuBiuBiu 走B类初始化");
        var tempData = Singleton<Bcorrect_Model>.Ins.obj;
        Debug.Log("XXQ BBBBB" + Singleton<Bcorrect_Model>.Ins._HintOne + "-->" + Singleton<Bcorrect_Model>.Ins._Hint_Money / 10000);
        // Cut to two decimals, not rounded: 30000 becomes 3 and 12345 becomes 1.23.
        txtTwo.text = $"+{(int)(Singleton<Bcorrect_Model>.Ins._Hint_Money * 1f / 10000f * 100f) * 1f / 100f}<size=28>元</size>";

        // A missing gold value is written back into the shared model as "0", so the parse below
        // gets a number and later readers of the model see "0" too.
        if (Singleton<Bcorrect_Model>.Ins._Hint_Gold == null || Singleton<Bcorrect_Model>.Ins._Hint_Gold == "" || Singleton<Bcorrect_Model>.Ins._Hint_Gold == string.Empty)
        {
            Singleton<Bcorrect_Model>.Ins._Hint_Gold = "0";
        }

        // Parsed with the invariant culture, so a decimal point reads the same under every device
        // locale. The value is then scaled by 10000, so "2" shows as +20000 and "0.5" as +5000.
        txtThree.text = $"+{(int)(float.Parse(Singleton<Bcorrect_Model>.Ins._Hint_Gold, System.Globalization.CultureInfo.InvariantCulture) * 10000f)}";


        if (Singleton<Bcorrect_Model>.Ins._HintOne == null || Singleton<Bcorrect_Model>.Ins._HintOne == "" || Singleton<Bcorrect_Model>.Ins._HintOne == string.Empty)
        {
            txtFathDown.SetActive(false);
        }else
        {
            txtOne.text = Singleton<Bcorrect_Model>.Ins._HintOne;
        }

        Debug.Log("BiuBiuBiu B类初始化111111");

        Debug.Log("BiuBiuBiu 答对题数 " + MPlayerDataManager.GetInstance().CorrectCount + " 当前界面名字 " + Singleton<Model_Singleton>.Ins.TheMbName);

        if (tempData != null && tempData != string.Empty)
        {
            RootObject data = JsonMapper.ToObject<RootObject>(tempData);

            if (data.code == 0)
            {
                // On the one-time path no request is sent here; HideSelf sends the next-question
                // request after the delay.
                if (MPlayerDataManager.GetInstance().CorrectCount == 4 && PlayerPrefs.GetInt("ISSHowMyViewUserHit", 0) == 0)
                {

                }
                else
                {
                    if (Singleton<Model_Singleton>.Ins.TheMbName != "TaskUI")
                    {
                        MEventControl.MRequestNextQuestion.BroadCastEvent();
                    }

                    MEventControl.MRequestAnswerViewInfo.BroadCastEvent();
                }

                

                // Only a successful payload schedules the auto-hide; otherwise the popup waits for
                // the close button.
                Invoke("HideSelf", 1.3f);
            }
            else
            {
                Debug.Log(data.msg);
            }
        }

        Debug.Log("BiuBiuBiu  B类初始化完成");
    }

    public void HideSelf()
    {
        Debug.Log("mmmmmm执行了？");

        MUIViewManager.GetInstance().Hide_Current_UIView(UI_Enum.POP, UI_Effect_Enum.NORMAL);

        if (MPlayerDataManager.GetInstance().CorrectCount == 4 && PlayerPrefs.GetInt("ISSHowMyViewUserHit", 0) == 0)
        {
            MEventControl.MRequestNextQuestion.BroadCastEvent();
            MGameManager.isNeedShowNewUserHelp = false;
            PlayerPrefs.SetInt("ISSHowMyViewUserHit", 1);
            Singleton<UIManager>.Ins.ClouseAllWindows(UI_Layer._FullScreen);

            MNetManager.GetInstance().Get_GetMoney_Config();
            MNetManager.GetInstance().GetMyInfo_Config();

        }
        else
        {
            MEventControl.MRedPPos.BroadCastEvent(MoneyIma.transform.position);
            MEventControl.MGoldIconPos.BroadCastEvent(GoldIma.transform.position);
            MEventControl.MShowAnswerRightEffet.BroadCastEvent();
            MEventControl.MSuspendEffet.BroadCastEvent();
        }




    }



}
