/*
 * Turns the family donation tiers into display data and clickable rows. FamilyDonateItemData reads
 * the player's donation count and the family-level table row, picks that tier's rewards and
 * next-donation cost, and flags whether the player is out of donations or cannot pay.
 * FamilyDonateItem binds one such record to a UI row: SetData fills the labels and flags, the
 * donate button passes them to the warehouse callback, and ShowReward previews the rewards in a
 * dialog. FamilyDonateData summarises warehouse fill, the player's currencies and the remaining
 * donations. ChestItemData holds one chest slot's rewards and claim state.
 */
using UnityEngine;
using static GameClient;
using System.Collections.Generic;
using System;

/// <summary>
/// 捐献项item
/// </summary>
public class FamilyDonateItem
{
    private GameObject m_ui = null;
    private UILabel m_cost = null;
    private UILabel m_contr = null;
    private UILabel m_hufu = null;
    private UILabel m_coin = null;
    private UILabel m_feteCoin = null;

    private FamilyDonateItemType m_type = FamilyDonateItemType.TypeMax;

    private bool m_noTime = false;
    private bool m_noMoney = false;
    private IFamilyWareHouseSys m_callBack = null;

    private FamilyDonateItemData m_data = null;
    private static Action checkRefreshDone;

    /// <summary>
    /// Looks up the labels once by child name; any missing label stays null and SetData skips it.
    /// </summary>
    public FamilyDonateItem(GameObject go, IFamilyWareHouseSys callBack, FamilyDonateItemType type, Action<byte> setClickId)
    {
        m_ui = go;
        m_callBack = callBack;
        m_type = type;
        m_cost = TGCommonFunc.GetComponentByName<UILabel>(m_ui, "Label_Coin");
        m_contr = TGCommonFunc.GetComponentByName<UILabel>(m_ui, "Contrib");
        m_hufu = TGCommonFunc.GetComponentByName<UILabel>(m_ui, "HuFu");
        m_coin = TGCommonFunc.GetComponentByName<UILabel>(m_ui, "Coin");
        m_feteCoin = TGCommonFunc.GetComponentByName<UILabel>(m_ui, "FeteCoin");
        GameObject button = TGCommonFunc.GetGameObjectByName(m_ui, "Button_Donate");

        // The handler reads m_type, m_noTime and m_noMoney when the button is clicked, not when it
        // is built, so the values passed to Donate are whatever the last SetData stored.
        TGCommonFunc.AddBtnMsg(button, (go_button) => 
            {
                m_callBack.Donate(m_type, m_noTime, m_noMoney);
                setClickId((byte)m_type);
            },
              UIButtonMsg.Trigger.OnClick, AudioType.AT_OPEN_WND);
    }

    /// <summary>
    /// 设置数据
    /// </summary>
    /// <param name="data"></param>
    public void SetData(FamilyDonateItemData data) 
    {
        // m_data is stored before the null check, so passing null clears the data ShowReward uses,
        // but it leaves the row's visibility and labels as they were.
        m_data = data;
        if (data == null)
            return;

        m_ui.SetActive(true);
        // Overwrites the type given to the constructor, so the click handler reports the data's
        // tier from now on.
        m_type = data.m_type;
        m_noMoney = data.m_noMoney;
        m_noTime = data.m_noTime;
        if (m_cost != null) 
        {
            m_cost.text = data.m_cost;
        }

        if (m_contr != null)
        {
            m_contr.text = data.m_contr_count.ToString();
        }

        if (m_hufu != null)
        {
            m_hufu.text = data.m_hufu_count.ToString();
        }

        if (m_coin != null)
        {
            m_coin.text = data.m_coin_count.ToString();
        }

        if (m_feteCoin != null)
        {
            m_feteCoin.text = data.m_feteCoin_count.ToString();
        }
    }

