/*
 * Builds and edits a six-slot battle lineup from the player's active cards. The constructor keeps
 * only cards that pass the mode's level floor and special limit, and it marks dead cards. It sorts
 * the living cards, opens slots by field progress, loads the chosen formation and seats the leader
 * when the mode needs one. Player clicks arrive as FormationOpr values through AddOpr, which holds
 * the first click in m_startOpr and settles it against the second click, returning a tip string
 * when the move is refused. HeroToSlot, SlotOut and SlotToSlot keep m_heroDict, m_slotDict and
 * m_pickHero in step. EquipCardToCardFormation copies the local slots into card_formation_.
 */
#region Using Declarations

using static GameClient;
using System.Collections.Generic;

#endregion Using Declarations

///
//队伍选择逻辑
//按队伍人数选择队伍的卡牌
///
public class FormationLogic
{
    /// <summary>
    /// Equals the six entries of slotIds and is the starting pick limit. Each closed slot found in
    /// the constructor lowers that limit by one.
    /// </summary>
    private const int MAXSLOTNUM = 6;

    //上阵英雄上限和对应roll点英雄死亡与否的字典
    private Dictionary<byte, string> m_limitLuaVarDict;
    /// <summary>
    /// Maps a field enter type to a predicate that reports whether a card counts as dead in that
    /// mode. Modes with no entry treat every card as alive.
    /// </summary>
    private Dictionary<byte, System.Func<int, bool>> m_heroDeadChecker;
    /// <summary>
    /// Enter types whose lineup may leave out the leader card. m_needLeader is its negation for the
    /// current mode.
    /// </summary>
    private List<FieldEnterType> m_needlessLeader;
    /// <summary>
    /// Every card that passed the constructor's filters, dead ones included, keyed by card id. It
    /// holds per-card state: selected, on battle and which slot the card sits in.
    /// </summary>
    private Dictionary<int, FormationHero> m_heroDict;
    /// <summary>
    /// Keyed by slot id, which is the EFightCardSlot value. SlotToSlot swaps the slot objects
    /// between keys, so each object's slotId must always match its key.
    /// </summary>
    private Dictionary<byte, FormationSlot> m_slotDict;
    /// <summary>
    /// The pending first click of a two-click operation. A type of None means no click is pending.
    /// </summary>
    private FormationOpr m_startOpr;
    /// <summary>
    /// Card ids currently seated, in the order they were seated. Its count is compared with
    /// m_selectLimit to refuse extra placements into empty slots.
    /// </summary>
    private List<int> m_pickHero;
    /// <summary>
    /// How many cards may be seated. It starts at MAXSLOTNUM, loses one per closed slot and can be
    /// overridden by SetSelectLimit.
    /// </summary>
    private int m_selectLimit;
    private FieldEnterType m_fieldEnterType;
    /// <summary>
    /// The slot that HeroToSlot filled most recently, or byte.MaxValue after the public entry
    /// points reset it. Callers read it through GetHeroOnSlotId.
    /// </summary>
    private byte m_heroOnSlotId;
    private List<EFightCardSlot> slotIds;
    /// <summary>
    /// Ids of living filtered cards in the order given by LazyUpChecker.SortCard. LowestCardId
    /// treats a later position as a lower rank.
    /// </summary>
    private List<int> m_sortHeroIds;
    /// <summary>
    /// Attack-type preference for the front row, first entry most wanted. FindSlot compares a
    /// card's index here with its index in the back list to choose the row where its search starts.
    /// </summary>
    private List<ECardAttackType> m_priorAttackTypeListFront;
    private List<ECardAttackType> m_priorAttackTypeListBack;
    /// <summary>
    /// An optional extra constraint on the lineup. When present it changes the attack-type
    /// preferences and how cards are chosen in GetSlotNeedCardIdList.
    /// </summary>
    private FormationSpecialLimit m_limitData;
    /// <summary>
    /// Card ids that mark a slot as isPlot when seated.
    /// </summary>
    private List<int> plotCardIds;

    /// <summary>
    /// True when the mode is not in m_needlessLeader. It makes CheckLeader seat the leader and
    /// stops the leader from being moved out by clicks or auto-fill.
    /// </summary>
    private bool m_needLeader;

    //记下当前选的阵型
    private EArmyForm m_curFormationId;

    //可上限选择roll点的英雄数
    private int m_topLimit;

