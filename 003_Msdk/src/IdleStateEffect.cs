/*
 * Puts the hero into the configured idle state while the effect lasts and back to idle state 0 at
 * the end.
 */
using UnityEngine;


public class IdleStateEffect : StateEffectBase {
	private IdleStateEffectInfo m_info;

	public IdleStateEffect (BattleHeroEntity hero, StateEffectInfoBase info)
		: base(TGStateEffectType.IdleState, hero) {
		m_info = new IdleStateEffectInfo((IdleStateEffectInfo)info);
	}

	public override void StartEffect () {
		m_hero.SetIdleState(m_info.m_idleState);
	}

	public void Reset(IdleStateEffectInfo info) {
		this.m_info = info;
		m_hero.SetIdleState (m_info.m_idleState);
	}

    /// <summary>
    /// Reapplies the current idle state, doing nothing if no info is held.
    /// </summary>
    public void ChangeToIdleReset()
    {
        if (m_info != null)
        {
            m_hero.SetIdleState(m_info.m_idleState);
        }
    }

	public override void EndEffect () {
		m_hero.SetIdleState(0);
	}
}
