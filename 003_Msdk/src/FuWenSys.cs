/*
 * Manages the rune screen for the player's cards: it equips and unequips runes, strengthens them
 * (once or in an automatic run of ten), merges them in batches and filters them. UI events arrive
 * through the explicit IFuWenHandler methods. These send text commands through
 * EldaRaCore.HandleGMCmd. Server replies come back through the m_msgHandlerDic entries to the
 * Handle* methods, which refresh the data manager and the UI. The handlers share the current card,
 * slot and selected rune fields, and a static list of rune IDs already seen, which drives the
 * "new" marks. EnterSys must run before any handler, because it creates the managers they
 * dereference, and ExitSys destroys them.
 */
using System;
using System.Collections.Generic;
using static GameClient;
using Protocol;
using ProtoBuf;

/// <summary>
/// IFuWenHandler is implemented explicitly, so its methods can only be reached through the
/// interface. That is why OnClickMultiSynthBtn and OnStrengthAnimEndCall cast this to IFuWenHandler
/// before calling a sibling handler.
/// </summary>
public class FuWenSys : SubSysBase, IFuWenHandler
{
    /// <summary>
    /// Created in EnterSys and set to null in ExitSys. Any handler called outside that window
    /// dereferences null.
    /// </summary>
    private FuWenSysUIMgr m_uiMgr;
    /// <summary>
    /// Created lazily by GetFightValueUI. UpdateSys ticks it only while it is non-null.
    /// </summary>
    private FightingValueChangeUI m_fightNumValueChange;
    /// <summary>
    /// Holds the rune bag and equip views for the current card. Most handlers read from it and then
    /// call FreshFuWenBag after a server change.
    /// </summary>
    private FuWenSysDataMgr m_dataMgr;
    private FuWenFiltrateSys m_filtrateSys;

    /// <summary>
    /// -1 means nothing is selected. Lookups with it return null, and the equip, unequip and select
    /// handlers stop early on that null.
    /// </summary>
    private int m_selectRuneID = -1;
    /// <summary>
    /// Card whose runes are shown. EnterSys sets it to the player card, and OnSelectCard replaces
    /// it.
    /// </summary>
    private int m_cardID = 0;
    /// <summary>
    /// Slot being edited. OnClickEquipBtn uses it as an index into the list from GetEquipedItems,
    /// and it is sent as the slot number in equipRune.
    /// </summary>
    private GameClient.ERuneSlot m_slot = GameClient.ERuneSlot.ERS_Core;

    /// <summary>
    /// Gates the synthesis branch of OnSelectRune. OnCloseSynhtUI clears it together with
    /// m_selectSynthList and m_dialogType.
    /// </summary>
    private bool m_selectSynth = false;
    private List<int> m_selectSynthList;

    /// <summary>
    /// Starts true on construction and is set false by the first OnSelectRune. Only that first call
    /// takes the unconditional add path for the synthesis list.
    /// </summary>
    private bool m_firstOpn = true;

    /// <summary>
    /// 1 selects guard items and 2 selects success items; the value is passed to
    /// SetGuardOrSuccessItemData. In OnSelectRune, 1 allows four synthesis picks and any other
    /// value allows two.
    /// </summary>
    private int m_dialogType = 0;

    /// <summary>
    /// Runes of m_multiQuality shown for batch merging. Their m_checkMark flags decide what
    /// GetMultiSynthList sends.
    /// </summary>
    private List<FuWenSysItemData> m_multiFuWenDataList;
    /// <summary>
    /// Reset to ERQ_BEGIN in EnterSys. OnClickMultiSynthBtn reuses it to reopen the last chosen
    /// quality.
    /// </summary>
    private GameClient.ERuneQuality m_multiQuality = GameClient.ERuneQuality.ERQ_BEGIN;


    //强化十次用
    private int m_moneyCost = 0;
    /// <summary>
    /// Attempts left in a ten-times run. StartTenTimesStrength sets it to 10, and
    /// OnStrengthAnimEndCall counts it down to 0.
    /// </summary>
    private int m_totalTimes = 0;
    private int m_curIndex = 0;

    private string m_tips = string.Empty;

    /// <summary>
    /// Static, so it outlives the subsystem between visits. Any bag rune whose ID is missing here
    /// is flagged m_isNew by SetIsNewRune.
    /// </summary>
    private static List<int> m_curHaveRuneIDs = new List<int>();

    public static bool m_setNewRunes = false;

    /// <summary>
    /// 1 when the filter was opened by OnFiltrate, which refills the bag for m_slot. 2 when opened
    /// by ShowFiltrate, which hands the result to the function subsystem.
    /// </summary>
    private int m_openFiltrateType = 0;
    public FuWenSys()
        : base(ESubSys.Rune)
    {

    }

    void IFuWenHandler.OnClickSynthBtn(int type)
    {
        // The UI manager keeps its own copy of the type, so both must be updated together.
        m_dialogType = type;
        m_uiMgr.m_dialogType = type;
        GuideSys.GetInstance().ExcuteNextGuide();
    }

    void IFuWenHandler.OnClickBagBtn()
    {
        // Mode 1 with ERS_Num asks the data manager for runes of every slot rather than one slot.
        m_uiMgr.FuWenBagUI.SetActive(true, 1);
        
        List<FuWenSysItemData> list = m_dataMgr.GetItemDataList(1, GameClient.ERuneSlot.ERS_Num);

        list = SetIsNewRune(list);

        m_uiMgr.FuWenBagUI.SetBagData(true, list, GameClient.ERuneSlot.ERS_Num);
    }

    void IFuWenHandler.OnClickReSelectBtn()
    {
        // CAT_None makes GetCardDatas keep every active card, matching the "Toggle_All" tab passed
        // with it.
        List<FuWenCardData> cardDatas = GetCardDatas(ECardAttackType.CAT_None);
        m_uiMgr.FuWenCarsUI.SetData(cardDatas, "Toggle_All");
    }

    void IFuWenHandler.OnSelectCard(int cardID)
    {
        m_cardID = cardID;
        // ERS_Num clears the slot highlight. The sheet is then rebuilt for the new m_cardID before
        // the card picker is destroyed.
        m_uiMgr.FuWenSysUI.SetSelectRune(GameClient.ERuneSlot.ERS_Num);
        FreshSysUI();

        m_uiMgr.FuWenCarsUI.Destroy();
    }

    void IFuWenHandler.OnSynthFuWen()
    {

    }

    void IFuWenHandler.OnStrengthFuWen(int runeID, int guardItem, int successItem)
    {
        //播放音效
        PubMethod.PlaySound("Sound_Strengthen");

        // A guard or success item that does not fit the rune's level window is cleared from the
        // UI. The original IDs still go into the command below.
        FuWenSysItemData runeData = m_dataMgr.GetRuneItemData(runeID);
        bool suitGuard = CheckSuitItem(runeID, guardItem);
        bool suitSucc = CheckSuitItem(runeID, successItem);
        if (!suitGuard)
        {
            GetFuwenFuncSys().GetStrengthUI().ResetProtectItem();
        }
        if (!suitSucc)
        {
            GetFuwenFuncSys().GetStrengthUI().ResetSuccessItem();
        }

        if (runeData != null)
        {
            // Fighting power before the change is stored, so the function subsystem can show the
            // difference when the result arrives.
            GetFuwenFuncSys().m_recordFightNum = GameClient.game_client_.getUnitZhanLi(runeData.m_cardID);

            //计算消耗
            SFuwenStrengthenData curStrengtenData = GameClient.game_client_.getRuneStrengthenData((int)(runeData.m_level));
            if (curStrengtenData != null)
            {
                m_moneyCost += curStrengtenData.cost_num_;
            }

            // The command carries the rune ID, guard item ID and success item ID separated by
            // spaces, for example "strengthenRune 57 3 0".
            string para = string.Format("strengthenRune {0} {1} {2}", runeID.ToString(), guardItem, successItem);
            EldaRaCore.HandleGMCmd(para);
            GuideSys.GetInstance().ExcuteNextGuide();

            //重置强化状态
            GetFuwenFuncSys().GetStrengthUI().ResetProtectItem();
            GetFuwenFuncSys().GetStrengthUI().ResetSuccessItem();
            GetFuwenFuncSys().GetStrengthUI().HideMulityResult();
        }
    }

    void IFuWenHandler.OnClickStrengthBtn()
    {

    }

