/*
 * Runs a hero's rush toward its target before an attack, then passes the same targets and skill
 * data on to the attack state. Enter reads the skill's presentation entry and sets up black-screen
 * visibility. For melee skills it also plays the rush animation and works out m_targetPos, either
 * with ComputeTarget or, against a boss, from the formation table. UpdateState lerps from
 * m_startPos to m_targetPos over m_forwardTimeLength seconds and then switches to attack. Exit
 * snaps the hero onto the target point.
 */
using UnityEngine;
using System.Collections.Generic;
using static GameClient;

public class BattleHeroStateForwardPara : BattleHeroStatePara
{
    /// <summary>
    /// Ids of the heroes hit this stage; for melee skills Enter reads index 0 as the rush target,
    /// so the list must not be empty then.
    /// </summary>
    public List<int> m_stageTargets;
    public readonly SSkillData m_skillData;
    /// <summary>
    /// Damage data keyed by target hero id; HideObj uses the keys to decide which heroes stay
    /// visible during a black screen.
    /// </summary>
    public Dictionary<int, List<DamageShowData>> m_targets;

    public BattleHeroStateForwardPara(List<int> stageTargets, Dictionary<int, List<DamageShowData>> targets, SSkillData skillData)
        : base(EBattleHeroStateType.MOVE_FORWARD)
    {
        m_stageTargets = stageTargets;
        m_targets = targets;
        m_skillData = skillData;
    }
}

public class BattleHeroStateMoveForward : BattleHeroStateBase
{
    public const float FORWARD_TIME = 0.3f;
    /// <summary>
    /// How far a target z is pulled toward zero: the result is |z| - 2.3 clamped to 0..2.3 with z's
    /// sign kept, so z = 5 gives 2.3, z = -3 gives -0.7 and z = 1 gives 0.
    /// </summary>
    public const float TARGET_DISTANCE = 2.3f;
    private BattleHeroStateForwardPara m_forwardPara = null;
    private Vector3 m_startPos;
    private Vector3 m_targetPos;
    /// <summary>
    /// Rush duration read by UpdateState; Enter resets it to FORWARD_TIME so a previous skill's
    /// rush time does not carry over.
    /// </summary>
    private float m_forwardTimeLength = 0f;

    public BattleHeroStateMoveForward(IHeroStateAgency stateAgency)
        : base(EBattleHeroStateType.MOVE_FORWARD, stateAgency)
    {
        m_forwardTimeLength = FORWARD_TIME;
    }

