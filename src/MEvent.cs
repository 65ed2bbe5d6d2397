using System;

/// <summary>
/// 无参数事件
/// 自定义事件广播方法
/// </summary>
public class MEvent : MEventRegister
{
    public void BroadCastEvent()
    {
        // A null delegate means nothing is subscribed, and broadcasting does nothing. The call
        // runs handlers synchronously on the caller's thread.
        if (_Mdelegate != null)
        {
            (_Mdelegate as Action)();
        }
    }
}
/// <summary>
/// 带一个参数的事件
/// </summary>
/// <typeparam name="T0"></typeparam>
public class MEvent<T0> : MEventRegister<T0>
{

    /// <summary>
    /// If the stored delegate is not an Action&lt;T0&gt;, the `as` cast yields null and the call
    /// throws. An exception in one handler stops the ones after it.
    /// </summary>
    public void BroadCastEvent(T0 arg0)
    {
        if (_Mdelegate != null)
        {
            (_Mdelegate as Action<T0>)(arg0);
        }
    }
}

/// <summary>
/// 带两个参数的事件
/// </summary>
/// <typeparam name="T0"></typeparam>
/// <typeparam name="T1"></typeparam>
public class MEvent<T0, T1> : MEventRegister<T0, T1>
{

    public void BroadCastEvent(T0 arg0, T1 arg1)
    {
        if (_Mdelegate != null)
        {
            (_Mdelegate as Action<T0, T1>)(arg0, arg1);
        }
    }
}

/// <summary>
/// 带3个参数的事件
/// </summary>
/// <typeparam name="T0"></typeparam>
/// <typeparam name="T1"></typeparam>
/// <typeparam name="T2"></typeparam>
public class MEvent<T0, T1, T2> : MEventRegister<T0, T1, T2>
{

    public void BroadCastEvent(T0 arg0, T1 arg1, T2 arg2)
    {
        if (_Mdelegate != null)
        {
            (_Mdelegate as Action<T0, T1, T2>)(arg0, arg1, arg2);
        }
    }
}
