/*
 * Drives an item detail dialog with a nested crafting view. It builds display data from the item
 * tables and the player's bag, passes that data to EquipSynthesisDialogUI, and handles the events
 * the UI sends back through OnUIEvent. Clicking a material opens a breadcrumb of top boxes whose
 * item ids are kept in m_itemIDStack. m_pathItemSId and m_equipSynthesisSId decide whether
 * RefreshDialog shows an acquisition-path panel, a recipe panel or only the main panel, and
 * nothing is drawn until ShowDialog with arguments sets a nonzero main item. One-key synthesis
 * walks the recipe tree into m_oneKeySynthStack and m_fatherChildDic and sends a command;
 * OneKeySynthHandle then replays the tree one node per particle timer while m_isSynth blocks other
 * input.
 */
using UnityEngine;
using System;
using ProtoBuf;
using System.Collections;
using Protocol;
using System.Collections.Generic;
/// <summary>
/// Owns the instanced dialog object; DestroyDialog releases it together with the UI wrapper, and
/// after that the instance can no longer be shown.
/// </summary>
public class EquipSynthesisDialog
{
    private const string m_topDragBoxName = "CardInfoSys/EquipSynthesisTopDragBox";
    private const string m_dialogName = "CardInfoSys/EquipSynthesisDialog";
    /// <summary>
    /// Clip played forward when a sub panel opens, and in reverse when RefreshDialog falls back to
    /// the main panel.
    /// </summary>
    private const string m_animationName = "EquipSynthesisDialog_Animation";
    /// <summary>
    /// Instanced under the constructor's parent. ShowDialog and HideUI toggle its active state, and
    /// RefreshDialog does nothing while it is inactive.
    /// </summary>
    private GameObject m_dialogGO;
    /// <summary>
    /// Dialog 对应的 物品 id
    /// </summary>
    private ushort m_mainItemSId;
    /// <summary>
    /// 打开界面的卡牌
    /// </summary>
    private int m_cardSId;
    /// <summary>
    /// 中间按钮的文本
    /// </summary>
    private string m_centerBtnName;
    /// <summary>
    /// 正在打开的天赋或装备合成的物品Id
    /// </summary>
    private ushort m_equipSynthesisSId;
    /// <summary>
    /// 当前打开的获取途径物品Id
    /// </summary>
    private ushort m_pathItemSId;
    /// <summary>
    /// Index of the deepest open top box. A value of -1 means none is open, so the next
    /// GetTopBoxData call yields index 0; ShowPreTopDrag receives this index whenever the
    /// breadcrumb is trimmed back.
    /// </summary>
    private int m_curTopBoxOpenIndex;
    private EquipSynthesisDialogUI m_dialogUI;
    /// <summary>
    /// Receives the close and center button events, tagged with EDialogType.EquipSynthesisDialog,
    /// so the owner of the dialog can react to them.
    /// </summary>
    private Action<EDialogType, DialogEventType, object> m_dialogEventCall;
    private Animation m_dialogAnimation;
    /// <summary>
    /// 粒子Timer
    /// </summary>
    private int m_paticleID;
    /// <summary>
    /// Id of the pending animation-end timer; -1 means none is set. PlayAnimation kills the old
    /// timer before setting a new one, so at most one end callback is pending.
    /// </summary>
    private int m_timerId;
    /// <summary>
    /// Passed to the battle setup in OnPathClick only when the path item is the main item; any
    /// other path uses 1.
    /// </summary>
    private int m_needItemCount = 1;
    /// <summary>
    /// Set by ShowDialog so that the first RefreshDialog without a sub panel shows the main panel
    /// at once, without the reverse animation.
    /// </summary>
    private bool m_firstopen;
    /// <summary>
    /// Ids of the opened top boxes, with the main item at the bottom once a sub panel is opened.
    /// The Contains checks before a push keep an id from getting two boxes.
    /// </summary>
    private Stack<int> m_itemIDStack;
    /// <summary>
    /// Called when the particle timer ends. Each ShowParticle call replaces it, so only the latest
    /// callback is kept.
    /// </summary>
    private TimerFunctionDelegate m_callBack;
    /// <summary>
    /// Holds (parent, child) pairs still to replay. CheckFuse pushes deeper nodes after their
    /// parents, so the deepest missing material is popped first.
    /// </summary>
    private Stack<ItemFiliationData> m_oneKeySynthStack;//一键合成栈
    /// <summary>
    /// Maps a material sid to the sid of the recipe that needs it; the one-key root maps to 0,
    /// which ends GetFuseList.
    /// </summary>
    private Dictionary<int, int> m_fatherChildDic;
    /// <summary>
    /// Records which synthesis command, single or one-key, was sent most recently.
    /// </summary>
    public EquipSynthesisDialogUI.EquipSyhthesisDialogEvent m_curEvtType;
    /// <summary>
    /// True while a one-key replay runs. OnUIEvent then ignores every event except Close.
    /// </summary>
    public bool m_isSynth = false;
    public EquipSynthesisDialog(GameObject parent, Action<EDialogType, DialogEventType, object> dialogEventCall, bool _isShowLable = true)
    {
        // The collections are created before the UI wrapper, because the wrapper is given
        // OnUIEvent, which uses them.
        m_dialogEventCall = dialogEventCall;
        m_itemIDStack = new Stack<int>();
        m_fatherChildDic = new Dictionary<int, int>();
        m_oneKeySynthStack = new Stack<ItemFiliationData>();
        GameResourceMgr resourceMgr = EldaRaCore.GetIntance().GetResourceMgr();
        GameObject dialogPrefab = null;
        if (resourceMgr != null)
        {
            dialogPrefab = resourceMgr.GetResourceByPath<GameObject>(m_dialogName);
        }
        if (null != dialogPrefab)
        {
            m_dialogGO = PubMethod.GetInstanceGobyPrefab(dialogPrefab, parent);
        }
        m_dialogAnimation = m_dialogGO.GetComponent<Animation>();//获取Component
        if (resourceMgr != null)
        {
            GameObject topBoxPrefab = resourceMgr.GetResourceByPath<GameObject>(m_topDragBoxName);
            // OnUIEvent becomes the single entry point for every event the UI raises.
            m_dialogUI = new EquipSynthesisDialogUI(m_dialogGO, topBoxPrefab, OnUIEvent,_isShowLable);
        }

        // -1 marks that no animation timer is pending yet.
        m_timerId = -1;
    }

