/*
 * Loads role function rows, each tying a scene and a function to a title, and returns the rows for
 * one scene.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using static TGEnum;

[Serializable]
public class RoleFunctionData : LocalDataBase
{
	#region 属性
	public PlayerSceneEnum sceneType;
	public PlayerFunctionEnum RoleFunctionType;
	public string title;

	/// <summary>
	/// Not serialized, so it is not stored with the asset and is empty after loading.
	/// </summary>
	[NonSerialized]
	public LobbyPlayerInfo playerInfo;
	#endregion

	#region 方法

	public override void initWithStr(string strData, char splitChar = ',')
	{
		string[] str = strData.Split(splitChar);

		this.id = getInt(str[0]);
		// Casting an int to an enum does no range check, so an unknown number is kept as that raw
		// value.
		this.sceneType = (PlayerSceneEnum)getInt(str[1]);
		this.RoleFunctionType = (PlayerFunctionEnum)getInt(str[2]);
		this.title = str[3];
	}

	#endregion
}

public class RoleFunctionDataMap : ScriptableObject, LocalDataMapBase
{
    public List<RoleFunctionData> list = new List<RoleFunctionData>();

    #region 方法

    public void SetMapCsv(string[] rows)
    {
        list.Clear();

        for (int i = 1; i < rows.Length; ++i)
        {
            RoleFunctionData m = new RoleFunctionData();
            m.initWithStr(rows[i], ',');

            list.Add(m);
        }
    }
    /// <summary>
    /// Builds a new list on each call, in table order, and returns it empty when no row has that
    /// scene type.
    /// </summary>
    public List<RoleFunctionData> getDataListBySceneType(PlayerSceneEnum type)
    {
        List<RoleFunctionData> newList = new List<RoleFunctionData>();
        for (int i = 0; i < list.Count; i++)
        {
	        if(type == list[i].sceneType)
				newList.Add(list[i]);
        }
        return newList;
    }
    #endregion
}
