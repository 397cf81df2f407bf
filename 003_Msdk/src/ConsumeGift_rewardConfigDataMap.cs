/*
 * Wraps GameClient consume-gift records as ConsumeGift_reward objects. It converts the show-go
 * flag to a bool and parses the '#'-separated jump systems and the optional NPC talk name into
 * enums. The static map can count the known ids, fetch one entry by id, or collect every entry
 * whose activity id matches.
 */
using System;
using System.Collections.Generic;
using static GameClient;

[Serializable]
public class ConsumeGift_reward
{
    public int id;
    //活动id
    public int activityid;
    public int target_num;
    public string describe;
    //是否显示前往按钮
    public bool showgoBt;
    //前往按钮跳转系统
    public List<ELimitSystemType> jumpSys;
    //跳转NPC对话
    public ActivityShowDialogType dialogType;
    public List<PlayerReward> items;

    public ConsumeGift_reward(SConsumeGiftUnitData SConsumeGiftUnitData)
    {
        id = SConsumeGiftUnitData.guid_;
        activityid = SConsumeGiftUnitData.activity_id_;
        target_num = SConsumeGiftUnitData.consume_num_;
        describe = SConsumeGiftUnitData.desc_;
        // Only the value 1 gives true; 0 and every other value give false.
        showgoBt = SConsumeGiftUnitData.showGo_ == 1 ? true : false;

        jumpSys = new List<ELimitSystemType>();

        // Empty pieces between '#' separators are skipped, and unknown names make Enum.Parse
        // throw.
        string[] strSys = SConsumeGiftUnitData.jumpSys_.Split('#');
        for (int i = 0; i < strSys.Length; ++i)
        {
            if (!string.IsNullOrEmpty(strSys[i]))
            {
                jumpSys.Add((ELimitSystemType)Enum.Parse(typeof(ELimitSystemType), strSys[i], true));
            }
        }

        // When jumpTalk_ is null or empty, dialogType keeps the enum's zero value.
        if(!string.IsNullOrEmpty(SConsumeGiftUnitData.jumpTalk_))
        {
            dialogType = (ActivityShowDialogType)System.Enum.Parse(typeof(ActivityShowDialogType), SConsumeGiftUnitData.jumpTalk_, true);
        }

        items = SConsumeGiftUnitData.getRewards();
    }
}

public class ConsumeGift_rewardDataMap
{
    public static int GetCount()
    {
        List<int> ids = GameClient.getConsumeGiftDataIds();
        // A null id list counts as zero entries.
        return ids == null ? 0 : ids.Count;
    }


    public static ConsumeGift_reward GetDataById(int _id)
    {
        SConsumeGiftUnitData scg = GameClient.getConsumeGiftData(_id);
        if (scg != null)
            return new ConsumeGift_reward(scg);

        return null;
    }

    public static List<ConsumeGift_reward> GetDataListByActivityType(int tid)
    {
        List<ConsumeGift_reward> listdata = new List<ConsumeGift_reward>();

        // Each call builds a fresh wrapper for every id, parsing its strings again, and then
        // filters by activityid. The id list must be non-null here.
        List<int> ids = GameClient.getConsumeGiftDataIds();
        for(int i=0; i<ids.Count; ++i)
        {
            ConsumeGift_reward cgx = GetDataById(ids[i]);
            if (cgx == null)
                continue;

            if(cgx.activityid == tid)
            {
                listdata.Add(cgx);
            }
        }

        return listdata;
    }
}
