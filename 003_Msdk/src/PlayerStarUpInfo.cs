/// <summary>
/// Both fields default to 0 in a default-constructed struct.
/// </summary>
public struct PlayerStarUpInfo
{
    public int Level; //星魂等级
    public int Index; //星魂选取了哪个词条序号
}
