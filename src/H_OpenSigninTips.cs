/*
 * Button that opens the seven-day sign-in window and switches its own icon between a sign-in
 * sprite and a fee-reward sprite. The window is loaded under the Canvas on the first click and
 * reused after that. Init runs on every click so the window reflects the current model.
 */
using UnityEngine;
using UnityEngine.UI;

public class H_OpenSigninTips : MonoBehaviour
{
    public Button OpenBtn;

    private GameObject sign_inObj;
    private const string path = "H_UIPrefab/UI_SevenDay_SignIn";
    private Transform sign_inFathTransfm;
    private H_SigninTips Scr_SignIn;

    public Image SignOrMoney;
    public const string path_Sign = "H_Images/-e-Sign";
    public const string path_money = "H_Images/-e-Collect call fee";

    private void Awake() {
        Singleton<MessageManager>.Ins.EventListen(Info_id.Main_LaterData, Init);
    }

    private void Start() {
        OpenBtn.onClick.AddListener(() => {
            sign_inFathTransfm = GameObject.Find("Canvas").transform;
            if (sign_inObj == null) {
                sign_inObj = GameObject.Instantiate(Resources.Load<GameObject>(path),
                sign_inFathTransfm, false);
                Scr_SignIn = sign_inObj.GetComponent<H_SigninTips>();
                Scr_SignIn.Init();
            } else {
                sign_inObj.SetActive(true);
                Scr_SignIn.Init();
            }
        }) ;
    }

    public void Init(object obj) {
        // The payload must be an object array. A first item of "0" picks the sign-in icon, and
        // anything else, including a non-string item, picks the reward icon.
        if ((obj as object[])[0] as string == "0") {
            SignOrMoney.sprite = Resources.Load<Sprite>(path_Sign);
        } else {
            SignOrMoney.sprite = Resources.Load<Sprite>(path_money);
        }
        // Past day seven the reward icon is shown whatever the payload says.
        if (Singleton<Model_Singleton>.Ins.signDay > 7) {
            SignOrMoney.sprite = Resources.Load<Sprite>(path_money);
        }
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