    public override void Enter(double time, BattleHeroStatePara statePara)
    {
        base.Enter(time, statePara);

        if (statePara != null && statePara is BattleHeroStateForwardPara)
        {
            m_forwardTimeLength = FORWARD_TIME;
            m_forwardPara = (BattleHeroStateForwardPara)statePara;
            m_startPos = m_heroEntity.GetPosition();

            TGSkillMap skillMap = TGLocalDataManager.GetLocalDataMap<TGSkillMap>();
            AnimationIDMap idMap = TGLocalDataManager.GetLocalDataMap<AnimationIDMap>();
            TGFormationMap formationMap = TGLocalDataManager.GetLocalDataMap<TGFormationMap>();

            int skillType = 0;
            if (idMap != null)
                skillType = idMap.m_animationIDMap["Generic_Rush"];
            string resID = m_forwardPara.m_skillData.skillRes_;
            if (skillMap.m_presentInfoMap.ContainsKey(resID))
            {
                TGPresentInfo presentInfo = skillMap.m_presentInfoMap[resID];

                HideObj(presentInfo.m_blackScreen);

                if (!presentInfo.m_farAttack)
                {
                    // The clamp keeps the lerp divisor positive: a configured rush time of 0
                    // becomes 0.001 s, and 25 becomes 10 s.
                    m_forwardTimeLength = Mathf.Clamp(presentInfo.m_rushTime, 0.001f, 10f);

                    skillType = presentInfo.m_positiveForwardType;
                    if (idMap != null && idMap.m_animationNameMap.ContainsKey(skillType))
                        m_heroEntity.SetHeroSkillNow(skillType, time);
                    else
                        EldaRaCore.LogError("Debug  :skillType:  " + skillType);

                    m_targetPos = ComputeTarget(m_heroEntity.m_heroID, m_forwardPara.m_stageTargets[0]);

                    // Boss-targeted skills rush to slot 3 of the target team's formation spawn
                    // positions instead, with z pulled in by TARGET_DISTANCE as in ComputeTarget.
                    if (m_forwardPara != null && m_forwardPara.m_skillData.target_type_ == (int)ESkillTargetType.SKILL_TARGET_TYPE_SELECT_ENEMY_BOSS)
                    {
                        var targetHero = BattleCharactorMgr.GetInstance().GetHero(m_forwardPara.m_stageTargets[0]);
                        if (targetHero != null)
                        {
                            var heroTeamIdx = targetHero.GetHeroEntity().m_teamIdx;
                            if(formationMap != null)
                                m_targetPos = formationMap.m_spawnPositions[(int)heroTeamIdx][3];
                            var zPost = Mathf.Clamp(Mathf.Abs(m_targetPos.z) - TARGET_DISTANCE, 0, TARGET_DISTANCE);
                            m_targetPos.z = m_targetPos.z > 0 ? zPost : -zPost;
                        }
                        else
                        {
                            EldaRaCore.LogError("Debug : 找不到武将 " + m_forwardPara.m_stageTargets[0]);
                        }
                    }
                }
                else
                {
                    // Ranged skills do not move: the target is the hero's own spawn, so Exit
                    // leaves it there, and the state goes straight to attack.
                    m_targetPos = m_heroEntity.m_spawnPosition;

                    ChangeToAttack();
                }
            }
            else
            {
                // A skill with no presentation entry is handled like a ranged one.
                m_targetPos = m_heroEntity.m_spawnPosition;

                ChangeToAttack();
            }

            // 冲锋武将头顶现台词
            m_battleUISys.ShowHeroSpeak(m_heroEntity.m_heroID);
        }
    }

