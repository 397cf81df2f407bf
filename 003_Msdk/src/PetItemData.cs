/*
 * Gathers everything the pet screens show for one pet into one model, read from a GamePet and from
 * GameClient, the card bag, the item bag and the local player. The GamePet constructor first
 * copies identity, art, level, quality, star level and awaken rank. It then looks up the guarding
 * card, fight value, exp and maxima. Only after that does it fill the strengthen, star-up and
 * awakening requirement lists, the property list and the destiny list, because each of those reads
 * fields set before it. Later, RefreshDataByChildSys re-reads the properties and one requirement
 * list for a given sub-page, and the RedTips methods turn lists, levels and coin into red-dot
 * flags.
 */
using System.Collections.Generic;

/// <summary>
/// 宠物信息
/// </summary>
public class PetItemData
{
    /// <summary>
    /// 主属性index
    /// </summary>
    private List<int> m_mainPropertyIndexList;
    /// <summary>
    /// 属性
    /// </summary>
    private List<PetPropertyItemData> m_propertyList;
    /// <summary>
    /// 命运
    /// </summary>
    private List<PetDestinyItemData> m_destinyList;
    /// <summary>
    /// 强化的需求列表
    /// </summary>
    private List<PetStrengthenItemData> m_strengthenNeedList;
    /// <summary>
    /// 升星的需求列表
    /// </summary>
    private List<PetCommonUpItemData> m_starUpNeedList;
    /// <summary>
    /// 觉醒的需求列表
    /// </summary>
    private List<PetCommonUpItemData> m_awakeningNeedList;

	/// <summary>
	/// Every list is created empty, so an instance built without a GamePet, or from one whose parts
	/// are null, still has lists that the getters and refresh methods can work on.
	/// </summary>
	public PetItemData()
    {
        m_mainPropertyIndexList = new List<int>();
        m_propertyList = new List<PetPropertyItemData>();
        m_destinyList = new List<PetDestinyItemData>();
        m_strengthenNeedList = new List<PetStrengthenItemData>();
        m_starUpNeedList = new List<PetCommonUpItemData>();
        m_awakeningNeedList = new List<PetCommonUpItemData>();
    }

