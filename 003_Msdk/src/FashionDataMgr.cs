/*
 * Builds client-side lists of clothes and wing appearance items, reading them from the EldaRaCore
 * singleton in the constructor. It keeps the full catalog, a shop listing, the player's bag, six
 * equip slots per type with their unlock levels, fuse materials and a chain of upgrade stones,
 * each keyed by the int value of PlayerFashionType. Later calls change these lists in place:
 * RefreshBagFashions resyncs the bag list, and EquipFashion and UnEquipFashion move entries
 * between the bag list and a slot. RefreshFuseFashions and RefreshUpgradeFashions build working
 * lists from the bag and equip lists, so they should run after those lists are current. Getters
 * return the live lists, so a caller that changes one changes this manager's state.
 */
using System.Collections.Generic;
using static GameClient;

public class FashionDataMgr
{
    /// <summary>
    /// Default guid per type, keyed by the int value of PlayerFashionType. Field initializers run
    /// before the constructor body, so this map is filled before any Init method reads it. Every
    /// Init and refresh path looks up its type here with the indexer, so a missing key throws
    /// KeyNotFoundException. The Wing entry is -1, so a wing is excluded only if its guid is -1.
    /// </summary>
    private readonly Dictionary<int, int> m_fashionDefaultId = new Dictionary<int, int>()
    {
        { 0, (int)EldaRaCore.GetIntance().getGlobalVar("GV_DefaultFashionGuid") },
        { 1, -1 },
    };
    /// <summary>
    /// Every catalog entry per type except the default guid, whatever its is_show_ value, sorted by
    /// SortFashionByQuality.
    /// </summary>
    private readonly Dictionary<int, List<FashionItemData>> m_allFashions;
    /// <summary>
    /// Shop listing per type, merged from the shop table and the shown catalog entries, sorted by
    /// SortShopFashion.
    /// </summary>
    private readonly Dictionary<int, List<FashionItemData>> m_shopFashions;
    /// <summary>
    /// Owned items per type. EquipFashion takes an entry out of this list and UnEquipFashion puts
    /// it back, so a single FashionItemData object is in this list or in a slot.
    /// </summary>
    private readonly Dictionary<int, List<FashionItemData>> m_bagFashions;
    /// <summary>
    /// Six entries per type, where list index i is slot i + 1. A null entry marks an empty slot, so
    /// readers must check for null.
    /// </summary>
    private readonly Dictionary<int, List<FashionItemData>> m_equipFashions;
    /// <summary>
    /// One value per slot, parallel to m_equipFashions: -1 when the slot is filled or already
    /// unlocked, otherwise the player level needed. It is computed only at construction and is not
    /// updated when the player levels up.
    /// </summary>
    private readonly Dictionary<int, List<int>> m_equipLockLevel;
    /// <summary>
    /// Fuse materials the player holds (count &gt; 0) per type, captured at construction with their
    /// counts at that time.
    /// </summary>
    private readonly Dictionary<int, List<FashionFuseItemData>> m_fuseItems;
    private readonly List<FashionStoneData> m_stones;
    /// <summary>
    /// Quality cap read from GV_QualityHighest. RefreshFuseFashions keeps only items below it.
    /// </summary>
    private readonly int m_highestQuality;

    private readonly int m_fuseCount = 2;
    /// <summary>
    /// Not readonly because RefreshFuseFashions replaces it with the new list returned by FindAll.
    /// </summary>
    private List<FashionItemData> m_fuseFashions = new List<FashionItemData>();
    /// <summary>
    /// Rebuilt in place by RefreshUpgradeFashions, so a reference from GetUpgradeFashions sees each
    /// rebuild.
    /// </summary>
    private List<FashionItemData> m_upgradeFashions = new List<FashionItemData>();

    public FashionDataMgr()
    {
        m_allFashions = new Dictionary<int, List<FashionItemData>>();
        m_shopFashions = new Dictionary<int, List<FashionItemData>>();
        m_bagFashions = new Dictionary<int, List<FashionItemData>>();
        m_fuseItems = new Dictionary<int, List<FashionFuseItemData>>();
        m_equipFashions = new Dictionary<int, List<FashionItemData>>();
        m_equipLockLevel = new Dictionary<int, List<int>>();
        m_stones = new List<FashionStoneData>();

        // Each Init reads m_fashionDefaultId, which is already filled. None of them reads
        // m_highestQuality, so it can be assigned after them.
        InitAllFashions();
        InitShopFashions();
        InitBagFashions();
        InitComposeItems();
        InitEquipFashions();
        InitStone();

        m_highestQuality = (int)EldaRaCore.GetIntance().getGlobalVar("GV_QualityHighest");
    }

