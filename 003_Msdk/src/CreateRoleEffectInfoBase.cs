/*
 * Holds the type and the start and end time shared by every timeline entry, plus a private section
 * that the manager moves from WAITING to RUNNING as time passes.
 */
using UnityEngine;

public class CreateRoleEffectInfoBase
{
    public CreateRoleEffectMgr.CreateRoleEffectType m_effectType;	        // 特效类型
    public float   m_startTime;	// 开始时间
    public float   m_endTime;		// 结束时间

    /// <summary>
    /// 特效状态
    /// </summary>
    [SerializeField]
    private EffectSection m_section;

    public CreateRoleEffectInfoBase(CreateRoleEffectMgr.CreateRoleEffectType type, float startTime, float endTime)
    {
        m_effectType = type;
        m_startTime = startTime;
        m_endTime = endTime;
        m_section = EffectSection.WAITING;
    }

    /// <summary>
    /// Copies type and times but always starts the copy in WAITING, whatever section the source was
    /// in.
    /// </summary>
    public CreateRoleEffectInfoBase(CreateRoleEffectInfoBase other)
    {
        m_effectType = other.m_effectType;
        m_startTime = other.m_startTime;
        m_endTime = other.m_endTime;
        m_section = EffectSection.WAITING;
    }

    public EffectSection GetSection()
    {
        return m_section;
    }

    public void SetSection(EffectSection section)
    {
        m_section = section;
    }
}
