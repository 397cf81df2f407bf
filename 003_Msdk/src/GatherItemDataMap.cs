/*
 * Parses gather-activity rows into GatherItemData records. Each record holds a description,
 * settings for a jump button, one collect target with a quality, and reward items.
 * GatherItemDataMap stores the records in file order on a ScriptableObject and finds one by id
 * with a linear scan, returning the first match or null.
 */
using static GameClient;
using System;
using System.Collections.Generic;
using UnityEngine;
/// <summary>
/// Pairs a target item with a quality number read from the same row.
/// </summary>
[System.Serializable]
public class GatherData
{
    public PlayerReward Target;
    public int Quality;
}
[System.Serializable]
public class GatherItemData : LocalDataBase
{
    public string description;
    public bool showButton;
    public List<ELimitSystemType> jumpSys;
    public ActivityShowDialogType dialogType;
    public List<GatherData> targets;
    public List<PlayerReward> rewards;

    /// <summary>
    /// Needs at least 10 columns. Column 3 is a '#'-separated list of system enum names and column
    /// 4 an optional dialog enum name; both are matched ignoring case, and unknown names throw
    /// ArgumentException.
    /// </summary>
    public override void initWithStr(string strData, char splitChar = ',')
    {
        string[] datas = strData.Split(splitChar);
        id = getInt(datas[0]);
        description = datas[1];

        showButton = getInt(datas[2]) == 1;

        jumpSys = new List<ELimitSystemType>();
        string[] jump_sys_ = datas[3].Split('#');
        for (int j = 0; j < jump_sys_.Length; j++)
        {
            if (!String.IsNullOrEmpty(jump_sys_[j]))
            {
                jumpSys.Add((ELimitSystemType)Enum.Parse(typeof(ELimitSystemType), jump_sys_[j], true));
            }
        }

        if (!String.IsNullOrEmpty(datas[4]))
        {
            dialogType = (ActivityShowDialogType)Enum.Parse(typeof(ActivityShowDialogType), datas[4], true);
        }

        targets = new List<GatherData>();
		// i starts at 5 and steps by 5 while below 10, so this loop runs once and reads one target
		// from columns 5 to 9.
		for (int i = 5; i < 10; i+=5)
		{
			// An empty type cell leaves targets empty instead of adding a blank target.
			if(String.IsNullOrEmpty(datas[i+1]))
			{
				continue;
			}

            GatherData data_ = new GatherData();

			PlayerReward temp_ = new PlayerReward();
            // In the target block the id comes first, then the type name, with quality in column 8
            // and count in column 9.
            temp_.reward_id_ = getInt(datas[i]);
			temp_.reward_type_ = (byte)(int)Enum.Parse(typeof(ERewardType), datas[i+1], true);
			temp_.reward_count_ = getInt(datas[i+4]);

            data_.Quality = getInt(datas[i + 3]);
            data_.Target = temp_;

            targets.Add(data_);
        }

        rewards = new List<PlayerReward>();
        // Rewards start at column 15 as triples of type name, id and count. An empty type skips
        // its triple, and a trailing partial triple is dropped.
        for (int i = 15; i < datas.Length - 2; i += 3)
        {
            if (String.IsNullOrEmpty(datas[i]))
            {
                continue;
            }
            PlayerReward temp_ = new PlayerReward();
            temp_.reward_type_ = (byte)(int)Enum.Parse(typeof(ERewardType), datas[i], true);
            temp_.reward_id_ = getInt(datas[i + 1]);
            temp_.reward_count_ = getInt(datas[i + 2]);
            rewards.Add(temp_);
        }

    }
}


public class GatherItemDataMap : ScriptableObject, LocalDataMapBase
{
    public List<GatherItemData> datas = new List<GatherItemData>();

    public void SetMapCsv(string[] rows)
    {
        // The list is cleared first so a reload replaces it; rows[0] is never parsed.
        datas.Clear();
        for (int i = 1; i < rows.Length; i++)
        {
            GatherItemData data = new GatherItemData();
            data.initWithStr(rows[i], ',');
            datas.Add(data);
        }
    }

    public GatherItemData getDataById(int _id)
    {
        for (int i = 0; i < datas.Count; i++)
        {
            if (datas[i].id == _id)
            {
                return datas[i];
            }
        }

        return null;
    }

}
