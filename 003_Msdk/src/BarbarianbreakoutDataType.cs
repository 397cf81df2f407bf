using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 异族入侵数据
/// </summary>
public class BarbarianData
{
    /// <summary>
    /// 城市数据
    /// </summary>
    public List<BarbarianCityData> cityDataList;
    /// <summary>
    /// 卡牌数据
    /// </summary>
    public List<EnemySquadMemberData> cardDataList;
}

/// <summary>
/// 城市数据
/// </summary>
public class BarbarianCityData
{
    /// <summary>
    /// 城市ID
    /// </summary>
    public int cityId;
    /// <summary>
    /// 城市的战斗类型
    /// </summary>
    public int cityInfo;
    /// <summary>
    /// 宝箱类型
    /// </summary>
    public int rewardBoxType;
     /// <summary>
    /// 首杀玩家
    /// </summary>
    public string firstKillName;
    /// <summary>
    /// 当前值
    /// </summary>
    public int nowValue;
    /// <summary>
    /// 最大值
    /// </summary>
    public int maxValue;
    /// <summary>
    /// 子战斗Id
    ///</summary>
    public List<int> childBattleIds;
    /// <summary>
    /// 子战斗类型
    /// </summary>
    public int[] childBattleTypes;
    /// <summary>
    /// 子战斗的战报
    /// </summary>
    public string[] Replayes;
    /// <summary>
    /// 城市情报模板
    /// </summary>
    public string CityMoudleName;
    /// <summary>
    /// 标题
    /// </summary>
    public string CityTitle;
    /// <summary>
    /// 城市描述
    /// </summary>
    public string CityDesc1;
    /// <summary>
    /// 城市描述
    /// </summary>
    public string CityDesc2;
    /// <summary>
    /// 奖励列表
    /// </summary>
    public List<GameClient.PlayerReward> CityInfoRewards;

    /// <summary>
    /// 是否有情报
    /// </summary>
    public bool isPlot;
    /// <summary>
    /// 标题
    /// </summary>
    public string PlotTitle;
    /// <summary>
    /// 情报描述
    /// </summary>
    public string PlotDesc1;
    /// <summary>
    /// 情报描述
    /// </summary>
    public string PlotDesc2;
    /// <summary>
    /// 情报类型
    /// </summary>
    public int plotRewardType;
    /// <summary>
    /// 情报重要奖励
    /// </summary>
    public List<GameCard> PlotCardList;
    /// <summary>
    /// 奖励列表
    /// </summary>
    public List<GameClient.PlayerReward> PlotRewards;
}
/// <summary>
/// 卡牌数据
/// </summary>
public class BarbarianCardData
{
    /// <summary>
    /// 卡牌信息
    /// </summary>
    public GameCard card;
    /// <summary>
    /// 当前HP
    /// </summary>
    public int nowHp;
    /// <summary>
    /// 最大HP
    /// </summary>
    public int maxHp;
    /// <summary>
    /// 队伍
    /// </summary>
    public int team;
}