    /// <summary>
    /// The order of steps matters. SetFormationId needs m_slotDict and m_pickHero to exist already.
    /// CheckLeader calls FindSlot, which reads the attack-type lists, so it must run after they are
    /// built.
    /// </summary>
    public FormationLogic(EArmyForm formationId, FieldEnterType fieldEnterType, FormationSpecialLimit limitData = null, List<int> plotIds = null)
    {
        m_fieldEnterType = fieldEnterType;
        m_limitData = limitData;
        // Highest index into m_sortHeroIds that GetSlotNeedCardIdList may scan when a special
        // limit is set. It starts at 20 with a limit and 10 without, and AddExtraFormationId
        // raises it by 10 each call.
        m_topLimit = m_limitData != null ? 20 : 10;
        plotCardIds = plotIds;

        // Only these enter types impose a minimum card level. The value is read from the named
        // global variable, and other modes keep a floor of 0.
        m_limitLuaVarDict = new Dictionary<byte, string> {
                { (byte)FieldEnterType.PVP_Player , "GV_PvpCardLevel"},
                { (byte)FieldEnterType.PK , "GV_PvpCardLevel"},
                { (byte)FieldEnterType.EXPEDITION , "GV_ExpeditionFightLevel"},
                { (byte)FieldEnterType.MINING , "GV_MineCardMinLevel"},
            };

        m_heroDeadChecker = new Dictionary<byte, System.Func<int, bool>>{
                { (byte)FieldEnterType.EXPEDITION , ExpeditionDC},
                { (byte)FieldEnterType.BARBARIAN_BREAKOUT , BarbarianBreakoutDC},
        };

        m_needlessLeader = new List<FieldEnterType> { FieldEnterType.PVP_Player, FieldEnterType.PK, FieldEnterType.PLAYER_Dual, FieldEnterType.EXPEDITION, FieldEnterType.BARBARIAN_BREAKOUT };

        var cards = game_client_.card_bag_.GetActivedCards();
        m_heroDict = new Dictionary<int, FormationHero>();
        //按等级排序
        m_sortHeroIds = new List<int>();

        // A floor of 0 turns the level filter off. Otherwise a card whose level is below the floor
        // never enters m_heroDict. For example, with a floor of 30 a level 29 card is skipped.
        int lmtLevel = 0;
        if (m_limitLuaVarDict.ContainsKey((byte)m_fieldEnterType))
        {
            lmtLevel = (int)game_client_.getGlobalVar(m_limitLuaVarDict[(byte)m_fieldEnterType]);
        }
        foreach (var cardId in cards.Keys)
        {
            if (lmtLevel == 0 || cards[cardId].game_card_.card_level_ >= lmtLevel)
            {
                if (CheckSpecialLimit(limitData, cards[cardId]))
                {
                    var hero = new FormationHero();
                    hero.cardId = cardId;
                    hero.isSelected = false;

                    // Looks up the dead check for the current mode. When there is none, the card
                    // is treated as alive.
                    hero.isDead = m_heroDeadChecker.ContainsKey((byte)m_fieldEnterType) && m_heroDeadChecker[(byte)m_fieldEnterType](cardId);

                    m_heroDict.Add(cardId, hero);

                    // Dead cards stay in m_heroDict so the UI can still list them, but they are
                    // left out of the sorted list, so auto-fill never chooses them.
                    if (!hero.isDead)
                    {
                        m_sortHeroIds.Add(cardId);
                    }
                }
            }
        }
        LazyUpChecker.SortCard(m_sortHeroIds);
        m_pickHero = new List<int>();
        m_selectLimit = MAXSLOTNUM;
        // The first three ids are the front row and the last three the back row.
        // FirstEmptySlotIdIn2 and FindSlot rely on that split at index slotIds.Count / 2.
        slotIds = new List<EFightCardSlot> { EFightCardSlot.eFCS_FrontRow1, EFightCardSlot.eFCS_FrontRow2, EFightCardSlot.eFCS_FrontRow3, EFightCardSlot.eFCS_BackRow1, EFightCardSlot.eFCS_BackRow2, EFightCardSlot.eFCS_BackRow3 };   //临时用EFightCardSlot的数值表示卡槽的id

        //生成卡槽数据
        m_slotDict = new Dictionary<byte, FormationSlot>();
        for (int i = 0; i < slotIds.Count; ++i)
        {
            byte id = (byte)slotIds[i];
            var slot = new FormationSlot();
            slot.slotId = id;

            //检查开放阵位
            if (m_fieldEnterType!= FieldEnterType.PVP_Player && m_fieldEnterType != FieldEnterType.PK)
            {
                // In modes other than PVP_Player and PK, a slot with an open-data entry is open
                // only once its field node has been passed. A slot without an entry keeps the
                // FormationSlot default.
                FormationSlotOpenData openData = TGLocalDataManager.getInstance().GetDataMap<FormationSlotOpenMap>().GetDataBySlotId(id);
                if (openData != null)
                {
                    slot.isOpen = EldaRaCore.GetIntance().isPassTheFieldNode(openData.fieldSid);
                    if (!slot.isOpen )
                    {
                        // Each closed slot costs one pick, so two closed slots leave a limit of 4.
                        m_selectLimit -= 1;
                    }
                }
            }
            

            m_slotDict.Add(slot.slotId, slot);
        }

        m_needLeader = !m_needlessLeader.Contains(m_fieldEnterType);

        m_startOpr = new FormationOpr();

        SetFormationId(formationId);

        // With an attack-type limit, the required type leads both the front and the back
        // preference lists, so auto-fill and FindSlot favour it in either row.
        if (m_limitData != null && m_limitData.type == EFormationSpecialLimitType.AttackType)
        {
            var attackType = (ECardAttackType)m_limitData.para;
            if (attackType == ECardAttackType.AttackType_Ranged)
            {
                m_priorAttackTypeListFront = new List<ECardAttackType> { ECardAttackType.AttackType_Ranged, ECardAttackType.AttackType_Rush, ECardAttackType.AttackType_Melly };
                m_priorAttackTypeListBack = m_priorAttackTypeListFront;
            }
            else if (attackType == ECardAttackType.AttackType_Rush)
            {
                m_priorAttackTypeListFront = new List<ECardAttackType> { ECardAttackType.AttackType_Rush, ECardAttackType.AttackType_Melly, ECardAttackType.AttackType_Ranged };
                m_priorAttackTypeListBack = m_priorAttackTypeListFront;
            }
            else
            {
                m_priorAttackTypeListFront = new List<ECardAttackType> { ECardAttackType.AttackType_Melly, ECardAttackType.AttackType_Rush, ECardAttackType.AttackType_Ranged };
                m_priorAttackTypeListBack = m_priorAttackTypeListFront;
            }
        }
        else
        {
            //默认优先战士 弓箭 突进
            m_priorAttackTypeListFront = new List<ECardAttackType> { ECardAttackType.AttackType_Melly, ECardAttackType.AttackType_Rush, ECardAttackType.AttackType_Ranged };

            //默认优先突进 弓箭 战士
            m_priorAttackTypeListBack = new List<ECardAttackType> { ECardAttackType.AttackType_Ranged, ECardAttackType.AttackType_Rush, ECardAttackType.AttackType_Melly };
        }
        //检查必须有主角判断
        CheckLeader();

        // Cleared because SetFormationId and CheckLeader may have seated cards, and no placement
        // should count as the user's most recent one.
        m_heroOnSlotId = byte.MaxValue;
    }

