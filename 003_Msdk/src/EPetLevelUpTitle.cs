/// <summary>
/// Two title kinds: StarUp is 0 and Awakening is 1.
/// </summary>
public enum EPetLevelUpTitle
{
    StarUp,
    Awakening
}
