/*
 * Two limit kinds: Sex is 0 and AttackType is 1.
 */
using ProtoTable;

public enum EFormationSpecialLimitType
{
    Sex,
    AttackType,
}
