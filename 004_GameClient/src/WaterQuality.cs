/// <summary>
/// Water quality levels valued 0 to 2, so a higher value means higher quality.
/// </summary>
public enum WaterQuality
{
    High = 2,
    Medium = 1,
    Low = 0
}
