/*
 * Holds the request to switch to a subsystem. The target is fixed by a constructor. Direction
 * defaults to forward, and the child type, optional payload, last system and force flag can be set
 * before the request is used.
 */
using UnityEngine;
public class ChangeSysPara
{
    public readonly ESubSys m_targetSys;

    public ESubSys m_lastSys;
    public int m_childSysType;
    public bool m_bForward = true;//true for forward , false for backward
    public object optionalParam;
    public bool m_forceChange;//用于不允许跳转未操作，强制跳转

    public ChangeSysPara(ESubSys subSys)
    {
        m_bForward = true;
        m_targetSys = subSys;
    }

    public ChangeSysPara(bool bForward, ESubSys subSys)
    {
        m_bForward = bForward;
        m_targetSys = subSys;
    }

    public ChangeSysPara(bool bForward, ESubSys subSys, int childSysType)
    {
        m_bForward = bForward;
        m_targetSys = subSys;
        m_childSysType = childSysType;
    }
}
