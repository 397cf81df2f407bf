/// <summary>
/// Network session states, from closed through running to the two reconnect states.
/// </summary>
public enum NetSessionStatusType
{
    NetSessionStatusType_Closed,
    NetSessionStatusType_Connecting,
    NetSessionStatusType_Connected,
    NetSessionStatusType_Running,
    NetSessionStatusType_Reconnect,
    NetSessionStatusType_Reconnecting
}
