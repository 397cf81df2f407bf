/*
 * Drives the shop screen. It picks which shop type is shown, builds display data for its goods,
 * prices and money bar, and sends buy and refresh commands through EldaRaCore.HandleGMCmd. Entry
 * runs through EnterSys, or through a chain of asset-bundle callbacks; either path builds ShopUI,
 * validates the requested shop with CheckShopList and then calls HandleRefresh. Server messages
 * registered in RegisterHandler call HandleRefresh again, so the UI is redrawn from
 * game_client_.shop_items_. Static members keep a snapshot of each shop's item list, and a red-dot
 * hint is raised when a shop's live list object differs from that snapshot.
 */
using System.Collections.Generic;
using Shop;
using ProtoTable;
using static GameClient;
using System;
using Protocol;
using Network;
using UnityEngine;


/// <summary>
/// Sub-system registered as ESubSys.Shop. ShopUI calls back into it through the explicitly
/// implemented IShopInterface methods, so those methods are reachable only through an interface
/// reference. EnterSys uses such a cast to open the refresh dialog.
/// </summary>
public sealed class ShopSys : SubSysBase, IShopInterface
{
    /// <summary>
    /// Created on entry, then destroyed and set to null in ExitSys. UpdateTimer, ShowMoneyTips and
    /// GetShopBasicData call into it, so they assume the system is entered.
    /// </summary>
    private ShopUI m_shopUI;
    /// <summary>
    /// Id of the one-second repeat timer started by OprOpenShop. It is set to -1 by ExitSys and
    /// when the countdown ends.
    /// </summary>
    private int m_iTimerId;
    /// <summary>
    /// Seconds left in the closing countdown. UpdateTimer shows it and decrements it once per tick.
    /// </summary>
    private int m_iTimerCd;
    /// <summary>
    /// Display names for cost types, keyed by the integer value of ECostType. OnRefresh indexes it
    /// directly when a currency other than gold or diamonds is short, so that currency must appear
    /// here or the indexer throws KeyNotFoundException.
    /// </summary>
    private Dictionary<int, string> m_typeToName = new Dictionary<int, string>
    {
        {1, "金币"},
        {3, "钻石"},
        {4, "荣誉"},
        {6, "将军令"},
        {7, "武勋"},
        {8, "贡献度"},
        {9, "古迹碎片"},
    };
    /// <summary>
    /// Currency shown in the shop's money bar. GetShopBasicData sets it on every redraw, and
    /// ShowMoneyTips reads it to build the tooltip item.
    /// </summary>
    private ECostType m_shopCostType;
    /// <summary>
    /// Display names keyed by shop type number. They label the shop tabs in GetShopListData and are
    /// used by GetShopName.
    /// </summary>
    public static Dictionary<int, string> m_shopTypeDic = new Dictionary<int, string>
    {
        {0, "杂货店"},
        {1, "神秘商人"},
        {2, "云游商人"},
        {3, "荣誉商店"},
        {4, "战功商店"},
        {5, "武勋商店"},
        {6, "军团商店"},
        {7, "探索商店"},
    };
    /// <summary>
    /// Maps a shop type number to the unlock key that CheckShopOpen tests. It is static but filled
    /// by the constructor, so the static callers CheckShopOpen and GetShopName need one ShopSys to
    /// have been constructed first.
    /// </summary>
    private static Dictionary<int, ELimitSystemType> m_shopToLimitTypeDic;
    public ShopSys()
        : base(ESubSys.Shop)
    {
        // Each construction replaces the static map with a fresh dictionary holding the same eight
        // entries.
        m_shopToLimitTypeDic = new Dictionary<int, ELimitSystemType>
        {
            {0, ELimitSystemType.ELST_Shop},
            {1, ELimitSystemType.ELST_SpecialShop},
            {2, ELimitSystemType.ELST_WanderingMerchant},
            {3, ELimitSystemType.ELST_HonorShop},
            {4, ELimitSystemType.ELST_WarmeritsShop},
            {5, ELimitSystemType.ELST_MeritsShop},
            {6, ELimitSystemType.ELST_UNION_SHOP},
            {7, ELimitSystemType.ELST_Explore_ShopSecret}
        };
    }

    /// <summary>
    /// Shop currently shown. Every price lookup, refresh and buy command uses it, and CheckShopList
    /// may overwrite it with the first open shop.
    /// </summary>
    private EShopType m_curShopType = EShopType.EST_NormalShop;
    /// <summary>
    /// True only while this system holds an ELST_HasMoney check from entry. ExitSys relies on it to
    /// leave that check once, and only if it was entered.
    /// </summary>
    private bool m_checkEnter = false;
    /// <summary>
    /// Static snapshot of the last item list seen for each shop, built lazily by InitPreShopDic.
    /// CheckShopRedTips compares it with the live lists, and RefreshPreShopData updates one entry
    /// when a shop is viewed.
    /// </summary>
    private static Dictionary<byte, List<SShopRefreshedItem>> PreShopDic = null;

