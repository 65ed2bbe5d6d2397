using UnityEngine;

public class RedAdd : MonoBehaviour
{
    //实例化
    public GameObject RedDot_task;
    public GameObject RedDot_MyMain;

    /// <summary>
    /// Runs in Awake, so the dots are registered before any Start can toggle them.
    /// </summary>
    void Awake()
    {
        RedDot_task.SetActive(false);
        RedDot_MyMain.SetActive(false);
        // The ids are 1 for the task dot and 2 for the my-page dot. Both start hidden until
        // RedDot_Singleton turns them on.
        Singleton<RedDot_Singleton>.Ins.AddRedGameObject(RedDot_task, 1);
        Singleton<RedDot_Singleton>.Ins.AddRedGameObject(RedDot_MyMain, 2);
    }

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
}
