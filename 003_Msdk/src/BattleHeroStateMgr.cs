/*
 * A per-hero battle state machine. BattleHeroStatePara names a target state, and
 * BattleHeroStateBase gives each state shared context and entry and update times.
 * BattleHeroStateMgr creates one instance of each state keyed by type, starts in run-in or
 * in-field, and acts as the IHeroStateAgency that states use to request transitions. Outside
 * commands build a parameter and call ChangeState, which exits the current state, enters the
 * target with the last update time and fires the change callback. UpdateHeroState forwards time to
 * the current state until RemoveClientUnitCmd clears it.
 */
using System.Collections.Generic;
using UnityEngine;
using static GameClient;
using System;

/// <summary>
/// The target state type selects which state instance receives this parameter in ChangeState.
/// </summary>
public class BattleHeroStatePara
{
    public BattleHeroStatePara(EBattleHeroStateType targetStateType)
    {
        m_targetStateType = targetStateType;
    }

    public readonly EBattleHeroStateType m_targetStateType;
}

public class BattleHeroStateBase
{
    /// <summary>
    /// Reads the hero entity and UI from the agency at construction, so the manager must set its
    /// hero entity before creating states. The UI starts null until SetUISys pushes it down.
    /// </summary>
    public BattleHeroStateBase(EBattleHeroStateType battleHeroStateType, IHeroStateAgency stateAgency)
    {
        m_stateAgency = stateAgency;
        m_battleHeroStateType = battleHeroStateType;

        m_heroEntity = m_stateAgency.GetHeroEntity();
        m_charactorMgr = BattleCharactorMgr.GetInstance();

        m_battleUISys = stateAgency.GetBattleUISys();
    }

    public void SetUISys(BattleUIMgr uiSysMgr)
    {
        m_battleUISys = uiSysMgr;
    }

    /// <summary>
    /// Subclasses call this first, so m_enterTime is set before their timing logic runs.
    /// </summary>
    public virtual void Enter(double time, BattleHeroStatePara statePara)
    {
        m_enterTime = m_stateTime = time;
    }

    /// <summary>
    /// Called every frame for the current state only. Subclasses call it before their own checks.
    /// </summary>
    public virtual void UpdateState(double time)
    {
        m_stateTime = time;
    }

    public virtual void Exit()
    {
    }

    protected void SetHeroAtSpawnPos()
    {
        m_heroEntity.SetPosition(m_heroEntity.m_spawnPosition);
    }

    /// <summary>
    /// Per-target attack-end hook. States that ignore it keep the default no-op.
    /// </summary>
    public virtual void HandleAttackEndCmd(int srcID, int targetID, SSkillData skillData)
    {
    }

    public virtual void ShowAttackerEndCmd(SSkillData skillData)
    {
    }

    public readonly EBattleHeroStateType m_battleHeroStateType;

    protected IHeroStateAgency m_stateAgency;

    protected double m_enterTime;
    protected double m_stateTime;
    protected double m_deltaTime;

    protected BattleHeroEntity m_heroEntity;
    protected BattleCharactorMgr m_charactorMgr;

    protected BattleUIMgr m_battleUISys;
}