    void IFuWenHandler.OnClickUnEquipBtn()
    {
        FuWenSysItemData runeData = m_dataMgr.GetRuneItemData(m_selectRuneID);
        if (runeData == null)
        {
            return;
        }

        SFuwenStrengthenData strengtenData = null;
        // The unequip goes ahead only when a strengthen table row exists for the rune's level.
        // Otherwise the method returns silently.
        strengtenData = GameClient.game_client_.getRuneStrengthenData((int)(runeData.m_level));
        if (strengtenData == null)
        {
            return;
        }

        FuWenSysItemData itemData = m_dataMgr.GetRuneItemData(m_selectRuneID);
        if (itemData == null)
        {
            return;
        }

        // The rune's own card and slot are sent, not m_cardID and m_slot. A rune worn by another
        // card is unequipped from that card.
        string para = string.Format("unequipRune {0} {1}",
            itemData.m_cardID.ToString(), ((int)(itemData.m_slot)).ToString());
        EldaRaCore.HandleGMCmd(para);
        GuideSys.GetInstance().ExcuteNextGuide();
    }

    void IFuWenHandler.OnClickEquipBtn()
    {
        FuWenSysItemData runeData = m_dataMgr.GetRuneItemData(m_selectRuneID);
        if (runeData == null)
        {
            PublicDialogSys.GetInstance().ShowFlashDialog("请选择一个符文");
            GuideSys.GetInstance().ExcuteNextGuide();
            return;
        }

        List<FuWenSysItemData> equips = m_dataMgr.GetEquipedItems(m_cardID);
        if (equips == null)
        {
            return;
        }

        // The equipped list is indexed by slot number, so this reads whatever the current card
        // wears in m_slot; null means the slot is empty.
        FuWenSysItemData curEquip = equips[(int)(m_slot)];

        // An occupied slot additionally requires a strengthen table row for the selected rune's
        // level. Both branches send the same equipRune command.
        if (curEquip != null)
        {
            SFuwenStrengthenData strengtenData = null;
            strengtenData = GameClient.game_client_.getRuneStrengthenData((int)(runeData.m_level));
            if (strengtenData == null)
            {
                return;
            }

            FuWenSysItemData itemData = m_dataMgr.GetRuneItemData(m_selectRuneID);
            if (itemData == null)
            {
                return;
            }

            // Fighting power is recorded before equipping, so HandleEquipRuneInstCmd can display
            // the change.
            GetFuwenFuncSys().m_recordFightNum = GameClient.game_client_.getUnitZhanLi(m_cardID);
            string para = string.Format("equipRune {0} {1} {2}", m_selectRuneID.ToString(),
                m_cardID.ToString(), ((int)(m_slot)).ToString());
            EldaRaCore.HandleGMCmd(para);
        }
        else
        {
            FuWenSysItemData itemData = m_dataMgr.GetRuneItemData(m_selectRuneID);
            if (itemData == null)
            {
                return;
            }

            GetFuwenFuncSys().m_recordFightNum = GameClient.game_client_.getUnitZhanLi(m_cardID);
            string para = string.Format("equipRune {0} {1} {2}", m_selectRuneID.ToString(),
                m_cardID.ToString(), ((int)(m_slot)).ToString());
            EldaRaCore.HandleGMCmd(para);
        }

        // The guide advances on every path that reaches here, including the early returns that
        // already advanced it.
        GuideSys.GetInstance().ExcuteNextGuide();
    }

    void IFuWenHandler.OnClickSelectBtn()
    {
        FuWenSysItemData runeData = m_dataMgr.GetRuneItemData(m_selectRuneID);
        if (runeData == null)
        {
            GuideSys.GetInstance().ExcuteNextGuide();
            return;
        }
        // Runes already set in a slot cannot be chosen. The bag closes only when a free rune is
        // selected.
        if (runeData.m_fuWenEquip)
        {
            PublicDialogSys.GetInstance().ShowFlashDialog("无法选择已镶嵌的符文");
            GuideSys.GetInstance().ExcuteNextGuide();
            return;
        }

        m_uiMgr.FuWenBagUI.SetActive(false);

        GuideSys.GetInstance().ExcuteNextGuide();
    }

    void IFuWenHandler.OnClickEquipedRune(GameClient.ERuneSlot slot)
    {
        int idx = (int)(slot);
        // Slots unlock by player level. If the player's last level is below the slot's
        // requirement, clicking the slot does nothing.
        int needLv = ClientImport.getFuwenCurSlotsLimit(GameClient.game_client_.local_client_id_,
            m_cardID, idx);
        if (GameClient.player_point_last_level_ < needLv)
        {
            return;
        }

        m_slot = slot;
        m_uiMgr.FuWenSysUI.SetSelectRune(slot);

        m_uiMgr.FuWenBagUI.SetActive(true, 1);

        List<FuWenSysItemData> list = m_dataMgr.GetItemDataList(1, slot);
        if (list == null)
        {
            return;
        }

        int itemDataIndex = -1;
        // GetSelectFuWenID prefers the rune this card already wears in the slot and falls back to
        // the first unequipped one. It also fills the index to highlight.
        m_selectRuneID = GetSelectFuWenID(list, false, slot, ref itemDataIndex);

        list = SetIsNewRune(list);

        m_uiMgr.FuWenBagUI.SetBagData(true, list, slot, m_selectRuneID, itemDataIndex);
    }

    void IFuWenHandler.OnSelectRune(int runeID, int index, bool firstSet)
    {
        // Synthesis picks toggle. Clicking a picked rune removes it. A new rune is added only when
        // it is not the initial programmatic selection, the limit is not reached, and its color
        // matches the first pick. For example, with the limit at 2 and one blue pick, a second
        // blue is added and a red shows a warning.
        if (m_selectSynth)
        {
            if (!m_firstOpn)
            {
                if (m_selectSynthList.Contains(runeID))
                {
                    m_selectSynthList.Remove(runeID);
                }
                else
                {
                    // Dialog type 1 allows four picks and other types allow two.
                    int maxCnt = m_dialogType == 1 ? 4 : 2;
                    if (!firstSet && m_selectSynthList.Count < maxCnt)
                    {
                        RuneInst inst1 = GameClient.game_client_.rune_bag_.GetRuneInst(runeID);
                        // The colour check compares against the first pick only. Additions on this
                        // path therefore happen only when the list already holds at least one ID.
                        if (m_selectSynthList.Count > 0)
                        {
                            RuneInst inst2 = GameClient.game_client_.rune_bag_.GetRuneInst(m_selectSynthList[0]);
                            if (inst2 != null && inst1 != null && inst2.color_ == inst1.color_)
                            {
                                if (!m_selectSynthList.Contains(runeID))
                                {
                                    m_selectSynthList.Add(runeID);
                                }
                            }
                            else
                            {
                                PublicDialogSys.GetInstance().ShowFlashDialog("请选择相同品质的符文！");
                            }
                        }
                    }
                }
            }
            else
            {
                // On the very first selection the rune is added without any colour or count check,
                // unless the call marks itself as the initial set.
                if (!firstSet && !m_selectSynthList.Contains(runeID))
                {
                    m_selectSynthList.Add(runeID);
                }
            }
        }

        // Viewing a rune records it as seen, so it loses its new mark the next time SetIsNewRune
        // runs.
        if (!m_curHaveRuneIDs.Contains(runeID))
        {
            m_curHaveRuneIDs.Add(runeID);
        }

        m_firstOpn = false;
        m_selectRuneID = runeID;

        FuWenSysItemData runeData = m_dataMgr.GetRuneItemData(runeID);
        if (runeData == null)
        {
            return;
        }

        // Finds what the current card wears in the selected rune's slot. If that slot is occupied,
        // the panel can compare the two runes.
        FuWenSysItemData equipSlotData = m_dataMgr.GetRuneItemData(m_cardID, runeData.m_slot);
        if (equipSlotData != null)
        {
            List<FuWenPropData> basePropList = new List<FuWenPropData>();
            List<FuWenPropData> randPropList = m_dataMgr.GetFuWenProps(m_selectRuneID, false, ref basePropList);
            string colorString = string.Empty;
            string colorName = string.Empty;
            string name = m_dataMgr.GetRuneName(m_selectRuneID, ref colorString, ref colorName);

            m_uiMgr.FuWenBagUI.SetSelect(index, name, colorString, colorName, randPropList, basePropList, m_selectSynthList);

            // A comparison panel appears only for an unequipped rune. The property lists are
            // cleared and refilled with compared values against the equipped rune.
            if (!runeData.m_fuWenEquip)
            {
                if (basePropList != null)
                {
                    basePropList.Clear();
                }
                if (randPropList != null)
                {
                    randPropList.Clear();
                }

                randPropList = m_dataMgr.GetCompareFuWenProps(runeData, equipSlotData, ref basePropList);

                string colorString2 = string.Empty;
                string colorName2 = string.Empty;
                string name2 = m_dataMgr.GetRuneName(equipSlotData.m_fuWenID, ref colorString2, ref colorName2);

                m_uiMgr.FuWenBagUI.ShowHideComparePropsGo(true, name2, colorString2, colorName2, randPropList, basePropList);
            }
            else
            {
                m_uiMgr.FuWenBagUI.ShowHideComparePropsGo(false, string.Empty, string.Empty, string.Empty, null, null);
            }
        }
        else
        {
            // The slot is empty, so only the selected rune's own properties are shown and the
            // comparison panel is hidden.
            List<FuWenPropData> basePropList = new List<FuWenPropData>();
            List<FuWenPropData> randPropList = m_dataMgr.GetFuWenProps(runeID, false, ref basePropList);
            string colorString = string.Empty;
            string colorName = string.Empty;
            string name = m_dataMgr.GetRuneName(runeID, ref colorString, ref colorName);

            m_uiMgr.FuWenBagUI.SetSelect(index, name, colorString, colorName, randPropList, basePropList, m_selectSynthList);
            m_uiMgr.FuWenBagUI.ShowHideComparePropsGo(false, string.Empty, string.Empty, string.Empty, null, null);
        }
    }

