/*
 * Bottom navigation bar. It registers the task and my-page red dots with RedDot_Singleton under
 * keys 1 and 2 and applies the saved sound volume. Its three buttons broadcast MShowAnswerView
 * with 0, 1 or 2.
 */
using UnityEngine;
using UnityEngine.UI;

public class DownButton : MonoBehaviour 
{
    public Button MainBtn;
    public Button MyBtn;

    public Button TaskBtn;

    public GameObject RedDot_task;
    public GameObject RedDot_MyMain;


    private void Awake()
    {
        RedDot_task.SetActive(false);
        RedDot_MyMain.SetActive(false);

        Singleton<RedDot_Singleton>.Ins.AddRedGameObject(RedDot_task, 1);
        Singleton<RedDot_Singleton>.Ins.AddRedGameObject(RedDot_MyMain, 2);
    }
    private void Start()
    {
        MAudioManager.GetInstance().SetVolue(PlayerPrefs.GetInt("yinXiaoKaiGuan",1));

        MainBtn.onClick.AddListener(()=> {
           
            Singleton<UIManager>.Ins.ClouseAllWindows(UI_Layer._FullScreen);

            MEventControl.MShowAnswerView.BroadCastEvent(0);

            // Barrage bubbles stay active only while TheMbName is "Manin", so this assignment is
            // what lets them show again.
            Singleton<Model_Singleton>.Ins.TheMbName = "Manin";

            
            
        });

        TaskBtn.onClick.AddListener(() => {

            Debug.Log("我s 打开任务");

             MEventControl.MShowAnswerView.BroadCastEvent(1);

        });

        MyBtn.onClick.AddListener(() => {

            Debug.Log("我s了打开我的");

            MEventControl.MShowAnswerView.BroadCastEvent(2);

        });

    }

   

    private void Update()
    {

    }
}
