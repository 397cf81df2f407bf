/// <summary>
/// Four byte donate entries, 0 to 3, with TypeMax at 255.
/// </summary>
public enum FamilyDonateItemType : byte
{
    CoinCost,
    MoneyCost,
    SuperCost,
    OpenDonate,
    TypeMax = 255
}