    public void ShowDialog(ushort itemSId,int needItemCount, int cardSId, string centerBtnName)
    {
        // Resets all navigation state for a new item: no sub panel is open, the breadcrumb is
        // empty and the next refresh is treated as a first open.
        m_mainItemSId = itemSId;
        m_needItemCount = needItemCount;
        m_cardSId = cardSId;
        m_equipSynthesisSId = 0;
        m_pathItemSId = 0;
        // -1 so that the first top box opened afterwards gets index 0.
        m_curTopBoxOpenIndex = -1;
        m_firstopen = true;
        m_centerBtnName = centerBtnName;
        m_dialogUI.SetMainPanelToDefaultPos();
        // The overload without arguments performs the actual activation and refresh.
        ShowDialog();
    }

    /// <summary>
    /// Re-shows the dialog with whatever state is stored. m_isSynth is cleared only after the
    /// refresh, so that refresh still uses the previous flag when deciding whether to show the
    /// center button.
    /// </summary>
    public void ShowDialog()
    {
        m_dialogGO.SetActive(true);
        RefreshDialog();
        m_isSynth = false;
    }

    //每一次更新都是重头开始展示
    public void RefreshDialog()
    {
        // An empty one-key stack ends synthesis mode. During a replay the top-box reset in
        // PlayFuseAnim reaches this line, which is how the final step clears m_isSynth.
        if (m_oneKeySynthStack != null && m_oneKeySynthStack.Count == 0) { m_isSynth = false; }
        // Without a main item or an active dialog there is nothing to draw, so the refresh is
        // skipped.
        if (m_mainItemSId != 0 && m_dialogGO.activeSelf)
        {
            //卡牌等级
            GameCard card = GameClient.game_client_.card_bag_.getGameCard(m_cardSId);
            int cardLevel = 0;
            if (card != null)
            {
                cardLevel = card.game_card_.card_level_;
            }
            EquipSynthesisDialogUI.EquipSynthesisDialogData dialogData = GetEquipSynthesisDialogDataBySId(m_mainItemSId, m_centerBtnName, cardLevel);
            // The center button is hidden during one-key synthesis and whenever the bag holds none
            // of the main item.
            m_dialogUI.ShowCenterBtn(!(m_isSynth || GameClient.game_client_.item_bag_.getItemCount(m_mainItemSId) <= 0));
            m_dialogUI.ShowMainPanel(dialogData);
            // A path item takes precedence over a recipe, so an open acquisition path hides the
            // recipe panel until it is cleared.
            if (m_pathItemSId != 0)
            {
                ItemGetPathDialogUI.GetPathDialogData pathData = PubMethod.GetPathDialogDataBySId(m_pathItemSId);
                m_dialogUI.ShowGetPathPanel(pathData);
            }
            else if (m_equipSynthesisSId != 0)
            {
                EquipSynthesisDialogUI.EquipSynthesisNeedData synthesisData = GetEquipSynthesisNeedData(m_equipSynthesisSId);
                if (synthesisData == null)
                {
                    // Item data is missing for the recipe sid. The refresh stops here, leaving the
                    // previous synthesis panel in place.
                    EldaRaCore.LogError("Debug  :can't found :  " + m_equipSynthesisSId);
                    return;
                }
                // The count text built in GetEquipSynthesisNeedData is replaced with
                // owned-plus-needed over needed.
                if (m_isSynth)//如果是一键合成的状态不显示数值
                {
                    string color = string.Empty;
                    for (int i = 0; i < synthesisData.MaterialList.Count; i++)
                    {
                        if (synthesisData.MaterialList[i].IsDebris)//如果是碎片
                        {
                            // For example, 2 owned and 3 needed show as "5/3", with no color tags
                            // for debris.
                            synthesisData.MaterialList[i].SynthesisNeedCount = (synthesisData.MaterialList[i].m_itemCount + synthesisData.MaterialList[i].m_neeCount).ToString() + "/" + synthesisData.MaterialList[i].m_neeCount.ToString();
                        }
                        else
                        {
                            // Red only when owned plus needed is zero; otherwise white, unlike the
                            // pink and grey tags GetEquipSynthesisNeedData uses.
                            color = (synthesisData.MaterialList[i].m_itemCount + synthesisData.MaterialList[i].m_neeCount == 0 ? "[ff0000]" : "[ffffff]");
                            synthesisData.MaterialList[i].SynthesisNeedCount = color + (synthesisData.MaterialList[i].m_itemCount + synthesisData.MaterialList[i].m_neeCount).ToString() + "[ffffff]/"
                            + synthesisData.MaterialList[i].m_neeCount.ToString();
                        }
                    }

                }
                m_dialogUI.ShowtSynthesisPanel(synthesisData);
            }
            else
            {
                // Later refreshes with no sub panel play the clip in reverse, and OnlyShowMain
                // hides the sub panel only when the timer for that clip fires.
                if (!m_firstopen)
                {
                    PlayAnimation(true, OnlyShowMain);
                }
                else
                {
                    m_firstopen = false;
                    OnlyShowMain();
                }
            }
        }
    }

    /// <summary>
    /// 播放特效,但是在特效播放完成后需要干些啥
    /// </summary>
    /// <param name="callBack"></param>
    public void ShowParticle(TimerFunctionDelegate callBack)
    {
        m_callBack = callBack;
        m_paticleID = TimerHelper.SetTimer(PaticleEnd, 0.8f);
        m_dialogUI.PlaySynthesisPanelParticle();
    }

    /// <summary>
    /// Returns the dialog to the main panel only, with every top box hidden. It is used directly on
    /// the first open, or as the end callback of the reverse animation.
    /// </summary>
    private void OnlyShowMain()
    {
        m_isSynth = false;
        m_dialogUI.HideSubDialog();
        m_dialogUI.HideAllTopBox();
        // Unlike RefreshDialog, this ignores m_isSynth because the flag was just cleared.
        m_dialogUI.ShowCenterBtn(GameClient.game_client_.item_bag_.getItemCount(m_mainItemSId) > 0);
    }

