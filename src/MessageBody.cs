/*
 * Renders one chat message: OnSetMessageBody copies a ListItem into public fields, starts an
 * avatar download coroutine, sets the name and picks which of three content parts to show from the
 * type string. Word messages size their bubble to the text width; tapping a red envelope opens a
 * receive popup and disables that part, and tapping a mission hides the full-screen view and
 * broadcasts the answer-view event.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class MessageBody : MonoBehaviour
{
    public GameObject headNode;
    public Text userNameText;
    public GameObject partWord;//文字部分
    public GameObject partRedEnvelope;//红包部分
    public GameObject partMissionCard;//问答部分




    #region 数据部分
    public string HeadUrl = "";//头像URL
    public string name = "";//姓名
    public string id = "";
    public string message = "";//消息内容
    public string missionId = "";//红包ID
    /// <summary>
    /// Compared with word, redEnvelope and mission in OnSetConnect and OnGoNext; any other value
    /// shows no content part.
    /// </summary>
    public string type = "";//消息类型

    #endregion



    private void Start()
    {


    }
    #region 刷新信息部分
    public void OnSetMessageBody(ListItem listItem)
    {
        HeadUrl = listItem.avatar;
        name = listItem.name;
        id = listItem.id;
        message = listItem.message;
        missionId = listItem.missionId;
        type = listItem.type;

        // The coroutine yields on the download, so the avatar appears later while the name and
        // content part are set at once.
        StartCoroutine(DownloadImageForNetWork(headNode, HeadUrl));
        userNameText.text = name;
        OnSetConnect(type);

    }
    private void OnSettypeActive(bool isAct)
    {
        partWord.SetActive(isAct);
        partRedEnvelope.SetActive(!isAct);
        partMissionCard.SetActive(!isAct);
    }

    /// <summary>
    /// 计算文字宽度（ 计算Text组件的文字宽度，包括文字换行时的情况）
    /// </summary>
    float CalcTextWidth(Text text)
    {
        // Preferred width from the layout generator divided by pixelsPerUnit gives the width in
        // layout units.
        TextGenerator textGen = text.cachedTextGeneratorForLayout;
        TextGenerationSettings generationSettings = text.GetGenerationSettings(Vector2.up);

        return textGen.GetPreferredWidth(text.text, generationSettings) / text.pixelsPerUnit;
    }

    /// <summary>
    /// 修改聊天框的类型和大小
    /// </summary>
    /// <param name="te"></param>
    private void OnSetConnect(string te)
    {

        if (te == "word")
        {
            partWord.SetActive(true);
            partRedEnvelope.SetActive(false);
            partMissionCard.SetActive(false);
            partWord.GetComponentInChildren<Text>().text = message;
            float ff = CalcTextWidth(partWord.GetComponentInChildren<Text>());
            // Width is capped at 440 and 60 is added, so a 500 wide text gives 500 and a 100 wide
            // text gives 160; height stays 86.6.
            if (ff > 440)
            {
                ff = 440;
            }
            partWord.GetComponent<RectTransform>().sizeDelta = new Vector2(ff + 60, 86.6f);
        }
        else if (te == "redEnvelope")
        {
            partWord.SetActive(false);
            partRedEnvelope.SetActive(true);
            partMissionCard.SetActive(false);
            partRedEnvelope.GetComponentInChildren<Text>().text = message;
        }
        else if (te == "mission")
        {
            partWord.SetActive(false);
            partRedEnvelope.SetActive(false);
            partMissionCard.SetActive(true);
        }
        else
        {
            // Unknown types hide all three parts.
            partWord.SetActive(false);
            partRedEnvelope.SetActive(false);
            partMissionCard.SetActive(false);
        }


    }



    #endregion



    #region 跳转问答界面
    /// <summary>
    /// 跳转界面
    /// </summary>
    public void OnGoNext()
    {
        // Word messages do nothing when tapped.
        if (type == "word")
        {

        }
        else if (type == "redEnvelope")
        {

            // missionId fills both of the first two arguments; afterwards the envelope button is
            // made non-interactable and its text and child eText (1) are hidden, so this message
            // cannot open it again.
            MUIViewManager.GetInstance().Show_UIView(UIViewName.ToReceiveRedPacket_LiaoTian, UI_Enum.POP, UI_Effect_Enum.NORMAL).GetComponent<PopAnswerRightRedPacket>().OnSetRedPacketView(missionId, missionId, "", "", "", ReadPacketType.ChatT);
            partRedEnvelope.GetComponent<Button>().interactable = false;
            partRedEnvelope.GetComponentInChildren<Text>().text = "";
            partRedEnvelope.transform.Find("eText (1)").gameObject.SetActive(false);
        }
        else if (type == "mission")
        {
            //问答
            MUIViewManager.GetInstance().Hide_UIView(UIViewName.RedPacketFullView, UI_Enum.FULLSCREEN, UI_Effect_Enum.NORMAL);
            MEventControl.MShowAnswerView.BroadCastEvent(0);
        }

    }
    #endregion





    /// <summary>
    /// 获取网络头像
    /// </summary>
    private IEnumerator DownloadImageForNetWork(GameObject headObject, string url)
    {
        WWW www = new WWW(url);
        yield return www;
        // On error the head keeps its current sprite; the request is disposed either way.
        if (www.error == null)
        {
            print("---load Succeed---");
            Texture2D texture = www.texture;
            // The sprite covers the whole texture with a centered pivot and goes to the
            // CircleImage on the head node.
            Sprite tSprite = Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0.5f, 0.5f));
            headObject.GetComponent<CircleImage>().sprite = tSprite;//传进来方式很重要，最开始用url是错的，必须在外面自己获取图片
        }
        www.Dispose();
    }
}
