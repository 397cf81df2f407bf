/*
 * Plays a hero's entry onto the battlefield and tells the core when the unit is ready. Enter reads
 * the run-in length from the figure map by hero name. In the practice scene the hero waits out of
 * view for 4 s before appearing at spawn. UpdateState starts that delayed run-in, calls
 * createUnitOK once the birth time has passed, and switches to the dead state if the hero is dead.
 * Exit calls createUnitOK if it has not run yet.
 */
using UnityEngine;
using System.Collections.Generic;
using static GameClient;

public class BattleHeroStateRunInPara : BattleHeroStatePara
{
    public ESceneType m_curSceneType;
    public string m_heroName;

    public BattleHeroStateRunInPara(ESceneType curSceneType, string heroName)
        : base(EBattleHeroStateType.RUN_IN)
    {
        m_curSceneType = curSceneType;
        m_heroName = heroName;
    }
}

public class BattleHeroStateRunIn : BattleHeroStateBase
{
    public double m_birthTimeLength = 0;
    public double m_delayRunInTimeLength = 0;
    /// <summary>
    /// Guards createUnitOK so it runs once per entry, from UpdateState or else from Exit.
    /// </summary>
    private bool m_unlockCmd = false;
    private List<ESceneType> m_specialSceneList = new List<ESceneType> { ESceneType.SCENE_PRACTICE };

    public BattleHeroStateRunIn(IHeroStateAgency stateAgency)
        : base(EBattleHeroStateType.RUN_IN, stateAgency)
    {
    }

    public override void Enter(double time, BattleHeroStatePara statePara)
    {
        base.Enter(time, statePara);

        m_delayRunInTimeLength = -1;

        // A para of another type throws InvalidCastException here; a null para fails with
        // NullReferenceException on the m_heroName read below.
        BattleHeroStateRunInPara runInPara = (BattleHeroStateRunInPara)statePara;
        // Run-in length used when the hero name has no figure entry.
        float runInUseTime = 0.01f;

        FingureMap fingureMap = TGLocalDataManager.GetLocalDataMap<FingureMap>();
        AnimationIDMap idMap = TGLocalDataManager.GetLocalDataMap<AnimationIDMap>();

        if (fingureMap.m_finfureMapDataDic.ContainsKey(runInPara.m_heroName))
        {
            runInUseTime = fingureMap.m_finfureMapDataDic[runInPara.m_heroName].RunInUseTime;
        }

        // 练功房特殊处理
        if (m_specialSceneList.Contains(runInPara.m_curSceneType))
        {
            // Parks the hero far below the scene during the practice delay.
            m_heroEntity.SetPosition(new Vector3(0, -10000, 0));
            m_delayRunInTimeLength = 4;
            // Birth time covers the wait plus the run: with a run-in of 1.2 s, createUnitOK fires
            // after 5.2 s.
            m_birthTimeLength = m_delayRunInTimeLength + runInUseTime;
            m_unlockCmd = false;
        }
        else
        {
            SetHeroAtSpawnPos();
            m_birthTimeLength = runInUseTime;
            m_heroEntity.SetHeroSkillNow(idMap.m_animationIDMap["Generic_RunIn"], time);
            m_unlockCmd = false;
        }
    }

    public override void UpdateState(double time)
    {
        base.UpdateState(time);

        // 练功房延迟逻辑
        if (m_delayRunInTimeLength > 0 && time - m_enterTime > m_delayRunInTimeLength)
        {
            SetHeroAtSpawnPos();
            AnimationIDMap idMap = TGLocalDataManager.GetLocalDataMap<AnimationIDMap>();
            m_heroEntity.SetHeroSkillNow(idMap.m_animationIDMap["Generic_RunIn"], time);
            m_delayRunInTimeLength = -1;
        }

        if (time - m_enterTime > m_birthTimeLength && !m_unlockCmd)
        {
            m_unlockCmd = true;
            EldaRaCore.GetIntance().createUnitOK(m_heroEntity.m_heroID);
        }

        if (m_heroEntity.GetIsDead())
        {
            AnimationIDMap idMap = TGLocalDataManager.GetLocalDataMap<AnimationIDMap>();
            var para =
                new BattleHeroStateDeadPara(idMap.m_animationIDMap["Generic_Dead"], false);
            m_stateAgency.ChangeToState(para);
        }
    }

    public override void Exit()
    {
        base.Exit();
        if (!m_unlockCmd)
            EldaRaCore.GetIntance().createUnitOK(m_heroEntity.m_heroID);
        m_unlockCmd = true;
    }
}
