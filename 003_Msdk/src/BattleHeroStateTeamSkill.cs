/*
 * Poses a hero for a team skill. Enter places it on the ground at the configured x and z, turns it
 * to the configured yaw and idles it. UpdateState plays the configured animation once the start
 * time has passed, and Exit puts the hero back at spawn.
 */
using UnityEngine;

public class BattleHeroStateTeamSkillPara : BattleHeroStatePara
{
    public readonly TGTeamSkillCharInfo m_teamSkillCharInfo;

    public BattleHeroStateTeamSkillPara(TGTeamSkillCharInfo teamSkillCharInfo)
        : base(EBattleHeroStateType.TEAM_SKILL)
    {
        m_teamSkillCharInfo = teamSkillCharInfo;
    }
}
public class BattleHeroStateTeamSkill : BattleHeroStateBase
{
    private BattleHeroStateTeamSkillPara m_teamPara = null;
    private bool m_skillSet = false;  // 无奈的hack方式，似乎有一定的几率，循环播放怒气技时候，技能不循环了切到IDLE，所以做一个检查，设置几次技

    public BattleHeroStateTeamSkill(IHeroStateAgency stateAgency)
        : base(EBattleHeroStateType.TEAM_SKILL, stateAgency)
    {
    }

    public override void Enter(double time, BattleHeroStatePara statePara)
    {
        base.Enter(time, statePara);
        if (statePara != null && statePara is BattleHeroStateTeamSkillPara)
        {
            AnimationIDMap idMap = TGLocalDataManager.GetLocalDataMap<AnimationIDMap>();
            m_teamPara = (BattleHeroStateTeamSkillPara)statePara;
            m_heroEntity.SetPosition(new Vector3(m_teamPara.m_teamSkillCharInfo.m_posX, 0, m_teamPara.m_teamSkillCharInfo.m_posZ));
            m_heroEntity.SetRotationByEuler(new Vector3(0, m_teamPara.m_teamSkillCharInfo.m_rotY, 0));
            m_heroEntity.SetHeroSkillNow(idMap.m_animationIDMap["Idle"], time);
            m_skillSet = false;
        }
    }

    public override void UpdateState(double time)
    {
        base.UpdateState(time);

        // Runs once per entry; it requires Enter to have received a BattleHeroStateTeamSkillPara
        // so that m_teamPara is set.
        if (!m_skillSet && time - m_enterTime > m_teamPara.m_teamSkillCharInfo.m_startTime)
        {
            m_skillSet = true; // 为了之后武将模型加载出来，能设置
            
            // Clears queued skills before the team animation is set over the idle.
            m_heroEntity.ClearSkillSoon();

            m_heroEntity.SetHeroSkillNow(m_teamPara.m_teamSkillCharInfo.m_animationName, time);
        }
    }

    public override void Exit()
    {
        base.Exit();
        SetHeroAtSpawnPos();
    }
}
