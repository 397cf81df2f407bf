/// <summary>
/// Five state kinds, implicitly numbered from AttackChange at 0 to RealStateType at 4.
/// </summary>
public enum StateTypeEnum
{
    AttackChange = 0,
    AttackState,
    AttackedState,
    StateDamage,
    RealStateType,
}
