/// <summary>
/// Count is 5; the first two members match PlayerFashionType's values.
/// </summary>
public enum PlayerSubState
{
    Clothes = 0,//衣服
    Wing,//翅膀
    Star, //星魂
    Soul,
    Artifact,//神器
    Count,
}
public enum PlayerSysCharacterState
{
    Idle = 0,
    Show,
}
