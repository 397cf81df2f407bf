/// <summary>
/// A battle of a barbarian-invasion city (the core's SouthData.m_ucState; 0 when it has none):
/// 1 and 2 are won (they count towards the city's progress and its report shows a win), 0 and 3
/// are still to fight.
/// </summary>
public enum ChildBattleTypes
{
    NotOpen = 0,
    Current = 1,
    Previous = 2,
    Open = 3,
}
