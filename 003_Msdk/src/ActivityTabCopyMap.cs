/*
 * Plain data holders with public fields and no behavior: drop-rank activity state with its time
 * values and per-item server list, display strings for one rank entry, and the state of one
 * exchange cell.
 */
using System.Collections.Generic;
using UnityEngine;

public class DropRankStateData
{
    public int state = 0;
    public int activityId;
    public long begin_time;
    public long expire_time;
    public long end_time;
    public long remain_time;
    public int gather_item_sid;
    public int cur_item_num;
    /// <summary>
    /// Starts null; whoever builds this object must assign the list before it is iterated.
    /// </summary>
    public List<GameClient.SDropRankItem> items;
}

public class RankInfoData
{
    public string rankName;
    public string colletionCount;
    public string rankNumSpr;
    public string rankNumLab;
}

public class ExchangeCellData
{
    public int index = 0;
    public int residueCnt = 0;
    public int itemId = 0;
    public int state = 0;
}
