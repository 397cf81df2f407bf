/*
 * Turns the hero's animator off when the state effect starts and back on when it ends.
 */
using UnityEngine;


public class AnimatorEnableStateEffect : StateEffectBase {
	public AnimatorEnableStateEffect (BattleHeroEntity hero, StateEffectInfoBase info)
		: base(TGStateEffectType.AnimatorEnable, hero) {
	}

	public override void StartEffect () {
		m_hero.EnableAnimator (false);
	}

	public override void EndEffect () {
		m_hero.EnableAnimator (true);
	}
}