    void IFuWenHandler.OnSelectSynthItem(int leftRight)
    {

    }

    void IFuWenHandler.OnBackBtn()
    {
        PubMethod.NormalBackToLastSysCall();
    }

    void IFuWenHandler.OnCloseStrengthUI()
    {
        // Bag type 1 when the bag shows all slots (ERS_Num), otherwise 2 for a single slot. The
        // data is reloaded with FreshFuWenBag before listing.
        int subBagType = m_uiMgr.FuWenBagUI.m_slot == GameClient.ERuneSlot.ERS_Num ? 1 : 2;
        List<FuWenSysItemData> equips = m_dataMgr.GetEquipedItems(m_cardID);
        m_dataMgr.FreshFuWenBag();
        List<FuWenSysItemData> list = m_dataMgr.GetItemDataList(subBagType, m_slot);

        list = SetIsNewRune(list);

        int index = 0;

        // If the selected rune no longer exists, for example after being consumed, selection moves
        // to the first listed rune. Otherwise its new position is searched. An empty list leaves
        // index 0 and the old ID.
        FuWenSysItemData runeData = m_dataMgr.GetRuneItemData(m_selectRuneID);
        if(runeData == null)
        {
            if(list.Count > 0)
            {
                index = 0;
                m_selectRuneID = list[index].m_fuWenID;
            }
        }
        else
        {
            for (int i = 0; i < list.Count; i++)
            {
                if (list[i].m_fuWenID == m_selectRuneID)
                {
                    index = i;
                    break;
                }
            }
        }

        m_uiMgr.FuWenBagUI.SetBagData(false, list, m_uiMgr.FuWenBagUI.m_slot, m_selectRuneID, index);

        FreshSysUI();

        GuideSys.GetInstance().ExcuteNextGuide();
    }

    void IFuWenHandler.SelectCardAttackType(string name)
    {
        ECardAttackType type = ECardAttackType.CAT_None;
        // Toggle names map to attack types. Any other name, such as "Toggle_All", keeps CAT_None
        // and lists every card.
        if (name == "Toggle_MT")
        {
            type = ECardAttackType.CAT_Attack;
        }
        else if (name == "Toggle_AD")
        {
            type = ECardAttackType.CAT_PhsicAttack;
        }
        else if (name == "Toggle_AP")
        {
            type = ECardAttackType.CAT_MagicAttack;
        }

        List<FuWenCardData> cardDatas = GetCardDatas(type);
        m_uiMgr.FuWenCarsUI.SetData(cardDatas, name);
    }

    void IFuWenHandler.OnCloseSynhtUI()
    {
        m_dialogType = 0;
        m_selectSynth = false;
        m_selectSynthList.Clear();
        // The data manager's check marks are cleared too, so the next synthesis opening starts
        // with nothing picked.
        m_dataMgr.ResetCheckMark();
    }

    void IFuWenHandler.OnClickGuardItemCall()
    {

        //赋值弹出界面类型
        m_dialogType = 1;

        // List 1 holds guard items. When none are owned, an item-source dialog opens for a fixed
        // item ID instead of the picker.
        List<FuWenSysItemData> list = m_dataMgr.GetItemsList(1);
        if (list != null && list.Count > 0)
        {
            m_uiMgr.FuWenItemUI.SetBagData(list);
        }
        else
        {

            PublicDialogSys.GetInstance().ShowGetPathDialog(30244, 0, null);
        }
    }

    void IFuWenHandler.OnClickSuccessItemCall()
    {
        //赋值弹出界面类型
        m_dialogType = 2;
        
        // List 2 holds success items, with the same fallback to an item-source dialog.
        List<FuWenSysItemData> list = m_dataMgr.GetItemsList(2);
        if (list != null && list.Count > 0)
        {
            m_uiMgr.FuWenItemUI.SetBagData(list);
        }
        else
        {
            PublicDialogSys.GetInstance().ShowGetPathDialog(30241, 0, null);
        }
    }

    void IFuWenHandler.OnSmeltFuWen()
    {

    }

    void IFuWenHandler.OnClickSelectItemBtn()
    {
        GameItem gameItem = GameClient.game_client_.item_bag_.firstGameItem((ushort)(m_uiMgr.FuWenItemUI.ItemID));
        if (gameItem == null)
        {
            return;
        }

        //符文符合需求，符石不符合
        //否则：才提示
        RuneInst inst = GameClient.game_client_.rune_bag_.GetRuneInst(GetFuwenFuncSys().GetStrengthUI().m_runeID);
        if (inst == null)
        {
            return;
        }

        // need_level_ acts as the lower bound and rune_star_exp_ as the upper bound of the rune's
        // strengthen level. For example, with bounds 5 and 10, a level 7 rune accepts the item and
        // a level 12 rune gets the warning.
        if (inst.level_ >= gameItem.item_data_.sitem_data_.need_level_ && inst.level_ <= gameItem.item_data_.sitem_data_.rune_star_exp_)
        {
            FuWenSysItemData itemData = new FuWenSysItemData(gameItem);
            GetFuwenFuncSys().GetStrengthUI().SetGuardOrSuccessItemData(m_dialogType, itemData);

            m_uiMgr.FuWenItemUI.SetActive(false);
            return;
        }
        else
        {
            string levelTips = string.Empty;
            int minLv = gameItem.item_data_.sitem_data_.need_level_;
            int maxLv = gameItem.item_data_.sitem_data_.rune_star_exp_;

            // When the lower bound is 0, the message states only the upper limit.
            if (minLv != 0)
            {
                levelTips = string.Format("[85d8ff]强化等级必须[-][5aff7d]大于等于[-][e0edf3]{0}[-][5aff7d]小于等于[-][e0edf3]{1}[-][85d8ff]才可添加该道具。[-]", minLv.ToString("N0"), maxLv.ToString("N0"));
            }
            else if(minLv == 0)
            {
                levelTips = string.Format("[85d8ff]强化等级必须[-][5aff7d]小于等于[-][e0edf3]{0}[-][85d8ff]才可添加该道具。[-]", maxLv.ToString("N0"));
            }

            PublicDialogSys.GetInstance().ShowFlashDialog(levelTips);
        }
    }

    void IFuWenHandler.OnSelectItem(int runeID, int index)
    {
        GameItem item = GameClient.game_client_.item_bag_.firstGameItem((ushort)runeID);
        if (item == null)
        {
            return;
        }

        string name = item.item_data_.itemName_;

        // The quality colour is wrapped in square brackets as a colour tag for the label. The
        // quality line is added only when the quality level has a name in m_itemQualityDic.
        string strCol = "[" + PubMethod.GetQualityStringColor(item.item_data_.sitem_data_.quality_level_) + "]";

        string qualityName = string.Empty;
        if (FuWenSysPredefine.m_itemQualityDic.ContainsKey((int)(item.item_data_.sitem_data_.quality_level_)))
        {
            qualityName = string.Format("[85d8ff]品质       {0}{1}",strCol, FuWenSysPredefine.m_itemQualityDic[(int)(item.item_data_.sitem_data_.quality_level_)]);
        }

        List<string> descList = new List<string>();
        descList.Add(item.item_data_.itemDesc_);

        m_uiMgr.FuWenItemUI.SetSelect(runeID, index, name, qualityName, descList);
    }