    /// <summary>
    /// Does nothing when the skill is the hero's default skill. When a MY_TEAM hero uses a
    /// black-screen skill, the hero UI and scene objects are hidden, along with every other hero
    /// whose id is not a key of m_targets. In any other case the scene objects and all heroes are
    /// shown.
    /// </summary>
    private void HideObj(bool black)
    {
        // 隐藏物体
        if (m_heroEntity != null)
        {
            SSkillData defaultSkill = EldaRaCore.GetIntance().getDefaultSkill(m_heroEntity.m_heroID);
            if (defaultSkill != null && m_forwardPara != null && m_forwardPara.m_skillData != null && defaultSkill.skill_id_ != m_forwardPara.m_skillData.skill_id_)
            {
                List<BattleEntity> entityList = new List<BattleEntity>();
                List<BattleEntity> isShowList = new List<BattleEntity>();

                // 黑屏，血条消失
                if (m_heroEntity.m_teamIdx == TEAM_IDX.MY_TEAM && black)
                {
                    if (m_battleUISys != null)
                    {
                        m_battleUISys.ShowHeroUI(false);
                    }

                    if (m_stateAgency != null && m_stateAgency.GetSceneMgr() != null)
                    {
                        m_stateAgency.GetSceneMgr().ShowSceneGO(false);
                    }
                }
                else if (m_stateAgency != null && m_stateAgency.GetSceneMgr() != null)
                {
                    m_stateAgency.GetSceneMgr().ShowSceneGO(true);
                }

                Dictionary<int, BattleHero> heroDic = m_charactorMgr.GetHeros();
                if (heroDic != null)
                {
                    foreach (var heroData in heroDic)
                    {
                        BattleHeroEntity heroEntity = heroData.Value.GetHeroEntity();
                        // 屏蔽不是这次技能的对象
                        if (m_forwardPara.m_targets != null && 
                            heroEntity != null && m_heroEntity.m_teamIdx == TEAM_IDX.MY_TEAM &&
                            heroEntity.m_heroID != m_heroEntity.m_heroID &&
                            !m_forwardPara.m_targets.ContainsKey(heroEntity.m_heroID) && black)
                        {
                            entityList.Add(heroEntity);
                            heroData.Value.StateAppear(false);
                        }
                        else
                        {
                            // The caster, the targets and every hero outside the black-screen case
                            // land here; a null entity is added too and skipped by the null check
                            // below.
                            isShowList.Add(heroEntity);
                            heroData.Value.StateAppear(true);
                        }
                    }
                }

                // Entity Appear calls run only after the enumeration over the hero dictionary has
                // finished, hiding first and then showing.
                BattleEntity entity;
                for (int i = 0; i < entityList.Count; i++)
                {
                    entity = entityList[i];
                    if (entity != null)
                    {
                        entity.Appear(false);
                    }
                }

                for (int i = 0; i < isShowList.Count; i++)
                {
                    entity = isShowList[i];
                    if (entity != null)
                    {
                        entity.Appear(true);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Hands the same stage targets, damage data and skill to the attack state unchanged.
    /// </summary>
    private void ChangeToAttack()
    {
        BattleHeroStateAttackPara para =
            new BattleHeroStateAttackPara(m_forwardPara.m_stageTargets, m_forwardPara.m_targets, m_forwardPara.m_skillData);
        m_stateAgency.ChangeToState(para);
    }

    /// <summary>
    /// 返回我方武将myHeroID 面对敌方武将targetHeroID 的合适位置
    /// </summary>
    public static Vector3 ComputeTarget(int myHeroID, int targetHeroID)
    {
        // Stays at Vector3.zero when the target id is not found. Otherwise starts from the
        // target's spawn point. A beaten attach point, when present, is used as it is; only
        // without one is z pulled in by TARGET_DISTANCE, so a spawn z of 4 gives 1.7.
        Vector3 targetPos = Vector3.zero;

        var hero = BattleCharactorMgr.GetInstance().GetHero(targetHeroID);
        if (hero != null)
        {
            targetPos = hero.GetHeroEntity().m_spawnPosition;
            // 如果武将有打击点，就用打击点
            var hitPos = hero.GetHeroEntity().GetEffectAttachPoint(EffectAttachPoint.POSITION_BEATEN);
            if (hitPos != null)
            {
                targetPos = hitPos.position;
            }
            else
            {
                var zPost = Mathf.Clamp(Mathf.Abs(targetPos.z) - TARGET_DISTANCE, 0, TARGET_DISTANCE);
                targetPos.z = targetPos.z > 0 ? zPost : -zPost;
            }
        }

        return targetPos;
    }

    public override void UpdateState(double time)
    {
        base.UpdateState(time);

        // Once elapsed time passes the rush length the state switches to attack; before that the
        // lerp fraction elapsed / length runs 0 to 1, so 0.15 s into a 0.3 s rush puts the hero
        // halfway.
        if (time - m_enterTime > m_forwardTimeLength)
        {
            ChangeToAttack();
        }
        else
        {
            Vector3 localPos = m_heroEntity.GetPosition();

            if (Vector3.Distance(localPos, m_targetPos) > float.Epsilon && !m_heroEntity.m_isBoss)  //BOSS不需要调整自己朝向，因为Y轴有问题
            {
                m_heroEntity.SetLookAtTarget(m_targetPos);
            }

            m_heroEntity.SetPosition(Vector3.Lerp(m_startPos, m_targetPos, (float)(time - m_enterTime) / m_forwardTimeLength));
        }
    }

    public override void Exit()
    {
        base.Exit();

        // Places the hero exactly on the target even when the last update stopped short of
        // fraction 1, then resets its rotation with SetRotationInitiate.
        m_heroEntity.SetPosition(m_targetPos);
        m_heroEntity.SetRotationInitiate();
    }
}