    /// <summary>
    /// Builds the shop list per type in two passes. Shop table rows are added first, then catalog
    /// rows with is_show_ == 1 that are not the default guid. A catalog row is skipped when its
    /// guid_ is already a key, so a shop entry wins over a catalog entry with the same id. A
    /// repeated ItemId among the shop rows makes Dictionary.Add throw ArgumentException.
    /// </summary>
    private void InitShopFashions()
    {
        Dictionary<int, FashionItemData> clothesDic = new Dictionary<int, FashionItemData>();
        int count = EldaRaCore.GetIntance().getCountOfFashionShop();
        for (int i = 0; i < count; i++)
        {
            GameClient.SAppearanceShop data = EldaRaCore.GetIntance().getOneOfFashionShop(i);
            if (data != null)
            {
                FashionItemData itemData = new FashionItemData(data, PlayerFashionType.Clothes);
                clothesDic.Add(itemData.ItemId, itemData);
            }
        }
        count = EldaRaCore.GetIntance().getCountOfFashionData();
        for (int i = 0; i < count; i++)
        {
            GameClient.SFashionData data = EldaRaCore.GetIntance().getOneOfFashionData(i);
            if (data != null && data.is_show_ == 1 && data.guid_ != m_fashionDefaultId[(int)PlayerFashionType.Clothes] && !clothesDic.ContainsKey(data.guid_))
            {
                FashionItemData itemData = new FashionItemData(data.guid_, PlayerFashionType.Clothes);
                clothesDic.Add(itemData.ItemId, itemData);
            }
        }
        Dictionary<int, FashionItemData> wingDic = new Dictionary<int, FashionItemData>();
        count = EldaRaCore.GetIntance().getCountOfWingsShop();
        for (int i = 0; i < count; i++)
        {
            GameClient.SAppearanceShop data = EldaRaCore.GetIntance().getOneOfWingsShop(i);
            if (data != null)
            {
                FashionItemData itemData = new FashionItemData(data, PlayerFashionType.Wing);
                wingDic.Add(itemData.ItemId, itemData);
            }
        }
        count = EldaRaCore.GetIntance().getCountOfWingsData();
        for (int i = 0; i < count; i++)
        {
            GameClient.SWingsData data = EldaRaCore.GetIntance().getOneOfWingsData(i);
            if (data != null && data.is_show_ == 1 && data.guid_ != m_fashionDefaultId[(int)PlayerFashionType.Wing] && !wingDic.ContainsKey(data.guid_))
            {
                FashionItemData itemData = new FashionItemData(data.guid_, PlayerFashionType.Wing);
                wingDic.Add(itemData.ItemId, itemData);
            }
        }

        // Dictionary value order is not defined, so the sort sets the order the shop shows.
        List<FashionItemData> clothesList = new List<FashionItemData>(clothesDic.Values);
        clothesList.Sort(SortShopFashion);
        List<FashionItemData> wingList = new List<FashionItemData>(wingDic.Values);
        wingList.Sort(SortShopFashion);

        m_shopFashions[(int)PlayerFashionType.Clothes] = clothesList;
        m_shopFashions[(int)PlayerFashionType.Wing] = wingList;
    }

    /// <summary>
    /// Lists every catalog clothes and wing entry except the default guid, including rows with
    /// is_show_ other than 1, and sorts them from highest quality down.
    /// </summary>
    private void InitAllFashions()
    {
        List<FashionItemData> clothesDataList = new List<FashionItemData>();
        int clothesCount = EldaRaCore.GetIntance().getCountOfFashionData();
        for (int i = 0; i < clothesCount; i++)
        {
            GameClient.SFashionData data = EldaRaCore.GetIntance().getOneOfFashionData(i);
            if (data != null && data.guid_ != m_fashionDefaultId[(int)PlayerFashionType.Clothes])
            {
                FashionItemData itemData = new FashionItemData(data.guid_, PlayerFashionType.Clothes);
                clothesDataList.Add(itemData);
            }
        }

        List<FashionItemData> wingDataList = new List<FashionItemData>();
        int wingCount = EldaRaCore.GetIntance().getCountOfWingsData();
        for (int i = 0; i < wingCount; i++)
        {
            GameClient.SWingsData data = EldaRaCore.GetIntance().getOneOfWingsData(i);
            if (data != null && data.guid_ != m_fashionDefaultId[(int)PlayerFashionType.Wing])
            {
                FashionItemData itemData = new FashionItemData(data.guid_, PlayerFashionType.Wing);                
                wingDataList.Add(itemData);
            }
        }
        clothesDataList.Sort(SortFashionByQuality);
        wingDataList.Sort(SortFashionByQuality);

        m_allFashions[(int)PlayerFashionType.Clothes] = clothesDataList;
        m_allFashions[(int)PlayerFashionType.Wing] = wingDataList;
    }

    /// <summary>
    /// Snapshots owned items from Fashion_bag_ and wings_bag_. A null bag or null dictionary gives
    /// an empty list instead of an error. Entries whose state_ is 2 are skipped. Clothes also skip
    /// the default guid, while wings apply no default check. The map is cleared and both keys are
    /// set again, so repeated calls replace the lists instead of adding to them.
    /// </summary>
    private void InitBagFashions()
    {
        List<FashionItemData> clothesList = new List<FashionItemData>();
        FashionBag clothesBag = EldaRaCore.GetIntance().Fashion_bag_;
        if (clothesBag != null && clothesBag.Fashions_ != null)
        {
            List<PlayerFashion> clothesValuesList = new List<PlayerFashion>(clothesBag.Fashions_.Values);
            for (int i = 0; i < clothesValuesList.Count; i++)
            {
                if (clothesValuesList[i].state_ != 2 && clothesValuesList[i].guid_ != m_fashionDefaultId[(int)PlayerFashionType.Clothes])
                {
                    FashionItemData itemData = new FashionItemData(clothesValuesList[i]);
                    clothesList.Add(itemData);
                }
            }
        }
        clothesList.Sort(SortFashionByQuality);

        List<FashionItemData> wingList = new List<FashionItemData>();
        WingsBag wingsBag = EldaRaCore.GetIntance().wings_bag_;
        if (wingsBag != null && wingsBag.wings_ != null)
        {
            List<PlayerWings> wingValuesList = new List<PlayerWings>(wingsBag.wings_.Values);
            for (int i = 0; i < wingValuesList.Count; i++)
            {
                if (wingValuesList[i].state_ != 2)
                {
                    FashionItemData itemData = new FashionItemData(wingValuesList[i]);
                    wingList.Add(itemData);
                }
            }
        }
        wingList.Sort(SortFashionByQuality);

        m_bagFashions.Clear();
        m_bagFashions[(int)PlayerFashionType.Clothes] = clothesList;
        m_bagFashions[(int)PlayerFashionType.Wing] = wingList;
    }

