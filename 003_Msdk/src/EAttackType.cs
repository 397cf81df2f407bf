/// <summary>
/// A card's attack type (its card data's attack_type_), as the career icons name them:
/// career1 magic, career2 range, career3 melee.
/// </summary>
public enum EAttackType : byte
{
    EAT_Magic = 1,
    EAT_Range = 2,
    EAT_Melee = 3,
}
