/*
 * Describes a recharge reward activity. ChargeData holds its activity type, prefab paths and
 * command names. ChargeItemData parses one CSV row into an entry, and ChargeItemDataMap builds the
 * entry list from a table and looks entries up by id.
 */
using System;
using System.Collections.Generic;

using ProtoBuf;
using static GameClient;
using ProtoBuf.Meta;

/************************************************************************************/
//档位奖励活动

public class ChargeData
{
    //const
    public const ActivityType ACTIVITY_TYPE = ActivityType.ACT_RECHARGE_REWARD_CONFIG;

    //path
    public const string PATH_PREFAB_PANEL = "WelfareSys/ChargeReward/ChargeRewardPanel";
    public const string PATH_PREFAB_ITEM = "WelfareSys/ChargeReward/ChargeRewardItem";

    //server
    public const string CMD_CS_Info = "GetRechargeActivityInfo";
    public const string CMD_CS_Award = "GetRechargeRewardByIndex";

    public const string CMD_SC_Info = "handle_CE_ChargeInfo";
    public const string CMD_SC_ItemRefresh = "handle_CE_ChargeItemRefresh";
    public const string CMD_SC_ItemOperate = "handle_CE_ChargeItemOperate";

}

/********************************/
[Serializable]
public class ChargeItemData : LocalDataBase
{
    public GameClient.ActivityType Type;
    public string Desc;
    public int NumMax;
    public int Num;
    public int State;
    public List<ELimitSystemType> JumpSys;
    public List<PlayerReward> AwardList = new List<PlayerReward>();

    public override void initWithStr(string strData, char splitChar = ',')
    {
        // Column positions: 0 is the id, 2 the activity type, 3 the description, 7 to 21 the
        // rewards in groups of three (type, id, count), and 22 the jump systems.
        int award_id = 0, award_type = 2, award_desc = 3, award_jump = 22,
        reward_start = 7, reward_end = 21, reward_step = 3;

        string[]arr = strData.Split(splitChar);
        // Rows shorter than 23 fields are skipped, and the item keeps its default values.
        if (arr.Length <= award_jump)
        {
            return;
        }

        //id
        id   = getInt(arr[award_id]);

        //类型
        Type = (GameClient.ActivityType)Enum.Parse(typeof(GameClient.ActivityType), arr[award_type], true);

        //说明
        Desc = arr[award_desc];

        //跳转系统
        JumpSys = new List<ELimitSystemType>();
        // The jump column holds '#'-separated system names that are matched case-insensitively;
        // empty pieces, such as those left by a trailing '#', are skipped.
        if (!string.IsNullOrEmpty(arr[award_jump].Trim()))
        {
            string[] jumps = arr[award_jump].Split('#');
            for (int i = 0; i < jumps.Length; i++)
            {
                if (string.IsNullOrEmpty(jumps[i]))
                {
                    continue;
                }
                JumpSys.Add((ELimitSystemType)Enum.Parse(typeof(ELimitSystemType), jumps[i], true));
            }
        }

        //奖励
        AwardList.Clear();
        // Reward groups start at columns 7, 10, 13, 16 and 19, so there are at most five rewards,
        // and a group with an empty type column is skipped. E.g. a type name in column 7 with 1001
        // and 5 in columns 8 and 9 adds one reward with id 1001 and count 5.
        for (int i = reward_start; i <= reward_end; i += reward_step)
        {
            if (string.IsNullOrEmpty(arr[i]))
            {
                continue;
            }
            PlayerReward reward = new PlayerReward();
            reward.reward_type_ = (byte)(ERewardType)Enum.Parse(typeof(ERewardType), arr[i], true);
            reward.reward_id_ = getInt(arr[i + 1]);
            reward.reward_count_ = getInt(arr[i + 2]);
            AwardList.Add(reward);
        }

    }
}


public class ChargeItemDataMap : UnityEngine.ScriptableObject,LocalDataMapBase
{
    public List<ChargeItemData> ItemDataList = new List<ChargeItemData>();

    public void SetMapCsv(string[] rows)
    {
        ItemDataList.Clear();
        // Starts at 1 so the first row, taken as the header, is not parsed; every other row adds
        // one entry, including rows too short to parse.
        for (int i = 1; i < rows.Length; i++)
        {
            ChargeItemData data = new ChargeItemData();
            data.initWithStr(rows[i]);
            ItemDataList.Add(data);
        }
    }

    /// <summary>
    /// 根据id获取礼包详情
    /// </summary>
    /// <param name="_id"></param>
    /// <returns></returns>
    public ChargeItemData getDataById(int _id)
    {
        // Linear search that returns the first entry with a matching id, or null if none matches.
        for (int i = 0; i < ItemDataList.Count; i++)
        {
            if (ItemDataList[i].id == _id)
            {
                return ItemDataList[i];
            }
        }
        return null;
    }
}
