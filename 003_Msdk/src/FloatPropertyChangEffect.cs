/*
 * Moves one float shader property on a hero from a start value to an end value over the effect's
 * span. StartEffect writes the start value, UpdateEffect writes TGCommonFunc.FloatLerp of the two
 * by the fraction of time elapsed, and EndEffect writes the end value. The hero is chosen by
 * m_positiveHeroEffect on every call.
 */
using UnityEngine;

public class FloatPropertyChangEffect : EffectBase
{
    private BattleHeroEntity m_positiveHero;
    private BattleHeroEntity m_passiveHero;
    private FloatPropertyChangEffectInfo m_info;

    public FloatPropertyChangEffect(EffectInfoBase info, double skillStartTime, BattleHeroEntity positiveHero, BattleHeroEntity passiveHero)
        : base(TGSkillEffectType.ColorChange)
    {
        m_positiveHero = positiveHero;
        m_passiveHero = passiveHero;
        FloatPropertyChangEffectInfo floatPropertyChangEffectInfo = (FloatPropertyChangEffectInfo)info;
        m_info = new FloatPropertyChangEffectInfo(floatPropertyChangEffectInfo);
        m_info.m_startTime += skillStartTime;
        m_info.m_endTime += skillStartTime;
    }

    public override EffectInfoBase GetEffectInfo()
    {
        return m_info;
    }

    public override void StartEffect(double time)
    {
        BattleHeroEntity hero = m_info.m_positiveHeroEffect ? m_positiveHero : m_passiveHero;

        hero.SetFloatProperty(m_info.m_propertyName, m_info.m_valueFrom);
    }

    public override void UpdateEffect(double time)
    {
        // For example, for a change between times 3.0 and 5.0, an update at 4.0 passes 0.5 as the
        // fraction.
        float value = TGCommonFunc.FloatLerp(m_info.m_valueFrom, m_info.m_valueTo, (float)((time - m_info.m_startTime) / (m_info.m_endTime - m_info.m_startTime)));

        BattleHeroEntity hero = m_info.m_positiveHeroEffect ? m_positiveHero : m_passiveHero;
        hero.SetFloatProperty(m_info.m_propertyName, value);
    }

    public override void EndEffect()
    {
        BattleHeroEntity hero = m_info.m_positiveHeroEffect ? m_positiveHero : m_passiveHero;

        hero.SetFloatProperty(m_info.m_propertyName, m_info.m_valueTo);
    }
}
