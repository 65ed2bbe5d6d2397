/*
 * One selectable withdrawal amount button: SetBtn fills it from a DataListItem, and a tap
 * broadcasts its index on MEventControl.MWithDrawMoneyBtnTouch so listeners can tell which button
 * was pressed.
 */
using UnityEngine;
using UnityEngine.UI;

public class WithDrawAmountOfChoose : MonoBehaviour
{
    public Text OneText;
    public Text TwoText;
    private int id;
    private string Mid;
    public GameObject my;
    public Sprite NormalSprite;
    public Sprite ChooseSprite;
    public bool canChoose = false;
    string reward;

    public string ReturReward() {
        return reward;
    }
    public string ReturMid()
    {
        return Mid;
    }
    /// <summary>
    /// Only n == 1 shows NormalSprite; any other value, such as 0 or 2, shows ChooseSprite.
    /// </summary>
    public void SetSprite(int n)
    {
        if (n == 1)
        {
            my.GetComponent<Image>().sprite = NormalSprite;
        }
        else
        {
            my.GetComponent<Image>().sprite = ChooseSprite;
        }
    }
    public int NeedCurrency = -1;
    public int restCount = -1;
    public void OnBtnCLick()
    {


        MEventControl.MWithDrawMoneyBtnTouch.BroadCastEvent(id);

    }

    public void SetBtn(int Aid, DataListItem datas)
    {
        id = Aid;
        Mid = datas.missionId;
        reward = datas.reward;
        OneText.text = string.Format("{0}元", datas.reward);
        TwoText.text = datas.tips;

        restCount = datas.restCount;
        NeedCurrency = datas.needCurrency;
        // canChoose is true only while restCount is positive: 3 gives true, 0 or -1 gives false.
        // NeedCurrency and restCount stay -1 until SetBtn runs.
        if (restCount > 0) { canChoose = true; } else
        {
            canChoose = false;

        }
    } 

}
