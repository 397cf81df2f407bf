/*
 * Two states: No is 0 and Yes is 1, like a bool.
 */
using ProtoObject;

public enum EFinalRewardState
{
    No,
    Yes,
}
