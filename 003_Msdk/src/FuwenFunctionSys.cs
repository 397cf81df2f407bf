/*
 * Runs the rune function panel in four modes (synthesis, strengthen, decompose and recast). It
 * keeps the rune list shown in the bag, the current pick, and a shared list of picked rune IDs
 * (m_synthList) that synthesis and decompose both fill. Show sets the mode and rebuilds the list
 * from FuWenSysDataMgr as FuwenFunctionItemData wrappers, and OnSelectRune reacts to clicks. The
 * action buttons send text commands through EldaRaCore.HandleGMCmd. The Handle* methods take the
 * server results, refresh the data manager, then redraw after a coroutine or a timer delay.
 * FunctionSys makes one static instance and calls Init on it, and Destroy clears that instance so
 * the next call builds a new one.
 */
using System.Collections.Generic;
using static GameClient;
using ProtoTable;
using UnityEngine;

public class FuwenFunctionSys : IFuwenFunctionSys
{
    /// <summary>
    /// Owner of the bag, info, quality and per-mode sub-panels; Destroy sets it to null, so no
    /// method may run after Destroy.
    /// </summary>
    private FuwenFunctionSysUI m_funcUI;
    private FuWenSysDataMgr m_dataMgr;
    /// <summary>
    /// Wrappers now shown in the bag; rebuilt by ExchangeItemData on every reload, which resets
    /// selection to the first entry.
    /// </summary>
    private List<FuwenFunctionItemData> m_itemList;
    /// <summary>
    /// Mode chosen in Show; most methods branch on it to pick which panel to refresh.
    /// </summary>
    public EFuwenFuncType m_funcType;
    /// <summary>
    /// Quality locked by the first synthesis pick; RQ_MAX means nothing is locked yet.
    /// </summary>
    private ERuneQuality m_quality;

    // 符文合成用List
    private List<int> m_synthList;
    /// <summary>
    /// Summary text built in HandleRuneNewMerges and set as the tips line on every page of the
    /// reward dialog.
    /// </summary>
    private string m_tips;
    /// <summary>
    /// Runes produced by a batch merge, paged ten at a time by ShowRewardDialog; m_curIndex is the
    /// next one to show.
    /// </summary>
    private List<FuWenSysItemData> m_newRunes; 
    private int m_curIndex;

    /// <summary>
    /// Counts successful results only while m_tenStrength is true; incremented in
    /// HandleRuneInstStrengthenCmd.
    /// </summary>
    public int m_successTiems;
    public bool m_tenStrength;
    /// <summary>
    /// Baseline combat value used by ShowFightValueChangeUI when no value is passed in.
    /// </summary>
    public int m_recordFightNum;
    /// <summary>
    /// Fail type of the last strengthen result, kept for AnimEndCall; -1 makes AnimEndCall drop the
    /// rune from the rebuilt list.
    /// </summary>
    private int m_strengthFalieType;
    /// <summary>
    /// Rune of the last strengthen result; AnimEndCall reselects the list entry with its ID.
    /// </summary>
    public FuWenSysItemData m_strengthItemData;

    /// <summary>
    /// Card passed to Show, reused on every refresh of equipped runes.
    /// </summary>
    private int m_cardId;
    /// <summary>
    /// Set by Show and cleared by Hide; FreshBagAndInfoUI only reloads data while it is true.
    /// </summary>
    private bool m_show;

    /// <summary>
    /// Handler from Init, used to auto-add protection and success stones and to show combat value
    /// changes.
    /// </summary>
    IFuWenHandler m_callBack;
    /// <summary>
    /// Last entry clicked or picked after a recast; recast uses its property list for the max check
    /// and the left side of the preview.
    /// </summary>
    private FuwenFunctionItemData functionItemData;
    public int m_tenFightNum;
    /// <summary>
    /// Parallel to m_nums: reward item IDs and counts from a decompose result, read by SetExplode
    /// after its timer fires.
    /// </summary>
    private List<int> m_ids;
    private List<int> m_nums;
    /// <summary>
    /// Pending timer handle, -1 when none; it is killed before a new result is applied and on
    /// destroy.
    /// </summary>
    private int m_timeID;
    /// <summary>
    /// Recast result (rune, property indices and new values) stored until SetRecastData runs after
    /// the animation delay.
    /// </summary>
    private int m_rune_id;
    private List<int> m_props;
    private List<float> m_values;

    /// <summary>
    /// Set by SetSelectFuWen from a pick index and by SetRecastData to the previewed rune.
    /// </summary>
    private int m_SelectFuWenID; //选中的符文ID
    private int m_EquipedFuWenID;//装备的符文ID
    /// <summary>
    /// True when the last recast preview has at least one property with m_value not equal to 1;
    /// OnRecastFuwen allows a recast on a rune whose properties are all at 1 only when this is set
    /// for the same rune.
    /// </summary>
    private bool m_CanRecast;

    /// <summary>
    /// Only builds the UI object; Init must run before Show because Init creates m_synthList and
    /// binds the handler.
    /// </summary>
    public FuwenFunctionSys(FuWenSysDataMgr dataMgr)
	{
        m_dataMgr = dataMgr;

        m_funcUI = new FuwenFunctionSysUI();
	}

