using System.Collections.Generic;
using UnityEngine;
using static GameClient;

/// <summary>
/// The recruit (card lottery) screen, ESubSys.LotteryCardSys: the front panel (LotteryCardNewUI)
/// with the coin and ingot draws and the soul box, the soul box's own panel (UISoulBoxPanel), the
/// draw results (LotteryCardRewardPanel, LotteryCardRewardPaneForSoulbox) and the reward preview
/// (ShowRewardCardPanel). Costs and free draws are the core's; the soul box asks the server with
/// getSoulBoxInfo (no argument: its state; 1: one draw; 2: the five draws) and hears back through
/// HandleLotteryActivitySoulBoxDataCmd. The coin and ingot draws' results come through
/// HandleLotteryResultCmd; the tree holds no request for them, so their panels only turn over.
/// The front panel's back button (LotteryCardSysUI) goes back where the screen was entered from.
/// </summary>
public class LotteryCardSys : SubSysBase
{
    private LotteryCardNewUI m_mainUI;
    private LotteryCardSysUI m_sysUI;
    private UISoulBoxPanel m_soulBoxPanel;
    private LotteryCardRewardPanel m_rewardPanel;
    private LotteryCardRewardPaneForSoulbox m_soulBoxRewardPanel;
    private ShowRewardCardPanel m_showRewardUI;

    /// <summary>
    /// The soul box's cost of one draw as the server last told it, and whether the last draw asked
    /// for was the single one (the reward panel's draw-again repeats it).
    /// </summary>
    private int m_soulBoxCost;
    private bool m_soulBoxIsOne = true;
    private double m_refreshTimer;

    public LotteryCardSys()
        : base(ESubSys.LotteryCardSys)
    {
    }

    protected override void RegisterHandler()
    {
        base.RegisterHandler();
        m_msgHandlerDic = new Dictionary<string, ServerMsgHandlerDelegate>()
        {
            {"HandleLotteryResultCmd", delegate (FromServerData serverData){ HandleLotteryResultCmd((List<SLotteryResultItem>)serverData.m_paraList[0]); }},
            {"HandleLotteryActivitySoulBoxDataCmd", delegate (FromServerData serverData){ HandleLotteryActivitySoulBoxDataCmd((int)serverData.m_paraList[1], (int)serverData.m_paraList[4], (int)serverData.m_paraList[6], (Dictionary<int, List<SLotteryResultItem>>)serverData.m_paraList[7]); }},
        };
    }

    public override void EnterSys(double time, ChangeSysPara changeSysPara)
    {
        base.EnterSys(time, changeSysPara);
        m_mainUI = new LotteryCardNewUI(EldaRaCore.GetIntance().GetUICameraGO(), OnMainUIEvent);
        m_sysUI = new LotteryCardSysUI(m_mainUI.gameObject, OnUIEvent);
        // The soul box shows once the server says its activity runs.
        m_mainUI.ShowHunXiaObj(false);
        RefreshMainPanel();
        m_mainUI.PlayAnimation(false);
        EldaRaCore.HandleGMCmd("getSoulBoxInfo");
        EldaRaCore.EnterCheckSys(ELimitSystemType.ELST_RECRUIT_SYS);
        GuideSys.GetInstance().CheckGuide(ESubSys.LotteryCardSys);
    }

    public override void UpdateSys(double time)
    {
        base.UpdateSys(time);
        // The free-draw countdowns are the core's; the labels follow them once a second.
        m_refreshTimer += m_deltaTime;
        if (m_refreshTimer >= 1 && m_mainUI != null)
        {
            m_refreshTimer = 0;
            RefreshFreeTimes();
        }
    }

    public override void ExitSys()
    {
        if (m_rewardPanel != null)
        {
            m_rewardPanel.Destroy();
            m_rewardPanel = null;
        }
        if (m_soulBoxRewardPanel != null)
        {
            m_soulBoxRewardPanel.Destroy();
            m_soulBoxRewardPanel = null;
        }
        if (m_soulBoxPanel != null)
        {
            Object.Destroy(m_soulBoxPanel.gameObject);
            m_soulBoxPanel = null;
        }
        if (m_mainUI != null)
        {
            Object.Destroy(m_mainUI.gameObject);
            m_mainUI = null;
        }
        EldaRaCore.LeaveCheckSys(ELimitSystemType.ELST_RECRUIT_SYS);
        base.ExitSys();
    }