    /// <summary>
    /// Nothing is filled unless the GamePet and both its pet_data_ and game_pet_ parts exist.
    /// Otherwise all properties keep their defaults (0, null, false) and the lists stay empty.
    /// </summary>
    public PetItemData(GamePet gamePet)
        : this()
    {
        if (gamePet != null && gamePet.pet_data_!=null && gamePet.game_pet_!=null)
        {
            //id
            pid = gamePet.game_pet_.pet_pid_;
            sid = gamePet.game_pet_.pet_sid_;
            //碎片id
            fragmentId = gamePet.pet_data_.fragment_id_;
            //称号
            awakenRank = gamePet.game_pet_.pet_awaken_rank_;
            //觉醒等级限制
            beHumanAwakenRank_ = gamePet.pet_data_.be_human_awaken_rank_;
            //图片
            normalAtlas = gamePet.pet_data_.normalAtlas_;
            normalIcon = gamePet.pet_data_.normalIcon_;
            normalRes = gamePet.pet_data_.normalModelRes_;
            humanAtlas = gamePet.pet_data_.humanAtlas_;
            humanIcon = gamePet.pet_data_.humanIcon_;
            humanRes = gamePet.pet_data_.humanModelRes_;

            //名称
            name = gamePet.game_pet_.petName_;
            //宠物等级
            level = gamePet.game_pet_.pet_level_;
            //宠物品质
            quality = (byte)gamePet.pet_data_.quality_;
            //宠物星级
            starLevel = gamePet.game_pet_.pet_star_level_;
            //兑换灵魂数量
            decompositionNum = gamePet.pet_data_.dec_monster_soul_num_;

            //看守卡牌id
            int cardId = 0;
            // cardId starts at 0, so protectCardId stays 0 and protecting stays false unless
            // getPetCombineCardId writes a positive id.
            GameClient.getPetCombineCardId(GameClient.game_client_.local_client_id_, pid, ref cardId);
            protectCardId = cardId;
            //看守卡牌信息
            if (protecting)
            {
                // The card fields are only filled when the id is found in the card bag. If it is
                // not found, protecting is still true, but cardAtlas, cardIcon and cardName stay
                // null and cardQuality stays 0.
                GameCard gameCard = EldaRaCore.GetIntance().card_bag_.getGameCard(protectCardId);
                if (gameCard != null)
                {
                    cardAtlas = gameCard.card_data_.atlasName_;
                    cardIcon = gameCard.card_data_.cardIcon_;
                    cardName = gameCard.card_data_.cardName_;
                    cardQuality = gameCard.game_card_.card_official_rank_;
                }
            }

            //基础
            petSex = gamePet.pet_data_.pet_sex_;
            petElement = gamePet.pet_data_.attribute_type_;
            desc = gamePet.pet_data_.petDesc_;

            //战力
            fightNum = GameClient.getPetZhanLi(GameClient.game_client_.local_client_id_, pid);

            //强化
            curExp = gamePet.game_pet_.pet_exp_;
            GameClient.SPetExpData expData = GameClient.getPetExpData(level);
            // needExp falls back to 0 when there is no exp row for the current level.
            needExp = (expData != null) ? expData.next_exp_ : 0;

            //其它最大的信息
            int maxLevel = levelMax;
            int maxStarLevel = starLevelMax;
            int maxAwakenRank = awakenRankMax;
            // The current values are passed as seeds, and on construction they are all 0. Any
            // maximum that getPetMaxInfo does not write therefore stays 0, and the matching
            // isLevelMax, isStarLevelMax or isAwakenRankMax reads true.
            GameClient.getPetMaxInfo(GameClient.game_client_.local_client_id_, sid, ref maxLevel, ref maxStarLevel, ref maxAwakenRank);
            levelMax = maxLevel;
            starLevelMax = maxStarLevel;
            awakenRankMax = maxAwakenRank;
            //强化的需求列表
            RefreshStrengthenNeedList();
            // The requirement lists are built only once sid, levels and maxima are known. Star-up
            // and awakening data are looked up by sid with the current star level or rank, and
            // strengthen uses levelMax as its levelLimit fallback. The property list that follows
            // is built with the strengthen preview, so each nextVaule first shows the value at
            // level + 1.
            RefreshStarUpNeedList();
            RefreshAwakeningNeedList();

            //主副属性
            RefreshPropertyDataList(PetChildSysType.InfoStrengthen);
            //命运
            RefreshDestinyList();

            type = (GameClient.EPetType)gamePet.pet_data_.pet_type_;
        }
    }

    /// <summary>
    /// 宠物id
    /// </summary>
    public int pid { get; set; }
    /// <summary>
    /// 宠物静态id
    /// </summary>
    public int sid { get; set; }
    /// <summary>
    /// 碎片id
    /// </summary>
    public int fragmentId { get; set; }
    public string atlas
    {
        // atlas, icon and res each pick the human set while beHuman holds and the normal set
        // otherwise, so callers get art that matches the current awaken state.
        get { return beHuman ? humanAtlas : normalAtlas; }
    }
    public string icon
    {
        get { return beHuman ? humanIcon : normalIcon; }
    }
    public string res
    {
        get { return beHuman ? humanRes : normalRes; }
    }
    public string normalAtlas { get; set; }
    public string normalIcon { get; set; }
    public string normalRes { get; set; }
    public string humanAtlas { get; set; }
    public string humanIcon { get; set; }
    public string humanRes { get; set; }

    /// <summary>
    /// 名称
    /// </summary>
    public string name { get; set; }
    public string nameWithQualityAndRank
    {
        get { return PetDataHelper.GetNameWithQualityAndRank(quality, name, awakenRank); }
    }

    /// <summary>
    /// 宠物等级
    /// </summary>
    public int level { get; set; }
    /// <summary>
    /// 最大等级
    /// </summary>
    public int levelMax { get; set; }
    /// <summary>
    /// 等级是否达到上限
    /// </summary>
    public bool isLevelMax
    {
        // While levelMax is still 0, this reads true for any non-negative level.
        get { return level >= levelMax; }
    }
    /// <summary>
    /// 等级上限
    /// </summary>
    public int levelLimit { get; set; }
        