    /// <summary>
    /// Handles a click on a bag entry and applies it to the current mode, then redraws the bag, the
    /// info panel and the mode panel. The matching entry becomes the selection; every other entry
    /// is deselected.
    /// </summary>
    void IFuwenFunctionSys.OnSelectRune(int runeID)
    {
        FuwenFunctionItemData item = null;
        // With no runes picked, the quality lock is cleared so that the next synthesis pick can
        // set it again.
        if( m_synthList != null )
        {
            if( m_synthList.Count == 0 )
            {
                m_quality = ERuneQuality.RQ_MAX;
            }
        }
        if(m_itemList == null )
        {
            return;
        }
        for( int i = 0; i < m_itemList.Count; ++i )
        {
            m_itemList[i].m_selection = runeID == m_itemList[i].m_fuwenID;
            if (m_itemList[i].m_selection)
                item = m_itemList[i];

            if (item != null)
            {
                if (EFuwenFuncType.Synthesis == m_funcType)
                {
                    if (m_synthList != null)
                    {
                        if (m_synthList.Count == 0)
                        {
                            m_funcUI.SynthsisUI.ResetUI();
                        }
                    }
                    // The first pick after the lock was cleared sets the locked quality to that
                    // rune's quality.
                    if (ERuneQuality.RQ_MAX == m_quality)
                    {
                        m_quality = item.m_runeQuality;
                    }
                    // A rune of another quality is refused with a flash message and m_synthList is
                    // left unchanged.
                    if(m_quality != item.m_runeQuality)
                    {
                        PublicDialogSys.GetInstance().ShowFlashDialog("请选择4个相同品质的符文进行合成");
                    }
                    else if( m_itemList[i].m_selection )
                    {
                        if( m_synthList != null )
                        {
                            // A click toggles the rune. Adding stops at four, so a fifth different
                            // rune is ignored until one is removed.
                            if(m_synthList.Contains( m_itemList[i].m_fuwenID ) )
                            {
                                m_synthList.Remove( m_itemList[i].m_fuwenID  );
                            }
                            else
                            {
                                if( m_synthList.Count < 4 )
                                {
                                    m_synthList.Add(m_itemList[i].m_fuwenID  );
                                }
                            }
                            // m_check mirrors membership in m_synthList so the bag can draw the
                            // tick.
                            m_itemList[i].m_check = m_synthList.Contains( m_itemList[i].m_fuwenID );
                        }
                    }
                }
                else if (EFuwenFuncType.Strengthen == m_funcType)
                {
                    // Loads the cost for this rune, then asks the handler to auto-add a protection
                    // stone and a success stone according to the panel toggles.
                    if (m_itemList[i].m_selection)
                    {
                        m_EquipedFuWenID = item.m_fuwenID;
                        SetStrengthData(item.m_fuwenID);
                        m_callBack.OnAutoAddProtectItem((int)GameClient.EItemConfigType.EICT_ProStone, m_funcUI.StrengthUI.GetProectToggleValue());
                        m_callBack.OnAutoAddSuccessItem((int)GameClient.EItemConfigType.EICT_UpStone, m_funcUI.StrengthUI.GetSuccessToggleValue());
                    }
                }
                else if (EFuwenFuncType.Decompose == m_funcType)
                {
                    if (m_synthList != null)
                    {
                        if (m_itemList[i].m_selection)
                        {
                            // Decompose picks toggle with no cap. m_EquipedFuWenID follows the
                            // latest pick, or after a removal the last remaining pick, or 0 when
                            // none is left, so FreshBagAndInfoUI knows which rune to show.
                            if (m_synthList.Contains(m_itemList[i].m_fuwenID))
                            {
                                m_synthList.Remove(m_itemList[i].m_fuwenID);
                                if (m_synthList.Count > 0)
                                {
                                    m_EquipedFuWenID = m_synthList[m_synthList.Count - 1];
                                }
                                else
                                {
                                    m_EquipedFuWenID = 0;
                                }
                            }
                            else
                            {
                                m_EquipedFuWenID = m_itemList[i].m_fuwenID;
                                m_synthList.Add(m_itemList[i].m_fuwenID);
                            }
                            m_itemList[i].m_check = m_synthList.Contains(m_itemList[i].m_fuwenID);
                        }
                        // One pick shows that rune's decompose detail; several picks pass null
                        // with the flag true; no pick passes null with false.
                        if (m_synthList.Count == 1)
                        {
                            SetDecomposeData(item.m_fuwenID);
                        }
                        else
                        {
                            m_funcUI.DecomposeUI.SetData(null, (m_synthList.Count > 1));
                        }
                    }
                }
                else if (EFuwenFuncType.Recast == m_funcType)
                {
                    if (m_itemList[i].m_selection)
                    {
                        m_EquipedFuWenID = item.m_fuwenID;
                        SetRecastData(item.m_fuwenID);
                    }
                }
            }
        }
        // After the loop the bag is redrawn, and the info panel gets the matched entry, which is
        // null when no ID matched.
        m_funcUI.BagUI.SetFuwenFuncList(m_itemList);
        SetPropList(runeID);

        functionItemData = item;

        m_funcUI.InfoUI.SetFuncItemData(item);
        FreshFunctionUI();
    }

    /// <summary>
    /// Fewer than four picks shows a message. With the purple quality filter and more than four
    /// picks, a confirmation dialog comes first and MergeRune runs only on the right button. Any
    /// other case merges at once.
    /// </summary>
    void IFuwenFunctionSys.OnSynthsisFuwen()
    {
        if( m_synthList.Count < 4 )
        {
            PublicDialogSys.GetInstance().ShowFlashDialog("请选择4个相同品质的符文进行合成");
        }
        else if( m_funcUI.QualityUI.Quality == ERuneQuality.RQ_PURPLE && m_synthList.Count > 4 )
        {
            PublicDialogSys.GetInstance().ShowTextDialog("确定要批量合成史诗品质符文么？", (type, o) =>
            {
                if (type == DialogEventType.RightBtn)
                {
                    MergeRune();
                }
            }, TextDialogType.TwoBtn, 100, false, false, false, false, "确定");
        }
        else
        {
            MergeRune();
        }
    }

    /// <summary>
    /// Sends "explodeRune count id1 … idN" with at most the first 100 picks; for example 130 picks
    /// send 100 IDs and the rest stay in the list.
    /// </summary>
    void IFuwenFunctionSys.OnDecomposeFuwen()
    {
        if( m_synthList.Count > 0 )
        {
            string gmCmd = "explodeRune ";
            int sendCount = m_synthList.Count > 100 ? 100 : m_synthList.Count;
            gmCmd += sendCount.ToString();
            for( int i = 0; i < sendCount; ++i )
            {
                gmCmd += " " + m_synthList[i].ToString();
            }
            EldaRaCore.HandleGMCmd(gmCmd);
        }
        else
        {
            PublicDialogSys.GetInstance().ShowFlashDialog("请选择符文进行分解");
        }
    }

    /// <summary>
    /// Recasts the rune shown on the recast panel after two checks, the max-property check and the
    /// cost check. Each check stops with a flash message.
    /// </summary>
    void IFuwenFunctionSys.OnRecastFuwen()
    {
        int runeID = m_funcUI.RecastUI.m_runeID;
        if( runeID != 0 )
        {
            FuWenSysItemData item = m_dataMgr.GetRuneItemData(runeID);
            int costItemID = 0;
            int costItemNum = 0;
            if (item != null)
            {
                // The cost item and its count depend on the rune's color; if the rune is not
                // found, both stay 0 and the cost check below passes.
                GameClient.game_client_.getRuneRecastCostItem(item.m_color, ref costItemID, ref costItemNum);
            }
            // A different rune than the last previewed one cannot rely on the old preview, so the
            // all-at-max check applies in full.
            if (runeID != m_SelectFuWenID)
            {
                m_CanRecast = false;
            }

            // allMax stays true only when every property of the selected entry has m_value equal
            // to 1.
            bool allMax = true;
            if (functionItemData != null)
            {
                for (int i = 0; i < functionItemData.m_propsList.Count; ++i)
                {
                    if (functionItemData.m_propsList[i].m_value != 1)
                    {
                        allMax = false;
                    }
                }
                if (allMax && !m_CanRecast)
                {
                    PublicDialogSys.GetInstance().ShowFlashDialog("本符文的所有属性都已经达到最大，无法重铸，请选择一个别的符文。");
                    return;
                }
            }

            // Compares the bag count of the cost item with the needed count; for example 2 in the
            // bag against 3 needed stops here.
            int itemCurNum = GameClient.game_client_.item_bag_.getItemCount((ushort)costItemID);
            if (itemCurNum < costItemNum)
            {
                PublicDialogSys.GetInstance().ShowFlashDialog("符文精华不足，可以通过分解无用符文获得符文精华");
                return;
            }

            // Sends "recastRune id"; the result arrives later through HandleRuneRecast.
            string gmCmd = "recastRune " + runeID.ToString();
            EldaRaCore.HandleGMCmd(gmCmd);
        }
        else
        {
            PublicDialogSys.GetInstance().ShowFlashDialog("请选择一个符文");
        }
    }

