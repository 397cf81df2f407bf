/// <summary>
/// Item ids that the client names. EXP_VIAL is the player exp vial, whose use BagSystem confirms
/// when the player's exp is already full. Its id is game data that the tree does not hold; 0 (no
/// item) stands in until the item table gives it, so no item asks for that confirmation.
/// </summary>
public enum ITEM_SID : ushort
{
    EXP_VIAL = 0,
}
