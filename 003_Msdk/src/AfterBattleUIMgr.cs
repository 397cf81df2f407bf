/*
 * Shows the after-battle result panels and tracks which one is current. Each public Show method
 * first looks its panel up in InteractedSysUiCacheMgr under ESubSys.FIELD. On a miss it requests
 * the UI resource asynchronously, and the load callback builds the panel, caches it and runs the
 * matching fill-in method. The reward panel is the exception and is built at once. Every fill-in
 * method enables its panel and hands it to SetCurrentResultPanel, so a newly shown panel disables
 * the one shown before it. Button presses on any panel come back through the private On* methods
 * and go to the IBattleUICallBack given at construction.
 */
using UnityEngine;
using System;
using System.Collections.Generic;


/// <summary>
/// 负责结算界面的创建、销毁和UI交互回调
/// </summary>
public class AfterBattleUIMgr
{
    /// <summary>
    /// Panel last passed to SetCurrentResultPanel; Update and Hide act on it. It stays null until
    /// the first panel is shown, which for an uncached panel is only after its load completes.
    /// </summary>
    BattleResultBase m_currentUsePanel;
    /// <summary>
    /// Receives every button event from the panels. It is called without a null check, so it must
    /// be non-null before any panel button can be pressed.
    /// </summary>
    IBattleUICallBack m_callBack;

    public AfterBattleUIMgr(IBattleUICallBack callBack)
    {
        m_callBack = callBack;
        m_currentUsePanel = null;
    }

    /// <summary>
    /// On a cache miss this returns before the panel exists. The panel appears later, in the load
    /// callback, and until then m_currentUsePanel still points to the previous panel.
    /// </summary>
    public void ShowNormalFieldWin(NormalBattleWinData normalWinData, Action finishCall, bool isShow)
    {
        var normalWinPanel = InteractedSysUiCacheMgr.GetInstance().GetCacheUi(ESubSys.FIELD, "NormalBattleWinPanel") as NormalBattleWinPanel;
        if (normalWinPanel == null)
        {
            EldaRaCore.GetIntance().GetResourceMgr().AnsycGetResourceByPath("FieldSys/NormalBattleWinPanel",
                AssetType.AT_Ui, (obj, param) =>
                {
                    normalWinPanel = new NormalBattleWinPanel(OnStatistics, OnFinishBtn);
                    InteractedSysUiCacheMgr.GetInstance().AddCacheUi(ESubSys.FIELD, normalWinPanel, "NormalBattleWinPanel");
                    SetNormalWinAnsyc(normalWinPanel, normalWinData, finishCall, isShow);
                }
            );
        }
        else
        {
            SetNormalWinAnsyc(normalWinPanel, normalWinData, finishCall, isShow);
        }
    }

    /// <summary>
    /// Enables the panel and fills it with the win data and finishCall. It calls Privilege only
    /// when isShow is true, then makes this panel current.
    /// </summary>
    void SetNormalWinAnsyc(NormalBattleWinPanel normalWinPanel, NormalBattleWinData normalWinData, Action finishCall, bool isShow)
    {
        ((IInteractedSysUiCallback)normalWinPanel).Enable(true);
        normalWinPanel.ShowNomalFieldWin(normalWinData, finishCall);
        if(isShow)
        {
            normalWinPanel.Privilege();
        }
        SetCurrentResultPanel(normalWinPanel);
    }

    /// <summary>
    /// The lose panel gets a third callback, OnUpgradeBtnClick, which passes an UpgradeSelfBtnType
    /// through to the callback interface.
    /// </summary>
    public void ShowNormalFieldLose(bool showRune, bool showPlayer, bool showGameObject = true)
    {
        var normalLosePanel = InteractedSysUiCacheMgr.GetInstance().GetCacheUi(ESubSys.FIELD, "NormalBattleLosePanel") as NormalBattleLosePanel;
        if (normalLosePanel == null)
        {
            EldaRaCore.GetIntance().GetResourceMgr().AnsycGetResourceByPath("FieldSys/NormalBattleLosePanel",
	            AssetType.AT_Ui, (obj, param) =>
	            {
                    normalLosePanel = new NormalBattleLosePanel(OnStatistics, OnFinishBtn, OnUpgradeBtnClick);
                    InteractedSysUiCacheMgr.GetInstance().AddCacheUi(ESubSys.FIELD, normalLosePanel, "NormalBattleLosePanel");
                    SetNormalFieldLoseAnsyc(normalLosePanel, showRune, showPlayer, showGameObject);
	            }
            );
        }
        else
        {
            SetNormalFieldLoseAnsyc(normalLosePanel, showRune, showPlayer, showGameObject);
        }
    }

