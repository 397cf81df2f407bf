/*
 * Holds the table of automatic guide triggers, which SetMapCsv fills row by row from CSV text, and
 * answers lookups against it. Each GetAutoGuideId overload scans the list in order. It returns the
 * GuideId of the first matching entry whose LimitType is ELST_BEGIN or passes
 * PubMethod.CheckSysOpen, or -1 when no entry qualifies. GetAutoGuideInfoById and
 * GetAllHaveLimitList read the same list.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using static GameClient;

[Serializable]
public class AutoGuideInfo
{
	public int GuideId;
	public OpenType OpenType;
	public int SceneId;
	public int NodeId;
	public int Level;
	public ELimitSystemType LimitType;
}

public class AutoGuideOpenConfig : ScriptableObject, LocalDataMapBase
{
	/// <summary>
	/// The list keeps CSV row order, and lookups stop at the first match, so earlier rows win when
	/// several share a trigger.
	/// </summary>
	public List<AutoGuideInfo> m_autoGuideInfoList;

	public AutoGuideOpenConfig()
	{
		m_autoGuideInfoList = new List<AutoGuideInfo>();
	}

	public int GetAutoGuideId(int sceneId, int nodeId, int days)
	{
		int guideId = -1;
		for (int i = 0; i < m_autoGuideInfoList.Count; i++)
		{
			if (m_autoGuideInfoList[i].OpenType == OpenType.FieldNode
				&& m_autoGuideInfoList[i].SceneId == sceneId
				&& m_autoGuideInfoList[i].NodeId == nodeId)
			{
				// ELST_BEGIN marks an entry with no system limit, and such an entry is accepted
				// without calling CheckSysOpen.
				if (m_autoGuideInfoList[i].LimitType == ELimitSystemType.ELST_BEGIN || PubMethod.CheckSysOpen(m_autoGuideInfoList[i].LimitType, true))
				{
					guideId = m_autoGuideInfoList[i].GuideId;
					break;
				}
			}
		}
		return guideId;
	}

	public int GetAutoGuideId(int level, int days)
	{
		int guideId = -1;
		for (int i = 0; i < m_autoGuideInfoList.Count; i++)
		{
			if (m_autoGuideInfoList[i].OpenType == OpenType.HeroLevel && m_autoGuideInfoList[i].Level == level)
			{
				if (m_autoGuideInfoList[i].LimitType == ELimitSystemType.ELST_BEGIN || PubMethod.CheckSysOpen(m_autoGuideInfoList[i].LimitType, true))
				{
					guideId = m_autoGuideInfoList[i].GuideId;
					break;
				}
			}
		}
		return guideId;
	}

	/// <summary>
	/// Returns null when no entry carries the given id.
	/// </summary>
	public AutoGuideInfo GetAutoGuideInfoById(int guideId)
	{
		AutoGuideInfo info = null;
		for (int i = 0; i < m_autoGuideInfoList.Count; i++)
		{
			if (m_autoGuideInfoList[i].GuideId == guideId)
			{
				info = m_autoGuideInfoList[i];
				break;
			}
		}
		return info;
	}

	public List<AutoGuideInfo> GetAllHaveLimitList()
	{
		List<AutoGuideInfo> list = new List<AutoGuideInfo>();
		for (int i = 0; i < m_autoGuideInfoList.Count; i++)
		{
			// Collects every entry whose LimitType was set from the sixth CSV column.
			if (m_autoGuideInfoList[i].LimitType != ELimitSystemType.ELST_BEGIN)
			{
				list.Add(m_autoGuideInfoList[i]);
			}
		}
		return list;
	}

	public void SetMapCsv(string[] rows)
	{
		char sep = ',';
		if (rows.Length > 0)
		{
			m_autoGuideInfoList.Clear();
			// Starts at 1 because row 0 is skipped as a header. An empty array leaves the existing
			// list untouched, while a header-only array clears it.
			for(int i = 1; i < rows.Length; i++)
			{
				string[] cols = rows[i].Split(sep);
				AutoGuideInfo info = new AutoGuideInfo();
				// Each row needs at least five comma-separated columns or indexing throws, and
				// int.Parse throws on non-numeric text.
				info.GuideId =int.Parse( TGCommonFunc.RemoveBlankChar(cols[0]));
				info.OpenType = (OpenType)(int.Parse(TGCommonFunc.RemoveBlankChar(cols[1])));
				info.SceneId = int.Parse(TGCommonFunc.RemoveBlankChar(cols[2]));
				info.NodeId = int.Parse(TGCommonFunc.RemoveBlankChar(cols[3]));
				info.Level = int.Parse(TGCommonFunc.RemoveBlankChar(cols[4]));
				info.LimitType = ELimitSystemType.ELST_BEGIN;
				// The sixth column is optional: when it is absent or blank the entry keeps
				// ELST_BEGIN, otherwise Enum.Parse accepts an enum member name or its number.
				if (cols.Length > 5 && !string.IsNullOrEmpty(TGCommonFunc.RemoveBlankChar(cols[5])))
				{
					info.LimitType = (ELimitSystemType)Enum.Parse(typeof(ELimitSystemType), TGCommonFunc.RemoveBlankChar(cols[5]));
				}
				m_autoGuideInfoList.Add(info);
			}
		}
	}
}
