/*
 * A comparison for ordering active cards through a chain of rules. SortActivedCard rebuilds the
 * static rule list on every call, then runs the rules in order (leader, level, official rank, star
 * level, sid). It returns the first -1 or 1 it gets, or 0 when every rule ties. Each rule returns
 * 1 when the first card has the larger value, or is the leader, when the chain reaches that rule.
 * As a List.Sort comparison this gives ascending order, with the leader card placed after all
 * others.
 */
using UnityEngine;
using System.Collections.Generic;

public static class SortMethod
{
    public delegate int SortFuncDelegate(GameCard curCard, GameCard compareCard);

    /// <summary>
    /// The list is public and static, but it is cleared on every comparison, so any rules added
    /// from outside are dropped on the next call.
    /// </summary>
    public static List<SortFuncDelegate> m_sortFuncList = new List<SortFuncDelegate>();

    public static int SortActivedCard(GameCard curCard, GameCard compareCard)
    {
        int rst = 0;

        // The rule list is rebuilt on every comparison, so a sort of n cards refills it about n
        // log n times.
        GetActivedCardSortRuleList();

        if (m_sortFuncList.Count > 0)
        {
            for (int i = 0; i < m_sortFuncList.Count; ++i)
            {
                rst = m_sortFuncList[i](curCard, compareCard);

                // Only -1 and 1 stop the chain. Any other value is overwritten by the next rule,
                // and the last rule's result is returned.
                if(rst == -1 || rst == 1)
                {
                    break;
                }
            }
        }

        return rst;
    }

    private static void GetActivedCardSortRuleList()
    {
        m_sortFuncList.Clear();

        // The add order is the priority order. Two non-leader cards at levels 10 and 8 get 1 from
        // SortByCardLevel, and rank is never compared.
        m_sortFuncList.Add(SortByLeaderCard);
        m_sortFuncList.Add(SortByCardLevel);
        m_sortFuncList.Add(SortByOfficialRank);
        m_sortFuncList.Add(SortByStarLevel);
        m_sortFuncList.Add(SortByCardSID);
    }

    /// <summary>
    /// Returns -1 when curCard lacks the fragments for its next star but compareCard has enough,
    /// and 1 for the reverse. It returns 0 when both or neither can advance. Having 5 of 10 against
    /// 20 of 10 gives -1.
    /// </summary>
    private static int SortByFragment(GameCard curCard, GameCard compareCard)
    {
        int curCardHaveCount = GameClient.game_client_.item_bag_.getItemCount(curCard.card_data_.fragment_id_);
        int curCardNeedCount = EldaRaCore.GetCardStarData(curCard.game_card_.card_star_level_).next_fragment_num_;

        int compareHaveCount = GameClient.game_client_.item_bag_.getItemCount(compareCard.card_data_.fragment_id_);
        int compareNeedCount = EldaRaCore.GetCardStarData(compareCard.game_card_.card_star_level_).next_fragment_num_;

        if (curCardHaveCount < curCardNeedCount && compareHaveCount >= compareNeedCount)
        {
            return -1;
        }
        else if (curCardHaveCount >= curCardNeedCount && compareHaveCount < compareNeedCount)
        {
            return 1;
        }

        return 0;
    }

    /// <summary>
    /// The leader compares greater (1), so it sorts last in ascending order. Two leaders or two
    /// non-leaders fall through to the next rule.
    /// </summary>
    private static int SortByLeaderCard(GameCard curCard, GameCard compareCard)
    {
        bool curCardIsLeader = GameClient.game_client_.isLeaderCard(curCard.card_data_.card_sid_);
        bool compareCardIsLeader = GameClient.game_client_.isLeaderCard(compareCard.card_data_.card_sid_);

        if (curCardIsLeader && !compareCardIsLeader)
        {
            return 1;
        }
        else if (compareCardIsLeader && !curCardIsLeader)
        {
            return -1;
        }
        else
        {
            return 0;
        }
    }

    /// <summary>
    /// A higher level returns 1. Equal levels return 0 and fall through to official rank.
    /// </summary>
    private static int SortByCardLevel(GameCard curCard, GameCard compareCard)
    {
        int curCardLevel = curCard.game_card_.card_level_;
        int compareCardLevel = compareCard.game_card_.card_level_;

        if (curCardLevel > compareCardLevel)
        {
            return 1;
        }
        else if (curCardLevel < compareCardLevel)
        {
            return -1;
        }
        else
        {
            return 0;
        }
    }

    /// <summary>
    /// A higher official rank returns 1. Equal ranks fall through to star level.
    /// </summary>
    private static int SortByOfficialRank(GameCard curCard, GameCard compareCard)
    {
        int curCardRank = curCard.game_card_.card_official_rank_;
        int compareCardRank = compareCard.game_card_.card_official_rank_;

        if (curCardRank > compareCardRank)
        {
            return 1;
        }
        else if (curCardRank < compareCardRank)
        {
            return -1;
        }
        else
        {
            return 0;
        }

    }

    /// <summary>
    /// A higher star level returns 1. Equal stars fall through to the sid comparison.
    /// </summary>
    private static int SortByStarLevel(GameCard curCard, GameCard compareCard)
    {
        int curCardStar = curCard.game_card_.card_star_level_;
        int compareCardStar = compareCard.game_card_.card_star_level_;

        if (curCardStar > compareCardStar)
        {
            return 1;
        }
        else if (curCardStar < compareCardStar)
        {
            return -1;
        }
        else
        {
            return 0;
        }

    }

    /// <summary>
    /// The last tie-breaker reads game_card_.card_sid_, while the leader check reads
    /// card_data_.card_sid_. The chain returns 0 only when these sids are also equal.
    /// </summary>
    private static int SortByCardSID(GameCard curCard, GameCard compareCard)
    {
        int curCardSID = curCard.game_card_.card_sid_;
        int compareCardSID = compareCard.game_card_.card_sid_;

        if (curCardSID > compareCardSID)
        {
            return 1;
        }
        else if (curCardSID < compareCardSID)
        {
            return -1;
        }
        else
        {
            return 0;
        }
    }
}
