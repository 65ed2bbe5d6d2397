/*
 * Phone-number entry popup shown after signing in. Closing or declining opens the day-done popup.
 * Confirming an entry of exactly eleven characters stores it in the model, sends it with the
 * network request and opens the same popup, while any other length shows an error tip.
 */
using UnityEngine;
using UnityEngine.UI;

public class H_TelePhoneTips : MonoBehaviour
{
    public InputField TelePhoneNum;
    public Button ClouseBtn;
    public Button IsOk;
    public Button DoentOk;

    private void Start() {
        ClouseBtn.onClick.AddListener(()=> {
            // Each button builds a new day-done popup, and nothing here keeps or reuses it.
            GameObject.Instantiate(Resources.Load<GameObject>(path:"H_UIPrefab/UI_TheDaySignInOk"),
            GameObject.Find(name: "Canvas").transform, false);
            this.gameObject.SetActive(false);
        });


        DoentOk.onClick.AddListener(()=> {
            GameObject.Instantiate(Resources.Load<GameObject>(path: "H_UIPrefab/UI_TheDaySignInOk"),
            GameObject.Find(name:"Canvas").transform,false);
            this.gameObject.SetActive(false);
        });

        IsOk.onClick.AddListener(()=> {
            string phon = TelePhoneNum.text;
            // Only the length is checked, so a 10- or 12-character entry keeps this popup open
            // with a tip.
            if (phon.Length == 11) {
                Singleton<Model_Singleton>.Ins.TelePhoen_Get(phon);
                MNetManager.GetInstance().SignInPhone_Get(phon, "移动");
                GameObject.Instantiate(Resources.Load<GameObject>(path: "H_UIPrefab/UI_TheDaySignInOk"),
                    GameObject.Find(name: "Canvas").transform, false);
                this.gameObject.SetActive(false);
            } else {
                GTips._instance.ShowInfo("输入的手机号有误");
            }
        });
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public string[] phoneStrs = new string[] { "133", "153", "180", "189", "173", "177", "130", "131", "132", "155", "156", "185", "186", "145", "176", "185", "134", "135", "136", "137", "138", "139", "150", "151", "152", "158", "159", "182", "183", "184", "147", "178", "184" };
}
