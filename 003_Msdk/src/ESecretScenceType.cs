/// <summary>
/// The secret (story) scenes that the player-level store activities 301-303 double: the scene data
/// ids the names carry.
/// </summary>
public enum ESecretScenceType
{
    Secret401 = 401,
    Secret402 = 402,
    Secret403 = 403,
}
