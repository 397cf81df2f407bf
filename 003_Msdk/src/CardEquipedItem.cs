/*
 * Pairs the item data for one equipment slot with the EquipmentState that checkEquipItem returned
 * for it.
 */
using UnityEngine;

public class CardEquipedItem
{
    public GameClient.ItemData m_itemData;
    public GameClient.EquipmentState m_type;

    public CardEquipedItem(GameClient.ItemData itemData, GameClient.EquipmentState type)
    {
        m_itemData = itemData;
        m_type = type;
    }
}
