/// <summary>
/// Three upgrade kinds: Strengthen is 0, Baptize is 1, Refine is 2.
/// </summary>
public enum FashionUpgradeType
{
    Strengthen,
    Baptize,
    Refine
}
