/// <summary>
/// The damage kinds that attack_ and defence_ properties are numbered by ("attack_[1]" physical,
/// "attack_[2]" magic, as GameClient's language map names them).
/// </summary>
public enum EDamageType
{
    EDT_PHYSICAL = 1,
    EDT_MAGIC = 2,
}