    /// <summary>
    /// Collects fuse materials the player holds. Rows from the fix table become stone items, and
    /// rows from the odds table whose appearace_type_ is 3 become scroll items. Both keep only ids
    /// with a positive item_bag_ count. When getItemData returns null, an item with default fields
    /// is still added and routed by its default Type.
    /// </summary>
    private void InitComposeItems()
    {
        List<FashionFuseItemData> clothesList = new List<FashionFuseItemData>();
        List<FashionFuseItemData> wingsList = new List<FashionFuseItemData>();
        int count = EldaRaCore.GetIntance().getCountOfAppearaceFuseFix();
        for (int i = 0; i < count; i++)
        {
            GameClient.SAppearaceFuseFix data = EldaRaCore.GetIntance().getOneOfAppearaceFuseFix(i);
            if (data != null)
            {
                // The table id is cast to ushort to match the item bag API, so ids above 65535
                // wrap.
                int itemCount = EldaRaCore.GetIntance().item_bag_.getItemCount((ushort)data.item_id_);
                if (itemCount > 0)
                {
                    GameClient.ItemData itemData = EldaRaCore.GetIntance().getItemData((ushort)data.item_id_);
                    FashionFuseItemData fuseItemData = new FashionFuseItemData();
                    if (itemData != null)
                    {
                        fuseItemData.Id = data.item_id_;
                        fuseItemData.Atlas = itemData.sitem_data_.itemAtlas_;
                        fuseItemData.Icon = itemData.itemIcon_;
                        fuseItemData.Quality = itemData.sitem_data_.quality_level_;
                        fuseItemData.Type = (GameClient.EDisplayType)data.appearace_type_;
                        fuseItemData.FuseType = GameClient.EAppearaceFuseType.EAFT_Stone;
                        fuseItemData.Count = itemCount;
                    }
                    // Only a Type equal to Wing, cast to EDisplayType, goes to the wing list. Any
                    // other value goes to the clothes list.
                    if (fuseItemData.Type == (GameClient.EDisplayType)PlayerFashionType.Wing)
                    {
                        wingsList.Add(fuseItemData);
                    }
                    else
                    {
                        clothesList.Add(fuseItemData);
                    }
                }
            }
        }
        count = EldaRaCore.GetIntance().getCountOfAppearaceFuseOdds();
        for (int i = 0; i < count; i++)
        {
            GameClient.SAppearaceFuseOdds data = EldaRaCore.GetIntance().getOneOfAppearaceFuseOdds(i);
            if (data != null && data.appearace_type_ == 3)
            {
                int itemCount = EldaRaCore.GetIntance().item_bag_.getItemCount((ushort)data.appearace_id_);
                if (itemCount > 0)
                {
                    GameClient.ItemData itemData = EldaRaCore.GetIntance().getItemData((ushort)data.appearace_id_);
                    FashionFuseItemData fuseItemData = new FashionFuseItemData();
                    if (itemData != null)
                    {
                        fuseItemData.Id = data.appearace_id_;
                        fuseItemData.Atlas = itemData.sitem_data_.itemAtlas_;
                        fuseItemData.Icon = itemData.itemIcon_;
                        fuseItemData.Quality = itemData.sitem_data_.quality_level_;
                        fuseItemData.FuseType = GameClient.EAppearaceFuseType.EAFT_Scroll;
                        fuseItemData.Count = itemCount;
                    }
                    if (fuseItemData.Type == (GameClient.EDisplayType)PlayerFashionType.Wing)
                    {
                        wingsList.Add(fuseItemData);
                    }
                    else
                    {
                        clothesList.Add(fuseItemData);
                    }
                }
            }
        }

        m_fuseItems.Clear();
        m_fuseItems[(int)PlayerFashionType.Clothes] = clothesList;
        m_fuseItems[(int)PlayerFashionType.Wing] = wingsList;
    }