    /// <summary>
    /// 宠物品质
    /// </summary>
    public byte quality { get; set; }

    /// <summary>
    /// 宠物星级
    /// </summary>
    public int starLevel { get; set; }
    /// <summary>
    /// 最大星级
    /// </summary>
    public int starLevelMax { get; set; }
    /// <summary>
    /// 是否达到最大星级
    /// </summary>
    public bool isStarLevelMax 
    {
        get { return starLevel >= starLevelMax; }
    }
    public int starUpPlayerLevelLimit { get; set; }

    /// <summary>
    /// 宠物称号
    /// </summary>
    public int awakenRank { get; set; }
    /// <summary>
    /// 最大宠物称号
    /// </summary>
    public int awakenRankMax { get; set; }
    public bool isAwakenRankMax
    {
        get { return awakenRank >= awakenRankMax; }
    }
    public int beHumanAwakenRank_ { get; set; }
    public bool canBeHuman
    {
        // This only says the pet has a positive human-form rank threshold. Whether it is in human
        // form now is beHuman, which PetDataHelper decides from awakenRank and this threshold.
        get { return beHumanAwakenRank_ > 0; }
    }
    public bool beHuman
    {
        get { return PetDataHelper.PetBeHuman(awakenRank, beHumanAwakenRank_); }
    }

    /// <summary>
    /// 宠物看守卡牌id
    /// </summary>
    public int protectCardId { get; set; }
    /// <summary>
    /// 是否有看守
    /// </summary>
    public bool protecting
    {
        // A guarding card exists only for positive ids; 0, the starting value, means none.
        get { return protectCardId > 0; }
    }
    /// <summary>
    /// 卡牌品质
    /// </summary>
    public byte cardQuality { get; set; }
    /// <summary>
    /// 看守卡牌图集
    /// </summary>
    public string cardAtlas { get; set; }
    /// <summary>
    /// 看守卡牌图标
    /// </summary>
    public string cardIcon { get; set; }
    /// <summary>
    /// 看守卡牌名字
    /// </summary>
    public string cardName { get; set; }
    public string cardNameWithQuality
    {
        // Builds an NGUI colour tag from cardQuality in square brackets, then appends the name as
        // PubMethod shapes it for that quality.
        get{return "[" + PubMethod.GetQualityStringColor(cardQuality) + "]" + PubMethod.GetRealNameByQuality(cardName, cardQuality);}
    }

    /// <summary>
    /// 性别
    /// </summary>
    public byte petSex { get; set; }
    /// <summary>
    /// 性别图标
    /// </summary>
    public string petSexSprite
    {
        get
        {
            string sex;
            // TryGetValue leaves sex null when petSex has no entry, so the property is null for
            // unmapped values.
            PetPredefine.petSexSpriteDict.TryGetValue(petSex, out sex);
            return sex;
        }
    }
    /// <summary>
    /// 属性
    /// </summary>
    public int petElement { get; set; }
    /// <summary>
    /// 属性图片
    /// </summary>
    public string petElementSprite
    {
        get
        {
            string element;
            // As with sex, an unmapped petElement yields null.
            PetPredefine.petElementSpriteDict.TryGetValue(petElement, out element);
            return element;
        }
    }
    /// <summary>
    /// 描述
    /// </summary>
    public string desc { get; set; }
    /// <summary>
    /// 战力
    /// </summary>
    public int fightNum { get; set; }
    /// <summary>
    /// 当前经验
    /// </summary>
    public float curExp { get; set; }
    /// <summary>
    /// 需要升级的经验
    /// </summary>
    public float needExp { get; set; }
    /// <summary>
    /// 兑换灵魂数量
    /// </summary>
    public int decompositionNum { get; set; }
    public int starUpNeedCoin { get; set; }
    public int awakeningNeedCoin { get; set; }
    public GameClient.EPetType type { get; set; }
    public bool isFollow
    {
        get
        {
            // Computed on every read. It is true only when a follow pet exists and its pid equals
            // this pet's pid.
            bool result = false;
            GamePet pet = PetDataHelper.GetPlayerFollowPet();
            if (pet != null && pet.game_pet_.pet_pid_==pid)
            {
                result = true;
            }
            return result;
        }
    }

