using System;

/// <summary>
/// Holds an event's handlers as one multicast delegate. A handler that is already there is not
/// added again, so Subscribe(handler).Release() detaches a handler subscribed before.
/// </summary>
public abstract class MEventRegisterBase
{
    protected Delegate _Mdelegate;

    protected void _AddEventHandler(Delegate cb)
    {
        if (_Mdelegate == null || Array.IndexOf(_Mdelegate.GetInvocationList(), cb) < 0)
        {
            _Mdelegate = Delegate.Combine(_Mdelegate, cb);
        }
    }

    protected void _RemoveEventHandler(Delegate cb)
    {
        _Mdelegate = Delegate.Remove(_Mdelegate, cb);
    }

    protected IRelease _Subscribe(Delegate cb)
    {
        _AddEventHandler(cb);
        return new Subscription(this, cb);
    }

    private class Subscription : IRelease
    {
        private readonly MEventRegisterBase owner;
        private readonly Delegate handler;

        public Subscription(MEventRegisterBase owner, Delegate handler)
        {
            this.owner = owner;
            this.handler = handler;
        }

        public void Release()
        {
            owner._RemoveEventHandler(handler);
        }
    }
}
