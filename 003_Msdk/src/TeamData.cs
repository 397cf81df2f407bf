/*
 * One row of the team table, parsed from a delimited text line.
 */
using UnityEngine;

[System.Serializable]
public class TeamData : LocalDataBase {

	public int scenesID;
	public string scenesName;

	public TeamData()
		: base()
	{
 
	}
	
	/// <summary>
	/// Expects at least three fields (id, scene id, scene name); fewer throw
	/// IndexOutOfRangeException.
	/// </summary>
	public override void initWithStr(string strData, char splitChar=',') 
	{
		string[] sourceData = strData.Split(splitChar);
		this.id = getInt(sourceData[0]);
		this.scenesID = getInt(sourceData[1]);
		this.scenesName = sourceData[2];
	}
}
