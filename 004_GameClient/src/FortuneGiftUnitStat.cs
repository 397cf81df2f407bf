/// <summary>
/// Gift unit record with the same three int fields as ConsumeGiftUnitStat.
/// </summary>
public struct FortuneGiftUnitStat
{
    public int guid_;
    public int progress_;
    public int stat_;
}
