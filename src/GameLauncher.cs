using LitJson;
using UnityEngine;

/// <summary>
/// Starts the game: asks for the permissions (their grant starts the ad SDK) and registers the
/// device. Only once the register reply's id is the user id is the main screen set going, since
/// everything on it sends the user id with its requests; then the home data is loaded.
/// </summary>
public class GameLauncher : MonoBehaviour
{
    public GameObject MainScreen;

    private void Awake()
    {
        MEventControl.MSdkInit.AddEventHandler(SdkInit);
        MEventControl.MRegiset.AddEventHandler(RegisterCallBack);
    }

    private void Start()
    {
        UnityToJava.GetInstance().requestPermissions();
        MNetManager.GetInstance().Register();
    }

    private void SdkInit()
    {
        MEventControl.MADInit.BroadCastEvent();
    }

    private void RegisterCallBack(string obj)
    {
        RootObject root = JsonMapper.ToObject<RootObject>(obj);
        if (root.code == 0)
        {
            MPlayerDataManager.GetInstance().UserID = root.data.id;
            MPlayerDataManager.GetInstance().UserHeadUrl = root.data.avatar;
            MainScreen.SetActive(true);
            MNetManager.GetInstance().OpenGame_Model();
        }
        else
        {
            GTips._instance.ShowInfo(root.msg);
        }
    }
}
