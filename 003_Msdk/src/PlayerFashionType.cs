/// <summary>
/// Count is 2 and equals the number of fashion slots before it.
/// </summary>
public enum PlayerFashionType
{
    Clothes = 0,//衣服
    Wing,//翅膀
    Count,
}
