/// <summary>
/// Byte input kinds numbered 0 to 2, with TypeMax at 255.
/// </summary>
public enum BtnType : byte
{
    DirType,
    Mouse0Down,
    Mouse1Down,
    TypeMax = 255
}