    /// <summary>
    /// Opens the purchase confirmation dialog for the tapped goods. The guid leads to the shop item
    /// config and from there to the item config; a missing config at either step only logs an
    /// error. The shown price is unit price times stack size, reduced when a discount applies, and
    /// SendBuyItemRequest is the confirm callback.
    /// </summary>
    void IShopInterface.OnBuyItem(ContentItemData data)
    {
        if (data == null)
        {
            return;
        }
        SShopItem shopData = EldaRaCore.GetIntance().getShopItemData(data.m_guid);
        if (shopData != null)
        {
            ItemData item = EldaRaCore.GetIntance().getItemData((ushort)shopData.item_id_);
            if (item != null)
            {

                ShopBuyItemDialogData dialogData = new ShopBuyItemDialogData();
                dialogData.Id = data.m_guid;
                dialogData.ItemNormalData = PubMethod.GetItemNormalData(shopData.item_id_);
                dialogData.Cotent1 = PubMethod.GetEquipEffectStringUseForDialog(item.item_effects_, item.itemDesc_, true);
                LanguageMap localData = TGLocalDataManager.GetLocalDataMap<LanguageMap>();
                dialogData.Cotent2 = item.itemOtherDesc_;
                dialogData.BuyCount = shopData.item_num_.ToString();
                int costType = 0;
                int price = 0;


                // Fills costType and price for this item in the current shop; both the icon and
                // the total below depend on them.
                game_client_.getShopItemPrice((byte)m_curShopType, shopData.item_id_, ref costType, ref price);
                string spriteDes = string.Empty;
                UIAtlas atlas = null;
                string colorDes = string.Empty;
                PubMethod.GetIconNameAndAtlas((ECostType)costType, -1, out spriteDes, out atlas, out colorDes);
                dialogData.PriceSprite = spriteDes;
                dialogData.PriceAtlas = atlas;
                // Diamond prices get a different colour tag than other currencies. The bracketed
                // tag is prefixed to the number string.
                string str = costType == (int)ECostType.CT_DIAMONDS ? "[ffdc5a]" : "[e0edf3]";
                int Total = price * shopData.item_num_;
                // A discount needs three things: the shop-wide discount flag is set, this shop has
                // an entry in the current activity, and the used count is below the allowed count.
                // The value is applied in tenths, e.g. total 200 with discount_val_ 8 becomes 200
                // × 8 × 0.1 = 160, truncated toward zero by the int cast.
                if (isShopDiscount == true)
                {
                    int activityid = game_client_.getShopDiscountActivityID();
                    SShopDiscountActivityUnitData discountData = game_client_.getShopDiscountActivityItemByShopType((byte)m_curShopType, activityid);
                    if (discountData != null)
                    {
                        int ShopDiscountNum = (int)discountData.discount_num_;//整个商店活动可打折次数
                        int nConnt = 0;
                        int nTimePeroid = 2;
                        // nTimePeroid is passed by ref but its result isn't read here. Only
                        // nConnt, the number of discounts already used, feeds nLeft.
                        game_client_.getShopDiscountActivityStateByShopType((byte)m_curShopType, ref nConnt, ref nTimePeroid);
                        int nLeft = ShopDiscountNum - nConnt;
                        if (nLeft > 0)
                        {
                            Total = (int)(Total * discountData.discount_val_ * 0.1f);
                        }
                    }
                }
                dialogData.Price = str + Total.ToString();
                // SendBuyItemRequest recomputes price and affordability itself; nothing shown in
                // this dialog is passed on except the guid.
                ShopDialogControl.ShowShopBuyItemDialog(dialogData, SendBuyItemRequest);

            }
            else
            {
                EldaRaCore.LogError("Debug : 找不到物品 itemSId = " + shopData.item_id_);
            }
        }
        else
        {
            EldaRaCore.LogError("Debug : 找不到商品 guid = " + data.m_guid);
        }
    }

    void IShopInterface.OnBtnBack()
    {
        PubMethod.NormalBackToLastSysCall();
    }

    /// <summary>
    /// Shows the refresh confirmation. If the shop allows refresh scrolls and a substitute config
    /// exists, the cost is the scroll count from that config and the text reads icon|owned/needed.
    /// Otherwise the cost is the configured currency cost times any time-limited discount, and the
    /// text reads icon|cost.
    /// </summary>
    void IShopInterface.OnRefresh()
    {
        int cost = 0;
        string costDesc = string.Empty;
        string textStr = string.Empty;
        ECostType costType = (ECostType)game_client_.getShopRefreshCostType((int)m_curShopType);
        SShopRefreshSubstitudeItem substituteConf = game_client_.getShopRefreshSubstitudeItem((int)m_curShopType);
        bool canRefreshWitScroll = false;
        if (PubMethod.CanRefreshWithShopScroll((int)m_curShopType) && substituteConf != null)
        {
            cost = substituteConf.substitude_num_;
            canRefreshWitScroll = true;
        }
        else
        {
            // The multiplier defaults to 1 for shops without a discount key, e.g. cost 50 with
            // discount 0.8 gives (int)40.0 = 40.
            float discount = 1f;
            if (m_discountType.ContainsKey((int)m_curShopType))
            {
                discount = PubMethod.GetTimeLimtActiveDiscount(m_discountType[(int)m_curShopType]);
            }
            cost = (int)(game_client_.getShopRefreshCost((int)m_curShopType) * discount);
        }
        UIAtlas atlas = null;
        string colorDes = string.Empty;
        PubMethod.GetIconNameAndAtlas(costType, -1, out costDesc, out atlas, out colorDes);
        // The scroll count is read whenever a substitute config exists, even on the currency path,
        // because the confirm callback tests it again.
        int scrollCount = 0;
        if (substituteConf != null)
        {
            scrollCount = game_client_.item_bag_.getItemCount((ushort)substituteConf.substitude_id_);
        }
        if (canRefreshWitScroll)
        {
            PubMethod.GetShopRefreshScrollIconNameAndAtlas(m_curShopType, out costDesc, out atlas);
            textStr = costDesc + "|" + scrollCount + "/" + cost;
        }
        else
        {
            textStr = costDesc + "|" + cost;
        }
        TextDialogType dialogType = TextDialogType.ShopRefresh;
        // The red-text variant is used only when paying with scrolls and owning fewer than needed,
        // e.g. 2/3.
        if (canRefreshWitScroll && cost > scrollCount)
        {
            dialogType = TextDialogType.ShopRefreshWithRedText;
        }

        PublicDialogSys.GetInstance().SetTextDialogAtlas(atlas);
        PublicDialogSys.GetInstance().ShowTextDialog(textStr, (type, obj) =>
        {
            // On the confirm button the lambda re-checks affordability against the captured cost
            // and scrollCount. Enough scrolls (when scroll refresh is allowed), or enough of
            // costType, sends the refresh command. Otherwise gold and diamonds open a jump-or-tip
            // window and any other currency shows a short message built from m_typeToName.
            if (type == DialogEventType.RightBtn)
            {
                bool showFlash = true;
                if (PubMethod.CanRefreshWithShopScroll((int)m_curShopType) && scrollCount >= cost)
                {
                    showFlash = false;
                }
                else if (PubMethod.GetHadMoneyByType(costType) >= cost)
                {
                    showFlash = false;
                }

                if (showFlash)
                {
                    if (costType == ECostType.CT_INSUFFICIENT_GOLD)
                    {
                        ResourcesLackSys.GetInstance().ShowJumpOrTipWindow(ETipWindownType.GoldMoneyLack, string.Empty, "取 消", "前 往");
                    }
                    else if (costType == ECostType.CT_DIAMONDS)
                    {
                        ResourcesLackSys.GetInstance().ShowJumpOrTipWindow(ETipWindownType.DiamondLack, string.Empty, "取 消", "前 往");
                    }
                    else
                    {
                        PublicDialogSys.GetInstance().ShowFlashDialog(m_typeToName[(int)costType] + "不足,无法刷新");
                    }
                }
                else
                {
                    // The refresh request is sent as a text command carrying the shop type number.
                    // No local redraw happens here; HandleRefresh runs from the registered message
                    // handlers.
                    EldaRaCore.HandleGMCmd("refresh_shop " + ((byte)m_curShopType).ToString());
                }
            }
            return;
        }, dialogType);
    }

