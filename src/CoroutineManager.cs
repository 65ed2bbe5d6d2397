/*
 * Lets code without a MonoBehaviour run coroutines on one hidden host object. The static
 * constructor creates that object before the first DoCoroutine call, and the object is kept across
 * scene loads.
 */
using System.Collections;
using UnityEngine;

internal class CoroutineManagerMonoBehaviour : MonoBehaviour
{
}

public class CoroutineManager
{
    private static CoroutineManagerMonoBehaviour coroutineManagerMonoBehaviour;

    static CoroutineManager()
    {
        Init();
    }

    public static void DoCoroutine(IEnumerator routine)
    {
        coroutineManagerMonoBehaviour.StartCoroutine(routine);
    }

    private static void Init()
    {
        GameObject gameObject = new GameObject();
        gameObject.name = "CoroutineMangaer";
        coroutineManagerMonoBehaviour = gameObject.AddComponent<CoroutineManagerMonoBehaviour>();
        UnityEngine.Object.DontDestroyOnLoad(gameObject);
    }
}
