/// <summary>
/// Six int-backed location keys, NetConfig 0 through ApkFileUrl 5.
/// </summary>
public enum ENetServerLocation : int
{
    NetConfig,
    ClientConfig,
    ServerConfig,
    ClientFileUrl,
    SeverFileUrl,
    ApkFileUrl
}
