/*
 * Runs a hero's attack state. On entry it reads the skill's presentation settings, starts the
 * attack animation, turns toward the first stage target, and passes the attacker, that target and
 * every other target still on the field to the effect manager. When the attacker's show ends,
 * ChangeToBack removes the stage target just hit. It then moves on to the next target if the skill
 * hits targets in a chain, or sends the hero back. A timer in UpdateState can skip the attack show
 * after the configured attack length. Exit makes the UI, the scene and every hero visible again
 * and resets the hero's rotation.
 */
using UnityEngine;
using static GameClient;
using System.Collections.Generic;

/// <summary>
/// Carries the attack state's inputs: ordered stage targets, damage entries keyed by target hero
/// ID, and the skill data.
/// </summary>
public class BattleHeroStateAttackPara : BattleHeroStatePara
{
    public BattleHeroStateAttackPara(List<int> stageTargets, Dictionary<int, List<DamageShowData>> targets, SSkillData skillData)
        : base(EBattleHeroStateType.ATTACK)
    {
        m_stageTargets = stageTargets;
        m_skillData = skillData;
        m_targets = targets;
    }

    /// <summary>
    /// Not readonly because ChangeToBack removes entries from the front. The same list object is
    /// then passed on to the forward state, so the attack and forward states share it.
    /// </summary>
    public List<int> m_stageTargets;
    public readonly Dictionary<int, List<DamageShowData>> m_targets;
    public readonly SSkillData m_skillData;
    public readonly int m_skillLevel;
}

public class BattleHeroStateAttack : BattleHeroStateBase
{
    public BattleHeroStateAttack(IHeroStateAgency stateAgency) : base(EBattleHeroStateType.ATTACK, stateAgency)
    {
        m_targets = new List<BattleHeroEntity>();
    }

    public override void Enter(double time, BattleHeroStatePara statePara)
    {
        base.Enter(time, statePara);

        // A missing or wrong parameter type only logs an error, and the state stays entered with
        // no animation or effects.
        if (statePara != null && statePara is BattleHeroStateAttackPara)
        {
            m_attackPara = (BattleHeroStateAttackPara)statePara;
            if (null != m_attackPara.m_skillData)
            {
                TGSkillMap skillMap = TGLocalDataManager.GetLocalDataMap<TGSkillMap>();
                AnimationIDMap animIDMap = TGLocalDataManager.GetLocalDataMap<AnimationIDMap>();
                TGSkillInfoContainer skillInfoMap = TGLocalDataManager.GetLocalDataMap<TGSkillInfoContainer>();

                string skillName = m_attackPara.m_skillData.skillRes_;

                if (skillMap.m_presentInfoMap.ContainsKey(skillName))
                {
                    TGPresentInfo attackPresentInfo = skillMap.m_presentInfoMap[skillName];

                    // The skip timer is armed only for skills with a black-screen prepare step
                    // while the skip option is on. Otherwise m_remainAttackTime stays at its -1
                    // start value, or at the -1 that UpdateState sets after firing, and the timer
                    // does nothing.
                    if (attackPresentInfo.m_needPrepare && attackPresentInfo.m_prepareBlackScreen && EldaRaCore.GetIntance().GetDataMgr().GetSkipHeroOp())
                    {
                        m_remainAttackTime = attackPresentInfo.m_attackLength;
                    }

                    // Needs at least one stage target, because an empty list throws here. A target
                    // missing from the character manager stops Enter before the animation, facing
                    // and effects.
                    BattleHero stageTargetHero = BattleCharactorMgr.GetInstance().GetHero(m_attackPara.m_stageTargets[0]);
                    if (null == stageTargetHero)
                    {
                        EldaRaCore.LogError(m_attackPara.m_stageTargets[0] + "    targetHero==null,要攻击目标不存在");
                        return;
                    }

                    int skillType = attackPresentInfo.m_positiveAttackType;
                    // The animation starts only when its type has an entry in the animation name
                    // map. Otherwise only an error is logged.
                    if (animIDMap.m_animationNameMap.ContainsKey(skillType))
                    {
                        m_heroEntity.SetHeroSkillNow(skillType, time);
                    }
                    else
                    {
                        EldaRaCore.LogError("Debug  :skillType:  " + skillType);
                    }

                    // The hero turns toward the target for single-target or melee skills. Bosses
                    // turn only when the skill's config asks for it.
                    if (m_attackPara.m_targets.Count == 1 || !attackPresentInfo.m_farAttack)
                    {
                        if (!m_heroEntity.m_isBoss || attackPresentInfo.m_lookAtTarget)
                        {
                            m_heroEntity.SetLookAtTarget(stageTargetHero.GetHeroEntity().GetPosition());
                        }
                    }

                    // Effects play only for skills that have event info. A skill with only
                    // presentation info still animates but shows no effects.
                    if (skillInfoMap.m_skillInfoMap.ContainsKey(skillName))
                    {
                        EffectMgr effectMgr = EldaRaCore.GetIntance().GetEffectMgr();

						// m_targets is reused across attacks, so it is cleared first. Target IDs
						// with no hero in the character manager are skipped, which means the
						// effect list can be shorter than the damage dictionary.
						m_targets.Clear();
                        foreach (var elem in m_attackPara.m_targets)
                        {
                            BattleHero hero = m_charactorMgr.GetHero(elem.Key);
                            if (null != hero)
                            {
                                m_targets.Add(hero.GetHeroEntity());
                            }
                        }
						
                        if (null != effectMgr)
                        {
                            effectMgr.SkillHappend(m_heroEntity, stageTargetHero.GetHeroEntity(), m_targets, m_attackPara.m_skillData, time);							
                        }						
                    }
                }
            }
            else
            {
                EldaRaCore.LogError("Debug  :m_attackPara.m_skillData");
            }
        }
        else
        {
            EldaRaCore.LogError("Debug  :statePara");
        }
    }

