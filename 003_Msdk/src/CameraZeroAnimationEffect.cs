/*
 * Plays a named zero animation on the camera when the attacking hero qualifies: a MY_TEAM hero
 * does, an enemy does only when m_enemyActive is set, and a boss does when m_bossActive is set.
 * StartEffect and EndEffect test the same condition, so a stop follows a play as long as the
 * hero's team and boss flag do not change in between.
 */
using UnityEngine;
public class CameraZeroAnimationEffect : EffectBase
{
    CameraZeroAnimationEffectInfo m_info;
    BattleHeroEntity m_positiveHero;
    TGCameraMgr m_cameraMgr;
    public CameraZeroAnimationEffect(EffectInfoBase info, double skillStartTime, TGCameraMgr cameraMgr, BattleHeroEntity positiveHero, BattleHeroEntity passiveHero)
        : base(TGSkillEffectType.CameraZero)
    {

        CameraZeroAnimationEffectInfo zeroInfo = info as CameraZeroAnimationEffectInfo;
        m_info = new CameraZeroAnimationEffectInfo(zeroInfo);
        m_info.m_startTime += skillStartTime;
        m_info.m_endTime += skillStartTime;
        m_cameraMgr = cameraMgr;
        m_positiveHero = positiveHero;
    }

    public override EffectInfoBase GetEffectInfo()
    {
        return m_info;
    }

    public override void StartEffect(double time)
    {

        if (m_positiveHero.m_teamIdx == TEAM_IDX.MY_TEAM || m_info.m_enemyActive || (m_info.m_bossActive && m_positiveHero.m_isBoss))
        {
            // The second argument tells the camera manager whether the attacker is on MY_TEAM.
            m_cameraMgr.PlayZeroAnimation(m_info.m_animationName, m_positiveHero.m_teamIdx == TEAM_IDX.MY_TEAM);
        }

    }

    public override void UpdateEffect(double time) {  }

    public override void EndEffect() 
    {
        if (m_positiveHero.m_teamIdx == TEAM_IDX.MY_TEAM || m_info.m_enemyActive || (m_info.m_bossActive && m_positiveHero.m_isBoss))
        {
            m_cameraMgr.StopZeroAnimation();
        }
    }
}
