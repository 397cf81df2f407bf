/// <summary>
/// Handler signature that receives one FromServerData message object.
/// </summary>
public delegate void ServerMsgHandlerDelegate(FromServerData fsData);
