/// <summary>
/// Byte button kinds: Open is 0, Goto is 1, TypeMax is 255.
/// </summary>
public enum FamilyGiftBtnType : byte
{  
    Open,
    Goto,
    TypeMax = 255
}