    #region 属性
    /// <summary>
    /// 刷新命运列表
    /// </summary>
    public void RefreshDestinyList()
    {
        // The old list object is emptied before the field is replaced with PetDataHelper's result,
        // so a list previously handed out by GetDestinyDataList is cleared by this call.
        m_destinyList.Clear();
        m_destinyList = PetDataHelper.GetPetDestinyItemData(sid, protectCardId);
    }
    /// <summary>
    /// 刷新属性列表
    /// </summary>
    public void RefreshPropertyDataList(PetChildSysType type)
    {
        // Fight value is refreshed here too, so every page refresh that goes through this method
        // keeps fightNum current.
        fightNum = GameClient.getPetZhanLi(GameClient.game_client_.local_client_id_, pid);
        // Main property indexes are fetched only while the list is empty. After a non-empty result
        // they stay cached for the life of this object.
        if (m_mainPropertyIndexList.Count == 0)
        {
            m_mainPropertyIndexList = GameClient.getGamePetMainPropIndexes(GameClient.game_client_.local_client_id_, pid);
        }
        List<DisplayPropInfo> propInfoList;
        GameClient.getGamePetAllPropsByParam(GameClient.game_client_.local_client_id_, pid, level, starLevel, awakenRank, out propInfoList);
        // If no property info comes back, existing entries keep their previous value and
        // nextVaule.
        if (propInfoList != null)
        {
            // At most one offset is 1, chosen by the page, so nextVaule previews the next step of
            // that page only. For InfoBase all offsets are 0 and the preview repeats the current
            // parameters. Example: InfoStarUp at level 20, star 3, rank 1 asks for level 20, star
            // 4, rank 1.
            int levelAdd = (type == PetChildSysType.InfoStrengthen) ? 1 : 0;
            int starLevelAdd = (type == PetChildSysType.InfoStarUp) ? 1 : 0; 
            int awakenRankAdd = (type == PetChildSysType.InfoAwakening) ? 1 : 0;

            TGPropIconDataMap propIconDataMap = null;
            LanguageMap languageMap = null;
            TGPropIconData propIconData = null;
            double nextValuefloat = 0d;

            for (int i = 0; i < propInfoList.Count; i++)
            {
                // Entries are matched by propIndex, so they are reused across refreshes and keep
                // the order in which each index first appeared. New indexes are appended.
                PetPropertyItemData data = m_propertyList.Find(prop =>
                {
                    return prop.propIndex == propInfoList[i].prop_index_;
                });
                if (data == null)
                {
                    // The icon and language maps are loaded at most once per call, and only when a
                    // new entry has to be created.
                    if (propIconDataMap == null)
                    {
                        propIconDataMap = TGLocalDataManager.GetLocalDataMap<TGPropIconDataMap>();
                    }
                    if (languageMap == null)
                    {
                        languageMap = TGLocalDataManager.GetLocalDataMap<LanguageMap>();
                    }
                    data = new PetPropertyItemData();
                    data.propIndex = propInfoList[i].prop_index_;

                    string text = GameClient.game_client_.getPropName(data.propIndex);
                    data.name = languageMap.Translate(text);
                    // The untranslated property name is the key for the icon lookup. When no icon
                    // data exists, icon is left unset.
                    propIconData = propIconDataMap.GetPropIconData(text);
                    if (propIconData != null)
                    {
                        data.icon = propIconData.m_icon;
                    }
                    m_propertyList.Add(data);
                }

                // value and nextVaule are overwritten on every refresh for every returned index,
                // while name and icon are set only when the entry is first created.
                data.value = propInfoList[i].prop_value_;
                GameClient.getGamePetSimplePropByParam(GameClient.game_client_.local_client_id_, pid, level + levelAdd, starLevel + starLevelAdd, awakenRank + awakenRankAdd, propInfoList[i].prop_index_, ref nextValuefloat);
                data.nextVaule = nextValuefloat;
            }
        }
    }
    #endregion

