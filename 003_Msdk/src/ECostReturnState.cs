/*
 * None takes 0, so CompleteNo is 1 here, not 0 as in EChargeState.
 */
using ProtoObject;

public enum ECostReturnState
{
    None,
    CompleteNo,
    Complete,
    ReceiveReward
}
