/*
 * Sets a float shader property on the hero while a state effect lasts and puts back the property's
 * default when it ends.
 */
using UnityEngine;


public class FloatStateEffect : StateEffectBase {
	private FloatStateEffectInfo m_info;
	public FloatStateEffect (BattleHeroEntity hero, StateEffectInfoBase info)
		: base(TGStateEffectType.FloatChange, hero) {
		m_info = new FloatStateEffectInfo((FloatStateEffectInfo)info);
	}

	public override void StartEffect () 
    {
        m_hero.SetFloatProperty(m_info.m_propertyName, m_info.m_color);
    }

	/// <summary>
	/// Keeps the given info object itself, not a copy, and applies its value immediately.
	/// </summary>
	public void Reset(FloatStateEffectInfo info) {
		this.m_info = info;
        m_hero.SetFloatProperty(m_info.m_propertyName, m_info.m_color);
	}

	public override void EndEffect () {
        // Properties with no entry in the default map keep the effect's value.
        if (ShaderPropertyDefaultValueMap.m_floatProperties.ContainsKey(m_info.m_propertyName))
        {
            m_hero.SetFloatProperty(m_info.m_propertyName, ShaderPropertyDefaultValueMap.m_floatProperties[m_info.m_propertyName]);
        }
	}
}
