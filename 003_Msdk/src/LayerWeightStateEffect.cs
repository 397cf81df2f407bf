/*
 * Raises one animator layer to the configured weight while the effect lasts and drops it to zero
 * at the end. Reset swaps in the given info object uncopied and reapplies it.
 */
using UnityEngine;

public class LayerWeightStateEffect : StateEffectBase {
	private LayerWeightStateEffectInfo m_info;
	public LayerWeightStateEffect (BattleHeroEntity hero, StateEffectInfoBase info)
		: base(TGStateEffectType.LayerWeight, hero) {
		m_info = new LayerWeightStateEffectInfo((LayerWeightStateEffectInfo)info);
	}

	public override void StartEffect () {
		m_hero.SetAnimatorLayerWeight (m_info.m_layerIdx, m_info.m_layerWeight);
	}

	public override void EndEffect () {
		m_hero.SetAnimatorLayerWeight (m_info.m_layerIdx, 0);
	}

	public void Reset(LayerWeightStateEffectInfo weight) {
		this.m_info = weight;
		m_hero.SetAnimatorLayerWeight (m_info.m_layerIdx, m_info.m_layerWeight);
	}
}
