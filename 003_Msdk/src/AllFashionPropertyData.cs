/// <summary>
/// Plain data for one fashion property row, which AllFashionPropertyItem.Refresh displays.
/// </summary>
public class AllFashionPropertyData
{
    public string Name;
    public string Icon;
    public double PlayerValue;
    public double CardValue;
}
