/*
 * Handles the target's side of an attack. Enter works out how long the attacker needs before this
 * hit lands, from the skill's hit event timing for the damage stage plus any prepare and rush
 * times. It then queues the hurt animation and attack type to start after that delay. When the
 * attack-end command arrives, NextState chooses a death or idle animation from the skill config
 * and switches state based on whether the hero is dead. Exit resets the rotation.
 */
using UnityEngine;
using static GameClient;
using System.Collections.Generic;

/// <summary>
/// Carries the attacker's ID, the skill used and this target's damage entries.
/// </summary>
public class BattleHeroStateBeAttackedPara : BattleHeroStatePara
{
    public readonly int m_attackerID;
    public readonly SSkillData m_skillData;
    public readonly List<DamageShowData> m_damages;
    public BattleHeroStateBeAttackedPara(int attackHeroID, SSkillData skill_data, List<DamageShowData> damage)
        : base(EBattleHeroStateType.BE_ATTACKED)
    {
        m_attackerID = attackHeroID;
        m_skillData = skill_data;
        m_damages = damage;
    }
}

public class BattleHeroStateBeAttacked : BattleHeroStateBase
{
    public BattleHeroStateBeAttacked(IHeroStateAgency stateAgency) : base(EBattleHeroStateType.BE_ATTACKED, stateAgency)
    {
    }

    public override void Enter(double time, BattleHeroStatePara statePara)
    {
        base.Enter(time, statePara);

        double waitTime = 0.0;

        if (statePara != null && statePara is BattleHeroStateBeAttackedPara)
        {
            m_attackedPara = (BattleHeroStateBeAttackedPara)statePara;

            TGSkillInfoContainer skillInfoMap = TGLocalDataManager.GetLocalDataMap<TGSkillInfoContainer>();
            TGSkillMap skillMap = TGLocalDataManager.GetLocalDataMap<TGSkillMap>();

            // Only the first damage entry sets the hit part and the stage. An empty list leaves
            // nothing queued, so the hero keeps its previous animation until the attack ends.
            if (0 < m_attackedPara.m_damages.Count && null != m_attackedPara.m_damages[0])
            {
                m_heroEntity.SetHitPart(m_attackedPara.m_damages[0].damage_info_.target_part_);

                // stage_id_ counts from 1, so it is shifted to index the list of hit effects.
                int stageIdx = m_attackedPara.m_damages[0].stage_id_ - 1;
                string skillName = m_attackedPara.m_skillData.skillRes_;

                List<HitEffectInfo> hitEffectInfoList = new List<HitEffectInfo>();
                if (skillInfoMap.m_skillInfoMap.ContainsKey(skillName))
                {
                    TGSkillEventInfo skillEventInfo = skillInfoMap.m_skillInfoMap[skillName];

                    for (int i = 0; i < skillEventInfo.m_effectList.Count; ++i)
                    {
                        EffectInfoBase e = skillEventInfo.m_effectList[i];
                        if (e.m_effectType == TGSkillEffectType.Hit)
                        {
                            HitEffectInfo hitEff = (HitEffectInfo)e;
                            hitEffectInfoList.Add(hitEff);
                        }
                    }

                    // Example with two hit effects: stage 3 gives index 2, which is clamped to 2,
                    // fails the bounds check and leaves a wait of 0. Stage 0 gives -1, which is
                    // clamped to 0 and uses the first hit.
                    stageIdx = Mathf.Clamp(stageIdx, 0, hitEffectInfoList.Count);
                    if (stageIdx < hitEffectInfoList.Count)
                    {
                        waitTime = hitEffectInfoList[stageIdx].m_startTime;
                    }
                }

                if (skillMap.m_presentInfoMap.ContainsKey(skillName))
                {

                    TGPresentInfo attackPresentInfo = skillMap.m_presentInfoMap[skillName];

                    // Adds the prepare time unless the black-screen prepare is being skipped. This
                    // is the same test that arms the attacker's skip timer.
                    if (attackPresentInfo.m_needPrepare && attackPresentInfo.m_prepareTime > 0)
                    {
                        if (!attackPresentInfo.m_prepareBlackScreen || !EldaRaCore.GetIntance().GetDataMgr().GetSkipHeroOp())
                        {
                            waitTime += attackPresentInfo.m_prepareTime;
                        }
                    }

                    // Rush time applies only to melee skills, where the attacker has to run in
                    // first.
                    if (!attackPresentInfo.m_farAttack && attackPresentInfo.m_rushTime > 0)
                    {
                        waitTime += attackPresentInfo.m_rushTime;
                    }

                    int skillType = attackPresentInfo.m_passiveAttackedType;
                    // Example wait: a hit start of 0.4, prepare of 1.0 and rush of 0.3 queue the
                    // hurt animation 1.7 after the current time. No hurt animation is queued when
                    // the boss skill type is 1, there is a single damage entry, and its result is
                    // 1.
                    if (1 != attackPresentInfo.m_passiveBossSkillType || 1 != m_attackedPara.m_damages.Count || 1 != m_attackedPara.m_damages[0].damage_info_.damage_result_)
                    {
                        m_heroEntity.SetHeroSkillSoon(skillType, time, waitTime);
                        m_heroEntity.SetHeroAttackTypeSoon(attackPresentInfo.m_passiveBossSkillType, time, waitTime);
                    }
                }
            }
        }
    }

    public override void Exit()
    {
        base.Exit();
        m_heroEntity.SetRotationInitiate();
    }

    /// <summary>
    /// Reads the "Idle" and "Generic_Dead" entries through the indexer, so both names must exist in
    /// the animation map. Relies on m_attackedPara from Enter for the boss test.
    /// </summary>
    private void NextState(SSkillData skillData)
    {
        string skillName = skillData.skillRes_;
        TGSkillMap skillMap = TGLocalDataManager.GetLocalDataMap<TGSkillMap>();
        AnimationIDMap animIDMap = TGLocalDataManager.GetLocalDataMap<AnimationIDMap>();

        int idleSkillType = animIDMap.m_animationIDMap["Idle"];
        int deadSkillType = animIDMap.m_animationIDMap["Generic_Dead"];
        if (skillMap.m_presentInfoMap.ContainsKey(skillName))
        {
            TGPresentInfo attackPresentInfo = skillMap.m_presentInfoMap[skillName];
            // With skill config present, the death animation always comes from the config. The
            // idle animation is replaced only under the same condition that allowed the hurt
            // animation.
            deadSkillType = attackPresentInfo.m_passiveDeadType;
            if (1 != attackPresentInfo.m_passiveBossSkillType || 1 != m_attackedPara.m_damages.Count || 1 != m_attackedPara.m_damages[0].damage_info_.damage_result_)
            {
                idleSkillType = attackPresentInfo.m_passiveIdleType;
            }
        }
        if (m_heroEntity.GetIsDead())
        {
            BattleHeroStatePara statePara1 = new BattleHeroStateDeadPara(deadSkillType);
            m_stateAgency.ChangeToState(statePara1);
        }
        else
        {
            BattleHeroStatePara statePara1 = new BattleHeroStateIdlePara(idleSkillType);
            m_stateAgency.ChangeToState(statePara1);
        }
    }

    /// <summary>
    /// Any attack-end command moves the hero on, whatever the source and target IDs.
    /// </summary>
    public override void HandleAttackEndCmd(int srcID, int targetID, SSkillData skillData)
    {
        NextState(skillData);
    }

    private BattleHeroStateBeAttackedPara m_attackedPara;
}
