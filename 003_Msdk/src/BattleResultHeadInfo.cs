/// <summary>
/// A struct holding a player's name, head icon, level and battle value.
/// </summary>
public struct BattleResultHeadInfo
{
    public string PlayerName;
    public string HeadIcon;
    public int Level;
    public int BattleValue;
}