    void IFuWenHandler.OnClickMultiSynthBtn()
    {
        (this as IFuWenHandler).OnClickFuwenQuality(this.m_multiQuality);
    }

    void IFuWenHandler.OnClickFuwenQuality(GameClient.ERuneQuality quality)
    {
        m_multiQuality = quality;
        List<FuWenSysItemData> itemList = m_dataMgr.GetItemDataList(3, ERuneSlot.ERS_Num);
        // The rune list from type 3 for all slots is narrowed to one quality. The first entry is
        // highlighted, and the previous highlights are cleared first.
        m_multiFuWenDataList = m_dataMgr.GetQualityDataList(itemList, quality);

        for (int i = 0; i < m_multiFuWenDataList.Count; i++)
        {
            m_multiFuWenDataList[i].m_fuWenSelection = false;
        }

        if(m_multiFuWenDataList.Count > 0)
        {
            m_multiFuWenDataList[0].m_fuWenSelection = true;
        }

        m_uiMgr.FuWenBagUI.SetActive(true, 3, 2);
        m_uiMgr.FuWenBagUI.SetBagData(false, m_multiFuWenDataList, ERuneSlot.ERS_Num);

        if(m_multiFuWenDataList.Count > 0)
        {
            // Check marks kept from earlier toggles are gathered so the bag shows which runes are
            // already picked for merging.
            List<int> list = new List<int>();
            for (int i = 0; i < m_multiFuWenDataList.Count;i++ )
            {
               if( m_multiFuWenDataList[i].m_checkMark)
               {
                   list.Add(m_multiFuWenDataList[i].m_fuWenID);
               }
            }

            FuWenSysItemData data = m_multiFuWenDataList[0];

            List<FuWenPropData> basePropList = new List<FuWenPropData>();
            List<FuWenPropData> randPropList = m_dataMgr.GetFuWenProps(data.m_fuWenID, false, ref basePropList);
            string colorString = string.Empty;
            string colorName = string.Empty;
            string name = m_dataMgr.GetRuneName(data.m_fuWenID, ref colorString, ref colorName);

            m_uiMgr.FuWenBagUI.SetSelect(0, name, colorString, colorName, randPropList, basePropList, list);
        }
    }

    void IFuWenHandler.OnSelectMultiSynthRune(int runeID, int index, bool firstSet)
    {
        List<int> list = new List<int>();

        for (int i = 0; i < m_multiFuWenDataList.Count; i++)
        {
            if (runeID == m_multiFuWenDataList[i].m_fuWenID)
            {
                // Clicking toggles the check mark on the clicked rune only, while the highlight
                // moves to the clicked index. The picked ID list is rebuilt from all marks.
                m_multiFuWenDataList[i].m_checkMark = !m_multiFuWenDataList[i].m_checkMark;
            }
            m_multiFuWenDataList[i].m_fuWenSelection = i == index ? true : false;

            if (m_multiFuWenDataList[i].m_checkMark)
            {
                list.Add(m_multiFuWenDataList[i].m_fuWenID);
            }
        }

        m_uiMgr.FuWenBagUI.SetActive(true, 3, 2);
        m_uiMgr.FuWenBagUI.SetBagData(false, m_multiFuWenDataList, ERuneSlot.ERS_Num);


        List<FuWenPropData> basePropList = new List<FuWenPropData>();
        List<FuWenPropData> randPropList = m_dataMgr.GetFuWenProps(runeID, false, ref basePropList);
        string colorString = string.Empty;
        string colorName = string.Empty;
        string name = m_dataMgr.GetRuneName(runeID, ref colorString, ref colorName);

        m_uiMgr.FuWenBagUI.SetSelect(index, name, colorString, colorName, randPropList, basePropList, list);
    }

    void IFuWenHandler.OnMultiSynthFuwen()
    {
        // GetMultiSynthList rounds down to a multiple of four. Six checked runes count as four and
        // pass, while three count as zero and are refused.
        List<int> list = GetMultiSynthList();
        if (list.Count < 4)
        {
            PublicDialogSys.GetInstance().ShowFlashDialog("指定品质的符文数量不足!");
            return;
        }

        // Epic quality goes through a two-button confirmation, and MultiSynthFuwen sends only on
        // the right button. Other qualities are sent at once.
        if (m_multiQuality == ERuneQuality.ERQ_Epic)
        {
            PublicDialogSys.GetInstance().ShowTextDialog("\u786e\u5b9a\u8981\u6279\u91cf\u5408\u6210\u53f2\u8bd7\u54c1\u8d28\u7b26\u6587\u4e48\uff1f",
                MultiSynthFuwen, TextDialogType.TwoBtn);
        }
        else
        {
            SendMultiSynthCmd();
        }
    }

    void IFuWenHandler.OnAutoAddSuccessItem(int dialogType, bool select)
    {
        // Auto-adding a success item is skipped during a ten-times run. There the else branch
        // clears the toggle and item instead.
        if (select && !GetFuwenFuncSys().m_tenStrength)
        {
            List<FuWenSysItemData> dataList = m_dataMgr.GetItemsList(2);
            if (dataList != null)
            {
                // The first owned success item whose level window fits the rune on the strengthen
                // panel is picked. If none fits, the toggle is reset with a message.
                FuWenSysItemData itemData = GetSelectItemData(dataList);
                if (itemData == null)
                {
                    PublicDialogSys.GetInstance().ShowFlashDialog("您当前没有幸运符或幸运符无法作用于该符文强化！");
                    GetFuwenFuncSys().GetStrengthUI().ResetLuckyToggle();
                    return;
                }

                GetFuwenFuncSys().GetStrengthUI().SetGuardOrSuccessItemData(dialogType, itemData);
            }
        }
        else
        {
            GetFuwenFuncSys().GetStrengthUI().ResetLuckyToggle();
            GetFuwenFuncSys().GetStrengthUI().ResetSuccessItem();
        }
    }

    void IFuWenHandler.OnAutoAddProtectItem(int dialogType, bool select)
    {
        // Same flow as OnAutoAddSuccessItem, but it uses guard item list 1 and the protect toggle.
        if (select && !GetFuwenFuncSys().m_tenStrength)
        {
            List<FuWenSysItemData> dataList = m_dataMgr.GetItemsList(1);
            if (dataList != null)
            {
                FuWenSysItemData itemData = GetSelectItemData(dataList);
                if (itemData == null)
                {
                    PublicDialogSys.GetInstance().ShowFlashDialog("您当前没有保护符符或保护符无法作用于该符文强化！");
                    GetFuwenFuncSys().GetStrengthUI().ResetProtectToggle();
                    return;
                }

                GetFuwenFuncSys().GetStrengthUI().SetGuardOrSuccessItemData(dialogType, itemData);
            }
        }
        else
        {
            GetFuwenFuncSys().GetStrengthUI().ResetProtectToggle();
            GetFuwenFuncSys().GetStrengthUI().ResetProtectItem();
        }
    }

    void IFuWenHandler.OnAutoStrengthErrorStop()
    {
        GetFuwenFuncSys().m_tenStrength = false;
        GetFuwenFuncSys().GetStrengthUI().SetTentimesStrength(GetFuwenFuncSys().m_tenStrength);
        // 10 minus the attempts left gives the attempts made. Successes are subtracted from that
        // to give failures. For example, 3 attempts left gives 7 attempts; with 4 successes that
        // is 3 failures.
        int totalFailed = 10 - m_totalTimes;
        string str = string.Format("{0},[5aff7d]成功{1}次，[ff3a68]失败{2}次", m_moneyCost.ToString(),
            GetFuwenFuncSys().m_successTiems.ToString(), (totalFailed - GetFuwenFuncSys().m_successTiems).ToString());
        GetFuwenFuncSys().GetStrengthUI().ShowLab(str);

        // The fighting power change against m_tenFightNum is shown only when the strengthened rune
        // is worn by a card.
        if (GetFuwenFuncSys().m_strengthItemData != null && !string.IsNullOrEmpty(GetFuwenFuncSys().m_strengthItemData.m_equipCardName))
        {
            GetFuwenFuncSys().ShowFightValueChangeUI(m_cardID,
                GetFuwenFuncSys().m_tenFightNum);
        }
    }