/// <summary>
/// Owns every state for one hero and routes commands and time to the active one.
/// </summary>
public class BattleHeroStateMgr : IHeroStateAgency
{
    public BattleHeroStateMgr(BattleHeroEntity heroEntity, ESceneType curSceneType, bool specialIn,Action<EBattleHeroStateType> changeStateCall)
    {
        m_heroEntity = heroEntity;
        m_changeStateCall = changeStateCall;

        // Dictionary.Add throws on a duplicate key, so each state class must report a distinct
        // type.
        m_states = new Dictionary<int, BattleHeroStateBase>();
        BattleHeroStateBase curState = new BattleHeroStateRunIn(this);
        m_states.Add((int)curState.m_battleHeroStateType, curState);
        curState = new BattleHeroStateIdle(this);
        m_states.Add((int)curState.m_battleHeroStateType, curState);
        curState = new BattleHeroStateAttack(this);
        m_states.Add((int)curState.m_battleHeroStateType, curState);
        curState = new BattleHeroStateBeAttacked(this);
        m_states.Add((int)curState.m_battleHeroStateType, curState);
        curState = new BattleHeroStateMoveForward(this);
        m_states.Add((int)curState.m_battleHeroStateType, curState);
        curState = new BattleHeroStateMoveBack(this);
        m_states.Add((int)curState.m_battleHeroStateType, curState);
        curState = new BattleHeroStateCelebrate(this);
        m_states.Add((int)curState.m_battleHeroStateType, curState);
        curState = new BattleHeroStatePrepare(this);
        m_states.Add((int)curState.m_battleHeroStateType, curState);
        curState = new BattleHeroStateDead(this);
        m_states.Add((int)curState.m_battleHeroStateType, curState);
        curState = new BattleHeroStateTeamSkill(this);
        m_states.Add((int)curState.m_battleHeroStateType, curState);
        curState = new BattleHeroStateInField(this);
        m_states.Add((int)curState.m_battleHeroStateType, curState);
        curState = new BattleHeroStateLeaveField(this);
        m_states.Add((int)curState.m_battleHeroStateType, curState);

        // specialIn picks the in-field entrance instead of the run-in entrance. The parameter
        // built below must match that choice.
        m_curState = (specialIn == false) ? m_states[(int)EBattleHeroStateType.RUN_IN] : m_states[(int)EBattleHeroStateType.InField];

        // Until the first UpdateHeroState, transitions use this Unity clock value.
        m_time = Time.time;
        BattleHeroStatePara statePara =  new BattleHeroStateRunInPara(curSceneType, heroEntity.m_resourceName);
        if (specialIn == true)
        {
            statePara = new BattleHeroStateInFieldPara(heroEntity.m_resourceName);
        }
        // The first Enter runs directly, so the change callback does not fire for the starting
        // state.
        m_curState.Enter(m_time, statePara);
    }


    #region for state call
    BattleHeroEntity IHeroStateAgency.GetHeroEntity()
    {
        return m_heroEntity;
    }

    void IHeroStateAgency.ChangeToState(BattleHeroStatePara statePara)
    {
        ChangeState(statePara);
    }

    BattleUIMgr IHeroStateAgency.GetBattleUISys()
    {
        return m_battleUISys;
    }

    BattleSceneMgr IHeroStateAgency.GetSceneMgr()
    {
        return m_sceneSysMgr;
    }

    #endregion

    public void SetUISys(BattleUIMgr uiSysMgr)
    {
        m_battleUISys = uiSysMgr;

        // States captured a null UI at construction, so every state receives the new one.
        Dictionary<int, BattleHeroStateBase>.Enumerator enumer1 = m_states.GetEnumerator();
        while (enumer1.MoveNext())
        {
            enumer1.Current.Value.SetUISys(uiSysMgr);
        }
    }

    public void SetSceneMgr(BattleSceneMgr sceneSysMgr)
    {
        m_sceneSysMgr = sceneSysMgr;
    }

    /// <summary>
    /// Example: Idle's Enter for a dead hero switches to Dead inside this call. The nested change
    /// fires the callback with DEAD first, then this call fires it with IDLE. Unknown target types
    /// are logged, and the current state stays active.
    /// </summary>
    private void ChangeState(BattleHeroStatePara statePara)
    {
        if (m_states.ContainsKey((int)statePara.m_targetStateType))
        {
            m_curState.Exit();
            m_curState = m_states[(int)statePara.m_targetStateType];
            // Enter receives m_time, the time of the last update, not the current clock.
            m_curState.Enter(m_time, statePara);

            if (m_changeStateCall != null)
            {
                m_changeStateCall(statePara.m_targetStateType);
            }
        }
        else
        {
            EldaRaCore.LogError("Debug  :m_targetStateType：  " + statePara.m_targetStateType + "  m_curState:  " + m_curState.m_battleHeroStateType);
        }
    }

    /// <summary>
    /// A dead hero only snaps to its spawn point and keeps its current state.
    /// </summary>
    public void TeamSkillEnd()
    {
        if (!m_heroEntity.GetIsDead())
        {
            AnimationIDMap animIDMap = TGLocalDataManager.GetLocalDataMap<AnimationIDMap>();
            BattleHeroStatePara statePara = new BattleHeroStateIdlePara(animIDMap.m_animationIDMap["Idle"]);
            ChangeState(statePara);
        }
        else
        {
            m_heroEntity.SetAtSpawnPosition();
        }
    }