    /// <summary>
    /// Builds a breadcrumb box for sId from either the path data or the recipe data, matching the
    /// check RefreshDialog uses to pick a panel. If that data is missing, the box is returned with
    /// default fields and the open index is not advanced.
    /// </summary>
    private EquipSynthesisDialogUI.TopDragBoxData GetTopBoxData(ushort sId)
    {
        EquipSynthesisDialogUI.TopDragBoxData data = new EquipSynthesisDialogUI.TopDragBoxData();
        if (!IsShowEquipSynthesis(sId))
        {
            ItemGetPathDialogUI.GetPathDialogData pathData = PubMethod.GetPathDialogDataBySId(sId);
            if (pathData == null)
            {
                return data;
            }
            data.IsGetPath = true;
            data.IsDebris = pathData.ItemNormalData.IsDebris;
            data.QualitySpriteName = pathData.ItemNormalData.QualityBgName;
            data.SpriteName = pathData.ItemNormalData.ItemIcon;
            data.UseAtlas = pathData.ItemNormalData.UseAtlas;
        }
        else
        {
            EquipSynthesisDialogUI.EquipSynthesisNeedData synthesisData = GetEquipSynthesisNeedData(sId);
            if (synthesisData == null)
            {
                return data;
            }
            data.IsGetPath = false;
            data.IsDebris = false;
            data.QualitySpriteName = synthesisData.QualitySpriteName;
            data.SpriteName = synthesisData.SpriteName;
            data.UseAtlas = synthesisData.UseAtlas;
        }

        // Each successful box takes the next index; for example, after ShowDialog the index is -1,
        // so the first box gets 0 and the second gets 1.
        m_curTopBoxOpenIndex += 1;
        data.OpenIndex = m_curTopBoxOpenIndex;
        data.ItemSId = sId;
        return data;
    }

    /// <summary>
    /// Cancels any pending animation callback and drops all breadcrumb and one-key state, so the
    /// next open starts clean.
    /// </summary>
    public void HideUI()
    {
        TimerHelper.KillTimer(m_timerId);
        m_timerId = -1;
        m_dialogGO.SetActive(false);
        m_itemIDStack.Clear();
        if(m_oneKeySynthStack != null){m_oneKeySynthStack.Clear();}
        m_fatherChildDic.Clear();

    }

    /// <summary>
    /// DestroyImmediate removes the instance at once; the references are nulled so no later call
    /// reaches the destroyed object.
    /// </summary>
    public void DestroyDialog()
    {
        UnityEngine.GameObject.DestroyImmediate(m_dialogGO);//删除Go
        m_dialogGO = null;
        m_dialogUI = null;
    }

    /// <summary>
    /// The timer is killed before the callback runs, so the callback can start a new particle timer
    /// without it being killed again.
    /// </summary>
    private void PaticleEnd()
    {
        TimerHelper.KillTimer(m_paticleID);
        m_callBack();
    }

    /// <summary>
    /// 播放动画
    /// </summary>
    private void PlayAnimation(bool isReverse, TimerFunctionDelegate animationOverCall)
    {
        m_dialogAnimation.Stop();
        if (m_dialogAnimation[m_animationName] != null)
        {
            AnimationState state = m_dialogAnimation[m_animationName];
            float animationLen = m_dialogAnimation[m_animationName].length;
            float playSpeed = state.speed;
            if (isReverse)
            {
                // The speed is flipped only if the clip currently plays forward. For example,
                // speed 1 and length 0.5 become speed -1 starting at time 0.5, so the clip runs
                // backward to 0.
                if (playSpeed > 0)
                {
                    state.speed = playSpeed * -1;
                    state.time = animationLen;
                }

            }
            else
            {
                // The mirror case: a reversed clip is set back to a positive speed and rewound to
                // the start.
                if (playSpeed < 0)
                {
                    state.speed = playSpeed * -1;
                    state.time = 0;
                }
            }
            //播放动画
            m_dialogAnimation.Play(m_animationName);

            TimerHelper.KillTimer(m_timerId);
            // The timer length equals the clip length, so the callback runs roughly when the clip
            // finishes in either direction.
            m_timerId = TimerHelper.SetTimer(animationOverCall, animationLen);
        }
    }

    /// <summary>
    /// Repeats the MaterialClick and TopDragBoxClick handling without the m_isSynth guard. This
    /// lets PlayFuseAnim drive the breadcrumb during a replay while the real click handlers return
    /// early.
    /// </summary>
    private void CallEvent(EquipSynthesisDialogUI.EquipSyhthesisDialogEvent eventType, object para)
    {
        if (eventType == EquipSynthesisDialogUI.EquipSyhthesisDialogEvent.MaterialClick)
        {
            EquipSynthesisDialogUI.EquipMaterialData materialData = (EquipSynthesisDialogUI.EquipMaterialData)para;
            if (IsShowEquipSynthesis(materialData.ItemSId))
            {
                if (m_equipSynthesisSId != materialData.ItemSId)
                {
                    m_equipSynthesisSId = materialData.ItemSId;

                    RefreshDialog();
                }
            }
            else
            {
                m_pathItemSId = materialData.ItemSId;
                RefreshDialog();
            }

            // A material already on the breadcrumb reuses its existing box instead of opening a
            // second one.
            if (!m_itemIDStack.Contains(materialData.ItemSId))
            {
                m_itemIDStack.Push(materialData.ItemSId);
                EquipSynthesisDialogUI.TopDragBoxData topBoxData = GetTopBoxData(materialData.ItemSId);
                m_dialogUI.OnOpenNewTopDrag(topBoxData);
            }
        }
        else if (eventType == EquipSynthesisDialogUI.EquipSyhthesisDialogEvent.TopDragBoxClick)
        {
            EquipSynthesisDialogUI.TopDragBoxData boxData = (EquipSynthesisDialogUI.TopDragBoxData)(para);
            if (!boxData.IsGetPath)
            {
                m_pathItemSId = 0;
                m_equipSynthesisSId = boxData.ItemSId;
            }
            // Trims the breadcrumb back to the clicked box before refreshing.
            m_curTopBoxOpenIndex = boxData.OpenIndex;
            m_dialogUI.ShowPreTopDrag(m_curTopBoxOpenIndex);

            RefreshDialog();
            //处理 _itemIDStack;
            if (m_itemIDStack.Count > 0)
            {
                int curItemId = m_itemIDStack.Peek();
                while (curItemId != boxData.ItemSId)
                {
                    m_itemIDStack.Pop();
                    curItemId = m_itemIDStack.Peek();
                }
            }
        }
    }

