using System;



/// <summary>
/// Typed front ends over MEventRegisterBase. The parameter type fixes the delegate type, so
/// BroadCastEvent's cast matches what was stored.
/// </summary>
public abstract class MEventRegister : MEventRegisterBase
{
    /// <summary>
    /// 添加回调 推荐使用此方式 每次持有代理回去遍历
    /// </summary>
    /// <param name="cb"></param>
    public void AddEventHandler(Action cb)
    {
        _AddEventHandler(cb);
    }

    /// <summary>
    /// Pass a delegate equal to the one that was added (same target and method), or nothing is
    /// removed.
    /// </summary>
    public void RemoveEventHandler(Action cb)
    {
        _RemoveEventHandler(cb);
    }

    /// <summary>
    /// 注册个监听回调 返回IRelease 通过Release释放 (lambda表达式写法)
    /// </summary>
    /// <param name="cb"></param>
    /// <returns></returns>
    public IRelease Subscribe(Action cb)
    {
        // Keep the returned handle. Releasing it is how this subscription is detached, either
        // directly or through MEventUIAutoRelease.AutoRelease.
        return _Subscribe(cb);
    }
}

/// <summary>
/// The one-, two- and three-argument versions mirror the parameterless one.
/// </summary>
public abstract class MEventRegister<T0> : MEventRegisterBase
{
    /// <summary>
    /// 注册个监听回调
    /// </summary>
    /// <param name="cb"></param>
    public void AddEventHandler(Action<T0> cb)
    {
        _AddEventHandler(cb);
    }

    public void RemoveEventHandler(Action<T0> cb)
    {
        _RemoveEventHandler(cb);
    }

    /// <summary>
    /// 注册个监听回调 返回IRelease 通过Release释放 (lambda表达式写法)
    /// </summary>
    /// <param name="cb"></param>
    /// <returns></returns>
    public IRelease Subscribe(Action<T0> cb)
    {
        return _Subscribe(cb);
    }
}

public abstract class MEventRegister<T0, T1> : MEventRegisterBase
{
    /// <summary>
    /// 添加回调
    /// </summary>
    /// <param name="cb"></param>
    public void AddEventHandler(Action<T0, T1> cb)
    {
        _AddEventHandler(cb);
    }

    public void RemoveEventHandler(Action<T0, T1> cb)
    {
        _RemoveEventHandler(cb);
    }

    /// <summary>
    /// 注册个监听回调 返回IRelease 通过Release释放 (lambda表达式写法)
    /// </summary>
    /// <param name="cb"></param>
    /// <returns></returns>
    public IRelease Subscribe(Action<T0, T1> cb)
    {
        return _Subscribe(cb);
    }
}

public abstract class MEventRegister<T0, T1, T2> : MEventRegisterBase
{
    /// <summary>
    /// 注册个监听回调
    /// </summary>
    /// <param name="cb"></param>
    public void AddEventHandler(Action<T0, T1, T2> cb)
    {
        _AddEventHandler(cb);
    }

    public void RemoveEventHandler(Action<T0, T1, T2> cb)
    {
        _RemoveEventHandler(cb);
    }

    /// <summary>
    /// 注册个监听回调 返回IRelease 通过Release释放 (lambda表达式写法)
    /// </summary>
    /// <param name="cb"></param>
    /// <returns></returns>
    public IRelease Subscribe(Action<T0, T1, T2> cb)
    {
        return _Subscribe(cb);
    }
}
