/*
 * Opens views by loading a prefab with the view's name from the UIView_Perfabs resources folder,
 * parenting it under the full-screen holder or the main canvas by layer, and caching its UIBase by
 * name. Later opens reuse and reactivate the cached view; closing only deactivates, while removing
 * destroys it and drops it from the cache.
 */
using System.Collections.Generic;
using UnityEngine;

public class UIManager : Singleton<UIManager>
{
    Dictionary<string, UIBase> UI_Dic = new Dictionary<string, UIBase>();

    Transform UIFather;

    Transform _FullScreen;

    /// <summary>
    /// Finds the parents by the object names Canvas and FULLSCREEN_VIEW; OpenWindows calls this
    /// whenever either is missing.
    /// </summary>
    private void Init()
    {
        UIFather = GameObject.Find("Canvas").transform;

        _FullScreen = GameObject.Find("FULLSCREEN_VIEW").transform;
    }


    public UIBase OpenWindows(string name, UI_Layer layers, bool isInit = false)
    {
        if (UIFather == null || _FullScreen == null)
        {
            Init();
        }
        UIBase tUI = null;
        // A prefab without UIBase is instantiated but not cached, so each later open makes another
        // copy and returns null; a missing prefab returns null too.
        if (!UI_Dic.ContainsKey(name))
        {
            GameObject tUGameObject = ResourcesObject(name, layers);

            if (tUGameObject != null)
            {
                tUI = tUGameObject.GetComponent<UIBase>();
                if (tUI == null)
                {
                    Debug.Log("<color=red>" + name + "没找到脚本，检查是否继承了UIBase或者根本就没有这个脚本</color>");
                }
                else
                {
                    UI_Dic.Add(name, tUI);
                }
            }
        }
        else
        {
            tUI = UI_Dic[name];
            // Cached views are only reactivated; Init runs again only when isInit is true.
            tUI.gameObject.SetActive(true);
        }


        if (isInit)
        {
            if (tUI == null)
            {
                Debug.Log("<color=red>" + name + "没找到脚本，检查是否继承了UIBase或者根本就没有这个脚本</color>");
            }
            else
            {
                tUI.Init();
            }
        }

        return tUI;
    }

    public void ClouseWindows(string name)
    {
        if (UI_Dic.ContainsKey(name))
        {
            UI_Dic[name].gameObject.SetActive(false);
        }
    }

    public void ClouseAllWindows(UI_Layer layers)
    {
        foreach (var item in UI_Dic)
        {
            // Views on other layers keep their active state.
            if (item.Value.layerType == layers)
            {
                item.Value.gameObject.SetActive(false);
            }
        }
    }

    public void RemoveWindows(string name)
    {
        if (UI_Dic.ContainsKey(name))
        {
            GameObject.Destroy(UI_Dic[name].gameObject);
            UI_Dic.Remove(name);
        }
    }

    public void RemoveAllWindows()
    {
        foreach (var item in UI_Dic)
        {
            GameObject.Destroy(item.Value.gameObject);
        }
        // Clear comes after the loop because removing entries while enumerating the dictionary
        // would throw.
        UI_Dic.Clear();
    }



    private GameObject ResourcesObject(string name, UI_Layer layers)
    {
        GameObject tPerfab = Resources.Load<GameObject>("UIView_Perfabs/" + name);
        GameObject tGanmeObject = null;
        if (tPerfab != null)
        {
            if (layers == UI_Layer.FULL)
            {
                Debug.Log("走的全屏");
                // false keeps local position and scale relative to the new parent instead of world
                // values.
                tGanmeObject = GameObject.Instantiate(tPerfab.gameObject, _FullScreen, false);
            }
            else
            {
                tGanmeObject = GameObject.Instantiate(tPerfab.gameObject, UIFather, false);
            }
        }
        return tGanmeObject;
    }
}
