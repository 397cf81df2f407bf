/*
 * Display data for one node of a chapter's progress: the challenger's identity, a placeholder
 * model name, a reward list, an enemy squad and a three-way box state. The parameterized
 * constructor converts the SExpeditionInfo, SCardDisplayInfo and PlayerReward inputs into these
 * fields. SetStepInfo later re-derives only the state from a fresh SExpeditionInfo, using the same
 * rule as the constructor. The parameterless constructor only creates the hero list and leaves
 * every other field at its default.
 */
using System.Collections.Generic;
using static GameClient;
using UnityEngine;

/// <summary>
/// 章节进度单元数据
/// </summary>
public class ExpeditionStepInfo
{
    /// <summary>
    /// 节点的索引
    /// </summary>
    public int m_idx;
    /// <summary>
    /// 节点的奖励
    /// </summary>
    public List<ExpeditionStepReward> m_rewards;
    /// <summary>
    /// 是否随机宝箱
    /// </summary>
    public bool m_hasRandomReward;
    /// <summary>
    /// 试炼者的icon
    /// </summary>
    public string m_challengerIcon;
    /// <summary>
    /// 试炼者头像框
    /// </summary>
    public string m_challengerBackIcon;
    /// <summary>
    /// 试炼者等级
    /// </summary>
    public int m_challengerLevel;
    /// <summary>
    /// 试炼者Vip等级
    /// </summary>
    public int m_challengerVipLevel;
    /// <summary>
    /// 试炼者名字
    /// </summary>
    public string m_challengerName;
    /// <summary>
    /// 公会名字
    /// </summary>
    public string m_unionName;
    /// <summary>
    /// 资源占位图名字
    /// </summary>
    public string m_resourceName;
    /// <summary>
    /// 通关类型
    /// </summary>
    public enum StepState
    {
        /// <summary>
        /// 闯关中
        /// </summary>
        Challenging,
        /// <summary>
        /// 宝箱关闭
        /// </summary>
        BoxClose,
        /// <summary>
        /// 宝箱开启
        /// </summary>
        BoxOpend,
    }
    /// <summary>
    /// 通关状态
    /// </summary>
    public StepState m_state;
    /// <summary>
    /// 节点伙伴的信息
    /// </summary>
    public List<EnemySquadMemberData> m_heros;

    /// <summary>
    /// 战力数
    /// </summary>
    public int m_fightNum;
    
    /// <summary>
    /// 构造函数
    /// </summary>
    public ExpeditionStepInfo()
    {
        m_heros = new List<EnemySquadMemberData>();
    }

    /// <summary>
    /// 构造函数
    /// </summary>
    /// <param name="expeditionInfo">进度信息</param>
    /// <param name="cardDisplayInfo">卡的信息</param>
    /// <param name="hasRandomReward">是否有随机奖励</param>
    /// <param name="rewards">奖励列表</param>
    public ExpeditionStepInfo(SExpeditionInfo expeditionInfo,
        List<SCardDisplayInfo> cardDisplayInfo, bool hasRandomReward, List<PlayerReward> rewards)
    {
        m_heros = new List<EnemySquadMemberData>();
        // 需要减个1，否则为0的map处理会空指针
        m_idx = expeditionInfo.scene_node_id_ - 1;
        m_rewards = new List<ExpeditionStepReward>();
        m_challengerIcon = PubMethod.GetPlayerTextureIconById(expeditionInfo.headIcon_id_);
        m_challengerBackIcon = "White";
        m_challengerLevel = expeditionInfo.player_level_;
        m_challengerVipLevel = expeditionInfo.player_vip_level_;
        m_challengerName = expeditionInfo.playerName_;
        m_unionName = expeditionInfo.unionName_;

        // The card is looked up by display_card_sid_. When no card is found, "BasicBoy" is used as
        // the resource name.
        SCardData cardData = GameClient.game_client_.getCardData(expeditionInfo.display_card_sid_);
        string resName = "BasicBoy";
        if (cardData != null)
            resName = cardData.cardRes_;
        // 读取占位图名字
        string resName1 = resName;
        // The card's resource name is looked up in FingureMap, and a non-empty RealPrefabName
        // there becomes the model name. Otherwise the name falls back to "BasicBoy", so the card's
        // own resource name is never used directly. For example, a resource name with no map entry
        // gives "BasicBoy".
        FingureMap FingureMapData = TGLocalDataManager.GetLocalDataMap<FingureMap>();
        if (FingureMapData.m_finfureMapDataDic.ContainsKey(resName) &&
            !string.IsNullOrEmpty(FingureMapData.m_finfureMapDataDic[resName].RealPrefabName))
        {
            resName1 = FingureMapData.m_finfureMapDataDic[resName].RealPrefabName;
        }
        else
        {
            resName1 = "BasicBoy";
        }
        m_resourceName = resName1;

        // reward_state_ 1 gives BoxOpend regardless of win_flag_. Otherwise win_flag_ 1 gives
        // BoxClose, and any other values give Challenging.
        if (expeditionInfo.reward_state_ == 1)
            m_state = StepState.BoxOpend;
        else if (expeditionInfo.win_flag_ == 1)
            m_state = StepState.BoxClose;
        else
            m_state = StepState.Challenging;
        
        // A null cardDisplayInfo leaves the hero list empty; each card becomes one
        // EnemySquadMemberData.
        if (cardDisplayInfo != null)
        {
            for (int i = 0; i < cardDisplayInfo.Count; i++)
            {
                EnemySquadMemberData heroData = new EnemySquadMemberData(cardDisplayInfo[i], true);
                m_heros.Add(heroData);
            }
        }
        

        m_hasRandomReward = hasRandomReward;
        // rewards is dereferenced, so it must not be null. Only the first six entries are kept: 8
        // rewards keep entries 0 to 5.
        for (int i = 0; i < Mathf.Min(rewards.Count, 6); i++)//策划要求一个节点最多显示六个奖励
        {
            m_rewards.Add(new ExpeditionStepReward(rewards[i]));
        }
        
        // 获取战力数
        m_fightNum = expeditionInfo.fight_ability_;
    }
    
    /// <summary>
    /// 设置节点数据，用于刷新宝箱状态
    /// </summary>
    /// <param name="expeditionInfo">节点数据</param>
    public void SetStepInfo(SExpeditionInfo expeditionInfo) 
    {
        // Same rule as the constructor; only m_state changes, and all other fields keep their
        // values.
        if (expeditionInfo.reward_state_ == 1) 
        {
            m_state = StepState.BoxOpend;
        }
        else if (expeditionInfo.win_flag_ == 1) 
        {
            m_state = StepState.BoxClose;
        }
        else 
        {
            m_state = StepState.Challenging;
        }
    }
}
