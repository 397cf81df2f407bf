/*
 * Describes how each skill is presented (animation type numbers, timings and screen flags) and
 * keeps those descriptions in a map keyed by skill ID. A reverse index maps each resource ID to
 * the skill IDs that use it. TGSkillMap fills m_presentInfoMap either from CSV rows in SetMapCsv
 * or from its serializable dictionary base in OnAfterDeserialize. Both paths finish by calling
 * SetPrefabNameSkillList so the reverse index matches the map. OnBeforeSerialize stores only
 * m_presentInfoMap, since the index can be derived again.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using System.Globalization;

/// <summary>
/// A plain data class marked [Serializable] so Unity can store it as a dictionary value; every
/// field is public.
/// </summary>
[Serializable]
public class TGPresentInfo
{
	public string m_positiveResourceID;
	
	public int m_positiveAttackType;
	
	public int m_positivePrepareType;
	
	public int m_positiveForwardType;
	
	public int m_positiveBackType;
	
	public int m_passiveAttackedType;
	
	public int m_passiveDeadType;
	
	public int m_passiveIdleType;

	public int m_passiveBossSkillType;

	public bool m_farAttack;
	
	public bool m_needPrepare;
	
	public float m_attackLength;
	
	public float m_skillWholeLength;
	
	public float m_rushTime;

	public float m_prepareTime;

	public bool m_blackScreen;

	public bool m_prepareBlackScreen;

	public bool m_eagleHit;

	public bool m_lookAtTarget;

	public string m_description;

	/// <summary>
	/// Each parameter is assigned to the field of the same meaning; paasiveBossSkillType goes to
	/// m_passiveBossSkillType.
	/// </summary>
	public TGPresentInfo(string positiveResourceID, int positiveAttackType, int positivePrepareType, int positiveForwardType,
	                     int positiveBackType, int passiveAttackedType, int passiveDeadType, int passiveIdleType, int paasiveBossSkillType,
	                     bool farAttack, bool needPrepare, float attackLength, float skillWholeLength, float rushTime, float prepareTime,
	                     bool blackScreen, bool prepareBlackScreen, bool eagleHit, bool lookAtTarget,
	                     string description)
	{
		m_positiveResourceID = positiveResourceID;
		m_positiveAttackType = positiveAttackType;
		m_positivePrepareType = positivePrepareType;
		m_positiveForwardType = positiveForwardType;
		m_positiveBackType = positiveBackType;
		m_passiveAttackedType = passiveAttackedType;
		m_passiveDeadType = passiveDeadType;
		m_passiveIdleType = passiveIdleType;
		m_passiveBossSkillType = paasiveBossSkillType;
		m_farAttack = farAttack;
		m_needPrepare = needPrepare;
		m_eagleHit = eagleHit;
		m_attackLength = attackLength;
		m_skillWholeLength = skillWholeLength;
		m_rushTime = rushTime;
		m_prepareTime = prepareTime;
		m_blackScreen = blackScreen;
		m_prepareBlackScreen = prepareBlackScreen;
		m_lookAtTarget = lookAtTarget;
		m_description = description;
	}

	/// <summary>
	/// Builds a new instance from info's type, timing and flag fields. info must not be null,
	/// because each field is read from it directly.
	/// </summary>
	public TGPresentInfo(TGPresentInfo info)
	{
		m_positiveResourceID = info.m_positiveResourceID;
		m_positiveAttackType = info.m_positiveAttackType;
		m_positivePrepareType = info.m_positivePrepareType;
		m_positiveForwardType = info.m_positiveForwardType;
		m_positiveBackType = info.m_positiveBackType;
		m_passiveAttackedType = info.m_passiveAttackedType;
		m_passiveDeadType = info.m_passiveDeadType;
		m_passiveIdleType = info.m_passiveIdleType;
		m_passiveBossSkillType = info.m_passiveBossSkillType;
		m_farAttack = info.m_farAttack;
		m_needPrepare = info.m_needPrepare;
		m_attackLength = info.m_attackLength;
		m_skillWholeLength = info.m_skillWholeLength;
		m_rushTime = info.m_rushTime;
		m_blackScreen = info.m_blackScreen;
		m_prepareBlackScreen = info.m_prepareBlackScreen;
		m_eagleHit = info.m_eagleHit;
		m_lookAtTarget = info.m_lookAtTarget;
		m_prepareTime = info.m_prepareTime;
	}
}

public class TGSkillMap : SerializableDictionary<string, TGPresentInfo>, LocalDataMapBase, ISerializationCallbackReceiver
{
	//Key:特效预制件名称， Value:技能ID列表
	[NonSerialized]
	public readonly Dictionary<string, List<string>> m_prefabNameSkillList;
	
	//Key:技能ID， Value:技能表现信息
	[NonSerialized]
	public Dictionary<string, TGPresentInfo> m_presentInfoMap;

	/// <summary>
	/// Both maps are created before SetPrefabNameSkillList runs. At this point the present-info map
	/// is empty, so the reverse index also starts empty.
	/// </summary>
	public TGSkillMap()
	{
		m_prefabNameSkillList = new Dictionary<string, List<string>>();
		m_presentInfoMap = new Dictionary<string, TGPresentInfo>();
		SetPrefabNameSkillList();
	}
	
	/// <summary>
	/// Groups skill IDs under their m_positiveResourceID in the map's enumeration order. For
	/// example, skills "A" and "B" that both use resource "X" give "X" the list [A, B]. It clears
	/// the index first, so it must be rerun after any change to m_presentInfoMap.
	/// </summary>
	public void SetPrefabNameSkillList()
	{
		m_prefabNameSkillList.Clear();
		foreach(string skillID in m_presentInfoMap.Keys)
		{
			TGPresentInfo info = m_presentInfoMap[skillID];
			if (m_prefabNameSkillList.ContainsKey(info.m_positiveResourceID) && m_prefabNameSkillList[info.m_positiveResourceID] != null)
			{
				m_prefabNameSkillList[info.m_positiveResourceID].Add(skillID);
			}
			else
			{
				List<string> list = new List<string>();
				list.Add(skillID);
				m_prefabNameSkillList.Add(info.m_positiveResourceID, list);
			}
		}
	}

	/// <summary>
	/// Replaces m_presentInfoMap with one entry per data row, skipping row 0. Columns 0 and 1 are
	/// the skill ID and resource ID, 2 to 11 are ints, 12 to 15 floats, and 16 to 19 flag text. The
	/// first field that fails its check is logged and the whole row is dropped. A null or empty
	/// rows array is logged and the old map is kept.
	/// </summary>
	public void SetMapCsv(string[] rows)
	{
		char delimiter = ',';
		if (rows != null && rows.Length > 0)
		{
			m_presentInfoMap.Clear();
			for(int i = 1; i < rows.Length; i++)
			{
				string row = rows[i];
				string[] strs = row.Split(delimiter);
				// These starting values are overwritten by each successful TryParse. A row is
				// stored only when every parse succeeds.
				int positiveAttackType = -1;
				int positivePrepareType = -1;
				int positiveForwardType = -1;
				int positiveBackType = -1;
				int passiveAttackType = -1;
				int passiveDeadType = -1;
				int passiveIdleType = -1;
				int nKind = 0;
				int farAttack = 0;
				if (!string.IsNullOrEmpty(strs[0]))
				{
					if (!string.IsNullOrEmpty(strs[1]))
					{
						if(!string.IsNullOrEmpty(strs[2]) && int.TryParse(strs[2], out positiveAttackType))
						{

							if(!string.IsNullOrEmpty (strs[3]) && int.TryParse(strs[3], out positivePrepareType))
							{

								if(!string.IsNullOrEmpty (strs[4]) && int.TryParse(strs[4], out positiveForwardType))
								{

									if(!string.IsNullOrEmpty (strs[5]) && int.TryParse(strs[5], out positiveBackType))
									{

										if(!string.IsNullOrEmpty (strs[6]) && int.TryParse(strs[6], out passiveAttackType))
										{

											if(!string.IsNullOrEmpty (strs[7]) && int.TryParse(strs[7], out passiveDeadType))
											{

												if(!string.IsNullOrEmpty (strs[8]) && int.TryParse(strs[8], out passiveIdleType))
												{

													if(!string.IsNullOrEmpty (strs[9]) && int.TryParse(strs[9], out nKind))
													{

														// farAttack and needPrepare are read as ints, and
														// only the value 1 becomes true when the info is
														// built.
														if(!string.IsNullOrEmpty (strs[10]) && int.TryParse(strs[10], out farAttack))
														{
															int needPrepare = -1;
															if(!string.IsNullOrEmpty (strs[11]) && int.TryParse(strs[11], out needPrepare))
															{
																float attackLength = 0.0f;
																// skillWholeLength starts at 3, but this value is
																// overwritten as soon as column 13 parses, so it
																// never reaches a stored row.
																float skillWholeLength = 3.0f;
																float rushTime = 0.0f;
																float prepareTime = 0.0f;
																// All four floats use the invariant culture, so
																// "0.5" reads as one half whatever the device locale
																// is.
																if(!string.IsNullOrEmpty (strs[12]) && float.TryParse(strs[12], NumberStyles.Float, CultureInfo.InvariantCulture, out attackLength))
																{
																	if(!string.IsNullOrEmpty (strs[13]) && float.TryParse(strs[13], NumberStyles.Float, CultureInfo.InvariantCulture, out skillWholeLength))
																	{
																		if(!string.IsNullOrEmpty (strs[14]) && float.TryParse(strs[14], NumberStyles.Float, CultureInfo.InvariantCulture, out rushTime))
																		{
																			if(!string.IsNullOrEmpty (strs[15]) && float.TryParse(strs[15], NumberStyles.Float, CultureInfo.InvariantCulture, out prepareTime))
																			{
																		        // prepareTime is kept only when needPrepare is
																		        // exactly 1. For example, needPrepare 0 with a
																		        // prepareTime of 1.2 stores 0.
																		        if (needPrepare != 1)
																		        {
																		            prepareTime = 0;
																		        } 
																				
																				string description = string.Empty;
																				// A flag is true only for the exact text "1". Column
																				// 19 alone has blank characters stripped first, so
																				// "1 " counts there but not in columns 16 to 18.
																				bool blackScreen = strs[16] == "1";

																				bool prepareBlackScreen = strs[17] == "1";
        // eagleHit
																                bool eagleHit = strs[18] == "1";
																				bool lookAtTarget = TGCommonFunc.RemoveBlankChar(strs[19]) == "1";


																				// The description takes column 19's raw text when it
																				// is non-empty and otherwise stays the empty string.
																				if (!string.IsNullOrEmpty(strs[19]))
																				{
																					description = strs[19];
																				}

																				TGPresentInfo presentInfo = new TGPresentInfo(strs[1], positiveAttackType, positivePrepareType, positiveForwardType,
																				                                              positiveBackType, passiveAttackType, passiveDeadType, passiveIdleType, nKind,
																				                                              farAttack == 1, needPrepare == 1, attackLength, skillWholeLength, rushTime, prepareTime, blackScreen,
																				                                              prepareBlackScreen, eagleHit, lookAtTarget, description);
																				// Dictionary.Add throws ArgumentException on a
																				// repeated key, so skill IDs must be unique across
																				// rows.
																				m_presentInfoMap.Add(strs[0], presentInfo);
																			}
																			else
																			{
																				EldaRaCore.LogError("Debug  :strs[15]:   " + strs[15]);
																			}
																		}
																		else
																		{
																			EldaRaCore.LogError("Debug  :strs[14]:  " + strs[14]);
																		}
																	}
																	else
																	{
																		EldaRaCore.LogError("Debug  :strs[13]:  " + strs[13]);
																	}
																}
																else
																{
																	EldaRaCore.LogError("Debug  :strs[12]:  " + strs[12]);
																}
															}
															else
															{
																EldaRaCore.LogError("Debug  :strs[11]:  " + strs[11]);
															}
														}
														else
														{
															EldaRaCore.LogError("Debug  :strs[10]:  " + strs[10]);
														}
													}
													else
													{
														EldaRaCore.LogError("Debug  :strs[9]:  " + strs[9]);
													}
												}
												else
												{
													EldaRaCore.LogError("Debug  :strs[8]:  " + strs[8]);
												}
											}
											else
											{
												EldaRaCore. LogError("Debug  :strs[7]:  " + strs[7]);
											}
										}
										else
										{
											EldaRaCore. LogError("Debug  :strs[6]:  " + strs[6]);
										}
									}
									else
									{
										EldaRaCore. LogError("Debug  :strs[5]:  " + strs[5]);
									}
								}
								else
								{
									EldaRaCore. LogError("Debug  :strs[4]:  " + strs[4]);
								}
							}
							else
							{
								EldaRaCore. LogError("Debug  :strs[3]:  " + strs[3]);
							}
						}
						else
						{
							EldaRaCore. LogError("Debug  :strs[2]:  " + strs[2]);
						}
					}
					else
					{
						EldaRaCore. LogError("Debug  :strs[1]:  " + strs[1]);
					}
				}
				else
				{
					EldaRaCore. LogError("Debug  :strs[0]:  " + strs[0]);
				}
			}
		}
		else
		{
			// Reached when rows is null or has no elements.
			EldaRaCore. LogError("Debug  :text.length < 0");
		}
		// Runs on every path that returns normally, so the reverse index reflects m_presentInfoMap
		// afterwards, including when the old map was kept.
		SetPrefabNameSkillList();
	}

	public void OnBeforeSerialize()
    {
		// Only the skill-to-info map is stored. The resource-to-skills index is derived from it
		// and rebuilt on load.
		SerializeDictionary(m_presentInfoMap);
    }

    public void OnAfterDeserialize()
	{
		// Reassigns m_presentInfoMap through ref, so that field cannot be readonly.
		DeserializeDictionary(ref m_presentInfoMap);
		// Rebuilds the reverse index from the newly loaded map.
		SetPrefabNameSkillList();
    }
}