    void IFuWenHandler.OnTenTimesStrength(int runeID, int guardItem, int successItem)
    {
        FuWenSysItemData itemData = m_dataMgr.GetRuneItemData(runeID);
        if (itemData != null)
        {
            // Levels 10 to 14 need confirmation before the run starts. Levels 15 and above are
            // refused with a message, and lower levels start immediately.
            if (itemData.m_level >= 10 && itemData.m_level <= 14)
            {
                PublicDialogSys.GetInstance().ShowTextDialog("\u0031\u0030\u7EA7\u5F00\u59CB\u5931\u8D25\u4F1A\u964D\u4F4E\u7B26\u6587\u5F3A\u5316\u7B49\u7EA7\uFF0C\u6700\u591A\u81EA\u52A8\u5F3A\u5316\u5230\u0031\u0035\u7EA7\uFF0C\u662F\u5426\u5F00\u59CB\u5F3A\u5316\uFF1F",
                    (type, o) => { if (type == DialogEventType.RightBtn) { StartTenTimesStrength(runeID, guardItem, successItem); }; },
                     TextDialogType.TwoBtn);
            }
            else if (itemData.m_level >= 15)
            {
                PublicDialogSys.GetInstance().ShowFlashDialog("\u5f3a\u5316\u5341\u6b21\u529f\u80fd\u6700\u591a\u53ea\u80fd\u5f3a\u5316\u7b26\u6587\u5230\u0031\u0035\u7ea7\uff0c\u7ee7\u7eed\u5f3a\u5316\u8bf7\u4f7f\u7528\u5de6\u8fb9\u7684\u5f3a\u5316\u529f\u80fd\u3002");
            }
            else
            {
                StartTenTimesStrength(runeID, guardItem, successItem);
            }
        }
    }

    void IFuWenHandler.OnStrengthAnimEndCall()
    {
        if (GetFuwenFuncSys().m_tenStrength)
        {
            // Each finished strengthen animation uses up one attempt. At 0 the run is summarised
            // and stopped; otherwise the next strengthen is triggered, which chains the ten
            // attempts.
            m_totalTimes--;
            GetFuwenFuncSys().GetStrengthUI().SetTimes(m_totalTimes);

            FuWenSysItemData runeData = m_dataMgr.GetRuneItemData(m_selectRuneID);

            if (m_totalTimes == 0)
            {
                (this as IFuWenHandler).OnAutoStrengthErrorStop();
                return;
            }
            else
            {
                GetFuwenFuncSys().GetStrengthUI().StrengthCall();
            }
        }
    }

    void IFuWenHandler.OnKeyEquipRune()
    {
        // The message appears only for an empty non-null list. A null list still sends the
        // command.
        List<FuWenSysItemData> list = m_dataMgr.GetItemDataList(3, ERuneSlot.ERS_Num);
        if (list != null )
        {
            if(list.Count == 0)
            {
                PublicDialogSys.GetInstance().ShowFlashDialog("无符文可用，请前往符文秘境获取新符文！");
                return;
            }
        }

        GetFuwenFuncSys().m_recordFightNum = GameClient.game_client_.getUnitZhanLi(m_cardID);
        // The command is "equipAutoRune" followed by the card ID. HandleEquipAutoRuneInstCmd
        // handles the reply.
        string para = string.Format("equipAutoRune " + m_cardID.ToString());
        EldaRaCore.HandleGMCmd(para);
        GuideSys.GetInstance().ExcuteNextGuide();
    }

    void IFuWenHandler.OnKeyUnEquipRune()
    {
        string para = string.Format("unEquipAutoRune " + m_cardID.ToString());
        EldaRaCore.HandleGMCmd(para);
        GuideSys.GetInstance().ExcuteNextGuide();
    }

    void IFuWenHandler.ShowFiltrate()
    {
        m_filtrateSys.Show();
        // Type 2 sends the filter result to the function subsystem in StartFiltrate.
        m_openFiltrateType = 2;
    }

    void IFuWenHandler.StartFiltrate(List<string> includeProp, EFuWenSortType sortType, int suitID, bool includeEquipRune)
    {
        m_filtrateSys.Hide();

        // Type 1 filters only the current slot, and type 2 filters all slots (ERS_Num).
        ERuneSlot slot = (m_openFiltrateType == 1) ? m_slot : ERuneSlot.ERS_Num;
        List<FuWenSysItemData> list = m_dataMgr.FiltrateFuwen(slot, includeProp, sortType, suitID, includeEquipRune);
        if (list != null)
        {
            if (list.Count == 0)
            {
                PublicDialogSys.GetInstance().ShowFlashDialog("没有找到符合条件的符文，请减少或更改筛选条件再筛选一次");
                return;
            }
            else
            {
                if (m_openFiltrateType == 1)
                {
                    m_uiMgr.FuWenBagUI.SetActive(true, 1);
                    int index = -1;
                    m_selectRuneID = GetSelectFuWenID(list, false, this.m_slot, ref index);

                    // The bag is highlighted at index 0, and the details are taken from list[0].
                    // m_selectRuneID still follows GetSelectFuWenID's choice.
                    m_uiMgr.FuWenBagUI.SetBagData(false, list, m_slot, m_selectRuneID, 0);

                    int runeID = list[0].m_fuWenID;
                    List<FuWenPropData> basePropList = new List<FuWenPropData>();
                    List<FuWenPropData> randPropList = m_dataMgr.GetFuWenProps(runeID, false, ref basePropList);
                    string colorString = string.Empty;
                    string colorName = string.Empty;
                    string name = m_dataMgr.GetRuneName(runeID, ref colorString, ref colorName);

                    m_uiMgr.FuWenBagUI.SetSelect(0, name, colorString, colorName, randPropList, basePropList, m_selectSynthList);
                }
                else if (m_openFiltrateType == 2)
                {
                    GetFuwenFuncSys().Filtrate(list);
                }
            }
        }
    }

    void IFuWenHandler.OnClickFuncBtn(EFuwenFuncType type)
    {
        GetFuwenFuncSys().Show(m_cardID, type);
        GuideSys.GetInstance().ExcuteNextGuide();
    }

    void IFuWenHandler.OnFiltrate()
    {
        m_filtrateSys.Show();
        // Type 1 makes StartFiltrate refill the slot bag.
        m_openFiltrateType = 1;
    }

    void IFuWenHandler.SetTenStrengthFalse()
    {
        GetFuwenFuncSys().m_tenStrength = false;
        GetFuwenFuncSys().GetStrengthUI().SetTentimesStrength(GetFuwenFuncSys().m_tenStrength);
    }

    void IFuWenHandler.CancelFiltrate()
    {
        // Cancelling reopens the function subsystem on its last function type for the current
        // card.
        GetFuwenFuncSys().Show(m_cardID, GetFuwenFuncSys().m_funcType);
    }

    void IFuWenHandler.OnFuwenPlayTween(List<object> param)
    {
        GetFuwenFuncSys().PlayTween();
    }

    void IFuWenHandler.FuWenSelect(int num)
    {
        GetFuwenFuncSys().SetSelectFuWen(num);
        GetFuwenFuncSys().PlayTween();
    }

    void IFuWenHandler.ShowFightValue(int from, int to, float time, int recordFightNum, bool showCollider)
    {
        GetFightValueUI().PlayerLerper(from, to, time, recordFightNum, showCollider);
    }