    /// <summary>
    /// The welfare panel's hot update: asks the server for the soul box again while the screen is
    /// open.
    /// </summary>
    public bool HotUpdate()
    {
        if (EldaRaCore.GetIntance().CurSubSys != ESubSys.LotteryCardSys)
        {
            return false;
        }
        EldaRaCore.HandleGMCmd("getSoulBoxInfo");
        return true;
    }

    /// <summary>
    /// The lobby's red dot: a free coin draw left today whose wait is over, or a free ingot draw
    /// whose wait is over.
    /// </summary>
    public static bool CheckShowRedTips()
    {
        GameClient client = GameClient.game_client_;
        if (client == null)
        {
            return false;
        }
        return (client.getLotteryCoinCardFreeNum() > 0 && client.getLotteryCoinCardFreeCd() <= 0)
            || client.getLotteryMoneyCardFreeCd() <= 0;
    }

    private void RefreshMainPanel()
    {
        int coin1 = 0, coin10 = 0, money1 = 0, money10 = 0, activity1 = 0, activity10 = 0;
        game_client_.getLotteryCardCostNum(ref coin1, ref coin10, ref money1, ref money10, ref activity1, ref activity10);
        LotteryCardSysUI.MainPanelData data = new LotteryCardSysUI.MainPanelData();
        data.CoinTenSprite = CostIcon(ERewardType.ERewardType_Coin);
        data.CoinTenCost = coin10.ToString();
        data.MoneyTenSprite = CostIcon(ERewardType.ERewardType_Money);
        data.MoneyTenCost = money10.ToString();
        m_mainUI.SetCostData(data);
        RefreshFreeTimes();
    }

    private static string CostIcon(ERewardType type)
    {
        string iconName;
        UIAtlas atlas;
        string name;
        PubMethod.GetIconNameAndAtlas(new PlayerReward() { reward_type_ = (byte)type }, out iconName, out atlas, out name);
        return iconName;
    }

    private void RefreshFreeTimes()
    {
        int coinCd = game_client_.getLotteryCoinCardFreeCd();
        int coinFree = game_client_.getLotteryCoinCardFreeNum();
        m_mainUI.RefreshCoinFreeTimes(FreeText(coinCd, coinFree), coinFree > 0 && coinCd <= 0);
        int moneyCd = game_client_.getLotteryMoneyCardFreeCd();
        m_mainUI.RefreshMoneyTimes(FreeText(moneyCd, -1), moneyCd <= 0);
    }

    /// <summary>
    /// "Free" once the wait is over, else the time left; a count of free draws (not -1) is shown
    /// beside it.
    /// </summary>
    private static string FreeText(int cd, int freeNum)
    {
        string text = cd <= 0 ? "免费" : PubMethod.GetRemainTimeFromSeconds(cd) + "后免费";
        return freeNum < 0 ? text : string.Format("{0}({1})", text, freeNum);
    }

    private void OnMainUIEvent(LotteryNewUIEvent uiEvent)
    {
        switch (uiEvent)
        {
            case LotteryNewUIEvent.leftRevert:
                m_mainUI.PlayRevertAnimation(m_mainUI.leftObj);
                break;
            case LotteryNewUIEvent.rightRevert:
                m_mainUI.PlayRevertAnimation(m_mainUI.rightObj);
                break;
            case LotteryNewUIEvent.hunXiaRevert:
                if (m_soulBoxPanel == null)
                {
                    m_soulBoxPanel = new UISoulBoxPanel(m_mainUI.gameObject, OnSoulBoxEvent);
                }
                m_soulBoxPanel.gameObject.SetActive(true);
                m_soulBoxPanel.SetSoulBoxData(null, m_soulBoxCost);
                break;
        }
    }

    private void OnUIEvent(LotteryCardUIEvent uiEvent)
    {
        if (uiEvent == LotteryCardUIEvent.Back)
        {
            PubMethod.NormalBackToLastSysCall();
        }
    }

