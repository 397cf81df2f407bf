/*
 * Keeps the player's cards keyed by card sid, so they can be read back by sid or filtered to those
 * whose star level is above zero.
 */
using System.Collections.Generic;


public class GameCard
{
    public GameClient.SCardData card_data_;
    public GameClient.UnitSkill defualt_skill_;
    public Dictionary<int, GameClient.UnitSkill> official_rank_skill_;
    public GameClient.SGameCard game_card_;
    public string cardName_;
    public Dictionary<int, int> fate_data;
    public List<GameClient.Equip> equips_;
}

public class CardBag
{
    public Dictionary<int, GameCard> sid_cards_ = new Dictionary<int, GameCard>();

    public GameCard getGameCard(int card_sid)
    {
        if (!sid_cards_.ContainsKey(card_sid))
        {
            return null;
        }

        return sid_cards_[card_sid];
    }

    public void addGameCard(GameCard card)
    {
        // An sid that is already present replaces the earlier card.
        sid_cards_[card.card_data_.card_sid_] = card;
    }

    public void removeGameCard(int card_sid)
    {
        // Leaves the key mapped to null rather than removing it, so getGameCard then returns null
        // for it and GetActivedCards skips it.
        sid_cards_[card_sid] = null;
    }

    public Dictionary<int, GameCard> GetActivedCards()
    {
        Dictionary<int, GameCard> dic = new Dictionary<int, GameCard>();

        foreach (int key in sid_cards_.Keys)
        {
            GameCard card = sid_cards_[key];
            if (card != null && card.game_card_.card_star_level_ > 0)
            {
                dic.Add(key, card);
            }
        }

        return dic;
    }
}
