/*
 * Scales the hero while the effect lasts and resets it to unit scale at the end, regardless of the
 * scale it had before.
 */
using UnityEngine;

public class ScaleStateEffect : StateEffectBase {
	private ScaleStateEffectInfo m_info;

	public ScaleStateEffect (BattleHeroEntity hero, StateEffectInfoBase info)
		: base(TGStateEffectType.Scale, hero) {
		m_info = new ScaleStateEffectInfo((ScaleStateEffectInfo)info);
	}

	public void Reset(ScaleStateEffectInfo scale) {
		this.m_info = scale;
		m_hero.SetScale (m_info.m_scale);
	}

	public override void StartEffect () {
		m_hero.SetScale (m_info.m_scale);
	}

	public override void EndEffect () {
		m_hero.SetScale (Vector3.one);
	}
}
