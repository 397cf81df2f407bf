/*
 * Holds TeamData rows loaded from CSV text and finds them by id or by scene id with a linear scan.
 */
using UnityEngine;
using System.Collections.Generic;

public class TeamDataMap : ScriptableObject, LocalDataMapBase {
	
	[SerializeField]
	private List<TeamData> dataList;

	public TeamDataMap() 
	{
		this.dataList = new List<TeamData>();
	}
	/// <summary>
	/// A negative id returns null at once. Otherwise the first row whose id matches wins, or null
	/// if none does.
	/// </summary>
	public TeamData GetDataByID(int id)
	{
		if (id < 0)
		{
			return null;
		}
		TeamData result = null;
		for (int i = 0; i < this.dataList.Count; ++i) {
			if (id == (this.dataList[i]).id)
			{
				result = this.dataList[i];
				break;
			}
		}
		return result;
	}
	public TeamData GetDataByScenesID(int id)
	{
		if (id < 0)
		{
			return null;
		}
		TeamData result = null;
		for (int i = 0; i < this.dataList.Count; ++i) {
			if (id == (this.dataList[i]).scenesID)
			{
				result = this.dataList[i];
				break;
			}
		}
		return result;
	}
	public int GetCount()
	{
		return this.dataList.Count;
	}
	/// <summary>
	/// Row 0 is skipped as a header. Blank rows still add a TeamData with default fields, so
	/// GetCount includes them.
	/// </summary>
	public void SetMapCsv(string[] rows)
	{
		this.dataList.Clear();
		for (int i=1; i<rows.Length; ++i)
		{
			TeamData data = new TeamData();
			if (rows[i].Trim().Length > 0)
			{
				data.initWithStr(rows[i], ',');
			}
			this.dataList.Add(data);
		}
	}
}
