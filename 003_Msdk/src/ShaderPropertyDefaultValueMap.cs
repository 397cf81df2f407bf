/*
 * Holds default values for named shader properties in two static dictionaries filled once: float
 * values and Color values. The Color map also lists texture properties such as _MainTex and
 * _CubeMap with a colour value. Indexing a name that is not listed throws KeyNotFoundException.
 * The dictionaries are public and mutable, so a change by any caller affects every later read.
 */
using System.Collections.Generic;
using UnityEngine;

public static class ShaderPropertyDefaultValueMap
{
	public static Dictionary<string, float> m_floatProperties;

	public static Dictionary<string, Color> m_colorProperties;

	static ShaderPropertyDefaultValueMap()
	{
		m_floatProperties = new Dictionary<string, float>();
		m_floatProperties.Add("_Desaturate", 0f);
		m_floatProperties.Add("_ColorPower", 2f);
		m_floatProperties.Add("_ClipBias", 0f);
		m_floatProperties.Add("_ColorPowerR", 2f);
		m_floatProperties.Add("_PannerPower", 2f);
		m_floatProperties.Add("_PanU", 1f);
		m_floatProperties.Add("_PanV", 1f);
		m_floatProperties.Add("_OutLineWidth", 0.01f);
		m_floatProperties.Add("_Hit", 1f);
		m_floatProperties.Add("_Alphabias", 0f);
		m_floatProperties.Add("_FresnelPower", 2f);
		m_colorProperties = new Dictionary<string, Color>();
		// (0.5, 0.5, 0.5, 1) is the same value as Unity's Color.gray used by the entries below.
		m_colorProperties.Add("_MainColor", new Color(0.5f, 0.5f, 0.5f, 1f));
		m_colorProperties.Add("_MainTex", Color.gray);
		m_colorProperties.Add("_ColorR", Color.gray);
		m_colorProperties.Add("_CubeMap", Color.gray);
		m_colorProperties.Add("_PannerColor", Color.black);
		m_colorProperties.Add("_MaskMap", Color.white);
		m_colorProperties.Add("_OutLineColor", Color.black);
		m_colorProperties.Add("_FresnelColor", Color.black);
	}
}