    /// <summary>
    /// Dispatches UI events to their handlers. Close is handled first and never matches a later
    /// branch, so it works even during a one-key replay.
    /// </summary>
    public void OnUIEvent(EquipSynthesisDialogUI.EquipSyhthesisDialogEvent eventType, object para)
    {
        if (eventType == EquipSynthesisDialogUI.EquipSyhthesisDialogEvent.Close)
        {
            OnCloseEvt(para);
        }
        // Every other event is dropped while a one-key replay runs, so the player cannot change
        // panels mid-sequence.
        if (m_isSynth) { return; }//一键合成中不能点击其他控件
        if (eventType == EquipSynthesisDialogUI.EquipSyhthesisDialogEvent.CenterClick)
        {
            OnCenterClick(para);
        }
        else if (eventType == EquipSynthesisDialogUI.EquipSyhthesisDialogEvent.MaterialClick)
        {
            OnMaterialClick(para);
        }
        else if (eventType == EquipSynthesisDialogUI.EquipSyhthesisDialogEvent.OpenSubDialog)
        {
            //打开获得途径或者装备合成面板
            OnOpenSubDialog(para);

        }
        else if (eventType == EquipSynthesisDialogUI.EquipSyhthesisDialogEvent.CloseSub)
        {
            //关闭装备合成子面板
            OnCloseSub(para);
        }
        else if (eventType == EquipSynthesisDialogUI.EquipSyhthesisDialogEvent.PathBack)
        {
            OnPathBack(para);
        }
        else if (eventType == EquipSynthesisDialogUI.EquipSyhthesisDialogEvent.PathClick)
        {
            OnPathClick(para);
        }
        else if (eventType == EquipSynthesisDialogUI.EquipSyhthesisDialogEvent.SynthesisEquip)
        {
            OnSynthesisEquip(para);
        }
        else if (eventType == EquipSynthesisDialogUI.EquipSyhthesisDialogEvent.OneKeySynth)
        {
            OnOneKeySynth(para);
        }
        else if (eventType == EquipSynthesisDialogUI.EquipSyhthesisDialogEvent.TopDragBoxClick)
        {
            OnTopDragBoxClick(para);
        }
    }

