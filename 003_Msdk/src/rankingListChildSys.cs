/// <summary>
/// Ranking sub-screens: RankingList is 0 and Barbarianbreakout is 1.
/// </summary>
public enum rankingListChildSys
{
    RankingList = 0,
    Barbarianbreakout,
}
