/// <summary>
/// Idle state: it moves the hero to its spawn position and plays the idle animation from the
/// parameter. A hero that is dead on entry, or dies during an update, is sent straight to the dead
/// state with the generic death animation.
/// </summary>
public class BattleHeroStateIdlePara : BattleHeroStatePara
{
    public BattleHeroStateIdlePara(int idleSkillType) : base(EBattleHeroStateType.IDLE)
    {
        m_idleSkillType = idleSkillType;
    }

    public readonly int m_idleSkillType;
}

public class BattleHeroStateIdle : BattleHeroStateBase
{
    public BattleHeroStateIdle(IHeroStateAgency stateAgency) : base(EBattleHeroStateType.IDLE, stateAgency)
    {
    }
	
	public override void Enter(double time, BattleHeroStatePara statePara)
	{
		base.Enter(time, statePara);
		
		if(statePara != null && statePara is BattleHeroStateIdlePara)
        {
            // Cached here for UpdateState. It is assigned only when Enter receives an idle
            // parameter.
            m_animationIDMap = TGLocalDataManager.GetLocalDataMap<AnimationIDMap>();
            m_idlePara = (BattleHeroStateIdlePara)statePara;
            if (!m_heroEntity.GetIsDead())
            {
                SetHeroAtSpawnPos();

                m_heroEntity.SetHeroSkillNow(m_idlePara.m_idleSkillType, time);
            }
            else
            {
                // Switching from inside Enter makes the dead state the current one before the
                // outer change finishes.
                BattleHeroStatePara deadPara = new BattleHeroStateDeadPara(m_animationIDMap.m_animationIDMap["Generic_Dead"]);
                m_stateAgency.ChangeToState(deadPara);
            }
		}
	}

    public override void UpdateState(double time)
    {
        base.UpdateState(time);

        // Checked on every update, so a death flagged from outside still reaches the dead state.
        // After the switch, this state no longer receives updates.
        if (m_heroEntity.GetIsDead())
        {
            BattleHeroStatePara deadPara = new BattleHeroStateDeadPara(m_animationIDMap.m_animationIDMap["Generic_Dead"]);
            m_stateAgency.ChangeToState(deadPara);
        }
    }

    private BattleHeroStateIdlePara m_idlePara;
    private AnimationIDMap m_animationIDMap;
}
