/// <summary>
/// Entrance state used for special spawns. It plays "Generic_InField", waits the hero's per-figure
/// entrance duration, then reports the unit as created, sends a token-release command tagged with
/// the InField state number, and goes idle.
/// </summary>
public class BattleHeroStateInFieldPara : BattleHeroStatePara
{
    public string m_heroName;
    public BattleHeroStateInFieldPara(string heroName) : base(EBattleHeroStateType.InField)
    {
        m_heroName = heroName;
    }
}

public class BattleHeroStateInField : BattleHeroStateBase
{
    public BattleHeroStateInField(IHeroStateAgency stateAgency) : base(EBattleHeroStateType.InField, stateAgency)
    {
    }

    public override void Enter(double time, BattleHeroStatePara statePara)
    {
        base.Enter(time, statePara);
        // A direct cast: any other parameter type throws here.
        BattleHeroStateInFieldPara tempPara = (BattleHeroStateInFieldPara)statePara;
        FingureMap tfingureMpa = TGLocalDataManager.GetLocalDataMap<FingureMap>();
        AnimationIDMap animIDMap = TGLocalDataManager.GetLocalDataMap<AnimationIDMap>();
        if (tfingureMpa.m_finfureMapDataDic.ContainsKey(tempPara.m_heroName))
        {
            // A hero name not in the figure map keeps the field's previous value, which is 0 at
            // first, so the hero leaves on the first update after time moves forward.
            m_inFieldUseTime = tfingureMpa.m_finfureMapDataDic[tempPara.m_heroName].InFieldUseTime;
        }
        m_enterTime = time;
        m_heroEntity.SetHeroSkillNow(animIDMap.m_animationIDMap["Generic_InField"], time);
    }

    public override void UpdateState(double time)
    {
        base.UpdateState(time);
        // The check runs on every update, but the state change means it completes only once per
        // entry.
        if (time - m_enterTime > m_inFieldUseTime)
        {
            EldaRaCore.GetIntance().createUnitOK(m_heroEntity.m_heroID);
            EldaRaCore.HandleGMCmd("releaseTokenFiled " + (int)EBattleHeroStateType.InField);
            AnimationIDMap animMap=TGLocalDataManager.GetLocalDataMap<AnimationIDMap>();
            BattleHeroStatePara idlePara = new BattleHeroStateIdlePara(animMap.m_animationIDMap["Idle"]);
            m_stateAgency.ChangeToState(idlePara);
        }
    }
    
    private float m_inFieldUseTime;
}
