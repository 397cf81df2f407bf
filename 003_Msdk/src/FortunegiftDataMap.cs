/*
 * Wraps fortune-gift reward entries fetched from GameClient in Fortunegift_reward objects. Nothing
 * is cached: each static call on Fortunegift_rewardDataMap asks GameClient again and builds new
 * wrappers, so separate calls return distinct objects. The constructor turns the raw fields into
 * typed ones by splitting the jump-system list and parsing enum names.
 */
using static GameClient;
using System;
using System.Collections.Generic;
using UnityEngine;


public class Fortunegift_reward
{
    public int id;
    public int activityid;
    public int target_num;
    public string describe;
    public bool showgoBt;
    public List<ELimitSystemType> jumpSys;
    public List<PlayerReward> items;
    public ActivityShowDialogType dialogType;

    /// <summary>
    /// Copies the raw entry field by field; showgoBt is true only when showGo_ equals 1.
    /// </summary>
    public Fortunegift_reward(SFortuneGift_Reward sFortuneGift_Reward)
    {
        id = sFortuneGift_Reward.guid_;
        activityid = sFortuneGift_Reward.activity_id_;
        target_num = sFortuneGift_Reward.target_num_;
        describe = sFortuneGift_Reward.desc_;
        showgoBt = (sFortuneGift_Reward.showGo_ == 1);
        jumpSys = new List<ELimitSystemType>();
        // Jump systems are '#'-separated enum names matched ignoring case. Empty pieces, such as
        // those from A##B or a trailing '#', are skipped, while an unknown name throws
        // ArgumentException.
        string[] jump_sys_ = sFortuneGift_Reward.jumpSys_.Split('#');
        for (int j = 0; j < jump_sys_.Length; j++)
        {
            if (!String.IsNullOrEmpty(jump_sys_[j]))
            {
                jumpSys.Add((ELimitSystemType)Enum.Parse(typeof(ELimitSystemType), jump_sys_[j], true));
            }
        }

        // An empty talk value leaves dialogType at its enum default.
        if (!String.IsNullOrEmpty(sFortuneGift_Reward.jumpTalk_))
        {
            dialogType = (ActivityShowDialogType)Enum.Parse(typeof(ActivityShowDialogType), sFortuneGift_Reward.jumpTalk_, true);
        }

        items = sFortuneGift_Reward.getRewards();

    }

}
public class Fortunegift_rewardDataMap
{
    public Fortunegift_rewardDataMap()
    {
    }

    /// <summary>
    /// 获取条目总数
    /// </summary>
    /// <returns></returns>
    public static int GetCount()
    {
        // A null id list counts as zero entries.
        List<int> datalist = GameClient.getFortuneGiftDataIds();
        if (datalist == null)
        {
            return 0;
        }
        else
        {
            return datalist.Count;
        }
    }

    public static Fortunegift_reward GetDataById(int _id)
    {
        SFortuneGift_Reward data = GameClient.getFortuneGiftData(_id);
        if (data != null)
        {
            return new Fortunegift_reward(data);
        }
        else
        {
            return null;
        }

    }

    /// <summary>
    /// Builds a new wrapper for every id on each call. Like GetCount, it treats a null id list as
    /// zero entries.
    /// </summary>
    public static List<Fortunegift_reward> GetDataListByActivityType(int tid)
    {
        List<Fortunegift_reward> datalist = new List<Fortunegift_reward>();

        List<int> idlist = GameClient.getFortuneGiftDataIds();
        // Each id is fetched and wrapped before the activity check, so every entry costs a full
        // conversion even when the filter drops it.
        for (int i = 0; idlist != null && i < idlist.Count; i++)
        {
            // Ids for which GameClient returns no data come back as null and are skipped.
            Fortunegift_reward data = GetDataById(idlist[i]);
            if (data == null)
            {
                continue;
            }
            if (data.activityid == tid)
            {
                datalist.Add(data);
            }
        }
        return datalist;
    }


}
