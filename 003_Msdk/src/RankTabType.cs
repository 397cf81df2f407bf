/// <summary>
/// The tabs of the conquest screen, as ConquerSysUI.Show numbers them: 0 the stage's main page (the
/// apply page, the knockout log, the final eight's diagram), 1 the player's line-up in the fights, 2
/// the last event's review.
/// </summary>
public enum RankTabType
{
    ApplyPage,
    CurrentEmbattle,
    Apply,
}
