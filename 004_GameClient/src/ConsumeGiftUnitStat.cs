/// <summary>
/// Gift unit record holding an id, a progress value and a state.
/// </summary>
public struct ConsumeGiftUnitStat
{
    public int guid_;
    public int progress_;
    public int stat_;
}
