/*
 * Keeps a client-side cache of runes and builds the lists, property rows and suit rows that the
 * rune screens display. m_items maps rune IDs to item data, and m_equipItemsToCardIDDic maps card
 * IDs to lists indexed by slot, with null for an empty slot. An equipped rune is one shared object
 * in both maps, so changing it through one map shows in the other. The constructor fills the equip
 * lists before FreshFuWenBag, because that refresh reads them. GetFuWenCardData sets m_cardData,
 * which GetCompareFuWenProps and CheckShowOneKeyEquipBtn read, so it has to run before them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using static GameClient;

//符文数据
/// <summary>
/// 符文系统本地数据管理模块
/// </summary>
public class FuWenSysDataMgr
{
    #region constructor

    public FuWenSysDataMgr()
    {
        // Keys are EFuWenSortType values cast to int. FiltrateFuwenBySortType multiplies its
        // quality comparison by the mapped sign, so a value of -1 reverses that order.
        m_sortTypeToNumDic = new Dictionary<int, int>() {
            {0,1},
            {1,1},
            {2,1},
            {3,-1},
        };
        //刷新符文背包
        Dictionary<int, GameCard> courentDic = GameClient.game_client_.card_bag_.GetActivedCards();
        // Builds and stores the slot list of each activated card. The first call also creates the
        // equip dictionary.
        foreach (KeyValuePair<int, GameCard> pair in courentDic)
        {
            GetEquipedItems( pair.Key);//刷新镶嵌符文
        }
        // Only needed when there are no activated cards, because GetEquipedItems has not yet
        // created the dictionary.
        if (m_equipItemsToCardIDDic == null)
        {
            m_equipItemsToCardIDDic = new Dictionary<int, List<FuWenSysItemData>>();
        }

        // Has to come after the equip lists are built, because FreshFuWenBag enumerates
        // m_equipItemsToCardIDDic and overlays the equipped entries on the bag entries.
        FreshFuWenBag();
        m_suitIDToCountDic = new Dictionary<int, int>();
    }

    /// <summary>
    /// Empties and drops the three caches. Most methods read m_items and the equip dictionary
    /// without null checks, so the instance is not meant to be used after this.
    /// </summary>
    public void Destroy()
    {
        if (m_items != null)
        {
            m_items.Clear();
            m_items = null;
        }
        if (m_equipItemsToCardIDDic != null)
        {
            m_equipItemsToCardIDDic.Clear();
            m_equipItemsToCardIDDic = null;
        }
        if (m_suitIDToCountDic != null)
        {
            m_suitIDToCountDic.Clear();
            m_suitIDToCountDic = null;
        }
    }
    #endregion

    #region 拆卸符文
    public void UnEquipRune(int cardID, byte slot)
    {
        // Stays 0 when the card has no list or no entry in the given slot, and the lookup below
        // then uses key 0.
        int courentEquipIndex = 0;
        if (m_equipItemsToCardIDDic.ContainsKey(cardID))
        {
            // Matches on the entry's stored m_slot, not on its position in the list.
            for (int i = 0; i < m_equipItemsToCardIDDic[cardID].Count; i++)
            {
                if (m_equipItemsToCardIDDic[cardID][i] != null
                    && (byte)m_equipItemsToCardIDDic[cardID][i].m_slot == slot)
                {
                    courentEquipIndex = m_equipItemsToCardIDDic[cardID][i].m_fuWenID;
                    // Sets the entry to null instead of removing it, so the list length and the
                    // slot-to-index mapping stay the same.
                    m_equipItemsToCardIDDic[cardID][i] = null;
                }
            }
        }
        if (m_items.ContainsKey(courentEquipIndex))
        {
            // Clears the equipped flag on the cached rune so that bag filters using m_fuWenEquip
            // treat it as free again.
            m_items[courentEquipIndex].m_fuWenEquip = false;
        }
    }
    #endregion

    /// <summary>
    /// 选择符文项，checkMark都为false
    /// </summary>
    public void ResetCheckMark()
    {
        foreach (KeyValuePair<int, FuWenSysItemData> pair in m_items)
        {
            pair.Value.m_checkMark = false;
        }
    }

    #region 数据的刷新
    //刷新符文背包数据
    public void FreshFuWenBag()
    {
        if (m_items == null)
        {
            m_items = new Dictionary<int, FuWenSysItemData>();
        }
        // Rebuilds from scratch. Every bag rune starts as unequipped, with empty name strings.
        m_items.Clear();
        Dictionary<int, RuneInst> runes = GameClient.game_client_.rune_bag_.runes_;
        foreach (KeyValuePair<int, RuneInst> pair in runes)
        {
            if (m_items.ContainsKey(pair.Key))
            {
                m_items[pair.Key].SetData(pair.Value, false, string.Empty,string.Empty,string.Empty,string.Empty);
            }
            else
            {
                FuWenSysItemData data = new FuWenSysItemData(
                    pair.Value, false, string.Empty,string.Empty, string.Empty, string.Empty);
                m_items.Add(pair.Key, data);
            }
        }
        // Equipped entries then replace the bag entry with the same ID, or get added if the bag
        // lacks it. For example, if rune 7 sits in card 3's list, m_items[7] becomes that list's
        // object, with m_fuWenEquip set and the card name filled in.
        foreach (KeyValuePair<int, List<FuWenSysItemData>> pair in m_equipItemsToCardIDDic)
        {
            for (int p = 0; p < pair.Value.Count; p++)
            {
                if (pair.Value[p] == null)
                {
                    continue;
                }

                if (!m_items.ContainsKey(pair.Value[p].m_fuWenID))
                {
                    m_items.Add(pair.Value[p].m_fuWenID, pair.Value[p]);
                }
                else
                {
                    m_items[pair.Value[p].m_fuWenID] = pair.Value[p];
                }
            }
        }
    }
    //刷新卡牌镶嵌数据

    public List<FuWenSysItemData> GetEquipedItems(int cardID)
    {
        // Refreshes one card's slot list from rune_bag_ and stores it, returning the same list
        // object that the dictionary now holds.
        if (m_equipItemsToCardIDDic == null)
        {
            m_equipItemsToCardIDDic = new Dictionary<int, List<FuWenSysItemData>>();
        }
        List<FuWenSysItemData> dataList = null;
        if (m_equipItemsToCardIDDic.ContainsKey(cardID))
        {
            dataList = m_equipItemsToCardIDDic[cardID];
        }
        else
        {
            // A new list is stored only if the card name lookup below succeeds. An unknown
            // non-leader card gets an empty list that is never stored.
            dataList = new List<FuWenSysItemData>();
            
        }
        string belongToCardName = string.Empty;
        // The leader card's runes are labelled with the player's name, and every other card's
        // runes with that card's name.
        if (GameClient.game_client_.isLeaderCard(cardID))
        {
            belongToCardName = GameClient.game_client_.player_.playerName_;
        }
        else
        {
            GameCard gameCard = GameClient.game_client_.card_bag_.getGameCard(cardID);
            if (gameCard == null)
            {
                return dataList;
            }
            belongToCardName = gameCard.cardName_;
        }

        // Walks every slot below MaxCount and uses (int)slot as the list index. A list that is
        // already long enough is updated in place, and a shorter one is extended by one entry per
        // slot.
        for (GameClient.ERuneSlot slot = GameClient.ERuneSlot.Pos1; slot < GameClient.ERuneSlot.MaxCount; slot++)
        {
            RuneInst runeInst = GameClient.game_client_.rune_bag_.getEquipRuneInst(cardID, (byte)slot);
            if (dataList.Count > (int)slot)
            {
                if (runeInst != null)
                {
                    //符文ID为卡牌镶嵌信息里面存储符文的信息
                    if (dataList[(int)slot] == null)
                    {
                        dataList[(int)slot] = new FuWenSysItemData(runeInst, true, belongToCardName
                            ,string.Empty, string.Empty, string.Empty);
                        dataList[(int)slot].SetSlot(slot);
                    }
                    else
                    {
                        // Reuses the existing object, so a reference to it held in m_items sees
                        // the refreshed data.
                        dataList[(int)slot].SetData(runeInst, true, belongToCardName
                            , string.Empty, string.Empty, string.Empty);
                        dataList[(int)slot].SetSlot(slot);
                    }
                    dataList[(int)slot].m_cardID = cardID;
                }
                else
                {
                    // An empty slot becomes null rather than being removed. For example, if only
                    // slot 2 is empty, dataList[2] is null and the other indices keep their runes.
                    dataList[(int)slot] = null;
                }
            }
            else
            {
                if (runeInst != null)
                {
                    FuWenSysItemData data = new FuWenSysItemData(runeInst, true,
                        belongToCardName, string.Empty, string.Empty, string.Empty);
                    data.SetSlot(slot);
                    data.m_cardID = cardID;
                    dataList.Add(data);
                }
                else
                {
                    dataList.Add(null);
                }
            }
        }
        // Stores the refreshed list for the card, overwriting any earlier reference.
        if (!m_equipItemsToCardIDDic.ContainsKey(cardID))
        {
            m_equipItemsToCardIDDic.Add(cardID, dataList);
        }
        else
        {
            m_equipItemsToCardIDDic[cardID] = dataList;
        }

        return dataList;
    }
    #endregion

    #region 获取符文信息
    /// <summary>
    /// Returns the cached entry, or null when the ID is not in the bag cache.
    /// </summary>
    public FuWenSysItemData GetRuneItemData(int runeID)
    {
        if (m_items.ContainsKey(runeID))
        {
            return m_items[runeID];
        }
        return null;
    }

    /// <summary>
    /// Type 1 takes every cached rune. Type 2 takes every rune when slot is MaxCount, and otherwise
    /// only runes whose m_slot equals slot. Type 3 takes only unequipped runes. Any other type
    /// gives an empty list. With type 1 the slot argument is not used.
    /// </summary>
    public List<FuWenSysItemData> GetItemDataList(int type, GameClient.ERuneSlot slot = GameClient.ERuneSlot.MaxCount)
    {
        //crrent bag runes
        List<FuWenSysItemData> dataList = new List<FuWenSysItemData>();
        foreach (KeyValuePair<int, FuWenSysItemData> pair in m_items)
        {
            if (type == 1)
            {
                dataList.Add(pair.Value);
            }
            else if (type == 2)
            {
                if (slot == GameClient.ERuneSlot.MaxCount)
                {
                    dataList.Add(pair.Value);
                }
                else if (pair.Value.m_slot == slot)
                {
                    dataList.Add(pair.Value);
                }
            }
            else if (type == 3)
            {
                if (pair.Value.m_fuWenEquip == false)
                {
                    dataList.Add(pair.Value);
                }
            }
        }
        // The order is: equipped first, then slot ascending, suit ascending, quality descending,
        // level descending and ID ascending. For example, two unequipped runes with the same slot
        // and suit and qualities 3 and 5 sort with the quality 5 rune first.
        dataList.Sort((pre, after) =>
        {
            if (pre.m_fuWenEquip && !after.m_fuWenEquip)
            {
                return -1;
            }
            if (after.m_fuWenEquip && !pre.m_fuWenEquip)
            {
                return 1;
            }
            if (pre.m_slot < after.m_slot)
            {
                return -1;
            }
            if (pre.m_slot > after.m_slot)
            {
                return 1;
            }
            if (pre.m_suitID < after.m_suitID)
            {
                return -1;
            }
            if (pre.m_suitID > after.m_suitID)
            {
                return 1;
            }
            if (pre.m_quality > after.m_quality)
            {
                return -1;
            }
            if (pre.m_quality < after.m_quality)
            {
                return 1;
            }
            if (pre.m_level > after.m_level)
            {
                return -1;
            }
            if (pre.m_level < after.m_level)
            {
                return 1;
            }
            if (pre.m_fuWenID < after.m_fuWenID)
            {
                return -1;
            }
            if (pre.m_fuWenID > after.m_fuWenID)
            {
                return 1;
            }
            return 0;
        });
        return dataList;
    }

    /// <summary>
    /// Marks which runes a multi-synthesis pass would take, changing m_checkMark on the shared item
    /// objects directly. MaxCount keeps all runes and unchecks them. Any other quality keeps and
    /// checks only the runes whose m_color equals it. Runes left out are not touched.
    /// </summary>
    public List<FuWenSysItemData> GetQualityDataList(
        List<FuWenSysItemData> dataList, GameClient.ERuneQuality quality)
    {
        List<FuWenSysItemData> list = new List<FuWenSysItemData>();
        for (int i = 0; i < dataList.Count;i++ )
        {
            if (quality == GameClient.ERuneQuality.MaxCount)
            {
                dataList[i].m_checkMark = false;
                list.Add(dataList[i]);
            }
            else if (dataList[i].m_color == (int)quality)
            {
                dataList[i].m_checkMark = true;
                list.Add(dataList[i]);
            }
        }

        // Unchecks the last Count % 4 kept runes so that the checked count is a multiple of
        // m_multiSynthCount. For example, 10 matches give 10 % 4 = 2, so the last two are
        // unchecked and 8 stay checked.
        int moreIndex = (list.Count) % m_multiSynthCount;
        for (int i = 0; i < moreIndex; i++)
        {
            int index = list.Count - 1 - i;
            if (index >= 0 && index < list.Count )
            {
                list[index].m_checkMark = false;
            }
        }
        return list;
    }
    //根据tagID道具类型为1保护符		item_effect_ 20
    //卡牌祝福为 2	          item_effect_ 19
    public List<FuWenSysItemData> GetItemsList(int type)
    {
        List<FuWenSysItemData> dataList = new List<FuWenSysItemData>();
        // Any type other than 1 selects effect 19.
        byte itemEffectType = (type == 1) ? (byte)20 : (byte)19;
        int checkType = 0;
        List<GameItem> list = new List<GameItem>();
        // Takes only the first item of each non-empty stack as its representative, so each stack
        // gives at most one row.
        foreach (KeyValuePair<ushort, List<GameItem>> pair in GameClient.game_client_.item_bag_.sid_items)
        {
            List<GameItem> itemList = pair.Value;
            if (itemList.Count == 0 || itemList[0].item_data_.sitem_data_.item_effect_ != itemEffectType)
            {
                continue;
            }
            list.Add(itemList[0]);
        }
        // Sorts by quality_level_ ascending. A null item compares as equal.
        list.Sort((GameItem item, GameItem compare) =>
                {
                    if (item == null || compare == null)
                    {
                        return 0;
                    }
                    if (item.item_data_.sitem_data_.quality_level_
                        > compare.item_data_.sitem_data_.quality_level_)
                    {
                        return 1;
                    }
                    else if (item.item_data_.sitem_data_.quality_level_
                        == compare.item_data_.sitem_data_.quality_level_)
                    {
                        return 0;
                    }
                    return -1;
                });
        for (int i = 0; i < list.Count; i++)
        {
            FuWenSysItemData itemData = new FuWenSysItemData(list[i], checkType);
            dataList.Add(itemData);
        }
        return dataList;
    }
    #endregion

    #region 获取已装备符文信息
    /// <summary>
    /// Replaces m_cardData on each call. Later calls to GetCompareFuWenProps and
    /// CheckShowOneKeyEquipBtn work on this card.
    /// </summary>
    public FuWenCardData GetFuWenCardData(int cardID)
    {
        m_cardData = new FuWenCardData(cardID);
        List<FuWenSysItemData> dataList = GetEquipedItems(cardID);
        if (dataList == null)
        {
            return m_cardData;
        }
        // Enumerates a copy so that the loop can assign into m_cardData.m_equips, which changing
        // the dictionary while enumerating it would not allow. Keys are used as slot indices, and
        // keys past the list length keep their original values.
        Dictionary<int, FuWenSysItemData> equipsCopy = new Dictionary<int, FuWenSysItemData>(m_cardData.m_equips);
        foreach (KeyValuePair<int, FuWenSysItemData> pair in equipsCopy)
        {
            if (pair.Key < dataList.Count)
            {
                m_cardData.m_equips[pair.Key] = dataList[pair.Key];
            }

        }
        return m_cardData;
    }

    /// <summary>
    /// Sums the properties of all runes equipped on the card by prop_index_ into the returned list.
    /// Suit rows are appended to suitPropList, which the method does not clear.
    /// </summary>
    public List<FuWenPropData> GetEquipedPropList(int cardID, ref List<FuWenPropData> suitPropList)
    {
        List<FuWenPropData> list = new List<FuWenPropData>();
        Dictionary<int, RuneProp> props = new Dictionary<int, RuneProp>();
        for (GameClient.ERuneSlot slot = GameClient.ERuneSlot.Pos1; slot < GameClient.ERuneSlot.MaxCount; slot++)
        {
            RuneInst runeInst = GameClient.game_client_.rune_bag_.getEquipRuneInst(cardID, (byte)slot);
            if (runeInst != null)
            {
                if (runeInst.main_prop_ != null)
                {
                    GetRuneProp(runeInst.main_prop_, ref props);
                }
                if (runeInst.prefix_prop_ != null)
                {
                    GetRuneProp(runeInst.prefix_prop_, ref props);
                }
                if (runeInst.append_prop_ != null)
                {
                    for (int i = 0; i < runeInst.append_prop_.Count; i++)
                    {
                        if (runeInst.append_prop_[i] != null)
                        {
                            GetRuneProp(runeInst.append_prop_[i], ref props);
                        }
                    }
                }
                // m_suitIDToCountDic is shared scratch state. It counts equipped runes per suit
                // during this call and is cleared at the end, so each call starts from zero.
                if (m_suitIDToCountDic.ContainsKey(runeInst.suit_))
                {
                    m_suitIDToCountDic[runeInst.suit_]++;
                }
                else
                {
                    m_suitIDToCountDic.Add(runeInst.suit_, 1);
                }
            }
        }

        foreach (KeyValuePair<int, RuneProp> pair in props)
        {
            list.Add(new FuWenPropData(pair.Value, true, 0, 0));
        }
        foreach (KeyValuePair<int, int> pair in m_suitIDToCountDic)
        {
            GameClient.SFuwenSuitData data =
                GameClient.game_client_.getRuneSuitData(pair.Key);
            if (data == null)
            {
                continue;
            }
            // Splits a suit count larger than need_num_ into chunks of need_num_, with any
            // remainder last. For example, need_num_ 2 and 5 runes give rows for 2, 2 and 1. A
            // count of need_num_ or less gives a single row.
            if (pair.Value > data.need_num_)
            {
                int need_num = pair.Value;
                int courentLen = 0;
                while (need_num > 0)
                {
                    courentLen = Mathf.Min(need_num, data.need_num_);
                    FuWenPropData propData = new FuWenPropData(data, courentLen, false);
                    suitPropList.Add(propData);
                    need_num -= data.need_num_;
                }
            }
            else
            {
                FuWenPropData suitPropData = new FuWenPropData(data, pair.Value, false);
                suitPropList.Add(suitPropData);
            }
        }
        m_suitIDToCountDic.Clear();
        return list;
    }

    /// <summary>
    /// The first prop for an index is stored as a new RuneProp made from it, and later props with
    /// the same index add their value_ to that object.
    /// </summary>
    private void GetRuneProp(RuneProp prop, ref Dictionary<int, RuneProp> propDic)
    {
        if (propDic.ContainsKey(prop.prop_index_))
        {
            propDic[prop.prop_index_].value_ += prop.value_;
        }
        else
        {
            propDic.Add(prop.prop_index_, new RuneProp(prop));
        }
    }

    /// <summary>
    /// Refreshes the card's list through GetEquipedItems on every call. Returns null for an empty
    /// slot or a slot past the list.
    /// </summary>
    public FuWenSysItemData GetRuneItemData(int cardID, GameClient.ERuneSlot slot)
    {
        List<FuWenSysItemData> list = GetEquipedItems(cardID);
        if (list != null && list.Count > (int)slot)
        {
            return list[(int)slot];
        }
        return null;
    }

    #endregion

    #region 获取符文信息
    /// <summary>
    /// Returns an empty string and leaves both ref strings unchanged when the rune is not cached.
    /// </summary>
    public string GetRuneName(int runeID,ref string qualityStr,ref string equipState)
    {
        string rst = string.Empty;
        if (m_items.ContainsKey(runeID))
        {
            FuWenSysItemData data = m_items[runeID];
            rst = GetRuneName(data, ref qualityStr, ref equipState);
        }
        return rst;
    }
    /// <summary>
    /// Builds the colored name line and fills qualityStr and equipState for display. A null item
    /// returns an empty string and does not touch the refs.
    /// </summary>
    public static string GetRuneName(FuWenSysItemData data, ref string qualityStr, ref string equipState)
    {
        string rst = string.Empty;
        if (data != null)
        {
            string prefix = string.Empty;
            FuWenSysConfigDataMap dataMap = TGLocalDataManager.GetLocalDataMap<FuWenSysConfigDataMap>();
            // The prefix name is optional. Without a matching config entry the name has no prefix.
            FuWenSysConfigData propData = dataMap.GetFuWenSysConfigData(FuWenPropType.Prefix, data.m_prefixID);
            if (propData != null)
            {
                prefix = propData.m_name;
            }
            // The rune quality is mapped to a color key, which GetQualityStringColor turns into
            // the bracketed color tag prepended to each line.
            byte qualityID = PubMethod.m_runeColorToSpriteNameDic[(byte)data.m_quality];
            string foreColor = "[" + PubMethod.GetQualityStringColor(qualityID) + "]";
            rst = string.Format("{0}{1}符文  {2}", foreColor, prefix, data.m_fuWenLevel1);
            qualityStr = string.Format("[85d8ff]品质  {0}{1}", foreColor,
                FuWenSysPredefine.m_qualityDic[(int)data.m_quality].m_qualityDes);
            equipState = (data.m_fuWenEquip == true) ? string.Format("[85d8ff]镶嵌于  {0}",
                data.m_equipCardName) : "[85d8ff]未镶嵌";
        }
        return rst;
    }

    //获取符文的属性信息
    public List<FuWenPropData> GetFuWenProps(int runeID, bool normalMode, ref List<FuWenPropData> suitPropList)
    {
        // Returns null when the rune is not cached, whereas the static overload returns an empty
        // list for null data.
        if (m_items.ContainsKey(runeID))
        {
            FuWenSysItemData data = m_items[runeID];
            return GetFuWenProps(data, normalMode, ref suitPropList);
        }
        return null;
    }
    /// <summary>
    /// Makes one row each for the main, prefix and non-null appended props, and keeps the source
    /// prop in m_propData.
    /// </summary>
    public static List<FuWenPropData> GetFuWenProps(FuWenSysItemData data, bool normalMode, ref List<FuWenPropData> suitPropList)
    {
        List<FuWenPropData> dataList = new List<FuWenPropData>();
        if (data == null)
        {
            return dataList;
        }
        if (data.main_prop_ != null)
        {
            FuWenPropData propData = new FuWenPropData(data.main_prop_, normalMode, data.m_color, data.m_level);
            propData.m_propData = data.main_prop_;
            dataList.Add(propData);
        }
        if (data.prefix_prop_ != null)
        {
            FuWenPropData propData = new FuWenPropData(data.prefix_prop_, normalMode, data.m_color, data.m_level);
            propData.m_propData = data.prefix_prop_;
            dataList.Add(propData);
        }
        if (data.append_prop_ != null)
        {
            for (int i = 0; i < data.append_prop_.Count; i++)
            {
                if (data.append_prop_[i] != null)
                {
                    FuWenPropData propData = new FuWenPropData(data.append_prop_[i], normalMode, data.m_color, data.m_level);
                    propData.m_propData = data.append_prop_[i];
                    dataList.Add(propData);
                }
            }
        }

        GameClient.SFuwenSuitData sfuData = GameClient.game_client_.getRuneSuitData(data.m_suitID);
        // One suit row with a count of 1 is always appended, whatever the rune's suit.
        FuWenPropData suitPropData = new FuWenPropData(sfuData, 1, false);
        suitPropList.Add(suitPropData);
        return dataList;
    }

    /// <summary>
    /// Works like the static overload, but each prop's value is taken from the parallel
    /// props/values lists. Props whose index is absent from props are dropped, and m_propData still
    /// holds the original prop.
    /// </summary>
    public List<FuWenPropData> GetFuWenProps(FuWenSysItemData data, bool normalMode, ref List<FuWenPropData> suitPropList,
        List<int> props, List<float> values)
    {
        List<FuWenPropData> dataList = new List<FuWenPropData>();
        if (data == null)
        {
            return dataList;
        }
        if (data.main_prop_ != null)
        {
            RuneProp prop = GetNewProp(data.main_prop_, props, values);
            if (prop != null)
            {
                FuWenPropData propData = new FuWenPropData(prop, normalMode, data.m_color, data.m_level);
                propData.m_propData = data.main_prop_;
                dataList.Add(propData);
            }
        }
        if (data.prefix_prop_ != null)
        {
            RuneProp prop = GetNewProp(data.prefix_prop_, props, values);
            if (prop != null)
            {
                FuWenPropData propData = new FuWenPropData(prop, normalMode, data.m_color, data.m_level);
                propData.m_propData = data.prefix_prop_;
                dataList.Add(propData);
            }
        }
        if (data.append_prop_ != null)
        {
            for (int i = 0; i < data.append_prop_.Count; i++)
            {
                if (data.append_prop_[i] != null)
                {
                    RuneProp prop = GetNewProp(data.append_prop_[i], props, values);
                    if (prop != null)
                    {
                        FuWenPropData propData = new FuWenPropData(prop, normalMode, data.m_color, data.m_level);
                        propData.m_propData = data.append_prop_[i];
                        dataList.Add(propData);
                    }
                }
            }
        }

        GameClient.SFuwenSuitData sfuData = GameClient.game_client_.getRuneSuitData(data.m_suitID);
        FuWenPropData suitPropData = new FuWenPropData(sfuData, 1, false);
        suitPropList.Add(suitPropData);

        return dataList;
    }

    /// <summary>
    /// Uses the first position of prop_index_ in props as the index into values. For example, props
    /// [5, 9] and values [1.5, 3] give a prop with index 9 the value 3. Returns null when the index
    /// is absent or values is too short.
    /// </summary>
    private static RuneProp GetNewProp(RuneProp prop, List<int> props, List<float> values)
    {
        RuneProp p = null;
        if (props.Contains(prop.prop_index_))
        {
            int index = props.IndexOf(prop.prop_index_);
            if (index < values.Count)
            {
                p = new RuneProp(prop);
                p.value_ = values[index];
            }
        }
        return p;
    }
    //获取符文的属性信息
    public List<FuWenPropData> GetCompareFuWenProps(FuWenSysItemData select
        , FuWenSysItemData compare, ref List<FuWenPropData> suitPropList)
    {
        List<FuWenPropData> dataList = new List<FuWenPropData>();
        if (select == null || compare == null)
        {
            return dataList;
        }
        Dictionary<int, RuneProp[]> propDic =
            new Dictionary<int, RuneProp[]>();
        // Column 0 is the selected rune and column 1 the compared rune. For example, if only the
        // selected rune has index 4, that row is [prop, null].
        GetPropList(select, ref propDic, 0);
        GetPropList(compare, ref propDic, 1);

        foreach (KeyValuePair<int, RuneProp[]> pair in propDic)
        {
            dataList.Add(new FuWenPropData(pair.Value[0], pair.Value[1]));
        }

        GameClient.SFuwenSuitData beyondSuitData = GameClient.game_client_.getRuneSuitData(select.m_suitID);
        GameClient.SFuwenSuitData compareSuitData = GameClient.game_client_.getRuneSuitData(compare.m_suitID);
        int seLen = 0;
        int cpLen = 0;
        // Reads m_cardData, so GetFuWenCardData must already have run. Counts how many runes
        // equipped on that card share each rune's suit.
        List<FuWenSysItemData> equipedList = GetEquipedItems(m_cardData.m_cardID);
        if (equipedList == null)
        {
            return dataList;
        }
        for (int i = 0; i < equipedList.Count; i++)
        {
            if (equipedList[i] == null)
            {
                continue;
            }
            if (select.m_suitID == equipedList[i].m_suitID)
            {
                seLen++;
            }
            if (compare.m_suitID == equipedList[i].m_suitID)
            {
                cpLen++;
            }
        }

        // The selected suit row is flagged true and the compared suit row false.
        suitPropList.Add(new FuWenPropData(beyondSuitData, seLen, true));
        suitPropList.Add(new FuWenPropData(compareSuitData, cpLen, false));
        return dataList;
    }

    /// <summary>
    /// Writes data's props into column index of per-index arrays of length maxCount. If one rune
    /// has two props with the same index, the later one overwrites the earlier in that column.
    /// </summary>
    private void GetPropList(FuWenSysItemData data,
        ref Dictionary<int, RuneProp[]>
        dic, int index, int maxCount = 2)
    {
        if (index >= maxCount)
        {
            return;
        }

        if (data.main_prop_ != null)
        {
            if (dic.ContainsKey(data.main_prop_.prop_index_))
            {
                dic[data.main_prop_.prop_index_][index] =
                    data.main_prop_;
            }
            else
            {
                RuneProp[] prop
                    = new RuneProp[maxCount];
                prop[index] = data.main_prop_;
                dic.Add(data.main_prop_.prop_index_, prop);
            }
        }
        if (data.prefix_prop_ != null)
        {
            if (dic.ContainsKey(data.prefix_prop_.prop_index_))
            {
                dic[data.prefix_prop_.prop_index_][index] =
                    data.prefix_prop_;
            }
            else
            {
                RuneProp[] prop
                    = new RuneProp[maxCount];
                prop[index] = data.prefix_prop_;
                dic.Add(data.prefix_prop_.prop_index_, prop);
            }
        }

        if (data.append_prop_ != null)
        {
            for (int i = 0; i < data.append_prop_.Count; i++)
            {
                if (data.append_prop_[i] != null)
                {
                    if (dic.ContainsKey(data.append_prop_[i].prop_index_))
                    {
                        dic[data.append_prop_[i].prop_index_][index]
                            = data.append_prop_[i];
                    }
                    else
                    {
                        RuneProp[] prop
                            = new RuneProp[maxCount];
                        prop[index] = data.append_prop_[i];
                        dic.Add(data.append_prop_[i].prop_index_, prop);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Skips IDs that are not cached and keeps the input order.
    /// </summary>
    public List<FuWenSysItemData> GetRunesById(List<int> rune_ids)
    {
        List<FuWenSysItemData> list = new List<FuWenSysItemData>();
        for (int i = 0; i < rune_ids.Count; i++)
        {
            FuWenSysItemData data = GetRuneItemData(rune_ids[i]);
            if (data != null)
            {
                list.Add(data);
            }
        }
        return list;
    }
    #endregion

    /// <summary>
    /// True when the current card has an empty slot among indices 0 to 5 for which HasRune finds a
    /// bag rune. Reads the stored list without refreshing it and indexes it directly, so the list
    /// must hold at least six entries.
    /// </summary>
    public bool CheckShowOneKeyEquipBtn()
    {
        bool rst = false;
        if (m_cardData != null && m_equipItemsToCardIDDic.ContainsKey(m_cardData.m_cardID))
        {
            List<FuWenSysItemData> dataList = m_equipItemsToCardIDDic[m_cardData.m_cardID];
            for (int i = 0; i < 6; i++)
            {
                if (dataList[i] == null)
                {
                    if (HasRune(i))
                    {
                        rst = true;
                        break;
                    }
                }
            }
        }
        return rst;
    }

    /// <summary>
    /// Reports whether any rune in rune_bag_ has number_ equal to the given slot index, whether or
    /// not it is equipped.
    /// </summary>
    private bool HasRune(int slot)
    { 
        //crrent bag runes   
        foreach (KeyValuePair<int, RuneInst> pair in GameClient.game_client_.rune_bag_.runes_)
        {
            if (pair.Value.number_ == slot)
            {
                return true;
            }
        }

        return false;
    }

    #region 精选符文
    /// <summary>
    /// Starts from every cached rune in the default order of GetItemDataList, then keeps runes
    /// having every listed property, then optionally re-sorts, then filters by suit and equipped
    /// state. The last filter keeps the current order.
    /// </summary>
    public List<FuWenSysItemData> FiltrateFuwen(
        GameClient.ERuneSlot slot,
        List<string> includeProp,
        EFuWenSortType sortType,
        int suitID,
        bool includeEquipRune)
    {
        List<FuWenSysItemData> itemList = GetItemDataList(1, slot);
        if (itemList == null)
        {
            return new List<FuWenSysItemData>();
        }
        itemList = FiltrateFuwenByIncludeProp(itemList, includeProp);

        itemList = FiltrateFuwenBySortType(itemList, sortType);

        itemList = FiltrateFuwenBySuitIDTypeAndEquiped(itemList, suitID, includeEquipRune);
        return itemList;
    }

    private List<FuWenSysItemData> FiltrateFuwenByIncludeProp(
        List<FuWenSysItemData> itemList, List<string> includeProp)
    {
        // An empty includeProp keeps every rune.
        List<FuWenSysItemData> newList = new List<FuWenSysItemData>();
        for (int i = 0; i < itemList.Count; i++)
        {
            if (CheckFuwenItems(itemList[i], includeProp))
            {
                newList.Add(itemList[i]);
            }
        }

        return newList;
    }

    private List<FuWenSysItemData> FiltrateFuwenBySortType(
        List<FuWenSysItemData> itemList, EFuWenSortType type)
    {
        // Default and MaxType keep the incoming order. Any other type sorts the list in place and
        // returns the same list. List.Sort is not stable, so runes that compare equal may change
        // places.
        if (type != EFuWenSortType.Default && type !=
            EFuWenSortType.MaxType)
        {
            itemList.Sort((beyond, compare) =>
            {
                int sortSign = 1;
                if (m_sortTypeToNumDic.ContainsKey((int)type))
                {
                    sortSign = m_sortTypeToNumDic[(int)type];
                }
                if (type == EFuWenSortType.QualityHightToLow ||
                    type == EFuWenSortType.QualityLowToHight)
                {
                    // Quality descending when the sign is 1 and ascending when it is -1. A type
                    // missing from the sign map uses 1.
                    if (beyond.m_quality > compare.m_quality)
                    {
                        return -1 * sortSign;
                    }
                    else if (beyond.m_quality == compare.m_quality)
                    {
                        return 0 * sortSign;
                    }
                    return 1 * sortSign;
                }
                else if (type == EFuWenSortType.GetTime)
                {
                    // Ascending by m_getTimeSpan, with no sign applied.
                    if ( beyond.m_getTimeSpan < compare.m_getTimeSpan)
                    {
                        return -1 ;
                    }
                    else if (beyond.m_getTimeSpan == compare.m_getTimeSpan)
                    {
                        return 0;
                    }
                    return 1;
                }
                return 0;
            });
        }
        return itemList;
    }

    private List<FuWenSysItemData> FiltrateFuwenBySuitIDTypeAndEquiped(
        List<FuWenSysItemData> itemList, int suitID, bool equiped)
    {
        bool checkCondition = false;
        List<FuWenSysItemData> newList = new List<FuWenSysItemData>();
        for (int i = 0; i < itemList.Count; i++)
        {
            checkCondition = false;
            // A suitID of 0 matches every suit. With equiped false, runes that are equipped are
            // dropped.
            if (suitID == 0 || itemList[i].m_suitID == suitID)
            {
                checkCondition = true;
                if (checkCondition)
                {
                    if (equiped || (!equiped && !itemList[i].m_fuWenEquip))
                    {
                        newList.Add(itemList[i]);
                    }
                }
            }
        }
        return newList;
    }

    private bool CheckFuwenItems(FuWenSysItemData itemData, List<string> includeProp)
    {
        bool checkResult = true;
        // A rune passes only if its property names include every name in includeProp, so this is
        // an AND over the listed names.
        if (includeProp.Count > 0)
        {
            List<string> itemPropNameList = GetFuwenPropNameList(itemData);
            if (itemPropNameList != null)
            {
                for (int i = 0; i < includeProp.Count; i++)
                {
                    if (!itemPropNameList.Contains(includeProp[i]))
                    {
                        checkResult = false;
                        break;
                    }
                }
            }
        }
        return checkResult;
    }

    private List<string> GetFuwenPropNameList(FuWenSysItemData itemData)
    {
        // Unlike the prefix, main_prop_, append_prop_ and its entries are read without null
        // checks, so any rune reaching this filter must have them set.
        List<string> propNameList = new List<string>();
        GetPropNameList(ref propNameList, itemData.main_prop_);
        if (itemData.prefix_prop_ != null)
        {
            GetPropNameList(ref propNameList, itemData.prefix_prop_);
        }
        for (int i = 0; i < itemData.append_prop_.Count; i++)
        {
            GetPropNameList(ref propNameList, itemData.append_prop_[i]);
        }
        return propNameList;
    }

    private void GetPropNameList(ref List<string> list, RuneProp prop)
    {
        // Compares by display name and adds each name only once.
        string name = GameClient.game_client_.getPropName(prop.prop_index_);
        if (!list.Contains(name))
        {
            list.Add(name);
        }
    }
    #endregion

    #region 符文重铸
    /// <summary>
    /// The recast cost of a rune: the cost item goes to costItemID, the count the player holds of
    /// it to m_ItemNum and the rune to m_RecastRuneID; returns the count a recast takes (0 for no
    /// rune).
    /// </summary>
    public int SetRecastCostValue(FuWenSysItemData item, ref int costItemID)
    {
        int costItemNum = 0;
        // Reset first, so null input leaves m_ItemNum at 0 and m_RecastRuneID unchanged.
        m_ItemNum = 0;
        if (item == null)
        {
            return costItemNum;
        }
        // The cost item and the count needed depend only on the rune's color.
        GameClient.game_client_.getRuneRecastCostItem(item.m_color, ref costItemID, ref costItemNum);
        m_ItemNum = GameClient.game_client_.item_bag_.getItemCount((ushort)costItemID);
        m_RecastRuneID = item.m_fuWenID;
        return costItemNum;
    }
    #endregion

    #region variables

    /// <summary>
    /// Count of the recast cost item the player holds, set by SetRecastCostValue.
    /// </summary>
    public int m_ItemNum;
    public int m_RecastRuneID;

    public const UInt16 PROTECTITEMID = 30244;
    public const UInt16 FORTUNEITEMID = 30241;
    /// <summary>
    /// Group size used by GetQualityDataList. The number of checked runes is rounded down to a
    /// multiple of this.
    /// </summary>
    const int m_multiSynthCount = 4;

    /// <summary>
    /// Rune ID to item data. It holds the bag runes, with equipped runes replaced by the same
    /// objects stored in the card lists.
    /// </summary>
    Dictionary<int, FuWenSysItemData> m_items;
    /// <summary>
    /// Card ID to a list indexed by slot, with null entries for empty slots. It is public, so
    /// outside code can change the lists UnEquipRune and FreshFuWenBag rely on.
    /// </summary>
    public Dictionary<int, List<FuWenSysItemData>> m_equipItemsToCardIDDic;
    /// <summary>
    /// Scratch suit counts for GetEquipedPropList. It is empty between calls.
    /// </summary>
    Dictionary<int, int> m_suitIDToCountDic;

    /// <summary>
    /// The card last built by GetFuWenCardData, read by the compare and one-key-equip checks.
    /// </summary>
    FuWenCardData m_cardData;

    List<FuWenSysItemData> m_sortList;
    /// <summary>
    /// Sort type to sign map filled in the constructor and read by FiltrateFuwenBySortType.
    /// </summary>
    Dictionary<int, int> m_sortTypeToNumDic;
    #endregion
}