    /// <summary>
    /// Empties every slot of the loaded formation in card_formation_. It loops over a copy of
    /// sid_cards_, so unequipping cannot change the collection being enumerated.
    /// </summary>
    private void UnequipCard()
    {
        //卸载队伍中所有英雄
        var heroCards = new Dictionary<int, CardSlot>(game_client_.card_formation_.sid_cards_);
        foreach (var cardId in heroCards.Keys)
        {
            game_client_.card_formation_.unequipCard(heroCards[cardId]);
        }
    }

    /// <summary>
    /// Returns true unless a Sex limit with a parameter is set. In that case a card passes only if
    /// it is the leader card or has the required sex. Other limit types do not filter here.
    /// </summary>
    public static bool CheckSpecialLimit(FormationSpecialLimit limitData, GameCard gameCard)
    {
        bool ret = true;
        if (limitData != null && limitData.para != null)
        {
            switch (limitData.type)
            {
                case EFormationSpecialLimitType.Sex:
                    {
                        int sex = (int)limitData.para;
                        ret = game_client_.isLeaderCard(gameCard.card_data_.card_sid_) || gameCard.card_data_.card_sex_ == sex;
                    }
                    break;
            }
        }
        return ret;
    }

    /// <summary>
    /// Scans the slots in slotIds order and stops at the first occupied slot that holds the leader
    /// card.
    /// </summary>
    private bool CheckHasLeader()
    {
        bool hasLeader = false;
        for (int i = 0; i < slotIds.Count; ++i)
        {
            if (m_slotDict[(byte)slotIds[i]].isEmpty == false && IsLeader(m_slotDict[(byte)slotIds[i]].cardId))
            {
                hasLeader = true;
                break;
            }
        }
        return hasLeader;
    }

    public byte GetHeroOnSlotId()
    {
        return m_heroOnSlotId;
    }

    public FormationOpr GetStartOpr()
    {
        return m_startOpr;
    }

    public Dictionary<int, FormationHero> GetHeroDict()
    {
        return m_heroDict;
    }

    public Dictionary<byte, FormationSlot> GetSlotDict()
    {
        return m_slotDict;
    }

    /// <summary>
    /// Loads another formation and marks its cards as on battle here, so the same card cannot also
    /// be picked for the current lineup. Cards already used (on battle) or dead are unequipped from
    /// that other formation, and the result is sent. The current formation is then loaded again.
    /// Each call widens the candidate scan by 10.
    /// </summary>
    public void AddExtraFormationId(EArmyForm formationId)
    {
        game_client_.card_formation_.initCardFormation((int)formationId);
        var cardfm = game_client_.card_formation_.sid_cards_;
        var removeCandidate = new List<int>();
        foreach (var item in cardfm)
        {
            var cardId = item.Key;
            if (m_heroDict.ContainsKey(cardId))
            {
                //处理重复卡牌
                if (m_heroDict[cardId].onBattle
                    || m_heroDict[cardId].isDead)
                {
                    removeCandidate.Add(item.Key);
                }
                else
                {
                    m_heroDict[cardId].onBattle = true;
                }
            }
        }
        // Unequips after the loop, so the loop does not change sid_cards_ while it is enumerating
        // it.
        for (int i = 0; i < removeCandidate.Count; i++)
        {
            game_client_.card_formation_.unequipCard(cardfm[removeCandidate[i]]);
        }
        game_client_.card_formation_.sendFormation();
        //回到当前选择的队伍
        game_client_.card_formation_.initCardFormation((int)m_curFormationId);
        m_topLimit += 10;
    }

    /// <summary>
    /// Rebuilds the local slot state from a saved formation. It clears picks and slots, seats each
    /// living known card found in the slot0 or slot1 maps, and takes back out any card seated in a
    /// closed slot. Challenge_PVPForm is stripped first, so it always starts empty.
    /// </summary>
    public void SetFormationId(EArmyForm formationId)
    {
        m_pickHero.Clear();
        m_curFormationId = formationId;
        game_client_.card_formation_.initCardFormation((int)formationId);
        if (formationId == EArmyForm.Challenge_PVPForm)
        {
            UnequipCard();
        }

        Dictionary<byte, CardSlot> curSlotCards = null;
        foreach (var slot in m_slotDict.Values)
        {
            slot.ClearSlot();
            // The slot0 and slot1 membership sets decide which of the two card maps in
            // card_formation_ holds this slot's card.
            if (CardFormation.slot0.Contains(slot.slotId))
            {
                curSlotCards = game_client_.card_formation_.slot0_cards_;
            }
            else if (CardFormation.slot1.Contains(slot.slotId))
            {
                curSlotCards = game_client_.card_formation_.slot1_cards_;
            }

            if (curSlotCards != null && curSlotCards.ContainsKey(slot.slotId))
            {
                int cardId = curSlotCards[slot.slotId].game_card_.card_data_.card_sid_;
                if (m_heroDict.ContainsKey(cardId) && m_heroDict[cardId].isDead == false)
                {
                    HeroToSlot(cardId, slot.slotId);
                }
            }
            // A slot that is not open cannot keep a card, so a card loaded into it is removed
            // again, which also lowers m_pickHero.
            if (!slot.isOpen && m_heroDict.ContainsKey(slot.cardId) && m_heroDict[slot.cardId].onBattle)
            {
                SlotOut(slot.slotId);
            }
        }
        m_heroOnSlotId = byte.MaxValue;
    }

    /// <summary>
    /// Takes every card out of its slot and clears any pending click. With checkLeader set in a
    /// mode that needs a leader, the leader stays seated.
    /// </summary>
    public void unEquipAllSlot(bool checkLeader)
    {
        foreach (var slotID in m_slotDict.Keys)
        {
            if (m_slotDict[slotID].isEmpty == false)
            {
                if (checkLeader && m_needLeader && IsLeader(m_slotDict[slotID].cardId)) continue;//伪一键下阵
                SlotOut(slotID);
            }
        }
        ReStart();
    }