    /// <summary>
    /// Tab switch: stores the chosen type and redraws with resetPos true, as on entry. A null
    /// argument is ignored.
    /// </summary>
    void IShopInterface.ChangeShop(ShopTypeData typeData)
    {
        if (typeData != null)
        {
            m_curShopType = typeData.ShopType;
            HandleRefresh(m_curShopType, true);
        }
    }

    /// <summary>
    /// Shows or hides the currency tooltip anchored at the money bar. The item is built from
    /// m_shopCostType, so it reflects the currency chosen in the last GetShopBasicData call. A null
    /// anchor skips showing.
    /// </summary>
    void IShopInterface.ShowMoneyTips(bool show)
    {
        if (show)
        {
            GameObject parent = m_shopUI.GetMoneyTipsParent();
            ItemNormalData normalData = PubMethod.GetItemNormalData(0, m_shopCostType);
            if (parent != null)
            {
                CommonTipsManager.getInstance().showTips(parent, normalData, parent.transform.position, Vector3.zero, true);
            }
        }
        else
        {
            CommonTipsManager.getInstance().hideTips();
        }
    }

    /// <summary>
    /// Returns true at the first shop in game_client_.shop_items_ that has a red tip. The snapshot
    /// is built first, so on the very first call shops that are open at that moment compare equal
    /// and raise no tip.
    /// </summary>
    public static bool CheckRedTips()
    {
        bool ret = false;
        InitPreShopDic();
        Dictionary<byte, List<SShopRefreshedItem>>.Enumerator it = game_client_.shop_items_.GetEnumerator();
        while (it.MoveNext())
        {
            if (CheckShopRedTips(it.Current.Key))
            {
                ret = true;
                break;
            }
        }
        return ret;
    }
    /// <summary>
    /// Builds the snapshot only once, from the lists of shops that are open at that moment. It
    /// stores the same list references, so no such shop shows a tip right after the build. Shops
    /// that open later have no entry and therefore count as new.
    /// </summary>
    private static void InitPreShopDic()
    {
        if(PreShopDic == null)
        {
            PreShopDic = new Dictionary<byte, List<SShopRefreshedItem>>();
            Dictionary<byte, List<SShopRefreshedItem>>.Enumerator it = game_client_.shop_items_.GetEnumerator();
            while (it.MoveNext())
            {
                if (CheckShopOpen((EShopType)it.Current.Key))
                {
                    PreShopDic[it.Current.Key] = it.Current.Value;
                }
            }
        }
    }

    /// <summary>
    /// Marks a shop as seen by storing its current list reference. If the live data no longer has
    /// the shop, its entry is dropped.
    /// </summary>
    private static void RefreshPreShopData(byte shopType)
    {
        InitPreShopDic();
        if (game_client_.shop_items_.ContainsKey(shopType))
        {
            PreShopDic[shopType] = game_client_.shop_items_[shopType];
        }
        else
        {
            if (PreShopDic.ContainsKey(shopType))
            {
                PreShopDic.Remove(shopType);
            }
        }
    }

    /// <summary>
    /// A tip needs the shop to be in the live data and open. It is then red if the shop has no
    /// snapshot entry, or if the stored list is a different object from the live one. A replaced
    /// list object therefore raises the tip until HandleRefresh stores the new reference.
    /// </summary>
    public static bool CheckShopRedTips(byte shopType)
    {
        InitPreShopDic();
        bool ret = false;
        if (game_client_.shop_items_.ContainsKey(shopType) 
            && CheckShopOpen((EShopType)shopType))
        {
            if (PreShopDic.ContainsKey(shopType))
            {
                if (game_client_.shop_items_.ContainsKey(shopType))
                {
                    // List != List compares references, not contents, so a list changed in place
                    // without being replaced leaves the tip off.
                    ret = PreShopDic[shopType] != game_client_.shop_items_[shopType];
                }
                else
                {
                    PreShopDic.Remove(shopType);
                }
            }
            else
            {
                ret = true;
            }
        }
        return ret;
    }
    /// <summary>
    /// Reverse lookup from an unlock key to a shop display name, going through the shop number. It
    /// returns an empty string when no shop maps to the key or the number has no name.
    /// </summary>
    public static string GetShopName(ELimitSystemType limitType)
    {
        string name = string.Empty;
        Dictionary<int, ELimitSystemType>.Enumerator it = m_shopToLimitTypeDic.GetEnumerator();
        while(it.MoveNext())
        {
            if (it.Current.Value == limitType)
            {
                if (m_shopTypeDic.ContainsKey(it.Current.Key))
                {
                    name = m_shopTypeDic[it.Current.Key];
                    break;
                }
            }
        }
        return name;
    }
    /// <summary>
    /// Decides whether a shop can be listed. Two types are always closed. A type with an unlock key
    /// must be unlocked and not closed by the server. The family shop also needs the required
    /// family level, or, without family data, a non-empty item list. A shop that passes must still
    /// have a positive remaining time or be flagged open forever.
    /// </summary>
    private static bool CheckShopOpen(EShopType type)
    {
        if(type == EShopType.EST_MeritsShop || type == EShopType.EST_BaZi_Discount)
        {
            return false;
        }

        bool ret = true;
        if(m_shopToLimitTypeDic.ContainsKey((int)type))
        {
            ret = PubMethod.CheckSysOpen(m_shopToLimitTypeDic[(int)type]);
            if(ret)
            {
                // IsServerCloseSys returns a string; only a null or empty result counts as open.
                ret = string.IsNullOrEmpty(PubMethod.IsServerCloseSys(m_shopToLimitTypeDic[(int)type]));
            }
        }
        if(type == EShopType.EST_FamilyShop)
        {

            FamilyLevelUpDataMap itemData = TGLocalDataManager.getInstance().GetDataMap<FamilyLevelUpDataMap>();
            if (null != itemData)
            {
                FamilyLevelUpData data = itemData.GetFamilyLevelUpData(FamilyFuncType.Shop);
                if (data != null)
                {
                    // Without family data, the shop is closed only when it exists in the live data
                    // with zero items. If the type is missing from shop_items_ it stays open at
                    // this step.
                    if (game_client_.family_data_ == null)
                    {
                        if (game_client_.shop_items_.ContainsKey((byte)type) && game_client_.shop_items_[(byte)type].Count == 0)
                        {
                            ret = false;
                        }
                    }
                    else if (game_client_.family_data_.lev_ < data.m_limitLevel)
                    {
                        ret = false;
                    }
                }
            }
        }

        if(ret)
        {
            // A positive remaining time keeps a timed shop open. With cd 0 or below the shop is
            // closed unless CheckSpecialShopOpenForever returns true.
            int cd = EldaRaCore.GetIntance().getShopTimeCd((byte)type);
            bool specialOpen = PubMethod.CheckSpecialShopOpenForever(type);
            ret = (cd > 0) || specialOpen;
        }
        return ret;
    }

