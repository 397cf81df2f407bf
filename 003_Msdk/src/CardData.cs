/*
 * Builds a snapshot of one card's official rank data, equipment slots and rune slots. The
 * constructor looks up the rank data from the card's sid and official rank. It then asks the game
 * client once for each of six equipment indexes (five equip slots plus the ring) and once for each
 * of six rune slots. Each result is stored under the slot's enum value cast to int. The game
 * client is queried only here, so the dictionaries hold whatever it reported at construction time.
 */
using UnityEngine;
using System.Collections.Generic;
using static GameClient;

public class CardData
{
    public GameCard m_gameCard;
    public GameClient.SOfficialRankData m_rankData;
    public Dictionary<int, CardEquipedItem> m_equipedItemTypes;
    public Dictionary<int, RuneInst> m_equipedRunes;

    public CardData(GameCard gameCard)
    {
        m_gameCard = gameCard;
        m_rankData = EldaRaCore.GetStaticOfficialRankData(gameCard.card_data_.card_sid_,
            gameCard.game_card_.card_official_rank_);

        // The list order sets the order in which keys are added. The enum values must be distinct,
        // because Dictionary.Add throws on a duplicate key.
        List<GameClient.EEquipIndex> equipIndexList = new List<GameClient.EEquipIndex>();
        equipIndexList.Add(GameClient.EEquipIndex.EQUIP_1);
        equipIndexList.Add(GameClient.EEquipIndex.EQUIP_2);
        equipIndexList.Add(GameClient.EEquipIndex.EQUIP_3);
        equipIndexList.Add(GameClient.EEquipIndex.EQUIP_4);
        equipIndexList.Add(GameClient.EEquipIndex.EQUIP_5);
        equipIndexList.Add(GameClient.EEquipIndex.RING);

        List<GameClient.ERuneSlot> runeSlotList = new List<GameClient.ERuneSlot>();
        runeSlotList.Add(GameClient.ERuneSlot.RUNE_1);
        runeSlotList.Add(GameClient.ERuneSlot.RUNE_2);
        runeSlotList.Add(GameClient.ERuneSlot.RUNE_3);
        runeSlotList.Add(GameClient.ERuneSlot.RUNE_4);
        runeSlotList.Add(GameClient.ERuneSlot.RUNE_5);
        runeSlotList.Add(GameClient.ERuneSlot.RUNE_6);

        m_equipedItemTypes = new Dictionary<int,CardEquipedItem>();
        GameClient.ItemData itemData = null;
        GameClient.EquipmentState equipResult = GameClient.EquipmentState.NONE;
        for (int i = 0; i < equipIndexList.Count; ++i)
        {
            equipResult = GameClient.game_client_.checkEquipItem(m_gameCard.game_card_.card_sid_, (byte)equipIndexList[i], ref itemData);

            CardEquipedItem item = new CardEquipedItem(itemData, equipResult);
            // Keys are the enum cast to int, so readers look up with (int)EEquipIndex.X rather
            // than the enum itself.
            m_equipedItemTypes.Add((int)equipIndexList[i], item);
        }
        
        m_equipedRunes = new Dictionary<int, RuneInst>();
        RuneInst inst = null;
        for (int i = 0; i < runeSlotList.Count; ++i)
        {
            inst = GameClient.game_client_.rune_bag_.getEquipRuneInst(gameCard.game_card_.card_sid_, (byte)runeSlotList[i]);
            // An entry is added for every slot whatever getEquipRuneInst returns, so the
            // dictionary always ends up with six keys.
            m_equipedRunes.Add((int)runeSlotList[i], inst);
        }
    }
}
