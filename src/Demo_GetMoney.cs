/*
 * Builds two rows of reward buttons from the lists held by GetMyMoney_Model: one Icon_CG copy per
 * FormalList entry under IconFath_CG, and one Icon_LHQ copy per SpecialList entry under
 * IconFath_LHQ. Init destroys the previous buttons, rebuilds both rows and preselects the first
 * enabled formal entry. It runs on the GetMoney message and whenever MyInterFace is enabled. A
 * click on a formal button goes through BtnOneShow, which writes that entry's missionId and
 * recordId back into the model for the withdraw request MyInterFace sends, and swaps the Imas and
 * Imagerrs sprites to mark the choice.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Demo_GetMoney : MonoBehaviour
{
    public Transform IconFath_CG;//生成位置
    public GameObject Icon_CG;//预设体  
    /// <summary>
    /// Images of the formal buttons, kept in the same order as CGconfig_list so that BtnOneShow can
    /// use one index for both.
    /// </summary>
    private List<Image> IconList_CG = new List<Image>();//当前显示的图集合    


    public Transform IconFath_LHQ;//生成位置
    public GameObject Icon_LHQ;//预设体  
    private List<Image> IconList_LHQ = new List<Image>();//当前显示的图集合


    /// <summary>
    /// Init hides this first and shows it only when the special list has entries.
    /// </summary>
    public GameObject JXJTX;//继续加油图

    /// <summary>
    /// Imas marks the selected formal button and Imagerrs marks the others; Init loads both from
    /// Resources if either is unassigned.
    /// </summary>
    public Sprite Imas;//控制色彩
    public Sprite Imagerrs;//控制色彩


    private List<FormalList> CGconfig_list = new List<FormalList>();

    private List<SpecialList> LHQconfig_list = new List<SpecialList>();
    /// <summary>
    /// Rebuilds from scratch, so repeated calls never duplicate buttons; obj is never read, which
    /// is why MyInterFace can call this with null.
    /// </summary>
    public void Init(object obj)
    {
        if (Imas == null || Imagerrs==null)
        {
            Imas = Resources.Load<Sprite>("H_Images/Select btn");
            Imagerrs = Resources.Load<Sprite>("H_Images/normal btn");
        }
        // Stays true until the first formal entry with btnFlag "1" is reached, so only that one
        // entry is preselected.
        bool boo;
        //大红袋
        if(IconList_CG.Count > 0)
        {            
            for(int i = 0;i< IconList_CG.Count; i++)
            {
                // Destroy takes effect at the end of the frame, but the list is cleared at once so
                // that it tracks only the new buttons.
                Destroy(IconList_CG[i].gameObject);
            }
            IconList_CG.Clear();
        }
        JXJTX.SetActive(false);
        //零花钱
        if (IconList_LHQ.Count != 0)
        {
            for (int i = 0; i < IconList_LHQ.Count; i++)
            {
                Destroy(IconList_LHQ[i].gameObject);
            }
            IconList_LHQ.Clear();
        }


        //数据赋值
        CGconfig_list = Singleton<GetMyMoney_Model>.Ins._formalList;
        LHQconfig_list = Singleton<GetMyMoney_Model>.Ins._specialList;

        boo = true;

        if (CGconfig_list != null && CGconfig_list.Count != 0)
        {
            // Defaults the selection to entry 0 even when that entry is disabled; BtnOneShow
            // overwrites it below if an enabled entry exists.
            Singleton<GetMyMoney_Model>.Ins.missionId = CGconfig_list[0].missionId;
            Debug.Log("IIIIIII"+ CGconfig_list.Count);
            //常规
            for (int i = 0; i < CGconfig_list.Count; i++)
            {
                GameObject go = Instantiate(Icon_CG, IconFath_CG, false);
                go.transform.Find("Moneys").GetComponent<Text>().text = CGconfig_list[i].reward + "元";
                //显示新人标志
                if (CGconfig_list[i].tips == "新人"&& CGconfig_list[i].btnFlag =="1")
                {
                    go.transform.Find("hand").gameObject.SetActive(true);
                }

                // Example: btnFlag values "0", "1", "1" preselect only index 1, because boo turns
                // false there. BtnOneShow(i) runs before this button is added to IconList_CG, so
                // its loop repaints only the earlier buttons; this button's sprite and colour are
                // therefore set here directly.
                if (CGconfig_list[i].btnFlag == "1"& boo)
                {
                    boo = false;
                    //选中
                    go.GetComponent<Image>().sprite = Imas;
                    go.transform.Find("Moneys").GetComponent<Text>().color = Color.white;
                    BtnOneShow(i);
                }
                IconList_CG.Add(go.GetComponent<Image>());
                //设置可交互
                if (CGconfig_list[i].btnFlag == "1")
                {
                    go.transform.GetComponent<Button>().interactable = true;
                }
                else
                {
                    go.transform.GetComponent<Button>().interactable = false;
                }
                //可用倒计时
                if (CGconfig_list[i].receiveFailureTime != null && CGconfig_list[i].receiveFailureTime != "")
                {
                    go.SetActive(true);
                    go.GetComponent<M_ZItem>().InitItem(CGconfig_list[i].receiveFailureTime);
                    Debug.Log("展示倒计时");
                }  
                //可用展示  或者提示投现满足规则
                else if(CGconfig_list[i].tips != null && CGconfig_list[i].tips != "")
                {                   
                     go.transform.Find("ZS/Text").GetComponent<Text>().text = CGconfig_list[i].tips;                                     
                }
                else
                {
                    
                    // With neither a failure time nor tips, the whole ZS area is hidden.
                    go.transform.Find("ZS").gameObject.SetActive(false);
                }

                // Copies i so that each listener keeps its own index instead of the loop
                // variable's final value.
                var index = i;
                go.GetComponent<Button>().onClick.AddListener(delegate ()
                {
                    BtnOneShow(index);                     
                });

                go.SetActive(true);
            }

        }
        else
        {
            Debug.Log("普通抽奖是空的");
        }




        //特殊
        if (LHQconfig_list != null && LHQconfig_list.Count != 0)
        {
            JXJTX.SetActive(true);

            for(int i = 0; i < LHQconfig_list.Count; i++)
            {
                GameObject go = Instantiate(Icon_LHQ, IconFath_LHQ, false);
                // Tracked before the text is set, so a button whose lookup throws is still
                // destroyed on the next Init.
                IconList_LHQ.Add(go.GetComponent<Image>());               

                // If Moneys or its Text is missing, the exception is caught and logged, with
                // separate messages for an empty reward and a present one, and the button is still
                // built.
                try
                {
                    go.transform.Find("Moneys").GetComponent<Text>().text = LHQconfig_list[i].reward +"元";
                }
                catch (Exception e)
                {
                    if (LHQconfig_list[i].reward == null || LHQconfig_list[i].reward == string.Empty)
                    {
                        Debug.Log("第" + i + "个出了问题");
                    }
                    else
                    {
                        Debug.Log("UIUIUIUIUIUI"+LHQconfig_list[i].reward);
                    }                    
                }
                
                //可用倒计时
                if (LHQconfig_list[i].receiveFailureTime != null && LHQconfig_list[i].receiveFailureTime != "")
                {
                   
                    // A special entry with a failure time only logs; no countdown starts and ZS
                    // stays as it is in the prefab.
                    Debug.Log("展示倒计时");
                }
                //可用展示  或者提示投现满足规则
                else if (LHQconfig_list[i].tips != null && LHQconfig_list[i].tips != "")
                {
                    
                    go.transform.Find("ZS/Text").GetComponent<Text>().text = LHQconfig_list[i].tips;                    
                }
                else
                {
                    
                    go.transform.Find("ZS").gameObject.SetActive(false);
                }

                var index = i;
                go.GetComponent<Button>().onClick.AddListener(delegate ()
                {
                    BtnTwoShow(index);                    
                });
                go.SetActive(true);               
                        
            }


        }
        else
        {
            Debug.Log("特殊的是空的");
        }
        // MyInterFace listens for this message with its layout-only Init, so the resized rows are
        // measured again.
        Singleton<MessageManager>.Ins.Sendmessage(Info_id.ShuaXinMyMain);

    }

    /// <summary>
    /// Copies entry i's missionId into the model, stores its recordId there or "-999" when the
    /// recordId is null or empty, then repaints every tracked button.
    /// </summary>
    private void BtnOneShow(int i)
    {
        Singleton<GetMyMoney_Model>.Ins.missionId = CGconfig_list[i].missionId;
        if (CGconfig_list[i].recordId != null && CGconfig_list[i].recordId != "")
        {
            Singleton<GetMyMoney_Model>.Ins.recordId = CGconfig_list[i].recordId;
        }else
        {
            Singleton<GetMyMoney_Model>.Ins.recordId = "-999";
        }

        //高亮 字反转
        for (int j = 0; j < IconList_CG.Count; j++)
        {
            if (j == i)
            {
                IconList_CG[j].sprite = Imas;
                IconList_CG[j].transform.Find("Moneys").GetComponent<Text>().color = Color.white;
            }
            else
            {
                IconList_CG[j].sprite = Imagerrs;
                IconList_CG[j].transform.Find("Moneys").GetComponent<Text>().color = Color.black;
            }
        }

        // For any reward other than "300", HideTxSm closes MyInterFace's tip panels; with "300",
        // any open tip stays.
        if (CGconfig_list[i].reward != "300")
        {
            Singleton<MessageManager>.Ins.Sendmessage(Info_id.HideTxSm);
            Singleton<MessageManager>.Ins.Sendmessage(Info_id.ShuaXinMyMain);
        }
    }

    /// <summary>
    /// The index is ignored: every special button shows the same message.
    /// </summary>
    private void BtnTwoShow(int i)
    {

        GTips._instance.ShowInfo("已提现成功，快去看视频继续领零花钱吧");      
      
    }

    // Start is called before the first frame update
    void Start()
    {
        // Until Start has run, only direct calls such as MyInterFace.OnEnable reach Init.
        Singleton<MessageManager>.Ins.EventListen(Info_id.GetMoney, Init);
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
