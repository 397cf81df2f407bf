using ProtoObject;

/// <summary>
/// Three-step reward progression, declared in the order a reward moves through.
/// </summary>
public enum ActivityMixRewardState
{
    NotComplete,
    Complete,
    Received
}

/// <summary>
/// Explicit 0 and 1 so the numeric value can be compared or stored as a flag.
/// </summary>
public enum ActivityMonthcardSysState
{
    NotOpen = 0,
    Open = 1
}
