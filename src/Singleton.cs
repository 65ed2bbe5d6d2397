/*
 * Ins creates a T with new T() on first access and returns that same static instance afterwards.
 */
using UnityEngine;

/// <summary>
/// 单例基类
/// </summary>
public class Singleton<T> : MonoBehaviour where T : new()
{
    private static T ins;
    public static T Ins
    {
        get
        {
            if (ins == null)
            {
                ins = new T();
            }
            return ins;
        }
    }
}
