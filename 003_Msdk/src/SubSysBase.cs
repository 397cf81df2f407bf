using System.Collections.Generic;

/// <summary>
/// Base of the sub-systems (screens) that EldaRaCore switches between. Entering one registers it
/// for FromServer events and stamps the times; each frame's UpdateSys keeps the time since the last
/// frame; leaving unregisters it. A FromServer event is handled when m_msgHandlerDic has an entry
/// for its m_cmd.
/// </summary>
public class SubSysBase : IEventHandler
{
    protected Dictionary<string, ServerMsgHandlerDelegate> m_msgHandlerDic;
    protected ESubSys m_subSysType;
    protected double m_enterTime;
    protected double m_stateTime;
    protected double m_deltaTime;

    protected SubSysBase(ESubSys subSys)
    {
        m_subSysType = subSys;
    }

    public ESubSys SubSysType
    {
        get { return m_subSysType; }
    }

    public virtual void EnterSys(double time, ChangeSysPara changeSysPara)
    {
        m_enterTime = m_stateTime = time;
        RegisterHandler();
    }

    public virtual void ExitSys()
    {
        UnRegisterHandler();
    }

    public virtual void UpdateSys(double time)
    {
        m_deltaTime = time - m_stateTime;
        m_stateTime = time;
    }

    public virtual void LateUpdateSys(double time)
    {
    }

    public virtual void OnApplicationPause(bool pauseStatus)
    {
    }

    protected virtual void RegisterHandler()
    {
        EldaRaCore.GetIntance().GetEventMgr().RegisterHandler(this, EventMainType.FromServer);
    }

    protected void UnRegisterHandler()
    {
        EldaRaCore.GetIntance().GetEventMgr().UnregisterHandler(this);
    }

    public bool HandleMessage(GameEvent evt)
    {
        return HandleMessageImpl(evt);
    }

    public bool IsHasHandler(GameEvent evt)
    {
        return IsHasHandlerImpl(evt);
    }

    protected virtual bool HandleMessageImpl(GameEvent evt)
    {
        FromServerData data = ServerData(evt);
        if (data == null)
        {
            return false;
        }
        m_msgHandlerDic[data.m_cmd](data);
        return true;
    }

    protected virtual bool IsHasHandlerImpl(GameEvent evt)
    {
        return ServerData(evt) != null;
    }

    // The event's FromServerData when this sub-system has a handler for its command, else null.
    FromServerData ServerData(GameEvent evt)
    {
        FromServerData data = evt.EvtType == EventMainType.FromServer ? evt.Para as FromServerData : null;
        return data != null && m_msgHandlerDic != null && data.m_cmd != null && m_msgHandlerDic.ContainsKey(data.m_cmd) ? data : null;
    }
}
