/*
 * Withdrawal record popup. Enabling it registers `TxRecordCallBack` and requests the records. The
 * reply clears the old rows and builds one `Title_WithDrawRecord` row per record. Disabling it
 * removes the handler, and `CloseView` hides the popup by its view name.
 */
using LitJson;
using UnityEngine;

public class PopWithDrawRecord : MonoBehaviour
{
    /// <summary>
    /// 要生成的物体
    /// </summary>
    [Tooltip("要生成的物体")] public GameObject insGame;

    /// <summary>
    /// 生成的物体的父节点
    /// </summary>
    [Tooltip("生成的物体的父节点")] public GameObject insFather;

    private void Awake()
    {
        // The subscription is made before the OnEnable request, so the reply is not missed; it
        // lasts while the popup is shown.
        MEventControl.MWithDrawGetInfo.Subscribe(TxRecordCallBack);
    }

    private void OnEnable()
    {
        // Registered on every enable and removed in `OnDisable`, so replies arriving while the
        // popup is hidden go to the handler only through the `Awake` subscription.
        MEventControl.MWithDrawGetInfo.AddEventHandler(TxRecordCallBack);
        MNetManager.GetInstance().WithDraw_GetInfo();
    }

    private void OnDisable()
    {
        MEventControl.MWithDrawGetInfo.RemoveEventHandler(TxRecordCallBack);
    }

    //设置提现界面信息
    private void TxRecordCallBack(string obj)
    {
        //removeOldView
        for (int m = 0; m < insFather.transform.childCount; m++)
        {
            // Old rows are destroyed only at frame end, so for that frame the new rows are added
            // after them.
            Destroy(insFather.transform.GetChild(m).gameObject);
        }

        // An empty reply only clears the list; a non-zero code shows the server message with the
        // list left empty.
        if (obj != null && obj != string.Empty)
        {
            RootObject root = JsonMapper.ToObject<RootObject>(obj);
            if (root.code == 0)
            {
                for (int i = 0; i < root.data.records.Count; i++)
                {
                    GameObject getBtn = Instantiate(insGame, insFather.transform);
                    getBtn.transform.GetComponent<Title_WithDrawRecord>().OnSetText(root.data.records[i]);
                }
            }
            else
            {
                GTips._instance.ShowInfo(root.msg);
            }
        }
    }

    public void CloseView()
    {
        MUIViewManager.GetInstance().HideMore_UIView(UIViewName.WithDrawRecord,UI_Enum.POP, UI_Effect_Enum.NORMAL);
    }
}