    /// <summary>
    /// 刷新显示奖励
    /// </summary>
    public void ShowReward()
    {
        // Builds the reward list in a fixed order (coin, stone, contribution, pray coin) and adds
        // only counts above zero. The dialog opens only if at least one reward exists, the player
        // can currently pay m_cost_count and m_time is not negative; otherwise nothing happens.
        if (m_data != null) 
        {
            List<PlayerReward> datas = new List<PlayerReward>();
            if (datas != null)
            {
                if (m_data.m_coin_count > 0)
                {
                    PlayerReward reward = new PlayerReward();
                    int count = m_data.m_coin_count;
                    reward.reward_count_ = count;
                    reward.reward_type_ = (int)Reward_Type.REWARD_TYPE_COIN;
                    datas.Add(reward);
                }

                if (m_data.m_hufu_count > 0)
                {
                    PlayerReward reward = new PlayerReward();
                    int count = m_data.m_hufu_count;
                    reward.reward_count_ = count;
                    reward.reward_type_ = (int)Reward_Type.REWARD_TYPE_STONE;
                    datas.Add(reward);
                }

                if (m_data.m_contr_count > 0)
                {
                    PlayerReward reward = new PlayerReward();
                    int count = m_data.m_contr_count;
                    reward.reward_count_ = count;
                    reward.reward_type_ = (int)Reward_Type.REWARD_TYPE_CONTRIBUTE;
                    datas.Add(reward);
                }

                if (m_data.m_feteCoin_count > 0)
                {
                    PlayerReward reward = new PlayerReward();
                    int count = m_data.m_feteCoin_count;
                    reward.reward_count_ = count;
                    reward.reward_type_ = (int)Reward_Type.REWARD_TYPE_PRAY_COIN;
                    datas.Add(reward);
                }

                // Reads the live balances again instead of using the cached m_noMoney, so money
                // gained or spent since the data was built is taken into account.
                int coin = (int)GameClient.game_client_.player_.coin_;
                int money = (int)GameClient.game_client_.player_.money_;

                // CoinCost is checked against coin_, while every other type is checked against
                // money_, matching how the item data sets m_noMoney.
                bool canDonate = m_data.m_type == FamilyDonateItemType.CoinCost ? coin >= m_data.m_cost_count : money >= m_data.m_cost_count;
                
                if (datas.Count > 0 && canDonate && m_data.m_time >= 0)
                {
                    List<ItemNormalData> list = PubMethod.GetItemNormalDataList(datas);
                    // Closing the dialog runs the familyDonateChestInfo command through the core
                    // command handler.
                    RewardBoxDialogUIMgr.GetInstance().ShowDialog(list, true,
                        () => { EldaRaCore.HandleGMCmd("familyDonateChestInfo"); });
                }
            }
        }
    }

    /// <summary>
    /// Drops the row's object and label references. After this call, SetData with non-null data
    /// would fail at m_ui.SetActive, so the item must not be reused.
    /// </summary>
    public void DestoryQuote() 
    {
        m_ui = null;
        m_cost = null;
        m_contr = null;
        m_hufu = null;
        m_coin = null;
    }
}
/// <summary>
/// 可捐献项数据
/// </summary>
public class FamilyDonateItemData
{
    public FamilyDonateItemType m_type = FamilyDonateItemType.TypeMax;
    public int m_time = 0;
    public string m_cost;
    public bool m_noMoney = false;
    public bool m_noTime = false;
    public int m_contr_count = 0;
    public int m_hufu_count = 0;
    public int m_coin_count = 0;
    public int m_feteCoin_count = 0;
    public int m_cost_count = 0;

    /// <summary>
    /// If the client has no family data, the constructor returns early. All counts then stay zero,
    /// both flags stay false and m_cost stays null.
    /// </summary>
    public FamilyDonateItemData(FamilyDonateItemType type)
    {
        m_type = FamilyDonateItemType.TypeMax;
        m_type = type;

        if (GameClient.game_client_.family_data_ == null)
            return;

        m_time = GameClient.game_client_.family_player_active_.donate_times_;
        FamilyTableCell cell = GameClient.game_client_.getFamilyTableCell(GameClient.game_client_.family_data_.lev_);
        m_cost_count = 0;
        // Once the donation limit is reached, m_time is clamped to the last valid index so the
        // reward arrays can still be read. For example, with a limit of 5 and 5 donations made,
        // m_noTime is true and m_time becomes 4.
        m_noTime = m_time >= FamilyWareHouseSysPredefine.DonateCountMax;
        if (m_noTime)
        {
            m_time = FamilyWareHouseSysPredefine.DonateCountMax - 1;
        }
        byte errorType = 0;
        // Each tier reads its own reward columns at index m_time. It asks for the cost of donation
        // number m_time + 1, the next one. For a CoinCost tier, affordability is checked against
        // coin_; the other two tiers check against money_. With no table row, or a type outside
        // these three, the counts and cost stay zero and m_noMoney stays false.
        if (type == FamilyDonateItemType.CoinCost)
        {
            if (cell != null)
            {
                m_contr_count = cell.donate_coin_contrib_ret[m_time];
                m_hufu_count = cell.donate_coin_stone_ret[m_time];
                m_coin_count = cell.donate_coin_coin_ret[m_time];
                m_feteCoin_count = cell.donate_coin_praycoin_ret[m_time];
                m_cost_count = GameClient.game_client_.getPlayerBuyCurrencyCost((int)Reward_Type.REWARD_TYPE_DONATE_COIN_INDEX, m_time + 1, 0, ref errorType);
                m_noMoney = GameClient.game_client_.player_.coin_ < m_cost_count;
            }
        }
        else if (type == FamilyDonateItemType.MoneyCost)
        {
            if (cell != null)
            {
                m_contr_count = cell.donate_diamond_contrib_ret[m_time];
                m_hufu_count = cell.donate_diamond_stone_ret[m_time];
                m_coin_count = cell.donate_diamond_coin_ret[m_time];
                m_feteCoin_count = cell.donate_diamond_praycoin_ret[m_time];
                m_cost_count = GameClient.game_client_.getPlayerBuyCurrencyCost((int)Reward_Type.REWARD_TYPE_DONATE_DIAMOND_INDEX, m_time + 1, 0, ref errorType);
                m_noMoney = GameClient.game_client_.player_.money_ < m_cost_count;
            }
        }
        else if (type == FamilyDonateItemType.SuperCost)
        {
            if (cell != null)
            {
                m_contr_count = cell.donate_extreme_diamond_contrib_ret[m_time];
                m_hufu_count = cell.donate_extreme_diamond_stone_ret[m_time];
                m_coin_count = cell.donate_extreme_diamond_coin_ret[m_time];
                m_feteCoin_count = cell.donate_extreme_diamond_praycoin_ret[m_time];
                m_cost_count = GameClient.game_client_.getPlayerBuyCurrencyCost((int)Reward_Type.REWARD_TYPE_DONATE_EXTREME_DIAMOND_INDEX, m_time + 1, 0, ref errorType);
                m_noMoney = GameClient.game_client_.player_.money_ < m_cost_count;
            }
        }

        // When the player cannot pay, the cost is wrapped in an NGUI colour tag so the label shows
        // it in red. For example, a cost of 200 becomes "[ff3a68]200[-]".
        m_cost = m_noMoney ? string.Format("[ff3a68]{0}[-]", m_cost_count) : m_cost_count.ToString();
    }
}

