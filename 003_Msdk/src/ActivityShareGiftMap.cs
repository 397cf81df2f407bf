/*
 * Wraps share-gift reward records fetched from GameClient as serializable ShareData objects.
 * getDataById looks a record up by id and returns null when GameClient has none for it.
 */
using System;
using System.Collections.Generic;
using static GameClient;

[Serializable]
public class ShareData
{
    public int id;
    //所属活动类型
    public ActivityType activityType;
    public List<PlayerReward> items;

    public ShareData(SShareGiftRewards ssh)
    {
        id = ssh.guid_;
        items = ssh.getRewards();
    }
}

public class ActivityShareGiftMap
{
    public static ShareData getDataById(int _id)
    {
        SShareGiftRewards ssh = GameClient.getShareAGiftData(_id);
        if (ssh != null)
            return new ShareData(ssh);

        return null;
    }
}
