/*
 * Holds the display data for one card in the rune system: the card's ID, its head data, and six
 * equip slots. The head data and name are built from the player's card bag.
 */
using UnityEngine;
using static GameClient;
using System.Collections.Generic;
using Module.Log;
public class FuWenCardData 
{
	public NormalCardHeadData m_cardData = new NormalCardHeadData();
	public int m_cardID;
	public Dictionary<int, FuWenSysItemData> m_equips;
	public FuWenCardData(int cardID)
	{
	// Slots 0 to 5 all start as null, so every slot key exists before anything is equipped.
	m_equips= new Dictionary<int, FuWenSysItemData>
	{
		{0, null},
		{1, null},
		{2, null},
		{3, null},
		{4, null},
		{5, null},
	};
		SetData(cardID);
	}
	public void SetData(int cardID)
	{
		m_cardID = cardID;
		GameCard real_card = GameClient.game_client_.card_bag_.getGameCard(cardID);
		// If the card is not in the bag, only m_cardID changes and m_cardData keeps its earlier
		// value.
		if (real_card != null)
		{
			m_cardData = PubMethod.GetNormalCardHeadData(real_card.card_data_, (int)real_card.game_card_.card_star_level_, real_card.game_card_.card_official_rank_, (int)real_card.game_card_.card_level_, false);
			// The leader card's name becomes the player's name plus a quality suffix. Other cards
			// keep their own name and get the suffix appended.
			if (GameClient.game_client_.isLeaderCard(cardID))
			{
				m_cardData.CardName = GameClient.game_client_.player_.playerName_ + PubMethod.GetRealNameByQuality(string.Empty, real_card.game_card_.card_official_rank_);
			}
			else
			{
				m_cardData.CardName += PubMethod.GetRealNameByQuality(string.Empty, real_card.game_card_.card_official_rank_);
			}
		}
	}
}
