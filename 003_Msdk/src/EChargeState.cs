/*
 * Four states 0 to 3, CompleteNo first, laid out like EPlayPointState.
 */
using ProtoObject;

public enum EChargeState
{
    CompleteNo,
    Complete,
    Award,
    Old
}