    /// <summary>
    /// Builds six slots per type. Slot numbers 1 to 6 are used both for the bag lookups and for the
    /// GV_FashionOpenLevelN and GV_WingOpenLevelN global names. A filled slot (not the default
    /// guid) gets lock -1. An empty slot gets -1 once the player level reaches its open level,
    /// otherwise it gets the open level. For example, at level 20 an empty slot with open level 30
    /// stores 30, and at level 30 it stores -1. With no player the level is 0, so any empty slot
    /// with a positive open level shows as locked.
    /// </summary>
    private void InitEquipFashions()
    {
        int playerLevel = 0;
        GameClient.SUserPlayer player = EldaRaCore.GetIntance().player_;
        if (player != null)
        {
            playerLevel = player.player_level_;
        }
        // Each list always gets exactly six entries, with null for empty slots, so list index i
        // stays aligned with slot i + 1.
        List<FashionItemData> clothesDataList = new List<FashionItemData>(6);
        List<int> clothesLockLevelList = new List<int>(6);
        for (int i = 0; i < 6; i++)
        {
            int openLevel = (int)EldaRaCore.GetIntance().getGlobalVar("GV_FashionOpenLevel" + (i + 1));
            PlayerFashion data = EldaRaCore.GetIntance().Fashion_bag_.getEquipFashionByIndex(i + 1);
            if (data != null && data.guid_ != m_fashionDefaultId[(int)PlayerFashionType.Clothes])
            {
                clothesDataList.Add(new FashionItemData(data));
                clothesLockLevelList.Add(-1);
            }
            else
            {
                clothesDataList.Add(null);

                if (playerLevel >= openLevel)
                {
                    clothesLockLevelList.Add(-1);
                }
                else
                {
                    clothesLockLevelList.Add(openLevel);
                }
            }
        }

        List<FashionItemData> wingDataList = new List<FashionItemData>(6);
        List<int> wingLockLevelList = new List<int>(6);
        for (int i = 0; i < 6; i++)
        {
            int openLevel = (int)EldaRaCore.GetIntance().getGlobalVar("GV_WingOpenLevel" + (i + 1));
            PlayerWings data = EldaRaCore.GetIntance().wings_bag_.getEquipWingByIndex((byte)(i + 1));
            if (data != null && data.guid_ != m_fashionDefaultId[(int)PlayerFashionType.Wing])
            {
                wingDataList.Add(new FashionItemData(data));
                wingLockLevelList.Add(-1);
            }
            else
            {
                wingDataList.Add(null);

                if (playerLevel >= openLevel)
                {
                    wingLockLevelList.Add(-1);
                }
                else
                {
                    wingLockLevelList.Add(openLevel);
                }
            }
        }

        m_equipFashions[(int)PlayerFashionType.Clothes] = clothesDataList;
        m_equipLockLevel[(int)PlayerFashionType.Clothes] = clothesLockLevelList;
        m_equipFashions[(int)PlayerFashionType.Wing] = wingDataList;
        m_equipLockLevel[(int)PlayerFashionType.Wing] = wingLockLevelList;
    }

    /// <summary>
    /// Resyncs the cached bag list with the live bag in place. First it drops entries whose Id is
    /// no longer a bag key. Then it appends bag entries that are not EIS_delete, not the default
    /// guid and not already listed by Id, and finally it sorts again. Entries that survive keep
    /// their object identity, so references held by callers stay valid. Nothing happens if the type
    /// has no cached list.
    /// </summary>
    public void RefreshBagFashions(PlayerFashionType type)
    {
        if (type == PlayerFashionType.Clothes)
        {
            Dictionary<int, PlayerFashion> bagData = EldaRaCore.GetIntance().Fashion_bag_.Fashions_;
            List<FashionItemData> fashionList;
            if (m_bagFashions.TryGetValue((int)type, out fashionList))
            {
                // Entries are collected first and removed afterwards, because removing during the
                // forward index loop would skip the element after each removal.
                List<FashionItemData> removeList = new List<FashionItemData>();
                for (int i = 0; i < fashionList.Count; i++)
                {
                    if (!bagData.ContainsKey(fashionList[i].Id))
                    {
                        removeList.Add(fashionList[i]);
                    }
                }
                for (int i = 0; i < removeList.Count; i++)
                {
                    fashionList.Remove(removeList[i]);
                }

                foreach (int key in bagData.Keys)
                {
                    // Exists is a linear scan, so this pass costs bag size times list size.
                    if (bagData[key].state_ != (int)GameClient.EBagItemState.EIS_delete && bagData[key].guid_ != m_fashionDefaultId[(int)PlayerFashionType.Clothes] && !fashionList.Exists((FashionItemData d) => { return d.Id == key; }))
                    {
                        FashionItemData newData = new FashionItemData(bagData[key]);
                        fashionList.Add(newData);
                    }
                }

                fashionList.Sort(SortFashionByQuality);
            }
        }
        else if (type == PlayerFashionType.Wing)
        {
            Dictionary<int, PlayerWings> bagData = EldaRaCore.GetIntance().wings_bag_.wings_;
            List<FashionItemData> fashionList;
            if (m_bagFashions.TryGetValue((int)type, out fashionList))
            {
                List<FashionItemData> removeList = new List<FashionItemData>();
                for (int i = 0; i < fashionList.Count; i++)
                {
                    if (!bagData.ContainsKey(fashionList[i].Id))
                    {
                        removeList.Add(fashionList[i]);
                    }
                }
                for (int i = 0; i < removeList.Count; i++)
                {
                    fashionList.Remove(removeList[i]);
                }

                foreach (int key in bagData.Keys)
                {
                    if (bagData[key].state_ != (int)GameClient.EBagItemState.EIS_delete && bagData[key].guid_ != m_fashionDefaultId[(int)PlayerFashionType.Wing] && !fashionList.Exists((FashionItemData d) => { return d.Id == key; }))
                    {
                        FashionItemData newData = new FashionItemData(bagData[key]);
                        fashionList.Add(newData);
                    }
                }

                fashionList.Sort(SortFashionByQuality);
            }
        }
    }

