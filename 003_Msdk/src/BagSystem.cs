/*
 * Runs the player's bag screen: it filters and sorts the items in the item bag into tabs, sends
 * the player's sell, use, compose and buy actions to the server as text commands through
 * EldaRaCore.HandleGMCmd, and redraws when the server replies. Server replies come in through
 * m_msgHandlerDic, and alert-window events come in through HandleMessageImpl. RefreshUI is the
 * central redraw: GetNeedDic filters and sorts the bag for the current tab, GetBagItemBoxData and
 * GetLeftPanelData turn the entries into view data, and BagSystemUI displays them. The shared
 * state is m_curSysType (the tab), m_curShowId (the selected item id, or -1 for none), the
 * rune-reward paging list and m_needItemData, which links a key-purchase prompt to its later
 * confirmation. EnterSys must run before any UI work, because m_sysUI stays null until it builds
 * the view, and ExitSys clears it again.
 */
using System;
using System.Collections.Generic;
using Protocol;
using static GameClient;
using ProtoBuf;
using MobileProto;
using ClientGlobal;
using UnityEngine;
using UI_Common;
using System.Linq;
using PlayerRewardType = GameClient.ERewardType;

public class BagSystem : SubSysBase
{
    private const string m_bagSysPrefabPath = "BagSys/BagSystemRoot";
    private const string m_itemBoxName = "BagSys/Panel_ItemBox";

    /// <summary>
    /// Maps an item's show_type_ byte to the label of the second left-panel button.
    /// GetLeftPanelData reads the key for BagLeftPanelData.LeftBtnType.Tips unconditionally, so
    /// that cast value must stay a key here.
    /// </summary>
    private Dictionary<byte, string> m_typeToBtnNameDic = new Dictionary<byte, string>()
    {
        {2,"详 情"},
        {1,"使 用"},
        {0,"合 成"},
    };



    /// <summary>
    /// Maps item_type_ bytes to the tab that lists them; IsNeedType uses it for every tab except
    /// All and Props. Types 2 and 6 both land on CardDebris. The Props tab is decided by
    /// m_propsItem before this map is consulted.
    /// </summary>
    private Dictionary<byte, BagSysType> m_itemTypeToSysTypeDic = new Dictionary<byte, BagSysType>()
    {
        {2,BagSysType.CardDebris},
        {6,BagSysType.CardDebris} ,
        {3,BagSysType.Debris},
        {0,BagSysType.Equip},
        {1,BagSysType.Props},
    };

    /// <summary>
    /// Item types that IsNeedType accepts on the Props tab.
    /// </summary>
    private List<EItemType> m_propsItem = new List<EItemType>()
    {
        EItemType.LIMIT_TIME_BOX,
        EItemType.GIFT_BOX,
        EItemType.EQUIPEMTN,
    };

    /// <summary>
    /// Root UI object, created in EnterSys or itemBoxCallBack and destroyed in ExitSys.
    /// </summary>
    private GameObject m_sysGO;
    /// <summary>
    /// View wrapper; while it is null, RefreshUI and ChangeSpecial do nothing.
    /// </summary>
    private BagSystemUI m_sysUI;
    /// <summary>
    /// Tab currently shown; EnterSys sets it to All and ChangeSeleted changes it.
    /// </summary>
    private BagSysType m_curSysType;
    /// <summary>
    /// Bag item id shown in the left panel, or -1 when nothing is selected; RefreshUI replaces -1
    /// or a stale id with the first id in the sorted list.
    /// </summary>
    private int m_curShowId;
    private int m_itemCount;
    /// <summary>
    /// Rune rewards waiting to be shown, filled by ShowRuneDialog and paged out by
    /// ShowRewardDialog.
    /// </summary>
    private List<FuWenSysItemData> m_rewardData;
    private int m_runeBoxUsCount;
    /// <summary>
    /// Index of the next entry in m_rewardData that ShowRewardDialog will show.
    /// </summary>
    private int m_curRewardIndex;
    private readonly int _ItemMaxNum;
    /// <summary>
    /// Key item the player was offered to buy for a gift box; HandleMessageImpl reads it when the
    /// "buyGiftBagKey" alert is confirmed and then sets it back to null.
    /// </summary>
    private GameClient.ItemData m_needItemData;

    public BagSystem()
        : base(ESubSys.BAG)
    {
        _ItemMaxNum = 100;
    }

    protected override void RegisterHandler()
    {
        base.RegisterHandler();
        // Each entry casts m_paraList positions to the types that its handler expects, so the
        // server message must carry them in that order. Assigning a new dictionary replaces
        // whatever m_msgHandlerDic held after base.RegisterHandler.
        m_msgHandlerDic = new Dictionary<string, ServerMsgHandlerDelegate>()
        {
            {"HandleAddItemCmd",(FromServerData serverData)=>{ChangeSpecial((Int32)serverData.m_paraList[0]);}},
            {"HandleChangeItemCmd",(FromServerData serverData)=>{ChangeSpecial((Int32)serverData.m_paraList[0]);}},
            {"HandleDelItemCmd",(FromServerData serverData)=>{RefreshUI(false);}},
            {"HandleUseItem",(FromServerData serverData)=>{UseItemInfo((Int32)serverData.m_paraList[0],(Int32)serverData.m_paraList[1]);}},
            {"HandleSellItem",(FromServerData serverData)=>{RefreshSaleItem();}},
            {"HandleSynthEquip",(FromServerData serverData)=>{RefreshSynthItem((Int32)serverData.m_paraList[0], (Int32)serverData.m_paraList[1], (Int32)serverData.m_paraList[2]);}},
            {"handleUseRuneBox",(FromServerData serverData)=>{ShowRuneDialog((List<Int32>)serverData.m_paraList[0]);}},
            {"handleUseGiftBox",(FromServerData serverData)=>{HandleUseGiftBox((List<PlayerReward>)serverData.m_paraList[0]);}},
            {"HandleBuyItem",(FromServerData serverData)=>{HandleBuyItem((Int32)serverData.m_paraList[0],(Int32)serverData.m_paraList[1]);}},
            {"HandlePlayerLevelUpCmd",(FromServerData serverData)=>{PubMethod.ShowPlayerLevelUp(serverData,OnToLobby);}},
        };

        // Subscribes to alert-window results; IsHasHandlerImpl answers true for the same event
        // type so that they reach HandleMessageImpl.
        EldaRaCore.GetIntance().GetEventMgr().RegisterHandler(this, EventMainType.CommonAlertWinEvent);
    }

    public override void EnterSys(double time, ChangeSysPara changeSysPara)
    {
        base.EnterSys(time, changeSysPara);
        // Resets per-visit state on every entry, even when this system is not the target, so an
        // earlier visit leaves no tab, selection or pending rune rewards behind.
        m_rewardData = new List<FuWenSysItemData>();

        m_curSysType = BagSysType.All;
        m_curShowId = -1;
        m_itemCount = 0;

        // The view is built only when this system is the navigation target; otherwise m_sysUI
        // stays null and the server handlers draw nothing.
        if (changeSysPara != null && changeSysPara.m_targetSys == ESubSys.BAG)
        {
            var UIGameObject = EldaRaCore.GetIntance().GetUICameraGO();
            m_sysGO = PubMethod.GetInstanceGObyPath(m_bagSysPrefabPath, UIGameObject);

            var resMgr = EldaRaCore.GetIntance().GetResourceMgr();
            var itemBoxRes = resMgr.GetResourceByPath<GameObject>(m_itemBoxName);
            // Without the root object the bag cannot be shown, so the player is sent back to the
            // previous system and EnterSys returns before it creates m_sysUI.
            if (m_sysGO == null)
            {
                PubMethod.NormalBackToLastSysCall();
                EldaRaCore.LogError("Debug  :BagSys/BagSystemRoot can't found");
                return;
            }

            m_sysUI = new BagSystemUI(m_sysGO, itemBoxRes, OnUIEvent);
            // true resets the list position on the first draw.
            RefreshUI(true);
            PublicDialogSys.GetInstance().ShowBeforeOpenDialogDefault(ESubSys.BAG);
            EldaRaCore.EnterCheckSys(ELimitSystemType.BAG);
        }
    }