    #region Message Handler
    protected override void RegisterHandler()
    {
        // Each entry unpacks serverData.m_paraList by position with casts. The order and types of
        // the parameters must match what the server message supplies, or the cast throws.
        base.RegisterHandler();

        FuWenSys _this = this;
        m_msgHandlerDic = new Dictionary<string, ServerMsgHandlerDelegate>()
        {
            {"HandleAddRuneInstCmd", (serverData)=>{
                _this.HandleAddRuneInstCmd((int)(serverData.m_paraList[0]),(byte)(serverData.m_paraList[1]),
                (byte)(serverData.m_paraList[2]), (byte)(serverData.m_paraList[3]), (byte)(serverData.m_paraList[4]),
                (byte)(serverData.m_paraList[5])); } },
            {"HandleEquipRuneInstCmd", (serverData)=>{
                _this.HandleEquipRuneInstCmd((int)(serverData.m_paraList[0]), (int)(serverData.m_paraList[1]),
                    (byte)(serverData.m_paraList[2])); } },
            {"HandleUnequipRuneInstCmd", (serverData)=>{
                _this.HandleUnequipRuneInstCmd((int)(serverData.m_paraList[0]), (byte)(serverData.m_paraList[1])); } },
            {"HandleDelRuneInstCmd", (serverData)=>{
                _this.HandleDelRuneInstCmd((int)(serverData.m_paraList[0])); } },
            {"HandleRunePropAddCmd", (serverData)=>{
                _this.HandleRunePropAddCmd((int)(serverData.m_paraList[0]), (byte)(serverData.m_paraList[1]),
                (byte)(serverData.m_paraList[2]), (float)(serverData.m_paraList[3])); } },
            {"HandleRuneStarUpCmd", (serverData)=>{
                _this.HandleRuneStarUpCmd((int)(serverData.m_paraList[0]), (byte)(serverData.m_paraList[1]),
                (int)(serverData.m_paraList[2])); } },
            {"HandleSellRuneInstCmd", (serverData)=>{
                _this.HandleSellRuneInstCmd((int)(serverData.m_paraList[0])); } },
            {"HandleRuneInstStrengthenCmd", (serverData)=>{
                _this.HandleRuneInstStrengthenCmd((int)(serverData.m_paraList[0]), (byte)(serverData.m_paraList[1]),
                (byte)(serverData.m_paraList[2]), (int)(serverData.m_paraList[3])); } },
            {"HandleRuneExplode", (serverData)=>{
                _this.HandleRuneExplode((List<int>)(serverData.m_paraList[0]), (List<int>)(serverData.m_paraList[1])); } },
            {"HandleRuneMerge", (serverData)=>{
                _this.HandleRuneMerge((int)(serverData.m_paraList[0])); } },
          {"HandleMoneyChangeCmd", (serverData)=>{
                // Money changes refresh the strengthen panel only while it is visible, so
                // displayed costs and balances stay current.
                if(m_uiMgr != null && GetFuwenFuncSys().GetStrengthUI().m_ui.activeSelf)
                {
                GetFuwenFuncSys().GetStrengthUI().FreshData();
                }
               }
            },
            {"HandleRuneNewMerge", (serverData)=>{
                _this.HandleRuneNewMerge((int)(serverData.m_paraList[0])); } },
            {"HandleRuneNewMerges", (serverData)=>{
                _this.HandleRuneNewMerges((int)(serverData.m_paraList[0]),(List<int>)serverData.m_paraList[1]); } },
            {"HandleRuneRecast", (serverData)=>{
                _this.HandleRuneRecast((int)(serverData.m_paraList[0]), (List<int>)serverData.m_paraList[1],
                (List<float>)serverData.m_paraList[2]); } },
            {"HandleRuneRecastSelect", (serverData)=>{
                _this.HandleRuneRecastSelect((int)(serverData.m_paraList[0])); } },
            {"HandleEquipAutoRuneInstCmd", (serverData)=>{
                _this.HandleEquipAutoRuneInstCmd(); } },
        };
    }
    #endregion Message Handler

    private FightingValueChangeUI GetFightValueUI()
    {
        if (m_fightNumValueChange == null)
        {
            m_fightNumValueChange = new FightingValueChangeUI();
        }
        return m_fightNumValueChange;
    }

    /// <summary>
    /// The top UI is hidden first. Then the managers are created, and only after that can
    /// FreshSysUI and the handlers use them.
    /// </summary>
    public override void EnterSys(double time, ChangeSysPara changeSysPara)
    {
        base.EnterSys(time, changeSysPara);
        SetCommonSysActive(false);

        m_uiMgr = new FuWenSysUIMgr(this);
        m_dataMgr = new FuWenSysDataMgr();
        m_filtrateSys = new FuWenFiltrateSys(this);

        m_selectSynthList = new List<int>();

        //init gameCard
        m_cardID = GameClient.game_client_.getPlayerCardSid();

        m_uiMgr.FuWenSysUI.SetSelectRune(ERuneSlot.ERS_Num);
        FreshSysUI();
        GuideSys.GetInstance().CheckGuide(ESubSys.Rune, null, false);

        m_multiQuality = ERuneQuality.ERQ_BEGIN;

        //提示没有符文可以镶嵌
        if (GameClient.game_client_.rune_bag_.runes_.Count == 0 && GameClient.game_client_.rune_bag_.equip_runes_.Count == 0)
        {
            // The message appears only when there are no bag runes and no equipped runes.
            PublicDialogSys.GetInstance().ShowFlashDialog("您的符文背包中没有可以镶嵌的符文，可以通关活动副本[5aff7d]异域神石[-]或[5aff7d]武将传[-]来获得。");
        }

        bool hasRed = CheckFuwenStrengthRedPoint();
        m_uiMgr.FuWenSysUI.ShowRedTips(hasRed);
    }

    public override void UpdateSys(double time)
    {
        base.UpdateSys(time);

        // The function subsystem is ticked through its static instance, so it keeps updating even
        // before GetFuwenFuncSys is called here.
        if (FuwenFunctionSys.m_functionSys != null)
        {
            FuwenFunctionSys.m_functionSys.Update(time);
        }
        if(m_fightNumValueChange != null)
        {
            m_fightNumValueChange.Update(time);
        }
    }

    public FuwenFunctionSys GetFuwenFuncSys()
    {
        // Every call goes through the static FunctionSys accessor with the current data manager
        // and this subsystem. Callers do not cache the result.
        return FuwenFunctionSys.FunctionSys(m_dataMgr, this);
    }

    public override void ExitSys()
    {
        base.ExitSys();

        SetCommonSysActive(true);

        if (m_uiMgr != null)
        {
            m_uiMgr.Destroy();
            m_uiMgr = null;
        }

        // The function subsystem is destroyed before m_dataMgr is set to null, so the accessor
        // still receives the live data manager.
        FuwenFunctionSys.FunctionSys(m_dataMgr,this).Destroy();

        if (m_filtrateSys != null)
        {
            m_filtrateSys.Destroy();
            m_filtrateSys = null;
        }

        if (m_fightNumValueChange != null)
        {
            m_fightNumValueChange.Destroy();
            m_fightNumValueChange = null;
        }
        if (m_dataMgr != null)
        {
            m_dataMgr.Destroy();
            m_dataMgr = null;
        }

        // After leaving, every rune held or worn counts as seen. SetCurHaveRunes adds without
        // checking for duplicates, so repeats only enlarge the list and do not change Contains
        // results.
        SetCurHaveRunes();
        SetCurEquipRunes();
    }

    public static void SetCurHaveRunes()
    {
        foreach (var pair in GameClient.game_client_.rune_bag_.runes_)
        {
            m_curHaveRuneIDs.Add(pair.Key);
        }
    }

    public static void SetCurEquipRunes()
    {
        foreach (var pair in GameClient.game_client_.rune_bag_.equip_runes_)
        {
            if (!m_curHaveRuneIDs.Contains(pair.Value.inst_id_))
            {
                m_curHaveRuneIDs.Add(pair.Value.inst_id_);
            }
        }
    }

    public static bool CheckFuwenRedPoint()
    {
        // Returns the equip red point result on both paths.
        bool result = CheckFuwenEquipRedPoint();
        if (result)
        {
            return result;
        }
        return result;
    }

    public static bool CheckFuwenStrengthRedPoint()
    {
        // Always returns false, so the strengthen red tip in EnterSys and
        // HandleRuneInstStrengthenCmd is always hidden.
        return false;
    }

    private static bool CheckSingleFuwenStrengthInfo(RuneInst inst)
    {
        if (inst != null)
        {
            // The check uses the table row for the next level. False is returned when the rune is
            // at max level, the row is missing, the player level is below its requirement, or the
            // player has fewer coins than its cost.
            SFuwenStrengthenData data = GameClient.game_client_.getRuneStrengthenData(inst.level_ + 1);
            int maxLevel = GameClient.game_client_.getRuneStrengthenMaxLevel();
            if (inst.level_ >= maxLevel)
            {
                return false;
            }
            if (data == null)
            {
                return false;
            }
            if (GameClient.game_client_.player_.player_level_ < data.need_level_)
            {
                return false;
            }
            if (data.cost_num_ > GameClient.game_client_.player_.coin_)
            {
                return false;
            }
            return true;
        }
        return false;
    }

    /// <summary>
    /// Checks the top six cards. A red point appears when any card has an unlocked slot with
    /// nothing equipped while the rune bag holds at least one rune.
    /// </summary>
    public static bool CheckFuwenEquipRedPoint() { 
        int needLv;
        int teamNum = 6;
        List<GameCard> uplist = LazyUpChecker.GetTopCard(teamNum);
        for (int i = 0; i < uplist.Count; i++)
        {
            for (ERuneSlot core = ERuneSlot.ERS_Core; core < ERuneSlot.ERS_Num; core++)
            {
                needLv = ClientImport.getFuwenCurSlotsLimit(GameClient.game_client_.local_client_id_, uplist[i].game_card_.card_sid_, (int)core);
                if (GameClient.player_point_last_level_ < needLv)
                {
                    continue;
                }
                RuneInst inst = GameClient.game_client_.rune_bag_.getEquipRuneInst(uplist[i].game_card_.card_sid_, (byte)core);
                if (inst == null)
                {
                    var item = GameClient.game_client_.rune_bag_.runes_.GetEnumerator();
                    // A single successful MoveNext is enough; it shows the bag dictionary is not
                    // empty.
                    if (item.MoveNext())
                    {
                        return true;
                    }
                }
            }
        }

        return false;
    }

