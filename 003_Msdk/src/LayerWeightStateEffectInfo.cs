/*
 * Weight and index for one animator layer.
 */
using System;

using UnityEngine;
using System.Globalization;

[Serializable]
public class LayerWeightStateEffectInfo : StateEffectInfoBase {
	public float                        m_layerWeight ;	                //图层权重
	public int                          m_layerIdx ;	                    //图层序号

	public LayerWeightStateEffectInfo (float speed, int layerIndex)
		: base(TGStateEffectType.LayerWeight) {
		m_layerWeight = Mathf.Clamp (speed, 0, 10);
		m_layerIdx	  = layerIndex;
	}

	public LayerWeightStateEffectInfo (LayerWeightStateEffectInfo other) 
		: base(other) {
		// The copy clamps weight to 0..1 and index to at least 1, so index 0 becomes 1.
		m_layerWeight = Mathf.Clamp(other.m_layerWeight, 0, 1);
		m_layerIdx	  = Mathf.Clamp(other.m_layerIdx, 1, Int32.MaxValue);
	}

	public LayerWeightStateEffectInfo(string para)
		: base(TGStateEffectType.LayerWeight) {
		String[] tmpWords = para.Split('|');
		
		m_layerWeight = Mathf.Clamp (float.Parse(tmpWords[1], CultureInfo.InvariantCulture),0, 1);
		// For example, "w|0.7|2" gives weight 0.7 on layer 2, while "w|1.5" gives weight 1 on
		// layer 0.
		m_layerIdx    = tmpWords.Length > 2 ? m_layerIdx = int.Parse (tmpWords [2]) : 0;
	}
}