    /// <summary>
    /// Rebuilds the fuse candidates from the bag list, keeping only items whose quality is below
    /// m_highestQuality. The old list is cleared before it is replaced, so a list obtained earlier
    /// from GetFuseFashions becomes empty rather than stale. For example, with a cap of 5, bag
    /// qualities 5, 4 and 3 leave 4 and 3. An unknown type leaves the list empty.
    /// </summary>
    public void RefreshFuseFashions(PlayerFashionType type)
    {
        m_fuseFashions.Clear();
        List<FashionItemData> fashionList;
        if (m_bagFashions.TryGetValue((int)type, out fashionList))
        {
            // FindAll returns a new list in bag order: quality from high to low, then by ItemId.
            m_fuseFashions = fashionList.FindAll((FashionItemData d) => { return d.Quality < m_highestQuality; });
        }
    }

    /// <summary>
    /// Rebuilds the upgrade candidates as the bag list plus every non-null equip slot. Equipped
    /// items come first, and each group is ordered by SortFashionByQuality. The list is cleared and
    /// filled in place.
    /// </summary>
    public void RefreshUpgradeFashions(PlayerFashionType type)
    {
        m_upgradeFashions.Clear();
        List<FashionItemData> fashionList;
        if (m_bagFashions.TryGetValue((int)type, out fashionList))
        {
            m_upgradeFashions.AddRange(fashionList);
        }
        if (m_equipFashions.TryGetValue((int)type, out fashionList))
        {
            for (int i = 0; i < fashionList.Count; i++)
            {
                if (fashionList[i] != null)
                {
                    m_upgradeFashions.Add(fashionList[i]);
                }
            }
        }
        // r.Equip.CompareTo(l.Equip) puts true before false. For l equipped and r not,
        // false.CompareTo(true) is -1, so l comes first.
        m_upgradeFashions.Sort((FashionItemData l, FashionItemData r) =>
        {
            if (l.Equip == r.Equip)
            {
                return SortFashionByQuality(l, r);
            }
            return r.Equip.CompareTo(l.Equip);
        });
    }

    /// <summary>
    /// Each stone row links an ingredient id_ to a product fused_id_ at a cost of num_. A shared
    /// dictionary means the same id always maps to one object, so rows join into chains through
    /// PreItem. For example, rows (id A, fused B, num 3) and (id B, fused C, num 4) give B.PreItem
    /// = A with cost 3 and C.PreItem = B with cost 4, and m_stones holds B then C. A appears only
    /// as PreItem. If a fused_id_ repeats across rows, that object is added again and the later
    /// row's values win.
    /// </summary>
    private void InitStone()
    {
        GameClient.SAppearaceFuseStone[] stones;
        EldaRaCore.GetIntance().getAppearaceFuseStoneAll(out stones);
        m_stones.Clear();
        Dictionary<int, FashionStoneData> dic = new Dictionary<int, FashionStoneData>();
        for (int i = 0; i < stones.Length; i++)
        {
            FashionStoneData data;
            if (!dic.ContainsKey(stones[i].fused_id_))
            {
                data = CreateFashionStone(stones[i].fused_id_);
                dic.Add(data.Id, data);
            }
            else
            {
                data = dic[stones[i].fused_id_];
            }
            FashionStoneData preData;
            if (!dic.ContainsKey(stones[i].id_))
            {
                preData = CreateFashionStone(stones[i].id_);
                dic.Add(preData.Id, preData);
            }
            else
            {
                preData = dic[stones[i].id_];
            }
            if (data != null)
            {
                data.ComposeCost = stones[i].num_;
                data.PreItem = preData;
                m_stones.Add(data);
            }
        }
        // Only the lookup map is cleared. The stone objects stay reachable through m_stones and
        // PreItem.
        dic.Clear();
    }

    /// <summary>
    /// Always returns a new stone with the Id set. Display fields are filled only when item data
    /// exists for the id cast to ushort, and are left at their defaults otherwise.
    /// </summary>
    private FashionStoneData CreateFashionStone(int id)
    {
        FashionStoneData stone = new FashionStoneData();
        stone.Id = id;
        GameClient.ItemData itemData = EldaRaCore.GetIntance().getItemData((ushort)id);
        if (itemData != null)
        {
            stone.Atlas = PubMethod.GetAtlasByAtlasName(itemData.itemAtlas_, false, false);
            stone.Icon = itemData.itemIcon_;
            stone.Name = itemData.itemName_;
            stone.Quality = itemData.sitem_data_.quality_level_;
        }
        return stone;
    }

    /// <summary>
    /// Orders items from highest quality to lowest, with equal qualities ordered by ascending
    /// ItemId. For example, (q3, id 9), (q5, id 2) and (q3, id 4) sort to (q5, 2), (q3, 4), (q3,
    /// 9).
    /// </summary>
    private int SortFashionByQuality(FashionItemData l, FashionItemData r)
    {
        if (l.Quality == r.Quality)
        {
            return l.ItemId.CompareTo(r.ItemId);
        }
        return r.Quality.CompareTo(l.Quality);
    }

