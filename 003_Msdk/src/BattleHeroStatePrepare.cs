/*
 * Holds a hero in a wind-up before a skill, then passes the same targets and skill to the forward
 * state. Enter reads the skill's presentation entry. Skills that need preparation play the prepare
 * animation for m_prepareTime seconds; the rest move on to forward at once. If the prepare also
 * uses a black screen, the buff panel is closed, all hero colliders are disabled and, for a
 * non-default skill, other heroes and the scene objects are hidden. The data manager's skip flag
 * instead sends the hero straight to forward. Exit turns every hero's collider back on.
 */
using UnityEngine;
using System.Collections.Generic;
using static GameClient;

public class BattleHeroStatePreparePara : BattleHeroStatePara
{
    public List<int> m_stageTargets;
    public readonly SSkillData m_skillData;
    public Dictionary<int, List<DamageShowData>> m_targets;

    public BattleHeroStatePreparePara(List<int> stageTargets, Dictionary<int, List<DamageShowData>> targets, SSkillData skillData)
        : base(EBattleHeroStateType.PREPARE)
    {
        m_stageTargets = stageTargets;
        m_targets = targets;
        m_skillData = skillData;
    }
}

public class BattleHeroStatePrepare : BattleHeroStateBase
{
    private BattleHeroStatePreparePara m_para = null;
    /// <summary>
    /// Seconds UpdateState waits before moving on; -1 marks a state that has already switched or
    /// never waits, so the switch happens only once.
    /// </summary>
    private double m_prepareLength = 0;

    public BattleHeroStatePrepare(IHeroStateAgency stateAgency)
        : base(EBattleHeroStateType.PREPARE, stateAgency)
    {
    }

    public override void Enter(double time, BattleHeroStatePara statePara)
    {
        base.Enter(time, statePara);

        // Reset on every entry so a wait from an earlier skill is not reused.
        m_prepareLength = 0;
        if (statePara != null && statePara is BattleHeroStatePreparePara)
        {
            m_para = (BattleHeroStatePreparePara)statePara;

            TGSkillMap skillMap = TGLocalDataManager.GetLocalDataMap<TGSkillMap>();
            
            AnimationIDMap idMap = TGLocalDataManager.GetLocalDataMap<AnimationIDMap>();
            int skillType = idMap.m_animationIDMap["Idle"];
            string resID = m_para.m_skillData.skillRes_;
            if (skillMap.m_presentInfoMap.ContainsKey(resID))
            {
                TGPresentInfo presentInfo = skillMap.m_presentInfoMap[resID];

                if (presentInfo.m_needPrepare && presentInfo.m_prepareBlackScreen)
                {
                    // With the skip flag set, the hero leaves before the prepare animation,
                    // ClearSkillSoon and the hiding steps run.
                    if (EldaRaCore.GetIntance().GetDataMgr().GetSkipHeroOp())
                    {
                        ChangeToForward();
                        return;
                    }
                    else
                    {
                        HideObj();
                        m_battleUISys.ShowBuffPanel(false);

                        var heroDic = BattleCharactorMgr.GetInstance().GetHeros();
                        if (heroDic == null)
                            heroDic = new Dictionary<int, BattleHero>();
                        // Colliders are disabled for every hero, the caster included; Exit
                        // re-enables them all.
                        var heroEnum = heroDic.GetEnumerator();
                        while (heroEnum.MoveNext())
                        {
                            heroEnum.Current.Value.EnableCollider(false);
                        }
                    }
                }

                m_heroEntity.ClearSkillSoon();

                if (presentInfo.m_needPrepare)
                {
                    skillType = skillMap.m_presentInfoMap[resID].m_positivePrepareType;
                    m_heroEntity.SetHeroSkillNow(skillType, time);
                    // For example, a prepare time of 0.5 moves on at the first update more than
                    // 0.5 s after entry.
                    m_prepareLength = presentInfo.m_prepareTime;
                }
                else
                {
                    m_prepareLength = -1;
                    ChangeToForward();
                }
            }
            else
            {
                m_prepareLength = -1;
                ChangeToForward();
            }
        }
    }

    private void ChangeToForward()
    {
        var para =
            new BattleHeroStateForwardPara(m_para.m_stageTargets, m_para.m_targets, m_para.m_skillData);
        m_stateAgency.ChangeToState(para);
    }

    /// <summary>
    /// Hides the hero UI, the scene objects and every hero except the caster, but only when the
    /// skill is not the hero's default skill.
    /// </summary>
    private void HideObj()
    {
        SSkillData defaultSkill = EldaRaCore.GetIntance().getDefaultSkill(m_heroEntity.m_heroID);
        if (defaultSkill != null && defaultSkill.skill_id_ != m_para.m_skillData.skill_id_)
        {
            // 血条消失
            if (m_battleUISys != null)
            {
                m_battleUISys.ShowHeroUI(false);
            }

            List<BattleEntity> entityList = new List<BattleEntity>();

            m_stateAgency.GetSceneMgr().ShowSceneGO(false);


            Dictionary<int, BattleHero> heroDic = m_charactorMgr.GetHeros();
            if (heroDic == null)
                heroDic = new Dictionary<int, BattleHero>();

            var heroEnum = heroDic.GetEnumerator();
            while (heroEnum.MoveNext())
            {
                BattleHeroEntity heroEntity = heroEnum.Current.Value.GetHeroEntity();

                if (heroEntity != null && heroEntity.m_heroID != m_heroEntity.m_heroID)
                {
                    entityList.Add(heroEntity);
                    heroEnum.Current.Value.StateAppear(false);
                }
            }
            // Entity Appear(false) runs after the enumeration over the hero dictionary has
            // finished.
            for (int i = 0; i < entityList.Count; i++)
            {
                entityList[i].Appear(false);
            }
        }
    }

    public override void UpdateState(double time)
    {
        // Setting -1 before switching keeps later updates from calling ChangeToForward again.
        if (m_prepareLength >= 0 && time - m_enterTime > m_prepareLength)
        {
            m_prepareLength = -1;
            ChangeToForward();
        }
    }

    public override void Exit()
    {
        var heroDic = BattleCharactorMgr.GetInstance().GetHeros();
        if (heroDic != null)
        {
            var heroEnum = heroDic.GetEnumerator();
            while (heroEnum.MoveNext())
            {
                heroEnum.Current.Value.EnableCollider(true);
            }
        }
        base.Exit();
    }
}
