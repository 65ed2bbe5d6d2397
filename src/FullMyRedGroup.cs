/*
 * Drives a group chat screen: it polls the network manager for chat messages, parses each JSON
 * reply into RootObject, updates the group name, chat permission and last id, and instantiates one
 * message prefab per returned item under the scroll content. Polling starts in Start with an empty
 * id, then repeats every DeletYTime seconds from Update and on each OnEnable using lastId from the
 * previous reply. Sending goes through OnBtnSendMessageForRedGroup, which enforces a 30 second
 * cooldown that Update counts down once the first message has been sent.
 */
using System.Collections.Generic;
using DG.Tweening;
using LitJson;
using TaurusXAdSdk.Api;
using UnityEngine;
using UnityEngine.UI;

public class FullMyRedGroup : MonoBehaviour
{

    #region UI声明
    public Text moneyT;
    public Text TopNameT;
    public GameObject messagePerfab;
    public GameObject messagePerfabFather;
    public ScrollRect messageScRect;
    public InputField inputF;

    #endregion

    #region 网络信息声明
    /// <summary>
    /// Stays true until the first send; while true the Update countdown does not tick and the send
    /// button skips the cooldown check.
    /// </summary>
    private bool FristChat = true;//网络部分回复现在还不能直接发送聊天

    /// <summary>
    /// Seconds between polls; time accumulates delta time and resets to zero each time it passes
    /// this value.
    /// </summary>
    private int DeletYTime = 20;//更新聊天记录时间

    /// <summary>
    /// Taken from data.chat in each successful reply; when false the send button shows a tip
    /// instead of sending.
    /// </summary>
    private bool CanChat = true;

    private string groupId = "";

    private string groupName = "";

    /// <summary>
    /// Set from each successful reply and passed to the next Chat_News request; empty until the
    /// first reply arrives.
    /// </summary>
    private string lastId = "";

    private List<ListItem> messageList = new List<ListItem>();
    /// <summary>
    /// Every instantiated MessageBody, appended in arrival order and never removed here.
    /// </summary>
    private List<MessageBody> messageBodyList = new List<MessageBody>();
    #endregion

    private float time;

    private void OnEnable()
    {
        // Gold number scaled by 0.0001 with two decimals, e.g. 12345 gives 1.23.
        moneyT.text =
            (MPlayerDataManager.GetInstance().UserGoldNumber * 0.0001f).ToString("f2") + "元";
        // OnEnable runs before Start on first activation, when lastId is still empty; Start then
        // sends the first request.
        if (lastId != string.Empty)
        {
            MNetManager.GetInstance().Chat_News(lastId);
        }
    }

    private void Start()
    {

        MNetManager.GetInstance().Chat_News("");

        // Replies arrive as JSON strings through these events; OnDestroy removes the same three
        // handlers.
        MEventControl.MChatNews.Subscribe(Chat_NewsCallBack);
        MEventControl.MChatChat.Subscribe(ChatSendMessage_CallBack);
        MEventControl.MUpdateMoney.AddEventHandler(UpdateMoney);
    }

    private void OnDestroy()
    {
        MEventControl.MChatNews.RemoveEventHandler(Chat_NewsCallBack);
        MEventControl.MChatChat.RemoveEventHandler(ChatSendMessage_CallBack);
        MEventControl.MUpdateMoney.RemoveEventHandler(UpdateMoney);
    }



    void Update()
    {
        time += Time.deltaTime;
        if (time > DeletYTime)
        {
            time = 0;
            MNetManager.GetInstance().Chat_News(lastId);
        }
        // Counts down in whole seconds: InputTime gathers delta time and each time it passes one
        // second inputFinterval drops by one, so 30 lasts about 30 seconds.
        if (inputFinterval > 0 && !FristChat)
        {
            InputTime += Time.deltaTime;
            if (InputTime > 1)
            {
                InputTime = 0;
                inputFinterval--;
            }
        }
    }




    #region 金额显示

    private void UpdateMoney(string obj)
    {
        moneyT.text = obj;
    }
    #endregion

    #region  聊天信息回调

    private void Chat_NewsCallBack(string obj)
    {
        // Null or empty replies are ignored without a tip.
        if (obj != null && obj != string.Empty)
        {
            RootObject rootObject = JsonMapper.ToObject<RootObject>(obj);
            if (rootObject.code == 0)
            {
                // A reply with code 0 replaces the permission, group id, name and last id; the
                // group id is also stored on the player data manager.
                CanChat = rootObject.data.chat;
                groupId = rootObject.data.groupId;
                MPlayerDataManager.GetInstance().CurrentGroupId = groupId;
                groupName = rootObject.data.groupName;
                lastId = rootObject.data.lastId;
                messageList = rootObject.data.list;
                // A null or empty group name falls back to a fixed default title.
                if (groupName == null || groupName == "")
                {
                    TopNameT.text = "本地同城群";
                }
                else
                {
                    TopNameT.text = groupName;
                }

                // A reply without items leaves shown messages untouched and does not set
                // isFirstGetMessageIsOK.
                if (messageList == null || messageList.Count <= 0)
                {
                    return;
                }
                FirstInstantiateChatBody(messageList);
                // Only on the first reply with items the scroll is forced to the bottom again,
                // with canvas updates around it so layout sizes are current.
                if (!isFirstGetMessageIsOK)
                {
                    Canvas.ForceUpdateCanvases();
                    messageScRect.verticalNormalizedPosition = 0;
                    Canvas.ForceUpdateCanvases();
                }
                isFirstGetMessageIsOK = true;
            }
            else
            {
                // Until a reply with items has been shown, a failed reply triggers another request
                // with an empty id before the server message is shown.
                if (!isFirstGetMessageIsOK)
                {
                    MNetManager.GetInstance().Chat_News("");
                }
                GTips._instance.ShowInfo(rootObject.msg);
            }
        }
    }

