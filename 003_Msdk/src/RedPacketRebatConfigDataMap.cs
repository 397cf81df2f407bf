/*
 * Reads rebate rows, each with an id, an activity id, a day and a rebate, into a list that is
 * replaced on every load and searched by id.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class RedPacketRebatConfigData : LocalDataBase
{
	#region 属性

	public int activity_id;
	public int day;
	public float rebate;

	[Serializable]
	public struct ActivityNode
	{
		public int index;
		public List<int> activitys;
	}
	#endregion

	#region 方法

	/// <summary>
	/// Expects at least four columns; any extra columns are ignored.
	/// </summary>
	public override void initWithStr(string strData, char splitChar = ',')
	{
		string[] str = strData.Split(splitChar);

		this.id = getInt(str[0]);

		this.activity_id = getInt(str[1]);

		this.day = getInt(str[2]);
		this.rebate = getFloat(str[3]);
	}

	#endregion
}

public class RedPacketRebatConfigDataMap : ScriptableObject, LocalDataMapBase
{
    public List<RedPacketRebatConfigData> datas = new List<RedPacketRebatConfigData>();

    public void SetMapCsv(string[] rows)
    {
        datas.Clear();

        for (int i = 1; i < rows.Length; ++i)
        {
            RedPacketRebatConfigData m = new RedPacketRebatConfigData();
            m.initWithStr(rows[i], ',');

            datas.Add(m);
        }
    }

    /// <summary>
    /// Scans datas in table order; the first row with a matching id wins, and null means there was
    /// no match.
    /// </summary>
    public RedPacketRebatConfigData getDataByType(int type)
    {
        for (int i = 0; i < datas.Count; i++)
        {
            if (datas[i].id == type)
            {
                return datas[i];
            }
        }
        return null;
    }
}
