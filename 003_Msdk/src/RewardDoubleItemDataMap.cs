/*
 * Parses reward-double rows into a list that can be searched by id. Each row gives text fields, a
 * '#'-separated list of jump systems and any number of reward triples.
 */
using static GameClient;
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class RewardDoubleItemData : LocalDataBase
{
	#region 属性

	public string time;
	public string sceneType;
	public string fieldId;
	public string description;
	public string image;
	public List<ELimitSystemType> jumpSys;
	public List<PlayerReward> items;
	#endregion

	#region 方法

	public override void initWithStr(string strData, char splitChar = ',')
	{
		string[] str = strData.Split(splitChar);

		this.id = getInt(str[0]);
		this.time = str[1];
		this.sceneType = str[2];
		this.fieldId = str[3];
		this.description = str[4];
		this.image = str[5];
		
		// Each '#' part must name an ELimitSystemType member, ignoring case; otherwise Enum.Parse
		// throws and the row fails.
		string[] jumpSys = str[6].Split('#');
		this.jumpSys = new List<ELimitSystemType>();
		for (int i = 0; i < jumpSys.Length; i++)
		{
			this.jumpSys.Add((ELimitSystemType)Enum.Parse(typeof(ELimitSystemType), jumpSys[i], true));
		}

		items = new List<PlayerReward>();
		// Rewards come in (type, id, count) triples starting at column 7. Stopping before Length -
		// 2 keeps i + 2 in range, so 13 columns give triples at 7 and 10, and a trailing partial
		// triple is ignored. A triple whose type cell is empty is skipped.
		for (int i = 7; i < str.Length-2; i += 3)
		{
			if(string.IsNullOrEmpty(str[i]))
				continue;
			PlayerReward item = new PlayerReward();
			item.reward_type_ = (byte)Enum.Parse(typeof(ERewardType), str[i], true);
			item.reward_id_ = getInt(str[i + 1]);
			item.reward_count_ = getInt(str[i + 2].Trim());
			items.Add(item);
		}
	}

	#endregion
}

public class RewardDoubleItemsDataMap : ScriptableObject, LocalDataMapBase
{
    public List<RewardDoubleItemData> dataList = new List<RewardDoubleItemData>();

    /// <summary>
    /// Implemented explicitly, so it can only be called through a LocalDataMapBase reference; it
    /// replaces dataList with every row after the header.
    /// </summary>
    void LocalDataMapBase.SetMapCsv(string[] rows)
    {
        dataList.Clear();

        for (int i = 1; i < rows.Length; ++i)
        {
            RewardDoubleItemData m = new RewardDoubleItemData();
            m.initWithStr(rows[i], ',');

            dataList.Add(m);
        }
    }

    public RewardDoubleItemData getItemByID(int itemId)
    {
	    for (int i = 0; i < dataList.Count; i++)
	    {
		    if (dataList[i].id == itemId)
		    {
			    return dataList[i];
		    }
	    }
	    return null;
    }
}
