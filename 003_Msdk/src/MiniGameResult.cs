/// <summary>
/// A mini game's reward tiers (0-5, as the reward screen takes its result): 0 nothing won, 1 the
/// consolation, whose list holds one reward a tier; 5 as the screen's index takes a tier's whole
/// list, as the screens pass it by default.
/// </summary>
public enum MiniGameResult
{
    game_result_null = 0,
    game_result_cry = 1,
    game_result_multiple_times = 5,
}
