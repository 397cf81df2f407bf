/*
 * Fades a shader colour on one hero from a start colour to an end colour across the effect's span.
 * StartEffect sets the start colour. UpdateEffect blends the two by the fraction of time elapsed
 * between the shifted start and end times. EndEffect sets the end colour, so the final value is
 * exact even if no update fell on the end time.
 */
using UnityEngine;

public class ColorChangeEffect : EffectBase
{
    private BattleHeroEntity m_positiveHero;
    private BattleHeroEntity m_passiveHero;
    private ColorChangeEffectInfo m_info;

    public ColorChangeEffect(EffectInfoBase info, double skillStartTime, BattleHeroEntity positiveHero, BattleHeroEntity passiveHero):base(TGSkillEffectType.ColorChange)
    {
        ColorChangeEffectInfo colorChangeEffectInfo = (ColorChangeEffectInfo)info;
        m_info = new ColorChangeEffectInfo(colorChangeEffectInfo);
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
        BattleHeroEntity hero = m_info.m_positiveHeroEffect? m_positiveHero : m_passiveHero;
 
        hero.SetColor(m_info.m_propertyName, m_info.m_colorFrom, false);
    }

    public override void UpdateEffect(double time)
    {
        // Only red, green and blue are blended; the Color built below has alpha 1.
        Vector3 from = new Vector3(m_info.m_colorFrom.r, m_info.m_colorFrom.g,m_info.m_colorFrom.b);
        Vector3 to = new Vector3(m_info.m_colorTo.r, m_info.m_colorTo.g, m_info.m_colorTo.b);

        // For example, start 10.5, end 11.5 and time 11.0 give 0.5, halfway between the colours.
        // Vector3.Lerp clamps the fraction to 0..1.
        Vector3 colors = Vector3.Lerp(from, to, (float)((time - m_info.m_startTime)/(m_info.m_endTime - m_info.m_startTime)));

        BattleHeroEntity hero = m_info.m_positiveHeroEffect ? m_positiveHero : m_passiveHero;
        hero.SetColor(m_info.m_propertyName, new Color(colors.x,colors.y,colors.z), false);
    }

    public override void EndEffect()
    {
        BattleHeroEntity hero = m_info.m_positiveHeroEffect ? m_positiveHero : m_passiveHero;
        
        hero.SetColor(m_info.m_propertyName,m_info.m_colorTo, false);
    }
}
