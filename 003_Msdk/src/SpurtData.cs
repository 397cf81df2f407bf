/*
 * Holds the shared constants of the ACTIVITY_RUSH_RECHARGE activity and turns its per-item
 * game-client data into SpurtItemData objects. The manager uses the command names here for
 * requests and handler keys, and SpurtItemDataMap builds fresh item objects from GameClient on
 * each lookup instead of caching them.
 */
using static GameClient;
using System;
using System.Collections.Generic;

public class SpurtData
{
    public const ActivityType ACTIVITY_TYPE = ActivityType.ACTIVITY_RUSH_RECHARGE;
    public const string PATH_PREFAB_PANEL = "WelfareSys/SpurtReward/SpurtRewardPanel";
    public const string PATH_PREFAB_ITEM = "WelfareSys/SpurtReward/SpurtRewardItem";

    /// <summary>
    /// CMD_CS_ names are sent through EldaRaCore.HandleGMCmd; CMD_SC_ names are the command keys
    /// the manager registers handlers under.
    /// </summary>
    public const string CMD_CS_SpurtInfo      = "requestSpurtInfo";
    public const string CMD_CS_SpurtAward     = "getRewardByIndex";

    public const string CMD_SC_SpurtInfo      = "handleSpurtInfo";
    public const string CMD_SC_SpurtItemRefresh  = "handleSpurtItemRefresh";
    public const string CMD_SC_SpurtItemOperate = "handleSpurtItemOperate";
}

public class SpurtItemData
{
    public int id;
    public ActivityType Type;
    public string Desc;

    public int NumMax;
    public int Num;
    public int State;
    public List<PlayerReward> AwardList = new List<PlayerReward>();
    /// <summary>
    /// Copies id, type, description and rewards from the game-client item; NumMax, Num and State
    /// are not set here.
    /// </summary>
    public SpurtItemData(SSpurtActivityItem data)
    {
        this.id = data.guid_;
        this.Type = (ActivityType)data.activity_type_;
        this.Desc = data.desc_;                
        this.AwardList = data.getRewards(); 
    }
}

public class SpurtItemDataMap
{
    /// <summary>
    /// Builds a new list, with new item objects, on every read; ids the game client returns no data
    /// for are dropped.
    /// </summary>
    public static List<SpurtItemData> ItemDataList
    {
        get
        {
            List<SpurtItemData> itemDataList = new List<SpurtItemData>();
            List<int> idList = GameClient.game_client_.getSpurtGiftDataIds();
            for (int ii = 0; ii < idList.Count; ii++)
            {
                // Looks up by the id stored in idList.
                SpurtItemData itemData = getDataById(idList[ii]);
                if (itemData == null)
                {
                    continue;
                }
                itemDataList.Add(itemData);
            }
            return itemDataList;
        }
    }

    /// <summary>
    /// Returns null when GameClient has no item for the id, otherwise a newly built SpurtItemData.
    /// </summary>
    public static SpurtItemData getDataById(int _id)
    {
        SSpurtActivityItem data = GameClient.getSpurtGiftData(_id);
        if (data != null)
        {
            return new SpurtItemData(data);
        }
        return null;
    }
}
