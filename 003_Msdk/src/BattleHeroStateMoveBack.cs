/*
 * Moves a hero from where it stands back to its spawn point after an attack, then hands control to
 * the idle state or, if the hero has died, the dead state. Enter picks the retreat animation from
 * the skill's presentation entry. For melee skills, UpdateState lerps the hero home over BACK_TIME
 * seconds. Ranged skills and skills with no entry snap to spawn and switch state at once. Exit
 * re-pins the hero at spawn and asks the battle UI to show the rage gain.
 */
using UnityEngine;

public class BattleHeroStateMoveBack : BattleHeroStateBase
{
    /// <summary>
    /// Duration of the return lerp in seconds; with 0.15, an update 0.075 s after entry puts the
    /// hero halfway between m_startPos and spawn.
    /// </summary>
    public const float BACK_TIME = 0.15f;
    private BattleHeroStateBackPara m_backPara = null;
    private Vector3 m_startPos;

    public BattleHeroStateMoveBack(IHeroStateAgency stateAgency)
        : base(EBattleHeroStateType.MOVE_BACK, stateAgency)
    {
        m_stateAgency = stateAgency;
    }

    public override void Enter(double time, BattleHeroStatePara statePara)
    {
        base.Enter(time, statePara);

        if (statePara != null && statePara is BattleHeroStateBackPara)
        {
            TGSkillMap skillMap = TGLocalDataManager.GetLocalDataMap<TGSkillMap>();
            AnimationIDMap idMap = TGLocalDataManager.GetLocalDataMap<AnimationIDMap>();
            m_backPara = (BattleHeroStateBackPara)statePara;

            // Generic back animation id; only a melee presentation entry replaces it, with its own
            // positive back type.
            int skillType = idMap.m_animationIDMap["Generic_Back"];
            string resID = m_backPara.m_skillData.skillRes_;
            if (skillMap.m_presentInfoMap.ContainsKey(resID))
            {
                TGPresentInfo presentInfo = skillMap.m_presentInfoMap[resID];
                if (!presentInfo.m_farAttack)
                {
                    skillType = presentInfo.m_positiveBackType;
                    if (idMap.m_animationNameMap.ContainsKey(skillType))
                        m_heroEntity.SetHeroSkillNow(skillType, time);
                    else
                        EldaRaCore.LogError("Debug  :skillType:  " + skillType);
                    // The lerp in UpdateState starts from the hero's current position, not from
                    // spawn.
                    m_startPos = m_heroEntity.GetPosition();
                }
                else
                {
                    m_startPos = m_heroEntity.m_spawnPosition;
                    ChangeToNext();
                }
            }
            else
            {
                m_startPos = m_heroEntity.m_spawnPosition;
                ChangeToNext();
            }
        }
    }

    /// <summary>
    /// Snaps to spawn first so the next state starts from the home position, then picks dead over
    /// idle when the hero has died during the skill.
    /// </summary>
    private void ChangeToNext()
    {
        SetHeroAtSpawnPos();

        AnimationIDMap idMap = TGLocalDataManager.GetLocalDataMap<AnimationIDMap>();
        if (m_heroEntity.GetIsDead())
        {
            var para =
                new BattleHeroStateDeadPara(idMap.m_animationIDMap["Generic_Dead"], false);
            m_stateAgency.ChangeToState(para);
        }
        else
        {
            BattleHeroStateIdlePara para =
                new BattleHeroStateIdlePara(idMap.m_animationIDMap["Idle"]);
            m_stateAgency.ChangeToState(para);
        }
    }

    public override void UpdateState(double time)
    {
        base.UpdateState(time);

        // Past BACK_TIME the move is over and the state switches; before that the fraction elapsed
        // / BACK_TIME runs from 0 to 1.
        if (time - m_enterTime < BACK_TIME)
        {
            m_heroEntity.SetPosition(Vector3.Lerp(m_startPos, m_heroEntity.m_spawnPosition, (float)(time - m_enterTime) / BACK_TIME));
        }
        else
        {
            ChangeToNext();
        }
    }

    public override void Exit()
    {
        base.Exit();

        SetHeroAtSpawnPos();
        m_stateAgency.GetBattleUISys().ShowAddAngry();
    }
}