    /// <summary>
    /// Items whose LockedType is EDGT_Clothes come first. After that, quality runs from low to
    /// high, the reverse of SortFashionByQuality, with ties ordered by ascending ItemId.
    /// </summary>
    private int SortShopFashion(FashionItemData l, FashionItemData r)
    {
        if (l.LockedType == GameClient.EDisplayGetType.EDGT_Clothes && r.LockedType != GameClient.EDisplayGetType.EDGT_Clothes)
        {
            return -1;
        }
        else if (r.LockedType == GameClient.EDisplayGetType.EDGT_Clothes && l.LockedType != GameClient.EDisplayGetType.EDGT_Clothes)
        {
            return 1;
        }

        if (l.Quality == r.Quality)
        {
            return l.ItemId.CompareTo(r.ItemId);
        }
        return l.Quality.CompareTo(r.Quality);
    }

    /// <summary>
    /// Empties every collection, including the default-id map and any lists callers hold references
    /// to. The Init methods are called only from the constructor, so after this the catalog, shop,
    /// equip, fuse item and stone data stay empty for this instance.
    /// </summary>
    public void Clear()
    {
        m_equipFashions.Clear();
        m_equipLockLevel.Clear();
        m_fashionDefaultId.Clear();
        m_allFashions.Clear();
        m_shopFashions.Clear();
        m_bagFashions.Clear();
        m_stones.Clear();
        m_fuseItems.Clear();
        m_fuseFashions.Clear();
        m_upgradeFashions.Clear();
    }

    /// <summary>
    /// Returns the live cached list. For an unknown type it returns a fresh empty list that is not
    /// stored, so additions to that list are lost.
    /// </summary>
    public List<FashionItemData> GetBagFashions(PlayerFashionType type)
    {
        if (m_bagFashions.ContainsKey((int)type))
        {
            return m_bagFashions[(int)type];
        }
        return new List<FashionItemData>();
    }

    public List<FashionItemData> GetUpgradeFashions()
    {
        return m_upgradeFashions;
    }

    /// <summary>
    /// Returns null when index is past the end. Only the upper bound is checked, so index must be
    /// non-negative.
    /// </summary>
    public FashionItemData GetBagFashionByIndex(PlayerFashionType type, int index)
    {
        List<FashionItemData> fashionList = GetBagFashions(type);
        if (fashionList != null && fashionList.Count > index)
        {
            return fashionList[index];
        }
        return null;
    }

    public FashionItemData GetUpgradeFashionByIndex(int index)
    {
        if (m_upgradeFashions.Count > index)
        {
            return m_upgradeFashions[index];
        }
        return null;
    }

    public List<FashionItemData> GetShopFashions(PlayerFashionType type)
    {
        if (m_shopFashions.ContainsKey((int)type))
        {
            return m_shopFashions[(int)type];
        }
        return new List<FashionItemData>();
    }

    public FashionItemData GetShopFashionByIndex(PlayerFashionType type, int index)
    {
        List<FashionItemData> fashionList = GetShopFashions(type);
        if (fashionList != null && fashionList.Count > index)
        {
            return fashionList[index];
        }
        return null;
    }

    public List<FashionItemData> GetFuseFashions()
    {
        return m_fuseFashions;
    }

    /// <summary>
    /// Index is 0-based into the list last built by RefreshFuseFashions, and must be non-negative.
    /// </summary>
    public FashionItemData GetFuseFashionByIndex(int index)
    {
        if (m_fuseFashions.Count > index)
        {
            return m_fuseFashions[index];
        }
        return null;
    }

    /// <summary>
    /// Each value in selects is a fuse-list index. Out-of-range indexes are skipped, and a repeated
    /// index adds the same item twice.
    /// </summary>
    public List<FashionItemData> GetSelectFuseFashions(List<int> selects)
    {
        List<FashionItemData> datas = new List<FashionItemData>();
        for (int i = 0; i < selects.Count; i++)
        {
            FashionItemData data = GetFuseFashionByIndex(selects[i]);
            if (data != null)
            {
                datas.Add(data);
            }
        }
        return datas;
    }

    /// <summary>
    /// The returned list keeps null entries for empty slots.
    /// </summary>
    public List<FashionItemData> GetEquipFashions(PlayerFashionType type)
    {
        List<FashionItemData> fashionList;
        if (m_equipFashions.TryGetValue((int)type, out fashionList))
        {
            return fashionList;
        }
        return new List<FashionItemData>();
    }

    /// <summary>
    /// The index is 0-based here, while EquipFashion and UnEquipFashion take 1-based slots. It
    /// returns null both for an empty slot and for an index past the end.
    /// </summary>
    public FashionItemData GetEquipFashionByIndex(PlayerFashionType type, int index)
    {
        List<FashionItemData> fashionList = GetEquipFashions(type);
        if (fashionList != null && fashionList.Count > index)
        {
            return fashionList[index];
        }
        return null;
    }

    /// <summary>
    /// Parallel to GetEquipFashions: the entry at index i is -1 or the level that unlocks slot i +
    /// 1.
    /// </summary>
    public List<int> GetEquipLockLevel(PlayerFashionType type)
    {
        List<int> levelList;
        if (m_equipLockLevel.TryGetValue((int)type, out levelList))
        {
            return levelList;
        }
        return new List<int>();
    }

    /// <summary>
    /// Counts copies that match by ItemId, not by Id, across the bag list and the filled slots. For
    /// example, two bag entries and one equipped entry with ItemId 7 give 3.
    /// </summary>
    public int GetFashionCount(PlayerFashionType type, int itemId)
    {
        List<FashionItemData> fashionList;
        int count = 0;
        if (m_bagFashions.TryGetValue((int)type, out fashionList))
        {
            for (int i = 0; i < fashionList.Count; i++)
            {
                if (fashionList[i].ItemId == itemId)
                {
                    count++;
                }
            }
        }
        if (m_equipFashions.TryGetValue((int)type, out fashionList))
        {
            for (int i = 0; i < fashionList.Count; i++)
            {
                if (fashionList[i] != null && fashionList[i].ItemId == itemId)
                {
                    count++;
                }
            }
        }
        return count;
    }

