/*
 * Shows one of two rule panels, chosen by a letter, and hides the popup when it is closed.
 */
using UnityEngine;

public class PopWithDrawRule : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    public void ShowRule(string AorB)
    {
        // Any value other than "A" selects the old rule panel.
        if (AorB == "A")
        {
            gameObject.transform.Find("OldRule").gameObject.SetActive(false);
            gameObject.transform.Find("NewRule").gameObject.SetActive(true);
        }
        else
        {
            gameObject.transform.Find("NewRule").gameObject.SetActive(false);
            gameObject.transform.Find("OldRule").gameObject.SetActive(true);
        }
    }
    public void CloseRule()
    {
        gameObject.SetActive(false);
    }
}