    private void OnSoulBoxEvent(SoulBoxUIEvent uiEvent)
    {
        switch (uiEvent)
        {
            case SoulBoxUIEvent.Revert:
                m_soulBoxPanel.gameObject.SetActive(false);
                break;
            case SoulBoxUIEvent.LotteryOne:
            case SoulBoxUIEvent.LotteryFive:
                m_soulBoxIsOne = uiEvent == SoulBoxUIEvent.LotteryOne;
                EldaRaCore.HandleGMCmd("getSoulBoxInfo " + (m_soulBoxIsOne ? "1" : "2"));
                break;
            case SoulBoxUIEvent.ShowReward:
                if (m_showRewardUI == null)
                {
                    m_showRewardUI = new ShowRewardCardPanel();
                }
                m_showRewardUI.showUI(ShowRewardPanelType.LotterySoul);
                break;
        }
    }

    /// <summary>
    /// The soul box's state, and the draws when it holds any: an error code other than 0 is the
    /// server refusing, which leaves the screen as it is; a rest time above 0 shows the soul box.
    /// </summary>
    private void HandleLotteryActivitySoulBoxDataCmd(int errCode, int costNum, int restTime, Dictionary<int, List<SLotteryResultItem>> items)
    {
        if (m_mainUI == null)
        {
            return;
        }
        if (errCode != 0)
        {
            return;
        }
        m_soulBoxCost = costNum;
        m_mainUI.ShowHunXiaObj(restTime > 0);
        m_mainUI.SetHxCostData(costNum);
        if (m_soulBoxPanel != null)
        {
            m_soulBoxPanel.SetSoulBoxData(null, costNum);
        }
        if (items != null && items.Count > 0)
        {
            if (m_soulBoxRewardPanel == null)
            {
                m_soulBoxRewardPanel = new LotteryCardRewardPaneForSoulbox(m_mainUI.gameObject, "LotteryCardSys/LotteryRewardPanelForSoulbox", OnSoulBoxEvent);
            }
            LotteryCardRewardPaneForSoulbox.RewardPanelData data = new LotteryCardRewardPaneForSoulbox.RewardPanelData();
            data.RewardDic = items;
            data.IsOne = m_soulBoxIsOne;
            data.AgainCost = (m_soulBoxIsOne ? costNum : costNum * 5).ToString();
            data.AgainText = m_soulBoxIsOne ? "再抽1次" : "再抽5次";
            m_soulBoxRewardPanel.ShowReward(data);
        }
    }

    /// <summary>
    /// A coin or ingot draw's results: one box, or the ten-box layout for more; a card drawn opens
    /// its reveal.
    /// </summary>
    private void HandleLotteryResultCmd(List<SLotteryResultItem> items)
    {
        if (m_mainUI == null || items == null || items.Count == 0)
        {
            return;
        }
        if (m_rewardPanel == null)
        {
            m_rewardPanel = new LotteryCardRewardPanel(m_mainUI.gameObject, OnRewardPanelEvent, "LotteryCardSys/LotteryRewardPanel");
        }
        LotteryCardRewardPanel.RewardPanelData data = new LotteryCardRewardPanel.RewardPanelData();
        GameCard shownCard = null;
        for (int i = 0; i < items.Count; i++)
        {
            PlayerReward reward = new PlayerReward();
            bool isCard = items[i].type_ == (byte)RewardType.Card;
            reward.reward_type_ = (byte)(isCard ? ERewardType.ERewardType_Card : ERewardType.ERewardType_Item);
            reward.reward_id_ = isCard ? items[i].card_id_ : items[i].item_id_;
            reward.reward_count_ = items[i].num_;
            LotteryCardRewardPanel.RewardBoxData box = new LotteryCardRewardPanel.RewardBoxData();
            box.ItemNormalData = PubMethod.GetItemNormalData(reward, false, "Plan1");
            box.IsNeedSpecialShow = isCard;
            data.rewardBoxList.Add(box);
            if (isCard && shownCard == null)
            {
                shownCard = game_client_.card_bag_.getGameCard(items[i].card_id_);
            }
        }
        m_rewardPanel.ShowReward(data);
        if (shownCard != null)
        {
            CardShowDialog.GetInstance().Show(shownCard);
        }
        RefreshFreeTimes();
    }

    private void OnRewardPanelEvent(DialogEventType eventType)
    {
        m_rewardPanel.HideReward();
    }
}
