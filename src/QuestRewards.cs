/*
 * Task reward popup. On enable it reports an ad scene impression and shows the coin reward with a
 * 3-second countdown that keeps the close button hidden until it ends. Closing claims the reward
 * directly with type "1". The watch button shows an ad, after which the H_RenWuJIangLi and
 * MVideoFinish events run LookAdv and GetRewardByOverAdOver to claim the reward with type "2".
 * _data carries the task between these steps.
 */
using EmbedSdk.Api;
using UnityEngine;
using UnityEngine.UI;

public class QuestRewards : MonoBehaviour {

    public Button clouseBtn;
    public Button lookTav;

   
    public Text txt;

    private TaskData _data;


    public Text Times;

    private bool boo = false;
    public float thetime = 0;

    private void OnEnable()
    {
        EmbedSdk.Api.Embed.Instance.ReportAdSceneShow("YOUR_TASK_REWARD_AD_SCENE_ID");
        Init(null);


    }

    private void Awake()
    {
        MEventControl.H_RenWuJIangLi.Subscribe(LookAdv);
        MEventControl.MVideoFinish.Subscribe(GetRewardByOverAdOver);
    }
    private void Start()
    {
       
       

        lookTav.onClick.AddListener(()=> {

            EmbedSdk.Api.Embed.Instance.ReportAdRewardClick("YOUR_TASK_REWARD_AD_SCENE_ID");
            MADManager._instance.OnShowJiAD(SendAdName.RenWuJiangli);
        });

        

        clouseBtn.onClick.AddListener(() =>{

            Singleton<TaskModel>.Ins.ThisIsFB = "1";

            _data = Singleton<TaskModel>.Ins.taskData;

            MNetManager.GetInstance().GetTaskMoney(_data.missionId, "1", _data.taskId,"0");

          

            MUIViewManager.GetInstance().Hide_Current_UIView(UI_Enum.POP, UI_Effect_Enum.NORMAL);

            

            MEventControl.MShowAnswerRightEffet.BroadCastEvent();

            if (Singleton<Model_Singleton>.Ins.TheYsBool)
            {
                MEventControl.MSuspendEffet.BroadCastEvent();

            }

        });
    }


    private void Update()
    {

        if (boo)
        {
            thetime += Time.deltaTime;
            
            // The counter shows 3, 2, then 1, one per second; at 3 seconds it hides, resets and
            // reveals the close button.
            if (thetime>=3)
            {
                Times.text = "0";
                Times.gameObject.SetActive(false);
                thetime = 0;
                boo = false;

                clouseBtn.gameObject.SetActive(true);
            }
            else if (thetime >= 2)
            {
                Times.text = "1";
            }else if (thetime >= 1)
            {
                Times.text = "2";
            }else
            {
                Times.gameObject.SetActive(true);
                Times.text = "3";
            }
        }

        if (Input.GetKeyDown(KeyCode.L))
        {
            // Pressing L reruns Init; thetime is not reset there, so a press mid-countdown
            // continues from the current second.
            Init(null);
        }
    }



    //显示奖励界面
    public void Init(object obj)
    {
        // Coins are stored in ten-thousandths: 5000 coins shows as +0.5.
        txt.text = "+"+(Singleton<TaskModel>.Ins.taskData.coin*1f/10000f)+"<size=30>元</size>";

        boo = true;

        if (clouseBtn != null)
        {
            clouseBtn.gameObject.SetActive(false);
        }
        
       
    }

    //宣布观看广告
    public void LookAdv()
    {
        _data = Singleton<TaskModel>.Ins.taskData;
        // The "2" marker, like "1" on the close path, matches the type later passed to
        // GetTaskMoney.
        Singleton<TaskModel>.Ins.ThisIsFB = "2";
        Debug.Log("mmmmmm-出来了吗--" + _data.missionId);
        MNetManager.GetInstance().Video_Finish(_data.missionId, "", "", "", "", "0", 1);
    }


    /// <summary>
    /// 监听到获得广告奖励的消息，领取奖励
    /// </summary>
    private void GetRewardByOverAdOver(string obj)
    {
        Debug.Log("mmmmmm-出来了吗");
        // Only an active popup claims the reward, so a video finishing while it is hidden is
        // ignored here.
        if (!gameObject.activeSelf)
        {
            return;
        }
        Debug.Log("mmmmmm-出来了吗2");
        MUIViewManager.GetInstance().Hide_Current_UIView(UI_Enum.POP, UI_Effect_Enum.NORMAL);
        // Uses _data as last set by LookAdv or the close button.
        MNetManager.GetInstance().GetTaskMoney(_data.missionId, "2", _data.taskId,"0");

    }



}
