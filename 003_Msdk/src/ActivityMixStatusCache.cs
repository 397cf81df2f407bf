using ProtoObject;

/// <summary>
/// Three-step reward progression, declared in the order a reward moves through.
/// </summary>
public enum ActivityMixRewardState
{
    NotComplete,
    Complete,
    Received,

    // The names the event screens use for the same three states.
    INIT = NotComplete, UnComplete = NotComplete, unComplete = NotComplete, Running = NotComplete, None = NotComplete,
    ALREADY_GET = Received, ClickReward = Received, ReceiveReward = Received, hasGet = Received, Completed = Received, Rewarded = Received,
}

/// <summary>
/// Explicit 0 and 1 so the numeric value can be compared or stored as a flag.
/// </summary>
public enum ActivityMonthcardSysState
{
    NotOpen = 0,
    Open = 1
}
