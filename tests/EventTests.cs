/*
 * Checks MEvent<int>: the same handler subscribed twice is called once per broadcast, releasing
 * the first subscription stops calls, and subscribing again brings them back (1, still 1, then 1 +
 * 2 = 3).
 */
using System;
using Xunit;

public class EventTests
{
    [Fact]
    public void SubscribeOnceReleaseDetachesAndBroadcastSkipsReleased()
    {
        var ev = new MEvent<int>();
        int calls = 0;
        Action<int> handler = n => calls += n;
        var first = ev.Subscribe(handler);
        ev.Subscribe(handler);
        ev.BroadCastEvent(1);
        Assert.Equal(1, calls);
        first.Release();
        ev.BroadCastEvent(1);
        Assert.Equal(1, calls);
        ev.Subscribe(handler);
        ev.BroadCastEvent(2);
        Assert.Equal(3, calls);
    }
}
