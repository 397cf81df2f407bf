/*
 * Checks how the game's event manager dispatches events to handlers registered per event type.
 * Each Handler appends its name to the shared m_log, so the log records the dispatch order across
 * events.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

// The event manager that EldaRaCore hands out, as the sub-systems and dialogs use it.
[Collection("GameClient")]
public class EventRulesTests
{
    class Handler : IEventHandler
    {
        public string Name;
        public List<string> Log;
        public Action OnEvent;
        /// <summary>
        /// The name is logged before OnEvent runs, so a handler that changes the registrations
        /// during a dispatch still shows up in the log.
        /// </summary>
        public bool HandleMessage(GameEvent evt) { Log.Add(Name); OnEvent?.Invoke(); return true; }
        public bool IsHasHandler(GameEvent evt) { return false; }
    }

    readonly GameEventMgr m_events;
    readonly List<string> m_log = new List<string>();

    public EventRulesTests()
    {
        EngineLoop.Reset();
        m_events = new EldaRaCore(new GameObject("Start").AddComponent<UIRoot>()).GetEventMgr();
    }

    Handler Add(string name)
    {
        var handler = new Handler { Name = name, Log = m_log };
        m_events.RegisterHandler(handler, EventMainType.CommonEvent, EventMainType.Sound);
        return handler;
    }

    [Fact]
    public void EveryHandlerOfTheTypeGetsTheEventOnceInRegistrationOrder()
    {
        Handler a = Add("a"), b = Add("b"), c = Add("c");
        m_events.RegisterHandler(a, EventMainType.CommonEvent);
        m_events.UnregisterHandler(b, EventMainType.Sound);

        m_events.SendEvent(new GameEvent { EvtType = EventMainType.CommonEvent });
        m_events.SendEvent(new GameEvent { EvtType = EventMainType.Sound });
        m_events.SendEvent(new GameEvent { EvtType = EventMainType.FromServer });

        // CommonEvent reaches a, b and c, and a is called once despite its second registration.
        // Sound reaches only a and c, since b was removed from Sound alone. FromServer has no
        // handler and logs nothing.
        Assert.Equal(new[] { "a", "b", "c", "a", "c" }, m_log);
        // The manager's answer depends on its handlers' IsHasHandler, and every Handler here
        // returns false.
        Assert.False(m_events.IsHasHandler(new GameEvent { EvtType = EventMainType.CommonEvent }));
    }

    [Fact]
    public void HandlersRemovedDuringADispatchAreSkippedAndOnesAddedWaitForTheNextEvent()
    {
        Handler a = Add("a"), b = Add("b"), c = Add("c");
        Handler d = new Handler { Name = "d", Log = m_log };
        a.OnEvent = () => { m_events.UnregisterHandler(a); m_events.UnregisterHandler(b); m_events.RegisterHandler(d, EventMainType.CommonEvent); };

        m_events.SendEvent(new GameEvent { EvtType = EventMainType.CommonEvent });
        m_events.SendEvent(new GameEvent { EvtType = EventMainType.CommonEvent });

        // First event: a removes a and b and adds d, so b is skipped, c runs and d waits. Second
        // event: c, then d.
        Assert.Equal(new[] { "a", "c", "c", "d" }, m_log);
    }
}