    //pvp一键阵容调整
    public void EquipAllSlot()
    {
        //下所下人
        unEquipAllSlot(false);
        //放置现有阵型现必须
        CardIdListToSlot(GetSlotNeedCardIdList());

        m_heroOnSlotId = byte.MaxValue;
        ReStart();
    }

    /// <summary>
    /// Without a special limit, melee cards from the list are seated first, front row first, in
    /// list order. Then the remaining pickable cards are seated from the end of the list backwards,
    /// starting at the back row. With a limit, only the second pass runs.
    /// </summary>
    private void CardIdListToSlot(List<int> cardList)
    {
        if (m_limitData == null)
        {
            //把最弱小的近战放在中间
            for (int i = 0; i < cardList.Count; i++)
            {
                var card = game_client_.card_bag_.getGameCard(cardList[i]);
                if (card != null
                    && card.card_data_.attack_type_ == (int)ECardAttackType.AttackType_Melly
                    && m_heroDict.ContainsKey(cardList[i])
                    && IsCanPick(m_heroDict[cardList[i]]))
                {
                    HeroToSlot(cardList[i], FirstEmptySlotId());
                }
            }
        }
        // Cards already seated by the melee pass fail IsCanPick, so they are not placed twice.
        for (int i = cardList.Count - 1; i >= 0; i--)
        {
            if (m_heroDict.ContainsKey(cardList[i])
                    && IsCanPick(m_heroDict[cardList[i]]))
            {
                HeroToSlot(cardList[i], FirstEmptySlotIdIn2());
            }
        }
    }

    /// <summary>
    /// In leader-required modes without a seated leader, the leader takes the slot of the
    /// lowest-ranked picked card when picks are full. Otherwise it takes a free slot suited to its
    /// attack type. If no card is known for the lowest rank, slotIds[0] is used instead.
    /// </summary>
    private void CheckLeader()
    {
        if (m_needLeader == true)
        {
            if (CheckHasLeader() == false)
            {
                int cardId = EldaRaCore.GetIntance().getPlayerCardSid();
                byte slot = byte.MaxValue;
                if (SelectedEnough())
                {
                    int lowCardId = LowestCardId(m_pickHero, cardId);
                    // HeroToSlot evicts the occupant, so the weakest pick gives up its slot and
                    // the pick count stays the same.
                    slot = m_heroDict.ContainsKey(lowCardId) ? m_heroDict[lowCardId].slotId : (byte)slotIds[0];
                }
                else
                {
                    slot = FindSlot(cardId);
                }
                HeroToSlot(cardId, slot);
            }
        }
    }

    /// <summary>
    /// Chooses one card per open slot without seating anything. With a limit, for each slot it
    /// walks that row's preference list and takes the first unused, off-battle card of the most
    /// wanted type found within the scan range. Without a limit, it takes the next unused,
    /// off-battle card in sort order. In leader-required modes the leader is then swapped in for
    /// the lowest-ranked choice.
    /// </summary>
    private List<int> GetSlotNeedCardIdList()
    {
        var cardList = new List<int>();

        for (int i = 0; i < slotIds.Count; ++i)
        {
            if (m_slotDict.ContainsKey((byte)slotIds[i]) == true && m_slotDict[(byte)slotIds[i]].isOpen == false) continue;

            if (m_limitData != null)
            {
                // Slots in CardFormation.slot0 use the front preferences, and all other slots use
                // the back ones.
                var attackPriorList = CardFormation.slot0.Contains((byte)slotIds[i]) ? m_priorAttackTypeListFront : m_priorAttackTypeListBack;

                //根据限制选择卡牌
                for (int j = 0; j < attackPriorList.Count; j++)
                {
                    var type = attackPriorList[j];
                    bool isSelected = false;
                    for (int k = 0; k < m_sortHeroIds.Count; k++)
                    {
                        // Stops scanning once k passes m_topLimit, so with m_topLimit of 10 only
                        // sorted positions 0 through 10 are considered.
                        if (k > m_topLimit) break;
                        var gameCard = game_client_.card_bag_.getGameCard(m_sortHeroIds[k]);
                        if (gameCard != null)
                        {
                            if (!cardList.Contains(m_sortHeroIds[k])
                                && gameCard.card_data_.attack_type_ == (int)type
                                && !m_heroDict[m_sortHeroIds[k]].onBattle)
                            {
                                cardList.Add(m_sortHeroIds[k]);
                                isSelected = true;
                                break;
                            }
                        }
                    }
                    // One card per slot: once a type has produced a card, the lower-priority types
                    // for this slot are skipped. If no type matches, the slot gets no card.
                    if (isSelected)
                    {
                        break;
                    }
                }
            }
            else
            {
                for (int j = 0; j < m_sortHeroIds.Count; j++)
                {
                    if (!cardList.Contains(m_sortHeroIds[j])
                        && !m_heroDict[m_sortHeroIds[j]].onBattle)
                    {
                        cardList.Add(m_sortHeroIds[j]);
                        break;
                    }
                }
            }
        }

        if (m_needLeader)
        {
            //保证主角在列
            int leaderCardId = EldaRaCore.GetIntance().getPlayerCardSid();
            if (!cardList.Contains(leaderCardId))
            {
                //替换掉最弱的
                int lowestCardId = LowestCardId(cardList, leaderCardId);
                // When no ranked card can be found, the last chosen card is dropped instead, so
                // the list length stays at one per open slot.
                if (lowestCardId != -1)
                {
                    cardList.Remove(lowestCardId);
                }
                else if (cardList.Count > 0)
                {
                    cardList.RemoveAt(cardList.Count - 1);
                }
                cardList.Add(leaderCardId);
            }
        }

        return cardList;
    }