    /// <summary>
    /// Asset-bundle version of EnterSys's loading: it instantiates the root and places it under the
    /// UI camera object, then asks for the item-box bundle. itemBoxCallBack finishes the setup when
    /// that bundle arrives.
    /// </summary>
    void LoadAssetBundleCallBack(UnityEngine.Object obj, params object[] _params)
    {
        var UIGameObject = EldaRaCore.GetIntance().GetUICameraGO();
        if (obj != null)
        {
            m_sysGO = GameObject.Instantiate((obj as GameObject)) as GameObject;
            if (m_sysGO == null)
            {
                return;
            }
            m_sysGO.name = obj.name;
            PubMethod.DefineChildPosition(m_sysGO, UIGameObject);
        }
        var resMgr = EldaRaCore.GetIntance().GetResourceMgr();
        EldaRaCore.GetIntance().GetAssetBundlePoolMgr().GetAssetBundleByPath(m_itemBoxName, itemBoxCallBack);
    }
    /// <summary>
    /// Second step of the bundle load: it instantiates the item box, then builds the view exactly
    /// as EnterSys does. If the root failed to load in the first step, it goes back and logs
    /// instead.
    /// </summary>
    void itemBoxCallBack(UnityEngine.Object objBox, params object[] _params)
    {
        GameObject itemBoxRes = null;
        if (objBox != null)
        {
            itemBoxRes = GameObject.Instantiate((objBox as GameObject)) as GameObject;
        }

        if (m_sysGO == null)
        {
            PubMethod.NormalBackToLastSysCall();
            EldaRaCore.LogError("Debug  :BagSys/BagSystemRoot can't found");
            return;
        }

        m_sysUI = new BagSystemUI(m_sysGO, itemBoxRes, OnUIEvent);
        RefreshUI(true);
        PublicDialogSys.GetInstance().ShowBeforeOpenDialogDefault(ESubSys.BAG);
        EldaRaCore.EnterCheckSys(ELimitSystemType.BAG);
    }
    /// <summary>
    /// The UI object is destroyed and m_sysUI is set to null. Later server messages then skip
    /// RefreshUI through its null check. ChangeSpecial checks it as well.
    /// </summary>
    public override void ExitSys()
    {
        base.ExitSys();
        EldaRaCore.GetIntance().GetAssetBundlePoolMgr().ClearAssetBundleByPath(m_bagSysPrefabPath);
        EldaRaCore.GetIntance().GetAssetBundlePoolMgr().ClearAssetBundleByPath(m_itemBoxName);
        EldaRaCore.LeaveCheckSys(ELimitSystemType.BAG);
        GameObject.DestroyImmediate(m_sysGO);
        m_sysGO = null;
        RewardItemTapDialog.GetInstance().Destroy();
        m_sysUI = null;
    }

    /// <summary>
    /// Finishes the gift-box key purchase started in OnUIEvent. The confirm button of the
    /// "buyGiftBagKey" window arrives here, and this code buys one key if the player can pay for
    /// it. Other alerts and cancelled alerts skip this block and leave m_needItemData untouched.
    /// </summary>
    protected override bool HandleMessageImpl(GameEvent evt)
    {
        if (evt.EvtType == EventMainType.CommonAlertWinEvent)
        {
            List<System.Object> para = (List<System.Object>)evt.Para;
            bool isOk = (bool)para[0];
            string msgType = para[1].ToString();
            if (isOk && msgType == "buyGiftBagKey")
            {
                if (m_needItemData != null)
                {
                    SUserPlayer player = EldaRaCore.GetIntance().player_;
                    if (player != null)
                    {
                        // The key's own cost type picks which player balance to compare against
                        // and which shortage window to show. Any other cost type is only logged,
                        // and tipWin stays None, so nothing is bought.
                        byte costType = m_needItemData.sitem_data_.cost_type_;
                        Int32 costValue = m_needItemData.sitem_data_.cost_value_;

                        double playerProp = 0;
                        ETipWindownType tipWin = ETipWindownType.None;
                        switch (costType)
                        {
                            case (byte) ECostType.COST_DIAMOND:
                                playerProp = player.money_;
                                tipWin = ETipWindownType.DiamondLack;
                                break;
                            case (byte) ECostType.COST_COIN:
                                playerProp = player.coin_;
                                tipWin = ETipWindownType.GoldMoneyLack;
                                break;
                            default:
                                EldaRaCore.LogError("can't solve this costType, type is " + (ECostType)costType);
                                break;
                        }

                        if (tipWin != ETipWindownType.None)
                        {
                            // For example, a cost of 50 diamonds with money_ at 30 opens the
                            // DiamondLack window, while money_ at 50 sends the buy command for one
                            // key.
                            if (costValue <= playerProp)
                            {
                                EldaRaCore.HandleGMCmd(string.Format("buyItem {0}, {1}", m_needItemData.sitem_data_.item_sid_, 1));
                            }
                            else
                            {
                                ResourcesLackSys.GetInstance().ShowJumpOrTipWindow(tipWin, string.Empty,
                                    "取 消", "前 往");
                            }
                        }
                    }

                    // Cleared after every confirmed handling, whether the key was bought, refused
                    // or unpriced, so a later unrelated confirmation cannot buy it again.
                    m_needItemData = null;
                }
            }
        }

        return base.HandleMessageImpl(evt);
    }

    /// <summary>
    /// Callback for the level-up popup; it goes to the lobby only when the popup reports true.
    /// </summary>
    void OnToLobby(bool now)
    {
        if (now)
        {
            PubMethod.ToLobby(true);
        }
    }
    protected override bool IsHasHandlerImpl(GameEvent evt)
    {
        if (evt.EvtType == EventMainType.CommonAlertWinEvent)
        {
            return true;
        }

        return base.IsHasHandlerImpl(evt);
    }

    /// <summary>
    /// Server reply to a synthItem command. It closes the compose dialog, shows the produced item
    /// and plays the composite sound. The reward type defaults to a plain item and is switched to
    /// rune or wings when the produced item type matches those enums, so that the reward icon is
    /// resolved from the right table.
    /// </summary>
    private void RefreshSynthItem(Int32 itemSId, Int32 type, Int32 count)
    {
        CompositeDialog.GetInstance().Destroy();

        PlayerReward reward = new PlayerReward();
        reward.reward_id_ = (Int32)itemSId;
        reward.reward_type_ = (byte)PlayerRewardType.REWARD_TYPE_ITEM;
        if (type == (byte)EItemType.EQUIP_RUNE)
        {
            reward.reward_type_ = (byte)PlayerRewardType.REWARD_TYPE_EQUIP_RUNE;
        }
        else if (type == (byte)EItemType.WINSDEQUIP)
        {
            reward.reward_type_ = (byte)PlayerRewardType.REWARD_TYPE_WINGS;
        }

        reward.reward_count_ = (Int32)count;

        RewardItemTapDialog.GetInstance().SetRewardItems(new List<ItemNormalData>()
        {
            PubMethod.GetItemNormalData(reward, false, string.Empty),
        });

        // false keeps the list scroll position while the counts change.
        RefreshUI(false);

        EldaRaCore.GetIntance().GetEventMgr().SendEvent(
            AudioEventData.CreateAudioOnEvent(AudioType.EquipComposite));
    }

    /// <summary>
    /// Server reply to a sellItem command. If the sale dialog is still open, it is reopened with
    /// fresh data for the selected item so that its count limits match the reduced stack; when
    /// GetSaleDialogData returns null, the dialog is left as it is.
    /// </summary>
    private void RefreshSaleItem()
    {
        RefreshUI();
        if (PublicDialogSys.GetInstance().GetSaleItemDialogShow())
        {
            var itemType = PubMethod.GetSaleDialogData(m_curShowId);
            if (itemType != null)
            {
                PublicDialogSys.GetInstance().ShowSaleItemDialog(itemType, SaleEventCall, 999, true);
            }
        }
    }

