/// <summary>
/// Holds one match: an Id, a title, and left and right head data that start as new, non-null
/// objects.
/// </summary>
public class FamilyBattleVSData
{
    public int Id;
    public FamilyBattlePlayerHeadData left = new FamilyBattlePlayerHeadData() ;
    public FamilyBattlePlayerHeadData right = new FamilyBattlePlayerHeadData() ;
    public string title;
}
