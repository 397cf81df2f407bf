/// <summary>
/// A slot in the array of a card's combined pets (GameClient.getCardCombinePets); the first holds
/// the pet that protects the card.
/// </summary>
public enum PetIndex
{
    ProtectIndex = 0,
}
