/// <summary>
/// The answer code of the wish tree's requests: 0 success.
/// </summary>
public enum ERetCode
{
    RET_SUCCESS = 0,
}
