/// <summary>
/// Byte-sized reason a connection ended, numbered from zero in declaration order.
/// </summary>
public enum EDisConnectError : byte
{
    /// <summary>
    /// Undefine is zero, so an unset reason reads as undefined.
    /// </summary>
    EDisConnectError_Undefine,
    EDisConnectError_ServerClose,
    EDisConnectError_GatewayClose,
    EDisConnectError_PlayerLogout,
    EDisConnectError_AccountIsLogin,
    EDisConnectError_PlayerKick,
    EDisConnectError_AuthError,
    EDisConnectError_AuthExpire,
    EDisConnectError_AuthFailed,
    EDisConnectError_ConnectError,
    EDisConnectError_MessageError,
    EDisConnectError_MSGFailed,
    EDisConnectError_SystemKick,
    EDisConnectError_ProxyClose,
    EDisConnectError_QueueError,
    EDisConnectError_GatewayError,
    EDisConnectError_UserDataError
}
