/*
 * Attaches the camera to a hero's bone, with a given field of view, for the span of a skill
 * effect. StartEffect chooses the attacker or the defender by m_positiveHeroEffect and attaches
 * only when the team, enemy or boss condition holds. EndEffect detaches from the bone without
 * checking that condition.
 */
using UnityEngine;

public class CameraHeroBoneEffect:EffectBase
{
    private CameraHeroBoneEffectInfo m_info;
    private BattleHeroEntity m_positiveHero;
    private  BattleHeroEntity m_passiveHero;
    private TGCameraMgr m_cameraMgr;

    public CameraHeroBoneEffect(EffectInfoBase info, double skillStartTime,BattleHeroEntity positiveHero , BattleHeroEntity passiveHero, TGCameraMgr cameraMgr):base(TGSkillEffectType.CameraHeroBone)
    {
        m_positiveHero = positiveHero;
        m_passiveHero = passiveHero;
        CameraHeroBoneEffectInfo cameraHeroBoneInfo = (CameraHeroBoneEffectInfo)info;
        m_info = new CameraHeroBoneEffectInfo(cameraHeroBoneInfo);
        m_info.m_startTime += skillStartTime;
        m_info.m_endTime += skillStartTime;

        m_cameraMgr = cameraMgr;
    }

    public override void StartEffect(double time)
    {
        BattleHeroEntity hero = m_info.m_positiveHeroEffect ? m_positiveHero : m_passiveHero;
        // Passes for a hero on the local team, whenever m_enemyActive is set, or when m_bossActive
        // is set and the defender is a boss.
        if(hero.m_teamIdx == TEAM_IDX.MY_TEAM || m_info.m_enemyActive || (m_info.m_bossActive && m_passiveHero.m_isBoss))
            m_cameraMgr.AttachToHeroBone(hero,m_info.m_fov);
    }

    public override void UpdateEffect(double time)
    {
        
    }

    public override void EndEffect()
    {
        BattleHeroEntity hero = m_info.m_positiveHeroEffect ? m_positiveHero : m_passiveHero;
        m_cameraMgr.DetachFromHeroBone();
    }

    public override EffectInfoBase GetEffectInfo()
    {
        return m_info;
    }
}
