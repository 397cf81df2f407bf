/*
 * Builds the ordered list of pending "lazy up" prompts, each one an improvement the player can
 * make right now. GetLazyUpEvents takes the six strongest active cards, ordered by SortCard. It
 * runs per-card skill, rank and star checks, and each match records the card id under its event
 * key in m_eventParaDict. Every check in m_eventEasyCheckerDict then runs and adds its key with no
 * parameters, and the events are finally ordered by their configured sort value. m_eventParaDict
 * is static and is read later through GetEventPara, so it reflects the most recent GetLazyUpEvents
 * call. Sorting depends on m_noCheat and on the m_zhanLiDict power cache, and SortCard sets both
 * before each List.Sort.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Linq;
using static GameClient;
using ProtoTable;


/// <summary>
/// 肉事件检测器.
/// 包含检验不同的肉事件方法
/// </summary>
public class LazyUpChecker
{
    /// <summary>
    /// Minimum number of Time.time seconds between full refreshes of the power cache in
    /// BeforeSortCardIds; inside that window the sorts reuse cached values.
    /// </summary>
    private const float SORTINTERVAL = 2f;
    /// <summary>
    /// Set by SortCard and read by the comparer SortCardIds. It must be assigned before List.Sort
    /// runs, because the comparer has no other way to receive it.
    /// </summary>
    private static bool m_noCheat = false;

    /// <summary>
    /// Card id to combat power from getUnitZhanLi. GetCardZhanLi fills it lazily and
    /// BeforeSortCardIds refreshes it in bulk. Nothing here clears it, so entries for cards outside
    /// the current list remain, and GetZhanLiCache hands out this same dictionary.
    /// </summary>
    private static Dictionary<int, int> m_zhanLiDict = new Dictionary<int,int>();
    /// <summary>
    /// Time.time of the last bulk refresh. Starting at 0 means the first refresh happens only once
    /// Time.time exceeds SORTINTERVAL.
    /// </summary>
    private static float lastSortTime = 0f;

    // key = ELazyUpEvent, value = adition data for lazyup
    private static Dictionary<int, List<object>> m_eventParaDict = new Dictionary<int, List<object>>();

    /// <summary>
    ///  无条件简单检测
    /// </summary>
    public static Dictionary<int,Func<bool>> m_eventEasyCheckerDict = new Dictionary<int, Func<bool>>()
    {
        {6,CheckLeaderStar},
        {7,GeneralSys.ChekShowRedTips},
        {8,ScheduleDialog.HasUnfinishedQuest},
        
        {9,CheckMineBunEnough},
        {10,PlayerPredefine.PlayerSoulTips},
        {11,CheckFieldMapRandonEvent}
    };

    /// <summary>
    /// Returns true only while at least one reward has recivd != 1 and the whole days since
    /// creation are fewer than GV_ActInvalidDay. For example, with 7 rewards, 3 claimed, a
    /// character created 2 days ago and GV_ActInvalidDay 7, the result is true. A null list gives
    /// false, and an empty list also gives false because 0 claimed equals Count 0.
    /// </summary>
    public static bool ShowDailyReward()
    {
        bool show = false;
        int timeInvalid = (int)game_client_.getGlobalVar("GV_ActInvalidDay");
        int dayOfCreate = GetDayOfCreateCharerchter();
        List<DailyRewardItemData> datas = DailyRewardDialog.Instance.GetDatas();
        int recivedNum = 0;
        if (datas != null)
        {
            for (int i = 0; i < datas.Count; i++)
            {
                if (datas[i].recivd == 1)
                {
                    recivedNum++;
                }
            }

            if (recivedNum == datas.Count)
            {
                show = false;
            }
            else
            {
                show = dayOfCreate < timeInvalid;
            }
        }
        return show;
    }

    private static int GetDayOfCreateCharerchter()
    {
        // Both values are treated as seconds. TimeSpan.Days truncates, so 47 hours (169200 s)
        // counts as 1 day.
        TimeSpan span = TimeSpan.FromSeconds(GameClient.getDateSec() - GameClient.game_client_.player_.create_time_);
        return span.Days;
    }

    // 按照战力排序
    public static void SortCard(List<int> cards, bool noCheat = false)
    {
        m_noCheat = noCheat;
        // Refreshing before Sort means the comparer reads values at most SORTINTERVAL seconds old
        // for these ids. Within the window, GetCardZhanLi only fills ids that have never been
        // cached.
        BeforeSortCardIds(cards);
        // List.Sort is unstable, so cards with equal power and no leader among them may come out
        // in any order.
        cards.Sort(SortCardIds);
    }

    /// <summary>
    /// Sorts the dictionary keys and maps them back to cards, so the result follows SortCard's
    /// order. It returns an empty list when the bag returns null or has no active cards.
    /// </summary>
    public static List<GameCard> GetSortedActivedCards(bool noCheat = false)
    {
        Dictionary<int, GameCard> allActiveCard = game_client_.card_bag_.GetActivedCards();

        List<GameCard> sortedCards = new List<GameCard>();

        if (allActiveCard != null && allActiveCard.Count > 0)
        {
            List<int> allActiveCards = allActiveCard.Keys.ToList();
            SortCard(allActiveCards, noCheat);

            for (int i = 0; i < allActiveCards.Count; i++)
            {
                sortedCards.Add(allActiveCard[allActiveCards[i]]);
            }
        }

        return sortedCards;
    }

    public static Dictionary<int, int> GetZhanLiCache()
    {
        return m_zhanLiDict;
    }

    /// <summary>
    /// With m_noCheat false, a leader card is placed before the other card. The a == b test comes
    /// first so that an id compared with itself still returns 0. Otherwise power sorts descending:
    /// for powers 900 and 500, CompareTo gives 1, which is negated to -1, so 900 goes first.
    /// </summary>
    private static int SortCardIds(int a,int b)
    {
        if (!m_noCheat)
        {
            if (a == b)
            {
                return 0;
            }
            if (game_client_.isLeaderCard(a))
            {
                return -1;
            }
            if (game_client_.isLeaderCard(b))
            {
                return 1;
            }
        }

        return -GetCardZhanLi(a).CompareTo(GetCardZhanLi(b));
    }

    private static int GetCardZhanLi(int cardId)
    {
        // The first request for an id computes and stores its power; later requests return the
        // stored value until BeforeSortCardIds overwrites it.
        if (!m_zhanLiDict.ContainsKey(cardId))
        {
            m_zhanLiDict[cardId] = (game_client_.getUnitZhanLi(cardId));
        }
        return m_zhanLiDict[cardId];
    }

    private static void BeforeSortCardIds(List<int> cards)
    {
        float timer = Time.time;
        // For example, with the last refresh at 10.0, a sort at 11.5 reuses the cache, while a
        // sort at 12.1 recomputes every id in the list and moves lastSortTime to 12.1.
        if (timer - lastSortTime > SORTINTERVAL)
        {
            for (int i = 0; i < cards.Count; i++)
            {
                int cardId = cards[i];
                int zhanli = game_client_.getUnitZhanLi(cardId);
                m_zhanLiDict[cardId] = zhanli;
            }
            lastSortTime = Time.time;
        }
    }

    /// <summary>
    /// Gets the event para, call it if you know what you are doning!
    /// </summary>
    /// <returns>The event para.</returns>
    /// <param name="eventType">Event type.</param>
    public static List<object> GetEventPara(ELazyUpEvent eventType)
    {
        // Returns null both for absent events and for events added by the easy checkers, which
        // store null. Card events return a list whose element 0 is a List<int> of card sids.
        List<object> result = null;
        if (m_eventParaDict.ContainsKey((int)eventType))
        {
            result = m_eventParaDict[(int)eventType];
        }
        return result;
    }


    public static List<GameCard> GetTopCard(int topNum, bool noCheat = false)
    {
        List<GameCard> topCards = new List<GameCard>();
        List<GameCard> sortedCard =  GetSortedActivedCards(noCheat);

        // Stops at topNum or at the end of the sorted list, whichever comes first; topNum of 0 or
        // less yields an empty list.
        for (int i = 0; i < sortedCard.Count && topCards.Count < topNum; i++)
        {
            topCards.Add(sortedCard[i]);
        }
        return topCards;
    }

    /// <summary>
    /// Gets the lazy up events.
    /// </summary>
    public static void GetLazyUpEvents(List<ELazyUpEvent> lazyUpEvents)
    {
        // A null list is only logged. Otherwise the caller's list is cleared and refilled in
        // place.
        if (lazyUpEvents == null)
        {
            Debug.Log("lazyUpEvents List is null");
            return;
        }
        lazyUpEvents.Clear();
        // Clearing the parameters along with the list keeps GetEventPara consistent with the
        // events returned by this run.
        m_eventParaDict.Clear();
        Dictionary<int, int> eventSortDict = new Dictionary<int, int>();

        LazyUpConfigMap lazyUpConfigAsset = TGLocalDataManager.getInstance().GetDataMap<LazyUpConfigMap>() as LazyUpConfigMap;

        // Only these six cards, leader first since noCheat defaults to false, go through the
        // per-card checks.
        List<GameCard> topCards = GetTopCard(6);

        // Each check creates its event entry on the first qualifying card and appends later cards'
        // sids to the same list, so a card event exists only if at least one of the six cards
        // qualifies.
        for (int i = 0; i < topCards.Count; i++)
        {
            CheckCardSkillEvent(topCards[i]);
            CheckCardRankEvent(topCards[i]);
            CheckCardStarEvent(topCards[i]);
        }

        // 简单型的特殊情况，不会有参数
        foreach (var item in m_eventEasyCheckerDict)
        {
            // Every easy checker is invoked on each run. Dictionary.Add throws ArgumentException
            // if a card check already added the same key.
            if (item.Value())
            {
                m_eventParaDict.Add(item.Key, null);
            }
        }

        // sort
        foreach (var item in m_eventParaDict)
        {
            // Events are first appended in dictionary enumeration order; the Sort below sets the
            // final order.
            lazyUpEvents.Add((ELazyUpEvent)item.Key);
            LazyUpConfigData data = null;
            if(lazyUpConfigAsset != null)
            {
                 data = lazyUpConfigAsset.GetDataByEventType((ELazyUpEvent)item.Key);
            }
            else
            {
                EldaRaCore.LogWarning("TGLocalDataManager.getInstance().GetDataMap<LazyUpConfigMap>() is null");
            }

            // Events with no config row, or any event when the config map is missing, get
            // int.MaxValue. For configured sorts 3 and 1 plus one unconfigured event, the result
            // is the sort-1 event, then sort 3, then the unconfigured one.
            eventSortDict[item.Key] = data != null ? data.sort : int.MaxValue;
        }

        lazyUpEvents.Sort(delegate(ELazyUpEvent a, ELazyUpEvent b)
            {
                // Every event in the list has an entry in eventSortDict because both are filled in
                // the same loop, so the lookup cannot miss.
                return eventSortDict[(int)a].CompareTo(eventSortDict[(int)b]);
            }
        );
    }

    #region check event
    /// <summary>
    /// Checks the card level up event.
    /// </summary>
    private static void CheckCardLevelUpEvent(GameCard gameCard)
    {
        if (CheckCardLevelUp(gameCard))
        {
            List<int> cardIds;
            if (!m_eventParaDict.ContainsKey((int)ELazyUpEvent.CardLevel))
            {
                // Element 0 holds the List<int> shared by all matches of this event. Later matches
                // cast it back and append to it, and LazyUpMgr.DoLazyUpEvent reads it in the same
                // shape.
                m_eventParaDict.Add((int)ELazyUpEvent.CardLevel, new List<object> { new List<int>() });
            }
            cardIds = (List<int>)m_eventParaDict[(int)ELazyUpEvent.CardLevel][0];
            cardIds.Add(gameCard.card_data_.card_sid_);
        }
    }

    /// <summary>
    /// Checks the card skill event.
    /// </summary>
    private static void CheckCardSkillEvent(GameCard gameCard)
    {
        // limit
        SLimitSystemData data = NewSysOpenDialog.GetInstance().CheckOpen(ELimitSystemType.ELST_SKILL);
        // A non-null result from CheckOpen means the skill system is still locked, so no card is
        // recorded. LazyUpMgr also treats null as open.
        if (data != null)
        {
            return;
        }
        List<ESkillSlot> slots;

        // quick false makes CheckCardSkill collect every learnable slot; only the boolean result
        // is used to record the card.
        if (CheckCardSkill(gameCard, out slots,false))
        {
            List<int> cardIds;
            if (!m_eventParaDict.ContainsKey((int)ELazyUpEvent.CardSkill))
            {
                m_eventParaDict.Add((int)ELazyUpEvent.CardSkill, new List<object> { new List<int>() });
            }
            cardIds = (List<int>)m_eventParaDict[(int)ELazyUpEvent.CardSkill][0];
            cardIds.Add(gameCard.card_data_.card_sid_);
        }
    }

    private static void CheckCardEquipEvent(GameCard gameCard)
    {
        // Same recording pattern as the other card events, under the CardEquip key.
        if(CheckCardEquip(gameCard))
        {
            List<int> cardIds;
            if (!m_eventParaDict.ContainsKey((int)ELazyUpEvent.CardEquip))
            {
                m_eventParaDict.Add((int)ELazyUpEvent.CardEquip, new List<object> { new List<int>() });
            }
            cardIds = (List<int>)m_eventParaDict[(int)ELazyUpEvent.CardEquip][0];
            cardIds.Add(gameCard.card_data_.card_sid_);
        }
    }

    private static void CheckCardRankEvent(GameCard gameCard)
    {
        if(CheckCardRank(gameCard))
        {
            List<int> cardIds;
            if (!m_eventParaDict.ContainsKey((int)ELazyUpEvent.CardRank))
            {
                m_eventParaDict.Add((int)ELazyUpEvent.CardRank, new List<object> { new List<int>() });
            }
            cardIds = (List<int>)m_eventParaDict[(int)ELazyUpEvent.CardRank][0];
            cardIds.Add(gameCard.card_data_.card_sid_);
        }
    }

    private static void CheckCardStarEvent(GameCard gameCard)
    {
        if(CheckCardStar(gameCard))
        {
            List<int> cardIds;
            if (!m_eventParaDict.ContainsKey((int)ELazyUpEvent.CardStar))
            {
                m_eventParaDict.Add((int)ELazyUpEvent.CardStar, new List<object> { new List<int>() });
            }
            cardIds = (List<int>)m_eventParaDict[(int)ELazyUpEvent.CardStar][0];
            cardIds.Add(gameCard.card_data_.card_sid_);
        }
    }

    /// <summary>
    /// 检测是否有可以合成的新卡牌.
    /// 检测方法：未拥有的卡牌，碎片数量和铜数足够达到初始星级，则认为有
    /// </summary>
    /// <returns><c>true</c>, if new card was arrived, <c>false</c> otherwise.</returns>
    public static bool HasNewCard()
    {
		// A card counts when it is unowned (star level 0), has fragments, and both the fragments
		// and the player's coin cover the summed cost of reaching init_star_. The first such card
		// ends the scan. For example, with init_star_ 2, star 0 needing 10 fragments and 100 coin
		// and star 1 needing 20 and 200, the card needs 30 fragments and 300 coin.
		bool hasNewCard = false;
        var cardMap = EldaRaCore.GetIntance().GetDataMgr().GetCardBag().sid_cards_;
        foreach(KeyValuePair<int,GameCard> item in cardMap)
        {
            var gameCard = item.Value;
            var fragCount = GameClient.game_client_.item_bag_.getItemCount(gameCard.card_data_.fragment_id_);
            int nextTotalFragCount = 0;
            int totalCoin = 0;
            if (gameCard.game_card_.card_star_level_ == 0 && fragCount > 0)
            {
                // Sums the costs of star levels 0 through init_star_ - 1. With init_star_ 0 both
                // totals stay 0, so the comparison is against zero.
                for (byte i = 0; i < gameCard.card_data_.init_star_; i++)
                {
                    var starData = EldaRaCore.GetCardStarData(i);
                    nextTotalFragCount += starData.next_fragment_num_;
                    totalCoin += starData.next_coin_;
                }
                if (fragCount >= nextTotalFragCount && GameClient.game_client_.player_.coin_ >= totalCoin)
                {
                    hasNewCard = true;
                    break;
                }
            }
        }
        return hasNewCard;
    }

	/// <summary>
    /// 检查卡牌是否能升级.
    /// 检查方法：非主角卡，等级未达到上限，且有经验道具
    /// （取得当前玩家部队等级，然后取得对应的最大卡牌等级， 各种检测）
    /// </summary>
    /// <returns><c>true</c>, if card level up was checked, <c>false</c> otherwise.</returns>
    /// <param name="gameCard">Game card.</param>
    public static bool CheckCardLevelUp(GameCard gameCard)
    {
        bool result = false;
        int playerLevel = GameClient.game_client_.player_.player_level_;
        SPlayerExpData playerExpData = EldaRaCore.GetIntance().getPlayerExpData(playerLevel);
        // When no exp data exists for the current player level, the result is false.
        if (playerExpData != null)
        {
            int maxLevel = playerExpData.card_level_max_;
            // Leader cards are excluded. HasExpItems is evaluated last and only if the level check
            // passes, because && short-circuits.
            if (!GameClient.game_client_.isLeaderCard(gameCard.card_data_.card_sid_) && gameCard.game_card_.card_level_ < maxLevel && HasExpItems())
            {
                result = true;
            }
        }
        return result;
    }

    /// <summary>
    /// 检查玩家是否有卡加经验道具
    /// </summary>
    /// <returns><c>true</c>, if exp items was hased, <c>false</c> otherwise.</returns>
	public static bool HasExpItems()
	{
		bool hasExpItems = false;
		ushort[] items = GameClient.game_client_.getCardExpItems();
		// Returns true at the first configured exp item with a positive bag count; an empty item
		// array gives false.
		for(int i = 0; i < items.Length; ++i)
		{
			if(GameClient.game_client_.item_bag_.getItemCount(items[i]) > 0)
			{
				hasExpItems = true;break;
			}
		}
		return hasExpItems;
	}

    /// <summary>
    /// 武将是否能学习技能.
    /// </summary>
    /// <returns><c>true</c>, if card skill was checked, <c>false</c> otherwise.</returns>
    /// <param name="gameCard">Game card.</param>
    /// <param name="slots">出参，若不为空，赋卡牌可以用于学习技能的栏位 </param>
    /// <param name="quick">If set to <c>true</c> quick.</param>
    public static bool CheckCardSkill(GameCard gameCard, out List<ESkillSlot> slots, bool quick = true)
    {
        bool result = false;
        // slots is assigned before any early return, so callers always receive a list, even if it
        // is empty.
        slots = new List<ESkillSlot>();

        // limit
        SLimitSystemData data = NewSysOpenDialog.GetInstance().CheckOpen(ELimitSystemType.ELST_SKILL);
        if (data != null)
        {
            return result;
        }


        ESkillSlot slot = ESkillSlot.ESS_PASSIVESKILL;
        // The keys of official_rank_skill_ are the slots tried; the passive slot is skipped.
        foreach (var item in gameCard.official_rank_skill_)
        {
            slot = (ESkillSlot)item.Key;
            if (slot == ESkillSlot.ESS_PASSIVESKILL)
            {
                continue;
            }

            if (CheckCardSkillBySkillSlot(gameCard, slot))
            {
                result = true;
                // With quick true, the loop exits on the first learnable slot before adding it, so
                // slots stays empty. With quick false, every learnable slot is added.
                if (quick)
                {
                    break;
                }
                slots.Add(slot);
            }
        }
        return result;
    }

	/// <summary>
    /// 卡牌技能槽是否可以升级
    /// </summary>
    /// <returns><c>true</c>, if card skill by skill slot was checked, <c>false</c> otherwise.</returns>
    /// <param name="gameCard">Game card.</param>
    /// <param name="slot">Slot.</param>
    public static bool CheckCardSkillBySkillSlot(GameCard gameCard, ESkillSlot slot)
    {
        bool result = false;
        if (slot == ESkillSlot.ESS_PASSIVESKILL)
        {
            return result;
        }
        // The indexer throws KeyNotFoundException for a slot missing from official_rank_skill_.
        // CheckCardSkill only passes keys it enumerated from that dictionary.
        var skillFlag = gameCard.official_rank_skill_[(int)slot].flag_;

        var skillData = game_client_.getSkillData(gameCard.official_rank_skill_[(int)slot].skill_data_.skill_id_, 255);
        if (skillData == null)
        {
            return result;
        }

        // The next show level must exist, checked below, and the slot's level data for the current
        // show level supplies the coin and soul costs.
        var skillDataNext = game_client_.getSkillData(skillData.skill_id_, skillData.skill_show_level_ + 1);
        var skillNextLevelData = game_client_.getSSkillLevelData((int)slot, skillData.skill_show_level_);
        if (skillNextLevelData == null)
        {
            return result;
        }
        
        // The card level must exceed the skill's show level, raised by a global offset for the two
        // attack slots. For example, show level 3 with GV_LearnSkillLevel_4 of 10 on
        // ESS_NORMALATTACK2 requires card level 14 or higher.
        int lastLev = skillData.skill_show_level_;
        if (slot == ESkillSlot.ESS_NORMALATTACK2)
        {
            lastLev = (int)(lastLev + game_client_.getGlobalVar("GV_LearnSkillLevel_4"));
        }
		else if (slot == ESkillSlot.ESS_NORMALATTACK3)
        {
            lastLev = (int)(lastLev + game_client_.getGlobalVar("GV_LearnSkillLevel_5"));
        }
        
        if (skillDataNext != null)
        {
            // 开启条件只考虑等级就够了,其实这里可以随便,只要不是master就行了
            if (game_client_.player_.skill_Point_time_ == 0
                && gameCard.game_card_.card_level_ > lastLev
                && skillFlag == 0
                && game_client_.player_.coin_ >= skillNextLevelData.cost_coin_
                && game_client_.player_.soul_ >= skillNextLevelData.cost_soul_
                && !game_client_.isMaxLevelSkill(gameCard.card_data_.card_sid_,(int)slot))
            {
                result = true;
            }
        }
        return result;
    }

    /// <summary>
    /// 卡牌可穿戴装备检测
    /// </summary>
    /// <returns><c>true</c>, if card equip was checked, <c>false</c> otherwise.</returns>
    /// <param name="gameCard">Game card.</param>
    public static bool CheckCardEquip(GameCard gameCard)
    {
        bool result = false;
        // Checks equipment positions 0 to 5 and returns true at the first position that reports
        // ES_CANEQUIP.
        for (byte i = 0; i < 6; ++i)
        {
            ItemData itemData = null;
            var state = game_client_.checkEquipItem(gameCard.card_data_.card_sid_, i, ref itemData);
            if (state == EquipmentState.ES_CANEQUIP)
            {
                result = true;break;
            }
        }
        return result;
    }
    /// <summary>
    /// 卡牌进阶检测
    /// </summary>
    /// <returns><c>true</c>, if card rank was checked, <c>false</c> otherwise.</returns>
    /// <param name="gameCard">Game card.</param>
    public static bool CheckCardRank(GameCard gameCard)
    {
        // Starts true and turns false at the first position whose bag count is below
        // getEquipItemMaxNum, so it is true only when all six positions have enough items.
        bool result = true;
		// there check may local cheat,but no important
        for (byte i = 0; i < 6; ++i)
        {
            ItemData itemData = null;
            var state = game_client_.checkEquipItem(gameCard.card_data_.card_sid_, i, ref itemData);
            var itemNum = game_client_.item_bag_.getItemCount(itemData.sitem_data_.item_sid_);
            var maxNum = game_client_.getEquipItemMaxNum(gameCard.card_data_.card_sid_, i);
            if(itemNum < maxNum)
            {
                result = false;break;
            }
        }
        return result;
    }

	/// <summary>
    /// 能否提升卡牌星级
    /// 取得卡牌拥有的碎片count, ，取得现星级下升级所需的碎片数量和铜数
    /// 星级提升时以下3点都满足即可：
    /// （1）卡牌已拥有，即当前星级不为0，同时下一级所需碎片数不为0（未满星）
    /// （2）可用于提升星级的碎片count大于下一星级所需碎片数量
    /// （3）玩家拥有铜数大于下一星级所需铜数
    /// </summary>
    /// <returns><c>true</c>, if card star was checked, <c>false</c> otherwise.</returns>
    /// <param name="gameCard">Game card.</param>
    public static bool CheckCardStar(GameCard gameCard)
    {
        bool result = false;
        var fragCount = game_client_.item_bag_.getItemCount(gameCard.card_data_.fragment_id_);
        var starData = EldaRaCore.GetCardStarData(gameCard.game_card_.card_star_level_);
        // Star level 0 (unowned) and next_fragment_num_ 0 both give false, and leader cards are
        // excluded. For example, at star 2 needing 40 fragments and 5000 coin, holding exactly 40
        // fragments and 5000 coin passes, since the comparisons are >=.
        if (starData != null && gameCard.game_card_.card_star_level_ > 0 && starData.next_fragment_num_ != 0
            && fragCount >= starData.next_fragment_num_
            && game_client_.player_.coin_ >= starData.next_coin_
            && !game_client_.isLeaderCard(gameCard.card_data_.card_sid_))
        {
            result = true;
        }
        return result;
    }

	/// <summary>
	/// 能否提升司令部星级
	/// 取得玩家的兵力，铜数，官职，司令头像
	/// 取得下一个司令的头像索引值+1可以获得下一个司令头像
	/// 取得下一个司令头像的资料，然后核对升级条件
	/// </summary>
	/// <returns><c>true</c>, if leader star was checked, <c>false</c> otherwise.</returns>
    public static bool CheckLeaderStar()
    {
        bool result = false;

        // limit
        SLimitSystemData data = NewSysOpenDialog.GetInstance().CheckOpen(ELimitSystemType.ELST_SINGLESTAR_RESET);
        // A locked system gives false before the player is checked.
        if (data != null)
        {
            return result;
        }
   
        if (game_client_.player_ == null)
        {
            return result;
        }

        var starIndex = game_client_.player_.player_image_index_;

        SStarImageData data2 = null;
        data2 = game_client_.getStarImageDataByGuid(starIndex);
        // The target is guid 1 when the current index has no data; otherwise it is the current
        // index + 1. A missing target makes the condition below false.
        SStarImageData star_image_ = data2 == null ? game_client_.getStarImageDataByGuid(1) : game_client_.getStarImageDataByGuid(starIndex + 1);

        var battleScore = game_client_.player_.player_field_score_;

        var coin = (long)game_client_.player_.coin_;

        var rank = game_client_.getPlayerGameCard().game_card_.card_official_rank_;

        // Field score, coin and the leader card's official rank must each reach the target's
        // requirement.
        if (star_image_ != null && battleScore >= star_image_.need_battle_star_ && coin >= star_image_.need_coin_ && rank >= star_image_.need_officialRank_)
        {
            result = true;
        }
        return result;
    }

    /// <summary>
    /// 检查是否有多余的肉
    /// </summary>
    /// <returns><c>true</c>, if mine bun enough was checked, <c>false</c> otherwise.</returns>
    public static bool CheckMineBunEnough()
    {
        // The mine system must be open. The result is then true only when stored food has reached
        // GV_MineFoodMax.
        bool result = PubMethod.CheckSysOpen(ELimitSystemType.ELST_MINE, false);
        if (result)
        {
            int foods = ClientImport.getMineFoodNum(game_client_.local_client_id_);
            int maxFoods = (int)EldaRaCore.GetIntance().getGlobalVar("GV_MineFoodMax");
            result = foods >= maxFoods;
        }
        return result;
    }

    public static bool CheckFieldMapRandonEvent()
    {
        // True when at least one random field-map event is pending.
        return FightFieldMapSys.GetRandonEventCount() > 0;
    }
    #endregion
}
