/*
 * Wraps one farm plot's record from GameClient and joins it with that plot's plant config. From
 * the two it derives the finish time, the yield and which action a tap on the plot should offer.
 * The constructor looks up the plant by m_ucPlantID, and a null result is treated as an empty
 * plot. When isFriend is set, it also decides whether the visitor with the given id may steal or
 * fertilize. GetState compares EndTime with the current time from GameClient.getDateSec, and
 * GetLandActionType maps that state plus the visitor flag to a LandActionType. The base yield is
 * fixed at construction, while the buff bonus is computed at each query.
 */
using UnityEngine;

public class FarmLandData
{
    public GameClient.FarmDataInfo Info;
    public int EndTime;
    public FarmSeedData SeedData;
    public bool Protect;
    public int SpeedupCost;
    private int m_product;                                          //产量
    private readonly bool m_isFriend;                               //是否是爬墙或帮忙
    private readonly bool m_canSteal;                               //是否可以偷
    private readonly bool m_canFertilize;                           //是否可以施肥

    public FarmLandData(GameClient.FarmDataInfo farmData, int id, bool isFriend = false)
    {
        this.Info = farmData;
        m_canSteal = false;
        m_canFertilize = false;
        this.m_isFriend = isFriend;
        GameClient.FarmData data = GameClient.getFarmPlantsData((int)Info.m_ucPlantID);
        if (data != null)
        {
            // Protect matches SeedType == 1 in FarmSeedData. Protected crops are never stealable
            // and show the safety particle when finished.
            Protect = data.m_nSeedId == 1;
            SeedData = new FarmSeedData(data);
            // TotalTime is in minutes, so it is scaled to seconds. Example: begin 1000, TotalTime
            // 30 gives EndTime 2800.
            EndTime = Info.m_nBeginTime + SeedData.TotalTime * 60;
            SpeedupCost = data.m_nSpeedUpCost;
            if (m_isFriend)
            {
                //判断是否可以偷
                if (!Protect && Info.m_ucStealTimes < data.m_nMaxStealTimes)
                {
                    // Stealing is allowed only while the plot's steal count is under the plant's
                    // limit and id is not already in m_StealVec, so each visitor can steal once.
                    m_canSteal = true;
                    for (int i = 0; i < Info.m_StealVec.Length; i++)
                    {
                        if (Info.m_StealVec[i] == id)
                        {
                            m_canSteal = false;
                            break;
                        }
                    }
                }
                //判断是否可以施肥
                if (Info.m_ucMuckTimes < data.m_nMaxMuckTimes)
                {
                    // Same rule as stealing: fertilizing needs a count under the limit and id
                    // absent from m_MuckVec.
                    m_canFertilize = true;
                    for (int i = 0; i < Info.m_MuckVec.Length; i++)
                    {
                        if (Info.m_MuckVec[i] == id)
                        {
                            m_canFertilize = false;
                            break;
                        }
                    }
                }
            }
            // Each fertilize adds m_nMuckPer percent of base yield and each steal removes
            // m_nStealPer percent, truncated to int. Example: Product 100, 2 fertilizes at 5 and 3
            // steals at 10 give 100 + 10 - 30 = 80.
            int addBase = (int)(Info.m_ucMuckTimes * data.m_nMuckPer * SeedData.Product / 100f);
            int reduceBase = (int)(Info.m_ucStealTimes * data.m_nStealPer * SeedData.Product / 100f);
            // Clamped so heavy stealing can't drive the yield below zero.
            m_product = Mathf.Max(0, SeedData.Product + addBase - reduceBase);
        }
        else
        {
            // For an empty plot SpeedupCost and m_product stay 0, so GetProduct returns 0.
            Protect = false;
            SeedData = null;
            EndTime = 0;
        }
    }

    public CropState GetState()
    {
        // The config is read again on each call, so a plant ID missing from the table always reads
        // as Empty whatever EndTime holds.
        GameClient.FarmData data = GameClient.getFarmPlantsData((int)Info.m_ucPlantID);
        if (data != null)
        {
            // The comparison is strict, so at exactly EndTime the crop already counts as Finish.
            if (EndTime > GameClient.getDateSec())
                return CropState.Grow;
            else
                return CropState.Finish;
        }
        return CropState.Empty;
    }