    /// <summary>
    /// Enters synthesis mode and starts replaying the stack filled by OnOneKeySynth; the itemID
    /// argument is not used.
    /// </summary>
    public void OneKeySynthHandle(int itemID)
    {
        m_isSynth = true;
        PlayFuseAnim();
    }
    /// <summary>
    /// Walks the recipe of itemID depth-first, adds up coin costs, records child-to-parent links
    /// and pushes every material the bag lacks onto m_oneKeySynthStack.
    /// </summary>
    void CheckFuse(int itemID, ref int costCoin)
    {
        GameClient.ItemData itemData = GameClient.game_client_.getItemData((ushort)itemID);
        if (itemData == null) { return; }
        List<GameClient.SItemMaterialData> itemList = itemData.materials_;
        if (itemList != null && itemList.Count > 0)
        {
            // A recipe's own cost counts once it is reached, regardless of whether its materials
            // are owned.
            costCoin += itemData.sitem_data_.cost_coin_;
            GameClient.SItemMaterialData sItemM = null;
            GameClient.ItemData miData = null;
            ItemFiliationData itemFiliationData = null;
            // Materials are visited last to first, so the first material ends up pushed last and
            // is popped first. For example, A needs B and C, both missing, and B needs the missing
            // D: the stack top reads D, B, C, then the root.
            for (int i = itemList.Count - 1; i >= 0; i--)
            {
                sItemM = itemList[i];
                // A missing entry or missing item data stops the remaining materials of this
                // recipe, not just the current one.
                if (sItemM == null) { return; }
                miData = EldaRaCore.GetIntance().getItemData(sItemM.item_sid_);
                if (miData == null) { return; }
                // If the same material sid appears twice anywhere in the tree, for example one
                // material shared by two sub-recipes, the later parent is kept.
                m_fatherChildDic[sItemM.item_sid_] = itemID;
                // Only materials the bag holds fewer of than required are queued and explored
                // further; owned ones need no synthesis.
                if (GameClient.game_client_.item_bag_.getItemCount(miData.sitem_data_.item_sid_) < sItemM.count_)
                {
                    itemFiliationData = new ItemFiliationData(itemID, sItemM.item_sid_);
                    if (m_oneKeySynthStack != null)
                    {
                        m_oneKeySynthStack.Push(itemFiliationData);
                    }
                    CheckFuse(sItemM.item_sid_, ref costCoin);
                }
            }
        }
        else
        {
            //天赋合成与装备合成
            GameClient.ItemData tData = EldaRaCore.GetIntance().getItemData(itemData.sitem_data_.fragment_id_);
            if (tData != null)
            {
                int count = GameClient.game_client_.item_bag_.getItemCount(tData.sitem_data_.item_sid_);
                // A fragment-based item adds its cost only when enough fragments are owned. For
                // example, 8 owned against 10 needed adds nothing.
                if (count < tData.sitem_data_.item_effect_param2_)
                {
                    return;
                }
                costCoin += itemData.sitem_data_.cost_coin_;
            }
        }
    }
    /// <summary>
    /// Performs one replay step: it resets the breadcrumb to the main item, pops one queued node,
    /// re-opens the boxes along that node's chain, and plays the particle, whose callback runs the
    /// next step. When the stack is empty, no particle is started and the loop stops.
    /// </summary>
    void PlayFuseAnim()
    {
        EquipSynthesisDialogUI.TopDragBoxData itemData = new EquipSynthesisDialogUI.TopDragBoxData();
        itemData.IsGetPath = false;
        itemData.ItemSId = m_mainItemSId;
        itemData.OpenIndex = 0;
        // Sent through CallEvent with OpenIndex 0, which trims the breadcrumb to the main item and
        // refreshes the dialog.
        CallEvent(EquipSynthesisDialogUI.EquipSyhthesisDialogEvent.TopDragBoxClick, itemData);
        if (m_oneKeySynthStack != null && m_oneKeySynthStack.Count > 0)
        {
            ItemFiliationData container = m_oneKeySynthStack.Pop();
            List<int> fuseList = new List<int>();
            // Builds the chain from the popped child up to the root, child first.
            GetFuseList(container.m_childID, ref fuseList);
            EquipSynthesisDialogUI.EquipMaterialData materialData = null;
            GameClient.ItemData tData = null;
            // Walks the chain from the root end down, so boxes open in parent-to-child order,
            // matching a manual click sequence.
            for (int i = fuseList.Count - 1; i >= 0; i--)
            {
                // The main item's box already exists after the reset above.
                if (fuseList[i] == m_mainItemSId)
                {
                    continue;
                }
                materialData = new EquipSynthesisDialogUI.EquipMaterialData();
                tData = GameClient.game_client_.getItemData((ushort)fuseList[i]);
                if (tData != null)
                {
                    materialData.IsDebris = PubMethod.IsDebris(tData.sitem_data_.item_type_);
                    int tDataCount = EldaRaCore.GetIntance().GetDataMgr().GetItemBag().getItemCount(tData.sitem_data_.item_sid_);
                    string color = tDataCount == 0 ? "[ff0000]" : "[ffffff]";
                    // Every replayed material shows owned over 1, in red when none is owned.
                    materialData.SynthesisNeedCount = color + tDataCount + "[ffffff]/" + 1;
                    materialData.ItemSId = tData.sitem_data_.item_sid_;
                    materialData.QualityColor = PubMethod.GetQualityColor(tData.sitem_data_.quality_level_);
                    materialData.SpriteName = tData.itemIcon_;
                    materialData.UseAtlas = PubMethod.GetAtlasByAtlasName(tData.itemAtlas_, PubMethod.IsCardDebris(tData.sitem_data_.item_type_));
                    CallEvent(EquipSynthesisDialogUI.EquipSyhthesisDialogEvent.MaterialClick, materialData);
                }

            }
            // Schedules the next step after the 0.8-second particle, so steps run one at a time
            // until the stack is empty.
            ShowParticle(delegate() { PlayFuseAnim(); });
        }
    }
    /// <summary>
    /// Appends itemID and then its ancestors by following m_fatherChildDic. For example, D→B→A
    /// yields [D, B, A], and the walk ends at a parent of 0 or at an id with no recorded parent.
    /// </summary>
    void GetFuseList(int itemID, ref List<int> fuseList)
    {
        fuseList.Add(itemID);
        if (m_fatherChildDic.ContainsKey(itemID))
        {
            int fatherID = m_fatherChildDic[itemID];
            if (fatherID == 0)
            {
                return;
            }
            GetFuseList(fatherID, ref fuseList);
        }
    }
    /// <summary>
    /// Builds the main panel data for sId. It returns null when the item is unknown, and it takes
    /// card level into account for the level text and the equip flag.
    /// </summary>
    public static EquipSynthesisDialogUI.EquipSynthesisDialogData GetEquipSynthesisDialogDataBySId(ushort sId, string centerBtnName,int cardLevel)
    {
        EquipSynthesisDialogUI.EquipSynthesisDialogData data = new EquipSynthesisDialogUI.EquipSynthesisDialogData();

        GameClient.ItemData itemData = EldaRaCore.GetIntance().getItemData(sId);
        if (itemData == null)
        {
            return null;
        }

        //物品数量
        int itemCount = GameClient.game_client_.item_bag_.getItemCount(sId);
        data.CenterBtnName = centerBtnName;
        LanguageMap local = TGLocalDataManager.GetLocalDataMap<LanguageMap>();
        // The sub-button reads as an acquisition path by default and switches to synthesis when
        // the item has a recipe.
        data.OpenSubBtnName = local.Translate(@"Dialog_GetPath", true);
        if (IsShowEquipSynthesis(sId))
        {
            data.OpenSubBtnName = local.Translate("CardInfoSys_SynthItem", true);//合成物品
        }
        string effectStr = PubMethod.GetEquipEffectStringUseForDialog(itemData.item_effects_, itemData.itemDesc_);
        // Segments alternate between two columns: for example, "a|b|c" gives Content1Descrip "ac"
        // and Content2Descrip "b".
        string[] effectStrs = effectStr.Split('|');
        for (int i = 0; i < effectStrs.Length; i++)
        {
            if (i % 2 == 0)
            {
                data.Content1Descrip += effectStrs[i];
            }
            else
            {
                data.Content2Descrip += effectStrs[i];
            }
        }
        data.Content2 = local.Translate(itemData.itemOtherDesc_, true);

        data.IsDebris = PubMethod.IsDebris(itemData.sitem_data_.item_type_);
        data.ItemSId = sId;
        data.ItemName = itemData.itemName_;
        data.ItemCount = itemCount.ToString();
        data.NeedLevel = local.Translate("Dialog_NeedCardLv", true) + itemData.sitem_data_.need_level_;//等级
        // An orange level text and a disabled-looking center button are the defaults when the card
        // level is too low.
        data.NeedLevelColor = new Color(255.0f / 255, 172.0f / 255, 75.0f / 255);
        data.CanEquip = false;
        data.OpenSubBtnBg = "button1";
        data.CenterBtnBg = "button1_0";
        // When the card level reaches the required level, the text turns green. Equipping
        // additionally requires at least one item in the bag.
        if (itemData.sitem_data_.need_level_ <= cardLevel)
        {
            data.NeedLevelColor = new Color(90.0f / 255, 255.0f / 255, 125.0f / 255);
            data.CanEquip = itemCount > 0;
            data.CenterBtnBg = "button1";
        }
        data.QualityColor = PubMethod.GetQualityColor(itemData.sitem_data_.quality_level_);
        data.QualitySpriteName = PubMethod.GetQualityBGName(itemData.sitem_data_.quality_level_, 0, PubMethod.IsCardDebris(itemData.sitem_data_.item_type_));
        data.SpriteName = itemData.itemIcon_;
        data.UseAtlas = PubMethod.GetAtlasByAtlasName(itemData.itemAtlas_, PubMethod.IsCardDebris(itemData.sitem_data_.item_type_));

        return data;
    }

