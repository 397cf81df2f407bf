/*
 * Holds a hide effect's info, with its start and end times moved onto the skill's timeline and
 * exposed through GetEffectInfo. Its start, update and end steps change nothing, and the
 * constructor stores none of the managers or heroes it receives.
 */
using UnityEngine;

public class HideEffect : EffectBase
{
    private HideEffectInfo m_info;

    public HideEffect(EffectInfoBase info, double skillStartTime, BattleSceneMgr sceneMgr, BattleCharactorMgr charactorMgr,BattleHeroEntity positiveHero, BattleHeroEntity passiveHero, BattleUIMgr battleUISys)
        : base(TGSkillEffectType.Hide)
    {
        HideEffectInfo hideInfo = (HideEffectInfo)info;
        m_info = new HideEffectInfo(hideInfo);
        m_info.m_startTime += skillStartTime;
        m_info.m_endTime += skillStartTime;
    }

    public override EffectInfoBase GetEffectInfo()
    {
        return m_info;
    }

    public override void StartEffect(double time)
    {
    }

    public override void UpdateEffect(double time)
    {
        
    }

    public override void EndEffect()
    {
    }

   
}
