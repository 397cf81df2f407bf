using static GameClient;
using UnityEngine;

/// <summary>
/// 孤胆营数据
/// </summary>
public class ExpeditionData
{
    /// <summary>
    /// 剩余次数
    /// </summary>
    public int m_chances;
    /// <summary>
    /// 难度标签
    /// </summary>
    public string m_degreeLabel;

    /// <summary>
    /// 是否是普通难度
    /// </summary>
    public bool m_normal;
    /// <summary>
    /// 总步数
    /// </summary>
    public int m_totalStep;
    /// <summary>
    /// 当前步数
    /// </summary>
    public int m_curStep;
    /// <summary>
    /// 试炼者名字
    /// </summary>
    public string m_challengerName;
    /// <summary>
    /// 是否显示攻击按钮
    /// </summary>
    public bool m_showAttackBtn;
    /// <summary>
    /// 关卡的星数
    /// </summary>
    public int m_starNum;
}

/// <summary>
/// 孤胆营难度选择奖励面板数据
/// </summary>
public class ExpeditionDegreeRewardsData
{
    /// <summary>
    /// 难度
    /// </summary>
    public int m_degree;

    /// <summary>
    /// Display text for the difficulty.
    /// </summary>
    public string m_degreeLabel;

    public string m_degreeName;

    /// <summary>
    /// 铜钱数量
    /// </summary>
    public int m_coinCount;

    /// <summary>
    /// Coin count kept apart from m_coinCount.
    /// </summary>
    public int m_riskCoinCount;
}
