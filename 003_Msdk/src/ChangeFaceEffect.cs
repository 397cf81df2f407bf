/*
 * Switches the chosen hero's face for the span of the effect. The constructor picks the hero once
 * from m_positiveHeroEffect. StartEffect sets the configured face, and EndEffect sets
 * FaceMap.FaceType.Default rather than restoring any earlier face.
 */
using UnityEngine;

public class ChangeFaceEffect : EffectBase
{
    private ChangeFaceEffectInfo m_info;
    private BattleHeroEntity m_targetHero;

    public ChangeFaceEffect(EffectInfoBase info, double skillStartTime, BattleHeroEntity positiveHero, BattleHeroEntity passiveHero):base(TGSkillEffectType.ChangeFace)
    {
        ChangeFaceEffectInfo changeFaceInfo = (ChangeFaceEffectInfo)info;
        m_info = new ChangeFaceEffectInfo(changeFaceInfo);
        m_info.m_startTime += skillStartTime;
        m_info.m_endTime += skillStartTime;

        m_targetHero = m_info.m_positiveHeroEffect ? positiveHero : passiveHero;
    }

    public override EffectInfoBase GetEffectInfo()
    {
        return m_info;
    }

    public override void StartEffect(double time)
    {
        m_targetHero.SetFace(m_info.m_face);
    }

    public override void UpdateEffect(double time)
    {
    }

    public override void EndEffect()
    {
        m_targetHero.SetFace(FaceMap.FaceType.Default);
    }
}
