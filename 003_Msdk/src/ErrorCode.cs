/// <summary>
/// Result codes of the server's answers; 0 is success, under the names its callers check.
/// </summary>
public enum ErrorCode
{
    ERR_SUCCESS,
    ITEM_BUY_SUCCESS = ERR_SUCCESS,
}
