/*
 * Reward popup that shows a claimed amount. Either of its buttons hides the popup, asks the
 * network manager for the scholarship model and shows again the scholarship window passed to Init.
 * Init must run before a click for that window to come back.
 */
using UnityEngine;
using UnityEngine.UI;

public class H_GetMoney : MonoBehaviour
{
    public Button GetMoneyBtn;
    public Button ClouseBth;

    public Text Money;

    public string _theMoney;
    public string missionId;

    private GameObject scholashipObj;
    private H_UIScholarship Scr_Scholarship;
    private const string path = "H_UIPrefab/UI_Scholarship";

    private void Start() {
        GetMoneyBtn.onClick.AddListener(() => {
            this.gameObject.SetActive(false);
            OpenMoneyWindos();
        });
        ClouseBth.onClick.AddListener(() => {
            this.gameObject.SetActive(false);
            OpenMoneyWindos();
        });
    }
    /// <summary>
    /// If Init was never called, the window reference stays null and only the network request runs.
    /// </summary>
    public void OpenMoneyWindos() {
        MNetManager.GetInstance().Scholarship_Model();
        if (scholashipObj!=null) {
            scholashipObj.SetActive(true);
        }
    }

    public void Init(string _mone,GameObject _scholashipObj) {
        scholashipObj = _scholashipObj;
        _theMoney = _mone;
        Money.text = "<size=50>" + _theMoney + "</size> 元";
    }

    private void Update() {

    }
}
