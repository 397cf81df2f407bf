/// <summary>
/// Connection outcomes: none, success, error, timeout, exit or reconnect.
/// </summary>
public enum SESSION_STATUS
{
    NO_CONNECT,
    CONNECT_SUCCESS,
    CONNECT_FAILED_CONNECT_ERROR,
    CONNECT_FAILED_TIME_OUT,
    CONNECT_EXIT,
    RE_CONNECT
}