    /// <summary>
    /// Appends the item read from the live bag and sorts again, without checking whether the Id is
    /// already listed. It returns the new entry, or null when the type has no list or the bag has
    /// no item with that id.
    /// </summary>
    public FashionItemData AddBagFashion(PlayerFashionType type, int id)
    {
        List<FashionItemData> fashionList;
        if (m_bagFashions.TryGetValue((int)type, out fashionList))
        {
            if (type == PlayerFashionType.Clothes)
            {
                PlayerFashion data = EldaRaCore.GetIntance().Fashion_bag_.getPlayerFashion(id);

                if (data != null)
                {
                    FashionItemData newData = new FashionItemData(data);
                    fashionList.Add(newData);
                    fashionList.Sort(SortFashionByQuality);
                    return newData;
                }
            }
            else if (type == PlayerFashionType.Wing)
            {
                PlayerWings data = EldaRaCore.GetIntance().wings_bag_.getPlayerWings(id);

                if (data != null)
                {
                    FashionItemData newData = new FashionItemData(data);
                    fashionList.Add(newData);
                    fashionList.Sort(SortFashionByQuality);
                    return newData;
                }
            }
        }
        return null;
    }

    /// <summary>
    /// Removes only the first entry with a matching Id. If there is no match, nothing changes.
    /// </summary>
    public void RemoveBagFashion(PlayerFashionType type, int id)
    {
        List<FashionItemData> fashionList;
        if (m_bagFashions.TryGetValue((int)type, out fashionList))
        {
            for (int i = 0; i < fashionList.Count; i++)
            {
                if (fashionList[i].Id == id)
                {
                    fashionList.RemoveAt(i);
                    break;
                }
            }
        }
    }

    /// <summary>
    /// Performs only the removal half of RefreshBagFashions and adds nothing. The indexer requires
    /// the type's bag list to exist, which construction sets up for Clothes and Wing.
    /// </summary>
    public void RemoveBagFashions(PlayerFashionType type)
    {
        if (type == PlayerFashionType.Clothes)
        {
            Dictionary<int, PlayerFashion> bagData = EldaRaCore.GetIntance().Fashion_bag_.Fashions_;
            List<FashionItemData> fashionList = m_bagFashions[(int)type];
            List<FashionItemData> removeList = new List<FashionItemData>();
            for (int i = 0; i < fashionList.Count; i++)
            {
                if (!bagData.ContainsKey(fashionList[i].Id))
                {
                    removeList.Add(fashionList[i]);
                }
            }
            for (int i = 0; i < removeList.Count; i++)
            {
                fashionList.Remove(removeList[i]);
            }
        }
        else if (type == PlayerFashionType.Wing)
        {
            Dictionary<int, PlayerWings> bagData = EldaRaCore.GetIntance().wings_bag_.wings_;
            List<FashionItemData> fashionList = m_bagFashions[(int)type];
            List<FashionItemData> removeList = new List<FashionItemData>();
            for (int i = 0; i < fashionList.Count; i++)
            {
                if (!bagData.ContainsKey(fashionList[i].Id))
                {
                    removeList.Add(fashionList[i]);
                }
            }
            for (int i = 0; i < removeList.Count; i++)
            {
                fashionList.Remove(removeList[i]);
            }
        }
    }

    /// <summary>
    /// Returns null for an unknown type or an index past the end, and index must be non-negative.
    /// </summary>
    public FashionFuseItemData GetFuseItemByIndex(PlayerFashionType type, int index)
    {
        List<FashionFuseItemData> itemList;
        if (m_fuseItems.TryGetValue((int)type, out itemList))
        {
            if (itemList != null && itemList.Count > index)
            {
                return itemList[index];
            }
        }
        return null;
    }

    /// <summary>
    /// List.Find returns null when no entry has this Id.
    /// </summary>
    public FashionItemData GetBagFashionsById(PlayerFashionType type, int id)
    {
        List<FashionItemData> fashionList = GetBagFashions(type);
        if (fashionList != null)
        {
            return fashionList.Find((FashionItemData d) => { return d.Id == id; });
        }
        return new FashionItemData();
    }

    /// <summary>
    /// Moves the bag entry whose Id is newId into the given slot and sets Equip to true. The slot
    /// is 1-based. Whatever was in the slot is overwritten without being returned to the bag, so a
    /// caller replacing an item should call UnEquipFashion first. If newId is not in the bag, data
    /// stays null and the slot becomes empty.
    /// </summary>
    public void EquipFashion(PlayerFashionType type, int index, int newId)
    {
        List<FashionItemData> bagList;
        List<FashionItemData> equipList;
        if (m_bagFashions.TryGetValue((int)type, out bagList) && m_equipFashions.TryGetValue((int)type, out equipList))
        {
            if (bagList != null && equipList != null)
            {
                // Converts the slot to a list index, so slot 1 becomes index 0.
                index -= 1;
                FashionItemData data = null;
                for (int i = 0; i < bagList.Count; i++)
                {
                    if (bagList[i].Id == newId)
                    {
                        data = bagList[i];
                        data.Equip = true;
                        bagList.RemoveAt(i);
                        break;
                    }
                }
                if (equipList.Count > index)
                {
                    equipList[index] = data;
                }
            }
        }
    }

