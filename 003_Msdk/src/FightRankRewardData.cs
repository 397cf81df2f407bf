/*
 * Holds one reward row: its category, its rank or target, and its items.
 */
using System.Collections.Generic;

public class FightRankRewardData
{
    public int type;    //活动or战力
    public int goal;    //排名or目标值
    public List<KeyValueStruct> items;
}
