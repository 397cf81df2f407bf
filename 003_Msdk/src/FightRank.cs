/// <summary>
/// A combat-ranking reward's claim state as the server sends it per goal (HandleFightRankStatusCmd,
/// HandleFightRankRewardCmd): goal not reached, reward to take, reward taken.
/// </summary>
public static class FightRank
{
    public const byte stateUndone = 0;
    public const byte stateCanReceive = 1;
    public const byte stateReceived = 2;
}