    /// <summary>
    /// Rebuilds the whole list and the left panel for the current tab. If m_curShowId is no longer
    /// in the filtered set, it is reset and the first entry in enumeration order becomes selected.
    /// With an empty bag the selection stays -1, the left panel stays hidden and an empty list is
    /// sent.
    /// </summary>
    private void RefreshUI(bool resetPostion = true)
    {
        if (m_sysUI != null)
        {
            // The UI receives entries in the order this dictionary enumerates, and GetNeedDic
            // fills it in sorted order.
            var dic = GetNeedDic();
            if (dic == null)
            {
                return;
            }
            if (!dic.ContainsKey(m_curShowId))
            {
                m_curShowId = -1;
            }

            List<BagItemBoxData> items = new List<BagItemBoxData>();

            BagLeftPanelData leftData = null;
            if (dic != null)
            {
                foreach (var kvp in dic)
                {
                    if (m_curShowId == -1)
                    {
                        m_curShowId = kvp.Key;
                    }

                    var boxData = GetBagItemBoxData(kvp.Value);
                    if (boxData != null)
                    {
                        items.Add(boxData);

                        if (m_curShowId == kvp.Key)
                        {
                            leftData = GetLeftPanelData(boxData, kvp.Value.item_data_);
                        }
                    }
                }
            }

            // Hidden first so that a selection with no panel data leaves it hidden, not showing
            // the previous item.
            m_sysUI.HideLeftPanel();
            if (leftData != null)
            {
                m_sysUI.SetLeftPanelData(leftData);
            }
            // The red-tip flag is computed over the whole bag, not only the current tab.
            m_sysUI.SetData(m_curSysType, m_curShowId, resetPostion, false, CheckShowRedTips(), items);
        }
    }

    /// <summary>
    /// Converts one bag entry into list-cell data: icon, atlas, quality visuals, count and whether
    /// the cell should be highlighted as actionable.
    /// </summary>
    private BagItemBoxData GetBagItemBoxData(GameItem item)
    {
        BagItemBoxData data = new BagItemBoxData();

        data.ItemNormalData.ItemId = item.item_id_;

        data.ItemNormalData.IsDebris = PubMethod.IsDebris(item.item_data_.sitem_data_.item_type_);

        data.IsDebrisEnough = false;
        // An equip-debris stack counts as enough once count_ reaches item_effect_param2_; for
        // example, 20 pieces with param2 20 is enough and 19 is not. Other debris types are never
        // marked this way.
        if (data.ItemNormalData.IsDebris &&
            item.count_ >= item.item_data_.sitem_data_.item_effect_param2_
            && item.item_data_.sitem_data_.item_type_ == (Int32)EItemType.EQUIP_DEBRIS)
        {
            data.IsDebrisEnough = true;
        }

        // Gift-type items that the player's level can open get the same highlight as completable
        // debris.
        if (IsGiftItem(item.item_data_.sitem_data_, true))
        {
            data.IsDebrisEnough = true;
        }
        data.ItemNormalData.ItemCount = item.count_;
        data.ItemNormalData.ItemName = item.item_data_.itemName_;

        var itemSitemData = item.item_data_.sitem_data_;
        ItemData itemData = item.item_data_;

        byte qualityLevel = itemSitemData.quality_level_;
        data.ItemNormalData.QualityColor = PubMethod.GetQualityColor(qualityLevel);
        // Card debris uses a different quality background and atlas choice, so the same quality
        // level can look different for card debris.
        data.ItemNormalData.QualityBgName = PubMethod.GetQualityBGName(qualityLevel, 0, PubMethod.IsCardDebris(itemData.sitem_data_.item_type_));
        var atlas = PubMethod.GetAtlasByAtlasName(item.item_data_.itemAtlas_, PubMethod.IsCardDebris(itemData.sitem_data_.item_type_));
        data.ItemNormalData.UseAtlas = atlas;
        data.ItemNormalData.ItemIcon = itemData.itemIcon_;
        data.ItemNormalData.DebrisIcon = PubMethod.DebrisIcon(itemData.sitem_data_.item_type_);
        data.ItemNormalData.BgSprite = PubMethod.GetDebrisBg(item.item_data_.sitem_data_.item_type_);
        data.type = (EItemType) itemData.sitem_data_.item_type_;

        // Separate atlas and sprite for the left-side number overlay, always resolved with the
        // card-debris flag off.
        data.ItemNormalData.m_leftNumAtlas = PubMethod.GetAtlasByAtlasName(item.item_data_.itemAtlas_, false);
        data.ItemNormalData.m_leftNumSprit = item.item_data_.itemIcon_left_;
        return data;
    }

    /// <summary>
    /// Returns true as soon as any bag item is a gift that the player can open now, and false for
    /// an empty or missing bag. It is static, so it reads the global item bag rather than any
    /// instance state.
    /// </summary>
    public static bool CheckShowRedTips()
    {
        bool showRedTips = false;
        GameItemBag itemBag = EldaRaCore.GetIntance().GetDataMgr().GetItemBag();
        if (itemBag != null)
        {
            var collection = itemBag.items_;
            GameItem gameItem;
            foreach (var VARIABLE in collection)
            {
                gameItem = VARIABLE.Value;
                showRedTips = IsGiftItem(gameItem.item_data_.sitem_data_, true);
                if (showRedTips)
                {
                    break;
                }
            }
        }

        return showRedTips;
    }

    /// <summary>
    /// True when the item's effect is one of the four openable kinds (gift, treasure box, wings,
    /// rune box). With checkCanOpen it also requires need_level_ not to exceed the player's level:
    /// need 10 at level 9 gives false, and need 10 at level 10 gives true.
    /// </summary>
    public static bool IsGiftItem(SItemData sItemData, bool checkCanOpen)
    {
        bool ret = sItemData.item_effect_ == (byte)ItemEffect.ITEM_EFFECT_GIFT ||
                sItemData.item_effect_ == (byte)ItemEffect.ITEM_EFFECT_TREASURE_BOX ||
                sItemData.item_effect_ == (byte)ItemEffect.ITEM_EFFECT_EQUIP_WINGS ||
                sItemData.item_effect_ == (byte)ItemEffect.ITEM_EFFECT_EQUIP_RUNE_BOX;

        if (checkCanOpen)
            ret = ret && (!(sItemData.need_level_ > EldaRaCore.game_client_.player_.player_level_));

        return ret;
    }

    /// <summary>
    /// Builds the detail panel for the selected item from its effect text, descriptions, sell
    /// price, button label and required level.
    /// </summary>
    private BagLeftPanelData GetLeftPanelData(BagItemBoxData boxData, ItemData itemData)
    {
        BagLeftPanelData leftData = new BagLeftPanelData();
        var content1 = PubMethod.GetEquipEffectStringUseForDialog(itemData.item_effects_, itemData.itemDesc_);
        
        leftData.Cotent1 = content1;
        leftData.m_propData = new List<BagPropData>();
        leftData.Cotent2 = itemData.itemOtherDesc_;
        leftData.ItemNormalData = new ItemNormalData(boxData.ItemNormalData);
        // "n0" formats with group separators and no decimals, so 12500 shows as 12,500 in a
        // culture that uses commas.
        leftData.SalePrice = itemData.sitem_data_.sell_coin_.ToString("n0");
        leftData.LeftBtn2Name = m_typeToBtnNameDic[(byte)BagLeftPanelData.LeftBtnType.Tips];
        // An unknown show_type_ keeps the Tips label set on the line above.
        if (m_typeToBtnNameDic.ContainsKey(itemData.sitem_data_.show_type_))
        {
            leftData.LeftBtn2Name =  m_typeToBtnNameDic[itemData.sitem_data_.show_type_];
        }

        // A need_level_ of 0 is displayed as level 1.
        byte useLv = itemData.sitem_data_.need_level_ > 0 ? itemData.sitem_data_.need_level_ : (byte)1;
        leftData.UseLevel = useLv.ToString();

        return leftData;
    }

