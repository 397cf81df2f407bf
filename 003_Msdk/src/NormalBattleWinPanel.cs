/*
 * Runs the victory screen for a normal stage. ShowNomalFieldWin merges duplicate reward items and
 * fills the stars, reward icon and main hero. It then chains three stages through coroutines on
 * m_panel: an intro delay, the hero results and the reward results, with each stage's callback
 * stopping the panel's coroutines before starting the next. When the rewards finish, RealFinish
 * calls the caller's finish action and reveals the continue button. Update, called every frame
 * with a running time, drives the hero widgets and counts the currency label up from m_oldGold to
 * m_newGold, adding a CoinAddition share on top.
 */
using static GameClient;
using Protocol;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class NormalBattleWinPanel : BattleResultBase
{
    /// <summary>
    /// Seconds after the clock starts at which the count-up snaps to the final amount; counting
    /// begins at MONEY_START_TIME, so it runs for about three seconds.
    /// </summary>
    public const float MAX_TIME = 4.0f;
    public const float MONEY_START_TIME = 1.0f;
    protected UIPanel m_panel;

    private BattleResultStarBox m_starBox;
    public BattleResultRewardsBox m_rewardsBox;
    private BattleResultHerosBox m_herosBox;
    private GameObject m_moneyBox;
    private UILabel m_goldLabel;
    private UISprite m_goldSprite;
    private int m_oldGold;
    private int m_newGold;
    private int m_curGold;
    private int m_goldSpeed;
    private double m_time;
    private GameObject m_continueBtnGO0;
    private AfterMainHeroUIMgr m_mainHeroUI;
    private NormalBattleWinData m_normalData;
    private System.Action m_finish;
    /// <summary>
    /// Negative means the count-up clock is not running; the next Update sets it to that frame's
    /// time.
    /// </summary>
    private double m_startTime = -1;
    GameObject m_mainLevel;
    UISprite platIcon;
    UILabel platNum;
    /// <summary>
    /// Fraction of the gain added on top of the shown currency amount; Privilege sets it to zero.
    /// </summary>
    double CoinAddition;//平台贡献度

    public NormalBattleWinPanel(System.Action statisticsCall, System.Action continueCall)
        : base("FieldSys/NormalBattleWinPanel", statisticsCall, continueCall)
    {
        m_panel = m_gameObject.GetComponent<UIPanel>();
        m_continueBtnGO0 = TGCommonFunc.GetGameObjectByName(m_gameObject, "Btn_Continue");
        m_mainLevel = TGCommonFunc.GetGameObjectByName(m_gameObject, "MainLevelOprBox");
        m_moneyBox = TGCommonFunc.GetGameObjectByName(m_mainLevel, "MoneyBox");
        m_goldLabel = TGCommonFunc.GetComponentByName<UILabel>(m_mainLevel, "Label_Silver");
        m_goldSprite = TGCommonFunc.GetComponentByName<UISprite>(m_mainLevel, "Sprite_SliverIcon");
        platIcon = TGCommonFunc.GetComponentByName<UISprite>(m_mainLevel,"privilegeIcon");
        // platIcon must be found here, because its gameObject is read to look up the number label.
        platNum = TGCommonFunc.GetComponentByName<UILabel>(platIcon.gameObject,"Label");
        m_mainHeroUI = new AfterMainHeroUIMgr(m_mainLevel);

        GameObject fieldSc = TGCommonFunc.GetGameObjectByName(m_gameObject, "VectoryPanel_Transform");
        m_starBox = new BattleResultStarBox(fieldSc);
        m_rewardsBox = new BattleResultRewardsBox(m_gameObject);
        m_herosBox = new BattleResultHerosBox(m_gameObject);

        m_time = -1;
        m_startTime = -1;
    }

    public override void Update(double time)
    {
        m_time = time;
        if (m_startTime < 0)
        {
            m_startTime = time;
        }

        if (null != m_mainHeroUI)
        {
            m_mainHeroUI.Update(time);

        }
        if (null != m_herosBox)
        {
            m_herosBox.Update(time);
        }

        // Example: a reward of 300 gives m_goldSpeed 100, so at 60 frames per second each frame
        // adds (int)(100 * 0.0167) = 1; after 4 seconds the label snaps to 300.
        if (m_startTime >= 0)
        {
            if (m_time - m_startTime > MAX_TIME)
            {
                // Past MAX_TIME the value jumps to the final amount and the clock resets, so the
                // next Update restarts it. The label keeps the final amount because the clamp
                // below holds m_curGold at m_newGold.
                m_curGold = m_newGold;
                m_startTime = -1;
                // The shown number is the gain plus its truncated CoinAddition share: a gain of
                // 200 with CoinAddition 0.1 shows 220.
                int cla = (int)((m_curGold - m_oldGold) * CoinAddition);
                m_goldLabel.text = (m_curGold - m_oldGold + cla).ToString();
            }
            else if (m_time - m_startTime > MONEY_START_TIME)
            {
                // The per-frame step is the per-second speed scaled by frame time, kept at no less
                // than 1 so small rewards still move.
                int speed = Mathf.Clamp((int)(m_goldSpeed * Time.deltaTime), 1, m_goldSpeed);
                m_curGold = Mathf.Clamp(m_curGold + speed, m_oldGold, m_newGold);
                int cli = (int)((m_curGold - m_oldGold) * CoinAddition);
                m_goldLabel.text = (m_curGold - m_oldGold + cli).ToString();
            }
        }
    }

    //普通副本胜利面板
    public void ShowNomalFieldWin(NormalBattleWinData normalWinData, System.Action finishCall)
    {
        // A null data object leaves the panel untouched.
        if (null == normalWinData)
        {
            return;
        }

        // Merging runs first because it replaces RewardDataList, which ShowRewards later hands to
        // the rewards box.
        NormalBattleWinData.MergeItem(normalWinData);
        m_gameObject.SetActive(true);
        platIcon.gameObject.SetActive(false);

        m_normalData = normalWinData;
        m_finish = finishCall;
        SetResultBasicData(m_normalData.MainHeroBaseData, m_normalData.PlayerName, m_normalData.FieldScore, m_normalData.Reward, normalWinData.HeadIcon, m_normalData.ShowStar);
        m_panel.StopAllCoroutines();
        m_panel.StartCoroutine(ShowFieldWinStart(new System.Action(ShowHero)));
    }

    private void ShowHero()
    {
        // Clears the panel's coroutines, including the intro stage that called back here, before
        // the hero stage starts.
        m_panel.StopAllCoroutines();
        m_panel.StartCoroutine(m_herosBox.SetFieldWinResult(m_normalData.HeroDataList, new System.Action(ShowRewards)));
    }

    private void ShowRewards()
    {
        m_panel.StopAllCoroutines();

        // The scene type is read before it is cleared below, so the double-reward check sees the
        // scene that just ended.
        ESceneType esceneType = EldaRaCore.GetIntance().GetDataMgr().m_currSceneType;

        bool isDouble = EldaRaCore.GetIntance().GetDataMgr().CheckSetDouble((byte)esceneType);
        m_panel.StartCoroutine(m_rewardsBox.SetFieldWinResult(m_normalData.RewardDataList, m_normalData.LeadLevelUp, new System.Action(RealFinish), isDouble));

        // Reset only after the rewards stage has started, so later reads of m_currSceneType no
        // longer return this scene's type.
        EldaRaCore.GetIntance().GetDataMgr().m_currSceneType = ESceneType.ESceneTye_NONE;
    }

    void RealFinish()
    {
        m_panel.StopAllCoroutines();
        if (null != m_finish)
        {
            m_finish();

        }

        // The continue button, hidden in SetResultBasicData, reappears only once the whole
        // sequence has finished.
        m_continueBtnGO0.SetActive(true);
    }

    public override void Hide()
    {
        m_panel.StopAllCoroutines();
        m_gameObject.SetActive(false);
    }

    private IEnumerator ShowFieldWinStart(System.Action finishCall)
    {
        m_herosBox.HideAll();
        m_rewardsBox.HideAll();
        yield return new WaitForSeconds(1.8f);
        m_mainLevel.SetActive(false);
        m_mainLevel.SetActive(true);
        if (null != finishCall)
        {
            finishCall();
        }
    }

    /// <summary>
    /// Resets the visible parts for a new result: stars from fieldScore or hidden, continue button
    /// hidden, label at 0, icon and atlas from reward, and a count-up range from 0 to
    /// reward_count_.
    /// </summary>
    private void SetResultBasicData(AfterHeroBaseData mainHeroBaseData, string playerName, byte fieldScore, PlayerReward reward, Material headIcon, bool showStar)
    {
        m_gameObject.SetActive(true);
        if (showStar)
        {
            int star = (int)fieldScore;
            m_starBox.ShowStar(star);
        }
        else
        {
            m_starBox.Hide();
        }
        m_continueBtnGO0.SetActive(false);

        //coin
        m_goldLabel.text = "0";

        //money
        string icon;
        UIAtlas atlas;
        string iconName;
        PubMethod.GetIconNameAndAtlas(reward, out icon, out atlas, out iconName);
        m_goldSprite.spriteName = icon;
        m_goldSprite.atlas = atlas;

        m_curGold = m_oldGold = 0;
        m_newGold = (int)reward.reward_count_;
        // A third of the total gain per second, matching the three seconds between
        // MONEY_START_TIME and MAX_TIME.
        m_goldSpeed = (int)((m_newGold - m_curGold) / 3f);
        // The money box appears only when the gain is above zero.
        m_moneyBox.SetActive(m_newGold - m_oldGold > 0);

        m_mainHeroUI.SetData(mainHeroBaseData, playerName, headIcon);
    }

    //平台特权
    public void Privilege(){
        // Hides the platform icon and zeroes CoinAddition, so Update then shows only the base
        // gain.
        if(platIcon != null){
            platIcon.gameObject.SetActive(false);
        }
        CoinAddition = 0;
    }
}

