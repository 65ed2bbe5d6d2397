/*
 * Keeps named lists of reusable GameObjects. InitPool fills a list with inactive copies.
 * GetPooledObject activates and returns the first inactive copy, and grows the list from Resources
 * when every copy is in use. An object goes back to its pool when a caller deactivates it, because
 * being inactive is the only mark of a free object.
 */
using System.Collections.Generic;
using UnityEngine;

public class MPools
{

    private Dictionary<string, List<GameObject>> PoolsDic = new Dictionary<string, List<GameObject>>();

    //内部用
    protected static MPools _instance;

    public static MPools GetInstance()
    {
        if (_instance == null)
        {
            _instance = new MPools();
        }
        return _instance;
    }

    public void InitPool(string DicName, int count, GameObject gObj = null)
    {
        List<GameObject> pooledObjects = new List<GameObject>();
        GameObject tmp = null;
        if (gObj != null)
        {
            for (int i = 0; i < count; i++)
            {
                tmp = GameObject.Instantiate(gObj);
                tmp.SetActive(false);
                pooledObjects.Add(tmp);
            }           
        }
        else
        {
            for (int i = 0; i < count; i++)
            {
                tmp = GameObject.Instantiate(Resources.Load<GameObject>("Pools/" + DicName));
                tmp.SetActive(false);
                pooledObjects.Add(tmp);
            }           
        }

        // Keys carry a "Pool" suffix, and Dictionary.Add throws if the same name is initialized
        // twice.
        PoolsDic.Add(DicName + "Pool", pooledObjects);

        pooledObjects = null;

    }




    public GameObject GetPooledObject(string DicName)
    {
        // Returns null both when no pool exists yet and when this name was never initialized.
        if (PoolsDic.Count < 1) { return null; }
        string KeyValue = DicName + "Pool";
        if (!PoolsDic.ContainsKey(KeyValue))
        {
            return null;
        }

        for (int i = 0; i < PoolsDic[KeyValue].Count; i++)
        {
            if (PoolsDic[KeyValue][i].activeInHierarchy == false)
            {
                //已经隐藏 说明这个池子可以重复使用
                PoolsDic[KeyValue][i].SetActive(true);
                return PoolsDic[KeyValue][i].gameObject;
            }
        }

        // The extra copy always comes from Resources under "Pools/", even for a pool built from a
        // passed prefab, and it is left active because it is handed out at once.
        GameObject tmpObject = GameObject.Instantiate(Resources.Load<GameObject>("Pools/" + DicName));
        PoolsDic[KeyValue].Add(tmpObject);
        return tmpObject.gameObject;
    }
}