    /// <summary>
    /// Returns the bag items that the current tab accepts, keyed by item_id_ and inserted in
    /// display order. It never returns null; a missing bag yields an empty dictionary.
    /// Dictionary.Add throws if two entries share an item_id_.
    /// </summary>
    private Dictionary<int, GameItem> GetNeedDic()
    {
        GameItemBag itemBag = EldaRaCore.GetIntance().GetDataMgr().GetItemBag();
        Dictionary<int, GameItem> items = new Dictionary<int, GameItem>();
        if (itemBag != null)
        {
            Dictionary<System.Int32, GameItem> collection = itemBag.items_;
            List<GameItem> gameItems = new List<GameItem>();
            GameItem gameItem;
            foreach (var VARIABLE in collection)
            {
                gameItem = VARIABLE.Value;

                if (IsNeedType(gameItem.item_data_.sitem_data_))
                {
                    gameItems.Add(gameItem);
                }
            }

            // Single-category tabs and the All tab use different comparators; both put rune step
            // stones first and openable gifts second. List.Sort is not stable, so items that
            // compare equal may come out in any order.
            if (m_curSysType != BagSysType.All)
            {
                gameItems.Sort((first, second) =>
                {
                    int ret = 0;
                    SItemData fData = first.item_data_.sitem_data_;
                    SItemData sData = second.item_data_.sitem_data_;
                    // Two step stones are ordered by higher quality, then by larger count; a step
                    // stone always precedes a non-stone.
                    if (fData.item_effect_ == (byte)ItemEffect.ITEM_EFFECT_RUNE_STEP_STONE &&
                        sData.item_effect_ == (byte)ItemEffect.ITEM_EFFECT_RUNE_STEP_STONE)
                    {
                        ret = GetQualiyAndCountCompareResult(first.count_, second.count_, fData.quality_level_,
                            sData.quality_level_);
                    }
                    else if (fData.item_effect_ == (byte)ItemEffect.ITEM_EFFECT_RUNE_STEP_STONE)
                    {
                        ret = -1;
                    }
                    else if (sData.item_effect_ == (byte)ItemEffect.ITEM_EFFECT_RUNE_STEP_STONE)
                    {
                        ret = 1;
                    }
                    else if (IsGiftItem(fData, true) != IsGiftItem(sData, true))
                    {
                        if (IsGiftItem(fData, true))
                        {
                            ret = -1;
                        }
                        else
                        {
                            ret = 1;
                        }
                    }
                    else
                    {
                        // Equip-debris pairs are ordered by readiness: a stack that reaches its
                        // item_effect_param2_ comes before one that does not. Two ready stacks
                        // fall back to quality then count. A pair in which only one item is equip
                        // debris uses the generic ordering in the outer else.
                        if (fData.item_type_ == (Int32) EItemType.EQUIP_DEBRIS &&
                            sData.item_type_ == (Int32) EItemType.EQUIP_DEBRIS)
                        {
                            if ((Int32) first.count_ >= fData.item_effect_param2_ ||
                                (Int32) second.count_ >= sData.item_effect_param2_)
                            {
                                if ((Int32) first.count_ >= fData.item_effect_param2_ &&
                                    (Int32) second.count_ >= sData.item_effect_param2_)
                                {
                                    ret = GetQualiyAndCountCompareResult(first.count_, second.count_,
                                        fData.quality_level_, sData.quality_level_);
                                }
                                else if ((Int32) first.count_ >= fData.item_effect_param2_)
                                {
                                    ret = -1;
                                }
                                else
                                {
                                    ret = 1;
                                }
                                    
                            }
                            else
                            {
                                // Neither stack is ready: higher quality first, then the larger
                                // count, then the lower item_sid_ as the last tie-break.
                                if (fData.quality_level_ > sData.quality_level_)
                                {
                                    ret = -1;
                                }
                                else if (fData.quality_level_ < sData.quality_level_)
                                {
                                    ret = 1;
                                }
                                else if (first.count_ > second.count_)
                                {
                                    ret = -1;
                                }
                                else if (first.count_ < second.count_)
                                {
                                    ret = 1;
                                }
                                else if (fData.item_sid_ > sData.item_sid_)
                                {
                                    ret = 1;
                                }
                                else if (fData.item_sid_ < sData.item_sid_)
                                {
                                    ret = -1;
                                }
                            }
                        }
                        else
                        {
                            // Generic order for the rest: higher quality, then larger count, then
                            // lower item_sid_, so only identical sid, quality and count compare as
                            // 0.
                            if (fData.quality_level_ > sData.quality_level_)
                            {
                                ret = -1;
                            }
                            else if (fData.quality_level_ < sData.quality_level_)
                            {
                                ret = 1;
                            }
                            else if (first.count_ > second.count_)
                            {
                                ret = -1;
                            }
                            else if (first.count_ < second.count_)
                            {
                                ret = 1;
                            }
                            else if (fData.item_sid_ > sData.item_sid_)
                            {
                                ret = 1;
                            }
                            else if (fData.item_sid_ < sData.item_sid_)
                            {
                                ret = -1;
                            }
                        }
                    }
                    return ret;
                });
            }
            else
            {
                // All-tab order after stones and gifts: within equal quality, the type rank is
                // equipment, props, GM cards, equip debris; within one type, the larger count
                // comes first. Equal-quality pairs of other types compare as 0. Across qualities,
                // the higher quality wins regardless of type.
                gameItems.Sort((first, second) =>
                {
                    int ret = 0;
                    SItemData fData = first.item_data_.sitem_data_;
                    SItemData sData = second.item_data_.sitem_data_;
                    if (fData.item_effect_ == (byte)ItemEffect.ITEM_EFFECT_RUNE_STEP_STONE &&
                        sData.item_effect_ == (byte)ItemEffect.ITEM_EFFECT_RUNE_STEP_STONE)
                    {
                        ret = GetQualiyAndCountCompareResult(first.count_, second.count_, fData.quality_level_,
                            sData.quality_level_);
                    }
                    else if (fData.item_effect_ == (byte)ItemEffect.ITEM_EFFECT_RUNE_STEP_STONE)
                    {
                        ret = -1;
                    }
                    else if (sData.item_effect_ == (byte)ItemEffect.ITEM_EFFECT_RUNE_STEP_STONE)
                    {
                        ret = 1;
                    }
                    else if (IsGiftItem(fData, true) != IsGiftItem(sData, true))
                    {
                        if (IsGiftItem(fData, true))
                        {
                            ret = -1;
                        }
                        else
                        {
                            ret = 1;
                        }
                    }
                    else if (fData.quality_level_ == sData.quality_level_)
                    {
                        // Quality is already equal here, so GetQualiyAndCountCompareResult reduces
                        // to a count comparison.
                        if (fData.item_type_ == (Int32) EItemType.EQUIPEMTN &&
                            sData.item_type_ == (Int32) EItemType.EQUIPEMTN)
                        {
                            ret = GetQualiyAndCountCompareResult(first.count_, second.count_, fData.quality_level_,
                                sData.quality_level_);
                        }
                        else if (fData.item_type_ == (Int32) EItemType.EQUIPEMTN)
                        {
                            ret = -1;
                        }
                        else if (sData.item_type_ == (Int32) EItemType.EQUIPEMTN)
                        {
                            ret = 1;
                        }
                        else if (fData.item_type_ == (Int32) EItemType.PROPS &&
                                 sData.item_type_ == (Int32) EItemType.PROPS)
                        {
                            ret = GetQualiyAndCountCompareResult(first.count_, second.count_, fData.quality_level_,
                                sData.quality_level_);
                        }
                        else if (fData.item_type_ == (Int32) EItemType.PROPS)
                        {
                            ret = -1;
                        }
                        else if (sData.item_type_ == (Int32) EItemType.PROPS)
                        {
                            ret = 1;
                        }
                        else if (fData.item_type_ == (Int32) EItemType.GM_CARD &&
                                 sData.item_type_ == (Int32) EItemType.GM_CARD)
                        {
                            ret = GetQualiyAndCountCompareResult(first.count_, second.count_, fData.quality_level_,
                                sData.quality_level_);
                        }
                        else if (fData.item_type_ == (Int32) EItemType.GM_CARD)
                        {
                            ret = -1;
                        }
                        else if (sData.item_type_ == (Int32) EItemType.GM_CARD)
                        {
                            ret = 1;
                        }
                        else if (fData.item_type_ == (Int32) EItemType.EQUIP_DEBRIS &&
                                 sData.item_type_ == (Int32) EItemType.EQUIP_DEBRIS)
                        {
                            ret = GetQualiyAndCountCompareResult(first.count_, second.count_, fData.quality_level_,
                                sData.quality_level_);
                        }
                        else if (fData.item_type_ == (Int32) EItemType.EQUIP_DEBRIS)
                        {
                            ret = -1;
                        }
                        else if (sData.item_type_ == (Int32) EItemType.EQUIP_DEBRIS)
                        {
                            ret = 1;
                        }
                    }
                    else if (fData.quality_level_ > sData.quality_level_)
                    {
                        ret = -1;
                    }
                    else if (fData.quality_level_ < sData.quality_level_)
                    {
                        ret = 1;
                    }
                    else
                    {
                        ret = 0;
                    }

                    return ret;
                });
            }

            // Insertion follows the sorted order, which is the order RefreshUI later walks.
            for (int i = 0; i < gameItems.Count; i ++)
            {
                items.Add(gameItems[i].item_id_, gameItems[i]);
            }
        }

        return items;
    }

