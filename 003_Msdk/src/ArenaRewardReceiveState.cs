/*
 * Three explicit states, 0 to 2, running from NotAchieved to Received.
 */
using ProtoObject;

public enum ArenaRewardReceiveState
{
    NotAchieved = 0,
    Achieved = 1,
    Received = 2,
}
