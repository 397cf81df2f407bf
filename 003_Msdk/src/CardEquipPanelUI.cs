/*
 * Drives the equipment page of a card info screen: it builds six equipment slot widgets and a row
 * of tab buttons inside an instantiated prefab, then shows either the intensify or the awake
 * sub-panel for the selected equipment. SetCardEquipData is the entry point. It stores the card,
 * restores the selected equipment id and tab from the CardInfoSystem subsystem, and calls the
 * private SelectedEquip. SelectedEquip applies the level gates, writes the selection back,
 * refreshes the tab red points through GetCardEquipPoint, and then either redraws the tab or plays
 * a result sequence through ShowSucceed. ShowSucceed arms TimerHelper timers whose ShowReward_*
 * callbacks hide effects, animate the change from the value RecordFightNum captured, and redraw
 * the tab. The static GetIntensifyPoint and GetAwakePoint read config tables, player and card
 * levels, currency and bag items to decide whether a red point is shown.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using static GameClient;

/// <summary>
/// Child widgets receive this object in their constructors and call back through the explicitly
/// implemented ICardEquipInfoSystem members; the public methods are called by the code that owns
/// the panel.
/// </summary>
public class CardEquipPanelUI : ICardEquipInfoSystem
{
    /// <summary>
    /// A cost entry whose type_ equals this value is a bag item looked up by id_; any other type_
    /// is cast to GameClient.ECostType and compared with PubMethod.GetHadMoneyByType.
    /// </summary>
    private const int COST_TYPE_ITEM = 2;

    /// <summary>
    /// Owner of this panel; it is used only to call OnBackToLastSys when SetCardEquipData receives
    /// a null card.
    /// </summary>
    private ICardInfoSystem m_callBack;
    /// <summary>
    /// Set only by SetCardEquipData. ShowRightUI, RecordFightNum and the reward callbacks
    /// dereference it, so SetCardEquipData must run with a non-null card before any of them.
    /// </summary>
    private GameCard m_GameCard;
    /// <summary>
    /// Holds the equip's id_, not a slot index; 0 means nothing is chosen yet. It is mirrored into
    /// CardInfoSystem.weaponIndex, so the selection is restored the next time SetCardEquipData
    /// runs.
    /// </summary>
    private int SelectEquipID;

    /// <summary>
    /// The tab currently shown. It is persisted in CardInfoSystem.weaponIndex_0 and changed only by
    /// ShowRightUI, and only when the selected equip is found on the card.
    /// </summary>
    private CardEquipType tempCardEquipType;


    /// <summary>
    /// Handles returned by TimerHelper.SetTimer. m_timerID holds the first stage of a result
    /// sequence; m_timerID_0 holds the second stage that ShowReward_QH schedules. Each handle is
    /// killed before it is reassigned, so a new result cancels a pending callback of the same
    /// stage.
    /// </summary>
    public int m_timerID;
    public int m_timerID_0;
    /// <summary>
    /// Snapshot of the selected equip, taken by ShowRightUI before a sub-panel refresh. The rank-up
    /// panel compares it with the equip's updated state after an upgrade.
    /// </summary>
    public GameClient.Equip equip_RankUp = new GameClient.Equip();

    /// <summary>
    /// getUnitZhanLi value captured by RecordFightNum before an operation. The result handlers
    /// compare it with the new value and animate only when the two differ.
    /// </summary>
    private int m_recordFightNum;

    public GameObject gameObject;

    private GameObject m_Menus;
    private GameObject m_WeaponLeftPanel;

    #region GameObject

    private GameObject m_Obj_Intensify;
    private GameObject m_Obj_Awake;
    private GameObject m_IntensifyAddItemPanel;
    private GameObject m_CardInfoWeaponRankUpPanel;

    #endregion

    #region List

    /// <summary>
    /// Tab i is bound to (CardEquipType)i. SelectedEquip relies on index 0 taking the intensify
    /// point and index 1 the awake point.
    /// </summary>
    private List<CardEquipTabBtnUI> m_CardEquipTabBtnUIList;

    /// <summary>
    /// Raised by child widgets through SetAllIntensifyLock and cleared only at the end of
    /// ShowReward_QB, so it stays raised until a batch sequence of type 5 or 6 completes.
    /// </summary>
    private bool allIntensifyLock;

    /// <summary>
    /// One widget per Equipment_0 to Equipment_5 child; slots beyond the card's equip count are
    /// given null data.
    /// </summary>
    private List<CardEquipInfoHero> m_hCardEquipInfoHeroList;

    #endregion

    #region SubSys

    //成长值
    private UISpriteLabel m_spriteLabel;

    //强化
    private CardEquipIntensifyInfo m_CardEquipIntensifyInfo;

    //觉醒
    private CardAwakeIntensifyInfo m_CardAwakeIntensifyInfo;

    //强化添加材料
    private IntensifyAddItemPanelInfo m_IntensifyAddItemPanelInfo;

    //装备升级提醒
    private CardInfoWeaponRankUpPanelInfo m_CardInfoWeaponRankUpPanelInfo;

    #endregion

    /// <summary>
    /// Instantiates the panel prefab under parent and resolves its children by name. No card data
    /// is set here, so SetCardEquipData has to be called before anything that reads m_GameCard.
    /// </summary>
    public CardEquipPanelUI(GameObject parent, ICardInfoSystem callBack)
    {
        m_callBack = callBack;

        gameObject = PubMethod.GetInstanceGObyPath("CardInfoSys/CardInfoWeaponPanel", parent);

        m_WeaponLeftPanel = TGCommonFunc.GetGameObjectByName(gameObject, "WeaponLeftPanel");
        m_Obj_Intensify = TGCommonFunc.GetGameObjectByName(gameObject, "Obj_Intensify");
        m_Obj_Awake = TGCommonFunc.GetGameObjectByName(gameObject, "Obj_Awake");
        m_CardInfoWeaponRankUpPanel = TGCommonFunc.GetGameObjectByName(gameObject, "CardInfoWeaponRankUpPanel");
        m_IntensifyAddItemPanel = TGCommonFunc.GetGameObjectByName(gameObject, "IntensifyAddItemPanel");

        m_spriteLabel = TGCommonFunc.GetComponentByName<UISpriteLabel>(m_WeaponLeftPanel, "FightNumLabel");

        #region CardEquipInfoHero

        m_hCardEquipInfoHeroList = new List<CardEquipInfoHero>();
        CardEquipInfoHero m_CardEquipInfoHero = null;
        for (int i = 0; i < 6; i++)
        {
            m_CardEquipInfoHero = new CardEquipInfoHero(TGCommonFunc.GetGameObjectByName(m_WeaponLeftPanel, string.Format("Equipment_{0}", i)), this);
            m_hCardEquipInfoHeroList.Add(m_CardEquipInfoHero);
        }
        #endregion

        #region CardEquipTabBtnUI

        m_CardEquipTabBtnUIList = new List<CardEquipTabBtnUI>();
        CardEquipTabBtnUI m_CardEquipTabBtnUI = null;
        m_Menus = TGCommonFunc.GetGameObjectByName(gameObject, "Menus");
        // The number of children under Menus decides how many tabs exist; each tab is found by the
        // name TabBtn_i and bound to the enum value equal to its index.
        for (int i = 0; i < m_Menus.transform.childCount; ++i)
        {
            m_CardEquipTabBtnUI = new CardEquipTabBtnUI(TGCommonFunc.GetGameObjectByName(m_Menus, string.Format("TabBtn_{0}", i)), (CardEquipType)i, this);
            m_CardEquipTabBtnUIList.Add(m_CardEquipTabBtnUI);
        }
        #endregion

        #region SubSys
        m_CardEquipIntensifyInfo = new CardEquipIntensifyInfo(m_Obj_Intensify, this);
        m_CardAwakeIntensifyInfo = new CardAwakeIntensifyInfo(m_Obj_Awake, this);
        m_CardInfoWeaponRankUpPanelInfo = new CardInfoWeaponRankUpPanelInfo(m_CardInfoWeaponRankUpPanel, this);

        m_IntensifyAddItemPanelInfo = new IntensifyAddItemPanelInfo(m_IntensifyAddItemPanel, this);
        // The add-item panel starts hidden. OpenIntensifyAddItemPanel later passes it the
        // intensify panel's current data.
        m_IntensifyAddItemPanelInfo.gameObject.SetActive(false);
        #endregion
    }

    #region 界面事件处理（ICardEquipInfoSystem）

    /// <summary>
    /// A call with bSelect true does nothing. Otherwise the Awake tab is refused with a flash
    /// message while the player is below level 30, and any other request is shown through
    /// SetSelectTabBtn.
    /// </summary>
    void ICardEquipInfoSystem.ChangeTab(CardEquipType type, bool bSelect)
    {
        if (bSelect) return;

        if (type == CardEquipType.Awake && GameClient.game_client_.player_.player_level_ < 30)
        {
            PublicDialogSys.GetInstance().ShowFlashDialog("30级开启");
            return;
        }

        SetSelectTabBtn(type);
    }
    /// <summary>
    /// Called when a slot is clicked, and clicking the current id does nothing. Unlike the private
    /// overload, this one always ends by redrawing the current tab and never plays a result
    /// sequence.
    /// </summary>
    void ICardEquipInfoSystem.SelectedEquip(int id)
    {
        if (SelectEquipID == id)
            return;

        for (int i = 0; i < m_hCardEquipInfoHeroList.Count; i++)
        {
            // Blocks an equip with strengthen_flag_ 1 while the player is below level 23. The
            // method returns before anything changes, so the old selection stays in place.
            if ((m_hCardEquipInfoHeroList[i].m_Equip.id_ == id) && (m_hCardEquipInfoHeroList[i].m_SEquipConf.strengthen_flag_ == 1) && (GameClient.game_client_.player_.player_level_ < 23))
            {
                PublicDialogSys.GetInstance().ShowFlashDialog("23级开启");
                return;
            }
        }

        SelectEquipID = id;

        CardInfoSystem m_CardInfoSystem = EldaRaCore.GetIntance().GetSubSys<CardInfoSystem>();

        if (m_CardInfoSystem != null)
        {
            // Persisting the selection here lets SetCardEquipData restore both the equip and the
            // tab on the next open.
            m_CardInfoSystem.weaponIndex = SelectEquipID;
            m_CardInfoSystem.weaponIndex_0 = tempCardEquipType;
        }

        CardEquipPoint point = null;
        // One pass does two jobs: it sets the tab red points from the slot that holds the chosen
        // id, and it tells every slot the selected id so each slot can update its own highlight.
        for (int i = 0; i < m_hCardEquipInfoHeroList.Count; i++)
        {
            if (m_hCardEquipInfoHeroList[i].m_Equip.id_ == id)
            {
                point = GetCardEquipPoint(m_hCardEquipInfoHeroList[i].m_Equip, m_GameCard);
                if (point != null)
                {
                    // The Count checks stop a menu with fewer than two tabs from indexing out of
                    // range.
                    if (m_CardEquipTabBtnUIList.Count > 0) m_CardEquipTabBtnUIList[0].SetPoint(point.bIntensify);
                    if (m_CardEquipTabBtnUIList.Count > 1) m_CardEquipTabBtnUIList[1].SetPoint(point.bAwake);
                }
                else
                {
                    for (int j = 0; j < m_CardEquipTabBtnUIList.Count; j++)
                    {
                        m_CardEquipTabBtnUIList[j].SetPoint(false);
                    }
                }
            }
            m_hCardEquipInfoHeroList[i].SetSelected(SelectEquipID);
        }

        SetSelectTabBtn(tempCardEquipType);
    }
    /// <summary>
    /// Must be called before the operation's result comes back, because ShowSucceed and the reward
    /// callbacks compare the new value against this snapshot.
    /// </summary>
    void ICardEquipInfoSystem.RecordFightNum()
    {
        m_recordFightNum = GameClient.game_client_.getUnitZhanLi(m_GameCard.card_data_.card_sid_);
    }
    void ICardEquipInfoSystem.SetAllIntensifyLock()
    {
        allIntensifyLock = true;
    }
    bool ICardEquipInfoSystem.GetAllIntensifyLock()
    {
        return allIntensifyLock;
    }
    /// <summary>
    /// Passes the intensify panel's item effect, chosen items and equip config to the add-item
    /// panel.
    /// </summary>
    void ICardEquipInfoSystem.OpenIntensifyAddItemPanel()
    {
        if (m_CardEquipIntensifyInfo != null)
        {
            m_IntensifyAddItemPanelInfo.SetData(m_CardEquipIntensifyInfo.m_EItemEffect, m_CardEquipIntensifyInfo.items, m_CardEquipIntensifyInfo.m_SEquipConf);
        }
    }
    /// <summary>
    /// Forwards the material selection to the intensify panel so it can redraw with the chosen
    /// items.
    /// </summary>
    void ICardEquipInfoSystem.UpdataObj_Intensify(Dictionary<int, int> items)
    {
        if (m_CardEquipIntensifyInfo != null)
        {
            m_CardEquipIntensifyInfo.Show_Obj_I_1(items);
        }
    }

    #endregion

    #region 对外接口

    /// <summary>
    /// A null card sends the user back through OnBackToLastSys. When updata is true, type picks the
    /// result sequence ShowSucceed plays in place of a plain redraw. equip_slots lists the slot
    /// indexes for the batch types.
    /// </summary>
    public void SetCardEquipData(GameCard gameCard, bool updata = false, byte type = 0, List<byte> equip_slots = null)
    {
        if (null == gameCard)
        {
            m_callBack.OnBackToLastSys();
            return;
        }
        m_GameCard = gameCard;

        // Restores the selection and tab stored by an earlier visit; if the subsystem is missing,
        // the current field values are kept.
        CardInfoSystem m_CardInfoSystem = EldaRaCore.GetIntance().GetSubSys<CardInfoSystem>();

        if (m_CardInfoSystem != null)
        {
            SelectEquipID = m_CardInfoSystem.weaponIndex;
            tempCardEquipType = m_CardInfoSystem.weaponIndex_0;
        }

        m_spriteLabel.text = GameClient.game_client_.getUnitZhanLi(gameCard.card_data_.card_sid_).ToString();

        // Selection rule: a stored non-zero SelectEquipID wins; otherwise the first equip's id is
        // used. For example, with nothing stored and equips with ids 101 and 102, SelectID becomes
        // 101. SelectID is assigned only inside the equip-count branch, so a card with no equips
        // leaves it at 0.
        int SelectID = 0;
        for (int i = 0; i < m_hCardEquipInfoHeroList.Count; i++)
        {
            // Slot i shows the card's i-th equip; the remaining slots are cleared with null data.
            if (i < gameCard.equips_.Count)
            {
                if (SelectEquipID != 0)
                {
                    SelectID = SelectEquipID;
                }
                else if (i == 0)
                {
                    SelectID = gameCard.equips_[i].id_;
                }

                m_hCardEquipInfoHeroList[i].SetCardData(gameCard.equips_[i], m_GameCard);
            }
            else
            {
                m_hCardEquipInfoHeroList[i].SetCardData(null, null);
            }
        }

        // Goes to the private overload, which has no same-id early exit, so the slots and panels
        // are refreshed even when the selection has not changed.
        SelectedEquip(SelectID, updata, type, equip_slots);
    }
    /// <summary>
    /// Forwards to the awake sub-panel only.
    /// </summary>
    public void EquipDropStar()
    {
        if (m_CardAwakeIntensifyInfo != null)
        {
            m_CardAwakeIntensifyInfo.EquipDropStar();
        }
    }

    public void ShowRedPoint(bool active)
    {
    }
    #endregion

    #region 显示

    /// <summary>
    /// Applies the same level gate, persistence and red-point refresh as the interface method. It
    /// differs in two ways: it runs even when id equals the current selection, and when updata is
    /// true it hands off to ShowSucceed instead of redrawing the tab. For most result types, the
    /// tab redraw then happens later in a timer callback.
    /// </summary>
    void SelectedEquip(int id, bool updata = false, byte type = 0, List<byte> equip_slots = null)
    {
        for (int i = 0; i < m_hCardEquipInfoHeroList.Count; i++)
        {
            if ((m_hCardEquipInfoHeroList[i].m_Equip.id_ == id) && (m_hCardEquipInfoHeroList[i].m_SEquipConf.strengthen_flag_ == 1) && (GameClient.game_client_.player_.player_level_ < 23))
            {
                PublicDialogSys.GetInstance().ShowFlashDialog("23级开启");
                return;
            }
        }

        SelectEquipID = id;

        CardInfoSystem m_CardInfoSystem = EldaRaCore.GetIntance().GetSubSys<CardInfoSystem>();

        if (m_CardInfoSystem != null)
        {
            m_CardInfoSystem.weaponIndex = SelectEquipID;
            m_CardInfoSystem.weaponIndex_0 = tempCardEquipType;
        }

        CardEquipPoint point = null;
        for (int i = 0; i < m_hCardEquipInfoHeroList.Count; i++)
        {
            if (m_hCardEquipInfoHeroList[i].m_Equip.id_ == id)
            {
                point = GetCardEquipPoint(m_hCardEquipInfoHeroList[i].m_Equip, m_GameCard);
                if (point != null)
                {
                    if (m_CardEquipTabBtnUIList.Count > 0) m_CardEquipTabBtnUIList[0].SetPoint(point.bIntensify);
                    if (m_CardEquipTabBtnUIList.Count > 1) m_CardEquipTabBtnUIList[1].SetPoint(point.bAwake);
                }
                else
                {
                    for (int j = 0; j < m_CardEquipTabBtnUIList.Count; j++)
                    {
                        m_CardEquipTabBtnUIList[j].SetPoint(false);
                    }
                }
            }
            m_hCardEquipInfoHeroList[i].SetSelected(SelectEquipID); 
        }

        if (updata)
        {
            ShowSucceed(type, equip_slots);
        }
        else
        {
            SetSelectTabBtn(tempCardEquipType);
        }
    }

    /// <summary>
    /// ShowRightUI runs first because it fills the sub-panel for the selected equip and may change
    /// tempCardEquipType. After that, each tab is highlighted only when its m_type equals the
    /// requested type.
    /// </summary>
    void SetSelectTabBtn(CardEquipType type)
    {
        ShowRightUI(type);
        for (int i = 0; i < m_CardEquipTabBtnUIList.Count; i++)
        {
            m_CardEquipTabBtnUIList[i].Select(type == m_CardEquipTabBtnUIList[i].m_type);
        }
    }

    /// <summary>
    /// Result types 1, 2 and 4 animate the value change at once, type 0 animates it in
    /// ShowReward_QH, and types 5 and 6 animate it in ShowReward_QB. Every branch that arms a timer
    /// replaces any pending m_timerID callback. The delays are 1.6 for types 0 and 1, 1.0 for type
    /// 2, 0.7 for type 4, and 1.5 for types 5 and 6.
    /// </summary>
    void ShowSucceed(byte type, List<byte> equip_slots = null)
    {
        /*情况：
         * 0 装备强化，
         * 1 装备强化突破，
         * 2 装备觉醒，
         * 3 装备觉醒突破，
         * 4 一键强化，
         * 5 一键强化突破,
           6 一键觉醒突破*/

        if (type == 0)
        {
            if (m_CardEquipIntensifyInfo != null)
            {
                // The strengthen effect stays visible until ShowReward_QH hides it 1.6 later.
                m_CardEquipIntensifyInfo.FXU_Effect_WeaponCase_QH.gameObject.SetActive(true);
                #region Sound
                PubMethod.PlaySound("Sound_Strengthen");
                if (m_timerID > -1)
                {
                    TimerHelper.KillTimer(m_timerID);
                }
                m_timerID = TimerHelper.SetTimer(ShowReward_QH, 1.6f);
                #endregion
            }
        }
        else if (type == 1)
        {
            if (m_CardEquipIntensifyInfo != null)
            {
                int fight = GameClient.game_client_.getUnitZhanLi(m_GameCard.card_data_.card_sid_);
                if (m_recordFightNum != fight)
                {
                    CardInfoSystem m_CardInfoSystem = EldaRaCore.GetIntance().GetSubSys<CardInfoSystem>();
                    if (m_CardInfoSystem != null)
                    {
                        m_CardInfoSystem.GetFightingValueChangeUI().PlayerLerper(m_recordFightNum, fight, 1.2f, m_recordFightNum);
                    }
                }

                #region Sound
                PubMethod.PlaySound("Sound_Strengthen");
                #endregion

                // The breakthrough effect is hidden by ShowReward_TP when the timer fires.
                m_CardEquipIntensifyInfo.FXU_Effect_WeaponCase_TP.gameObject.SetActive(true);
                if (m_timerID > -1)
                {
                    TimerHelper.KillTimer(m_timerID);
                }
                m_timerID = TimerHelper.SetTimer(ShowReward_TP, 1.6f);
            }
        }
        else if (type == 2)
        {
            // Awake results play no sound here; ShowReward_JX plays the success sound when its 1.0
            // timer fires.
            int fight = GameClient.game_client_.getUnitZhanLi(m_GameCard.card_data_.card_sid_);
            if (m_recordFightNum != fight)
            {
                CardInfoSystem m_CardInfoSystem = EldaRaCore.GetIntance().GetSubSys<CardInfoSystem>();
                if (m_CardInfoSystem != null)
                {
                    m_CardInfoSystem.GetFightingValueChangeUI().PlayerLerper(m_recordFightNum, fight, 1.2f, m_recordFightNum);
                }
            }

            if (m_timerID > -1)
            {
                TimerHelper.KillTimer(m_timerID);
            }
            m_timerID = TimerHelper.SetTimer(ShowReward_JX, 1.0f);
        }
        else if (type == 3)
        {
            // An awake breakthrough only redraws the current tab at once, with no effect or timer.
            SetSelectTabBtn(tempCardEquipType);
        }
        else if (type == 4)
        {
            if (m_CardEquipIntensifyInfo != null)
            {
                int fight = GameClient.game_client_.getUnitZhanLi(m_GameCard.card_data_.card_sid_);
                if (m_recordFightNum != fight)
                {
                    CardInfoSystem m_CardInfoSystem = EldaRaCore.GetIntance().GetSubSys<CardInfoSystem>();
                    if (m_CardInfoSystem != null)
                    {
                        m_CardInfoSystem.GetFightingValueChangeUI().PlayerLerper(m_recordFightNum, fight, 1.2f, m_recordFightNum);
                    }
                }

                // Deactivating before activating makes the success object go through activation
                // again, even if it was still active from an earlier result.
                m_CardEquipIntensifyInfo.Strengthen_Success.SetActive(false);
                m_CardEquipIntensifyInfo.Strengthen_Success.SetActive(true);

                #region Sound
                PubMethod.PlaySound("Sound_Strengthen");
                #endregion
            }
            if (m_timerID > -1)
            {
                TimerHelper.KillTimer(m_timerID);
            }
            m_timerID = TimerHelper.SetTimer(ShowReward_QH_1, 0.7f);
        }
        else if (type == 5)
        {
            // With no slots to show, this branch opens the get-path dialog for COST_MONEY and
            // returns without arming a timer, so ShowReward_QB does not run and does not clear
            // allIntensifyLock.
            if (equip_slots == null || equip_slots.Count <= 0)
            {
                PublicDialogSys.GetInstance().ShowGetPathDialog(GameClient.ECostType.COST_MONEY);
                return;
            }

            for (int i = 0; i < equip_slots.Count; i++)
            {
                // Slot indexes are bytes, so they cannot be negative; the upper bound check
                // against the six slots is the only guard needed.
                if (equip_slots[i] < m_hCardEquipInfoHeroList.Count)
                {
                    m_hCardEquipInfoHeroList[equip_slots[i]].FXU_Effect_WeaponCase_QH.SetActive(true);
                }
            }

            #region Sound
            PubMethod.PlaySound("Sound_Strengthen");
            #endregion



            if (m_timerID > -1)
            {
                TimerHelper.KillTimer(m_timerID);
            }
            m_timerID = TimerHelper.SetTimer(ShowReward_QB, 1.5f);
        }
        else if (type == 6)
        {
            // Same early exit as type 5, but it shows a flash message instead of the get-path
            // dialog.
            if (equip_slots == null || equip_slots.Count <= 0)
            {
                PublicDialogSys.GetInstance().ShowFlashDialog("没有可以突破的装备");
                return;
            }

            for (int i = 0; i < equip_slots.Count; i++)
            {
                if (equip_slots[i] < m_hCardEquipInfoHeroList.Count)
                {
                    m_hCardEquipInfoHeroList[equip_slots[i]].FXU_Effect_WeaponCase_TP.SetActive(true);
                }
            }

            #region Sound
            PubMethod.PlaySound("Sound_Strengthen");
            #endregion


            if (m_timerID > -1)
            {
                TimerHelper.KillTimer(m_timerID);
            }
            m_timerID = TimerHelper.SetTimer(ShowReward_QB, 1.5f);
        }
    }

    #region 装备觉醒
    /// <summary>
    /// SetData must come before SetSelectTabBtn. The redraw runs ShowRightUI, which overwrites
    /// equip_RankUp with the equip's new state, and the rank-up panel needs the pre-upgrade
    /// snapshot to compare against the awake panel's m_Equip.
    /// </summary>
    public void ShowReward_JX()
    {
        #region Sound
        PubMethod.PlaySound("Sound_Strengthen_Succ");
        #endregion

        if (m_CardInfoWeaponRankUpPanelInfo != null)
        {
            m_CardInfoWeaponRankUpPanelInfo.SetData(equip_RankUp, m_CardAwakeIntensifyInfo.m_Equip, CardEquipType.Awake);//觉醒升级提示
        }
        SetSelectTabBtn(tempCardEquipType);
    }
    #endregion

    #region 装备强化
    /// <summary>
    /// First stage of a single strengthen: it hides the effect, animates the value change, and
    /// shows the success sprite. It then uses the separate m_timerID_0 handle so that the second
    /// stage does not cancel, or get cancelled by, an m_timerID timer.
    /// </summary>
    public void ShowReward_QH()
    {
        if (m_CardEquipIntensifyInfo != null)
        {
            m_CardEquipIntensifyInfo.FXU_Effect_WeaponCase_QH.gameObject.SetActive(false);
        }

        if (m_CardEquipIntensifyInfo != null)
        {
            //改变战力
            int fight = GameClient.game_client_.getUnitZhanLi(m_GameCard.card_data_.card_sid_);
            if (m_recordFightNum != fight)
            {
                CardInfoSystem m_CardInfoSystem = EldaRaCore.GetIntance().GetSubSys<CardInfoSystem>();
                if (m_CardInfoSystem != null)
                {
                    m_CardInfoSystem.GetFightingValueChangeUI().PlayerLerper(m_recordFightNum, fight, 1.2f, m_recordFightNum);
                }
            }

            m_CardEquipIntensifyInfo.Sprite_IntensifySucceed.gameObject.SetActive(true);
            if (m_timerID_0 > -1)
            {
                TimerHelper.KillTimer(m_timerID_0);
            }
            m_timerID_0 = TimerHelper.SetTimer(ShowReward_QH_0, 1.1f);
        }
    }

    /// <summary>
    /// Second stage, 1.1 after the first: it hides the success sprite and redraws the tab.
    /// </summary>
    public void ShowReward_QH_0()
    {
        if (m_CardEquipIntensifyInfo != null)
        {
            m_CardEquipIntensifyInfo.Sprite_IntensifySucceed.gameObject.SetActive(false);
        }
        SetSelectTabBtn(tempCardEquipType);
    }

    #endregion

    #region 装备强化概性突破
    /// <summary>
    /// Follows the same ordering as ShowReward_JX. The rank-up panel gets the old snapshot and the
    /// intensify panel's equip, with 1 as the last argument, before the redraw replaces the
    /// snapshot.
    /// </summary>
    public void ShowReward_TP()
    {
        if (m_CardEquipIntensifyInfo != null)
        {
            m_CardEquipIntensifyInfo.FXU_Effect_WeaponCase_TP.gameObject.SetActive(false);
        }

        #region Sound
        PubMethod.PlaySound("Sound_Strengthen_Succ");
        #endregion

        if (m_CardInfoWeaponRankUpPanelInfo != null && m_CardEquipIntensifyInfo != null)
        {
            m_CardInfoWeaponRankUpPanelInfo.SetData(equip_RankUp, m_CardEquipIntensifyInfo.m_Equip, CardEquipType.Intensify, 1);//强化突破升级提示
        }
        SetSelectTabBtn(tempCardEquipType);
    }
    #endregion

    #region 装备强化（带强化按钮特效的）
    /// <summary>
    /// Called 0.7 after a type 4 result; the effects were already handled in ShowSucceed, so only
    /// the redraw is left.
    /// </summary>
    public void ShowReward_QH_1()
    {
        SetSelectTabBtn(tempCardEquipType);
    }
    #endregion

    #region 装备一键强化
    /// <summary>
    /// Ends a batch sequence. It turns off both slot effects on every slot, whichever ones were
    /// lit, redraws the tab, and only then releases allIntensifyLock.
    /// </summary>
    public void ShowReward_QB()
    {
        //改变战力
        int fight = GameClient.game_client_.getUnitZhanLi(m_GameCard.card_data_.card_sid_);
        if (m_recordFightNum != fight)
        {
            CardInfoSystem m_CardInfoSystem = EldaRaCore.GetIntance().GetSubSys<CardInfoSystem>();
            if (m_CardInfoSystem != null)
            {
                m_CardInfoSystem.GetFightingValueChangeUI().PlayerLerper(m_recordFightNum, fight, 1.2f, m_recordFightNum);
            }
        }


        for (int i = 0; i < m_hCardEquipInfoHeroList.Count; i++)
        {
            m_hCardEquipInfoHeroList[i].FXU_Effect_WeaponCase_QH.SetActive(false);
            m_hCardEquipInfoHeroList[i].FXU_Effect_WeaponCase_TP.SetActive(false);
        }
        SetSelectTabBtn(tempCardEquipType);
        allIntensifyLock = false;
    }
    #endregion

    /// <summary>
    /// Finds the selected id among the card's equips. When no equip matches, nothing changes,
    /// including the sub-panels and tempCardEquipType. When one matches, the method snapshots it
    /// into equip_RankUp and fills the sub-panel for the requested tab.
    /// </summary>
    void ShowRightUI(CardEquipType type)
    {
        CardInfoSystem m_CardInfoSystem = null;
        for (int i = 0; i < m_GameCard.equips_.Count; i++)
        {
            if (SelectEquipID == m_GameCard.equips_[i].id_)
            {
                #region 升装提示

                equip_RankUp.id_ = m_GameCard.equips_[i].id_;
                equip_RankUp.level_ = m_GameCard.equips_[i].level_;
                equip_RankUp.star_ = m_GameCard.equips_[i].star_;

                equip_RankUp.level_full_ = m_GameCard.equips_[i].level_full_;
                equip_RankUp.star_full_ = m_GameCard.equips_[i].star_full_;

                //增加经验记录 为觉醒装备做准备
                equip_RankUp.exp_ = m_GameCard.equips_[i].exp_;

                // Clearing first keeps the snapshot's attribute count equal to the current
                // equip's. Each entry is a new SPropEntity, so the snapshot keeps its own values
                // when the card's entries change later.
                equip_RankUp.attrs_.Clear();

                for (int j = 0; j < m_GameCard.equips_[i].attrs_.Count; j++)
                {
                    equip_RankUp.attrs_.Add(new GameClient.SPropEntity());
                    equip_RankUp.attrs_[j].attri_index_ = m_GameCard.equips_[i].attrs_[j].attri_index_;
                    equip_RankUp.attrs_[j].attri_value_ = m_GameCard.equips_[i].attrs_[j].attri_value_;
                    equip_RankUp.attrs_[j].value_type_ = m_GameCard.equips_[i].attrs_[j].value_type_;
                }
                #endregion
                // Any type other than Intensify is treated as Awake. This method deactivates only
                // the other panel and passes slot index i to the chosen panel's SetData.
                if (type == CardEquipType.Intensify)
                {
                    tempCardEquipType = CardEquipType.Intensify;
                    m_CardInfoSystem = EldaRaCore.GetIntance().GetSubSys<CardInfoSystem>();
                    if (m_CardInfoSystem != null)
                    {
                        m_CardInfoSystem.weaponIndex_0 = tempCardEquipType;
                    }

                    m_CardAwakeIntensifyInfo.gameObject.SetActive(false);

                    m_CardEquipIntensifyInfo.SetData(m_GameCard.equips_[i], i, m_GameCard.card_data_.card_sid_, m_GameCard.equips_, m_GameCard);
                }
                else
                {
                    tempCardEquipType = CardEquipType.Awake;
                    m_CardInfoSystem = EldaRaCore.GetIntance().GetSubSys<CardInfoSystem>();
                    if (m_CardInfoSystem != null)
                    {
                        m_CardInfoSystem.weaponIndex_0 = tempCardEquipType;
                    }

                    m_CardEquipIntensifyInfo.gameObject.SetActive(false);

                    m_CardAwakeIntensifyInfo.SetData(m_GameCard.equips_[i], i, m_GameCard.card_data_.card_sid_, m_GameCard);
                }
                break;
            }
        }
    }
    #endregion

    #region 装备进阶/装备强化升级判断

    /// <summary>
    /// Both flags are computed independently, and a new object is returned on every call.
    /// </summary>
    public static CardEquipPoint GetCardEquipPoint(GameClient.Equip equip, GameCard m_GameCard)
    {
        CardEquipPoint point = new CardEquipPoint();

        point.bIntensify = GetIntensifyPoint(equip, m_GameCard);
        point.bAwake = GetAwakePoint(equip, m_GameCard);
        
        return point;
    }
    /// <summary>
    /// Returns true when the next strengthen step looks affordable now. It is false when system
    /// ELS_LIMIT_17 is closed, when equip or card is null, or when any of the conf,
    /// strengthen-at-level or awaken-at-star rows is missing. It is also false when
    /// strengthen_flag_ is 1 and the player is below level 23, or when level_full_ is 1.
    /// </summary>
    public static bool GetIntensifyPoint(GameClient.Equip equip, GameCard m_GameCard)
    {
        if (!PubMethod.CheckSysOpen(GameClient.ELimitSystemType.ELS_LIMIT_17, true)) return false;

        if (equip == null)
        {
            return false;
        }

        if (m_GameCard == null)
        {
            return false;
        }

        GameClient.SEquipConf sEquipConf = GameClient.getEquipConf(equip.id_);
        if (sEquipConf == null)
        {
            return false;
        }

        var sEquipStrengthen = GameClient.getEquipStrengthenByID(equip.id_, equip.level_);
        if (sEquipStrengthen == null)
        {
            return false;
        }

        var sEquipAwaken = GameClient.getEquipAwakenByID(equip.id_, equip.star_);
        if (sEquipAwaken == null)
        {
            return false;
        }

        // For equipment with strengthen_flag_ other than 0, bag items with this item effect are
        // counted as experience.
        GameClient.EItemEffect eItemEffect = (GameClient.EItemEffect)sEquipConf.exp_item_effect_;

        if (sEquipConf.strengthen_flag_ == 1 && GameClient.game_client_.player_.player_level_ < 23) //饰品不需要限制
        {
            return false;
        }

        if (equip.level_full_ == 1)//强化完成不明确等级判定情况
        {
            return false;
        }

        // break_mark_ 0 marks a normal strengthen level; any other value means the current level
        // needs a breakthrough, which is priced from the break table.
        if (sEquipStrengthen.break_mark_ == 0) //强化
        {
            if (sEquipStrengthen.leader_level_limit_ > GameClient.game_client_.player_.player_level_ || sEquipStrengthen.card_level_limit_ > m_GameCard.game_card_.card_level_)//是否达到强化需求等级
            {
                return false;
            }

            if (sEquipConf.strengthen_flag_ == 0)//非饰品判定（根据金币）
            {
                // Only the first non-item cost decides the result, and item costs are never
                // checked. For example, with costs [item, type 1 worth 500], the result is true
                // when at least 500 of type 1 is held. When every cost is an item, the loop ends
                // without returning and the method falls through to the final false.
                if (sEquipStrengthen.getCosts() != null && sEquipStrengthen.getCosts().Count > 0)
                {
                    for (int i = 0; i < sEquipStrengthen.getCosts().Count; i++)
                    {
                        if (sEquipStrengthen.getCosts()[i].type_ != COST_TYPE_ITEM)//? 暂时解决强化支付金币的判断
                        {
                            if (sEquipStrengthen.getCosts()[i].value_ > PubMethod.GetHadMoneyByType((GameClient.ECostType)sEquipStrengthen.getCosts()[i].type_))
                            {
                                return false;
                            }
                            else
                            {
                                return true;
                            }
                        }
                        continue;
                    }
                }
                else
                {
                    return false;
                }
            }
            else//饰品情况
            {
                // Starts from the equip's stored exp_ and adds item experience only until the
                // row's exp_ is reached, so the total overshoots by at most one item's
                // item_effect_param1_.
                int all_exp = equip.exp_;

                List<GameItem> eItemList = null;

                int itemSid = 0;

                if (GameClient.game_client_.item_bag_.sid_items != null)
                {
                    // Adds up the experience the bag could feed into the accessory. It counts only
                    // stacks whose first item has the matching item effect, and each stack is
                    // counted as its first item times count_. Non-matching stacks are skipped.
                    using (Dictionary<ushort, List<GameItem>>.Enumerator enumerator = GameClient.game_client_.item_bag_.sid_items.GetEnumerator())
                    {
                        while (enumerator.MoveNext())
                        {
                            if (all_exp >= sEquipStrengthen.exp_) break;//经验够用
                           
                            eItemList = enumerator.Current.Value;
                            if (eItemList.Count != 0 && eItemList[0].item_data_.sitem_data_.item_effect_ == (byte)eItemEffect)//第一个饰品相同Item类型
                            {
                                itemSid = eItemList[0].item_data_.sitem_data_.item_sid_;
                                for (int j = 0; j < eItemList[0].count_; j++)
                                {
                                    if (all_exp >= sEquipStrengthen.exp_) break;//经验够用

                                    all_exp += eItemList[0].item_data_.sitem_data_.item_effect_param1_;
                                }
                            }
                            else
                            {
                                continue;//不一样跳过
                            }
                        }
                    }
                }

                // Even after counting every matching stack in the bag, there is not enough
                // experience for the current level.
                if (sEquipStrengthen.exp_ > all_exp)
                {
                    return false;
                }

                //计算全强化所需金币,判断是否足够
                int need_coin = 0;
                int level = equip.level_;
                // Simulates levelling up from the current level. Each level whose exp_ fits in the
                // remaining experience adds its first non-item cost to need_coin and subtracts
                // exp_. The walk stops at a missing row, at a break_mark_ 1 row, or when the
                // remaining experience falls short. Example: with 250 experience and rows costing
                // 100 exp and 50 coin, 100 and 60, then 100 and 70, need_coin reaches 110; the
                // remaining 50 is below the third row's 100, so the walk ends.
                while (all_exp > 0)
                {
                    var sEquipStrengthenNeedExp = GameClient.getEquipStrengthenByID(equip.id_, level);
                    if (sEquipStrengthenNeedExp == null)
                    {
                        all_exp = 0;
                        break;
                    }
                    else
                    {
                        if (all_exp >= sEquipStrengthenNeedExp.exp_)
                        {
                            if (sEquipStrengthenNeedExp.break_mark_ == 1)
                            {
                                all_exp = 0;
                                break;
                            }

                            for (int i = 0; i < sEquipStrengthenNeedExp.getCosts().Count; i++)
                            {
                                if (sEquipStrengthenNeedExp.getCosts()[i].type_ != COST_TYPE_ITEM)//? 暂时解决强化支付金币的判断
                                {
                                    need_coin += sEquipStrengthenNeedExp.getCosts()[i].value_;
                                    all_exp -= sEquipStrengthenNeedExp.exp_;
                                    break;
                                }
                                continue;
                            }
                            level++;
                        }
                        else
                        {
                            all_exp = 0;
                        }
                    }
                }

                // The summed need_coin is compared only against the money type of the current
                // row's first non-item cost; if the row has only item costs, the result is false.
                for (int i = 0; i < sEquipStrengthen.getCosts().Count; i++)
                {
                    if (sEquipStrengthen.getCosts()[i].type_ != COST_TYPE_ITEM)//? 暂时解决强化支付金币的判断
                    {
                        if (need_coin > PubMethod.GetHadMoneyByType((GameClient.ECostType)sEquipStrengthen.getCosts()[i].type_))
                        {
                            return false;
                        }
                        else
                        {
                            return true;
                        }
                    }
                    continue;
                }

                return false;
            }
        }
        else//强化突破
        {
            // For non-accessory breakthroughs, every cost must be covered: each money cost by the
            // held amount and each item cost by the bag count of its id_. A null or empty cost
            // list gives false.
            if (sEquipConf.strengthen_flag_ == 0)//非饰品判定（根据金币）
            {
                var sEquipStrengthenBreak = GameClient.getEquipStrengthenBreakByID(equip.id_, equip.level_);
                if (sEquipStrengthenBreak == null) return false;

                if (sEquipStrengthenBreak.leader_level_limit_ > GameClient.game_client_.player_.player_level_ || sEquipStrengthenBreak.card_level_limit_ > m_GameCard.game_card_.card_level_)//是否达到强化突破需求等级
                {
                    return false;
                }

                if (sEquipStrengthenBreak.getCosts() != null && sEquipStrengthenBreak.getCosts().Count > 0)
                {
                    ItemNormalData eItem = null;
                    int item_num = 0;
                    for (int i = 0; i < sEquipStrengthenBreak.getCosts().Count; i++)
                    {
                        if (sEquipStrengthenBreak.getCosts()[i].type_ != COST_TYPE_ITEM)//? 暂时解决强化支付金币的判断
                        {
                            if (sEquipStrengthenBreak.getCosts()[i].value_ > PubMethod.GetHadMoneyByType((GameClient.ECostType)sEquipStrengthenBreak.getCosts()[i].type_))
                            {
                                return false;
                            }
                            continue;
                        }
                        else
                        {
                            item_num = GameClient.game_client_.item_bag_.getItemCount((ushort)sEquipStrengthenBreak.getCosts()[i].id_);
                            if (item_num < sEquipStrengthenBreak.getCosts()[i].value_)
                            {
                                return false;
                            }
                        }
                    }
                    return true;
                }
                else
                {
                    return false;
                }
            }
            else
            {
                // The accessory breakthrough checks money costs only; item costs in the list are
                // skipped.
                var sEquipStrengthenBreak = GameClient.getEquipStrengthenBreakByID(equip.id_, equip.level_);
                if (sEquipStrengthenBreak == null) return false;

                if (sEquipStrengthenBreak.leader_level_limit_ > GameClient.game_client_.player_.player_level_ || sEquipStrengthenBreak.card_level_limit_ > m_GameCard.game_card_.card_level_)//是否达到强化突破需求等级
                {
                    return false;
                }

                if (sEquipStrengthenBreak.getCosts() != null && sEquipStrengthenBreak.getCosts().Count > 0)
                {
                    for (int i = 0; i < sEquipStrengthenBreak.getCosts().Count; i++)
                    {
                        if (sEquipStrengthenBreak.getCosts()[i].type_ != COST_TYPE_ITEM)//? 暂时解决强化支付金币的判断
                        {
                            if (sEquipStrengthenBreak.getCosts()[i].value_ > PubMethod.GetHadMoneyByType((GameClient.ECostType)sEquipStrengthenBreak.getCosts()[i].type_))
                            {
                                return false;
                            }
                            continue;
                        }
                    }
                    return true;
                }
                else
                {
                    return false;
                }
            }
        }

        return false;
    }
    /// <summary>
    /// The opening gates match GetIntensifyPoint. After them, the player must be at least level 30,
    /// the card must meet the awaken row's card_level_limit_, and star_full_ must not be 1. Then
    /// every item cost needs a bag count of at least value_. Money costs are not checked, and a
    /// null or empty cost list gives false.
    /// </summary>
    public static bool GetAwakePoint(GameClient.Equip equip, GameCard m_GameCard)
    {
        if (!PubMethod.CheckSysOpen(GameClient.ELimitSystemType.ELS_LIMIT_17, true)) return false;
        if (equip == null)
        {
            return false;
        }

        if (m_GameCard == null)
        {
            return false;
        }

        GameClient.SEquipConf sEquipConf = GameClient.getEquipConf(equip.id_);
        if (sEquipConf == null)
        {
            return false;
        }

        var sEquipStrengthen = GameClient.getEquipStrengthenByID(equip.id_, equip.level_);
        if (sEquipStrengthen == null)
        {
            return false;
        }

        var sEquipAwaken = GameClient.getEquipAwakenByID(equip.id_, equip.star_);
        if (sEquipAwaken == null)
        {
            return false;
        }

        GameClient.EItemEffect eItemEffect = (GameClient.EItemEffect)sEquipConf.exp_item_effect_;

        if (GameClient.game_client_.player_.player_level_ < 30 || sEquipAwaken.card_level_limit_ > m_GameCard.game_card_.card_level_)//装备觉醒才判定等级和身体素质
        {
            return false;
        }

        if (equip.star_full_ == 1)//强化完成不明确等级判定情况
        {
            return false;
        }

        if (sEquipAwaken.getCosts() != null && sEquipAwaken.getCosts().Count > 0)
        {
            ItemNormalData eItem = null;
            int item_num = 0;
            for (int i = 0; i < sEquipAwaken.getCosts().Count; i++)
            {
                if (sEquipAwaken.getCosts()[i].type_ == COST_TYPE_ITEM)//? 暂时解决强化支付金币的判断
                {
                    item_num = GameClient.game_client_.item_bag_.getItemCount((ushort)sEquipAwaken.getCosts()[i].id_);
                    if (item_num < sEquipAwaken.getCosts()[i].value_)
                    {
                        return false;
                    }
                }
            }

            return true;
        }
        else
        {
            return false;
        }
    }

    #endregion

    #region 销毁

    /// <summary>
    /// Drops the panel's references, destroys the tab and slot widgets and the sub-panels it calls
    /// Destroy on, and then destroys the prefab instance. Nothing on this object can be used after
    /// this call.
    /// </summary>
    public void Destroy()
    {
        m_callBack = null;
        m_GameCard = null;
        equip_RankUp = null;

        m_Menus = null;
        m_WeaponLeftPanel = null;
        m_Obj_Intensify = null;
        m_Obj_Awake = null;
        m_IntensifyAddItemPanel = null;
        m_CardInfoWeaponRankUpPanel = null;
        /*Lable*/
        m_spriteLabel = null;

        #region CardEquipTabBtnUI
        if (m_CardEquipTabBtnUIList != null)
        {
            for (int i = 0; i < m_CardEquipTabBtnUIList.Count; i++)
            {
                m_CardEquipTabBtnUIList[i].Destroy();
                m_CardEquipTabBtnUIList[i] = null;
            }
            m_CardEquipTabBtnUIList.Clear();
            m_CardEquipTabBtnUIList = null;
        }
        #endregion
        #region CardEquipInfoHero
        if (m_hCardEquipInfoHeroList != null)
        {
            for (int i = 0; i < m_hCardEquipInfoHeroList.Count; i++)
            {
                m_hCardEquipInfoHeroList[i].Destroy();
                m_hCardEquipInfoHeroList[i] = null;
            }
            m_hCardEquipInfoHeroList.Clear();
            m_hCardEquipInfoHeroList = null;
        }
        #endregion
        #region SubSys
        if (m_CardEquipIntensifyInfo != null)
        {
            m_CardEquipIntensifyInfo.Destroy();
            m_CardEquipIntensifyInfo = null;
        }

        if (m_IntensifyAddItemPanelInfo != null)
        {
            m_IntensifyAddItemPanelInfo.Destroy();
            m_IntensifyAddItemPanelInfo = null;
        }

        if (m_CardInfoWeaponRankUpPanelInfo != null)
        {
            m_CardInfoWeaponRankUpPanelInfo.Destroy();
            m_CardInfoWeaponRankUpPanelInfo = null;
        }
        #endregion
        
        // This is the instance created from the prefab path in the constructor; it is nulled so a
        // second Destroy call skips it.
        if (null != gameObject)
        {
            GameObject.Destroy(gameObject);
            gameObject = null;
        }
    }
    #endregion
}