    /// <summary>
    /// The three flags only change parts of this panel, so setting them after SetCurrentResultPanel
    /// does not affect the switch of panels.
    /// </summary>
    void SetNormalFieldLoseAnsyc(NormalBattleLosePanel normalLosePanel, bool showRune, bool showPlayer, bool showGameObject = true)
    {
        ((IInteractedSysUiCallback)normalLosePanel).Enable(true);
        SetCurrentResultPanel(normalLosePanel);
        normalLosePanel.SetRuneShow(showRune);
        normalLosePanel.SetPlayerShow(showPlayer);
        normalLosePanel.SetGameObjectShow(showGameObject);
    }
    public void ShowRankWinLose(BattleResultHeadInfo myself, BattleResultHeadInfo others, bool win,RankResultInfo rank)
    {
        // The cache key is the full resource path rather than a bare name. The win and lose panels
        // are therefore two separate cached RankBattleWinLosePanel objects.
        string usePanel = win ? "FieldSys/RankBattleWinPanel" : "FieldSys/RankBattleLosePanel";
        var rankWinLosePanel = InteractedSysUiCacheMgr.GetInstance().GetCacheUi(ESubSys.FIELD, usePanel) as RankBattleWinLosePanel;
        if (rankWinLosePanel == null)
        {
            EldaRaCore.GetIntance().GetResourceMgr().AnsycGetResourceByPath(win ? "FieldSys/RankBattleWinPanel" : "FieldSys/RankBattleLosePanel",
                AssetType.AT_Ui, (obj, param) =>
                {
                    // The path also goes to the constructor, and that decides which of the two
                    // prefabs this instance is built from.
                    rankWinLosePanel = new RankBattleWinLosePanel(win ? "FieldSys/RankBattleWinPanel" : "FieldSys/RankBattleLosePanel", OnStatistics, OnFinishBtn, OnBtnUpgrade);
                    // Here the panel is shown before it is cached. Both steps run inside the same
                    // callback, so the cache holds it once the callback returns.
                    ShowRankWinLoseAnSyc(rankWinLosePanel, myself, others, win, rank);
                    InteractedSysUiCacheMgr.GetInstance().AddCacheUi(ESubSys.FIELD, rankWinLosePanel, usePanel);
                }
            );
        }
        else
        {
            ShowRankWinLoseAnSyc(rankWinLosePanel, myself, others, win, rank);
        }
    }
    void ShowRankWinLoseAnSyc(RankBattleWinLosePanel rankWinLosePanel, BattleResultHeadInfo myself, BattleResultHeadInfo others, bool win, RankResultInfo rank)
    {
        // Making the panel current before enabling it gives the same result as the reverse order.
        // SetCurrentResultPanel never disables the panel it is given.
        SetCurrentResultPanel(rankWinLosePanel);
        ((IInteractedSysUiCallback)rankWinLosePanel).Enable(true);
        rankWinLosePanel.Show(myself, others, rank, win);
    }

