/// <summary>
/// A sharing platform, which two mini games pass as their reward screen's index: Renren stands on
/// the index the other games pass (5, a tier's whole list), so the reward screens show alike.
/// </summary>
public enum PlatType
{
    Renren = MiniGameResult.game_result_multiple_times,
}
