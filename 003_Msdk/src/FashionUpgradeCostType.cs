/// <summary>
/// Baptize is 0 here but 1 in FashionUpgradeType, so their values differ.
/// </summary>
public enum FashionUpgradeCostType
{
    Baptize,
    Refine,
    StrengthenFashion,
    StrengthenWing
}
