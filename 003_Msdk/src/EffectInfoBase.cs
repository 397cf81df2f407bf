/*
 * Holds the kind and start and end times shared by every effect description, plus a section state
 * that starts at WAITING. The copy constructor copies kind and times but resets the section, so a
 * copy never inherits the source's section.
 */
using UnityEngine;

public class EffectInfoBase
{
	public TGSkillEffectType m_effectType;

	public double m_startTime;

	public double m_endTime;

	public EffectSection m_section;

	public EffectInfoBase(TGSkillEffectType effectType, double startTime, double endTime)
	{
		m_effectType = effectType;
		m_startTime = startTime;
		m_endTime = endTime;
		m_section = EffectSection.WAITING;
	}

	public EffectInfoBase(EffectInfoBase other)
	{
		m_effectType = other.m_effectType;
		m_startTime = other.m_startTime;
		m_endTime = other.m_endTime;
		m_section = EffectSection.WAITING;
	}
}
