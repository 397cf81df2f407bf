/*
 * Base for hero state effects, with a fixed type tag and a target hero; subclasses apply the
 * effect in StartEffect and revert it in EndEffect.
 */
using UnityEngine;

public abstract class StateEffectBase {
	public readonly TGStateEffectType m_stateEffectType;	    // 状态特效类型
	protected BattleHeroEntity        m_hero;		            // 状态特效目标

	public abstract void StartEffect ();

	public abstract void EndEffect ();

	public StateEffectBase (TGStateEffectType stateEffectType, BattleHeroEntity hero) {
		m_stateEffectType = stateEffectType;
		m_hero = hero;
	}
}