    public LandActionType GetLandActionType()
    {
        // The owner gets Seed, Grow or Reward. A visitor only gets Fertilize while growing or
        // Steal when finished, and those only if the constructor allowed them; everything else is
        // Null.
        CropState state = GetState();
        if (state == CropState.Empty)
        {
            if (m_isFriend)
                return LandActionType.Null;
            else
                return LandActionType.Seed;
        }
        else if (state == CropState.Grow)
        {
            if (m_isFriend)
            {
                if (m_canFertilize)
                    return LandActionType.Fertilize;
                else
                    return LandActionType.Null;
            }
            else
                return LandActionType.Grow;
        }
        else if (state == CropState.Finish)
        {
            if (m_isFriend)
            {
                if (m_canSteal)
                    return LandActionType.Steal;
                else
                    return LandActionType.Null;
            }
            else
                return LandActionType.Reward;
        }
        // Fallback for any CropState value outside the three handled above.
        return LandActionType.Null;
    }

    public void GetCropModelName(out string cropName, out string particle)
    {
        // Both outputs stay empty for an empty plot, and particle also stays empty while the crop
        // is growing.
        cropName = particle = string.Empty;
        GameClient.FarmData farmData = GameClient.getFarmPlantsData((int)Info.m_ucPlantID);
        if (farmData != null)
        {
            CropState state = GetState();
            if (state == CropState.Grow)
            {
                // Growth shows stage-1 model until m_nBeginTime plus m_nStateTime1 minutes, then
                // stage 2. The finished crop uses stage 3.
                double curTime = GameClient.getDateSec();
                int stateTime1 = Info.m_nBeginTime + farmData.m_nStateTime1 * 60;
                if (stateTime1 > curTime)
                    cropName = farmData.m_pStageMode1;
                else
                    cropName = farmData.m_pStageMode2;
            }
            else if (state == CropState.Finish)
            {
                cropName = farmData.m_pStageMode3;
                // A visitor looking at a finished protected crop sees the safety effect instead of
                // the harvest effect.
                if (m_isFriend && Protect)
                    particle = "FX_S_Farm_Safety";
                else
                    particle = "FX_S_Farm_Harvest";
            }
        }
    }

    /// <summary>
    /// Returns seconds until the switch from stage-1 to stage-2 model, or -1 once stage 2 is
    /// reached or the plot isn't growing.
    /// </summary>
    public int GetNextModelTime()
    {
        CropState state = GetState();
        if (state == CropState.Grow)
        {
            GameClient.FarmData farmData = GameClient.getFarmPlantsData((int)Info.m_ucPlantID);
            if (farmData != null)
            {
                double curTime = GameClient.getDateSec();
                int stateTime1 = Info.m_nBeginTime + farmData.m_nStateTime1 * 60;
                if (stateTime1 > curTime)
                    return (int)(stateTime1 - curTime);
                else
                    return -1;
            }
        }
        return -1;
    }

    public int GetBuffAddProduct()
    {
        float i = 0;
        if (Info != null)
        {
            // m_fBuffRate acts as a multiplier where 1 means no bonus. Example: 1.2 on Product 100
            // gives 20, and any rate at or below 1 gives 0.
            i = Mathf.Max(0, Info.m_fBuffRate- 1);
        }
        // The bonus is based on the seed's base Product, not on the fertilize and steal adjusted
        // m_product.
        return (int)( SeedData.Product * i);
    }

    public int GetTotalProduct()
    {
        // The total shown to the player is the adjusted base yield plus the buff bonus.
        return m_product + GetBuffAddProduct();
    }

    public int GetProduct()
    {
        return m_product;
    }

    public enum CropState
    {
        Empty = 0,
        Grow = 1,
        Finish = 2,
    }

    public enum CropGrowActionType
    {
        Delete = 0,
        Speedup = 1,
    }

    /// <summary>
    /// The int value of each member is also the key into FarmSysPredefine.BtnText when
    /// FarmSeedInfoDialog picks its title.
    /// </summary>
    public enum LandActionType
    {
        Null = 0,
        Seed = 1,
        Steal = 2,
        Fertilize = 3,
        Reward = 4,
        Grow = 5,
    }
}
