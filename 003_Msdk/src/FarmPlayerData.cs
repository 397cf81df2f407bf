/*
 * Holds one farm player's profile and land list, and reports whether any of that land currently
 * offers a steal or fertilize action. FarmRemainTimeData pairs a single land with countdown
 * values.
 */
using System.Collections.Generic;
using UnityEngine;

public class FarmPlayerData
{
    public long Id;
    public int Pro;
    public int Level;
    public int Vip;
    public string Name;
    public List<FarmLandData> LandDatas;
    public bool isGive;

    /// <summary>
    /// Stops at the first land whose action type is Steal. A null or empty LandDatas gives false.
    /// </summary>
    public bool GetStealState()
    {
        if (LandDatas != null)
        {
            for (int i = 0; i < LandDatas.Count; i++)
            {
                if (LandDatas[i].GetLandActionType() == FarmLandData.LandActionType.Steal)
                {
                    return true;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Same scan as GetStealState, but looks for Fertilize.
    /// </summary>
    public bool GetFertilizeState()
    {
        if (LandDatas != null)
        {
            for (int i = 0; i < LandDatas.Count; i++)
            {
                if (LandDatas[i].GetLandActionType() == FarmLandData.LandActionType.Fertilize)
                {
                    return true;
                }
            }
        }
        return false;
    }
}

public class FarmRemainTimeData
{
    public bool CountDown;
    public int Second;
    public int NextModelTime;
    public FarmLandData Data;
}