    #region 强化
    /// <summary>
    /// 刷新强化列表
    /// </summary>
    public void RefreshStrengthenNeedList()
    {
        // Entries are created only when i reaches the list's count, so the list grows to match the
        // exp item ids and existing entries are reused. Their item data is filled once, at
        // creation, and stays at defaults when getItemData returns null.
        ushort[] itemIds =GameClient.getPetExpItems();
        for (int i = 0; i < itemIds.Length; i++)
        {
            if (i == m_strengthenNeedList.Count)
            {
                PetStrengthenItemData item = new PetStrengthenItemData();
                GameClient.ItemData itemData = EldaRaCore.GetIntance().getItemData(itemIds[i]);
                if (itemData != null)
                {
                    item.sId = itemData.sitem_data_.item_sid_;
                    item.isCardDebris = false;
                    item.atlasName = itemData.sitem_data_.itemAtlas_;
                    item.iconName = itemData.sitem_data_.itemIcon_;
                    item.quality = itemData.sitem_data_.quality_level_;
                    item.qualityType = 0;
                    item.name = itemData.itemName_;
                }
                m_strengthenNeedList.Add(item);
            }
            // Owned counts and the gray flag are updated on each call, but only when the item bag
            // exists; otherwise the previous counts remain. An item with a count of 0 or less is
            // gray.
            if(EldaRaCore.GetIntance().item_bag_!=null)
            {
                m_strengthenNeedList[i].count = EldaRaCore.GetIntance().item_bag_.getItemCount(itemIds[i]);
                m_strengthenNeedList[i].isGray = m_strengthenNeedList[i].count <= 0;
            }
        }
        GameClient.SUserPlayer user1 = EldaRaCore.GetIntance().player_;
        // Without a player, levelLimit falls back to levelMax, so the strengthen red dot is then
        // bounded by levelMax alone.
        levelLimit = (user1 != null) ? user1.player_level_ : levelMax;
    }
    /// <summary>
    /// 有无红点可以强化
    /// </summary>
    /// <returns></returns>
    public bool StrengthenRedTips()
    {
        bool result = false;
        for (int i = 0; i < m_strengthenNeedList.Count; i++)
        {
            if (m_strengthenNeedList[i].count > 0)
            {
                result = true;
                break;
            }
        }
        // Needs at least one exp item owned and a level below both levelMax and levelLimit.
        // Example: level 30, levelMax 60 and levelLimit 30 give false, because level is not below
        // levelLimit.
        result = result && (level < levelMax) && (level < levelLimit);
        return result;
    }
    /// <summary>
    /// 获得强化需求列表
    /// </summary>
    /// <returns></returns>
    public List<PetStrengthenItemData> GetStrengthenNeedList()
    {
        return m_strengthenNeedList;
    }
    #endregion

