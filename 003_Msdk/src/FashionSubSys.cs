/// <summary>
/// Six sub-screens numbered 0 to 5, Main first and DisplayColor last.
/// </summary>
public enum FashionSubSys
{
    Main,
    Bag,
    Shop,
    Fuse,
    Upgrade,
    DisplayColor
}