    /// <summary>
    /// Kills any pending result timer before Destroy so its callback cannot run on the destroyed
    /// UI, then advances the guide.
    /// </summary>
    void IFuwenFunctionSys.OnDestroyFunctionSys()
    {
        if (m_timeID >= 0)
        {
            TimerHelper.KillTimer(m_timeID);
        }
        Destroy();
        GuideSys.GetInstance().ExcuteNextGuide();
    }

    public static FuwenFunctionSys m_functionSys = null;

    /// <summary>
    /// Builds and initializes the instance only on the first call; later calls return it and ignore
    /// dataMgr and handler.
    /// </summary>
    public static FuwenFunctionSys FunctionSys(FuWenSysDataMgr dataMgr, IFuWenHandler handler)
    {
        if (m_functionSys == null)
        {
            m_functionSys = new FuwenFunctionSys(dataMgr);
            m_functionSys.Init(handler);
        }
        return m_functionSys;
    }

    /// <summary>
    /// Binds the UI to this instance and the handler, clears the quality lock and creates the pick
    /// list that the other methods use.
    /// </summary>
    public void Init(IFuWenHandler handler)
    {
        m_funcUI.Init(this,handler);
        m_callBack = handler;

        m_quality = ERuneQuality.RQ_MAX;
        m_synthList = new List<int>();
    }

    /// <summary>
    /// Stops every coroutine on EldaRaCore, so a pending Fresh cannot run against the nulled UI.
    /// Clearing the static field lets FunctionSys build a new instance.
    /// </summary>
    public void Destroy()
    {
        EldaRaCore.GetIntance().StopAllCoroutine();
        m_funcUI.Destroy();
        m_funcUI = null;
        m_synthList.Clear();
        m_synthList = null;
        m_functionSys = null;
    }

    public void Update(double time)
    {
    }

    /// <summary>
    /// Resets the timer handle, the picks and the quality lock, then switches the UI to the mode.
    /// Equipped runes and the bag are reloaded for the card before the list is built.
    /// </summary>
    public void Show( int cardID, EFuwenFuncType type )
    {
        m_timeID = -1;
        m_show = true;
        m_cardId = cardID;
        m_synthList.Clear();
        m_funcType = type;
        m_quality = ERuneQuality.RQ_MAX;

        m_funcUI.Show(type);

        // The quality filter is only visible in decompose and synthesis.
        m_funcUI.QualityUI.SetUIActive(type == EFuwenFuncType.Decompose || type == EFuwenFuncType.Synthesis);

        m_dataMgr.GetEquipedItems(cardID);
        m_dataMgr.FreshFuWenBag();

        if( type == EFuwenFuncType.Synthesis )
        {
            // Synthesis passes false with RQ_RED and decompose passes true with RQ_MAX;
            // ExchangeItemData also drops red runes in synthesis.
            m_funcUI.QualityUI.SetToggleActive(false, (int)ERuneQuality.RQ_RED);
        }
        else if( EFuwenFuncType.Decompose == type )
        {
            m_funcUI.QualityUI.SetToggleActive(true, (int)ERuneQuality.RQ_MAX);
        }

        if (EFuwenFuncType.Synthesis == type)
        {
            // Synthesis and decompose list normal runes; strengthen and recast list upgrade runes.
            List<FuWenSysItemData> itemList = m_dataMgr.GetItemDataList((int)EItemType.ItemType_NormalRune, ERuneSlot.RS_LENGTH);
            m_itemList = ExchangeItemData(itemList);
        }
        else if( EFuwenFuncType.Strengthen == type )
        {
            List<FuWenSysItemData> itemList = m_dataMgr.GetItemDataList((int)EItemType.ItemType_UpgradeRune, ERuneSlot.RS_LENGTH);
            m_itemList = ExchangeItemData(itemList);
            int coin = (int)GameClient.game_client_.player_.coin_;
            // The strengthen panel starts with no rune and zero cost, showing only the player's
            // coin.
            m_funcUI.StrengthUI.SetStrengthData(null, 0, coin, true);
        }
        else if( EFuwenFuncType.Decompose == type )
        {
            List<FuWenSysItemData> itemList = m_dataMgr.GetItemDataList((int)EItemType.ItemType_NormalRune, ERuneSlot.RS_LENGTH);
            m_itemList = ExchangeItemData(itemList);
        }else if(type == EFuwenFuncType.Recast)
        {
            List<FuWenSysItemData> itemList = m_dataMgr.GetItemDataList((int)EItemType.ItemType_UpgradeRune, ERuneSlot.RS_LENGTH);
            m_itemList = ExchangeItemData(itemList);
            m_funcUI.RecastUI.SetCostValue("0");
        }

        FreshBagAndInfoUI();
    }

    /// <summary>
    /// Chooses what the info panel shows, in this order. First comes m_SelectFuWenID if it is among
    /// the picks, then m_EquipedFuWenID if it is nonzero, then the first entry, and otherwise
    /// nothing.
    /// </summary>
    public void FreshBagAndInfoUI()
    {
        if( m_show )
        {
            m_dataMgr.GetEquipedItems(m_cardId);
            m_dataMgr.FreshFuWenBag();

            m_funcUI.BagUI.SetFuwenFuncList(m_itemList);
            m_funcUI.BagUI.Reset();
            if (m_synthList.Contains(m_SelectFuWenID))
            {
                for (int i = 0; i < m_itemList.Count; ++i)
                {
                    if (m_itemList[i].m_fuwenID == m_SelectFuWenID)
                    {
                        m_funcUI.InfoUI.SetFuncItemData(m_itemList[i]);
                    }
                }
                SetPropList(m_SelectFuWenID);
            }
            else if (m_itemList.Count > 0)
            {
                if( m_EquipedFuWenID != 0)
                {
                    for(int i = 0;i < m_itemList.Count;++i)
                    {
                        if(m_itemList[i].m_fuwenID == m_EquipedFuWenID)
                        {
                            m_funcUI.InfoUI.SetFuncItemData(m_itemList[i]);
                        }
                    }

                    // In decompose the info entry is updated but the property list is not redrawn
                    // for the tracked pick.
                    if (EFuwenFuncType.Decompose != m_funcType)
                    {
                        SetPropList(m_EquipedFuWenID);
                    }
                }
                else
                {
                    m_funcUI.InfoUI.SetFuncItemData(m_itemList[0]);
                    SetPropList(m_itemList[0].m_fuwenID);
                }
            }
            else
            {
                m_funcUI.InfoUI.SetFuncItemData(null);
            }
        }

        // The tweens run even while hidden, and play in the shown state only when the list has
        // entries.
        m_funcUI.BagUI.PlayTween(m_itemList.Count > 0);
        m_funcUI.InfoUI.PlayTween(m_itemList.Count > 0);
    }