    /// <summary>
    /// Set after the first reply that produced messages; gates the retry and extra scroll in
    /// Chat_NewsCallBack.
    /// </summary>
    private bool isFirstGetMessageIsOK;

    //聊天接口回调
    private void ChatSendMessage_CallBack(string obj)
    {
        // Handles the reply to a sent message like Chat_NewsCallBack, but a failure only shows the
        // tip and there is no first-load handling.
        if (obj != null && obj != string.Empty)
        {
            RootObject rootObject = JsonMapper.ToObject<RootObject>(obj);
            if (rootObject.code == 0)
            {
                CanChat = rootObject.data.chat;
                groupId = rootObject.data.groupId;
                MPlayerDataManager.GetInstance().CurrentGroupId = groupId;
                groupName = rootObject.data.groupName;
                lastId = rootObject.data.lastId;
                messageList = rootObject.data.list;
                if (groupName == null || groupName == "")
                {
                    TopNameT.text = "本地同城群";
                }
                else
                {
                    TopNameT.text = groupName;
                }

                if (messageList == null || messageList.Count <= 0)
                {
                    return;
                }
                FirstInstantiateChatBody(messageList, true);
            }
            else
            {
                GTips._instance.ShowInfo(rootObject.msg);
            }
        }
    }
    #endregion


    //第一次调用实例化聊天部件
    private void FirstInstantiateChatBody(List<ListItem> tList, bool isMySend = false)
    {
        // New objects are appended in list order; nothing already shown is removed or updated.
        for (int i = 0; i < tList.Count; i++)
        {
            GameObject mPerfabGG = Instantiate(messagePerfab, messagePerfabFather.transform);
            mPerfabGG.GetComponent<MessageBody>().OnSetMessageBody(tList[i]);
            messageBodyList.Add(mPerfabGG.GetComponent<MessageBody>());
        }
        // Layout is rebuilt before setting the position so the new content height is known; 0 is
        // the bottom, where the newest message is.
        Canvas.ForceUpdateCanvases();
        messageScRect.verticalNormalizedPosition = 0;
        Canvas.ForceUpdateCanvases();
        messageList = null;
    }


    #region 按钮区
    /// <summary>
    /// 关闭当前红包界面
    /// </summary>
    public void OnBtnHideViewAndBack()
    {
        // Broadcasts 0 on the answer-view event, then hides this full-screen view.
        MEventControl.MShowAnswerView.BroadCastEvent(0);
        MUIViewManager.GetInstance().Hide_UIView(UIViewName.RedPacketFullView, UI_Enum.FULLSCREEN, UI_Effect_Enum.NORMAL);
    }
    public void OnBtnShowTxView()
    {
        MUIViewManager.GetInstance().Show_UIView(UIViewName.WithDraw, UI_Enum.POP, UI_Effect_Enum.NORMAL);
    }
    /// <summary>
    /// InputTime gathers seconds toward the next tick; inputFinterval is the remaining cooldown, 0
    /// meaning sending is allowed.
    /// </summary>
    float InputTime;
    float inputFinterval = 0;
    /// <summary>
    /// 发送消息
    /// </summary>
    public void OnBtnSendMessageForRedGroup()
    {
        // Checked in order: first send skips the cooldown, later sends need it at zero, a user
        // without permission gets the permission tip, otherwise the remaining seconds are shown,
        // e.g. 12.
        if (inputF.text != null && inputF.text != string.Empty)
        {
            if (CanChat && FristChat)
            {
                FristChat = false;
                inputFinterval = 30f;
                MNetManager.GetInstance().Chat_Chat(groupId, inputF.text);
            }
            else if (CanChat && !FristChat && inputFinterval <= 0)
            {
                MNetManager.GetInstance().Chat_Chat(groupId, inputF.text);
                inputFinterval = 30f;
            }
            else if (!CanChat)
            {
                GTips._instance.ShowInfo("累计成功领取7个红包即可发言哦");
            }
            else if (inputFinterval > 0)
            {
                GTips._instance.ShowInfo("再等待" + inputFinterval + "秒就可以发言了");
            }
        }
        // Input is cleared in every case, including rejected sends.
        inputF.text = "";
    }
    #endregion


}
