/*
 * Wraps a ShowTopUI request, carrying a bool as its first parameter, into a CommonEvent-typed
 * GameEvent. SendShowTopUIEvent dispatches it through the event manager.
 */
using System.Collections.Generic;


public class CommonEventData
{
    public CommonEventData()
    {
    }

    public static GameEvent CreateShowTopUIEvent(bool bShowTopUI)
    {
        CommonEventData evtData = new CommonEventData();
        evtData.m_evtType = CommonEventType.ShowTopUI;
        evtData.m_evtParaList = new List<object>();
        evtData.m_evtParaList.Add(bShowTopUI);

        GameEvent evt = new GameEvent();
        evt.EvtType = EventMainType.CommonEvent;
        evt.Para = evtData;
        return evt;
    }

    public static void SendShowTopUIEvent(bool show)
    {
        GameEvent evt = CreateShowTopUIEvent(show);
        EldaRaCore.GetIntance().GetEventMgr().SendEvent(evt);
    }

    #region Fields
    public CommonEventType m_evtType;
    public List<object> m_evtParaList;
    #endregion
}
