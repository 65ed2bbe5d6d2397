/*
 * Shows a hint text and a money amount from Bcorrect_Model and hides itself through HideSelf 1.3
 * seconds after Init, if the model's JSON payload reports code 0. Init runs once per display and
 * decides which follow-up requests fire at once. HideSelf runs later through Invoke and hides the
 * popup. It then takes one of two paths: a one-time path at four correct answers while the
 * ISSHowMyViewUserHit preference is still 0, or the usual path that broadcasts the effects. The
 * close button skips the wait by cancelling the invoke and sending the follow-ups itself.
 */
using LitJson;
using UnityEngine;
using UnityEngine.UI;

public class A_Tips : UIBase
{


    public override UI_Layer layerType
    {
        get
        {
            return UI_Layer._A_Tips;
        }
    }

    public Text txtOne;
    public Text txtTwo;


    public Button closebtn;



    private bool boo;
    private bool isClouse;
    private float time;

    private void OnEnable()
    {
        boo = true;
        time = 0;
    }

    private void Start()
    {

       

        closebtn.onClick.AddListener(() =>
        {
            // Closed by hand, so the pending auto-hide must not close the next popup as well.
            CancelInvoke("HideSelf");
            MUIViewManager.GetInstance().Hide_Current_UIView(UI_Enum.POP, UI_Effect_Enum.NORMAL);
            MEventControl.MRequestNextQuestion.BroadCastEvent();
            MEventControl.MRequestAnswerViewInfo.BroadCastEvent();
            MEventControl.MShowAnswerRightEffet.BroadCastEvent();
        });
    }

    private void Update()
    {
    }

    public override void Init()
    {
        Debug.Log("BiuBiuBiu 走A类初始化");
        var tempData = Singleton<Bcorrect_Model>.Ins.obj;
        Debug.Log("XXQ AAAAA" + Singleton<Bcorrect_Model>.Ins._HintOne + "-->" + Singleton<Bcorrect_Model>.Ins._Hint_Money / 10000);
        txtOne.text = Singleton<Bcorrect_Model>.Ins._HintOne;
        // Money is stored in ten-thousandths and cut, not rounded, to two decimals. For example,
        // 12345 gives 1.2345, times 100 is 123.45, the int cast keeps 123, and it shows as 1.23;
        // 30000 shows as 3.
        txtTwo.text = $"<size=72>{((int)(Singleton<Bcorrect_Model>.Ins._Hint_Money * 1f / 10000f * 100f) * 1f / 100f) }</size><size=32>元</size>";



        Debug.Log("BiuBiuBiu A类初始化111111");

        Debug.Log("BiuBiuBiu 答对题数 " + MPlayerDataManager.GetInstance().CorrectCount + " 当前界面名字 " + Singleton<Model_Singleton>.Ins.TheMbName);

        if (tempData != null && tempData != string.Empty)
        {
            RootObject data = JsonMapper.ToObject<RootObject>(tempData);

            if (data.code == 0)
            {
                // On the one-time path nothing is requested here; HideSelf sends the next-question
                // request after the delay instead.
                if (MPlayerDataManager.GetInstance().CorrectCount == 4 &&PlayerPrefs.GetInt("ISSHowMyViewUserHit",0)==0)
                {

                }
                else
                {
                    // Outside the TaskUI view the next question is requested now; answer-view info
                    // is requested either way.
                    if (Singleton<Model_Singleton>.Ins.TheMbName != "TaskUI")
                    {
                        MEventControl.MRequestNextQuestion.BroadCastEvent();
                    }
                    MEventControl.MRequestAnswerViewInfo.BroadCastEvent();
                }
                // An empty payload or a non-zero code schedules no auto-hide, leaving only the
                // close button.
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
            // Storing 1 keeps this branch from running again while the saved preference lasts.
            PlayerPrefs.SetInt("ISSHowMyViewUserHit", 1);
            Singleton<UIManager>.Ins.ClouseAllWindows(UI_Layer._FullScreen);
           
            MNetManager.GetInstance().Get_GetMoney_Config();
            MNetManager.GetInstance().GetMyInfo_Config();

        }
        else
        {
            MEventControl.MRedPPos.BroadCastEvent(Vector3.zero);
            MEventControl.MShowAnswerRightEffet.BroadCastEvent();
        }

        
      
    }


}
