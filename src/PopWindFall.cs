/*
 * Empty component; Start and Update do nothing and it holds no state.
 */
using DG.Tweening;
using UnityEngine;
/// <summary>
/// 弹窗_天降红包
/// </summary> 
public class PopWindFall : MonoBehaviour
{
    void Start()
    {

    }
    void Update()
    {

    }
}
