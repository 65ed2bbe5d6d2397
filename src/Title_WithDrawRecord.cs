using UnityEngine;
using UnityEngine.UI;

public class Title_WithDrawRecord : MonoBehaviour
{
    public Text LeftText;
    public Text RightText;
    // Start is called before the first frame update
    void Start()
    {
    }
    public void OnSetText(RecordsItem da)
    {
        // Rich text: the amount is shown in red, with the requested day on the next line.
        LeftText.text = string.Format("<color=#E64438>{0}</color>\n{1}", da.amount, da.requested_day);
        RightText.text = da.status_comment;
    }
}
