/*
 * Popup that shows one value as text and on a slider; both buttons only hide it.
 */
using UnityEngine;
using UnityEngine.UI;

public class H_ScMoney : MonoBehaviour
{
    public Button ClouseBtn;
    public Button OkBtn;
    public Slider slider;
    public Text txt;

    private void Start() {
        ClouseBtn.onClick.AddListener(() => {
            this.gameObject.SetActive(false);
        });
        OkBtn.onClick.AddListener(() => {
            this.gameObject.SetActive(false);
        });
    }

    private void Update() {

    }

    public void Init(string str) {
        txt.text = str;
        // str must parse as a number or Convert.ToSingle throws.
        slider.value = System.Convert.ToSingle(str);
    }
}