    /// <summary>
    /// Orders by quality descending, then count descending, and returns 0 when both are equal. For
    /// example, counts 5 and 3 at quality 4 give -1, so the 5-stack comes first.
    /// </summary>
    private int GetQualiyAndCountCompareResult(int firstCout, int secondCount, int firstQuality, int secondeQuality)
    {
        int ret = 0;

        if (firstQuality > secondeQuality)
        {
            ret = -1;
        }
        else if (firstQuality < secondeQuality)
        {
            ret = 1;
        }
        else if (firstCout > secondCount)
        {
            ret = -1;
        }
        else if (firstCout < secondCount)
        {
            ret = 1;
        }

        return ret;
    }
    

    /// <summary>
    /// Server add or change for one item id: only that cell is pushed to the UI, and the list is
    /// not re-filtered or re-sorted here. Items that are missing, null or outside the current tab
    /// are ignored.
    /// </summary>
    private void ChangeSpecial(int itemId)
    {
        GameItemBag itemBag = EldaRaCore.GetIntance().GetDataMgr().GetItemBag();
        if (itemBag != null && m_sysUI != null)
        {
            if (itemBag.items_.ContainsKey(itemId) && itemBag.items_[itemId] != null && IsNeedType(itemBag.items_[itemId].item_data_.sitem_data_))
            {
                var boxData = GetBagItemBoxData(itemBag.items_[itemId]);
                if (boxData != null)
                {
                    m_sysUI.SetSpecialOneData(boxData);
                    // The detail panel is redrawn only when the changed item is the one selected.
                    if (m_curShowId == itemId)
                    {
                        var leftData = GetLeftPanelData(boxData, itemBag.items_[itemId].item_data_);

                        if (leftData != null)
                        {
                            m_sysUI.SetLeftPanelData(leftData);
                        }
                    }
                }
                
                
                
            }
        }
    }
    /// <summary>
    /// Decides whether an item belongs to the current tab.
    /// </summary>
    private bool IsNeedType(SItemData data)
    {
        bool ret = false;
        Byte type = data.item_type_;
        // On All every type passes except STONE3_ITEM. That type falls through to the map lookup,
        // and the map holds no All value, so it ends up excluded.
        if (m_curSysType == BagSysType.All && type != (byte)EItemType.STONE3_ITEM)//去掉符石三类型的道具
        {
            ret = true;
        }
        else if (m_curSysType == BagSysType.Props)
        {
            // The Props tab is decided only by m_propsItem.
            ret = m_propsItem.Contains((EItemType) type);
        }
        else if (m_itemTypeToSysTypeDic.ContainsKey(type) && (m_itemTypeToSysTypeDic[type] == m_curSysType))
        {
            // For example, item type 6 on the CardDebris tab passes through the map.
            ret = true;
        }

        return ret;
    }

    /// <summary>
    /// Sends a single use of the selected item: the command carries its sid, a count of 1 and a
    /// trailing 0.
    /// </summary>
    private void SetUseEffectType(byte type)
    {
        {           
            // m_curShowId is a bag id, so it is converted to the item sid that the command
            // expects.
            int paramValue =  PubMethod.GetSIdById(m_curShowId);
            string showString = "useItem " + paramValue + " 1 " + 0;
            EldaRaCore.HandleGMCmd(showString);
        }
    }

    /// <summary>
    /// Sale dialog result: only the center button with a non-null result sends "sellItem &lt;id&gt;
    /// &lt;count&gt;", and the server reply arrives in RefreshSaleItem.
    /// </summary>
    private void SaleEventCall(DialogEventType eventType, object para)
    {
        if (eventType == DialogEventType.CenterBtn
            && para != null)
        {
            SaleItemDialogUI.SaleReturnData data = (SaleItemDialogUI.SaleReturnData)para;
            string showString = "sellItem " + data.SaleItemId + " " + data.SaleCount;
            EldaRaCore.HandleGMCmd(showString);
        }
    }


    /// <summary>
    /// Count-dialog result for rune boxes. The casted result is null when para is null, and that
    /// case returns. The button type is not checked, so any non-null result proceeds.
    /// </summary>
    public void OpenFuwenEventCall(DialogEventType eventType, object para)
    {
        SaleItemDialogUI.SaleReturnData data = (SaleItemDialogUI.SaleReturnData)para;
        if (data == null)
        {
            return;
        }
        // Cleared before sending so that the rune list from this use's reply starts from an empty
        // list.
        m_rewardData.Clear();
        m_runeBoxUsCount = data.SaleCount;
        // A chosen count of 0 sends nothing and shows a flash message instead.
        if (m_runeBoxUsCount != 0)
        {
            string gmStr = string.Format("useItem {0} {1} 0", data.SaleItemId, m_runeBoxUsCount);
            EldaRaCore.HandleGMCmd(gmStr);
        }
        else
        {
            PublicDialogSys.GetInstance().ShowFlashDialog("符文个数已达上限，无法开启！");
        }
    }

    private void PathDialogEventCall(DialogEventType eventType, object para)
    {
    }

    /// <summary>
    /// Server reply to opening rune boxes: each returned rune id is looked up in the rune bag and
    /// queued as reward data, then paging restarts from index 0 with the opening animation.
    /// </summary>
    private void ShowRuneDialog(List<Int32> runeId)
    {
        CompositeDialog.GetInstance().Destroy();
        for (int i = 0; i < runeId.Count; i ++)
        {
            RuneInst instData =  GameClient.game_client_.rune_bag_.GetRuneInst(runeId[i]);
            FuWenSysItemData data = new FuWenSysItemData(instData, false, string.Empty, string.Empty, string.Empty, string.Empty);
            m_rewardData.Add(data);
        }

        m_curRewardIndex = 0;
        ShowRewardDialog(true);
    }

    /// <summary>
    /// Shows up to 10 queued rewards per dialog, and closing a dialog shows the next page without
    /// animation. For 23 runes, the pages are 10, 10 and 3. After the third page the index reaches
    /// 23, the list is cleared, and the next close returns at the empty check.
    /// </summary>
    private void ShowRewardDialog(bool playAnim)
    {
        if (m_rewardData.Count == 0)
        {
            return;
        }
        List<FuWenSysItemData> list = new List<FuWenSysItemData>();
        // Page size is the remaining count capped at 10.
        int showCount = (m_rewardData.Count - m_curRewardIndex) >= 10 ? 10 : (m_rewardData.Count - m_curRewardIndex);
        int index = m_curRewardIndex;
        for (int i = 0; i < showCount; i++)
        {
            if (index + i >= m_rewardData.Count)
            {
                break;
            }
            list.Add(m_rewardData[index + i]);
            m_curRewardIndex++;
        }
        RewardBoxDialogUIMgr.GetInstance().ShowDialog(list, playAnim, () =>
        {
            ShowRewardDialog(false);
        });

        // Clearing after the last page ends the close-callback chain.
        if (m_curRewardIndex >= m_rewardData.Count)
        {
            m_rewardData.Clear();
        }
    }
    

    /// <summary>
    /// Server reply to opening a gift box; a null list shows nothing.
    /// </summary>
    private void HandleUseGiftBox(List<PlayerReward> items)
    {
        if (items != null)
        {
            RewardBoxDialogUIMgr.GetInstance().ShowDialog(items, true, null, "Plan1", false, false);
        }
    }

    private void HandleBuyItem(Int32 item_sid, Int32 code)
    {
        // A failed key purchase shows a flash message; a successful one refreshes the list so that
        // the new key count appears.
        if (code != (Int32) ErrorCode.ITEM_BUY_SUCCESS)
        {
            PublicDialogSys.GetInstance().ShowFlashDialog("购买钥匙失败");
        }
        else
        {
            RefreshUI(false);
        }
    }


