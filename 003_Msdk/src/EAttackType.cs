/// <summary>
/// A card's attack type (card_data_.attack_type_), which picks its career icon; 0 is none.
/// </summary>
public enum EAttackType : byte
{
    EAT_Melee = 1,
    EAT_Range,
    EAT_Magic,
}