    private void SetCommonSysActive(bool active)
    {
        // A ShowTopUI common event carries the visibility flag. EnterSys sends false and ExitSys
        // sends true.
        CommonEventData commonData = new CommonEventData();
        commonData.m_evtType = CommonEventType.ShowTopUI;
        commonData.m_evtParaList = new List<object>();
        commonData.m_evtParaList.Add(active);
        GameEvent gameEvt = new GameEvent();
        gameEvt.EvtType = EventMainType.CommonEvent;
        gameEvt.Para = commonData;
        EldaRaCore.GetIntance().GetEventMgr().SendEvent(gameEvt);
    }

    /// <summary>
    /// set is passed through to FuWenSysUI.SetData. HandleEquipRuneInstCmd passes false after an
    /// equip, and other callers use the default true.
    /// </summary>
    private void FreshSysUI(bool set = true)
    {
        List<FuWenPropData> baseList = new List<FuWenPropData>();
        // The stat list for the card's worn runes is built first. The equipped items and the bag
        // are then refreshed before the card panel is set.
        List<FuWenPropData> props = m_dataMgr.GetEquipedPropList(m_cardID, ref baseList);
        m_uiMgr.FuWenSysUI.SetPropsList(props, baseList);

        m_dataMgr.GetEquipedItems(m_cardID);
        FuWenCardData fuWenCardData = m_dataMgr.GetFuWenCardData(m_cardID);

        m_dataMgr.FreshFuWenBag();
        m_uiMgr.FuWenSysUI.SetData(fuWenCardData, set);

        // The one-key buttons are re-evaluated after each refresh, because they depend on the
        // slots that were just updated.
        bool bShow = CheckNeedOneKeyEquip();
        m_uiMgr.FuWenSysUI.SetOneKeyEquipBtnActive(bShow);
        bShow = CheckNeedOneKeyUnEquip();
        m_uiMgr.FuWenSysUI.SetOneKeyUnEquipBtnActive(bShow);
    }

    private List<FuWenCardData> GetCardDatas(ECardAttackType type)
    {
        List<FuWenCardData> fuWenCardDatasTmp = new List<FuWenCardData>();
        List<GameCard> tmpList = new List<GameCard>();
        Dictionary<int, GameCard> tmpCardBag = GameClient.game_client_.card_bag_.GetActivedCards();
        foreach (var item in tmpCardBag)
        {
            if (type == ECardAttackType.CAT_None)
            {
                tmpList.Add(item.Value);
            }
            else if (item.Value.card_data_.attack_type_ == (byte)(type))
            {
                tmpList.Add(item.Value);
            }
        }
        // Cards are sorted with the card bag's order before being turned into rune card data, so
        // the picker matches the card bag.
        tmpList = CardsBagSys.SortCard(tmpList);
        for (int i = 0; i < tmpList.Count; i++)
        {
            fuWenCardDatasTmp.Add(m_dataMgr.GetFuWenCardData(tmpList[i].game_card_.card_sid_));
        }
        return fuWenCardDatasTmp;
    }

    /// <summary>
    /// For isSynth or ERS_Num, the first rune is chosen with idx 0. Otherwise the rune this card
    /// wears in the slot wins immediately. Failing that, the first unequipped rune is chosen, or -1
    /// if none. An empty list returns -1 with idx 0.
    /// </summary>
    private int GetSelectFuWenID(List<FuWenSysItemData> list, bool isSynth, ERuneSlot slot, ref int idx)
    {
        int selectId = (-1);
        idx = 0;

        if (list.Count >0)
        {
            if (isSynth)
            {
                return list[0].m_fuWenID;
            }
            if(slot == ERuneSlot.ERS_Num)
            {
                return list[0].m_fuWenID;
            }

            bool haveEquip = false;
            int canEquip = -1;
            for (int i = 0; i < list.Count; i++)
            {
                if (list[i].m_cardID == m_cardID && list[i].m_fuWenEquip && list[i].m_slot == slot)
                {
                    haveEquip = true;
                    idx = i;
                    return list[i].m_fuWenID;
                }
                else if (canEquip == (-1) && !list[i].m_fuWenEquip)
                {
                    //有未镶嵌符文
                    idx = i;
                    canEquip = list[i].m_fuWenID;
                }
            }
            if (!haveEquip)
            {
                //可镶嵌
                return canEquip;
            }
        }

        return selectId;
    }

    //符文背包中添加一个符文
    private void HandleAddRuneInstCmd(int rune_id, byte color, byte level, byte star, byte number, byte suit)
    {
        // The equipped view is rebuilt before the bag, which FreshFuWenBag reloads. Several
        // handlers below repeat this pair in the same order.
        m_dataMgr.GetEquipedItems(m_cardID);
        m_dataMgr.FreshFuWenBag();

        if(GetFuwenFuncSys() != null)
        {
            GetFuwenFuncSys().FreshBagAndInfoUI();
        }
    }

    private void HandleEquipRuneInstCmd(int rune_id, int card_sid, byte equip_slot)
    {
        m_uiMgr.FuWenBagUI.SetActive(false);

        // equipFull stays true only when no entry in the card's slot list is null after the equip.
        // The UI uses it when animating the slot.
        bool equipFull = true;
        List<FuWenSysItemData> equips = m_dataMgr.GetEquipedItems(m_cardID);
        if (equips == null)
        {
            return;
        }

        for (int i = 0; i < equips.Count; i++ )
        {
            if (equips[i] == null)
            {
                equipFull = false;
            }
        }

        // Passing 0 relies on the fighting power recorded by the equip handlers for the
        // comparison.
        GetFuwenFuncSys().ShowFightValueChangeUI(card_sid, 0);

        m_uiMgr.FuWenSysUI.EquipRune((GameClient.ERuneSlot)equip_slot, equipFull);
        FreshSysUI(false);

        // Newly worn runes count as seen, so they lose their new mark.
        SetCurEquipRunes();
    }

    private void HandleUnequipRuneInstCmd(int card_sid, byte equip_slot)
    {
        m_uiMgr.FuWenBagUI.SetActive(false);

        // The data manager clears the slot locally before the sheet is rebuilt.
        m_dataMgr.UnEquipRune(card_sid, equip_slot);
        FreshSysUI();

        SetCurEquipRunes();
    }

    private void HandleDelRuneInstCmd(int rune_id)
    {
        m_dataMgr.GetEquipedItems(m_cardID);
        m_dataMgr.FreshFuWenBag();
    }

    private void HandleRunePropAddCmd(int rune_id, byte type, byte prop_index, float value)
    {
    }

    private void HandleRuneStarUpCmd(int rune_id, byte star, int old_star)
    {
    }

    private void HandleSellRuneInstCmd(int rune_id)
    {
        m_dataMgr.GetEquipedItems(m_cardID);
        m_dataMgr.FreshFuWenBag();
        if (GetFuwenFuncSys() != null)
        {
            GetFuwenFuncSys().FreshBagAndInfoUI();
        }
    }

    private void HandleRuneRecast(int rune_id, List<int> props, List<float> values)
    {
        if(GetFuwenFuncSys() != null)
        {
            GetFuwenFuncSys().HandleRuneRecast(rune_id,props,values);
        }
    }

    private void HandleRuneRecastSelect(int rune_id)
    {
        if(GetFuwenFuncSys() != null)
        {
            GetFuwenFuncSys().HandleRuneRecastSelect(rune_id);
        }
    }

    private void HandleRuneInstStrengthenCmd(int rune_id, byte level, byte color, int isSuccess)
    {
        // The function subsystem handles the result for the current card. The red tips and sheet
        // are then refreshed, because stats may have changed.
        GetFuwenFuncSys().HandleRuneInstStrengthenCmd(m_cardID,rune_id, level, color, isSuccess);
        bool hasRed = CheckFuwenStrengthRedPoint();
        m_uiMgr.FuWenSysUI.ShowRedTips(hasRed);

        FreshSysUI();

    }

    private void HandleRuneExplode(List<int> ids, List<int> nums)
    {
        GetFuwenFuncSys().HandleRuneExplode(ids,nums);
    }

    private void HandleRuneMerge(int rune_id)
    {
    }

