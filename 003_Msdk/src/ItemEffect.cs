/// <summary>
/// What using an item does (sitem_data_.item_effect_); 0 is no effect. PubMethod names the same
/// values EMysteryEffect. BagSystem tells the VIP exp (30) and player exp (31) items apart by number.
/// </summary>
public enum ItemEffect : byte
{
    ITEM_EFFECT_GIFT = 1,
    ITEM_EFFECT_TREASURE_BOX,
    ITEM_EFFECT_EQUIP_WINGS,
    ITEM_EFFECT_EQUIP_RUNE_BOX,
    ITEM_EFFECT_RUNE_STEP_STONE,
    ITEM_EFFECT_DEGREE,
    ITEM_EFFECT_DRAW_CARD,
    ITEM_EFFECT_OPEN_SHOP,
    ITEM_EFFECT_VIP_INFO = 30,
    ITEM_EFFECT_EXP_POTION,
    OpenBulletin,
    Synthet_Wing,
    Synthet_Fashion,
}
