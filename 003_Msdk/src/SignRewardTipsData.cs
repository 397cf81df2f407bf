/*
 * Carries one reward tooltip's type, item data, texts, money and position plus offset, which
 * SignRewardTips reads to fill and place the tip.
 */
using UnityEngine;

public class SignRewardTipsData
{
    public RewardType m_type;
    public ItemNormalData ItemNormalData = new ItemNormalData();
    public string m_haveCount;
    public string m_needLevel;
    public string m_rewardInfo;
    public string m_getRewardRule;
    public int m_money;
    public Vector3 m_position;
    public Vector3 m_positionOffset;

    public bool m_bJewelBox = false;

    public int m_DropId;

    public string m_JewelBoxTips;
}
