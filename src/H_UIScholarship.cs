/*
 * Scholarship mission list. Each Scholarship_List message makes Init rebuild one row per mission
 * from the shared model, cloning a template row and styling its button by the mission's status. A
 * row click hides the list and opens the claim popup with that mission's reward, the running total
 * and this window, which the reward popup later shows again. The withdraw button opens the
 * progress popup only when the model's frame flag is set.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class H_UIScholarship : MonoBehaviour
{
    public Button closebtn;
    public GameObject icon;
    public Button GoToMoney;
    public Transform iconFathTransfm;
    private List<ScholarShipDataDtoList> dataList;

    /// <summary>
    /// Rows built by the last Init, destroyed at the start of the next.
    /// </summary>
    List<GameObject> list = new List<GameObject>();

    public Text _money;

    private GameObject Tips;

    private Sprite New_Get;
    private Sprite Can_Get;
    private Sprite Cannet_Get;
    private Sprite already_Get;

    private bool frame;
    private string rate;

    private string AllMoney;

    private GameObject gameObj;
    private Transform fath;

    private H_LookAdv spr_lookAdv;
    private GameObject currentObj;

    private void Start() {
        fath = GameObject.Find("Canvas").transform;
        gameObj = Resources.Load<GameObject>("H_UIPrefab/UI_SchMoney");

        Singleton<MessageManager>.Ins.EventListen(Info_id.Scholarship_List , Init);
        closebtn.onClick.AddListener(()=> {
            this.gameObject.SetActive(false);
        });

        GoToMoney.onClick.AddListener(()=> {
            // frame and rate are read from the model in Init, and rate goes to the progress popup
            // as text.
            if (frame) {
                // Closing only hides the window, so it is built once and shown again after.
                if (currentObj == null) {
                    currentObj = GameObject.Instantiate(gameObj,fath,false);
                } else {
                    currentObj.SetActive(true);
                }
                H_ScMoney ss = currentObj.GetComponent<H_ScMoney>();
                ss.Init(rate);
            } else {
                GTips._instance.ShowInfo("满300就能提现了，加油哦");
            }
        });
    }

    public void Init(object obj)
    {
        // The sprites load on the first Init and are kept after that.
        if (New_Get ==null|| Can_Get ==null|| Cannet_Get==null || already_Get ==null) {
            New_Get     = Resources.Load<Sprite>("H_Images/SchShipBtnImg/Watch videos_3@2x");
            Can_Get     = Resources.Load<Sprite>("H_Images/SchShipBtnImg/Watch videos");
            Cannet_Get  = Resources.Load<Sprite>("H_Images/SchShipBtnImg/Not up to standard@2x");
            already_Get = Resources.Load<Sprite>("H_Images/SchShipBtnImg/-e-receive");
        }
        // Old rows are destroyed before the rebuild so a repeated message does not duplicate them.
        for (int i = 0; i < list.Count; i++) {
            GameObject.Destroy(list[i]);
        }
        list.Clear();
        if (dataList!=null) {
            dataList.Clear();
        }
        dataList = new List<ScholarShipDataDtoList>();

        dataList = Singleton<Model_Singleton>.Ins.dataList;
        frame    = Singleton<Model_Singleton>.Ins.frame;
        rate     = Singleton<Model_Singleton>.Ins.rate;
        int cont = 0;
        // A null list means no data arrived, so the window hides, shows a network tip and builds
        // no rows.
        if (dataList!=null) {
            cont = dataList.Count;
        } else {
            cont = 0;
            this.gameObject.SetActive(false);
            GTips._instance.ShowInfo("当前网络有波动，稍后再来吧~");
        }
        AllMoney = Singleton<Model_Singleton>.Ins.scholarShip;
        // The total is parsed as a float and truncated, so "125.8" shows 125.
        int Money = (int)System.Convert.ToSingle(AllMoney);
        _money.text = Money + "元";
        // The template is switched on only while cloning so the clones start active, then it is
        // hidden again.
        icon.SetActive(true);
        for (int i = 0; i < cont; i++) {
            GameObject currentIcon = GameObject.Instantiate(icon, iconFathTransfm, false);
            currentIcon.name = i.ToString();
            IconShow(currentIcon, dataList[i]);
            list.Add(currentIcon);
        }
        icon.SetActive(false);
    }

    private void IconShow(GameObject icon ,ScholarShipDataDtoList data) {
        icon.transform.Find("Hint").GetComponent<Text>().text = data.desc;
        icon.transform.Find("Money").GetComponent<Text>().text = data.reward + "元";

        Button _LookAdvBtn = icon.transform.Find("LookAdvBtn").GetComponent<Button>();
        Image _LookAdvBtnImg = icon.transform.Find("LookAdvBtn").GetComponent<Image>();
        // Statuses "1" and "2" allow a click with different sprites, while "0", "3" and any other
        // value disable the button.
        switch (data.buttonStatus) {
            case "0":
                _LookAdvBtnImg.sprite = Cannet_Get;
                _LookAdvBtn.interactable = false;
                break;
            case "1":
                _LookAdvBtnImg.sprite = New_Get;
                _LookAdvBtn.interactable = true;
                break;
            case "2":
                _LookAdvBtnImg.sprite = Can_Get;
                _LookAdvBtn.interactable = true;
                break;
            case "3":
                _LookAdvBtnImg.sprite = already_Get;
                _LookAdvBtn.interactable = false;
                break;
            default:
                _LookAdvBtnImg.sprite = already_Get;
                _LookAdvBtn.interactable = false;
                break;
        }

        // Each built row gets its own listener, and rows are destroyed on rebuild, so listeners do
        // not pile up on one button.
        _LookAdvBtn.onClick.AddListener(() =>
        {
            // missionId is passed twice, as the mission id and as the id given to the popup's
            // Init.
            LookAdvBtnClick(data.buttonStatus,data.missionId,data.reward,data.missionId);
            this.gameObject.SetActive(false);
        });

        Slider slider = icon.transform.Find("Slider").GetComponent<Slider>();
        Text txt = slider.transform.Find("Count").GetComponent<Text>();
        // With showRate the rate is a percent string, so "40" gives 0.4. Otherwise the slider
        // shows current/max, so 3 of 5 gives 0.6. A max of 0 makes the float division give
        // infinity or NaN.
        if (data.showRate) {
            txt.text = data.rate + "%";
            float count = System.Convert.ToSingle(data.rate);
            slider.value = count / 100;
        } else {
            float count_1 = data.current * 1f;
            float count_2 = data.max * 1f;
            slider.value = count_1 / count_2;
            txt.text = data.current + " / " + data.max;
        }

        
    }
    private void LookAdvBtnClick(string buttonStatus, string missionId, string reward, string id) {
        // The claim popup is built once and reused, and each click re-inits it with the clicked
        // mission.
        if (Tips == null) {
            Tips = GameObject.Instantiate(Resources.Load<GameObject>("H_UIPrefab/UI_LookAdv"),
        GameObject.Find("Canvas").transform, false);
            spr_lookAdv = Tips.GetComponent<H_LookAdv>();
            spr_lookAdv.Init(reward,AllMoney, id, this.gameObject);
        } else {
            Tips.SetActive(true);
            spr_lookAdv.Init(reward, AllMoney, id, this.gameObject);
        }
        H_LookAdv lookAdv = Tips.GetComponent<H_LookAdv>();
        lookAdv.missionId = missionId;
        Image GetMoneyImage = Tips.transform.Find("Image/GetMoneyBtn").GetComponent<Image>();
        // Status "1" lets the claim skip the ad. Any other clickable status, which is "2",
        // requires watching it.
        if (buttonStatus == "1") {
            GetMoneyImage.sprite = Resources.Load<Sprite>("H_Images/SchShipBtnImg/Watch videos_2");
            lookAdv.IsLookAdv = false;
        } else {
            GetMoneyImage.sprite = Resources.Load<Sprite>("H_Images/SchShipBtnImg/Watch videos_1");
            lookAdv.IsLookAdv = true;
        }
    }
}