    /// <summary>
    /// In synthesis and decompose, equipped runes are removed before the list is rebuilt; other
    /// modes keep the given list. The quality toggles are then reset.
    /// </summary>
    public void Filtrate( List<FuWenSysItemData> itemList )
    {
        List<FuWenSysItemData> newItemList = null;
        if( EFuwenFuncType.Synthesis == m_funcType || EFuwenFuncType.Decompose == m_funcType )
        {
            newItemList = new List<FuWenSysItemData>();
            for( int i = 0; i < itemList.Count; ++i )
            {
                if( itemList [i].m_fuWenEquip )
                    continue;
                newItemList.Add( itemList [i] );
            }
        }
        else
        {
            newItemList = itemList;
        }
        m_itemList = ExchangeItemData(newItemList);
        FreshBagAndInfoUI();
        m_funcUI.QualityUI.ResetToggle();
    }

    /// <summary>
    /// Marks the panel hidden so later result refreshes skip the data reload.
    /// </summary>
    public void Hide()
    {
        m_show = false;
        m_funcUI.Hide();
    }

    public FuwenFunctionStrengthUI GetStrengthUI()
    {
        return m_funcUI.StrengthUI;
    }

    /// <summary>
    /// The cost comes from the strengthen table row for the rune's level, and is 0 when that row is
    /// missing; nothing is drawn when the rune is not found.
    /// </summary>
    private void SetStrengthData(int runeID)
    {
        FuWenSysItemData item = m_dataMgr.GetRuneItemData(runeID);
        if (item != null)
        {
            SFuwenStrengthenData data = GameClient.game_client_.getRuneStrengthenData(item.m_level);

            int costNum = data == null ? 0 : data.cost_num_;
            int coin = (int)GameClient.game_client_.player_.coin_;
            m_funcUI.StrengthUI.SetStrengthData(item, costNum, coin, true);
        }
    }

    private void SetDecomposeData(int runeID)
    {
        FuWenSysItemData item = m_dataMgr.GetRuneItemData(runeID);
        m_funcUI.DecomposeUI.SetData(item, false);
    }

    /// <summary>
    /// Fills the recast panel with the rune and a "have/need" label, for example "3/5", then
    /// advances the guide.
    /// </summary>
    private void SetRecastData(int runeID)
    {
        FuWenSysItemData item = m_dataMgr.GetRuneItemData(runeID);
        int costItemID = 0;
        int costItemNum = m_dataMgr.SetRecastCostValue(item, ref costItemID);
        int itemCurNum = m_dataMgr.m_ItemNum;
        string recastCostItemNum = string.Format("{0}/{1}", itemCurNum.ToString(), costItemNum.ToString());
        m_funcUI.RecastUI.SetData(item, recastCostItemNum);
        GuideSys.GetInstance().ExcuteNextGuide();
    }

    /// <summary>
    /// Single merges use "newMergeRune" and batches over four use "newMergeRunes". The count is
    /// capped, then cut down to whole groups of four.
    /// </summary>
    private void MergeRune()
    {
        string gmCmd = "newMergeRune ";
        if( m_synthList.Count > 4 )
        {
            gmCmd = "newMergeRunes ";
        }

        // The cap comes from a global variable; for example a cap of 10 with 12 picks gives
        // sendCount 10, mod 2, and 8 IDs sent.
        int spcialValue = (int)GameClient.game_client_.getGlobalVar("GV_RuneExplodeNumMax");
        int sendCount = m_synthList.Count > spcialValue ? spcialValue : m_synthList.Count;
        // Keeps only a whole number of four-rune groups: with 11 selected and a cap of 20,
        // sendCount is 11, mod is 3, and 8 ids are sent.
        int mod = sendCount % 4;
        if( mod != 0 )
        {
            sendCount -= mod;
        }

        gmCmd += sendCount.ToString();
        for( int i = 0; i < sendCount; ++i )
        {
            gmCmd += " " + m_synthList[i].ToString();
        }

        EldaRaCore.HandleGMCmd(gmCmd);
    }

