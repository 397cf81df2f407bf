/// <summary>
/// Three byte animation states, 0 to 2, with MaxType at 255.
/// </summary>
public enum ChestAnimType:byte
{
    CloseIdle,
    Open,
    OpenIdle,
    MaxType = 255
}
