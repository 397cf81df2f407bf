/// <summary>
/// Holder for one stat row: icon sprite name, display name and integer value.
/// </summary>
public class CardTipsCardPropData
{
    public string propIcon;
    public string propName;
    public int propValue;
}
