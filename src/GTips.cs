using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The tip line of the first screen: ShowInfo shows a text for a moment, then hides it.
/// </summary>
public class GTips : MonoBehaviour
{
    public static GTips _instance;

    public GameObject TipsNode;
    public Text TipsText;
    public float ShowTime = 2f;

    private void Awake()
    {
        _instance = this;
        TipsNode.SetActive(false);
    }

    public void ShowInfo(string info)
    {
        TipsText.text = info;
        TipsNode.SetActive(true);
        CancelInvoke("HideInfo");
        Invoke("HideInfo", ShowTime);
    }

    private void HideInfo()
    {
        TipsNode.SetActive(false);
    }
}