    /// <summary>
    /// Server confirmation of an item use, shown according to the used item's effect. Wings show
    /// their icon at red quality in the tap dialog. Effects 30 and 31 flash param1 multiplied by
    /// the used count (param1 50 used 3 times shows 150). Challenge tokens flash a message chosen
    /// by param1.
    /// </summary>
    private void UseItemInfo(int itemID, int count)
    {
        GameClient.ItemData data = EldaRaCore.game_client_.getItemData((UInt16) itemID);
        if (data != null)
        {
            if (data.sitem_data_.item_effect_ == (byte)ItemEffect.ITEM_EFFECT_EQUIP_WINGS)
            {
                GameClient.SWingsData wd = EldaRaCore.game_client_.getWingsData(data.sitem_data_.item_effect_param1_);
                if (wd != null)
                {
                    ItemNormalData iData = new ItemNormalData();
                    iData.IsDebris = false;
                    iData.UseAtlas = PubMethod.GetAtlasByAtlasName(wd.atlas_);
                    iData.ItemCount = 1;
                    iData.ItemIcon = wd.icon_;
                    iData.ItemName = wd.name_;
                    iData.QualityBgName = PubMethod.GetQualityBGName((byte) (EQualityLevel.EQualityLevel_Red), 0, false);
                    RewardItemTapDialog.GetInstance().SetRewardItems(new List<ItemNormalData>()
                    {
                        iData,
                    });
                }
            }
            else if (data.sitem_data_.item_effect_ == 30)
            {
                PublicDialogSys.GetInstance().ShowFlashDialog("主公你的VIP经验增加了" + data.sitem_data_.item_effect_param1_*count);
            }
            else if (data.sitem_data_.item_effect_ == 31)
            {
                PublicDialogSys.GetInstance().ShowFlashDialog("主公你的经验增加了" + data.sitem_data_.item_effect_param1_*count);
            }
            else if (data.sitem_data_.item_effect_ == (byte)ItemEffect.ITEM_EFFECT_DEGREE)//挑战令
            {
                string tmpStr = string.Empty;
                switch (data.sitem_data_.item_effect_param1_)
                {
                    case 1://关卡
                        tmpStr = "过关斩将已重置，主公赶快参与吧";
                        break;
                    case 2://国士无双
                        tmpStr = "试炼谷国士无双挑战次数已增加，主公赶快参与吧";
                        break;
                    case 3://运筹帷帐
                        tmpStr = "试炼谷运筹帷幄挑战次数已增加，主公赶快参与吧";
                        break;
                    case 4://国色天香
                        tmpStr = "试炼谷国色天香挑战次数已增加，主公赶快参与吧";
                        break;
                    case 5://装备宝库
                        tmpStr = "装备宝库挑战次数已增加，主公赶快参与吧";
                        break;
                }
                PublicDialogSys.GetInstance().ShowFlashDialog(tmpStr);
            }
        }
    }

    /// <summary>
    /// Opens the count dialog for the selected item; limitCount caps the choice and the current
    /// stack count is passed in as well. The confirmation arrives in SendMultipleItemCmd.
    /// </summary>
    void UseMultipleItem(int limitCount)
    {
        var itemType = PubMethod.GetSaleDialogData(m_curShowId);
        if (itemType != null)
        {
            PublicDialogSys.GetInstance().ShowSaleItemDialog(itemType, SendMultipleItemCmd, limitCount,false,itemType.ItemNormalData.ItemCount);
        }
    }

    /// <summary>
    /// Count-dialog confirmation. When the setting asks for it and the item is the EXP vial, a
    /// player whose exp already reaches next_exp_ must confirm before the use is sent. Every other
    /// case is sent directly.
    /// </summary>
    public void SendMultipleItemCmd(DialogEventType eventType, object para)
    {
        SaleItemDialogUI.SaleReturnData data = (SaleItemDialogUI.SaleReturnData)para;
        if (data == null)
        {
            return;
        }

        if (PreserveSetting.GetInstance().BNeedMaxLvExp == true && data.SaleItemId == (UInt16)ITEM_SID.EXP_VIAL)
        {
            // 判断玩家的等级是否已满，若为满级则弹框提示再操作
            GameClient.SUserPlayer player = EldaRaCore.game_client_.player_;
            if (player == null)
            {
                this.SendMultipleItemCmd_1(eventType, para);
            }
            else
            {
                GameClient.SPlayerExpData playerExpData = EldaRaCore.GetIntance().getPlayerExpData(player.player_level_);
                if (playerExpData != null && player.player_exp_ >= playerExpData.next_exp_)
                {
                    // Only the right button sends the command, but either button updates the
                    // setting below.
                    PublicDialogSys.GetInstance().ShowTextDialog("亲爱的玩家您当前经验已满，将无法获得经验，是否继续？", (type, o) =>
                    {
                        if(type== DialogEventType.RightBtn)
                        {
                            this.SendMultipleItemCmd_1(eventType, para);
                        }
                        // Ticking the dialog's toggle turns the prompt off for later uses.
                        PreserveSetting.GetInstance().BNeedMaxLvExp = !PublicDialogSys.GetInstance().GetTextToggleValue();
                    }, TextDialogType.TwoBtn, 100, false, false, false, true, "确定");
                }
                else
                {
                    this.SendMultipleItemCmd_1(eventType, para);
                }
            }
        }
        else
        {
            this.SendMultipleItemCmd_1(eventType, para);
        }
    }

    /// <summary>
    /// Sends "useItem &lt;id&gt; &lt;count&gt; 0" for the chosen count; a null result sends
    /// nothing.
    /// </summary>
    public void SendMultipleItemCmd_1(DialogEventType eventType, object para)
    {
        SaleItemDialogUI.SaleReturnData data = (SaleItemDialogUI.SaleReturnData)para;
        if (data == null)
        {
            return;
        }

        string showString = string.Format("useItem {0} {1} 0", data.SaleItemId, data.SaleCount);
        EldaRaCore.HandleGMCmd(showString);
    }
    /// <summary>
    /// Sends a selectable gift use: "useItem &lt;sid&gt; 1 &lt;n&gt;" followed by the n chosen
    /// reward indices. For example, sid 1201 with selections [3, 7] sends "useItem 1201 1 2 3 7". A
    /// null or empty selection only shows a flash message.
    /// </summary>
    private void UseSelectMoreGift(List<int> selects)
    {
        if (selects == null || selects.Count <= 0)
        {
            PublicDialogSys.GetInstance().ShowFlashDialog("请选择！");
        }
        else
        {
            var sid = PubMethod.GetSIdById(m_curShowId);
            var paramValue = "useItem " + sid;
            var paramUseValue = paramValue + " 1";
            paramUseValue = paramUseValue + " " + selects.Count;
            for (int i = 0; i < selects.Count; i++)
            {
                paramUseValue = paramUseValue + " " + selects[i];
            }
            EldaRaCore.HandleGMCmd(paramUseValue);
        }
    }