    /// <summary>
    /// Returns the card from cardList whose position in m_sortHeroIds is latest, which is the
    /// lowest rank. Ids missing from the sorted list give IndexOf -1 and are never chosen. The
    /// result is -1 for a null or empty list, or when no entry sits past the first sorted position.
    /// The cardId argument does not affect the result.
    /// </summary>
    public int LowestCardId(List<int> cardList, int cardId)
    {
        int retId = -1;
        if (cardList != null && cardList.Count > 0)
        {
            int lowestIndex = -1;
            for (int i = 0; i < cardList.Count; i++)
            {
                var tempIndex = m_sortHeroIds.IndexOf(cardList[i]);
                if (tempIndex > lowestIndex)
                {
                    lowestIndex = tempIndex;
                }
            }
            if (lowestIndex > 0)
            {
                retId = m_sortHeroIds[lowestIndex];
            }
        }
        return retId;
    }

    /// <summary>
    /// Places the card in the first open empty slot in slotIds order. If none is free, the other
    /// overload receives byte.MaxValue and the placement fails.
    /// </summary>
    public bool EquipCard(int cardId, bool sendFormation)
    {
        byte id = FirstEmptySlotId();
        return EquipCard(cardId, id, sendFormation);
    }

    /// <summary>
    /// Succeeds only for a known card that is alive and off battle, going into a known, open, empty
    /// slot. On success every slot is written to card_formation_, and the formation is sent when
    /// sendFormation is true.
    /// </summary>
    public bool EquipCard(int cardId, byte slotId, bool sendFormation)
    {
        bool equipped = false;
        if (m_heroDict.ContainsKey(cardId) && m_slotDict.ContainsKey(slotId))
        {
            FormationHero hero = m_heroDict[cardId];
            if (IsCanPick(hero))
            {
                FormationSlot slot = m_slotDict[slotId];
                if (slot.isEmpty && slot.isOpen)
                {
                    HeroToSlot(hero.cardId, slot.slotId);
                    m_heroOnSlotId = byte.MaxValue;
                    equipped = true;
                }
                else
                {
                    return false;
                }
            }
        }
        if (equipped)
        {
            EquipCardToCardFormation(sendFormation);
        }
        return equipped;
    }

    /// <summary>
    /// Mirrors all local slots into card_formation_: an occupied slot is equipped with its card and
    /// an empty slot is unequipped. This keeps the server-side formation equal to the local view.
    /// </summary>
    public void EquipCardToCardFormation(bool sendFormation)
    {
        foreach (var item in m_slotDict.Keys)
        {
            if (m_slotDict[item].isEmpty == false)
            {
                GameCard gameCard = game_client_.card_bag_.getGameCard(m_slotDict[item].cardId);
                game_client_.card_formation_.equipCardToSlot(gameCard, item);
            }
            else
            {
                game_client_.card_formation_.unequipCard(item);
            }
        }
        if (sendFormation)
        {
            game_client_.card_formation_.sendFormation();
        }
    }

    public bool HasCanPickHero()
    {
        bool canPick = false;
        foreach (var item in m_heroDict.Values)
        {
            if (IsCanPick(item))
            {
                canPick = true;
                break;
            }
        }
        return canPick;
    }

    /// <summary>
    /// A card can be picked when it is neither dead nor already seated.
    /// </summary>
    private bool IsCanPick(FormationHero hero)
    {
        return !hero.isDead && !hero.onBattle;
    }

    public int SelectedHeroCount()
    {
        int count = 0;
        foreach (var item in m_slotDict.Keys)
        {
            if (!m_slotDict[item].isEmpty)
            {
                count++;
            }
        }
        return count;
    }

    public List<int> GetRecordPick()
    {
        return m_pickHero;
    }

    public void SetSelectLimit(int limit)
    {
        m_selectLimit = limit;
    }

    public int GetSelectLimit()
    {
        return m_selectLimit;
    }

    /// <summary>
    /// Picks are full when the limit is reached or every living card is already seated. For
    /// example, with a limit of 6 and only 4 living cards, all of them seated, this returns true.
    /// </summary>
    public bool SelectedEnough()
    {
        return m_pickHero.Count >= m_selectLimit || AllOnBattle();
    }

    /// <summary>
    /// Checked only when there are no more living cards than slots. It then counts occupied slots
    /// and requires that count to equal the number of living cards and be above zero.
    /// </summary>
    private bool AllOnBattle()
    {
        bool result = false;
        if (m_sortHeroIds.Count <= m_slotDict.Count)
        {
            int c = 0;
            for (int i = 0; i < slotIds.Count; ++i)
            {
                if (m_slotDict.ContainsKey((byte)slotIds[i]) && m_slotDict[(byte)slotIds[i]].isEmpty == false)
                {
                    c++;
                }
            }
            result = c == m_sortHeroIds.Count && c > 0;
        }
        return result;
    }

    /// <summary>
    /// Clears the highlight of any pending click, then seats up to pickNum pickable cards from
    /// pickList into the first free slots. One enumerator is shared across iterations, so each pick
    /// resumes after the last card tried. pickNum must be between 1 and the slot count, and
    /// pickList must be non-null, or an error is logged and nothing is seated.
    /// </summary>
    public void AutoPick(int pickNum, List<int> pickList)
    {
        if (m_startOpr.type == EFormationOprType.Hero)
        {
            SelectHero((int)m_startOpr.para, false);
        }
        else if (m_startOpr.type == EFormationOprType.Slot)
        {
            SelectSlot((byte)m_startOpr.para, false);
        }
        if ((pickNum > 0 && pickNum <= m_slotDict.Count && pickList != null))
        {
            var ie = pickList.GetEnumerator();
            for (int i = 0; i < pickNum; i++)
            {
                // Once picks reach m_selectLimit, the remaining iterations do nothing.
                if (m_pickHero.Count < m_selectLimit)
                {
                    while (ie.MoveNext())
                    {
                        if (m_heroDict.ContainsKey(ie.Current))
                        {
                            var hero = m_heroDict[ie.Current];
                            if (IsCanPick(hero))
                            {
                                HeroToSlot(hero.cardId, FirstEmptySlotId());
                                break;
                            }
                        }
                    }
                }
            }
            m_heroOnSlotId = byte.MaxValue;
        }
        else
        {
            EldaRaCore.LogError("error parameter, pickNum == " + pickNum + ",m_selectLimit =="
                + m_selectLimit + "pickList is null:" + (pickList == null));
        }
    }

