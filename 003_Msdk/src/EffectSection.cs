/// <summary>
/// Three phases numbered in order: WAITING 0, RUNNING 1, DEAD 2.
/// </summary>
public enum EffectSection
{
    WAITING,
    RUNNING,
    DEAD
}
