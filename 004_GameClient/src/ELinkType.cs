/// <summary>
/// Byte sized; Item is zero.
/// </summary>
public enum ELinkType : byte
{
    ELinkType_Item,
    ELinkType_Card,
    ELinkType_Rune,

    // The names ChatDialogMgr uses.
    Card = ELinkType_Card,
    Rune = ELinkType_Rune
}
