/*
 * Carries a float shader property name and value, built directly, by copy, or from a
 * pipe-separated string.
 */
using System;
using System.Globalization;

[Serializable]
public class FloatStateEffectInfo : StateEffectInfoBase {
	public string m_propertyName;
	public float m_color;

	public FloatStateEffectInfo (string propertyName, float color)
		: base(TGStateEffectType.FloatChange) {
		m_propertyName = propertyName;
		m_color = color;
	}

	public FloatStateEffectInfo (FloatStateEffectInfo other)
		: base(other) {
		m_propertyName = other.m_propertyName;
		m_color = other.m_color;
	}

	/// <summary>
	/// Field 0 is not read. For example, "x|_Cutoff|0.5" gives name _Cutoff and value 0.5, parsed
	/// with invariant culture, and fewer than three fields throws.
	/// </summary>
	public FloatStateEffectInfo (string para)
		: base(TGStateEffectType.FloatChange) {
		char[] tmpArr = { '|' };
		String[] tmpWords = para.Split (tmpArr);
		
		m_propertyName = tmpWords [1];
		float tmpColor = float.Parse (tmpWords [2], CultureInfo.InvariantCulture);
		m_color = tmpColor;
	}
}
