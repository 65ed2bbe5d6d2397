/*
 * Shows a sign-in result panel: Init fills the phone label and the days left to seven sign-ins
 * from the shared model, and both buttons only hide the panel.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using Random = UnityEngine.Random;
using LitJson;

public class H_TheDaySignInOk : MonoBehaviour
{
    public Text phone;
    public Text TheDayTxt;
    private string telePhone;
    public Button IsOk;
    public Button ClouseBtn;

    public GameObject Havephone;

    void Start()
    {
        Init();
        IsOk.onClick.AddListener(delegate {
            this.gameObject.SetActive(false);
        });
        ClouseBtn.onClick.AddListener(delegate {
            this.gameObject.SetActive(false);
        });
    }


    public void Init()
    {
        telePhone = Singleton<Model_Singleton>.Ins.phone;

        phone.text = telePhone;
        int day = Singleton<Model_Singleton>.Ins.signDay;
        // With today's sign recorded the remaining days are 7 minus signDay, otherwise one more;
        // e.g. signDay 3 gives 4 or 5.
        if (Singleton<Model_Singleton>.Ins.sign)
        {
            TheDayTxt.text = "距离获得话费奖励，您只差<color=red>" + (7 - day) + "</color>天签到！";
        }
        else
        {
            TheDayTxt.text = "距离获得话费奖励，您只差<color=red>" + (7 - day + 1) + "</color>天签到！";
        }

        // Havephone is hidden only for this exact phone string and shown for any other.
        if (telePhone == "00000000000")
        {
            Havephone.gameObject.SetActive(false);
        }
        else
        {
            Havephone.gameObject.SetActive(true);
        }


    }



    void Update()
    {

    }
}