    public bool GetIsDead()
    {
        return m_heroEntity.GetIsDead();
    }

    public void UpdateHeroState(double time)
    {
        m_time = time;
        if (m_curState != null)
        {
            m_curState.UpdateState(time);
        }
    }

    public EBattleHeroStateType GetCurStateType()
    {
        return m_curState.m_battleHeroStateType;
    }

    /// <summary>
    /// Attacks start in the prepare state, which receives the same target lists and skill data.
    /// </summary>
    public void ShowAttackCmd(List<int> stageTargets, Dictionary<int, List<DamageShowData>> targets, SSkillData skillData)
    {
        BattleHeroStatePara statePara = new BattleHeroStatePreparePara(stageTargets, targets, skillData);
        ChangeState(statePara);	
    }

    public void ShowAttackBackCmd(SSkillData skillData)
    {
        BattleHeroStatePara statePara = new BattleHeroStateBackPara(skillData);
        ChangeState(statePara);
    }

    public void TeamSkill(TGTeamSkillCharInfo teamSkillCharInfo)
    {
        BattleHeroStatePara statePara = new BattleHeroStateTeamSkillPara(teamSkillCharInfo);
        ChangeState(statePara);
    }

    /// <summary>
    /// Damage reported against the attacker itself does not change its state.
    /// </summary>
    public void ShowDamageCmd(int attackerID, SSkillData skillData, List<DamageShowData> damages)
    {
        if (attackerID != m_heroEntity.m_heroID)
        {
            BattleHeroStatePara statePara = new BattleHeroStateBeAttackedPara(attackerID, skillData, damages);
            ChangeState(statePara);
        }
    }

    public void HandleUnitDeadCmd()
    {
        m_heroEntity.HandleUnitDeadCmd();
    }

    /// <summary>
    /// Revive always returns the hero to idle, whatever state it was in.
    /// </summary>
    public void HandleUnitReviveCmd()
    {
        m_heroEntity.HandleUnitReviveCmd();

        AnimationIDMap animIDMap = TGLocalDataManager.GetLocalDataMap<AnimationIDMap>();
        BattleHeroStatePara statePara = new BattleHeroStateIdlePara(animIDMap.m_animationIDMap["Idle"]);
        ChangeState(statePara);
    }
    public void SetLeaveField(string resourceName)
    {
        BattleHeroStatePara statePara = new BattleHeroStateLeaveFieldPara(resourceName);
        ChangeState(statePara);
    }

    public void RemoveClientUnitCmd()
    {
        // After this, attack-end commands are ignored while the current state is null.
        if (null != m_curState)
        {
            m_curState.Exit();
            m_curState = null;
        }
    }

    /// <summary>
    /// Target-side signal: the be-attacked state uses it to leave, while the attack state ignores
    /// it.
    /// </summary>
    public void ShowAttackEndCmd(int srcID, int targetID, SSkillData skillData)
    {
        if (m_curState != null)
        {
            m_curState.HandleAttackEndCmd(srcID, targetID, skillData);
        }
    }

    /// <summary>
    /// Attacker-side signal: the attack state uses it to move forward or back.
    /// </summary>
    public void ShowAttackerEndCmd(SSkillData skillData)
    {
        if (m_curState != null)
        {
            m_curState.ShowAttackerEndCmd(skillData);
        }
    }

    public void Celebrate(bool isWin)
    {
        BattleHeroStatePara statePara = new BattleHeroStateCelebratePara(isWin);
        ChangeState(statePara);
    }

    private BattleHeroEntity m_heroEntity;
    private BattleHeroStateBase m_curState;

    private Dictionary<int, BattleHeroStateBase> m_states;

    private BattleUIMgr m_battleUISys;
    private BattleSceneMgr m_sceneSysMgr;

    /// <summary>
    /// Last time passed to UpdateHeroState. It is used as the entry time for every transition.
    /// </summary>
    private double m_time;
    private Action<EBattleHeroStateType> m_changeStateCall;
}