    /// <summary>
    /// Maps server message names to handlers. The base registration runs first, then
    /// m_msgHandlerDic is replaced by a new dictionary, so only these four entries are left in it.
    /// </summary>
    protected override void RegisterHandler()
    {
        base.RegisterHandler();
        m_msgHandlerDic = new Dictionary<string, ServerMsgHandlerDelegate>
        {
            { "HandleShopItemsRefreshedCmd", (FromServerData serverData) =>
                {
                    // The refreshed shop number arrives as the first parameter and is cast through
                    // byte to EShopType. HandleRefresh updates the snapshot only when that number
                    // equals the shown shop, but it redraws the shown shop either way.
                    HandleRefresh((EShopType)(byte)serverData.m_paraList[0], false);
                }
            },
            { "HandleMoneyChangeCmd", (FromServerData serverData) =>
                {
                    // Money changes redraw the current shop, so price colours and the money bar
                    // follow the new balance.
                    HandleRefresh(m_curShopType, false);
                }
            },
            { "HandleCoinChangeCmd", (FromServerData serverData) =>
                {
                    HandleRefresh(m_curShopType, false);
                }
            },

            { "handleShopDiscountStat", (FromServerData serverData) =>
                {
                    HandleRefresh(m_curShopType, false);
                }
            },
        };
    }

    /// <summary>
    /// Synchronous entry. It loads the three prefabs by path, instantiates the shop root under the
    /// UI camera and builds ShopUI before validating the requested shop. A failed check returns to
    /// the previous system and skips the rest: no enterShop command, no money check, no guide. On
    /// success it redraws with resetPos true and may open the refresh dialog at once.
    /// </summary>
    public override void EnterSys(double time, ChangeSysPara changeSysPara)
    {
        base.EnterSys(time, changeSysPara);
        GameObject BaseUIRootObject = EldaRaCore.GetIntance().GetUICameraGO();
        GameObject parentObj = EldaRaCore.GetIntance().GetResourceMgr().GetResourceByPath<GameObject>("ShopSys/ShopSys");
        GameObject shopParent = TGCommonFunc.InstantiatePrefab(parentObj, BaseUIRootObject);
        GameObject contentItem = EldaRaCore.GetIntance().GetResourceMgr().GetResourceByPath<GameObject>("ShopSys/ShopContentItem");
        GameObject shopTypeItem = EldaRaCore.GetIntance().GetResourceMgr().GetResourceByPath<GameObject>("ShopSys/ShopTypeBox");
        NewSysOpenDialog.GetInstance().ResetLobbyBtnShopType();
        // The child sys type selects the requested shop; CheckShopList may replace it.
        m_curShopType = (EShopType)(byte)changeSysPara.m_childSysType;
        m_shopUI = new ShopUI(shopParent, contentItem, shopTypeItem, this);
        if (!CheckShopList())
        {
            PubMethod.NormalBackToLastSysCall();
            return;
        }
        EldaRaCore.HandleGMCmd("enterShop");
        m_checkEnter = false;
        // The honor shop skips the ELST_HasMoney check. m_checkEnter records whether the check was
        // entered so ExitSys can balance it.
        if (m_curShopType != EShopType.EST_HonorShop)
        {
            m_checkEnter = true;
            EldaRaCore.EnterCheckSys(ELimitSystemType.ELST_HasMoney);
        }
        
        HandleRefresh(m_curShopType, true);
        GuideSys.GetInstance().CheckGuide(ESubSys.Shop);

        SaleMoneyItemDialog.GetInstance().Show();

        // Only a ShopSysPara carries OpenRefreshDlg; other parameter types skip the dialog.
        ShopSysPara para = changeSysPara as ShopSysPara;
        if(para != null)
        {
            if(para.OpenRefreshDlg)
            {
                ((IShopInterface)this).OnRefresh();
            }
        }
    }

    /// <summary>
    /// Asynchronous entry, run as a chain of asset-bundle callbacks. Each step instantiates its
    /// loaded object and requests the next bundle, passing earlier results along in _params by
    /// position: 0 time, 1 parameters, 2 root, 3 content item. A null object at any step ends the
    /// chain with nothing shown.
    /// </summary>
    private void EnterCallBack(UnityEngine.Object obj, params object[] _params)
    {
        if (obj == null)
        {
            return;
        }
        double time = (double)_params[0];
        ChangeSysPara changeSysPara = (ChangeSysPara)_params[1];
        GameObject BaseUIRootObject = UnityEngine.Object.Instantiate(obj) as GameObject;
        PubMethod.DefineChildPosition(BaseUIRootObject, EldaRaCore.GetIntance().GetUICameraGO());
        EldaRaCore.GetIntance().GetAssetBundlePoolMgr().GetAssetBundleByPath("ShopSys/ShopContentItem", ShopContentItemCallBack, time, changeSysPara, BaseUIRootObject);
    }

    /// <summary>
    /// Second link of the chain: instantiates the content item and passes it as _params[3] to the
    /// last step.
    /// </summary>
    private void ShopContentItemCallBack(UnityEngine.Object obj, params object[] _params)
    {
        if (obj == null)
        {
            return;
        }
        double time = (double)_params[0];
        ChangeSysPara changeSysPara = (ChangeSysPara)_params[1];
        GameObject BaseUIRootObject = _params[2] as GameObject;
        GameObject contentItem = UnityEngine.Object.Instantiate(obj) as GameObject;
        EldaRaCore.GetIntance().GetAssetBundlePoolMgr().GetAssetBundleByPath("ShopSys/ShopTypeBox", ShopTypeBoxCallBack, time, changeSysPara, BaseUIRootObject, contentItem);
    }

    /// <summary>
    /// Last link of the chain. It does the same setup as EnterSys, but it sends enterShop before
    /// CheckShopList and never opens the refresh dialog.
    /// </summary>
    private void ShopTypeBoxCallBack(UnityEngine.Object obj, params object[] _params)
    {
        if (obj == null)
        {
            return;
        }
        double time = (double)_params[0];
        ChangeSysPara changeSysPara = (ChangeSysPara)_params[1];
        GameObject BaseUIRootObject = _params[2] as GameObject;
        GameObject contentItem = _params[3] as GameObject;
        GameObject shopTypeItem = UnityEngine.Object.Instantiate(obj) as GameObject;
        NewSysOpenDialog.GetInstance().ResetLobbyBtnShopType();
        EldaRaCore.HandleGMCmd("enterShop");
        m_curShopType = (EShopType)(byte)changeSysPara.m_childSysType;
        m_shopUI = new ShopUI(BaseUIRootObject, contentItem, shopTypeItem, this);
        if (!CheckShopList())
        {
            PubMethod.NormalBackToLastSysCall();
            return;
        }
        m_checkEnter = false;
        if (m_curShopType != EShopType.EST_HonorShop)
        {
            m_checkEnter = true;
            EldaRaCore.EnterCheckSys(ELimitSystemType.ELST_HasMoney);
        }
        
        HandleRefresh(m_curShopType, true);
        GuideSys.GetInstance().CheckGuide(ESubSys.Shop);

        SaleMoneyItemDialog.GetInstance().Show();
    }

