/*
 * Reward result popup: OnSetUserRewardPage copies the coin balance and texts from a Data object
 * and picks a tips panel from its withdraw flag. It also clones one avatar icon per URL, each
 * loaded by its own coroutine. Each enable clears the previous icons and requests an interstitial
 * one second later. Both buttons hide the popup and pick the effect event from
 * WhoSendRequestToGetReward. Unless TishiOrFuHuoTouch is set, they also refresh the answer view
 * and request the next question.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
//新手的埋点（返回领取成功的弹窗）
public class PopUserReward : MonoBehaviour
{
    public Text OneText;
    public Text TwoText;
    public GameObject Tips;//可立即提现
    public GameObject TipsAndBtn;//看更多视频状态
    public GameObject PreFather;
    public GameObject HeadIcon;
    void Start ()
    {
        
	}
    List<string> avatarList = new List<string>();
    string beyond = "";
    bool withDr = false;
    public void OnBtnClose()
    {
        MUIViewManager.GetInstance().Hide_Current_UIView(UI_Enum.POP, UI_Effect_Enum.NORMAL);
         // OnBtnGoTx repeats this sequence after opening the withdraw view.
         if (MPlayerDataManager.GetInstance().WhoSendRequestToGetReward == SendAdName.XuanFuHongBao)
        {
            MEventControl.MSuspendEffet.BroadCastEvent();
        }
        else
        {
            MEventControl.MShowAnswerRightEffet.BroadCastEvent();
        }
        if (!MPlayerDataManager.GetInstance().TishiOrFuHuoTouch)
        {
            MEventControl.MRequestAnswerViewInfo.BroadCastEvent();
            MEventControl.MRequestNextQuestion.BroadCastEvent();
        }
        this.gameObject.SetActive(false);
    }
    public void OnBtnGoTx()
    {
        MUIViewManager.GetInstance().Hide_Current_UIView(UI_Enum.POP, UI_Effect_Enum.NORMAL); // 从屏幕的哪个位置弹窗，那么就从哪个位置隐藏。
        MUIViewManager.GetInstance().Show_UIView(UIViewName.WithDraw, UI_Enum.POP, UI_Effect_Enum.NORMAL);
        if (MPlayerDataManager.GetInstance().WhoSendRequestToGetReward == SendAdName.XuanFuHongBao)
        {
            MEventControl.MSuspendEffet.BroadCastEvent();
        }
        else
        {
            MEventControl.MShowAnswerRightEffet.BroadCastEvent();
        }
        if (!MPlayerDataManager.GetInstance().TishiOrFuHuoTouch)
        {
            MEventControl.MRequestAnswerViewInfo.BroadCastEvent();
            MEventControl.MRequestNextQuestion.BroadCastEvent();
        }
        this.gameObject.SetActive(false);
    }
    public void OnSetUserRewardPage(Data data)
    {
        avatarList = data.avatarList;
        beyond = data.beyond;
        withDr = data.withdraw;
        
        // The balance is replaced by the server's current_coin, not added to.
        MPlayerDataManager.GetInstance().UserGoldNumber = data.current_coin;
        OneText.text = string.Format("<size=65>+{0}</size> 红包券",data.coin_delta);
        TwoText.text = string.Format("本次红包券奖励低于{0}的用户",beyond);
        if (withDr)
        {
            TipsAndBtn.SetActive(true);
            Tips.SetActive(false);
        }
        else
        {
            Tips.SetActive(true);
            TipsAndBtn.SetActive(false);
        }
        
        onSetIcon();
    }

    private void onSetIcon()
    {
        for (int i = 0; i < avatarList.Count; i++)
        {
            // Each HeadIcon clone's first child must carry a CircleImage, because the loaded
            // sprite is assigned there.
            GameObject clone = Instantiate(HeadIcon, PreFather.transform);
            StartCoroutine(LOadIcon(clone.transform.GetChild(0).gameObject,avatarList[i]));
        }
    }
    private IEnumerator LOadIcon(GameObject headObject,string url)
        {
            var www = new WWW(url);
            yield return www;
            // On a download error the icon keeps its prefab image; the request is disposed either
            // way, and a sprite covers the full texture with a centred pivot.
            if (www.error == null)
            {
                print("---load Succeed---");
                Texture2D texture = www.texture;
                //  图片转精灵
                Sprite sprite = Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0.5f, 0.5f));
                headObject.GetComponent<CircleImage>().sprite = sprite;
            }
            www.Dispose();
        }
    private void OnEnable() {
        // Destroy takes effect at the end of the frame, so childCount stays fixed and the index
        // loop reaches every old icon.
        for (int i = 0; i < PreFather.transform.childCount; i++)
        {
            Destroy(PreFather.transform.GetChild(i).gameObject);
        }
        StartCoroutine(showCHaPin());
    }
    IEnumerator showCHaPin(){
        yield return new WaitForSeconds(1f);
        MADManager._instance.OnShowChaPin();
    }
}
