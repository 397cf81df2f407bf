/*
 * Builds ChestPoolData entries from GameClient senior-chest item records and copies each item's
 * type, id and count into a PlayerReward. getGroupDataById scans every known item id and keeps the
 * entries whose group id matches.
 */
using System;
using System.Collections.Generic;
using static GameClient;

[Serializable]
public class ChestPoolData
{
    public int id;
    public int groupID;
    //档次
    public int sort;
    public PlayerReward item;

    public ChestPoolData(SSeniorChestItem sse)
    {
        id = sse.id_;
        groupID = sse.group_id_;
        sort = sse.sort_;

        item = new PlayerReward();
        item.reward_type_ = (byte)sse.item_type_;
        item.reward_id_ = sse.item_id_;
        item.reward_count_ = sse.item_count_;
    }
}

public class ChestPoolDataDataMap
{
    public static List<ChestPoolData> getGroupDataById(int _id)
    {
        List<ChestPoolData> dataList = new List<ChestPoolData>();

        // Each call walks the full id list. Results keep the order of that list, ids with no
        // record are skipped, and an empty list comes back when nothing matches.
        List<int> ids = GameClient.getSeniorChestItemIds();
        for(int i=0; i<ids.Count; ++i)
        {
            SSeniorChestItem sse = GameClient.getSeniorChestItem(ids[i]);
            if (sse == null)
                continue;

            if(sse.group_id_ == _id)
            {
                dataList.Add(new ChestPoolData(sse));
            }
        }

        return dataList;
    }
}