    /// <summary>
    /// Restores visibility after an attack: hero UI, scene objects, then every hero's appear state.
    /// A null hero dictionary is treated as empty, and null entities are skipped when calling
    /// Appear.
    /// </summary>
    private void ShowObj()
    {
        if (null != m_battleUISys)
        {
            m_battleUISys.ShowHeroUI(true);
        }

        List<BattleEntity> needShowEntities = new List<BattleEntity>();
        if (null != m_stateAgency && null != m_stateAgency.GetSceneMgr())
        {
            m_stateAgency.GetSceneMgr().ShowSceneGO(true);
        }

        Dictionary<int, BattleHero> heroDic = m_charactorMgr.GetHeros();
        if (null == heroDic)
        {
            heroDic = new Dictionary<int, BattleHero>();
        }
        foreach (KeyValuePair<int, BattleHero> elem in heroDic)
        {
            BattleHero hero = elem.Value;
            needShowEntities.Add(hero.GetHeroEntity());
            hero.StateAppear(true);
        }

        for (int i = 0; i < needShowEntities.Count; ++i)
        {
            BattleEntity entity = needShowEntities[i];
            if (null != entity)
            {
                entity.Appear(true);
            }
        }
    }

    /// <summary>
    /// Fires once per armed attack. Example: entered at 10.0 with an attack length of 2.5, the
    /// first update after 12.5 sends "skipShowAttack", then -1 disables the check.
    /// </summary>
    public override void UpdateState(double time)
    {
        base.UpdateState(time);

        if (m_remainAttackTime > 0 && (time - m_enterTime > m_remainAttackTime))
        {
            EldaRaCore.HandleGMCmd("skipShowAttack");
            m_remainAttackTime = -1;
        }
    }

    /// <summary>
    /// Picks the next state after the attacker finishes. Example: stage targets [5, 7] with
    /// eagleHit set become [7] and lead to a forward move toward 7. Targets [5] become empty and
    /// lead to the back state.
    /// </summary>
    private void ChangeToBack()
    {
        TGSkillMap skillMap = TGLocalDataManager.GetLocalDataMap<TGSkillMap>();

        m_attackPara.m_stageTargets.RemoveAt(0);
        string skillName = m_attackPara.m_skillData.skillRes_;
        // Moving back is the default. It also applies when the skill has no presentation info.
        BattleHeroStatePara backStatePara = new BattleHeroStateBackPara(m_attackPara.m_skillData);
        if (skillMap.m_presentInfoMap.ContainsKey(skillName))
        {
            TGPresentInfo attackPresentInfo = skillMap.m_presentInfoMap[skillName];
            if (0 < m_attackPara.m_stageTargets.Count && attackPresentInfo.m_eagleHit)
            {
                backStatePara = new BattleHeroStateForwardPara(m_attackPara.m_stageTargets, m_attackPara.m_targets, m_attackPara.m_skillData);
            }
        }
        m_stateAgency.ChangeToState(backStatePara);
    }

    public override void Exit()
    {
        base.Exit();

        ShowObj();

        m_heroEntity.SetRotationInitiate();
    }

    /// <summary>
    /// Empty on purpose: the attacker leaves this state through ShowAttackerEndCmd, not through the
    /// per-target attack-end command.
    /// </summary>
    public override void HandleAttackEndCmd(int srcID, int targetID, SSkillData skillData)
    {
    }

    public override void ShowAttackerEndCmd(SSkillData skillData)
    {
        ChangeToBack();
    }


    private BattleHeroStateAttackPara m_attackPara;
    private List<BattleHeroEntity> m_targets;
    /// <summary>
    /// In seconds from m_enterTime. A value of -1 or below means no pending skip.
    /// </summary>
    private float m_remainAttackTime = -1;
}
