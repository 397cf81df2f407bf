/// <summary>
/// The home wish tree's state (home_wish_stat): 0 growing, 1 ready to harvest, 2 harvested (the
/// wishing done), as the wish tree's screens read it.
/// </summary>
public enum EWishTreeStat
{
    EWTS_Had_Wish = 2,
}