    /// <summary>
    /// Empties the 1-based slot. A non-null occupant gets Equip set to false and goes back into the
    /// bag list, which is then sorted again. An empty slot is simply set to null again.
    /// </summary>
    public void UnEquipFashion(PlayerFashionType type, int index)
    {
        List<FashionItemData> bagList;
        List<FashionItemData> equipList;
        if (m_bagFashions.TryGetValue((int)type, out bagList) && m_equipFashions.TryGetValue((int)type, out equipList))
        {
            if (bagList != null && equipList != null)
            {
                index -= 1;
                if (equipList.Count > index)
                {
                    FashionItemData unEquipData = equipList[index];
                    if (unEquipData != null)
                    {
                        unEquipData.Equip = false;
                        bagList.Add(unEquipData);
                        bagList.Sort(SortFashionByQuality);
                    }
                    equipList[index] = null;
                }
            }
        }
    }

    /// <summary>
    /// Returns the live list of stones that are products of some stone row, in table order.
    /// </summary>
    public List<FashionStoneData> GetStoneDatas()
    {
        return m_stones;
    }

    /// <summary>
    /// Only ids that appear as a fused_id_ are in m_stones. Any other id returns false without
    /// checking the bag.
    /// </summary>
    public bool IsBaptizeStoneEnough(int id, int count)
    {
        FashionStoneData data = null;
        for (int i = 0; i < m_stones.Count; i++)
        {
            if (m_stones[i].Id == id)
            {
                data = m_stones[i];
                break;
            }
        }
        if (data != null)
        {
            return IsBaptizeStoneEnough(data, count);
        }
        return false;
    }

    /// <summary>
    /// Counts whole stones in the bag, then whole stones that the fragments can make. If the total
    /// is still short and a PreItem exists, it multiplies the shortfall by ComposeCost and checks
    /// the predecessor recursively. For example, need 5 with 2 in the bag and 7 fragments at 3 per
    /// stone gives 2 + 2 = 4, so lack is 1. With a cost of 3, it then asks whether 3 of the
    /// predecessor are available.
    /// </summary>
    private bool IsBaptizeStoneEnough(FashionStoneData data, int need)
    {
        // Returns early when whole stones alone are enough, which skips the fragment lookup.
        int bagCount = EldaRaCore.GetIntance().item_bag_.getItemCount((ushort)data.Id);
        if (bagCount >= need)
        {
            return true;
        }

        GameClient.ItemData itemData = EldaRaCore.GetIntance().getItemData((ushort)data.Id);
        int fragCount = 0;
        if (itemData != null)
        {
            GameItemBag itemBag = EldaRaCore.GetIntance().item_bag_;
            if (itemBag != null)
            {
                int count = itemBag.getItemCount(itemData.sitem_data_.fragment_id_);
                GameClient.ItemData fragItemData = EldaRaCore.GetIntance().getItemData(itemData.sitem_data_.fragment_id_);
                if (fragItemData != null)
                {
                    // Integer division drops leftover fragments. For example, 7 fragments at 3 per
                    // stone count as 2 stones.
                    fragCount = count / fragItemData.sitem_data_.item_effect_param2_;
                }
            }
        }
        
        if (fragCount + bagCount >= need)
        {
            return true;
        }
        else if (data.PreItem != null)
        {
            int lack = need - bagCount - fragCount;
            need = data.ComposeCost * lack;
            return IsBaptizeStoneEnough(data.PreItem, need);
        }
        else
        {
            return false;
        }
    }

    /// <summary>
    /// Checks need against count plus the whole stones the fragments can make. Count is supplied by
    /// the caller, and the bag quantity of id itself is not read here. For example, 10 fragments at
    /// 4 per stone with count 1 gives 2 + 1 = 3, which meets need 3. It returns false when either
    /// item's data is missing.
    /// </summary>
    public bool IsRefineStoneEnough(int id, int need, int count)
    {
        GameClient.ItemData itemData = EldaRaCore.GetIntance().getItemData((ushort)id);
        if (itemData != null)
        {
            int bagCount = EldaRaCore.GetIntance().item_bag_.getItemCount(itemData.sitem_data_.fragment_id_);
            GameClient.ItemData fragItemData = EldaRaCore.GetIntance().getItemData(itemData.sitem_data_.fragment_id_);
            if (fragItemData != null)
            {
                return bagCount / fragItemData.sitem_data_.item_effect_param2_ + count >= need;
            }
        }
        return false;
    }

    /// <summary>
    /// Swaps two slots using 0-based indices, including empty (null) slots. The lock levels in
    /// m_equipLockLevel are not swapped. When the indices are equal, nothing changes.
    /// </summary>
    public void ReplaceEquipFashion(PlayerFashionType type, int index0, int index1)
    {
        List<FashionItemData> equipList;
        if (m_equipFashions.TryGetValue((int)type, out equipList) && equipList.Count > index0 && equipList.Count > index1)
        {
            FashionItemData data0 = equipList[index0];
            FashionItemData data1 = equipList[index1];
            equipList[index0] = data1;
            equipList[index1] = data0;
        }
    }
}
