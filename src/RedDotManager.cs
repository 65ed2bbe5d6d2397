/*
 * Red-dot registry. UI dots register into one of three lists by index, and SetRedDotData stores
 * the server flags and applies them. Task dots follow missionFlag and mine dots follow mineFlag,
 * while dots in the index-0 list change only through ClouseTheRedDot.
 */
using System.Collections.Generic;
using UnityEngine;

public class RedDotData
{
    public bool mineFlag;
    public bool missionFlag;
}
public class RedDot_Singleton : Singleton<RedDot_Singleton>
{
    List<GameObject> list_DaTi = new List<GameObject>();
    List<GameObject> List_Task = new List<GameObject>();
    List<GameObject> List_MyMain = new List<GameObject>();

    public RedDotData data;

    public void SetRedDotData(RedDotData _data) {
        Debug.Log("Red_--> 红点系统单例已赋值");
        data = _data;
        ShowRedDotTorF(data);
    }

    /// <summary>
    /// Indexes 0, 1 and 2 pick a list; any other index logs an error and the object is not stored.
    /// </summary>
    public void AddRedGameObject(GameObject obj,int index) {
        Debug.Log("Red_--> 红点系统红点Object已传入");
        switch (index) {
            case 0:
                list_DaTi.Add(obj);
                break;
            case 1:
                List_Task.Add(obj);
                break;
            case 2:
                List_MyMain.Add(obj);
                break;
            default:
                Debug.LogError("传入了不符合的Index");
                    break;
        }
        // A dot registered after the server's reply follows the flags stored from it.
        if (data != null) {
            ShowRedDotTorF(data);
        }
    }

    /// <summary>
    /// Only the task and mine lists are set here; the index-0 list is left as it is.
    /// </summary>
    public void ShowRedDotTorF(RedDotData _data) {
        Debug.Log("Red_--> 红点系统是否展示已判断");
        for (int i = 0; i < List_Task.Count; i++) {
            List_Task[i].SetActive(_data.missionFlag);
        }

        for (int i = 0; i < List_MyMain.Count; i++) {
            List_MyMain[i].SetActive(_data.mineFlag);
        }
    }

    /// <summary>
    /// Hides every dot in one list, and an unknown index does nothing. The stored flags stay
    /// unchanged, so a later SetRedDotData or registration can show task and mine dots again.
    /// </summary>
    public void ClouseTheRedDot(int index) {
        switch (index) {
            case 0:
                for (int i = 0; i < list_DaTi.Count; i++) {
                    list_DaTi[i].SetActive(false);
                }
                break;
            case 1:
                for (int i = 0; i < List_Task.Count; i++) {
                    List_Task[i].SetActive(false);
                }
                break;
            case 2:
                for (int i = 0; i < List_MyMain.Count; i++) {
                    List_MyMain[i].SetActive(false);
                }
                break;
            default:

                break;
        }
    }
}
