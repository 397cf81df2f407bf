/*
 * Like EChargeState, except None is 0, so CompleteNo becomes 1.
 */
using ProtoObject;

public enum EVipDayState
{
    None,
    CompleteNo,
    Complete,
    Award,
    Old
}
