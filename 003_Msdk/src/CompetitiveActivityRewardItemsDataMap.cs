/*
 * Turns GameClient competitive-activity item records into SportsItemData and splits the
 * '#'-separated jump-system field into enum values. getDataById looks a record up by both id and
 * activity type, and returns null when none exists.
 */
using System;
using System.Collections.Generic;
using static GameClient;

[Serializable]
public class SportsItemData
{
    public int id;
    public string description;
    public ActivityType activityType;
    public int completeValue;
    public int targetValue;
    public bool showProgress;
    public bool showButton;
    //跳转系统
    public List<ELimitSystemType> jumpSys;
    public List<PlayerReward> items;

    public SportsItemData(SCompetitiveActivityItem sc)
    {
        id = sc.guid_;
        activityType = (ActivityType)sc.activity_type_;
        description = sc.c_desc_;
        jumpSys = new List<ELimitSystemType>();

        // Empty pieces from a leading, trailing or doubled '#' are skipped, so a value like "X##Y"
        // yields two entries. Names are parsed case-insensitively and throw if not in
        // ELimitSystemType.
        string[] strSys = sc.c_jumpSys_.Split('#');
        for(int i=0; i<strSys.Length; ++i)
        {
            if(!string.IsNullOrEmpty(strSys[i]))
            {
                jumpSys.Add((ELimitSystemType)Enum.Parse(typeof(ELimitSystemType), strSys[i], true));
            }
        }

        items = sc.getRewards();
        // completeValue, targetValue and showProgress keep their defaults here, and showButton
        // starts false.
        showButton = false;
    }
}

public class CompetitiveActivityRewardItemsDataMap
{
    public static SportsItemData getDataById(ActivityType _type, int _id)
    {
        SCompetitiveActivityItem sc = GameClient.getCompetitiveActivityItem(_id, (int)_type);
        if (sc != null)
            return new SportsItemData(sc);

        return null;
    }
}
