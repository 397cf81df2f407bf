/// <summary>
/// A byte enum: NotGet is 0, Get is 1, and Null sits at 255.
/// </summary>
public enum BoxStatusType : byte
{
    NotGet,
    Get,
    Null = 255
}
