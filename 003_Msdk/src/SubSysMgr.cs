using System;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// The sub-system manager behind EldaRaCore.GetSubSys and CurSubSys. It creates one instance of
/// every SubSysBase class in the build, keyed by the ESubSys it passes to its base, and switches
/// between them on ChangeSys events: a request is kept until the next Update, so a switch asked for
/// inside a handler or an EnterSys runs once, outside the event dispatch, and the last request of a
/// frame wins. A switch sets the para's m_lastSys, leaves the current system (ExitSys), enters the
/// target (EnterSys), drops the UIs that entering it destroys, then tells the listeners
/// (ChangeSysReal and the CommonEvent SysChange). A target that no sub-system answers to is refused
/// with an error and the current one stays. A forward switch remembers the system it leaves; a
/// backward request with no target (ESubSys.Invalid, PubMethod.NormalBackToLastSysCall) returns to
/// the last one remembered, with the para it was entered with, except from the lobby, where the way
/// back ends (a dialog that goes back first opens over it); a backward switch to one
/// remembered forgets it and those remembered after it (a fight ends back in the arena, whose back
/// then goes where the arena was entered from). CommonSys is entered once and updated beside the
/// current system.
/// </summary>
public class SubSysMgr : IEventHandler
{
    Dictionary<ESubSys, SubSysBase> m_subSysDic = new Dictionary<ESubSys, SubSysBase>();
    SubSysBase m_curSys;
    SubSysBase m_commonSys;
    ChangeSysPara m_pendingPara;
    ChangeSysPara m_curPara;
    readonly Stack<ChangeSysPara> m_history = new Stack<ChangeSysPara>();

    public ESubSys CurSubSys { get; private set; } = ESubSys.NONESYS;

    /// <summary>
    /// Creates every concrete SubSysBase class with a parameterless constructor that the assembly
    /// holds, enters CommonSys and starts listening for ChangeSys.
    /// </summary>
    public void CreateSubSystems(double time)
    {
        foreach (Type type in typeof(SubSysBase).Assembly.GetTypes())
        {
            if (type.IsSubclassOf(typeof(SubSysBase)) && !type.IsAbstract && type.GetConstructor(Type.EmptyTypes) != null)
            {
                Register((SubSysBase)Activator.CreateInstance(type));
            }
        }
        if (m_subSysDic.TryGetValue(ESubSys.CommonSys, out m_commonSys))
        {
            m_commonSys.EnterSys(time, new ChangeSysPara(ESubSys.CommonSys));
        }
        EldaRaCore.GetIntance().GetEventMgr().RegisterHandler(this, EventMainType.ChangeSys);
    }

    /// <summary>
    /// The sub-system answers to the ESubSys it was built with, in place of any other.
    /// </summary>
    public void Register(SubSysBase sys)
    {
        m_subSysDic[sys.SubSysType] = sys;
    }

    public T GetSubSys<T>() where T : SubSysBase
    {
        foreach (SubSysBase sys in m_subSysDic.Values)
        {
            if (sys is T)
            {
                return (T)sys;
            }
        }
        return null;
    }

    public T GetSubSys<T>(ESubSys id) where T : SubSysBase
    {
        SubSysBase sys;
        m_subSysDic.TryGetValue(id, out sys);
        return sys as T;
    }

    public bool HandleMessage(GameEvent evt)
    {
        ChangeSysPara para = evt.Para as ChangeSysPara;
        if (evt.EvtType != EventMainType.ChangeSys || para == null)
        {
            return false;
        }
        m_pendingPara = para;
        return true;
    }

    public bool IsHasHandler(GameEvent evt)
    {
        return evt.EvtType == EventMainType.ChangeSys && evt.Para is ChangeSysPara;
    }

    public void Update(double time)
    {
        if (m_pendingPara != null)
        {
            ChangeSysPara para = m_pendingPara;
            m_pendingPara = null;
            ChangeSys(time, para);
        }
        if (m_curSys != null)
        {
            m_curSys.UpdateSys(time);
        }
        if (m_commonSys != null && m_commonSys != m_curSys)
        {
            m_commonSys.UpdateSys(time);
        }
    }

    public void LateUpdate(double time)
    {
        if (m_curSys != null)
        {
            m_curSys.LateUpdateSys(time);
        }
    }

    public void OnApplicationPause(bool pauseStatus)
    {
        if (m_curSys != null)
        {
            m_curSys.OnApplicationPause(pauseStatus);
        }
    }

    void ChangeSys(double time, ChangeSysPara para)
    {
        if (!para.m_bForward && para.m_targetSys == ESubSys.Invalid)
        {
            if (CurSubSys == ESubSys.LOBBY)
            {
                return;
            }
            if (m_history.Count == 0)
            {
                EldaRaCore.LogError("ChangeSys: no system to go back to");
                return;
            }
            para = m_history.Pop();
            para.m_bForward = false;
        }
        SubSysBase target;
        if (!m_subSysDic.TryGetValue(para.m_targetSys, out target))
        {
            EldaRaCore.LogError("ChangeSys: no sub-system for " + para.m_targetSys);
            return;
        }
        if (para.m_bForward && m_curPara != null)
        {
            m_history.Push(m_curPara);
        }
        else if (!para.m_bForward && m_history.Any(remembered => remembered.m_targetSys == para.m_targetSys))
        {
            while (m_history.Pop().m_targetSys != para.m_targetSys) { }
        }
        m_curPara = para;
        ESubSys endSys = CurSubSys;
        para.m_lastSys = endSys;
        if (m_curSys != null)
        {
            m_curSys.ExitSys();
        }
        m_curSys = target;
        CurSubSys = para.m_targetSys;
        target.EnterSys(time, para);
        InteractedSysUiCacheMgr.GetInstance().HandleSysChange(endSys, CurSubSys);

        GameEventMgr eventMgr = EldaRaCore.GetIntance().GetEventMgr();
        eventMgr.SendEvent(new GameEvent { EvtType = EventMainType.ChangeSysReal, Para = para });
        CommonEventData data = new CommonEventData();
        data.m_evtType = CommonEventType.SysChange;
        data.m_evtParaList = new List<object> { (byte)endSys, (byte)CurSubSys };
        eventMgr.SendEvent(new GameEvent { EvtType = EventMainType.CommonEvent, Para = data });
    }
}
