/*
 * Entry button for the scholarship window. Start builds the window hidden under the Canvas, and
 * each click asks the network manager for the scholarship model and shows the window. The label
 * shows the collectable amount from the shared model whenever a money message arrives.
 */
using UnityEngine;
using UnityEngine.UI;

public class H_OpenScholarship : MonoBehaviour
{
    public Button Open_Btn;

    public Text MoneyTxt;

    private Transform scholarshipFathTransfm;
    private GameObject scholashipObj;
    private H_UIScholarship Scr_Scholarship;
    private const string path = "H_UIPrefab/UI_Scholarship";
    private string money = string.Empty;

    private void Awake()
    {
        // Both messages share one handler, which reads the amount from the model and ignores the
        // message payload.
        Singleton<MessageManager>.Ins.EventListen(Info_id.Scholarship_Money, ShowTheMoney);
        Singleton<MessageManager>.Ins.EventListen(Info_id.Show_AllMoney   , ShowTheMoney);
    }

    private void Start() {
        scholarshipFathTransfm = GameObject.Find("Canvas").transform;
        scholashipObj = GameObject.Instantiate(Resources.Load<GameObject>(path), scholarshipFathTransfm, false);
        Scr_Scholarship = scholashipObj.GetComponent<H_UIScholarship>();
        scholashipObj.SetActive(false);

        Open_Btn.onClick.AddListener(() => {
            MNetManager.GetInstance().Scholarship_Model();
            // This branch runs only if the window was destroyed, because Start already created it.
            if (scholashipObj == null) {
                scholashipObj = GameObject.Instantiate(Resources.Load<GameObject>(path),scholarshipFathTransfm ,false);
                Scr_Scholarship = scholashipObj.GetComponent<H_UIScholarship>();
            } else {
                scholashipObj.SetActive(true);
            }
        });
    }

    private void Update() {

    }

    private void ShowTheMoney(object obj) {
        money = Singleton<Model_Singleton>.Ins.scholarShip;
        string str = "已可领" + money + "元";
        MoneyTxt.text = str;
    }
}
