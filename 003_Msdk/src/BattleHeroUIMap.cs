/*
 * Holds static lookup tables that map integer codes to display text, sprite names and colors for
 * the battle hero UI. The static constructor fills them once, before first use. Reading a code
 * that is not listed through the indexer throws KeyNotFoundException, so callers should use
 * TryGetValue or ContainsKey for codes they cannot vouch for.
 */
using System.Collections.Generic;
using UnityEngine;
public static class BattleHeroUIMap
{
	/// <summary>
	/// Holds a single entry, code 4.
	/// </summary>
	public static Dictionary<int, string> m_attackerStateMap;
	public static Dictionary<int, string> m_attackedStateMap;
	/// <summary>
	/// Codes 0, 1 and 2 map to sprite names that differ only in their last letter.
	/// </summary>
	public static Dictionary<int, string> m_targetTypeMap;
	public static Dictionary<int, Color> m_stateGOColorMap;
	static BattleHeroUIMap()
	{
		BattleHeroUIMap.m_attackerStateMap = new Dictionary<int, string>();
		BattleHeroUIMap.m_attackerStateMap.Add(4, "Block");
		BattleHeroUIMap.m_attackedStateMap = new Dictionary<int, string>();
		BattleHeroUIMap.m_attackedStateMap.Add(1, "闪避");
		BattleHeroUIMap.m_attackedStateMap.Add(3, "暴击");
		BattleHeroUIMap.m_targetTypeMap = new Dictionary<int, string>();
		BattleHeroUIMap.m_targetTypeMap.Add(0, "arrow1_y");
		BattleHeroUIMap.m_targetTypeMap.Add(1, "arrow1_g");
		BattleHeroUIMap.m_targetTypeMap.Add(2, "arrow1_r");
		// Built in a local and assigned last, so the field is set only after all five entries
		// (codes 0 to 4, all with alpha 255) are in place.
		Dictionary<int, Color> dictionary = new Dictionary<int, Color>();
		dictionary.Add(0, new Color32(255, 149, 64, 255));
		dictionary.Add(1, new Color32(199, 69, 242, 255));
		dictionary.Add(2, new Color32(201, 209, 214, 255));
		dictionary.Add(3, new Color32(244, 50, 1, 255));
		dictionary.Add(4, new Color32(255, 222, 0, 255));
		BattleHeroUIMap.m_stateGOColorMap = dictionary;
	}
}