    /// <summary>
    /// 是否显示装备合成
    /// </summary>
    /// <param name="sId"></param>
    /// <returns></returns>
    public static bool IsShowEquipSynthesis(ushort sId)
    {
        GameClient.ItemData itemData = GameClient.game_client_.getItemData(sId);
        if (itemData == null)
        {
            return false;
        }

        // An item counts as craftable when it names a fragment or lists materials. For example, an
        // item with fragment_id_ 0 and no materials shows the acquisition path instead.
        bool showSynthesis = ((itemData.sitem_data_.fragment_id_ != 0) || (itemData.materials_ != null && itemData.materials_.Count > 0));

        return showSynthesis;
    }

    /// <summary>
    /// 获取装备合成需要的数据
    /// </summary>
    /// <param name="sId"></param>
    /// <returns></returns>
    public static EquipSynthesisDialogUI.EquipSynthesisNeedData GetEquipSynthesisNeedData(ushort sId)
    {
        // Builds the recipe panel for sId: one material entry per known material or for its
        // fragment, with counts, a combined CanSynthesis flag and a one-key flag. It returns null
        // when the item is unknown.
        EquipSynthesisDialogUI.EquipSynthesisNeedData synthesisData = new EquipSynthesisDialogUI.EquipSynthesisNeedData();

        GameClient.ItemData itemData = EldaRaCore.GetIntance().getItemData(sId);
        if (itemData == null)
        {
            return null;
        }

        synthesisData.ItemSId = sId;
        synthesisData.ItemName = itemData.itemName_;
        synthesisData.QualityColor = PubMethod.GetQualityColor(itemData.sitem_data_.quality_level_);
        synthesisData.QualitySpriteName = PubMethod.GetQualityBGName(itemData.sitem_data_.quality_level_, 0, PubMethod.IsCardDebris(itemData.sitem_data_.item_type_));
        synthesisData.SpriteName = itemData.itemIcon_;
        synthesisData.UseAtlas = PubMethod.GetAtlasByAtlasName(itemData.itemAtlas_, PubMethod.IsCardDebris(itemData.sitem_data_.item_type_));
        // This starts true, and any single material below its required count turns it false.
        synthesisData.CanSynthesis = true;

        List<GameClient.SItemMaterialData> itemList = itemData.materials_;
        if (itemList != null && itemList.Count > 0)
        {
            GameClient.SItemMaterialData sItemM = null;
            GameClient.ItemData miData = null;
            int smiDataCount = 0;
            string color = string.Empty;
            for (int i = 0; i < itemList.Count; i++)
            {
                sItemM = itemList[i];
                miData = EldaRaCore.GetIntance().getItemData(sItemM.item_sid_);
                if (miData != null)
                {
                    EquipSynthesisDialogUI.EquipMaterialData materialData = new EquipSynthesisDialogUI.EquipMaterialData();
                    materialData.IsDebris = PubMethod.IsDebris(miData.sitem_data_.item_type_);
                    smiDataCount = EldaRaCore.GetIntance().GetDataMgr().GetItemBag().getItemCount(sItemM.item_sid_);
                    // A pink count marks a material with none owned; otherwise the count is grey.
                    color = (smiDataCount == 0 ? "[ff3a68]" : "[e0edf3]");

                    materialData.SynthesisNeedCount = color + smiDataCount + "[e0edf3]/" + sItemM.count_;
                    materialData.m_itemCount = smiDataCount;
                    materialData.m_neeCount = sItemM.count_;
                    if (smiDataCount < sItemM.count_)
                        synthesisData.CanSynthesis = false;
                    // The cost comes from the crafted item and is the same on every pass.
                    synthesisData.SynthesisCost = itemData.sitem_data_.cost_coin_;
                    materialData.ItemSId = miData.sitem_data_.item_sid_;
                    materialData.QualityColor = PubMethod.GetQualityColor(miData.sitem_data_.quality_level_);
                    materialData.SpriteName = miData.itemIcon_;
                    materialData.UseAtlas = PubMethod.GetAtlasByAtlasName(miData.itemAtlas_, PubMethod.IsCardDebris(itemData.sitem_data_.item_type_));
                    synthesisData.MaterialList.Add(materialData);
                }
            }
        }
        else
        {
            //天赋合成与装备合成
            GameClient.ItemData tData = EldaRaCore.GetIntance().getItemData(itemData.sitem_data_.fragment_id_);
            // When there are no materials, the fragment item is the only entry, and the required
            // count comes from the fragment's item_effect_param2_.
            if (tData != null)
            {
                EquipSynthesisDialogUI.EquipMaterialData materialData = new EquipSynthesisDialogUI.EquipMaterialData();
                int count = EldaRaCore.GetIntance().GetDataMgr().GetItemBag().getItemCount(itemData.sitem_data_.fragment_id_);
                materialData.IsDebris = PubMethod.IsDebris(tData.sitem_data_.item_type_);
                materialData.SynthesisNeedCount = count + "/" + tData.sitem_data_.item_effect_param2_;
                materialData.m_itemCount = count;
                materialData.m_neeCount = tData.sitem_data_.item_effect_param2_;
                if (count < tData.sitem_data_.item_effect_param2_)
                    synthesisData.CanSynthesis = false;
                // In this branch the cost is read from the fragment's data instead of the crafted
                // item.
                synthesisData.SynthesisCost = tData.sitem_data_.cost_coin_;
                materialData.ItemSId = tData.sitem_data_.item_sid_;
                materialData.QualityColor = PubMethod.GetQualityColor(tData.sitem_data_.quality_level_);
                materialData.SpriteName = tData.itemIcon_;
                materialData.UseAtlas = PubMethod.GetAtlasByAtlasName(tData.itemAtlas_, PubMethod.IsCardDebris(itemData.sitem_data_.item_type_));
                synthesisData.MaterialList.Add(materialData);
            }
        }
        synthesisData.CanOneKeySynth = true;//是否可以一键合成
        CheckFuse(itemData, ref synthesisData.CanOneKeySynth);//检查是否可以点击一键合成按钮
        return synthesisData;
    }
    /// <summary>
    /// Follows every material the bag lacks down the recipe tree. It clears oneKeyEquip when any
    /// fragment-based node reached this way is short of fragments, and never sets it back to true.
    /// </summary>
    static void CheckFuse(GameClient.ItemData itemData, ref bool oneKeyEquip)
    {
        List<GameClient.SItemMaterialData> itemList = itemData.materials_;
        if (itemList != null && itemList.Count > 0)
        {
            GameClient.SItemMaterialData sItemM = null;
            GameClient.ItemData miData = null;
            for (int i = 0; i < itemList.Count; i++)
            {
                sItemM = itemList[i];
                miData = EldaRaCore.GetIntance().getItemData(sItemM.item_sid_);
                if (miData != null)
                {
                    // Owned materials are not explored, because they need no synthesis.
                    if (GameClient.game_client_.item_bag_.getItemCount(sItemM.item_sid_) < sItemM.count_)
                    {
                        CheckFuse(miData, ref oneKeyEquip);
                    }
                }
            }
        }
        else
        {
            //天赋合成与装备合成
            GameClient.ItemData tData = EldaRaCore.GetIntance().getItemData(itemData.sitem_data_.fragment_id_);
            if (tData != null)
            {
                int count = GameClient.game_client_.item_bag_.getItemCount(tData.sitem_data_.item_sid_);
                // For example, 3 of 5 required fragments makes one-key synthesis unavailable for
                // the whole tree.
                if (count < tData.sitem_data_.item_effect_param2_)
                {
                    oneKeyEquip = false;//不满足条件
                }
            }
        }
    }
    #region dialog事件处理
    /// <summary>
    /// Dialog关闭事件
    /// </summary>
    /// <param name="para"></param>
    void OnCloseEvt(object para)
    {
        
        // Closing is left to the owner through the dialog callback.
        m_dialogEventCall(EDialogType.EquipSynthesisDialog, DialogEventType.CloseBtn, null);
    }
    void OnCenterClick(object para)
    {
        m_dialogEventCall(EDialogType.EquipSynthesisDialog, DialogEventType.CenterBtn, null);
    }

