/// <summary>
/// Pet sub-screens: the bag views are 0–1 and the info views 2–5.
/// </summary>
public enum PetChildSysType
{
    BagList = 0,
    BagFragment,
    InfoBase,
    InfoStrengthen,
    InfoStarUp,
    InfoAwakening,
}
