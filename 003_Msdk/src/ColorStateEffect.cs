/*
 * Sets a shader color property on the hero for the duration of a state effect, then restores that
 * property's default on end.
 */
using UnityEngine;

public class ColorStateEffect : StateEffectBase {
	private ColorStateEffectInfo m_info;


	public ColorStateEffect (BattleHeroEntity hero, StateEffectInfoBase info)
		: base(TGStateEffectType.ColorChange, hero) {
		m_info = new ColorStateEffectInfo((ColorStateEffectInfo)info);
	}

	public override void StartEffect () {
		m_hero.SetColor (m_info.m_propertyName, m_info.m_color, false);
	}

	/// <summary>
	/// Stores the given info without copying it and reapplies its color at once.
	/// </summary>
	public void Reset(ColorStateEffectInfo info) {
		this.m_info = info;
        m_hero.SetColor(m_info.m_propertyName, m_info.m_color, false);
	}

	public override void EndEffect () {
        // Properties with no default entry keep the effect's color after it ends.
        if (ShaderPropertyDefaultValueMap.m_colorProperties.ContainsKey(m_info.m_propertyName))
        {
            m_hero.SetColor(m_info.m_propertyName, ShaderPropertyDefaultValueMap.m_colorProperties[m_info.m_propertyName], false);
        }
	}
}
