/*
 * Checks the event provider named by ComEventInterfaceAttribute, created by reflection on a stub
 * server. Each test subscribes through the interface, fires with TakeOwnership and counts handler
 * calls; xUnit makes a new instance per test, so servers and providers are never shared.
 */
using System;
using System.Reflection;
using System.Runtime.InteropServices;
using TrustedPlatformManager;
using TrustedPlatformManager.Stubs;
using Xunit;

public class EventProviderTests
{
    private readonly PlatformManager m_server = new PlatformManager();
    private readonly IPlatformManagerEvents_Event m_events;

    public EventProviderTests()
    {
        Type provider = typeof(IPlatformManagerEvents_Event).GetCustomAttribute<ComEventInterfaceAttribute>().EventProvider;
        m_events = (IPlatformManagerEvents_Event)Activator.CreateInstance(provider, m_server);
    }

    [Fact]
    public void EachAddIsCalledOnEveryCall()
    {
        int a = 0, b = 0;
        IPlatformManagerEvents_OwnershipTakenEventHandler twice = () => a++;
        m_events.OwnershipTaken += twice;
        m_events.OwnershipTaken += twice;
        m_events.OwnershipTaken += () => b++;
        m_server.TakeOwnership();
        m_server.TakeOwnership();
        // Each += counts as its own subscription: twice runs twice per firing, so two firings give
        // a = 4 and b = 2.
        Assert.Equal((4, 2), (a, b));
    }

    [Fact]
    public void RemoveDropsTheFirstMatchOnly()
    {
        int a = 0, b = 0;
        IPlatformManagerEvents_OwnershipTakenEventHandler twice = () => a++, never = () => { };
        m_events.OwnershipTaken -= twice;
        m_events.OwnershipTaken += twice;
        m_events.OwnershipTaken += () => b++;
        m_events.OwnershipTaken += twice;
        m_events.OwnershipTaken -= never;
        // Removing never, which was not added, changes nothing; this removal leaves one of the two
        // twice subscriptions, so a = 1.
        m_events.OwnershipTaken -= twice;
        m_server.TakeOwnership();
        Assert.Equal((1, 1), (a, b));
    }

    [Fact]
    public void DisposeEndsEverySubscription()
    {
        int calls = 0;
        m_events.OwnershipTaken += () => calls++;
        m_events.OwnershipTaken += () => calls++;
        ((IDisposable)m_events).Dispose();
        m_server.TakeOwnership();
        Assert.Equal(0, calls);
    }
}
