/*
 * Converts server fight-rank dialog config into a type, name and description, and defines a holder
 * for a reward goal and its items.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using ProtoBuf;

public class FightRankConfigData
{
    public EFightRankDialogType type;
    public string name;
    public string desc;

    public FightRankConfigData(GameClient.SFightRankConfig sFightRankConfig)
    {
        if (null != sFightRankConfig)
        {
            // An empty type string defaults to FightReward; any other value must be a name in
            // EFightRankDialogType, or Enum.Parse throws.
            if (string.IsNullOrEmpty(sFightRankConfig.type_))
            {
                type = EFightRankDialogType.FightReward;
            }
            else
            {
                type = (EFightRankDialogType)(int)Enum.Parse(typeof(EFightRankDialogType), sFightRankConfig.type_, true);
            }
            name = sFightRankConfig.name_ != null ? sFightRankConfig.name_ : string.Empty;
            desc = sFightRankConfig.info_ != null ? sFightRankConfig.info_ : string.Empty;
            if (type == EFightRankDialogType.Rule)
            {
                // Rule dialogs use "#" as a line separator, which is turned into "\r\n".
                desc = desc.Replace("#", "\r\n");
            }
        }
    }
}

/// <summary>
/// A reward tier: type holds an EFightRankType value as an int, and goal is the value to reach for
/// the items.
/// </summary>
public class FightRankRewardData
{
    public int type;    // EFightRankType
    public int goal;    // 目标值
    public List<GameClient.PlayerReward> items;
}