    /// <summary>
    /// Starts the closing countdown for timed shops, when cd &gt; 0 and there is no forever-open
    /// flag. Any old timer is killed first, so repeated calls from CheckShopList keep a single
    /// timer. The new one-second repeat timer treats cd as seconds left.
    /// </summary>
    private void OprOpenShop()
    {
        int cdTime = EldaRaCore.GetIntance().getShopTimeCd((byte)m_curShopType);
        bool specialOpen = PubMethod.CheckSpecialShopOpenForever(m_curShopType);
        if(cdTime > 0 && !specialOpen)
        {
            TimerHelper.KillTimer(m_iTimerId);
            m_iTimerId = TimerHelper.SetRepeatTimer(UpdateTimer, 1f);
            m_iTimerCd = cdTime;
        }
    }
    /// <summary>
    /// Public static wrapper over CheckShopOpen that takes the raw byte shop type.
    /// </summary>
    public static bool IsShopAvailable(byte type)
    {
        return CheckShopOpen((EShopType)type);
    }

    /// <summary>
    /// Per-shop key for the time-limited discount that OnRefresh applies to the refresh cost. A
    /// shop type without an entry keeps a multiplier of 1.
    /// </summary>
    private Dictionary<int, GameClient.ETimeLimitDiscountType> m_discountType = new Dictionary<int, ETimeLimitDiscountType>
    {
        {(int)EShopType.EST_NormalShop, ETimeLimitDiscountType.ActiveShopSaleNormalShop},
        {(int)EShopType.EST_SpecialShop, ETimeLimitDiscountType.ActiveShopSaleSpecialShop},
        {(int)EShopType.EST_WanderingMerchant, ETimeLimitDiscountType.ActiveShopSaleWanderingMerchant},
        {(int)EShopType.EST_HonorShop, ETimeLimitDiscountType.ActiveShopSaleHonorShop},
        {(int)EShopType.EST_WarmeritsShop, ETimeLimitDiscountType.ActiveShopSaleWarmeritsShop},
        {(int)EShopType.EST_MeritsShop, ETimeLimitDiscountType.ActiveShopSaleMeritsShop},
        {(int)EShopType.EST_FamilyShop, ETimeLimitDiscountType.ActiveShopSaleFamilyShop},
        {(int)EShopType.EST_Explore_ShopSecret, ETimeLimitDiscountType.ActiveShopSaleExploreSecretShop},
    };

	//判断有无打折
	bool isShopDiscount = false; 	
    /// <summary>
    /// Validates m_curShopType against the open shops. With none open it shows a message and fails.
    /// If the current type isn't among them, it shows a message, switches to the first open type
    /// (the lowest, since the list is sorted ascending) and still fails, so callers go back.
    /// OprOpenShop runs in every case, after any switch.
    /// </summary>
    private bool CheckShopList()
    {
        bool ret = true;
        List<ShopTypeData> typeDataList = GetShopListData();
        if (typeDataList.Count == 0)
        {
            PublicDialogSys.GetInstance().ShowFlashDialog("没有任何商店可以查看");
            ret = false;
        }
        else
        {
            bool hadType = false;
            for (int i = 0; i < typeDataList.Count; i++)
            {
                if (typeDataList[i].ShopType == m_curShopType)
                {
                    hadType = true;
                    break;
                }
            }
            if (!hadType)
            {
                ret = false;
                PublicDialogSys.GetInstance().ShowFlashDialog("商店未开启");
                m_curShopType = typeDataList[0].ShopType;
            }
        }
        OprOpenShop();
        return ret;
    }

    /// <summary>
    /// Tears down what entry set up: stops the countdown, destroys the UI, and leaves the money
    /// check only if entry had entered it.
    /// </summary>
    public override void ExitSys()
    {
        base.ExitSys();

        TimerHelper.KillTimer(m_iTimerId);
        m_iTimerId = -1;
        m_iTimerCd = -1;
        if (m_shopUI != null)
        {
            m_shopUI.DestroyShopUI();
            m_shopUI = null;
        }
        if (m_checkEnter)
        {
            m_checkEnter = false;
            EldaRaCore.LeaveCheckSys(ELimitSystemType.ELST_HasMoney);
        }
    }

