/// <summary>
/// Item effects (an item's item_effect_) that the mystery shop and the bag treat apart: fragments
/// that make a wing or a fashion, and an item that opens the bulletin. The native item table's
/// codes for them are not in the tree; these values only keep them apart from each other and from
/// 0, no effect.
/// </summary>
public enum EMysteryEffect : byte
{
    Synthet_Wing = 1,
    Synthet_Fashion = 2,
    OpenBulletin = 3,
}