/// <summary>
/// 数据类
/// </summary>
public class FamilyDonateData
{
    public float m_haveCoin = 0f;
    public float m_haveHufu = 0f;
    public string m_haveCoinLabel = string.Empty;
    public string m_haveHufuLabel = string.Empty;

    public string m_coin;
    public string m_money;

    public float m_boxSlider = 0;
    public string m_boxSliderlabel = string.Empty;

    public string m_donateCount;
    public bool isDonate;
    public bool isBox;

    /// <summary>
    /// With no family activity or family data, every field keeps its default, and m_coin, m_money
    /// and m_donateCount stay null.
    /// </summary>
    public FamilyDonateData()
    {
        SFamily_Active activity = GameClient.game_client_.family_active_;

        if (activity == null || GameClient.game_client_.family_data_ == null)
        {
            return;
        }

        FamilyTableCell cell = GameClient.game_client_.getFamilyTableCell(GameClient.game_client_.family_data_.lev_);
        if (cell != null)
        {
            // The fill ratios are the stored amount divided by the level's capacity, for example
            // 300 of 1000 coins gives 0.3. The labels show the same values as "300/1000".
            m_haveCoin = activity.coin_ / (float)cell.warehouse_coin_max_;
            m_haveHufu = activity.stone_ / (float)cell.warehouse_stone_max_;

            m_haveCoinLabel = string.Format("{0}/{1}", activity.coin_, cell.warehouse_coin_max_);
            m_haveHufuLabel = string.Format("{0}/{1}", activity.stone_, cell.warehouse_stone_max_);
        }

        if (GameClient.game_client_.player_ != null)
        {
            m_coin = GameClient.game_client_.player_.coin_.ToString();
            m_money = GameClient.game_client_.player_.money_.ToString();
        }

        // Remaining donations are the limit minus the donations made. A count of zero or less is
        // coloured red and disables isDonate. For example, a limit of 5 with 2 donations made
        // shows "[e0edf3]3[-]/5".
        int count = (FamilyWareHouseSysPredefine.DonateCountMax - GameClient.game_client_.family_player_active_.donate_times_);
        int total = FamilyWareHouseSysPredefine.DonateCountMax;
        
        m_donateCount = string.Format("[{0}]{1}[-]/{2}", count <= 0 ? "ff3a68" : "e0edf3", count, total);
        isDonate = count > 0;
    }
}
/// <summary>
/// 宝箱格子数据类
/// </summary>
public class ChestItemData
{
    public int id = -1;
    public float m_curChestSliderPos = -1f;
    public List<PlayerReward> rewards = new List<PlayerReward>();
    /// <summary>
    /// -1 未知状态 0 还未领取 1 可领取 2已领取
    /// </summary>
    public int m_getReward = -1;
}