    /// <summary>
    /// Central redraw. Viewing a shop stores its list in the snapshot first, which clears its red
    /// tip before the tab list is built. It reads the shop-wide discount flag (any positive stat
    /// counts) and re-validates with CheckShopList. It then feeds ShopUI the goods, the tabs, the
    /// header data and the discount state; a failed check returns to the previous system.
    /// </summary>
    private void HandleRefresh(EShopType shopType, bool resetPos)
    {
        if(shopType == m_curShopType)
        {
            RefreshPreShopData((byte)shopType);
        }
        isShopDiscount=game_client_.getShopDiscountStat()>0?true:false;
        if (CheckShopList())
        {
            m_shopUI.ShowShopUI(GetContentDataList(m_curShopType), resetPos, m_curShopType);
            m_shopUI.ShowShopList(GetShopListData());
            m_shopUI.SetBasicData(GetShopBasicData());
			m_shopUI.SetDiscountNum(isShopDiscount,m_curShopType);
        }
        else
        {
            PubMethod.NormalBackToLastSysCall();
        }
    }
    /// <summary>
    /// Builds the header data and, as a side effect, sets m_shopCostType. Gold is the default. The
    /// honor, war-merit, merits, family and explore shops switch to their own currency and show the
    /// money bar, and the merits shop also hides the refresh button. The special and wandering
    /// shops show the refresh time only when they are open forever.
    /// </summary>
    private ShopBasicData GetShopBasicData()
    {
        ShopBasicData data = new ShopBasicData();
        data.ShowMoney = false;
        data.ShowRefreshBtn = true;
        data.ShowRefreshTime = true;
        data.ShopTypeIcon = m_curShopType.ToString();
        // cdTime feeds both the close-time flag and the refresh label, and the label prints it as
        // an hour. E.g. cdTime 20 at local hour 14 takes the today prefix and reads 20:00.
        int cdTime = EldaRaCore.GetIntance().getShopTimeCd((byte)m_curShopType);
        bool specialOpen = PubMethod.CheckSpecialShopOpenForever(m_curShopType);
        data.ShowCloseTime = cdTime > 0 && !specialOpen;
        bool isToday = CheckIsToday(cdTime);
        string dayStr = isToday ? "今日" : "明日";
        data.RefreshTimeStr = dayStr + cdTime + ":00 时";
        m_shopCostType = ECostType.CT_INSUFFICIENT_GOLD;//显示金贲
        m_shopUI.ShowlabelActivityDes(false);
        //活动
        if (VarietyStoreMgr.getInstance().Opened(ActivityType.AT_VARIETY_STORE))
            m_shopUI.ShowActivityDes(m_curShopType);
        if (m_curShopType == EShopType.EST_HonorShop) // 荣誉币商店
        {
            m_shopCostType = ECostType.CT_HONOR;
            data.ShowMoney = true;
        }
        else if (m_curShopType == EShopType.EST_WarmeritsShop) // 战功商店
        {
            m_shopCostType = ECostType.CT_WARMERITS;
            data.ShowMoney = true;
        }
        else if (m_curShopType == EShopType.EST_MeritsShop) // 武勋商店
        {
            m_shopCostType = ECostType.CT_BATTLEPOINTS;
            data.ShowMoney = true;
            data.ShowRefreshBtn = false;
            data.ShowRefreshTime = true;
        }
        else if (m_curShopType == EShopType.EST_SpecialShop) // 神秘商店
        {
            data.ShowRefreshTime = specialOpen;
        }
        else if (m_curShopType == EShopType.EST_WanderingMerchant) // 云游商人
        {
            data.ShowRefreshTime = specialOpen;
        }
        else if (m_curShopType == EShopType.EST_FamilyShop)//  军团商店
        {
            m_shopCostType = ECostType.CT_COST_CORPS;
            data.ShowMoney = true;
        }
        else if(m_curShopType == EShopType.EST_Explore_ShopSecret) //探索商店
        {
            m_shopCostType = ECostType.CT_COST_PROBE;
            data.ShowMoney = true;
        }
        // For a shop still on the gold default, the goods are scanned and the first one priced in
        // CT_HIGHELITE_SOUL switches the money bar to that currency. Goods priced in other
        // currencies don't change it.
        if (!data.ShowMoney && EldaRaCore.GetIntance().shop_items_.ContainsKey((byte)m_curShopType))
        {
            List<SShopRefreshedItem> list = EldaRaCore.GetIntance().shop_items_[(byte)m_curShopType];
            for (int i = 0; i < list.Count; i++)
            {
                SShopRefreshedItem data2 = list[i];
                SShopItem conf = EldaRaCore.GetIntance().getShopItemData(data2.guid_);
                if (conf != null )
                {
                    int costType = 0;
                    int price = 0;
                    game_client_.getShopItemPrice((byte)m_curShopType, conf.item_id_, ref costType, ref price);
                    if (costType == (int)ECostType.CT_HIGHELITE_SOUL)
                    {
                        m_shopCostType = ECostType.CT_HIGHELITE_SOUL;
                        data.ShowMoney = true;
                        break;
                    }
                }
            }
        }
        string spriteDes = string.Empty;
        UIAtlas atlas = null;
        string colorDes = string.Empty;
        PubMethod.GetIconNameAndAtlas(m_shopCostType, -1, out spriteDes, out atlas, out colorDes);
        data.CostSpriteName = spriteDes;
        data.CostAtlas = atlas;
        // HadMoney is read after the final currency is known, so the bar shows the balance of that
        // currency.
        data.HadMoney = PubMethod.GetHadMoneyByType(m_shopCostType);
        
        return data;
    }