    /// <summary>
    /// Opens the clicked material: it shows the recipe or the acquisition path, then adds a
    /// breadcrumb box if the material has none yet.
    /// </summary>
    void OnMaterialClick(object para)
    {
        if (m_isSynth) { return; }
        EquipSynthesisDialogUI.EquipMaterialData materialData = (EquipSynthesisDialogUI.EquipMaterialData)para;
        if (materialData == null)
        {
            return;
        }

        //先判断是天赋还是装备，然后刷新界面，最后打开面板
        if (IsShowEquipSynthesis(materialData.ItemSId))
        {
            // A recipe already shown is not refreshed again.
            if (m_equipSynthesisSId != materialData.ItemSId)
            {
                m_equipSynthesisSId = materialData.ItemSId;

                RefreshDialog();
            }
        }
        else
        {
            // The path panel always refreshes, even for the same item, because it takes precedence
            // in RefreshDialog.
            m_pathItemSId = materialData.ItemSId;
            RefreshDialog();
        }

        if (!m_itemIDStack.Contains(materialData.ItemSId))
        {
            m_itemIDStack.Push(materialData.ItemSId);
            EquipSynthesisDialogUI.TopDragBoxData topBoxData = GetTopBoxData(materialData.ItemSId);
            m_dialogUI.OnOpenNewTopDrag(topBoxData);
        }
    }

    /// <summary>
    /// Opens the first sub panel for the main item. The main id is pushed after the box is opened,
    /// so it sits at the bottom of the breadcrumb stack, which OnCloseSub relies on.
    /// </summary>
    void OnOpenSubDialog(object para)
    {
        //刷新dialog
        if (IsShowEquipSynthesis(m_mainItemSId))
        {
            m_pathItemSId = 0;
            m_equipSynthesisSId = m_mainItemSId;
        }
        else
        {
            m_equipSynthesisSId = 0;
            m_pathItemSId = m_mainItemSId;
        }
        RefreshDialog();

        EquipSynthesisDialogUI.TopDragBoxData boxData = GetTopBoxData(m_mainItemSId);
        m_dialogUI.OnOpenNewTopDrag(boxData);
        //播放动画
        PlayAnimation(false, m_dialogUI.RefreshSubPanel);

        m_itemIDStack.Push(m_mainItemSId);
    }

    /// <summary>
    /// Closes every sub panel and trims the breadcrumb back to the main item's box at index 0.
    /// </summary>
    void OnCloseSub(object para)
    {

        m_pathItemSId = 0;
        m_equipSynthesisSId = 0;
        m_curTopBoxOpenIndex = 0;

        RefreshDialog();
        m_dialogUI.ShowPreTopDrag(m_curTopBoxOpenIndex);

        // Pops until the main id is on top; this assumes OnOpenSubDialog pushed it first.
        int cur = m_itemIDStack.Peek();
        while (cur != m_mainItemSId)
        {
            m_itemIDStack.Pop();
            cur = m_itemIDStack.Peek();
        }
    }

    /// <summary>
    /// Leaves the acquisition path and moves the open index back one box, which exposes the recipe
    /// panel if one was open. The breadcrumb stack is not popped here.
    /// </summary>
    void OnPathBack(object para)
    {
        m_pathItemSId = 0;
        m_curTopBoxOpenIndex -= 1;

        RefreshDialog();
        m_dialogUI.ShowPreTopDrag(m_curTopBoxOpenIndex);
    }

