/*
 * Pool of barrage items. Init loads the prefab and makes ten hidden copies. GetGameObject takes
 * one, fills it through H_BarragePer.ModelInit and shows it, and SetgameObject hides an object and
 * queues it again. An empty queue adds ten more copies, so the pool only grows.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ObjectPool : Singleton<ObjectPool>
{
    private Queue<GameObject> Obj_que = new Queue<GameObject>();
    private GameObject ItenObj;
    private Transform Itemfath;
    private GameObject RetObj;
    private GameObject clone;

    /// <summary>
    /// Counts handed-out objects; returning an object does not lower it.
    /// </summary>
    public int index;

    public void Init(string path, Transform fath = null) {
        ItenObj = Resources.Load<GameObject>("UIView_Perfabs/" + path);
        Itemfath = fath;
        DilatationObj();
    }

    /// <summary>
    /// 取出对象池
    /// </summary>
    public GameObject GetGameObject(string _head, string _txt) {
        if (Obj_que.Count <= 0) {
            DilatationObj();
        }
        RetObj = Obj_que.Dequeue();
        RetObj.GetComponent<H_BarragePer>().ModelInit(_head, _txt);
        RetObj.SetActive(true);
        index++;
        return RetObj;
    }
    public void SetgameObject(GameObject _obj) {
        _obj.SetActive(false);
        Obj_que.Enqueue(_obj);
    }
    private void DilatationObj() {
        for (int i = 0; i < 10; i++) {
            // Without a parent the copies are created at the scene root.
            if (Itemfath == null) {
                clone = GameObject.Instantiate(ItenObj);
                clone.SetActive(false);
                Obj_que.Enqueue(clone);
            } else {
                clone = GameObject.Instantiate(ItenObj, Itemfath, false);
                clone.SetActive(false);
                Obj_que.Enqueue(clone);
            }
        }
    }
}