    /// <summary>
    /// Builds one tab per open shop in shop_items_, carrying name, selection, red tip and discount
    /// info. The tabs are then sorted by shop type, and CheckShopList relies on this order when it
    /// falls back to index 0.
    /// </summary>
    private List<ShopTypeData> GetShopListData()
    {
        List<ShopTypeData> list = new List<ShopTypeData>();
        Dictionary<byte, List<SShopRefreshedItem>> dic = EldaRaCore.GetIntance().shop_items_;

        if (null != dic)
        {
            var itor = dic.GetEnumerator();
            while (itor.MoveNext())
            {
                EShopType shopType = (EShopType)itor.Current.Key;
                if (CheckShopOpen(shopType))
                {
                    ShopTypeData data = new ShopTypeData();
                    data.Select = shopType == m_curShopType;
                    data.ShopType = shopType;
                    data.ShopName = string.Empty;
                    if (m_shopTypeDic.ContainsKey((int)shopType))
                    {
                        data.ShopName = m_shopTypeDic[(int)shopType];
                    }
                    data.ShowRed = CheckShopRedTips((byte)shopType);

					// Every tab gets the same shop-wide discount flag. The value and count come
					// from this shop's entry in the current activity and keep their defaults when
					// there is none.
					data.bShowDiscount = isShopDiscount;
					int activityid = game_client_.getShopDiscountActivityID();
					GameClient.SShopDiscountActivityUnitData discountData = game_client_.getShopDiscountActivityItemByShopType((byte)shopType, activityid);
					if (discountData != null)
					{
						data.nDiscount = discountData.discount_val_;
						data.nNum = discountData.discount_num_;
					}					
                    list.Add(data);
                }
            }
        }
        // Orders tabs ascending by enum value, e.g. types 6, 0, 3 become 0, 3, 6.
        list.Sort((shop0, shop1) =>
        {
            if (shop0.ShopType > shop1.ShopType)
            {
                return 1;
            }
            if (shop0.ShopType < shop1.ShopType)
            {
                return -1;
            }
            return 0;
        });
        return list;
    }
    /// <summary>
    /// Collects item ids useful to the top checkCardCount cards, as ranked by
    /// LazyUpChecker.GetTopCard, so matching goods can be flagged. It checks six equipment slots
    /// per card. A slot item held in fewer copies than its max adds that item and its whole
    /// material tree, and GetEquipNeedList then adds upgrade costs. Each id appears once.
    /// </summary>
    public List<int> GetCardNeedItemList(int checkCardCount, EShopType shopType)
    {
        List<int> needList = new List<int>();
        List<GameCard> topCardList = LazyUpChecker.GetTopCard(checkCardCount, true);
        if (topCardList != null)
        {
            ItemData item = null;
            for (int i = 0; i < topCardList.Count; i++)
            {
                for (int j = 0; j < 6; j++)
                {
                    EquipmentState state = game_client_.checkEquipItem((ushort)topCardList[i].card_data_.card_sid_, (byte)j, ref item);
                    if(item != null)
                    {
                        int haveNum = game_client_.item_bag_.getItemCount(item.sitem_data_.item_sid_);
                        int maxNum = game_client_.getEquipItemMaxNum((ushort)topCardList[i].card_data_.card_sid_,(byte)j);
                        if (haveNum < maxNum)
                        {
                            SetAllMaterail(item.sitem_data_.item_sid_, ref needList);
                        }
                    }
                }
            }
            GetEquipNeedList(topCardList,shopType, ref needList);
        }
        return needList;
    }
    /// <summary>
    /// For each equipment of each card, the branch depends on the break point. Below one
    /// (break_mark_ 0) it adds the strengthen cost items, or, when strengthen_flag_ is set, the
    /// current shop's goods whose item effect matches exp_item_effect_. At a break point it adds
    /// the break cost items instead. Awaken costs are added in both cases, only ECostType.Item
    /// costs count, and each id is added once.
    /// </summary>
    private void GetEquipNeedList(List<GameCard> cardList, EShopType shopType,ref List<int> needList)
    {
        if (!PubMethod.CheckSysOpen(ELimitSystemType.ELST_EQUIP_UPGRATE, true) && cardList == null)
        {
            return;
        }
        for (int i = 0; i < cardList.Count; i++)
        {
            for (int j = 0; j < cardList[i].equips_.Count; j++)
            {
                Equip equipData = cardList[i].equips_[j];
                SEquipConf conf = getEquipConf(equipData.id_);
                SEquipStrengthen strengthLv = getEquipStrengthenByID(equipData.id_, equipData.level_);
                SEquipAwaken awakenLv = getEquipAwakenByID(equipData.id_, equipData.star_);
                EItemEffect effectType = EItemEffect.EIE_NONE;
                if (conf != null)
                {
                    effectType = (EItemEffect)conf.exp_item_effect_;
                }
                if(strengthLv != null && strengthLv.break_mark_ == 0)
                {
                    if (conf != null && conf.strengthen_flag_ == 0)
                    {
                        if (strengthLv.getCosts() != null && strengthLv.getCosts().Count > 0)
                        {
                            for (int k = 0; k < strengthLv.getCosts().Count; k++)
                            {
                                if (strengthLv.getCosts()[k].type_ == (int)ECostType.Item)
                                {
                                    int id = strengthLv.getCosts()[k].id_;
                                    if (!needList.Contains(id))
                                    {
                                        needList.Add(id);
                                    }
                                }
                            }
                        }
                    }
                    else
                    {
                        // shop_items_ is indexed directly here, so the shop must be present.
                        // GetContentDataList checks that before it calls in.
                        List<SShopRefreshedItem> list = EldaRaCore.GetIntance().shop_items_[(byte)shopType];
                        for (int k = 0; k < list.Count; k++)
                        {
                            SShopItem conf2 = EldaRaCore.GetIntance().getShopItemData(list[k].guid_);
                            if (conf2 != null)
                            {
                                ItemData item = game_client_.getItemData((ushort)conf2.item_id_);
                                if (item != null)
                                {
                                    if (item.sitem_data_.item_effect_ == (byte)effectType && effectType != EItemEffect.EIE_NONE)
                                    {
                                        if (!needList.Contains(conf2.item_id_))
                                        {
                                            needList.Add(conf2.item_id_);
                                        }

                                    }
                                }
                            }

                        }
                    }
                }
                else
                {
                    SEquipStrengthenBreak breakConf = getEquipStrengthenBreakByID(equipData.id_, equipData.level_);
                    if(breakConf != null && breakConf.getCosts()!= null && breakConf.getCosts().Count>0)
                    {
                        for(int k =0; k<breakConf.getCosts().Count; k++)
                        {
                            if(breakConf.getCosts()[k].type_ == (int)ECostType.Item)
                            {
                                int id = breakConf.getCosts()[k].id_;
                                if (!needList.Contains(id))
                                {
                                    needList.Add(id);
                                }
                            }
                        }
                    }
                }
                if(awakenLv != null)
                {
                    if (awakenLv.getCosts() != null && awakenLv.getCosts().Count > 0)
                    {
                        for (int k = 0; k < awakenLv.getCosts().Count; k++)
                        {
                            if (awakenLv.getCosts()[k].type_ == (int)ECostType.Item)
                            {
                                int id = awakenLv.getCosts()[k].id_;
                                if (!needList.Contains(id))
                                {
                                    needList.Add(id);
                                }
                            }
                        }
                    }
                }

            }
        }
    }
    /// <summary>
    /// Depth-first collection. It adds the id, then recurses into each crafting material, or, when
    /// the item has no materials, into its fragment item if one exists. E.g. A made of B and C,
    /// where B has neither and C has only fragment F, gives A, B, C, F.
    /// </summary>
    private void SetAllMaterail(ushort itemSId, ref List<int> needList)
    {
        if (!needList.Contains(itemSId))
        {
            needList.Add(itemSId);
        }
        ItemData item = game_client_.getItemData(itemSId);
        if (item != null)
        {
            List<SItemMaterialData> materials = item.materials_;
            if (materials != null && materials.Count > 0)
            {
                for (int i = 0; i < materials.Count; i++)
                {
                    SetAllMaterail(materials[i].item_sid_, ref needList);
                }
            }
            else
            {
                ItemData fragItem = EldaRaCore.GetIntance().getItemData(item.sitem_data_.fragment_id_);
                if (fragItem != null)
                {
                    SetAllMaterail(fragItem.sitem_data_.item_sid_, ref needList);
                }
            }
        }
    }
    /// <summary>
    /// Turns a shop's live goods into display items, skipping goods without config and goods whose
    /// config has item_type_ 4. The grid name uses the index in the raw list, so skipped goods
    /// leave gaps, e.g. ShopItem_0, ShopItem_2. The need list is built once, for the top 6 cards.
    /// </summary>
    private List<ContentItemData> GetContentDataList(EShopType shopType)
    {
        List<ContentItemData> list = new List<ContentItemData>();
        if (EldaRaCore.GetIntance().shop_items_.ContainsKey((byte)shopType))
        {
            List<SShopRefreshedItem> dataList = EldaRaCore.GetIntance().shop_items_[(byte)shopType];
            List<int> cardNeetList = GetCardNeedItemList(6,shopType);
            for (int i = 0; i < dataList.Count; i++)
            {
                SShopRefreshedItem data = dataList[i];
                SShopItem conf = EldaRaCore.GetIntance().getShopItemData(data.guid_);
                if (conf != null && conf.item_type_ != 4)
                {
                    int costType = 0;
                    int price = 0;
                    game_client_.getShopItemPrice((byte)shopType, conf.item_id_, ref costType, ref price);

                    // A positive had_buy_ marks the goods as sold out, which also suppresses the
                    // need marker.
                    bool had = (data.had_buy_ > 0);
                    ContentItemData contentItemData = GetContentItemData(i, conf, price, costType, had, data.buy_time_, shopType, cardNeetList.Contains(conf.item_id_));
                    list.Add(contentItemData);
                }
            }
        }
        return list;
    }
    /// <summary>
    /// Builds one display item. The total is unit price times stack size, without any discount, and
    /// is coloured red when it exceeds the held amount of that currency. E.g. price 30 × 5 = 150
    /// against 100 held shows a red 150.
    /// </summary>
    private ContentItemData GetContentItemData(int index, SShopItem ssItem, int price, int costType, bool had_buy_, int buy_time, EShopType shopType, bool isNeed)
    {
        ContentItemData data = new ContentItemData();
        data.m_guid = ssItem.guid_;
        data.m_gridItemName = "ShopItem_" + index;
        data.NormalData = PubMethod.GetItemNormalData(ssItem.item_id_);
        data.NormalData.ItemCount = ssItem.item_num_;
        string Sprite = string.Empty;
        UIAtlas Atlas = null;
        string ColorStr = string.Empty;
        PubMethod.GetIconNameAndAtlas((ECostType)costType, -1, out Sprite, out Atlas, out ColorStr);
        data.m_moenySpriteName = Sprite;
        data.m_moenyAtlas = Atlas;
        int allPrice = price * ssItem.item_num_;
        long costTypeNum = PubMethod.GetHadMoneyByType((ECostType)costType);
        string colorPrice = string.Empty;
		
		

        if (allPrice > costTypeNum)
        {
            colorPrice = "[ff0000]";
        }
		
        data.m_moneyCount = colorPrice + allPrice;
        data.m_bSellout = had_buy_;
        data.m_isNeed = isNeed && !had_buy_;
		
        // Only the merits shop shows a purchase limit, as left/max, e.g. buy_max_time_ 5 with
        // buy_time 2 gives 3/5. A max of 0 leaves m_isLimited false.
        if (shopType == EShopType.EST_MeritsShop) // 武勋商店
        {
            data.m_isLimited = ssItem.buy_max_time_ > 0;
            data.m_leftCount = (ssItem.buy_max_time_ - buy_time) + "/" + ssItem.buy_max_time_;
        }
        // Only a mark_ of 1 sets the hot flag.
        data.m_isHot = ssItem.mark_ == 1 ? true : false;
        return data;
    }
    /// <summary>
    /// True when the local hour is at or before the given hour, e.g. 20 at 20:30 counts as today,
    /// and 19 at that time does not.
    /// </summary>
    private bool CheckIsToday(int refreshHour)
    {
        int hour = getLocalDateTime().Hour;
        return hour <= refreshHour;
    }

