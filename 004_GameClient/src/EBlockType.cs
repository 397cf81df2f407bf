/// <summary>
/// Byte-sized kind of a chat text block: plain text or a link.
/// </summary>
public enum EBlockType : byte
{
    EBlockType_Text,
    EBlockType_Link
}