    /// <summary>
    /// Auto-fills from the sorted living cards, so the higher-ranked cards are tried first.
    /// </summary>
    public void AutoPick(int pickNum)
    {
        AutoPick(pickNum, m_sortHeroIds);
    }

    private bool IsLeader(int cardId)
    {
        return game_client_.isLeaderCard(cardId);
    }

    /// <summary>
    /// Decides whether the slot's card may leave: the slot from a pending Slot click, or the given
    /// slotId when a Hero click is pending and slotId is not 0. The answer is true when no leader
    /// is required or that slot does not hold the leader. With no matching pending click it returns
    /// false.
    /// </summary>
    public bool GetLeaderCanOutValue(byte slotId)
    {
        if (m_startOpr.type == EFormationOprType.Slot || (m_startOpr.type == EFormationOprType.Hero && (slotId != 0)))
        {
            var slot = m_startOpr.type == EFormationOprType.Slot ? (byte)m_startOpr.para : slotId;
            return !m_needLeader || IsLeader(m_slotDict[slot].cardId) == false;
        }
        return false;
    }

    /// <summary>
    /// Finds the first open empty slot starting at index slotIds.Count / 2, which is 3, the first
    /// back-row slot, then wraps to the front row. The order is 3, 4, 5, 0, 1, 2, and byte.MaxValue
    /// is returned when none is free.
    /// </summary>
    private byte FirstEmptySlotIdIn2()
    {
        byte tmpSlotId = byte.MaxValue;
        int slotNum = slotIds.Count;
        int slotIndex = slotNum / 2;//存储从第1个开始要检查存储位的下标
        for (int i = 0; i < slotNum; i++)
        {
            if (slotIndex > slotNum - 1)
            {
                slotIndex = 0;
            }
            if (m_slotDict[(byte)slotIds[slotIndex]].isEmpty && m_slotDict[(byte)slotIds[slotIndex]].isOpen)
            {
                tmpSlotId = (byte)slotIds[slotIndex];
                break;
            }
            slotIndex++;
        }
        return tmpSlotId;
    }

    private byte FirstEmptySlotId()
    {
        byte tmpSlotId = byte.MaxValue;
        for (int i = 0; i < slotIds.Count; ++i)
        {
            if (m_slotDict[(byte)slotIds[i]].isEmpty && m_slotDict[(byte)slotIds[i]].isOpen)
            {
                tmpSlotId = (byte)slotIds[i];
                break;
            }
        }
        return tmpSlotId;
    }

    /// <summary>
    /// Chooses the starting row from the card's attack type. With the default lists a melee card
    /// has front index 0 and back index 2, so the search starts at the front. A ranged card has 2
    /// against 0, so it starts at the back. Rush has 1 and 1, and a tie goes to the front. From
    /// that start the search wraps through all six slots for one that is open, unlocked and empty,
    /// and returns byte.MaxValue when none is found or the card is null.
    /// </summary>
    private byte FindSlot(GameCard gameCard)
    {
        byte retSlotId = byte.MaxValue;
        if (gameCard != null)
        {
            ECardAttackType attackType = (ECardAttackType)gameCard.card_data_.attack_type_;
            var frontTypeIndex = m_priorAttackTypeListFront.IndexOf(attackType);
            var backTypeIndex = m_priorAttackTypeListBack.IndexOf(attackType);
            int slotNum = slotIds.Count;
            int slotIndex = frontTypeIndex != -1 && frontTypeIndex <= backTypeIndex ? 0 : slotNum / 2;//存储从第1个开始要检查存储位的下标
            for (int i = 0; i < slotNum; ++i)
            {
                if (slotIndex > slotNum - 1)
                {
                    slotIndex = 0;
                }
                byte slotId = (byte)slotIds[slotIndex];
                if (m_slotDict.ContainsKey(slotId) && m_slotDict[slotId].isOpen && !m_slotDict[slotId].isLocked && m_slotDict[slotId].isEmpty)
                {
                    retSlotId = slotId;
                    break;
                }
                slotIndex++;
            }
        }
        return retSlotId;
    }

    private byte FindSlot(int cardId)
    {
        var card = game_client_.card_bag_.getGameCard(cardId);
        return FindSlot(card);
    }

    /// <summary>
    /// The single entry for clicks. A Lock operation takes effect at once. Otherwise, with nothing
    /// pending, the click becomes the pending one; with a Hero or Slot pending, the two clicks are
    /// settled together. A non-empty return is a tip explaining why nothing happened.
    /// </summary>
    public string AddOpr(FormationOpr opr)
    {
        string tips = string.Empty;
        m_heroOnSlotId = byte.MaxValue;
        if (opr.type == EFormationOprType.Lock)
        {
            return DoOpr(opr);
        }
        switch (m_startOpr.type)
        {
            case EFormationOprType.None:
                tips = StartOpr(opr);
                break;

            case EFormationOprType.Hero:
            case EFormationOprType.Slot:
                tips = DoOpr(m_startOpr, opr);
                break;
        }
        return tips;
    }

