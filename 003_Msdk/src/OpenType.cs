/// <summary>
/// Level is pinned to 0; FieldNode follows implicitly as 1.
/// </summary>
public enum OpenType
{ 
    Level = 0,
    FieldNode,

    // The auto guide's name for the player's level.
    HeroLevel = Level,
}
