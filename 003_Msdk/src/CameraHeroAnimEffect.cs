/*
 * Drives the camera with an animation tied to one hero during a skill, with the timing shifted by
 * the skill start. StartEffect picks the attacker or the defender by m_positiveHeroEffect. If the
 * gate below passes, it attaches the camera to that hero and plays the named animation. EndEffect
 * repeats the same choice and gate before it detaches, so detaching happens only when attaching
 * did.
 */
using UnityEngine;
public class CameraHeroAnimEffect : EffectBase
{
    private  CameraHeroAnimEffectInfo m_info;
    private BattleHeroEntity m_positiveHero;
    private  BattleHeroEntity m_passiveHero;
    private TGCameraMgr m_cameraMgr;

    public CameraHeroAnimEffect(EffectInfoBase info, double skillStartTime, TGCameraMgr cameraMgr, BattleHeroEntity positiveHero , BattleHeroEntity passiveHero):base(TGSkillEffectType.CameraHeroAnim)
    {
        CameraHeroAnimEffectInfo cameraHeroInfo = (CameraHeroAnimEffectInfo)info;
        m_info = new CameraHeroAnimEffectInfo(cameraHeroInfo);
        m_info.m_startTime += skillStartTime;
        m_info.m_endTime += skillStartTime;

        m_positiveHero = positiveHero;
        m_passiveHero = passiveHero;
        m_cameraMgr = cameraMgr;
    }

    public override EffectInfoBase GetEffectInfo()
    {
        return m_info;
    }

    public override void StartEffect(double time)
    {
        if (m_cameraMgr != null)
        {
            BattleHeroEntity hero = m_info.m_positiveHeroEffect? m_positiveHero: m_passiveHero;
            // The gate passes for heroes on the local team, for any hero when m_enemyActive is
            // set, or for a boss when m_bossActive is set. For example, an enemy that is not a
            // boss, with both flags off, leaves the camera alone.
            if(hero.m_teamIdx == TEAM_IDX.MY_TEAM || m_info.m_enemyActive || (m_info.m_bossActive && hero.m_isBoss))
            {
                m_cameraMgr.AttachToHero(hero);
                m_cameraMgr.PlayAnimation(m_info.m_animationName);
            }
        }
    }

    public override void UpdateEffect(double time)
    {
    
    }

    public override void EndEffect()
    {
        if (m_cameraMgr != null)
        {
            BattleHeroEntity hero = m_info.m_positiveHeroEffect ? m_positiveHero : m_passiveHero;
            if (hero.m_teamIdx == TEAM_IDX.MY_TEAM || m_info.m_enemyActive || (m_info.m_bossActive && hero.m_isBoss))
            {
                m_cameraMgr.DetachFromHero();
            }
        }
    }
}