    /// <summary>
    /// Returns true when the rune's main property value has reached the top of the range for its
    /// color and property index; false when the range lookup fails.
    /// </summary>
    private bool CheckIsMaxProp( FuWenSysItemData itemData, RuneProp prop )
    {
        float min = 0;
        float max = 0;

        bool success = GameClient.game_client_.getRunePropRange(itemData.m_color, itemData.main_prop_.prop_index_, ref min, ref max);
        if( success )
        {
            if (itemData.main_prop_.value_ >= max)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Exists only to refresh the bag and info panel, which also replays their tweens.
    /// </summary>
    public void PlayTween()
    {
        FreshBagAndInfoUI();
    }

    /// <summary>
    /// Takes the pick at index num, or 0 when num is out of range; with picks [7, 9], num 1 gives 9
    /// and num 5 gives 0.
    /// </summary>
    public void SetSelectFuWen(int num)
    {
        m_SelectFuWenID = 0;
        for (int i = 0; i < m_synthList.Count; ++i)
        {
            if (i == num)
            {
                m_SelectFuWenID = m_synthList[i];
                break;
            }
        }
    }

    /// <summary>
    /// Wraps each rune and marks the source index 0 as selected. In synthesis red runes are left
    /// out, so a red first rune leaves no wrapper selected. The check flag is set on every wrapper,
    /// which lets OnToggleChange and Fresh treat a filtered list as fully picked.
    /// </summary>
    private List<FuwenFunctionItemData> ExchangeItemData( List<FuWenSysItemData> list, bool check = false )
    {
        List<FuwenFunctionItemData> newList = new List<FuwenFunctionItemData>();
        for ( int i = 0; i < list.Count; ++i )
        {
            FuwenFunctionItemData itemData = new FuwenFunctionItemData(list [i]);
            itemData.m_selection = (i == 0);
            itemData.m_check = check;
            if( EFuwenFuncType.Synthesis == m_funcType )
            {
                if( list [i].m_quality != ERuneQuality.RQ_RED )
                {
                    newList.Add(itemData);
                }
            }
            else
            {
                newList.Add(itemData);
            }
        }

        return newList;
    }

    /// <summary>
    /// GetFuWenProps returns the fixed properties and fills the base properties through ref;
    /// GetRuneName returns the suit name and fills the prefix and color names the same way.
    /// </summary>
    private void SetPropList( int runeID)
    {
        List<FuWenPropData> baseProps = new List<FuWenPropData>();
        List<FuWenPropData> fixProps = m_dataMgr.GetFuWenProps(runeID, false, ref baseProps);

        string prefixName = string.Empty;
        string colorName = string.Empty;
        string suitName = m_dataMgr.GetRuneName(runeID, ref prefixName, ref colorName);

        m_funcUI.InfoUI.SetPropListUI(suitName, prefixName, colorName, fixProps, baseProps);
    }

    /// <summary>
    /// Only synthesis and decompose have a panel driven by the picks; strengthen and recast are
    /// left as they are.
    /// </summary>
    private void FreshFunctionUI()
    {
        if (EFuwenFuncType.Synthesis == m_funcType)
        {
            OnFreshSynthSisUI();
        }
        else if (EFuwenFuncType.Decompose == m_funcType)
        {
            if (m_synthList.Count == 0)
            {
                m_funcUI.DecomposeUI.SetData(null, false);
            }
            else if (m_synthList.Count == 1)
            {
                FuWenSysItemData item = m_dataMgr.GetRuneItemData(m_synthList[0]);
                m_funcUI.DecomposeUI.SetData(item, false);
            }
            else
            {
                m_funcUI.DecomposeUI.SetData(null, true);
            }
        }
    }

    /// <summary>
    /// Looks up each picked ID and passes the results in pick order, including any null lookups,
    /// then clears the top slot.
    /// </summary>
    private void OnFreshSynthSisUI()
    {
        List<FuWenSysItemData> dataList = new List<FuWenSysItemData>();
        for (int i = 0; i < m_synthList.Count; ++i)
        {
            FuWenSysItemData data = m_dataMgr.GetRuneItemData(m_synthList[i]);
            dataList.Add(data);
        }

        m_funcUI.SynthsisUI.SetSelectFuwenData(dataList);
        m_funcUI.SynthsisUI.SetTopFuwenData(null);
    }

    #region 符文合成结果处理
    /// <summary>
    /// Shows the single-merge result, where result is the new rune's ID. Picks and check marks are
    /// cleared at once; the list is rebuilt 1.4 seconds later by Fresh, after the result animation.
    /// </summary>
    public void HandleRuneNewMerge(int cardID, int result)
    {
        //result为0表示合成失败
		bool isSucess = result != 0;

        m_synthList.Clear();

        m_dataMgr.GetEquipedItems(cardID);
        m_dataMgr.FreshFuWenBag();

        FuWenSysItemData itemData = m_dataMgr.GetRuneItemData(result);

        bool isNew = false;

        List<FuWenSysItemData> allRunes = m_dataMgr.GetItemDataList((int)EItemType.ItemType_NormalRune, ERuneSlot.RS_LENGTH);
        for (int i = 0; i < allRunes.Count; ++i)
        {
            allRunes[i].m_checkMark = false;
        }

        m_funcUI.SynthsisUI.ShowSynthResult(isSucess, itemData, isNew);
        EldaRaCore.GetIntance().StartCoroutine(Fresh());
        PubMethod.PlaySound("Sound_GetReward");
    }

    /// <summary>
    /// Each merge consumes four runes and failures are merges without a new rune; for example
    /// merge_num 5 with 3 new runes gives 20 consumed, 3 successes and 2 failures. With no new
    /// runes only a flash message is shown; otherwise the reward pages begin.
    /// </summary>
    public void HandleRuneNewMerges(int cardID, int merge_num, List<int> new_runes)
    {
        m_dataMgr.GetEquipedItems(cardID);
        m_dataMgr.FreshFuWenBag();

        int consumeNum = merge_num * 4;
        int failNum = merge_num - new_runes.Count;
        m_tips = string.Format("本次合成共消耗符文{0}个,成功{1}次，失败{2}次。", consumeNum.ToString(), new_runes.Count.ToString(), failNum.ToString());

        if (new_runes.Count == 0)
        {
            PublicDialogSys.GetInstance().ShowFlashDialog(m_tips);
        }
        else
        {
            m_newRunes = m_dataMgr.GetRunesById(new_runes);
            for (int i = 0; i < m_newRunes.Count; ++i)
                m_newRunes[i].m_isNew = true;
			
            m_curIndex = 0;
            ShowRewardDialog(true);
        }

        List<FuWenSysItemData> allRunes = m_dataMgr.GetItemDataList((int)EItemType.ItemType_NormalRune, ERuneSlot.RS_LENGTH);
        for (int i = 0; i < allRunes.Count; ++i)
        {
            allRunes[i].m_checkMark = false;
        }

        EldaRaCore.GetIntance().StartCoroutine(Fresh());

        // m_itemList is still the list from before the merge here, because Fresh rebuilds it only
        // after its delay.
        if (m_itemList.Count > 0)
        {
            m_funcUI.InfoUI.SetFuncItemData(m_itemList[0]);
            SetPropList(m_itemList[0].m_fuwenID);
        }
        else
        {
            m_funcUI.InfoUI.SetFuncItemData(null);
        }

        PubMethod.PlaySound("Sound_GetReward");
        GuideSys.GetInstance().ExcuteNextGuide();
    }

    /// <summary>
    /// Waits 1.4 seconds, reloads the runes, applies the quality filter and ticks every entry
    /// unless the filter is RQ_MAX. It then redraws and shows the filter again, and finally stops
    /// every coroutine on EldaRaCore.
    /// </summary>
    IEnumerator<WaitForSeconds> Fresh()
    {
        yield return new WaitForSeconds(1.4f);

        m_dataMgr.GetEquipedItems(m_cardId);
        m_dataMgr.FreshFuWenBag();

        ERuneQuality quality = m_funcUI.QualityUI.Quality;
        List<FuWenSysItemData> runeList = m_dataMgr.GetItemDataList((int)EItemType.ItemType_NormalRune, ERuneSlot.RS_LENGTH);
        if (runeList != null)
        {
            runeList = m_dataMgr.GetQualityDataList(runeList, quality);
            if (runeList != null)
            {
                m_itemList = ExchangeItemData(runeList, quality != ERuneQuality.RQ_MAX);
            }

            FreshBagAndInfoUI();
            m_funcUI.QualityUI.SetUIActive(true);
        }
        EldaRaCore.GetIntance().StopAllCoroutine();
    }

    /// <summary>
    /// Shows up to ten new runes per page. Closing a page calls back for the next page without
    /// animation. For example 23 runes give pages of 10, 10 and 3; after the last page the
    /// new-flags are cleared and the list emptied, so the next callback returns at once.
    /// </summary>
    private void ShowRewardDialog( bool playAnim )
    {
        if (m_newRunes.Count == 0)
        { 
            return;
        }

        List<FuWenSysItemData> showRuneList = new List<FuWenSysItemData>();

        int showCount = (m_newRunes.Count - m_curIndex) >= 10 ? 10 : (m_newRunes.Count - m_curIndex);
        int index = m_curIndex;
        for (int i = 0; i < showCount; ++i)
        {
            if (index + i >= m_newRunes.Count)
                break;

            showRuneList.Add(m_newRunes[index + i]);
            ++m_curIndex;
        }

        RewardBoxDialogUIMgr.GetInstance().ShowDialog(showRuneList, playAnim, ()=> {
            ShowRewardDialog(false);
        });

        RewardBoxDialogUIMgr.GetInstance().SetTips(m_tips);

        if (m_curIndex >= m_newRunes.Count)
        {
            for (int i = 0; i < m_newRunes.Count; ++i)
            {
                m_newRunes[i].m_isNew = false;
                m_newRunes[i].m_showName = false;
            }
        }

        if (m_curIndex >= m_newRunes.Count)
        {
            m_newRunes.Clear();
        }
    }
    #endregion

    #region 符文强化结果处理
    /// <summary>
    /// Applies a strengthen result. isSuccess 1 is a success. When isSuccess is negative, the level
    /// to compare against comes from the stored rune rather than the new level. A fail type equal
    /// to the absolute value is kept when that value is within the level; otherwise it becomes -1
    /// and the stones and toggles are reset. For example, level 5 with -3 gives type 3 and with -8
    /// gives -1.
    /// </summary>
    public void HandleRuneInstStrengthenCmd(int strCardID, int rune_id, byte level, byte color, int isSuccess)
    {
        int raLevel = level;
        if(isSuccess < 0)
        {
            raLevel = m_dataMgr.GetRuneItemData(rune_id).m_level;
        }
        FuWenSysItemData itemData = m_dataMgr.GetRuneItemData(rune_id);
        if( itemData == null )
        {
            return;
        }

        // Refreshes the card that wears the rune, or the given card when the rune is in the bag.
        int cardID = itemData.m_fuWenEquip? itemData.m_cardID : strCardID;

        m_dataMgr.GetEquipedItems(cardID);
        m_dataMgr.FreshFuWenBag();

        List<FuWenPropData> baseProps = new List<FuWenPropData>();
        List<FuWenPropData> fixProps = m_dataMgr.GetFuWenProps(rune_id, true, ref baseProps);
        if (fixProps == null)
            return;

        FuWenSysItemData selectItem = m_dataMgr.GetRuneItemData(rune_id);
        if( selectItem == null )
        {
            return;
        }

        // Previews the next level: each fixed property gains a green "(+x)" suffix, with x = value
        // × (improve_factor − 1); value 10 and factor 1.15 give "(+1.50)".
        SFuwenStrengthenData strengthData = GameClient.game_client_.getRuneStrengthenData(selectItem.m_level + 1);
        for(int i = 0; i < fixProps.Count; ++i)
        {
            if( fixProps[i].m_propData != null && strengthData != null )
            {
                float change = fixProps[i].m_propData.value_ * (strengthData.improve_factor_ - 1);
                fixProps[i].m_propValue += string.Format("[5aff7d]{1}{0})", change.ToString("F2"), "(+");
            }
        }

        SFuwenStrengthenData nextStrenthData = GameClient.game_client_.getRuneStrengthenData(selectItem.m_level);
        int costNum = nextStrenthData == null ? 0 : nextStrenthData.cost_num_;
        int coin = (int)GameClient.game_client_.player_.coin_;

        string oldPropCnt = string.Empty;
        string newPropCnt = string.Empty;

        int strFailType = -2;

        if (UnityEngine.Mathf.Abs(isSuccess) <= raLevel)
            strFailType = System.Math.Abs(isSuccess);

        if (UnityEngine.Mathf.Abs(isSuccess) > raLevel)
        {
            strFailType = -1;
            m_funcUI.StrengthUI.ResetItem();
            m_funcUI.StrengthUI.ResetToggleValue();
        }

        // Except after a -1 reset, the stones are re-added for the next attempt when their toggles
        // are on.
        if(strFailType != -1)
        {
            if (m_funcUI.StrengthUI.GetProectToggleValue())
                m_callBack.OnAutoAddProtectItem((int)GameClient.EItemConfigType.EICT_ProStone, true);
            if (m_funcUI.StrengthUI.GetSuccessToggleValue())
                m_callBack.OnAutoAddSuccessItem((int)GameClient.EItemConfigType.EICT_UpStone, true);
        }

        // 强化成功
        if (isSuccess == 1 )
        {            
            // During a ten-times run successes are counted and the combat value popup is skipped;
            // otherwise it appears for equipped runes.
            if(m_tenStrength)
            {
                ++m_successTiems;
            }

            if(!string.IsNullOrEmpty(itemData.m_equipCardName) && !m_tenStrength)
            {
                ShowFightValueChangeUI(cardID);
            }
        }

        m_strengthFalieType = strFailType;
        m_strengthItemData = selectItem;

        // The level from the result is written onto the rune before the panel is redrawn.
        // AnimEndCall rebuilds the list once the result animation ends.
        selectItem.m_level = level;
        m_funcUI.StrengthUI.SetStrengthData(selectItem, costNum, coin, false);
        m_funcUI.StrengthUI.ShowSynthResult(isSuccess == 1, strFailType, AnimEndCall);

        if (strFailType == -1)
        {
            for (int i = 0; i < m_itemList.Count; ++i)
            {
                if (m_itemList [i].m_selection)
                {
                    m_funcUI.InfoUI.SetFuncItemData(m_itemList [i]);
                    SetPropList(m_itemList [i].m_fuwenID);
                }
            }
        }
    }

    /// <summary>
    /// Rebuilds the upgrade rune list after the strengthen animation. On -1 the strengthened rune's
    /// first match is removed and the first entry is shown. Selection is then reassigned by the
    /// rune's ID, and the info panel follows it when the rune is still listed.
    /// </summary>
    private void AnimEndCall()
    { 
        List<FuWenSysItemData> allRunes = m_dataMgr.GetItemDataList((int)GameClient.EItemType.ItemType_UpgradeRune, ERuneSlot.RS_LENGTH);
        if (m_strengthFalieType == -1)
        {
            for (int i = 0; i < allRunes.Count; ++i)
            {
                if (allRunes[i].m_fuWenID == m_strengthItemData.m_fuWenID)
                {
                    allRunes.RemoveAt(i);
                    break;
                }
            }
        }
        m_itemList = ExchangeItemData(allRunes);

        if (m_strengthFalieType == -1 && m_itemList.Count > 0)
        {
            m_funcUI.InfoUI.SetFuncItemData(m_itemList[0]);
            SetPropList(m_itemList[0].m_fuwenID);
        }

        for (int i = 0; i < m_itemList.Count; ++i)
        {
            m_itemList[i].m_selection = m_itemList[i].m_fuwenID == m_strengthItemData.m_fuWenID;
            if (m_itemList[i].m_fuwenID == m_strengthItemData.m_fuWenID)
            {
                m_funcUI.InfoUI.SetFuncItemData(m_itemList[i]);
                SetPropList(m_itemList[i].m_fuwenID);
            }
        }
        m_funcUI.BagUI.SetFuwenFuncList(m_itemList);
    }

    /// <summary>
    /// A fightNum of 0 means the recorded baseline is used; the popup shows only when the current
    /// value differs from it.
    /// </summary>
    public void ShowFightValueChangeUI( int cardID, int fightNum = 0)
    {
        int currFightNum = GameClient.game_client_.getUnitZhanLi(cardID);
        int fNum = fightNum == 0 ? m_recordFightNum : fightNum;
        if (currFightNum != fNum)
        {
            m_callBack.ShowFightValue( fNum, currFightNum, 1.2f, fNum, false);
        }
    }
    #endregion

    #region 符文分解结果处理
    /// <summary>
    /// Timer callback 1.2 seconds after a decompose result: it ends the animation, clears the picks
    /// and shows the rewards. It then reloads the runes, clears check marks and reapplies the
    /// quality filter through OnToggleChange.
    /// </summary>
    private void SetExplode()
    {
        m_funcUI.InfoUI.SetFuncItemData(functionItemData);
        if(m_timeID >= 0)
        {
            TimerHelper.KillTimer(m_timeID);
        }

        m_funcUI.DecomposeUI.EndAnim();
        m_synthList.Clear();
        List<PlayerReward> serverReward = new List<PlayerReward>();
        // The reward lists are read in parallel and stop at the first zero ID; ids [5, 8, 0, 3]
        // give two rewards.
        for (int i = 0; i < m_ids.Count; ++i)
        {
            if (m_ids[i] == 0)
            {
                break;
            }
            PlayerReward reward = new PlayerReward();
            reward.reward_count_ = m_nums[i];
            reward.reward_type_ = (int)GameClient.ERewardType.ERewardType_Item;
            reward.reward_id_ = m_ids[i];
            serverReward.Add(reward);
        }

        RewardBoxDialogUIMgr.GetInstance().ShowDialog(serverReward, true, null, "Plan1", false, false);

        m_dataMgr.GetEquipedItems(m_cardId);
        m_dataMgr.FreshFuWenBag();
        List<FuWenSysItemData> allRunes = m_dataMgr.GetItemDataList((int)EItemType.ItemType_NormalRune, ERuneSlot.RS_LENGTH);
        for (int i = 0; i < allRunes.Count; ++i)
        {
            allRunes[i].m_checkMark = false;
        }

        ((IFuwenFunctionSys)this).OnToggleChange();
    }
    /// <summary>
    /// Stores the rewards for SetExplode and schedules it after the decompose animation starts.
    /// </summary>
    public void HandleRuneExplode(List<int> ids, List<int> nums)
    {
        m_ids = ids;
        m_nums = nums;

        m_funcUI.DecomposeUI.PlayAnim();
        m_timeID = TimerHelper.SetTimer(SetExplode, 1.2f);
        PubMethod.PlaySound("Sound_Player_StarUp");
    }

    /// <summary>
    /// Rebuilds the normal rune list for the chosen quality. With a specific quality every entry is
    /// ticked, so synthesis and decompose pick all of them; with RQ_MAX nothing is picked.
    /// </summary>
    void IFuwenFunctionSys.OnToggleChange()
    {
        m_synthList.Clear();

        ERuneQuality quality = m_funcUI.QualityUI.Quality;
        m_quality = quality;
        List<FuWenSysItemData> itemList = m_dataMgr.GetItemDataList((int)EItemType.ItemType_NormalRune, ERuneSlot.RS_LENGTH);
        if (itemList != null)
        {
            itemList = m_dataMgr.GetQualityDataList(itemList, quality);
            if (itemList != null)
            {
                m_itemList = ExchangeItemData(itemList, quality != ERuneQuality.RQ_MAX);
                if (EFuwenFuncType.Synthesis == m_funcType)
                {
                    for (int i = 0; i < m_itemList.Count; ++i)
                    {
                        if (m_itemList[i].m_check)
                        {
                            m_synthList.Add(m_itemList[i].m_fuwenID);
                        }
                    }
                }
                else if (EFuwenFuncType.Decompose == m_funcType)
                {
                    if (m_itemList.Count > 0)
                    {
                        m_funcUI.InfoUI.SetFuncItemData(m_itemList[0]);
                        SetPropList(m_itemList[0].m_fuwenID);
                        for (int i = 0; i < m_itemList.Count; ++i)
                        {
                            if (m_itemList[i].m_check)
                            {
                                m_synthList.Add(m_itemList[i].m_fuwenID);
                            }
                        }
                    }
                    else
                    {
                        m_funcUI.InfoUI.SetFuncItemData(null);
                    }
                }

                // Whatever the mode, the info panel ends on the first entry or nothing, then the
                // mode panel and the bag are refreshed.
                m_funcUI.BagUI.SetFuwenFuncList(m_itemList);
                if (m_itemList.Count > 0)
                {
                    m_funcUI.InfoUI.SetFuncItemData(m_itemList[0]);
                    SetPropList(m_itemList[0].m_fuwenID);
                }
                else
                {
                    m_funcUI.InfoUI.SetFuncItemData(null);
                }
                FreshFunctionUI();
                FreshBagAndInfoUI();
            }
        }
    }

    #endregion

    #region 符文重铸结果处理
    /// <summary>
    /// Stores the recast result. If the result panel is already open for this same rune, the cost
    /// label is updated and the repeat effect plays with a 2-second delay. Otherwise the first
    /// animation plays with a 1.5-second delay. Both paths end in SetRecastData.
    /// </summary>
    public void HandleRuneRecast(int rune_id, List<int> props, List<float> values)
    {
        m_rune_id = rune_id;
        m_props = props;
        m_values = values;

        if (m_funcUI.RecastUI.ResultUI.Active && m_dataMgr.m_RecastRuneID == m_rune_id)
        {
            FuWenSysItemData itemData = m_dataMgr.GetRuneItemData(m_rune_id);
            if (itemData == null)
            {
                return;
            }

            int costItemID = 0;
            int costItemConfigNum = m_dataMgr.SetRecastCostValue(itemData, ref costItemID);
            int costItemNum = m_dataMgr.m_ItemNum;
            string costContent = string.Format("{0}/{1}", costItemNum.ToString(), costItemConfigNum.ToString());
            m_funcUI.RecastUI.SetCostValue(costContent);
            
            m_funcUI.RecastUI.ResultUI.ShowAgainEffect();
            m_timeID = TimerHelper.SetTimer(SetRecastData, 2f);
        }
        else
        {
            m_funcUI.RecastUI.PlayerAnim();
            m_timeID = TimerHelper.SetTimer(SetRecastData, 1.5f);
        }

        PubMethod.PlaySound("Sound_Player_StarUp");
    }

    private void ReCastButtonEnable()
    {
        m_funcUI.RecastUI.ResultUI.ReCastBtnEnable();
    }

    /// <summary>
    /// Builds the recast preview once the animation ends. The left side (1) shows the current
    /// properties and the right side (2) a copy with the new values. m_SelectFuWenID and
    /// m_CanRecast are then recorded for the next OnRecastFuwen.
    /// </summary>
    private void SetRecastData()
    {
        if(m_timeID >= 0)
        {
            TimerHelper.KillTimer(m_timeID);
        }

        m_funcUI.RecastUI.EndAnim();

        ReCastButtonEnable();

        RuneInst runeInst = GameClient.game_client_.rune_bag_.GetRuneInst(m_rune_id);

        if (runeInst == null)
        {
            return;
        }

        FuWenSysItemData oldRuneModel = m_dataMgr.GetRuneItemData(m_rune_id);
        if (oldRuneModel == null)
        {
            return;
        }

        if (functionItemData == null)
        {
            return;
        }

        // The result panel's cost label is fixed at "0/0".
        string recastCostItemNum = "0/0";
        m_funcUI.RecastUI.ResultUI.SetActive(true);
        m_funcUI.RecastUI.ResultUI.SetData( functionItemData, recastCostItemNum );

        string prefixName = string.Empty;
        string colorName = string.Empty;
        string suitName = m_dataMgr.GetRuneName(m_rune_id, ref prefixName, ref colorName);

        m_funcUI.RecastUI.ResultUI.SetPropListUI(1, suitName, prefixName, colorName, functionItemData.m_propsList, functionItemData.m_suitList);

        // Works on a copy so the new values never touch the rune held in the bag.
        RuneInst newInst = NewRuneInst(runeInst);

        if (m_props == null || newInst.main_prop_ == null || newInst.append_prop_ == null || m_values == null)
        {
            return;
        }


        // Each returned property index overwrites every matching main, prefix or appended property
        // of the copy with the value at the same position.
        for(int i = 0;i < m_props.Count;++i)
        {
            if(newInst.main_prop_.prop_index_ == m_props[i])
            {
                 newInst.main_prop_.value_ = m_values[i];
            }
            if (newInst.prefix_prop_ != null && newInst.prefix_prop_.prop_index_ == m_props[i])
            {
                newInst.prefix_prop_.value_ = m_values[i];
            }
            for( int j = 0;j < newInst.append_prop_.Count;++j)
            {
                if (newInst.append_prop_[j].prop_index_ == m_props[i])
                {
                    newInst.append_prop_[j].value_ = m_values[i];
                }
            }
        }

        FuWenSysItemData itemData = new FuWenSysItemData(newInst, oldRuneModel.m_fuWenEquip, oldRuneModel.m_equipCardName, string.Empty, colorName, string.Empty);

        List<FuWenPropData> newBaseProp = new List<FuWenPropData>((functionItemData.m_propsList));

        List<FuWenPropData> newSuitProp = new List<FuWenPropData>();

        newBaseProp = FuWenSysDataMgr.GetFuWenProps(itemData, false, ref newSuitProp);

        m_funcUI.RecastUI.ResultUI.SetPropListUI(2, suitName, prefixName, colorName, newBaseProp, newSuitProp);

        m_SelectFuWenID = itemData.m_fuWenID;

        m_CanRecast = false;

        // The rune can be recast again while any previewed property has m_value other than 1.
        for (int i = 0; i < newBaseProp.Count; ++i)
        {
            if (newBaseProp[i].m_value != 1)
            {
                m_CanRecast = true;
                break;
            }
        }
    }

    /// <summary>
    /// After a recast choice is confirmed, hides the result panel and rebuilds the upgrade rune
    /// list. The rune with this ID becomes the remembered entry shown in the info panel.
    /// </summary>
    public void HandleRuneRecastSelect(int rune_id)
    {
        m_dataMgr.GetEquipedItems(m_cardId);
        m_dataMgr.FreshFuWenBag();

        m_funcUI.RecastUI.ResultUI.SetActive(false);

        List<FuWenSysItemData> itemList = m_dataMgr.GetItemDataList((int)EItemType.ItemType_UpgradeRune, ERuneSlot.RS_LENGTH);
        m_itemList = ExchangeItemData(itemList);
        for(int i = 0;i < m_itemList.Count;++i)
        {
            if(m_itemList[i].m_fuwenID == rune_id)
            {
                functionItemData = m_itemList[i];
                m_funcUI.InfoUI.SetFuncItemData(m_itemList[i]);
                SetPropList(m_itemList[i].m_fuwenID);
                break;
            }
        }
    }

    /// <summary>
    /// Copies the scalar fields and builds new RuneProp objects and a new append list, so writing
    /// values into the copy leaves the source objects unchanged.
    /// </summary>
    private RuneInst NewRuneInst(RuneInst inst)
    {
        RuneInst newInst = new RuneInst();

        newInst.color_ = inst.color_;

        newInst.level_ = inst.level_;
        newInst.prefix_id_ = inst.prefix_id_;
        newInst.number_ = inst.number_;
        newInst.suit_ = inst.suit_;
        newInst.merge_flag_ = inst.merge_flag_;
        newInst.inst_id_ = inst.inst_id_;
        newInst.gen_timer_ = inst.gen_timer_;

        newInst.main_prop_ = new GameClient.RuneProp(inst.main_prop_);
        if (inst.prefix_prop_ != null)
        {
            newInst.prefix_prop_ = new GameClient.RuneProp(inst.prefix_prop_);
        }
        else
        {
            newInst.prefix_prop_ = null;
        }

        newInst.append_prop_ = new List<GameClient.RuneProp>();

        for (int i = 0; i < inst.append_prop_.Count; ++i)
        {
            GameClient.RuneProp prop = new GameClient.RuneProp(inst.append_prop_[i]);
            newInst.append_prop_.Add(prop);
        }

        return newInst;
    }

    #endregion
}
