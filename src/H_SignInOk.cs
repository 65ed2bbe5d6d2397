/*
 * Sign-in completion popup that shows the sign-in rate from the shared model; both buttons only
 * hide it.
 */
using UnityEngine;
using UnityEngine.UI;

public class H_SignInOk : MonoBehaviour
{
    public Button Clouse;
    public Button Cheer;
    public Slider _slider;

    private string currentRate;

    public Text txt;

    private void Awake() {

    }
    private void Start() {
        Clouse.onClick.AddListener(()=> {
            this.gameObject.SetActive(false);
        });

        Cheer.onClick.AddListener(() => {
            this.gameObject.SetActive(false);
        });
    }

    public void Init() {
        currentRate = Singleton<Model_Singleton>.Ins.signRate;
        // The slider gets a fixed value and does not follow currentRate.
        _slider.value = 0.68f;
        txt.text = currentRate;
    }

    private void Update() {

    }
}
