/*
 * Same names and values as EChargeState and EPlayPointState, yet a distinct type.
 */
using ProtoObject;

public enum ESpurtState
{
    CompleteNo,
    Complete,
    Award,
    Old
}
