/// <summary>
/// Death state and its parameter. Enter plays the given death animation and drops any queued
/// animations. In immediate mode the hero is deleted as soon as its entity is flagged for removal.
/// Otherwise, for non-bosses, "_Alphabias" follows the elapsed time for the first second and
/// DoUnitDead runs once after that. Once the entity is flagged for removal, it fades from 5 s and
/// is deleted after 8 s from entry.
/// </summary>
public class BattleHeroStateDeadPara : BattleHeroStatePara
{
    public BattleHeroStateDeadPara(int deadSkillType, bool deadImmediate = false) : base(EBattleHeroStateType.DEAD)
    {
        m_deadSkillType = deadSkillType;
        m_deadImmediate = deadImmediate;
    }

    public readonly int m_deadSkillType;
    public readonly bool m_deadImmediate;
}


public class BattleHeroStateDead : BattleHeroStateBase
{
	public const double ALPHA_TIME = 5.0;
	public const double DELETE_TIME = 8.0;
    public const int ChangeDeadDelayTime = 1;

	public BattleHeroStateDead(IHeroStateAgency stateAgency) : base(EBattleHeroStateType.DEAD, stateAgency)
	{
	}
	
	public override void Enter (double time, BattleHeroStatePara statePara)
	{
		base.Enter(time, statePara);
		
		if(statePara != null && statePara is BattleHeroStateDeadPara)
		{
			m_deadPara = (BattleHeroStateDeadPara)statePara;
			m_heroEntity.EnableAnimator(true);
			m_heroEntity.SetHeroSkillNow(m_deadPara.m_deadSkillType, time);
			m_heroEntity.ClearSkillSoon();
            // Bosses skip the one-second change-dead step.
            m_changeDead = !m_heroEntity.m_isBoss;
		}
	}

	public override void Exit ()
	{
		base.Exit();
	}

    public override void UpdateState(double time)
    {
        base.UpdateState(time);

        // Immediate mode comes from the leave-field state and skips both timers.
        if (null != m_deadPara && m_deadPara.m_deadImmediate)
        {
            if (null != m_heroEntity && m_heroEntity.GetNeedRemove())
            {
                m_charactorMgr.DeleteHero(m_heroEntity.m_heroID);
            }
        }
        else
        {
            BattleHeroEntity entity = m_heroEntity;
            if (m_changeDead)
            {
                if (time - m_enterTime > ChangeDeadDelayTime)
                {
                    if (null != entity)
                    {
                        entity.DoUnitDead();
                    }
                    m_changeDead = false;
                }
                else if (null != entity)
                {
                    entity.SetFloatProperty("_Alphabias", (float)(time - m_enterTime));
                }
            }
            if (null != entity && entity.GetNeedRemove())
            {
                // Timers count from entry, not from when the removal flag was set. A flag raised
                // after 8 s leads to deletion on the next update.
                if (time - m_enterTime > DELETE_TIME)
                {
                    m_charactorMgr.DeleteHero(entity.m_heroID);
                }
                else if (time - m_enterTime > ALPHA_TIME && null != entity)
                {
                    // Example: 6.5 s after entry gives (6.5 - 5) / 3 = 0.5, reaching 1.0 at 8 s,
                    // just as deletion happens.
                    entity.SetFloatProperty("_Alphabias", (float)(time - m_enterTime - ALPHA_TIME) / 3.0f);
                }
            }
        }
    }

    private BattleHeroStateDeadPara m_deadPara;
    private bool m_changeDead;
}
