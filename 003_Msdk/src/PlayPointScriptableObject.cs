/*
 * Defines the play-point exchange activity's constants and the table data behind it.
 * PlayPointItemDataMap is a ScriptableObject that parses CSV rows, skipping the header, into
 * PlayPointItemData entries. Each entry splits its row into id, type, description, jump subsystems
 * and up to five rewards, and getDataById looks entries up by id.
 */
using System.Collections.Generic;
using UnityEngine;
using System;
using static GameClient;

/// <summary>
/// 乐点换礼
/// </summary>
public class PlayPointData
{
    public const ActivityType ACTIVITY_TYPE = GameClient.ActivityType.PlayPoint;

    public const string PATH_PREFAB_PANEL = "WelfareSys/PlayPointReward/PlayPointRewardPanel";
    public const string PATH_PREFAB_ITEM  = "WelfareSys/PlayPointReward/PlayPointRewardItem";
    
    /// <summary>
    /// The {0} placeholder is filled in with string.Format by the caller.
    /// </summary>
    public const string CMD_CS_PlayPointInfo = "getCompetitiveActivityInfo {0}";
    public const string CMD_CS_PlayPointAward = "getActivityReward";

    public const string CMD_SC_PlayPointInfo = "handlePlayPointInfo";
    public const string CMD_SC_PlayPointItemRefresh = "handlePlayPointItemRefresh";
}


[System.Serializable]
public class PlayPointItemData : LocalDataBase
{
    public ActivityType Type;
    public string Desc;
    public int NumMax;
    public int Num;
    public int State;           //物品状态对应GameClient.ECompetitiveActivityTaskItemStatus
    public List<ELimitSystemType> JumpSys;
    public List<PlayerReward> AwardList = new List<PlayerReward>();
    
    public override void initWithStr(string strData, char splitChar = ',')
    {
        // Column layout: 0 id, 1 type, 2 description, 5 to 19 rewards in triples, 20 jump systems
        // separated by '#'. Rows with fewer than 21 columns throw IndexOutOfRangeException.
        string[] arr = strData.Split(splitChar);
        id = getInt(arr[0]);
        Type     = (GameClient.ActivityType)((int)Enum.Parse(typeof(GameClient.ActivityType), arr[1], true));
        Desc     = arr[2];
        JumpSys  = new List<ELimitSystemType>();
        if (!string.IsNullOrEmpty(arr[20].Trim()))
        {
            string[] strLimit = arr[20].Split('#');
            for (int i = 0; i < strLimit.Length; i++)
            {
                if (string.IsNullOrEmpty(strLimit[i]))
                {
                    continue;
                }
                // Names are parsed case-insensitively; empty pieces from doubled '#' are skipped
                // above.
                JumpSys.Add((ELimitSystemType)((int)Enum.Parse(typeof(ELimitSystemType), strLimit[i], true)));
            }
        }

        AwardList.Clear();
        // i takes 5, 8, 11, 14 and 17, giving up to five (type, id, count) triples; a triple with
        // an empty type column is skipped.
        for (int i = 5; i <= 19; i += 3)
        {
            if (string.IsNullOrEmpty(arr[i]))
            {
                continue;
            }

            PlayerReward info = new PlayerReward();
            info.reward_type_  = (byte)((int)Enum.Parse(typeof(ERewardType), arr[i], true));
            info.reward_id_    = getInt(arr[i + 1]);
            info.reward_count_ = getInt(arr[i + 2]);
            AwardList.Add(info);
        }
    }
}

public class PlayPointItemDataMap : ScriptableObject, LocalDataMapBase
{
    public List<PlayPointItemData> ItemDataList = new List<PlayPointItemData>();
    
    public void SetMapCsv(string[] rows)
    {
        // The list is cleared first, so each call replaces the whole table.
        ItemDataList.Clear();

        // 第二行起取数据，第一行为表头
        for (int i = 1; i < rows.Length; i++) 
        {
            PlayPointItemData item = new PlayPointItemData();
            item.initWithStr(rows[i]);
            ItemDataList.Add(item);
        }
    }

    public PlayPointItemData getDataById(int _id)
    {
        // Linear search that returns the first entry with a matching id, or null.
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