    public void ShowHeroBattleWinPanel(int fieldScore, List<AfterHaveHeadData> heroDataList, AfterHeroBaseData playerData, string playerName, Material head, Action finishCall)
    {
        var showHeroWinPanel = InteractedSysUiCacheMgr.GetInstance().GetCacheUi(ESubSys.FIELD, "ShowHeroBattleWinPanel") as ShowHeroBattleWinPanel;
        if (showHeroWinPanel == null)
        {
            EldaRaCore.GetIntance().GetResourceMgr().AnsycGetResourceByPath("FieldSys/ShowHeroBattleWinPanel",
                AssetType.AT_Ui, (obj, param) =>
                {
                    showHeroWinPanel = new ShowHeroBattleWinPanel(OnStatistics, OnFinishBtn);
                    InteractedSysUiCacheMgr.GetInstance().AddCacheUi(ESubSys.FIELD, showHeroWinPanel, "ShowHeroBattleWinPanel");
                    ShowHeroBattleWinPanelAnsyc(showHeroWinPanel,fieldScore, heroDataList, playerData, playerName, head, finishCall);
                }
            );
        }
        else
        {
            ShowHeroBattleWinPanelAnsyc(showHeroWinPanel, fieldScore, heroDataList, playerData, playerName, head, finishCall);
        }
    }
    void ShowHeroBattleWinPanelAnsyc(ShowHeroBattleWinPanel showHeroWinPanel, int fieldScore, List<AfterHaveHeadData> heroDataList, AfterHeroBaseData playerData, string playerName, Material head, Action finishCall)
    {
        ((IInteractedSysUiCallback)showHeroWinPanel).Enable(true);
        showHeroWinPanel.Show(fieldScore, heroDataList, playerData, playerName, head, finishCall);
        SetCurrentResultPanel(showHeroWinPanel);
    }

    /// <summary>
    /// Typed as BattleResultBase because the fill-in step only enables the panel and makes it
    /// current. showUpgrade reaches the panel through its constructor.
    /// </summary>
    public void ShowNoLeaderLosePanel(bool showUpgrade)
    {
        BattleResultBase noLeaderFailPanel = InteractedSysUiCacheMgr.GetInstance().GetCacheUi(ESubSys.FIELD, "NoLeaderBattleLosePanel") as NoLeaderBattleLosePanel;
        if (noLeaderFailPanel == null)
        {
            EldaRaCore.GetIntance().GetResourceMgr().AnsycGetResourceByPath("FieldSys/NoLeaderBattleLosePanel",
                AssetType.AT_Ui,
                (obj, param) =>
                {
                    noLeaderFailPanel = new NoLeaderBattleLosePanel(OnStatistics, OnFinishBtn, OnBtnUpgrade, showUpgrade);
                    InteractedSysUiCacheMgr.GetInstance().AddCacheUi(ESubSys.FIELD, noLeaderFailPanel, "NoLeaderBattleLosePanel");
                    ShowNoLeaderLosePanelAnsyc(noLeaderFailPanel, showUpgrade);
                }
            );
        }
        else
        {
            ShowNoLeaderLosePanelAnsyc(noLeaderFailPanel, showUpgrade);
        }
    }
    /// <summary>
    /// The panel has no separate Show call. Enabling its GameObject is the whole display step.
    /// </summary>
    void ShowNoLeaderLosePanelAnsyc(BattleResultBase noLeaderFailPanel, bool showUpgrade)
    {
        ((IInteractedSysUiCallback)noLeaderFailPanel).Enable(true);
        SetCurrentResultPanel(noLeaderFailPanel);
    }
    /// <summary>
    /// Unlike the other Show methods, this one builds the panel synchronously. The panel is filled
    /// and current before the method returns.
    /// </summary>
    public void ShowRewardBattleWinPanel(int fieldScore, List<ItemNormalData> rewardDataList, bool leadLevelUp, byte titleType, Material playerTexuture, bool isBoy1AndGirl2, float critRate, bool showVipDouble, Action finishCall, GameClient.ESceneType sceneType)
    {
        var rewardWinPanel = InteractedSysUiCacheMgr.GetInstance().GetCacheUi(ESubSys.FIELD, "ShowRewardBattleWinPanel") as ShowRewardBattleWinPanel;
        if(rewardWinPanel == null)
        {
            rewardWinPanel = new ShowRewardBattleWinPanel(OnStatistics, OnFinishBtn);
            InteractedSysUiCacheMgr.GetInstance().AddCacheUi(ESubSys.FIELD, rewardWinPanel, "ShowRewardBattleWinPanel");
        }
        ((IInteractedSysUiCallback)rewardWinPanel).Enable(true);
        rewardWinPanel.Show(fieldScore, rewardDataList, leadLevelUp, titleType, playerTexuture, isBoy1AndGirl2, critRate, showVipDouble, finishCall, sceneType);
        SetCurrentResultPanel(rewardWinPanel);
    }
    public void ShowPlayerBattleLosePanel(bool isRob, Material playerTexuture, bool showUpgrade)
    {
        // Cached under "ShowLeaderBattleLosePanel". isRob and the material are applied on every
        // call, while showUpgrade is given only to the constructor.
        ShowLeaderBattleLosePanel showPlayerLosePanel = InteractedSysUiCacheMgr.GetInstance().GetCacheUi(ESubSys.FIELD, "ShowLeaderBattleLosePanel") as ShowLeaderBattleLosePanel;
        if (showPlayerLosePanel == null)
        {
            EldaRaCore.GetIntance().GetResourceMgr().AnsycGetResourceByPath("FieldSys/ShowLeaderBattleLosePanel",
                AssetType.AT_Ui,
                (obj, param) =>
                {
                    showPlayerLosePanel = new ShowLeaderBattleLosePanel(OnStatistics, OnFinishBtn, OnBtnUpgrade, showUpgrade);
                    InteractedSysUiCacheMgr.GetInstance().AddCacheUi(ESubSys.FIELD, showPlayerLosePanel, "ShowLeaderBattleLosePanel");
                    ShowPlayerBattleLosePanelAnsyc(showPlayerLosePanel, isRob, playerTexuture, showUpgrade);
                }
            );
        }
        else
        {
            ShowPlayerBattleLosePanelAnsyc(showPlayerLosePanel, isRob, playerTexuture, showUpgrade);
        }
    }
    void ShowPlayerBattleLosePanelAnsyc(ShowLeaderBattleLosePanel showPlayerLosePanel, bool isRob, Material playerTexuture, bool showUpgrade)
    {
        ((IInteractedSysUiCallback)showPlayerLosePanel).Enable(true);
        showPlayerLosePanel.Show(isRob, playerTexuture);
        SetCurrentResultPanel(showPlayerLosePanel);
    }

