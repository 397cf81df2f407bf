/// <summary>
/// A card's or pet's sex as the tables hold it (card_sex_, pet_sex_): 1 male, 2 female, as the
/// generals' titles read it.
/// </summary>
public enum Sex : byte
{
    SEX_MALE = 1,
    SEX_FEMALE = 2,
}
