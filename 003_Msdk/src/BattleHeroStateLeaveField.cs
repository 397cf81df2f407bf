/// <summary>
/// Exit state: it plays "Generic_LeaveField", waits the hero's per-figure exit duration, sends a
/// token-release command tagged with the LeaveField state number, then enters the dead state in
/// immediate mode.
/// </summary>
public class BattleHeroStateLeaveFieldPara : BattleHeroStatePara
{
    public string m_heroName;
    public BattleHeroStateLeaveFieldPara(string heroName) : base(EBattleHeroStateType.LeaveField)
    {
        m_heroName = heroName;
    }
}

public class BattleHeroStateLeaveField : BattleHeroStateBase
{
    public BattleHeroStateLeaveField(IHeroStateAgency stateAgency) : base(EBattleHeroStateType.LeaveField, stateAgency)
    {
    }

    public override void Enter(double time, BattleHeroStatePara statePara)
    {
        base.Enter(time, statePara);
        // A direct cast: any other parameter type throws here.
        BattleHeroStateLeaveFieldPara tempPara = (BattleHeroStateLeaveFieldPara)statePara;
        FingureMap tfingureMpa = TGLocalDataManager.GetLocalDataMap<FingureMap>();
        AnimationIDMap animIDMap = TGLocalDataManager.GetLocalDataMap<AnimationIDMap>();
        if (tfingureMpa.m_finfureMapDataDic.ContainsKey(tempPara.m_heroName))
        {
            // A name not found leaves the previous duration in place, which is 0 on first use.
            m_leaveFieldUseTime = tfingureMpa.m_finfureMapDataDic[tempPara.m_heroName].LeaveFieldUseTime;
        }
        m_enterTime = time;
        m_heroEntity.SetHeroSkillNow(animIDMap.m_animationIDMap["Generic_LeaveField"], time);
    }

    public override void UpdateState(double time)
    {
        base.UpdateState(time);
        if (time - m_enterTime > m_leaveFieldUseTime)
        {
            AnimationIDMap animMap=TGLocalDataManager.GetLocalDataMap<AnimationIDMap>();
            EldaRaCore.HandleGMCmd("releaseTokenFiled " + (int)EBattleHeroStateType.LeaveField);
            // Uses the idle animation as the "death" clip, with immediate mode set. The dead state
            // then deletes the hero once its entity is flagged for removal, with no fade.
            BattleHeroStatePara deadPara = new BattleHeroStateDeadPara(animMap.m_animationIDMap["Idle"],true);
            m_stateAgency.ChangeToState(deadPara);       
        }
    }
    
    private float m_leaveFieldUseTime;
}