    /// <summary>
    /// Switches tabs only on a real change; it clears the selection so that RefreshUI picks the
    /// first item, and it resets the scroll. Choosing the current tab again does nothing.
    /// </summary>
    void ChangeSeleted(BagSysType type)
    {
        if (m_curSysType != type)
        {
            m_curSysType = type;
            m_curShowId = -1;
            RefreshUI();
        }
    }
    /// <summary>
    /// Entry point for every BagSystemUI event; the type of para depends on the event type.
    /// </summary>
    public void OnUIEvent(BagSysEventType eventType, object para)
    {
        if (eventType == BagSysEventType.Back)
        {
            PubMethod.NormalBackToLastSysCall();
        }
        else if (eventType == BagSysEventType.BagItem)
        {
            // BagItem carries the clicked bag id as a boxed int. The selection changes without
            // resetting the scroll.
            int id = (int) para;
            m_curShowId = id;
            RefreshUI(false);
        }
        else if (eventType == BagSysEventType.AllItem)
        {
            ChangeSeleted(BagSysType.All);
        }
        else if (eventType == BagSysEventType.Debris)
        {
            ChangeSeleted(BagSysType.Debris);
        }
        else if (eventType == BagSysEventType.Equip)
        {
            ChangeSeleted(BagSysType.Equip);
        }
        else if (eventType == BagSysEventType.Props)
        {
            ChangeSeleted(BagSysType.Props);
        }
        else if (eventType == BagSysEventType.CardDebris)
        {
            ChangeSeleted(BagSysType.CardDebris);
        }
        else if (eventType == BagSysEventType.LeftBtnOne)
        {
            //出售
            var itemType = PubMethod.GetSaleDialogData(m_curShowId);
            if (itemType != null)
            {
                // The sell dialog offers at most 999 per sale.
                PublicDialogSys.GetInstance().ShowSaleItemDialog(itemType, SaleEventCall, 999, true);
            }
        }
        else if (eventType == BagSysEventType.LeftBtnTwo)
        {
            // The second left button acts by the selected item's show_type_: get-path tips,
            // compose or use.
            GameItem item =EldaRaCore.GetIntance().GetDataMgr().GetItemBag().getGameItem(m_curShowId);
            if (item != null)
            {
                byte showType = item.item_data_.sitem_data_.show_type_;
                if (showType == (byte)BagLeftPanelData.LeftBtnType.Tips)
                {
                    UInt16 itemId = PubMethod.GetSIdById(m_curShowId);
                    // A sid of 0 opens no path dialog.
                    if (itemId != 0)
                    {
                        PublicDialogSys.GetInstance().ShowGetPathDialog(itemId, PathDialogEventCall,ESubSys.ESUBSYS_BAGSYS,0,false);
                    }
                }
                else if (showType == (byte)BagLeftPanelData.LeftBtnType.Compositor)
                {
                    CompositeDialogData dialogData = PubMethod.GetCompositeData(m_curShowId);
                    if (dialogData != null)
                    {
                        // The callback receives whether the center button was pressed and the
                        // chosen compose count.
                        CompositeDialog.GetInstance().Show(dialogData, (isCenter, count) =>
                        {
                            if (isCenter)
                            {
                                var itemId = PubMethod.GetSIdById(m_curShowId);
                                ItemData itemData = EldaRaCore.GetIntance().getItemData(itemId);

                                if (itemData != null)
                                {
                                    // item_effect_param1_ of the selected item is the sid that
                                    // composing produces, and the synthItem command sends it.
                                    var SId = (UInt16) itemData.sitem_data_.item_effect_param1_;
                                    m_itemCount = GameClient.game_client_.item_bag_.getItemCount((UInt16) SId);
                                    if (dialogData.NoCount)
                                    {
                                        PublicDialogSys.GetInstance().ShowFlashDialog("碎片数量不足");
                                    }
                                    else
                                    {
                                        // The coin check scales by count. For example, a
                                        // cost_coin_ of 500 times 3 is 1500, which exceeds 1200
                                        // coins and opens the gold shortage window instead of
                                        // sending.
                                        bool coinLack = itemData.sitem_data_.cost_coin_ * count >
                                                        GameClient.game_client_.player_.coin_;
                                        if (coinLack)
                                        {
                                            ResourcesLackSys.GetInstance().ShowJumpOrTipWindow(ETipWindownType.GoldMoneyLack, string.Empty,"取 消", "前 往");
                                        }
                                        else
                                        {
                                            //synthItem <typeBig> <id> <count> <item>
                                            string paramValue = string.Format("synthItem {0} {1} {2} {3}", itemData.sitem_data_.item_effect_, SId, count, itemId);
                                            // The server reply arrives in RefreshSynthItem.
                                            EldaRaCore.HandleGMCmd(paramValue);
                                        }
                                    }
                                }
                            }
                        });
                    }
                }
                else if (showType == (byte)BagLeftPanelData.LeftBtnType.Use)
                {
                    // A need_level_ above the player's level blocks every use branch below; a
                    // need_level_ of 0 never blocks.
                    Int32 limitLevel = item.item_data_.sitem_data_.need_level_;
                    if (limitLevel > 0 && limitLevel > EldaRaCore.game_client_.player_.player_level_)
                    {
                        PublicDialogSys.GetInstance().ShowFlashDialog("等级达到" + limitLevel + "可使用");
                    }
                    else if (item.item_data_.sitem_data_.item_effect_ == (byte)ItemEffect.ITEM_EFFECT_DRAW_CARD)
                    {
                        PubMethod.ChangeSysCheckOpen(new SettingSysPara(true));
                    }
                    else if (item.item_data_.sitem_data_.item_effect_ == (Int32)ItemEffect.ITEM_EFFECT_OPEN_SHOP)
                    {
                        Int32 Shop_Type = item.item_data_.sitem_data_.item_effect_param1_;
                        // The shop type comes from item_effect_param1_; an unopened shop shows its
                        // name from ShopSys.m_shopTypeDic instead of navigating.
                        if (!ShopSys.IsShopAvailable((byte)Shop_Type))
                        {
                            PublicDialogSys.GetInstance().ShowFlashDialog("主公你的" + ShopSys.m_shopTypeDic[Shop_Type] + "还未开启，请开启后再使用吧！");
                        }
                        else
                        {
                            PubMethod.ChangeSysCheckOpen(new ShopSysPara(true, Shop_Type));
                        }
                    }
                    else if (item.item_data_.sitem_data_.item_effect_ == (Int32)ItemEffect.ITEM_EFFECT_VIP_INFO)
                    {
                        // VIP and EXP items let the player use the whole stack at once, capped by
                        // the current count.
                        int useCount = EldaRaCore.GetIntance().GetDataMgr().GetItemBag().getItemCount(PubMethod.GetSIdById(m_curShowId));
                        UseMultipleItem(useCount);
                    }
                    else if (item.item_data_.sitem_data_.item_effect_ == (Int32)ItemEffect.ITEM_EFFECT_EXP_POTION)
                    {
                        int useCount = EldaRaCore.GetIntance().GetDataMgr().GetItemBag().getItemCount(PubMethod.GetSIdById(m_curShowId));
                        UseMultipleItem(useCount);
                    }
                    else if (item.item_data_.sitem_data_.item_effect_ == (byte)ItemEffect.ITEM_EFFECT_DEGREE)//挑战令
                    {
                        #region 处理走到哪里的功能
                        // Challenge token: param1 selects the target activity, and the flags
                        // decide whether to refuse, warn or use directly.
                        bool needCue = false;//是否需要提示
                        bool haveLimit = false;//是否没有这个系统
                        bool haveDone = false;//是否没有次数了
                        byte updateHour = 0;//战斗刷新时间
                        byte updateMinute = 0;
                        byte leftCount = 0;
                        string tipStr = "主公还有免费挑战次数，是否消耗挑战卷？";
                        string systemName = string.Empty;
                        int userField = 0;
                        switch (item.item_data_.sitem_data_.item_effect_param1_)
                        {
                            case 1://关卡
                                if (PubMethod.CheckSysOpen(ELimitSystemType.EXPEDITION,true))
                                {
                                    userField = 4001;
                                    leftCount = GameClient.game_client_.getDailyExtendCount(userField);
                                    int tempLeft = ExpeditionSys.GetExpeditionRemain();
                                    // haveDone is set once today's daily extend count reaches the
                                    // token's item_effect_param2_.
                                    if (leftCount >= item.item_data_.sitem_data_.item_effect_param2_)
                                    {                                     
                                        haveDone = true;
                                    }
                                    // The first activity asks for confirmation only while free
                                    // resets remain, and uses a different prompt.
                                    if (!haveDone && tempLeft > 0)//未用完，则可以重置，那么删除不提示功能
                                    {
                                        needCue = true;                                        
                                        tipStr = "主公还有免费重置次数，是否消耗挑战卷重置？";
                                    }
                                }
                                else
                                {
                                    haveLimit = true;
                                    systemName = "过关斩将";
                                }
                                break;
                            case 2://国士无双
                                if (PubMethod.CheckSysOpen(ELimitSystemType.TOWERTEST_G1,true))
                                {
                                    userField = 514101;
                                    // For activities 2 to 5, GetUserFieldInfo fills the update
                                    // time, and a non-zero updateMinute triggers the confirmation
                                    // prompt.
                                    EldaRaCore.GetUserFieldInfo(userField, ref updateHour, ref updateMinute);
                                    leftCount = EldaRaCore.game_client_.getDailyExtendCount(userField);
                                    if (leftCount >= item.item_data_.sitem_data_.item_effect_param2_)
                                    {
                                        haveDone = true;
                                    }
                                    else if (updateMinute > 0)
                                    {
                                        needCue = true;                                        
                                        
                                    }
                                }
                                else
                                {
                                    haveLimit = true;
                                    systemName = "试炼谷国士无双副本";
                                }
                                break;
                            case 3://运筹帷帐
                                if (PubMethod.CheckSysOpen(ELimitSystemType.TOWERTEST_G2,true))
                                {
                                    userField = 514201;
                                    EldaRaCore.GetUserFieldInfo(userField, ref updateHour, ref updateMinute);
                                    leftCount = EldaRaCore.game_client_.getDailyExtendCount(userField);
                                    if (leftCount >= item.item_data_.sitem_data_.item_effect_param2_)
                                    {
                                        haveDone = true;
                                    }
                                    else if (updateMinute > 0)
                                    {
                                        needCue = true;                                        
                                    }
                                }
                                else
                                {
                                    haveLimit = true;
                                    systemName = "试炼谷运筹帷幄副本";
                                }
                                break;
                            case 4://国色天香
                                if (PubMethod.CheckSysOpen(ELimitSystemType.TOWERTEST_G3,true))
                                {
                                    userField = 514301;
                                    EldaRaCore.GetUserFieldInfo(userField, ref updateHour, ref updateMinute);
                                    leftCount = EldaRaCore.game_client_.getDailyExtendCount(userField);
                                    if (leftCount >= item.item_data_.sitem_data_.item_effect_param2_)
                                    {
                                        haveDone = true;
                                    }
                                    else if (updateMinute > 0)
                                    {
                                        needCue = true;                                        
                                    }
                                }
                                else
                                {
                                    haveLimit = true;
                                    systemName = "试炼谷国色天香副本";
                                }
                                break;
                            case 5://装备宝库
                                if (PubMethod.CheckSysOpen(ELimitSystemType.TOWERTEST_STAR,true))
                                {
                                    userField = 120101;
                                    EldaRaCore.GetUserFieldInfo(userField, ref updateHour, ref updateMinute);
                                    leftCount = EldaRaCore.game_client_.getDailyExtendCount(userField);
                                    if (leftCount >= item.item_data_.sitem_data_.item_effect_param2_)
                                    {
                                        haveDone = true;
                                     }
                                    else if (updateMinute > 0)
                                    {
                                        needCue = true;                                        
                                    }
                                }
                                else
                                {
                                    haveLimit = true;
                                    systemName = "装备宝库";
                                }
                                break;
                        }
                        // A closed activity only shows its name in a message and nothing is used.
                        if (haveLimit)
                        {
                            PublicDialogSys.GetInstance().ShowFlashDialog(systemName + "还未开启，主公暂时不能使用哟");
                        }
                        else//使用
                        {
                            if (haveDone)//今天不能使用挑战卷，因为次数没有了
                            {
                                PublicDialogSys.GetInstance().ShowFlashDialog("主公今日挑战卷使用次数已用完");
                            }
                            // The confirmation path sends the single use only on the right button;
                            // otherwise the token is used at once.
                            if (needCue)//弹窗操作
                            {
                                PublicDialogSys.GetInstance().ShowTextDialog(tipStr, (type, o) =>
                                {
                                    if (type == DialogEventType.RightBtn)
                                    {
                                        SetUseEffectType(item.item_data_.sitem_data_.item_effect_);
                                    }
                                }, TextDialogType.TwoBtn, 100, false, false, false, false, "确定");
                            }
                            else//直接使用
                            {
                                SetUseEffectType(item.item_data_.sitem_data_.item_effect_);
                            }
                        }
                        #endregion 处理走到哪里的功能
                    }
                    else if (item.item_data_.sitem_data_.item_effect_ == (byte)ItemEffect.ITEM_EFFECT_EQUIP_RUNE_BOX)//符文宝箱
                    {
                        Int32 sid = PubMethod.GetSIdById(m_curShowId);
                        // A single rune box is opened at once; larger stacks go through the count
                        // dialog and OpenFuwenEventCall.
                        if (GameClient.game_client_.item_bag_.getItemCount((UInt16)sid) == 1)
                        {
                            m_rewardData.Clear();
                            string gmStr = "useItem " + sid + " 1 0";
                            EldaRaCore.HandleGMCmd(gmStr);
                            m_runeBoxUsCount = 1;
                        }
                        else
                        {
                            var itemType = PubMethod.GetSaleDialogData(m_curShowId);
                            if (itemType != null)
                            {
                                Int32 MaxNum = 300;
                                // The count limit is 300 minus the runes held and equipped, capped
                                // at 100. With 180 held and 40 equipped the limit is 80; with 150
                                // in total it is capped at 100.
                                int emptyNum = MaxNum - GameClient.game_client_.rune_bag_.runes_.Count - GameClient.game_client_.rune_bag_.equip_runes_.Count;
                      
                                emptyNum = 100 >= emptyNum ? emptyNum : 100;
                                m_runeBoxUsCount = emptyNum;
                                PublicDialogSys.GetInstance().ShowSaleItemDialog(itemType, OpenFuwenEventCall, emptyNum,false, itemType.ItemNormalData.ItemCount);
                            }
                        }
                    }
                    else if (item.item_data_.sitem_data_.item_effect_ == (byte)ItemEffect.ITEM_EFFECT_GIFT)
                    {
                        //钥匙Id
                        Int32 keyItem = item.item_data_.sitem_data_.item_effect_param2_;
                        // item_effect_param2_ is the sid of the key that opens this gift, and 0
                        // means no key is needed.
                        Int32 keyItemCount = EldaRaCore.GetIntance().GetDataMgr().GetItemBag().getItemCount((UInt16)keyItem);

                        Int32 UseItemCount = 100;
                        Int32 UseBoxCount = EldaRaCore.GetIntance().GetDataMgr().GetItemBag().getItemCount(PubMethod.GetSIdById(m_curShowId));
                        // At most 100 boxes can be used in one go.
                        UseBoxCount = System.Math.Min(UseBoxCount, UseItemCount);
                        Int32 SelectCount = item.item_data_.sitem_data_.gift_sel_num_;
                        // Gifts with gift_sel_num_ above 0 let the player pick that many rewards
                        // from the drop list in item_effect_param1_; the picks are sent by
                        // UseSelectMoreGift.
                        if (SelectCount > 0)
                        {
                            List<GameClient.PlayerReward> rewards = GameClient.game_client_.getAllDropItemCell(item.item_data_.sitem_data_.item_effect_param1_);
                            SelectRewardDialog.GetInstance().Show(PubMethod.GetItemNormalDataList(rewards, false, string.Empty)
                                , SelectCount, UseSelectMoreGift);
                        }
                        else
                        {
                            if (keyItem == 0)
                            {
                                UseMultipleItem(UseBoxCount);
                            }
                            else if (keyItem > 0 && keyItemCount > 0)
                            {
                                // With keys held, the limit is the smaller of keys and boxes; 5
                                // keys and 12 boxes allow 5 uses.
                                UseBoxCount = System.Math.Min(keyItemCount, UseBoxCount);
                                UseMultipleItem(UseBoxCount);
                            }
                            else if(keyItem > 0)
                            {
                                byte itemType = item.item_data_.sitem_data_.item_type_;
                                // No key is held: the key data is kept so that HandleMessageImpl
                                // can buy it when the purchase window below is confirmed.
                                m_needItemData = GameClient.game_client_.getItemData((UInt16)keyItem);
                                if (m_needItemData != null)
                                {
                                    if (itemType == (byte) EItemType.GIFT_BOX)
                                    {
                                        byte keyCostType = m_needItemData.sitem_data_.cost_type_;
                                        Int32 keyCostValue = m_needItemData.sitem_data_.cost_value_;

                                        var tmpValue = new List<string>() 
                                        { 
                                            "[ffdc5a]" + keyCostValue + "[-]",
                                            m_needItemData.itemName_ ,
                                        };
                                        var iconName = string.Empty;
                                        UIAtlas iconAtlas = null;
                                        var proName = string.Empty;

                                        PubMethod.GetIconNameAndAtlas((ECostType)keyCostType, 0, out iconName, out iconAtlas, out proName, false);


                                        var tmpAtlas = new List<string>() {iconName};

                                        // The "buyGiftBagKey" tag is the msgType that
                                        // HandleMessageImpl matches when the player confirms.
                                        ResourcesLackSys.GetInstance().ShowFunctionWindow(7, tmpValue, tmpAtlas, "钥匙购买",
                                            "buyGiftBagKey", "取 消", "确 定");

                                    }
                                    else
                                    {
                                        PublicDialogSys.GetInstance().ShowFlashDialog(string.Format("还没有{0}哦", m_needItemData.itemName_));
                                    }
                                }
                            }
                        }
                    }
                    else
                    {
                        // Any other effect is used once through SetUseEffectType.
                        SetUseEffectType(item.item_data_.sitem_data_.item_effect_);
                    }
                }
            }
        }
    }
}