    /// <summary>
    /// Moves the player to the battle node chosen in the path panel, or shows a flash message when
    /// the node is not open. The dialog is hidden in every case that passes the null and status
    /// checks.
    /// </summary>
    void OnPathClick(object para)
    {
        ItemGetPathDialogUI.PathBoxData pathBoxData = (ItemGetPathDialogUI.PathBoxData)para;
        if (pathBoxData == null)
        {
            return;
        }
        int fieldStatus = GameClient.game_client_.checkNodeField(pathBoxData.SceneId, pathBoxData.NodeId);
        // Conquered and unrealized nodes both count as not open here.
        if (fieldStatus == (int)FieldStatus.FIELD_STATUS_CONQUERED
            || fieldStatus == (int)FieldStatus.FIELD_STATUS_UNREALIZED)
        {
            PublicDialogSys.GetInstance().ShowFlashDialog("当前关卡未开启！");
            return;
        }

        bool fieldOpen = true;
        // The system-open check applies only to entries with a node type; the others are treated
        // as open.
        if (!string.IsNullOrEmpty(pathBoxData.m_nodeType))
        {
            fieldOpen = PubMethod.CheckSysOpen(GameClient.ELimitSystemType.ELST_FIELD, true);
        }
        if (fieldOpen)
        {
            GameClient.SSceneData sceneData = GameClient.game_client_.getSceneData(pathBoxData.SceneId);
            if (sceneData == null)
            {
                return;
            }
            Dictionary<int, GameClient.SFightFieldData> dicField = GameClient.game_client_.getFieldDatasOfScene(sceneData.scene_data_id_);
            // The scene is entered only when the node exists in that scene's field data; otherwise
            // nothing happens before the dialog hides.
            if (dicField != null && dicField.ContainsKey(pathBoxData.NodeId))
            {
                EldaRaCore.EnterScene(sceneData.sceneName_);
                int needItemCount = 1;
                if (m_mainItemSId == m_pathItemSId)
                {
                    needItemCount = m_needItemCount;//当前获取途径到矿点是需要掉宝的，记录到场上显示
                }
                // The preparation parameter carries the target node, the item to farm and its
                // count, and nests two non-battle parameters as its special exit.
                PrepareSysPara prepareSysPara = new PrepareSysPara(true, sceneData, dicField[pathBoxData.NodeId], m_pathItemSId, needItemCount);
                PrepareSysPara sId = new PrepareSysPara(false);
                sId.m_specialExitSysPara = new PrepareSysPara(false);
                prepareSysPara.m_specialExitSysPara = sId;
                GameEvent gevent = new GameEvent();
                gevent.EvtType = EventMainType.ChangeSys;
                gevent.Para = prepareSysPara;
                EldaRaCore.GetIntance().GetEventMgr().SendEvent(gevent);
            }
        }
        else
        {
            PublicDialogSys.GetInstance().ShowFlashDialog("当前关卡未开启！");
        }
        HideUI();
    }

    /// <summary>
    /// Sends a single synthesis command for the open recipe when the UI reports that it can fuse,
    /// and otherwise shows a shortage message.
    /// </summary>
    void OnSynthesisEquip(object para)
    {
        m_curEvtType = EquipSynthesisDialogUI.EquipSyhthesisDialogEvent.SynthesisEquip;
        if (m_dialogUI.CanFuse)
        {
            //发送协议
            GameClient.ItemData itemData = GameClient.game_client_.getItemData(m_equipSynthesisSId);
            if (itemData != null)
            {
                // The command string is built from the item's effect value, the recipe sid and a
                // count of 1.
                EldaRaCore.HandleGMCmd(string.Format("synthItem {0} {1} {2}", itemData.sitem_data_.item_effect_, m_equipSynthesisSId, 1));
            }
        }
        else
        {
            //弹漂
            PublicDialogSys.GetInstance().ShowFlashDialog("碎片不足，请获取更多碎片"
                );
        }
    }

    /// <summary>
    /// Starts one-key synthesis for the open recipe: it queues the root, walks the tree to fill the
    /// stack and compute the cost, and sends the command only if the player has enough coins.
    /// </summary>
    void OnOneKeySynth(object para)
    {
        //如果还在排队进行 直接返回
        if (m_oneKeySynthStack != null && m_oneKeySynthStack.Count != 0) { return; }
        // The root gets parent 0, which is also the value that ends GetFuseList.
        ItemFiliationData itemFiliationData = new ItemFiliationData(0, m_equipSynthesisSId);
        if (m_oneKeySynthStack != null)
        {
            m_oneKeySynthStack.Push(itemFiliationData);
        }
        // Cleared before the walk so no keys are left from an earlier run.
        m_fatherChildDic.Clear();
        int costCoin = 0;
        CheckFuse(m_equipSynthesisSId, ref costCoin);//第一个数据是没有父节点的
        // The root's link is added after the walk; if the walk had already recorded the root as a
        // material of itself, Add would throw here.
        m_fatherChildDic.Add(m_equipSynthesisSId, 0);

        m_curEvtType = EquipSynthesisDialogUI.EquipSyhthesisDialogEvent.OneKeySynth;
        // For example, a tree costing 150 coins proceeds with 150 or more and shows the
        // coin-shortage window with less.
        if (GameClient.game_client_.player_.coin_ >= costCoin)
        {
            EldaRaCore.HandleGMCmd("multilevelSynthEquip " + m_equipSynthesisSId);
        }
        else
        {
            if (m_oneKeySynthStack != null)
            {
                // The stack is emptied so that a later one-key request is not blocked by the
                // early-return check above.
                m_oneKeySynthStack.Clear();
            }
            ResourcesLackSys.GetInstance().ShowJumpOrTipWindow(ETipWindownType.GoldMoneyLack, string.Empty, "取 消", "前 往");
        }
    }
    /// <summary>
    /// Handles a breadcrumb click: it shows that box's recipe unless the box is a path box, trims
    /// the later boxes and pops the stack back to the clicked id.
    /// </summary>
    void OnTopDragBoxClick(object para)
    {
        if (m_isSynth) { return; }
        EquipSynthesisDialogUI.TopDragBoxData boxData = (EquipSynthesisDialogUI.TopDragBoxData)(para);
        if (boxData == null)
        {
            return;
        }
        if (!boxData.IsGetPath)
        {
            m_pathItemSId = 0;
            m_equipSynthesisSId = boxData.ItemSId;
        }
        m_curTopBoxOpenIndex = boxData.OpenIndex;
        m_dialogUI.ShowPreTopDrag(m_curTopBoxOpenIndex);

        RefreshDialog();
        //处理 _itemIDStack;

        int curItemId = m_itemIDStack.Peek();
        while (curItemId != boxData.ItemSId)
        {
            m_itemIDStack.Pop();
            curItemId = m_itemIDStack.Peek();
        }
    }
    #endregion
}
/// <summary>
/// A link between a recipe and one of its missing materials. A parent of 0 marks the root of a
/// one-key run.
/// </summary>
public class ItemFiliationData
{
    public int m_parentID = 0;
    public int m_childID = 0;
    public ItemFiliationData(int parentID, int childID)
    {
        m_parentID = parentID;
        m_childID = childID;
    }
}
