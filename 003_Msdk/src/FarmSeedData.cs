/*
 * Turns a plant config row into seed display data: name, yield, reward item, cost, grow time and
 * lock or level state. Yield is output per seed times seed count, and grow time is seed count
 * times the GV_FarmTimePerSeed global.
 */
using UnityEngine;

public class FarmSeedData
{
    public string Name;                  //名字
    public int SeedId;                   //认为是作物ID
    public int SeedType;                 //作物类型{0:普通；1:高级}
    public int Cost;                     //消耗
    public int Product;                  //产量
    public int TotalTime;                //总时间（分钟）
    public bool Lock;                    //锁住
    public int Level;                    //解锁的等级
    public ItemNormalData Item;          //奖励的物品
    public  bool Open; // 是否开启

    public FarmSeedData(GameClient.FarmData data)
    {   
        Name = data.m_pPlantsName;                    
        // Example: 5 output per seed with 4 seeds gives Product 20.
        Product = data.m_nOutputPerSeed * data.m_nSeedNo;
        GameClient.PlayerReward pr = new GameClient.PlayerReward();
        pr.reward_type_ = (byte)data.m_nProductType;
        pr.reward_count_ = Product;
        pr.reward_id_ = data.m_nProductID;
        // The reward count is set to the full yield, so the item's count reflects the whole
        // harvest.
        Item = PubMethod.GetItemNormalData(pr, false,"Plan1");
        SeedId = data.m_nID;                          
        SeedType = data.m_nSeedId;
        Cost = data.m_nSeedNo;
        int timePerSeed = (int)EldaRaCore.GetIntance().getGlobalVar("GV_FarmTimePerSeed");
        // Example: 4 seeds at 15 minutes each gives 60 minutes. FarmLandData multiplies this by 60
        // to get seconds.
        TotalTime = data.m_nSeedNo * timePerSeed;                      
        Lock = data.m_PlantState ==  0;                         
        // Open compares against the player's level only at construction and isn't updated if the
        // level changes later.
        Level = data.m_nUserLv;                       
        // 是否开启
        Open =  Level <= EldaRaCore.GetIntance().player_.player_level_;
    }
}
