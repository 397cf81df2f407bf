/*
 * Loads scene boundary rows, each a scene name with left, right, top and bottom edges, and finds
 * them by scene name.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 场景边界数据
/// </summary>
[Serializable]
public class SceneRectData : LocalDataBase
{
	#region 属性

	public string sceneName;
	public float leftEdge;
	public float rightEdge;
	public float topEdge;
	public float bottomEdge;
	#endregion

	public override void initWithStr(string strData, char splitChar = ',')
	{
		string[] str = strData.Split(splitChar);

		this.id = getInt(str[0]);
		this.sceneName = str[1];
		this.leftEdge = getFloat(str[2]);
		this.rightEdge = getFloat(str[3]);
		this.topEdge = getFloat(str[4]);
		this.bottomEdge = getFloat(str[5]);
	}
}

public class SceneRectDataMap : ScriptableObject, LocalDataMapBase
{
	#region 属性

	public List<SceneRectData> dataList = new List<SceneRectData>();

	#endregion

	#region 方法

	/// <summary>
	/// Clears dataList and parses every row after the header; each row needs six columns.
	/// </summary>
	public void SetMapCsv(string[] rows)
	{
		dataList.Clear();

		for (int i = 1; i < rows.Length; ++i)
		{
			SceneRectData m = new SceneRectData();
			m.initWithStr(rows[i], ',');

			dataList.Add(m);
		}
	}

	/// <summary>
	/// Uses an exact, case-sensitive match; the first row with that name is returned, or null if
	/// there is none.
	/// </summary>
	public SceneRectData getDataByName(string sceneName)
	{
		for (int i = 0; i < dataList.Count; i++)
		{
			if (dataList[i].sceneName == sceneName)
			{
				return dataList[i];
			}
		}

		return null;
	}

	#endregion
}
