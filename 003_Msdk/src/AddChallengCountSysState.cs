/*
 * Closed is 0, Open is 1 and None is 2, all set explicitly.
 */
using ProtoObject;

public enum AddChallengCountSysState
{
    Closed = 0,
    Open = 1,
    None = 2
}