    /// <summary>
    /// Confirm callback of the buy dialog. It recomputes the total with the same discount rule as
    /// OnBuyItem. Only when the balance covers it does it send buy_shop_item with the shop number,
    /// guid and item id, then play the sound for that currency. A diamond shortfall opens the
    /// jump-or-tip window, any other shortfall the get-path dialog, and an unknown guid does
    /// nothing.
    /// </summary>
    private void SendBuyItemRequest(int guid)
    {
        SShopItem ssItem = EldaRaCore.GetIntance().getShopItemData(guid);
        if (ssItem != null)
        {
            int costType = 0;
            int price = 0;
            game_client_.getShopItemPrice((byte)m_curShopType, ssItem.item_id_, ref costType, ref price);

			long hadMoney = PubMethod.GetHadMoneyByType((ECostType)costType);
            int needMoney = price * ssItem.item_num_;

			if(isShopDiscount == true)
			{		
				int activityid = game_client_.getShopDiscountActivityID();
				GameClient.SShopDiscountActivityUnitData discountData = game_client_.getShopDiscountActivityItemByShopType((byte)m_curShopType, activityid);
				if (discountData != null)
				{
					int ShopDiscountNum = (int)discountData.discount_num_;//整个商店活动可打折次数
					int nConnt = 0;
					int nTimePeroid = 2;
					game_client_.getShopDiscountActivityStateByShopType((byte)m_curShopType, ref nConnt, ref nTimePeroid);
					int nLeft = ShopDiscountNum - nConnt;

					if (nLeft > 0)
					{
						needMoney = (int)(needMoney * discountData.discount_val_*0.1f);
					}
				}
            }	
			
            if (hadMoney >= needMoney)
            {
                EldaRaCore.HandleGMCmd("buy_shop_item " + ((byte)m_curShopType).ToString() + " " + guid + " " + ssItem.item_id_);
                // The sound is looked up by the currency's enum name; a MaxCount result falls back
                // to CostDefault.
                AudioType type = AudioTypeConvert.GetAudioTyep(((ECostType)costType).ToString());
                if (type == AudioType.MaxCount)
                {
                    type = AudioType.CostDefault;
                }
                EldaRaCore.GetIntance().GetEventMgr().SendEvent(AudioEventData.CreateAudioOnEvent(type));
            }
            else if (costType == (int)ECostType.CT_DIAMONDS)
            {
                ResourcesLackSys.GetInstance().ShowJumpOrTipWindow(ETipWindownType.DiamondLack, string.Empty, "取 消", "前 往");
            }
            else
            {
                PublicDialogSys.GetInstance().ShowGetPathDialog((ECostType)costType, null, false);
            }
        }
    }

    /// <summary>
    /// Runs each second while a countdown is active. A positive count is shown as a TimeSpan
    /// string, e.g. 3725 seconds as 01:02:05. At zero or below it shows a closing message, returns
    /// to the previous system and stops the timer. The decrement after the branch still runs on
    /// that last tick, moving the count from -1 to -2.
    /// </summary>
    private void UpdateTimer()
    {
        if (m_iTimerCd > 0)
        {
            TimeSpan ts = TimeSpan.FromSeconds(m_iTimerCd);
            m_shopUI.ShowCDTime(ts.ToString());
        }
        else
        {
            PublicDialogSys.GetInstance().ShowFlashDialog("商店关闭");
            PubMethod.NormalBackToLastSysCall();
            TimerHelper.KillTimer(m_iTimerId);
            m_iTimerId = -1;
            m_iTimerCd = -1;
        }

        m_iTimerCd--;
    }
}
