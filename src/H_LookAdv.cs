/*
 * Confirmation popup for one scholarship mission. Init stores the mission id, this mission's
 * reward and the running total, and the hint shows the gap between the total and 300. The claim
 * button either starts a rewarded ad, whose finished event returns through LookAdv, or claims at
 * once when IsLookAdv is false. Both paths end in Show_GetMoney, which sends the claim request and
 * shows the reward popup.
 */
using EmbedSdk.Api;
using UnityEngine;
using UnityEngine.UI;

public class H_LookAdv : MonoBehaviour
{
    public Button ClouseBtn;
    public Button GetMoneyBtn;

    public Text Hint;

    public string missionId;
    public string MonetOfThis;
    public string AllMoney;

    public bool IsLookAdv = true;

    /// <summary>
    /// The same ad scene id goes to the scene-show report in Init and to the reward-click report.
    /// </summary>
    public string webEyePoit = "YOUR_AD_SCENE_ID";

    private GameObject gameObj;
    private Transform fath;
    private GameObject Objs;

    private GameObject Tips;
    private H_GetMoney Script_GetMoney;
    private void Awake()
    {
        // The ad-finished event runs LookAdv, which claims the reward, until this popup is gone.
        MEventControl.H_JiangXueJin.Subscribe(LookAdv);
    }

    private void OnDestroy()
    {
        MEventControl.H_JiangXueJin.RemoveEventHandler(LookAdv);
    }


    private void Start() {
        gameObj = Resources.Load<GameObject>("H_UIPrefab/H_GetMoney");
        fath = GameObject.Find("Canvas").transform;

        ClouseBtn.onClick.AddListener(() => {
            this.gameObject.SetActive(false);
        });

        GetMoneyBtn.onClick.AddListener(() => {
            this.gameObject.SetActive(false);
            // H_UIScholarship sets IsLookAdv for each mission before showing this popup, and true
            // means the reward waits for the ad.
            if (IsLookAdv) {
                Embed.Instance.ReportAdRewardClick(webEyePoit);
                MADManager._instance.OnShowJiAD(SendAdName.JiangXUeJin);
            } else {
                Show_GetMoney();
            }
            this.gameObject.SetActive(false);
        });
    }
    public void LookAdv() {
        Show_GetMoney();
    }
    public void Init(string mone,string _allMoney,string _id,GameObject _obj) {
        Embed.Instance.ReportAdSceneShow(webEyePoit);
        missionId = _id;
        MonetOfThis = mone;
        AllMoney = _allMoney;
        // Convert.ToSingle throws unless _allMoney is numeric. With "120" the hint shows 180.
        float Money = System.Convert.ToSingle(_allMoney);
        Objs = _obj;
        Hint.text = "当前奖学金还差<color=yellow>" + (300-Money) + "元</color>即可提现" + "<color=yellow>300元</color>" ; 
    }
    private void Show_GetMoney() {
        MNetManager.GetInstance().Scholarship_Get(missionId);
        // The reward popup is built once and reused, and each later claim re-inits it with the
        // current mission's values.
        if (Tips == null) {
            Tips = GameObject.Instantiate(gameObj,fath,false);
             Script_GetMoney = Tips.GetComponent<H_GetMoney>();
            Script_GetMoney.Init(MonetOfThis,Objs);
            Script_GetMoney.missionId = missionId;

        } else{
            Tips.SetActive(true);
            Script_GetMoney.Init(MonetOfThis, Objs);
            Script_GetMoney.missionId = missionId;
        }
    }

    private void Update() {

    }
}
