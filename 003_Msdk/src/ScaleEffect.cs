/*
 * Scales one hero from m_scaleFrom to m_scaleTo across the effect's span. StartEffect applies the
 * start scale, UpdateEffect applies Vector3.Lerp by the fraction of time elapsed, and EndEffect
 * applies the end scale. The hero is picked from the attacker or the defender by
 * m_positiveHeroEffect on each call.
 */
using UnityEngine;

public class ScaleEffect : EffectBase
{
    private BattleHeroEntity m_positiveHero;
    private BattleHeroEntity m_passiveHero;
    private ScaleEffectInfo m_info;

    public ScaleEffect(EffectInfoBase info, double skillStartTime, BattleHeroEntity positiveHero, BattleHeroEntity passiveHero):base(TGSkillEffectType.Scale)
    {
        ScaleEffectInfo scaleEffectInfo= (ScaleEffectInfo)info;
        m_info = new ScaleEffectInfo(scaleEffectInfo);
        m_info.m_startTime += skillStartTime;
        m_info.m_endTime += skillStartTime;

        m_positiveHero = positiveHero;
        m_passiveHero = passiveHero;
    }

    public override EffectInfoBase GetEffectInfo()
    {
        return m_info;
    }

    public override void StartEffect(double time)
    {
        BattleHeroEntity hero = m_info.m_positiveHeroEffect ? m_positiveHero : m_passiveHero;

        hero.SetScale(m_info.m_scaleFrom);
    }

    public override void UpdateEffect(double time)
    {
        // For example, a scale from (1,1,1) to (2,2,2) over times 1.0 to 2.0 gives (1.5,1.5,1.5)
        // at time 1.5. The fraction is clamped to 0..1.
        Vector3 scale = Vector3.Lerp(m_info.m_scaleFrom, m_info.m_scaleTo, (float)((time - m_info.m_startTime) / (m_info.m_endTime - m_info.m_startTime)));
        BattleHeroEntity hero = m_info.m_positiveHeroEffect ? m_positiveHero : m_passiveHero;
        hero.SetScale(scale);
    }

    public override void EndEffect()
    {
        BattleHeroEntity hero = m_info.m_positiveHeroEffect ? m_positiveHero : m_passiveHero;

        hero.SetScale(m_info.m_scaleTo);
    }
}