    /// <summary>
    /// Settles a pending click opr1 against a new click opr2. A refused move keeps opr1 pending and
    /// returns a tip. A move that is carried out calls ReStart. Clicking the same item again, or
    /// Cancel, deselects it and clears the pending click. A click on a different hero, or on a
    /// second empty slot when both are empty, moves the pending click there.
    /// </summary>
    private string DoOpr(FormationOpr opr1, FormationOpr opr2)
    {
        string tips = string.Empty;
        switch (opr1.type)
        {
            case EFormationOprType.Hero:
                {
                    switch (opr2.type)
                    {
                        case EFormationOprType.Slot:
                            if (m_slotDict[(byte)opr2.para].isLocked == true)
                            {
                                tips = "不要点我";
                            }
                            else if (m_slotDict[(byte)opr2.para].isOpen == false)
                            {
                                tips = "还没有开启哦";
                            }
                            else if (m_needLeader && IsLeader(m_slotDict[(byte)opr2.para].cardId) == true)
                            {
                                tips = "主角不能下场哦";
                                PublicDialogSys.GetInstance().ShowFlashDialog(tips);
                            }
                            else if (m_slotDict[(byte)opr2.para].isEmpty && m_pickHero.Count >= m_selectLimit)
                            {
                                tips = "不能上更多的人了";
                            }
                            else
                            {
                                // Seats the pending hero, and HeroToSlot evicts any card already
                                // in that slot.
                                HeroToSlot((int)opr1.para, (byte)opr2.para);
                                ReStart();
                            }

                            break;
                        case EFormationOprType.Hero:
                            if ((int)opr1.para == (int)opr2.para)
                            {
                                SelectHero((int)opr1.para, false);
                                ReStart();
                            }
                            else
                            {
                                SelectHero((int)opr1.para, false);
                                StartOpr(opr2);
                            }

                            break;
                        case EFormationOprType.Cancel:
                            {
                                SelectHero((int)opr1.para, false);
                                ReStart();
                            }
                            break;

                        default:
                            UnityEngine.Debug.Log("I can't do this, opr1 is " + opr1.type + ",opr2 is " + opr2.type);
                            break;
                    }

                    break;
                }

            case EFormationOprType.Slot:
                {
                    switch (opr2.type)
                    {
                        case EFormationOprType.Hero:
                            // Card ids come straight from the click, so the card must be in
                            // m_heroDict or the indexer throws.
                            if (m_heroDict[(int)opr2.para].isDead)
                            {
                                tips = "有事请烧纸";
                            }
                            else if (m_heroDict[(int)opr2.para].onBattle)
                            {
                                tips = "分身乏术";
                            }
                            else if (m_slotDict[(byte)opr1.para].isEmpty && m_pickHero.Count >= m_selectLimit)
                            {
                                tips = "不能上更多的人了";
                            }
                            else if (m_needLeader && IsLeader(m_slotDict[(byte)opr1.para].cardId) == true)
                            {
                                tips = "主角不能下场哦";
                                PublicDialogSys.GetInstance().ShowFlashDialog(tips);
                            }
                            else if (m_slotDict[(byte)opr1.para].isLocked)
                            {
                                tips = "不能换人了";
                            }
                            else
                            {
                                HeroToSlot((int)opr2.para, (byte)opr1.para);
                                ReStart();
                            }
                            break;
                        case EFormationOprType.Slot:
                            if ((byte)opr1.para == (byte)opr2.para)
                            {
                                SelectSlot((byte)opr1.para, false);
                                ReStart();
                            }
                            else if (m_slotDict[(byte)opr2.para].isOpen == false)
                            {
                                tips = "还没开启哦";
                            }
                            else if (m_slotDict[(byte)opr1.para].isEmpty && m_slotDict[(byte)opr2.para].isEmpty)
                            {
                                SelectSlot((byte)opr1.para, false);
                                StartOpr(opr2);
                            }
                            else
                            {
                                // Exchanges the contents of the two slots, which may include
                                // moving a card into an empty slot, along with their lock and plot
                                // state.
                                SlotToSlot((byte)opr1.para, (byte)opr2.para);
                                ReStart();
                            }
                            break;
                        case EFormationOprType.Out:
                            if (m_slotDict[(byte)opr1.para].isLocked)
                            {
                                tips = "没有退路了";
                            }
                            else if (m_needLeader && IsLeader(m_slotDict[(byte)opr1.para].cardId) == true)
                            {
                                tips = "我是主角";
                            }
                            else
                            {
                                SlotOut((byte)opr1.para);
                                ReStart();
                            }
                            break;
                        case EFormationOprType.Cancel:
                            {
                                SelectSlot((byte)opr1.para, false);
                                ReStart();
                            }
                            break;

                        default:
                            EldaRaCore.LogError("I can't do this, opr1 is " + opr1.type + ",opr2 is " + opr2.type);
                            break;
                    }
                    break;
                }

            default:
                EldaRaCore.LogError("I can't do this, opr1 is " + opr1.type + ",opr2 is " + opr2.type);
                break;
        }

        return tips;
    }

    /// <summary>
    /// Stores opr as the pending click, then resets its type to None. Lock marks every occupied
    /// slot as locked. Locked slots refuse swaps, exits and clicks that would move a hero onto
    /// them.
    /// </summary>
    private string DoOpr(FormationOpr opr)
    {
        string tips = string.Empty;
        m_startOpr = opr;
        switch (opr.type)
        {
            case EFormationOprType.Lock:
                {
                    foreach (var item in m_slotDict.Keys)
                    {
                        LockSlot(item);
                    }
                    ReStart();
                }
                break;
            default:
                {
                    ReStart();
                    UnityEngine.Debug.Log("I can't do this, opr is " + opr.type);
                }
                break;
        }
        return tips;
    }

    /// <summary>
    /// Clears the pending click by setting its type to None. The other fields of m_startOpr are
    /// left as they were.
    /// </summary>
    private void ReStart()
    {
        m_startOpr.type = EFormationOprType.None;
    }

    /// <summary>
    /// Records opr as pending and highlights it. A dead or already seated hero, or a closed slot,
    /// is refused at once with a tip, and the pending click is cleared.
    /// </summary>
    private string StartOpr(FormationOpr opr)
    {
        string tips = string.Empty;
        m_startOpr = opr;
        switch (opr.type)
        {
            case EFormationOprType.Hero:
                if (m_heroDict[(int)opr.para].isDead == true)
                {
                    tips = "有事请烧纸";
                    ReStart();
                }
                else if (m_heroDict[(int)opr.para].onBattle == true)
                {
                    tips = "我在下面";
                    ReStart();
                }
                else
                {
                    SelectHero((int)opr.para, true);
                }
                break;
            case EFormationOprType.Slot:
                if (m_slotDict[(byte)opr.para].isOpen == false)
                {
                    tips = "还没有开启哦";
                    ReStart();
                }
                else
                {
                    SelectSlot((byte)opr.para, true);
                }
                break;
            case EFormationOprType.Lock:
                {
                    DoOpr(opr);
                }
                break;
            default:
                ReStart();
                UnityEngine.Debug.Log("I can't do this, opr is " + opr.type);
                break;
        }
        return tips;
    }

