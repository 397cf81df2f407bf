/// <summary>
/// Which quality frame PubMethod.GetQualityBGName picks: 0 the item's, 1 the card's.
/// </summary>
public enum UIQualityType : byte
{
    Item = 0,
    Card = 1,
}
