/// <summary>
/// Pairs a broadcast string with an integer Times value.
/// </summary>
public struct RollingBroadData
{
    public string Broad;
    public int Times;
}