/// <summary>
/// Data for one normal-stage victory; RewardDataList must be non-null before MergeItem runs,
/// because its Count is read.
/// </summary>
public class NormalBattleWinData
{
    public PlayerReward Reward = new PlayerReward();
    public List<AfterHaveHeadData> HeroDataList;
    public List<ItemNormalData> RewardDataList;
    public bool LeadLevelUp;
    //basic data
    public AfterHeroBaseData MainHeroBaseData;
    public Material HeadIcon;
    public string PlayerName;
    public byte FieldScore;
    public bool ShowStar;

    /// <summary>
    /// 合并获得物品
    /// </summary>
    public static void MergeItem(NormalBattleWinData mrd)
    {
        List<ItemNormalData> tempItemList = new List<ItemNormalData>();
        Dictionary<int, int> tempItemDic = new Dictionary<int, int>();
        List<ItemNormalData> raList = mrd.RewardDataList;
        // Entries with the same nonzero ItemId collapse into the first one, in first-seen order,
        // while ItemId 0 entries are never merged. Example: [id 5 x2, id 7 x1, id 5 x3, id 0 x1,
        // id 0 x4] becomes [id 5 x5, id 7 x1, id 0 x1, id 0 x4].
        for (int i = 0; i < raList.Count; i++)
        {
            ItemNormalData curItem = raList[i];
            if (!tempItemDic.ContainsKey(curItem.ItemId) || curItem.ItemId == 0)
            {
                if (curItem.ItemId != 0)
                {
                    // Maps the id to its position in tempItemList; it is recorded before the add,
                    // so it is that item's index.
                    tempItemDic.Add(curItem.ItemId, tempItemList.Count);
                }
                tempItemList.Add(curItem);
            }
            else
            {
                int index = tempItemDic[curItem.ItemId];
                ItemNormalData tempItem = tempItemList[index];
                tempItem.ItemCount += curItem.ItemCount;
            }
        }

        List<ItemNormalData> tempList = raList;
        // The merged list replaces RewardDataList; the original list object keeps its own entries.
        mrd.RewardDataList = tempItemList;
        tempItemList = tempList;
    }
}
