using System;
using System.Collections.Generic;

/// <summary>
/// The event manager that EldaRaCore.GetEventMgr() returns. Handlers register per main type and
/// get every event of that type in the order they registered, whatever they return; registering
/// twice keeps one entry, and unregistering one that is not there does nothing. A handler added
/// or removed while an event is being delivered takes effect from the next handler on: one
/// removed is skipped, one added waits for the next event.
/// </summary>
public class GameEventMgr
{
    Dictionary<EventMainType, List<IEventHandler>> m_handlers = new Dictionary<EventMainType, List<IEventHandler>>();

    public void RegisterHandler(IEventHandler handler, params EventMainType[] types)
    {
        foreach (EventMainType type in types)
        {
            List<IEventHandler> list;
            if (!m_handlers.TryGetValue(type, out list))
            {
                m_handlers[type] = list = new List<IEventHandler>();
            }
            if (!list.Contains(handler))
            {
                list.Add(handler);
            }
        }
    }

    /// <summary>
    /// No types removes the handler from every type.
    /// </summary>
    public void UnregisterHandler(IEventHandler handler, params EventMainType[] types)
    {
        foreach (KeyValuePair<EventMainType, List<IEventHandler>> pair in m_handlers)
        {
            if (types == null || types.Length == 0 || Array.IndexOf(types, pair.Key) >= 0)
            {
                pair.Value.Remove(handler);
            }
        }
    }

    public void SendEvent(GameEvent evt)
    {
        List<IEventHandler> list;
        if (evt == null || !m_handlers.TryGetValue(evt.EvtType, out list))
        {
            return;
        }
        foreach (IEventHandler handler in list.ToArray())
        {
            if (list.Contains(handler))
            {
                handler.HandleMessage(evt);
            }
        }
    }

    /// <summary>
    /// True when a handler registered for the event's type says it handles it.
    /// </summary>
    public bool IsHasHandler(GameEvent evt)
    {
        List<IEventHandler> list;
        return m_handlers.TryGetValue(evt.EvtType, out list) && list.Exists(handler => handler.IsHasHandler(evt));
    }
}