    private void HandleRuneNewMerge(int result)
    {
        // The bag is reloaded before the function subsystem shows the merge result, so the result
        // can refer to the new runes.
        m_dataMgr.GetEquipedItems(m_cardID);
        m_dataMgr.FreshFuWenBag();
        GetFuwenFuncSys().HandleRuneNewMerge(m_cardID, result);
    }

    private void HandleRuneNewMerges(int merge_num,List<int> new_runes)
    {
        m_dataMgr.GetEquipedItems(m_cardID);
        m_dataMgr.FreshFuWenBag();
        GetFuwenFuncSys().HandleRuneNewMerges(m_cardID, merge_num, new_runes);
    }

    private void HandleEquipAutoRuneInstCmd()
    {
        // The flag tells the sheet UI that the last change came from auto-equip. A sound is
        // played.
        m_uiMgr.FuWenSysUI.AutoEquip = true;
        PubMethod.PlaySound("Sound_JobDone");
    }

    public int CheckSlotLock()
    {
        // The UI returns the number of unlocked slots. The loops below treat it as an exclusive
        // upper bound on slot numbers.
        return m_uiMgr.FuWenSysUI.CheckSlotLockNum();
    }

    //检测是否需要显示一键镶嵌按钮
    private bool CheckNeedOneKeyEquip()
    {
        // Shows the one-key equip button when an empty unlocked slot has an unequipped candidate.
        // It also shows when no unlocked slot holds a rune and the all-slots list is empty.
        bool bShow = false;
        bool allEquip = true;
        int slotNum = CheckSlotLock();
        for (ERuneSlot core = ERuneSlot.ERS_Core; core < (ERuneSlot)slotNum; core++)
        {
            RuneInst inst = GameClient.game_client_.rune_bag_.getEquipRuneInst(m_cardID, (byte)core);
            if (inst == null)
            {
                List<FuWenSysItemData> list = m_dataMgr.GetItemDataList(3, core);
                if (list != null)
                {
                    for (int i = 0; i < list.Count; i++)
                    {
                        if (!list[i].m_fuWenEquip)
                        {
                            bShow = true;
                            break;
                        }
                    }
                }
            }
            else
            {
                // allEquip becomes false as soon as any unlocked slot holds a rune. The fallback
                // check therefore runs only when every unlocked slot is empty.
                allEquip = false;
            }
        }
        if (allEquip)
        {
            List<FuWenSysItemData> list = m_dataMgr.GetItemDataList(3, ERuneSlot.ERS_Num);
            if (list.Count == 0)
            {
                bShow = true;
            }
        }
        return bShow;
    }

    //检测是否需要显示一键卸载按钮
    private bool CheckNeedOneKeyUnEquip()
    {
        // The one-key unequip button starts visible. It is hidden when an empty unlocked slot has
        // an unequipped candidate, or when no unlocked slot holds a rune.
        bool bShow = true;
        bool allEquip = true;
        int slotNum = CheckSlotLock();
        for (ERuneSlot core = ERuneSlot.ERS_Core; core < (ERuneSlot)slotNum; core++)
        {
            RuneInst inst = GameClient.game_client_.rune_bag_.getEquipRuneInst(m_cardID, (byte)core);
            if (inst == null)
            {
                List<FuWenSysItemData> list = m_dataMgr.GetItemDataList(3, core);
                if (list != null)
                {
                    for (int i = 0; i < list.Count; i++)
                    {
                        if (!list[i].m_fuWenEquip)
                        {
                            bShow = false;
                            break;
                        }
                    }
                }
            }
            else
            {
                allEquip= false;
            }
        }
        if (allEquip)
        {
            bShow = false;
        }
        return bShow;
    }

    private List<FuWenSysItemData> SetIsNewRune(List<FuWenSysItemData> list)
    {
        // The flag is recomputed in place for every entry, and the same list instance is returned.
        for (int i = 0; i < list.Count; i++)
        {
            list[i].m_isNew = !m_curHaveRuneIDs.Contains(list[i].m_fuWenID);
        }
        return list;
    }

    private bool CheckSuitItem(int rundID, int id)
    {
        RuneInst runeInst = GameClient.game_client_.rune_bag_.GetRuneInst(rundID);
        // The item ID is narrowed to ushort for the item bag lookup. False is returned when the
        // item or rune is missing, or when the rune's level is outside the item's window.
        GameItem gameItem = GameClient.game_client_.item_bag_.firstGameItem((ushort)id);
        if (gameItem == null)
        {
            return false;
        }

        if(runeInst != null)
        {
            if (runeInst.level_ >= gameItem.item_data_.sitem_data_.need_level_ && runeInst.level_ <= gameItem.item_data_.sitem_data_.rune_star_exp_)
            {
                return true;
            }
        }

        return false;
    }

    void MultiSynthFuwen(DialogEventType eventType, object obj)
    {
        // This is the callback of the Epic confirmation dialog. Only the right button sends the
        // merge.
        if(eventType == DialogEventType.RightBtn)
        {
            SendMultiSynthCmd();
        }
    }

    void SendMultiSynthCmd()
    {
        List<int> list = GetMultiSynthList();

        // At most 100 runes go out per command. Because the list is a multiple of four, 100 is
        // also a multiple of four. For example, 8 picks give "newMergeRunes 8 a b c d e f g h".
        int totalNum = list.Count >= 100 ? 100 : list.Count;
        string str = "newMergeRunes " + totalNum.ToString() + " ";
        for (int i = 0; i < totalNum; i++)
        {
            str += list[i].ToString();

            if (i != (totalNum - 1))
            {
                str += " ";
            }
        }
        EldaRaCore.HandleGMCmd(str);
    }

    List<int> GetMultiSynthList()
    {
        List<int> list = new List<int>();
        for (int i = 0; i < m_multiFuWenDataList.Count; i++)
        {
            if (m_multiFuWenDataList[i].m_checkMark)
            {
                list.Add(m_multiFuWenDataList[i].m_fuWenID);
            }
        }

        // The remainder beyond a multiple of four is dropped from the end. For example, 10 checked
        // runes give removeNum 2, and the last two are removed, leaving 8.
        int removeNum = list.Count % 4;

        int index = 0;
        for (int i = 0; i < removeNum; i++)
        {
            index = list.Count - 1 - i;
            if (index >= 0 && index < list.Count)
            {
                list.RemoveAt(index);
            }
        }

        return list;
    }

    FuWenSysItemData GetSelectItemData(List<FuWenSysItemData> dataList)
    {
        // The rune ID comes from the strengthen panel. Each candidate's m_fuWenID is used as an
        // item ID, narrowed to ushort, and the first item whose level window fits is returned.
        int runeID = GetFuwenFuncSys().GetStrengthUI().m_runeID;
        RuneInst runeInst = GameClient.game_client_.rune_bag_.GetRuneInst(runeID);
        if (runeInst == null)
        {
            return null;
        }

        for (int i = 0; i < dataList.Count; i++)
        {
            GameItem item = GameClient.game_client_.item_bag_.firstGameItem((ushort)dataList[i].m_fuWenID);
            if (item == null)
            {
                continue;
            }

            //如果当前符文等级不满足幸运符等级要求，就不选择该幸运石
            if (runeInst.level_ >= item.item_data_.sitem_data_.need_level_ && runeInst.level_ <= item.item_data_.sitem_data_.rune_star_exp_)
            {
                FuWenSysItemData itemData = new FuWenSysItemData(item);
                return itemData;
            }
        }

        return null;
    }

    void StartTenTimesStrength(int runeID, int guardItem, int successItem)
    {
        // Item slots and toggles are cleared before the run, and the auto-add handlers refuse
        // items while m_tenStrength is true.
        GetFuwenFuncSys().GetStrengthUI().ResetItem();
        GetFuwenFuncSys().GetStrengthUI().ResetToggleValue();

        m_totalTimes = 10;
        m_moneyCost = 0;

        // The fighting power before the run is stored for the comparison in
        // OnAutoStrengthErrorStop. The success count is reset to zero.
        GetFuwenFuncSys().m_tenFightNum = GameClient.game_client_.getUnitZhanLi(m_cardID);
        GetFuwenFuncSys().m_successTiems = 0;

        GetFuwenFuncSys().m_tenStrength = true;
        GetFuwenFuncSys().GetStrengthUI().SetTentimesStrength(GetFuwenFuncSys().m_tenStrength);
        GetFuwenFuncSys().GetStrengthUI().SetTimes(m_totalTimes);

        // Only the first attempt is started here. Each later one comes from OnStrengthAnimEndCall.
        GetFuwenFuncSys().GetStrengthUI().StrengthCall();

        GetFuwenFuncSys().GetStrengthUI().HideMulityResult();
    }
}
