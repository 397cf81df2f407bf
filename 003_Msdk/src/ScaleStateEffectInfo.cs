/*
 * Carries a target scale vector, built directly, by copy, or from a pipe-separated string.
 */
using System;

using UnityEngine;
using System.Globalization;

[Serializable]
public class ScaleStateEffectInfo : StateEffectInfoBase {
	public  Vector3 m_scale;
	
	public ScaleStateEffectInfo (Vector3 scale) 
		: base(TGStateEffectType.Scale) {
		m_scale = scale;
	}
	
	public ScaleStateEffectInfo (ScaleStateEffectInfo other)
		: base(other) {
		m_scale = other.m_scale;
	}

	/// <summary>
	/// Field 0 is skipped. For example, "s|1|2|1" yields (1, 2, 1), and fewer than four fields
	/// throws.
	/// </summary>
	public ScaleStateEffectInfo(string para)
		: base(TGStateEffectType.Scale) {
		char[] tmpArr = { '|' };
		String[] tmpWords = para.Split(tmpArr);
		
		float tmpX = float.Parse(tmpWords[1], CultureInfo.InvariantCulture);
		float tmpY = float.Parse(tmpWords[2], CultureInfo.InvariantCulture);
		float tmpZ = float.Parse(tmpWords[3], CultureInfo.InvariantCulture);
		m_scale = new Vector3(tmpX, tmpY, tmpZ);
	}
}