    #region 升星
    /// <summary>
    /// 刷新升星需求列表
    /// </summary>
    public void RefreshStarUpNeedList()
    {
        // The list is rebuilt from scratch on each call. starUpPlayerLevelLimit and starUpNeedCoin
        // are written only when star data and a coin cost exist, so otherwise they keep their
        // earlier values.
        m_starUpNeedList.Clear();
        var s = GameClient.getSPetStarData(sid, starLevel);
        if (s != null)
        {
            starUpPlayerLevelLimit = s.level_limit_;
            PetCommonUpItemData item_frag = new PetCommonUpItemData((ushort)fragmentId);
            // The fragment entry is added only when fragments are needed. Because the list was
            // just cleared, index 0 is that entry.
            if (s.next_need_frag_num_ > 0)
            {
                m_starUpNeedList.Add(item_frag);
                m_starUpNeedList[0].needCount = s.next_need_frag_num_;
            }
            List<GameClient.SCostItem> costItems = s.getCostItems();
            for (int i = 0; i < costItems.Count; i++)
            {
                // Item costs become entries and a coin cost goes to starUpNeedCoin; other cost
                // types are ignored. With several coin entries, the last one wins.
                if (costItems[i].cost_type_ == (byte)GameClient.ECostType.ECT_Item)
                {
                    item_frag = new PetCommonUpItemData((ushort)costItems[i].cost_item_id_);
                    item_frag.needCount = costItems[i].cost_item_num_;
                    m_starUpNeedList.Add(item_frag);
                }
                else if (costItems[i].cost_type_ == (byte)GameClient.ECostType.ECT_Coin)
                {
                    starUpNeedCoin = costItems[i].cost_item_num_;
                }
            }
        }
    }
    public bool StarUpItemEnough()
    {
        // An empty list counts as enough, so a star level that needs no items passes this check.
        bool enough = true;
        for (int i = 0; i < m_starUpNeedList.Count; i++)
        {

            if (!m_starUpNeedList[i].enough)
            {
                enough = false;
                break;
            }
        }
        return enough;
    }
    /// <summary>
    /// 有无红点可以升星
    /// </summary>
    /// <returns></returns>
    public bool StarUpRedTips()
    {
        //需求已满
        bool result = StarUpItemEnough();
        //星级没满
        result = result && (starLevel < starLevelMax);
        //金币
        result = result && (PubMethod.GetHadMoneyByType(GameClient.ECostType.ECT_Coin) >= starUpNeedCoin);
        //等级限制
        if (result)
        {
            // The player level is checked only once items, star level and coin already pass. With
            // no player, the result is false.
            GameClient.SUserPlayer user1 = EldaRaCore.GetIntance().player_;
            result = result && user1!=null &&user1.player_level_>= starUpPlayerLevelLimit;
        }
        return result;
    }
    /// <summary>
    /// 获得升星需求列表
    /// </summary>
    /// <returns></returns>
    public List<PetCommonUpItemData> GetStarUpNeedList()
    {
        return m_starUpNeedList;
    }
    #endregion

    #region 觉醒
    /// <summary>
    /// 刷新觉醒需求列表
    /// </summary>
    public void RefreshAwakeningNeedList()
    {
        // The list is rebuilt from scratch by the same rules as star-up, but with no fragment
        // entry and no level limit. awakeningNeedCoin keeps its earlier value when no coin cost is
        // present.
        m_awakeningNeedList.Clear();
        var s = GameClient.getSPetAwakenData(sid, awakenRank);
        if (s != null)
        {
            List<GameClient.SCostItem> costItems = s.getCostItems();
            for (int i = 0; i < costItems.Count; i++)
            {
                if (costItems[i].cost_type_ == (byte)GameClient.ECostType.ECT_Item)
                {
                    PetCommonUpItemData item_frag = new PetCommonUpItemData((ushort)costItems[i].cost_item_id_);
                    item_frag.needCount = costItems[i].cost_item_num_;
                    m_awakeningNeedList.Add(item_frag);
                }
                else if (costItems[i].cost_type_ == (byte)GameClient.ECostType.ECT_Coin)
                {
                    awakeningNeedCoin = costItems[i].cost_item_num_;
                }
            }
        }
    }
    public bool AwakeningItemEnough()
    {
        // As with star-up, an empty list counts as enough.
        bool enough = true;
        for (int i = 0; i < m_awakeningNeedList.Count; i++)
        {

            if (!m_awakeningNeedList[i].enough)
            {
                enough = false;
                break;
            }
        }
        return enough;
    }
    /// <summary>
    /// 有无红点可以觉醒
    /// </summary>
    /// <returns></returns>
    public bool AwakeningRedTips()
    {
        return false;
    }
    /// <summary>
    /// 获得觉醒需求列表
    /// </summary>
    /// <returns></returns>
    public List<PetCommonUpItemData> GetAwakeningNeedList()
    {
        return m_awakeningNeedList;
    }
    #endregion

