/*
 * Orders effects by start time, earliest first. Equal start times compare as 0, leaving their
 * relative order to the sort.
 */
using System.Collections.Generic;
using UnityEngine;

public class EffectComparer : IComparer<EffectInfoBase>
{
	public int Compare(EffectInfoBase x, EffectInfoBase y)
	{
		int result = 0;
		if (x.m_startTime < y.m_startTime)
		{
			result = -1;
		}
		else if (x.m_startTime > y.m_startTime)
		{
			result = 1;
		}
		return result;
	}
}
