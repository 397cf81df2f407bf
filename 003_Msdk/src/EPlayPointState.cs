/*
 * Same four names and numbers as EChargeState and ESpurtState, 0 to 3.
 */
using ProtoObject;

public enum EPlayPointState
{
    CompleteNo,
    Complete,
    Award,
    Old
}