    #region 其他
    /// <summary>
    /// 刷新列表数据
    /// </summary>
    /// <param name="type"></param>
    public void RefreshDataByChildSys(PetChildSysType type)
    {
        // Each page refreshes the properties with its own preview offset and then its own
        // requirement list. InfoBase and unknown types change nothing, and the destiny list is not
        // refreshed here.
        switch (type)
        {
            case PetChildSysType.InfoBase:
                break;
            case PetChildSysType.InfoStrengthen:
                RefreshPropertyDataList(type);
                RefreshStrengthenNeedList();
                break;
            case PetChildSysType.InfoStarUp:
                RefreshPropertyDataList(type);
                RefreshStarUpNeedList();
                break;
            case PetChildSysType.InfoAwakening:
                RefreshPropertyDataList(type);
                RefreshAwakeningNeedList();
                break;
            default:
                break;
        }
    }
    /// <summary>
    /// 获得主属性列表
    /// </summary>
    /// <returns></returns>
    public List<PetPropertyItemData> GetMainPropertyDataList()
    {
        // The result follows the order of the main index list, skips indexes that have no property
        // entry, and holds the same entry objects as m_propertyList.
        List<PetPropertyItemData> mainDataList = new List<PetPropertyItemData>();
        for (int i = 0; i < m_mainPropertyIndexList.Count; i++)
        {
            for (int j = 0; j < m_propertyList.Count; j++)
            {
                if (m_propertyList[j].propIndex == m_mainPropertyIndexList[i])
                {
                    mainDataList.Add(m_propertyList[j]);
                    break;
                }
            }
        }
        return mainDataList;
    }
    /// <summary>
    /// 判断属性是否是主属性
    /// </summary>
    /// <param name="propIndex"></param>
    /// <returns></returns>
    bool IsMainProperty(int propIndex)
    {
        bool result = false;
        for (int i = 0; i < m_mainPropertyIndexList.Count; i++)
        {
            if (propIndex == m_mainPropertyIndexList[i])
            {
                result = true;
                break;
            }
        }
        return result;
    }
    /// <summary>
    /// 获得副属性列表
    /// </summary>
    /// <returns></returns>
    public List<PetPropertyItemData> GetExtraPropertyDataList()
    {
        // Keeps property-list order and excludes every index in the main index list. With no main
        // indexes, every property is returned.
        List<PetPropertyItemData> extraDataList = new List<PetPropertyItemData>();
        for (int i = 0; i < m_propertyList.Count; i++)
        {
            if (!IsMainProperty(m_propertyList[i].propIndex))
            {
                extraDataList.Add(m_propertyList[i]);
            }
        }
        return extraDataList;
    }
    /// <summary>
    /// 获得属性列表
    /// </summary>
    /// <returns></returns>
    public List<PetPropertyItemData> GetPropertyDataList()
    {
        return m_propertyList;
    }
    /// <summary>
    /// 复制属性列表
    /// </summary>
    /// <returns></returns>
    public List<PetPropertyItemData> ClonePropertyDataList()
    {
        // Each entry is a new PetPropertyItemData built from the original, so the returned list
        // and its elements are separate objects from m_propertyList.
        List<PetPropertyItemData> rel = new List<PetPropertyItemData>();
        for (int i = 0; i < m_propertyList.Count; i++)
        {
            PetPropertyItemData property =new PetPropertyItemData( m_propertyList[i]);
            rel.Add(property);
        }
        return rel;
    }
    /// <summary>
    /// 获得已激活的命运入口
    /// </summary>
    /// <returns></returns>
    public List<PetDestinyItemData> GetActiveDestinyDataList()
    {
        List<PetDestinyItemData> dataList = new List<PetDestinyItemData>();
        for (int i = 0; i < m_destinyList.Count; i++)
        {
            // A destiny entry counts as active when its realLeve is above 0.
            if (m_destinyList[i].realLeve > 0)
            {
                dataList.Add(m_destinyList[i]);
            }
        }
        return dataList;
    }
    /// <summary>
    /// 获得命运入口
    /// </summary>
    /// <returns></returns>
    public List<PetDestinyItemData> GetDestinyDataList()
    {
        return m_destinyList;
    }
    /// <summary>
    /// 判断需求是否已满
    /// </summary>
    /// <param name="type"></param>
    /// <returns></returns>
    public bool MaxByType(PetChildSysType type)
    {
        // InfoBase and any other type report false.
        bool result=false;
        if (type==PetChildSysType.InfoStrengthen)
        {
            result = isLevelMax;
        }
        else if (type == PetChildSysType.InfoStarUp)
        {
            result = isStarLevelMax;
        }
        else if (type == PetChildSysType.InfoAwakening)
        {
            result = isAwakenRankMax;
        }
        return result;
    }
    #endregion

}