    /// <summary>
    /// Removes the slot's card from the picks, marks that card off battle with no slot, and empties
    /// the slot. The slot's card id must be in m_heroDict.
    /// </summary>
    private void SlotOut(byte slotId)
    {
        if (m_slotDict.ContainsKey(slotId))
        {
            m_pickHero.Remove(m_slotDict[slotId].cardId);
            m_heroDict[m_slotDict[slotId].cardId].onBattle = false;
            m_heroDict[m_slotDict[slotId].cardId].slotId = byte.MaxValue;
            m_slotDict[slotId].ClearSlot();
        }
    }

    /// <summary>
    /// Swaps the two FormationSlot objects between their keys, with everything they carry. It first
    /// updates each occupant's hero slotId to the other key and swaps the slotId fields, so the
    /// invariant that key equals slotId still holds afterwards. Both selection highlights are
    /// cleared.
    /// </summary>
    private void SlotToSlot(byte slotId1, byte slotId2)
    {
        if (m_slotDict.ContainsKey(slotId1) && m_slotDict.ContainsKey(slotId2))
        {
            FormationSlot slot = m_slotDict[slotId1];
            byte id = slot.slotId;
            if (m_slotDict[slotId1].isEmpty == false)
            {
                m_heroDict[m_slotDict[slotId1].cardId].slotId = m_slotDict[slotId2].slotId;
            }
            if (m_slotDict[slotId2].isEmpty == false)
            {
                m_heroDict[m_slotDict[slotId2].cardId].slotId = id;
            }

            m_slotDict[slotId1].slotId = m_slotDict[slotId2].slotId;
            m_slotDict[slotId2].slotId = id;

            m_slotDict[slotId1] = m_slotDict[slotId2];
            m_slotDict[slotId2] = slot;

            m_slotDict[slotId1].isSelected = false;
            m_slotDict[slotId2].isSelected = false;
        }
    }

    /// <summary>
    /// Seats heroId in slotId. A previous occupant loses its seat and its place in m_pickHero, so
    /// the pick count does not grow on replacement. The slot is flagged isPlot when heroId is in
    /// plotCardIds. The slot is recorded as the most recent placement. Nothing happens if the hero
    /// or slot id is unknown.
    /// </summary>
    private void HeroToSlot(int heroId, byte slotId)
    {
        if ((m_heroDict.ContainsKey(heroId) && m_slotDict.ContainsKey(slotId)) == true)
        {
            if (m_slotDict[slotId].isEmpty == false)
            {
                m_heroDict[m_slotDict[slotId].cardId].onBattle = false;
                m_heroDict[m_slotDict[slotId].cardId].slotId = byte.MaxValue;

                m_pickHero.Remove(m_slotDict[slotId].cardId);
            }

            m_slotDict[slotId].isEmpty = false;
            m_slotDict[slotId].isSelected = false;
            m_slotDict[slotId].cardId = heroId;

            m_slotDict[slotId].isPlot = false;
            if (plotCardIds != null && plotCardIds.Count > 0)
            {
                for (int i = 0; i < plotCardIds.Count; i++)
                {
                    if (heroId == plotCardIds[i])
                    {
                        m_slotDict[slotId].isPlot = true;
                    }
                }
            }

            m_heroDict[heroId].isSelected = false;
            m_heroDict[heroId].onBattle = true;
            m_heroDict[heroId].slotId = slotId;
            m_heroOnSlotId = slotId;
            m_pickHero.Add(m_heroDict[heroId].cardId);
        }
    }

    /// <summary>
    /// Only occupied slots are locked, so empty slots stay editable after a Lock operation.
    /// </summary>
    private void LockSlot(byte slotId)
    {
        if (m_slotDict.ContainsKey(slotId) && m_slotDict[slotId].isEmpty == false)
        {
            m_slotDict[slotId].isLocked = true;
        }
    }

    private void SelectHero(int heroId, bool select)
    {
        if (m_heroDict.ContainsKey(heroId))
        {
            m_heroDict[heroId].isSelected = select;
        }
    }

    private void SelectSlot(byte slotId, bool select)
    {
        if (m_slotDict.ContainsKey(slotId))
        {
            m_slotDict[slotId].isSelected = select;
        }
    }

    /// <summary>
    /// Dead-check for expedition mode: a card is dead when its player dead flag value is zero or
    /// below.
    /// </summary>
    public static bool ExpeditionDC(int cardId)
    {
        return game_client_.getPlayerCardDeadFlag(cardId, 1) <= 0f;
    }

    /// <summary>
    /// Dead-check for barbarian breakout mode: a card is dead when its HP rate is zero or below.
    /// </summary>
    public static bool BarbarianBreakoutDC(int cardId)
    {
        return game_client_.getSouthCardHPRate(cardId, 0) <= 0f;
    }
}

/// name="PVPHeroChooseSys"
public class PVPHeroChooseSysPara : ChangeSysPara
{
    public byte m_pickFlag;
    public int m_playerId;
    public FieldEnterType m_enterType;
    public int m_formationId;

    /// <summary>
    /// Carries the pick flag, player id, enter type and formation id into a switch to the PVP hero
    /// choose subsystem. The forward flag is passed unchanged to the base class.
    /// </summary>
    public PVPHeroChooseSysPara(bool forward, byte pickFlag, int playerId, FieldEnterType enterType, int formationId) : base(forward, ESubSys.SUBSYS_PVP_HERO_CHOOSE)
    {
        m_pickFlag = pickFlag;
        m_playerId = playerId;
        m_enterType = enterType;
        m_formationId = formationId;
    }
}
