/// <summary>
/// The range of values that BattleHeroPropertyType's members declare for their property.
/// </summary>
[System.AttributeUsage(System.AttributeTargets.Field)]
public class BattleHeroPropertyAttribute : System.Attribute
{
    public readonly int m_min;
    public readonly int m_max;

    public BattleHeroPropertyAttribute(int min, int max)
    {
        m_min = min;
        m_max = max;
    }
}
