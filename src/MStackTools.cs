using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MStackTools : MonoBehaviour
{
    static MStackTools _instance;

    // One shared component, on an object of its own, so that its Start fills the stack.
    public static MStackTools GetInstatnce()
    {
        if (_instance == null)
        {
            _instance = new GameObject("MStackTools").AddComponent<MStackTools>();
        }

        return _instance;
    }

    /// <summary>
    /// Last pushed comes out first, so the first Pop after Start returns the string pushed last.
    /// </summary>
    public Stack<string> so = new Stack<string>();
    /// <summary>
    /// Filled in Start, so the stack is empty until the component's first frame.
    /// </summary>
    void Start()
    {
        so.Push("第一个红包消息");
        so.Push("第er个红包消息");
        so.Push("第sab个红包消息");
        so.Push("第4个红包消息");
        so.Push("第5个红包消息");
        so.Push("第6个红包消息");
        so.Push("第99个红包消息");
        so.Push("第98r个红包消息");
        so.Push("第s98b个红包消息");
        so.Push("第49个红包消息");
        so.Push("第95个红包消息");
        so.Push("第69个红包消息");
    }

    // Update is called once per frame
    void Update()
    {

    }
}