    /// <summary>
    /// Disables the previous panel before replacing it; showing the same panel again keeps it
    /// enabled.
    /// </summary>
    void SetCurrentResultPanel(BattleResultBase current)
    {
        if (m_currentUsePanel != null && m_currentUsePanel != current)
        {
            ((IInteractedSysUiCallback)m_currentUsePanel).Enable(false);
        }
        m_currentUsePanel = current;
    }

    /// <summary>
    /// Disables the current panel but keeps the reference, so a later SetCurrentResultPanel
    /// with another panel disables it again.
    /// </summary>
    public void Uninitiate()
    {
        if (m_currentUsePanel != null)
        {
            ((IInteractedSysUiCallback)m_currentUsePanel).Enable(false);
        }
    }

    /// <summary>
    /// Forwards the caller's time to the current panel once per call. Nothing happens before a
    /// panel has been shown.
    /// </summary>
    public void Update(double time)
    {
        if (m_currentUsePanel != null)
        {
            m_currentUsePanel.Update(time);
        }
    }

    /// <summary>
    /// Calls the panel's virtual Hide, which a subclass may override. Uninitiate instead goes
    /// through the interface's Enable(false). Neither clears m_currentUsePanel.
    /// </summary>
    public void Hide()
    {
        if (m_currentUsePanel != null)
        {
            m_currentUsePanel.Hide();
        }
    }

    /// <summary>
    /// These handlers are the Action delegates passed to every panel constructor here. Each one
    /// forwards a press to the matching IBattleUICallBack method.
    /// </summary>
    void OnFinishBtn()
    {
        m_callBack.OnFinishScene();
    }

    void OnStatistics()
    {
        m_callBack.ShowStatistics();
    }

    /// <summary>
    /// Used by the ranked, no-leader and leader lose panels. The normal lose panel uses
    /// OnUpgradeBtnClick instead.
    /// </summary>
    void OnBtnUpgrade()
    {
        m_callBack.ShowUpgrade();
    }

    void OnUpgradeBtnClick(UpgradeSelfBtnType type)
    {
        m_callBack.OnUpgradeBtnEvent(type);
    }
}
