/*
 * Seven-day sign-in window. Init reads the sign flag, day and phone from the shared model and
 * marks the day cells, and Start wires the buttons for that day, so Init must run first, as
 * H_OpenSigninTips does right after instantiating. Past day seven the sign button is disabled and
 * the fee button opens a completion popup; otherwise the fee button shows how many days remain.
 * Signing in sends the request, ticks today's cell, opens a phone-entry or day-done popup and
 * clears the model's sign flag.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class H_SigninTips : MonoBehaviour
{
    public int TheDay;
    public bool isSignIn;
    public string phone;
    /// <summary>
    /// One cell per day, with index 0 for day one, and each cell needs a child named IsOk.
    /// </summary>
    public List<GameObject> listObj;

    public Button clouseBtn;
    public Button signBtn;
    public Button tPChrgeBtn;

    private Sprite TheDayRedImage;
    private Sprite TheDayBlackImage;

    public Text txtDay;

    private GameObject TelePhoneTipsObj;
    private Transform TelePhoneTipsFathTransfm;
    private const string path = "H_UIPrefab/UI_TelePhoneTips";

    private GameObject TheDaySignInOkObj;
    private Transform TheDaySignInOkFathTransfm;
    private const string path2 = "H_UIPrefab/UI_TheDaySignInOk";

    private const string path3 = "H_UIPrefab/UI_SignInOk";
    private H_SignInOk scp_singInOk;

    private void Awake() {
        TheDayRedImage = Resources.Load<Sprite>("H_Images/SignInIma/-e-calendar_5");
        TheDayBlackImage = Resources.Load<Sprite>("H_Images/SignInIma/-e-calendar_2");
    }

    private void Start() {
        clouseBtn.onClick.AddListener(()=> {
            this.gameObject.SetActive(false);
        });
        TelePhoneTipsFathTransfm = GameObject.Find("Canvas").transform;
        TheDaySignInOkFathTransfm = GameObject.Find("Canvas").transform;
        // Buttons are wired only once in Start, so a later Init with a new day does not change
        // which branch the fee button follows.
        if (TheDay>7) {

            signBtn.interactable = false;
            Sprite ss = Resources.Load<Sprite>("H_Images/Sign in");
            signBtn.gameObject.GetComponent<Image>().sprite = ss;
            tPChrgeBtn.onClick.AddListener(() => {
                GameObject signinokObj = GameObject.Instantiate(Resources.Load<GameObject>(path3),
                    TelePhoneTipsFathTransfm, false);
                scp_singInOk = signinokObj.GetComponent<H_SignInOk>();
                scp_singInOk.Init();
                this.gameObject.SetActive(false);
            });
            // Returning here leaves the sign button with no listener.
            return;
        } else {
            tPChrgeBtn.onClick.AddListener(()=> {
                GTips._instance.ShowInfo("距离获得话费奖励，您只差" + (7-TheDay+1) +"天签到，要加油哦！");
                this.gameObject.SetActive(false);
            });
        }
        signBtn.onClick.AddListener(() => {
            MNetManager.GetInstance().SignInSave_Get();
            // TheDay must be at least 1 or the index is out of range.
            listObj[TheDay - 1].transform.Find("IsOk").gameObject.SetActive(true);
            // Matching this value opens the phone-entry popup; any other phone goes straight to
            // the day-done popup.
            if (phone == "00000000000") {
                TelePhoneTipsObj = GameObject.Instantiate(Resources.Load<GameObject>(path),
                    TelePhoneTipsFathTransfm, false);
                this.gameObject.SetActive(false);
            } else {
                TheDaySignInOkObj = GameObject.Instantiate(Resources.Load<GameObject>(path2),
                    TheDaySignInOkFathTransfm, false);
                this.gameObject.SetActive(false);
            }
            Singleton<Model_Singleton>.Ins.sign = false;
        });
    }

    public void Init() {
        isSignIn = Singleton<Model_Singleton>.Ins.sign;
        TheDay   = Singleton<Model_Singleton>.Ins.signDay;
        phone    = Singleton<Model_Singleton>.Ins.phone;
        // isSignIn true (the sign button clears it) ticks the days before today and turns today's
        // cell red; false turns the cell before today dark. With TheDay 3, cells 0 and 1 are
        // ticked.
        if (isSignIn) {
            for (int i = 0; i < listObj.Count; i++) {
                if (i < TheDay -1) {
                    listObj[i].transform.Find("IsOk").gameObject.SetActive(true);
                } else {
                    listObj[i].transform.Find("IsOk").gameObject.SetActive(false);
                }
                if (i==TheDay - 1) {
                    listObj[i].GetComponent<Image>().sprite = TheDayRedImage;
                } 
            }
        } else {
            for (int i = 0; i < listObj.Count; i++) {
                if (i < TheDay - 1) {
                    listObj[i].transform.Find("IsOk").gameObject.SetActive(true);
                } else {
                    listObj[i].transform.Find("IsOk").gameObject.SetActive(false);
                }
                if (i == TheDay - 2) {
                    listObj[i].GetComponent<Image>().sprite = TheDayBlackImage;
                } 

            }
        }

        // With TheDay 5 the text says 3 days remain; from day 8 on the count is 0 or less and the
        // text is hidden.
        if (7-TheDay+1 <=0) {
            txtDay.gameObject.SetActive(false);
        } else {
            txtDay.text = "距离获得话费奖励，您只差<color=red>" + (7 - TheDay + 1) + "</color>天签到！";
        }
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
