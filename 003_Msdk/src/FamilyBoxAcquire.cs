/// <summary>
/// The state of a donation chest (ChestItemData.m_getReward): not reached, ready to claim,
/// claimed; -1 is unknown.
/// </summary>
public enum FamilyBoxAcquire
{
    UnFinish = 0,
    Finish = 1,
    Got = 2,
}
